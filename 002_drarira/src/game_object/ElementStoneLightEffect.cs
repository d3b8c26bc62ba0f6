/*
 * Draws a pulsing green glow that tracks another object's position. Each move copies the target's
 * position and applies the current alpha and scale. It then steps two independent ping-pong
 * oscillators: alpha in iVal[1] with direction flag iVal[2], and scale in fVal[1] with direction
 * flag iVal[3]. It lives until its own hp is zero or below.
 */
using Microsoft.Xna.Framework;
using drarira.image;
using drarira.util;

namespace drarira.game_object
{
    /// <summary>
    /// エレメント石発光エフェクトクラス
    /// </summary>
    public class ElementStoneLightEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static ElementStoneLightEffect handler = new ElementStoneLightEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create(GameObjectInfo target)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();

            info.handler = ElementStoneLightEffect.handler;

            info.hp = 1;

            info.imageId = "white_ball";
            info.target = target;
            info.pos.X = target.pos.X;
            info.pos.Y = target.pos.Y;

            info.image = GameImage.create(info.imageId);
            info.image.alpha(130);
            info.image.color(80, 240, 80);

            info.image.scale(0.9f);
            info.image.addMode = true;

            // Scale starts at 0.9 and shrinking; alpha starts at 50 and falling.
            info.fVal[1] = 0.9f;
            info.iVal[3] = 0;

            info.iVal[1] = 50;
            info.iVal[2] = 0;

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            info.pos.X = info.target.pos.X;
            info.pos.Y = info.target.pos.Y;
            // The value is applied before it is stepped, so alpha swings between about 5 and 60:
            // it falls by 1 until 5 or less, then rises until 60 or more.
            info.image.alpha((byte)info.iVal[1]);

            if (info.iVal[2] == 1)
            {
                info.iVal[1]++;
                if (info.iVal[1] >= 60)
                {
                    info.iVal[2] = 0;
                }
            }
            else
            {
                info.iVal[1]--;
                if (info.iVal[1] <= 5)
                {
                    info.iVal[2] = 1;
                }
            }

            info.image.scale(info.fVal[1]);

            if (info.iVal[3] == 1)
            {
                // Scale moves 0.002 per frame between 0.7 and 0.95, about 125 frames each way, so
                // the scale and alpha pulses drift out of step.
                info.fVal[1] += 0.002f;

                if (info.fVal[1] >= 0.95f)
                {
                    info.iVal[3] = 0;
                }
            }
            else
            {
                info.fVal[1] -= 0.002f;

                if (info.fVal[1] <= 0.7f)
                {
                    info.iVal[3] = 1;
                }
            }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void paint(GameObjectInfo info)
        {
        }

        /// <summary>
        /// 死亡判定処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡判定フラグ</returns>
        public override bool isDeath(GameObjectInfo info)
        {
            // Depends only on this object's own hp, which create sets to 1; the target's state is
            // not checked.
            return info.hp <= 0 ? true : false;
        }

        /// <summary>
        /// 死亡時処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡確定フラグ</returns>
        public override bool death(GameObjectInfo info)
        {
            return true;
        }
    }

}
