/*
 * Drives four bomb-related one-shot visuals from a single stateless handler, branching on imageId
 * in every method. create seeds per-kind parameters into the shared iVal/fVal slots. move advances
 * a frame counter in iVal[0], with drift or spin for some kinds. paint turns that counter into
 * scale, alpha and rotation, and isDeath ends the effect when the counter equals the lifetime
 * stored in iVal[1]. An imageId outside the four handled kinds gets no setup or animation and is
 * reported dead on its first isDeath check.
 */
using Microsoft.Xna.Framework;
using drarira.image;
using drarira.game_object.mover;
using drarira.effect;
using drarira.util;
using drarira.shooting_info;
using drarira.sound;

namespace drarira.game_object
{
    /// <summary>
    /// ボムエフェクトクラス
    /// </summary>
    public class BombEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static BombEffect handler = new BombEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <param name="imageId">画像ID</param>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create(string imageId, float x, float y, float scale, int count)
        {
            GameObjectInfo info = GameObjectManager.createEffectInfo();

            info.handler = BombEffect.handler;

            info.hp = 1;

            info.imageId = imageId;
            info.pos.X = x;
            info.pos.Y = y;

            info.image = GameImage.create(imageId);

            // scale is the final size and count the lifetime in frames; iVal[0] is the
            // elapsed-frame counter that paint uses to grow the image.
            if (imageId == "playerBomb")
            {
                info.fVal[0] = scale;
                info.iVal[0] = 0;
                info.iVal[1] = count;
            }
            else if (imageId == "hikaruStand")
            {
                // The x and y arguments are overwritten here: this kind always starts at (350,
                // 370) and lives 120 frames.
                info.pos.X = 350;
                info.pos.Y = 370;
                info.iVal[0] = 0;
                info.iVal[1] = 120;
            }
            else if (imageId == "hikaruMagicCircle")
            {
                // iVal[2] is the rotation step per frame (count) and iVal[3] the accumulated
                // angle; the lifetime is fixed at 120 frames.
                info.iVal[0] = 0;
                info.iVal[1] = 120;
                info.iVal[2] = count;
                info.iVal[3] = 0;
                info.fVal[0] = scale;
            }
            else if (imageId == "masterWhite")
            {
                // Lifetime is 25 frames; no scale or count is stored, because paint uses a fixed
                // 5.0 scale.
                info.iVal[0] = 0;
                info.iVal[1] = 25;
            }

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            if (info.imageId == "playerBomb")
            {
                info.iVal[0]++;
            }
            else if (info.imageId == "hikaruStand")
            {
                info.iVal[0]++;
                // Drifts upward by 0.5 per frame, 60 units over the 120-frame life.
                info.pos.Y -= 0.5f;
            }
            else if (info.imageId == "hikaruMagicCircle")
            {
                info.iVal[0]++;
                // The angle grows by count each frame, e.g. count 3 reaches 360 by the end of the
                // 120-frame life.
                info.iVal[3] += info.iVal[2];
            }
            else if (info.imageId == "masterWhite")
            {
                info.iVal[0]++;
            }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void paint(GameObjectInfo info)
        {
            if (info.imageId == "playerBomb")
            {
                // Scale rises linearly from 0 to fVal[0] across the lifetime; a float divided by
                // an int stays float, so with scale 4 and count 40, frame 10 gives 4 / 40 * 10 =
                // 1.0.
                info.image.scale(info.fVal[0] / info.iVal[1] * info.iVal[0]);
                info.image.alpha(150);
            }
            else if (info.imageId == "hikaruStand")
            {
                // Fades in over frames 0–19 (alpha 0 to 190), holds 200 until frame 99, then fades
                // out as 10 × (120 − n), reaching 10 at frame 119.
                if (info.iVal[0] < 20)
                {
                    info.image.alpha((byte)(10 * info.iVal[0]));
                }
                else if (info.iVal[0] < 100)
                {
                    info.image.alpha(200);
                }
                else
                {
                    info.image.alpha((byte)(10 * (120 - info.iVal[0])));
                }
            }
            else if (info.imageId == "hikaruMagicCircle")
            {
                info.image.scale(info.fVal[0]);
                info.image.alpha(180);
                info.image.rotate(info.iVal[3]);
            }
            else if (info.imageId == "masterWhite")
            {
                info.image.scale(5.0f);
                // Alpha ramps by 11 per frame to 209 at frame 19, blanks for frames 20–21, then
                // jumps to 230 for the last frames before the 25-frame end.
                if (info.iVal[0] < 20)
                {
                    info.image.alpha((byte)(11 * info.iVal[0]));
                }
                else if (info.iVal[0] < 22)
                {
                    info.image.alpha(0);
                }
                else
                {
                    info.image.alpha(230);
                }
            }
        }

        /// <summary>
        /// 死亡判定処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡判定フラグ</returns>
        public override bool isDeath(GameObjectInfo info)
        {
            bool death = false;

            // Each kind dies on exact equality with its lifetime, so iVal[0] must pass through
            // iVal[1] one step at a time, as move does.
            if (info.imageId == "playerBomb")
            {
                if (info.iVal[0] == info.iVal[1])
                {
                    death = true;
                }
            }
            else if (info.imageId == "hikaruStand")
            {
                if (info.iVal[0] == info.iVal[1])
                {
                    death = true;
                }
            }
            else if (info.imageId == "hikaruMagicCircle")
            {
                if (info.iVal[0] == info.iVal[1])
                {
                    death = true;
                }
            }
            else if (info.imageId == "masterWhite")
            {
                if (info.iVal[0] == info.iVal[1])
                {
                    death = true;
                }
            }
            else
            {
                // Unrecognised kinds have no lifetime and are reported dead immediately.
                death = true;
            }

            return death;
        }

        /// <summary>
        /// 死亡時処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡確定フラグ</returns>
        public override bool death(GameObjectInfo info)
        {
            // Always returns true, with no extra work on death.
            return true;
        }
    }
}
