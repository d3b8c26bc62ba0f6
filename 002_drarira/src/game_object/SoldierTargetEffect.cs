/*
 * Runs an invisible marker that homes on the player and then locks onto the player for the rest of
 * a fixed 140-frame life. create starts a SearchMover aimed from the spawn point at the player and
 * attaches the visible effect to this info. move keeps a two-state flag that stays at homing until
 * the mover's iVal[1] is 0 or the marker is within 32 pixels of the player. At that point it plays
 * a sound once, and from then on it copies the player's position every frame.
 */
using drarira.effect;
using drarira.image;
using drarira.manager;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.util;
using drarira.sound;

namespace drarira.game_object
{
    /// <summary>
    /// 兵隊の標的エフェクトです
    /// </summary>
    public class SoldierTargetEffect : GameObject
    {

        /// <summary>
        /// 生成します
        /// </summary>
        public static GameObjectInfo create(float x, float y)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();
            info.handler = handler;
            info.hp = 1;
            info.imageId = "white_ball";
            info.pos.X = x;
            info.pos.Y = y;
            info.image = GameImage.create(info.imageId);
            info.iVal[2] = 0;
            // iVal[1] is the remaining life, which isDeath checks. iVal[2] is the state: 0 while
            // homing, 1 once locked.
            info.iVal[1] = 140;
            info.moverInfo = MoverInfo.setMoverInfo(SearchMover.create(GameObjectManager.player,
                    Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y),
                    180, 1, 99, 18f, 0f, 0f), info);
            EffectManager.effect("soldia_target", GameManager.x + info.pos.X, GameManager.y + info.pos.Y,
                    0f, new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), info);
            return info;
        }

        /// <summary>
        /// ゲームAI
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
            if (info.iVal[2] == 0)
            {
                if (info.moverInfo.iVal[1] == 0 ||
                        Util.length(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) <= 32)
                {
                    SoundManager.playSE("soldia_slash_target");
                    info.iVal[2] = 1;
                }
            }
            // This check runs after the switch above, so the marker snaps to the player on the
            // same frame it locks.
            if (info.iVal[2] == 1)
            {
                info.pos.X = GameObjectManager.player.pos.X;
                info.pos.Y = GameObjectManager.player.pos.Y;
            }
            info.iVal[1]--;
        }

        /// <summary>
        /// 描写AI
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
            // Alpha is forced to zero every frame; the effect attached in create is what the
            // player sees.
            info.image.alpha(0);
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
            // Only the lifetime decides death; hp is never read here.
            if (info.iVal[1] <= 0) return true;
            return false;
        }
        private static SoldierTargetEffect handler = new SoldierTargetEffect();
    }
}
