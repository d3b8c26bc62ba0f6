/*
 * Draws one afterimage that trails a target object by replaying one entry from the target's oldPos
 * history. create fills an info that the caller supplies instead of allocating one. move is empty,
 * so paint does all of the per-frame work.
 */
using drarira.game_object.mover;
using drarira.shooting_info;
using drarira.effect;
using drarira.game_object.mover.d2;
using drarira.util;
using drarira.manager;
using drarira.sound;
using drarira.image;
using Microsoft.Xna.Framework;

namespace drarira.game_object
{
    /// <summary>
    /// オプションの残像です
    /// </summary>
    public class SoldierOptionZanzoEffect : GameObject
    {

        /// <summary>
        /// オプションと同期する残像エフェクトを生成します
        /// </summary>
        public static GameObjectInfo create(GameObjectInfo target, int oldPos, int alpha, byte r, byte g, byte b, GameObjectInfo info)
        {
            // The caller's info is reused as it is and only these fields are set; target must be
            // non-null because paint reads it every frame.
            info.handler = handler;
            info.hp = 1;
            info.imageId = "soldia_option";
            info.pos.X = 0;
            info.pos.Y = 0;
            info.image = GameImage.create(info.imageId);
            info.image.color(r, g, b);
            info.iVal[1] = alpha;
            info.iVal[2] = oldPos;
            info.target = target;
            return info;
        }

        /// <summary>
        /// ゲームAI
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
        }

        /// <summary>
        /// 描写AI
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
            // The afterimage stays hidden until the target has lived more than oldPos frames.
            // After that it copies the position at that history index and applies its own alpha.
            // Its rotation lags 8 units per step, so oldPos 3 is drawn 24 behind target.fVal[0].
            if (info.target.count > info.iVal[2])
            {
                info.pos.X = info.target.oldPos[info.iVal[2]].X;
                info.pos.Y = info.target.oldPos[info.iVal[2]].Y;
                info.image.alpha((byte)info.iVal[1]);
                info.image.rotate(info.target.fVal[0] - 8 * info.iVal[2]);
            }
            else
            {
                info.image.alpha(0);
            }
        }
        public override bool death(GameObjectInfo info)
        {
            return true;
        }

        /// <summary>
        /// 死亡判定
        /// </summary>
        public override bool isDeath(GameObjectInfo info)
        {
            if (info.hp <= 0) return true;
            return false;
        }

        private static SoldierOptionZanzoEffect handler = new SoldierOptionZanzoEffect();
    }
}
