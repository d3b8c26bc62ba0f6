/*
 * Plays the start and end flashes of the element field as timed effects fixed at (240, 280). Each
 * object counts frames in iVal[0] and drives its scale and alpha directly from move through a
 * series of frame ranges. It plays one sound at creation and another at a later frame, then sets
 * iVal[2] to 1 so isDeath reports it dead. paint is empty because every visual change is applied
 * in move.
 */
using Microsoft.Xna.Framework;
using drarira.image;
using drarira.game_object.mover;
using drarira.effect;
using drarira.util;
using drarira.shooting_info;
using drarira.sound;
using drarira.manager;

namespace drarira.game_object
{
    /// <summary>
    /// エレメント石発動エフェクトクラス
    /// </summary>
    public class ElementFieldStartEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static ElementFieldStartEffect handler = new ElementFieldStartEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create()
        {
            GameObjectInfo info = GameObjectManager.createEffectLowInfo();

            info.handler = ElementFieldStartEffect.handler;

            info.hp = 1;
            info.imageId = "white_ball";
            info.pos.X = 240;
            info.pos.Y = 280;

            info.image = GameImage.create(info.imageId);

            // Starts almost invisibly small; fVal[0] holds the next scale to apply and iVal[1] the
            // next alpha.
            info.image.scale(0.01f);
            info.image.alpha(255);

            info.iVal[0] = 0;
            info.iVal[1] = 255;
            info.iVal[2] = 0;
            info.fVal[0] = 0.01f;

            SoundManager.playSE("element_field_start1", true);

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            // Frames 0–19 grow the ball; the value is applied before 1.5 is added, so the last
            // scale shown is 0.01 + 19 × 1.5 = 28.51.
            if (info.iVal[0] < 20)
            {
                info.image.scale(info.fVal[0]);

                info.fVal[0] += 1.5f;
            }
            else if (info.iVal[0] < 60)
            {
                // Frames 20–59 fade out by 6 per frame from 255; the last applied alpha is 255 −
                // 39 × 6 = 21, so the byte cast never sees a negative value.
                info.image.alpha((byte)info.iVal[1]);

                info.iVal[1] -= 6;
            }
            else if (info.iVal[0] < 90)
            {
                // Frames 60–89 keep it hidden as a pause before the second sound.
                info.image.alpha(0);
            }
            else
            {
                // Frame 90 plays the second sound and raises the end flag.
                SoundManager.playSE("element_field_start2", true);
                info.iVal[2] = 1;
            }

            info.iVal[0]++;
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
            // Ends only through the flag set in move, not through hp.
            return info.iVal[2] == 1 ? true : false;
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

    /// <summary>
    /// エレメント石終了エフェクトクラス
    /// </summary>
    public class ElementFieldEndEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static ElementFieldEndEffect handler = new ElementFieldEndEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create()
        {
            GameObjectInfo info = GameObjectManager.createEffectLowInfo();

            info.handler = ElementFieldEndEffect.handler;

            info.hp = 1;
            info.imageId = "element_field_end";
            info.pos.X = 240;
            info.pos.Y = 280;

            info.image = GameImage.create(info.imageId);

            info.iVal[0] = 0;
            info.iVal[1] = 0;
            info.iVal[2] = 0;
            info.fVal[0] = 15;

            info.image.alpha(255);
            // Begins at scale 15 and shrinks by 1 per frame over the first 15 frames (15 down to
            // 1).
            info.image.scale(info.fVal[0]);

            SoundManager.playSE("element_field_end1", true);

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            if (info.iVal[0] < 15)
            {
                info.image.scale(info.fVal[0]);

                info.fVal[0]--;
            }
            else if (info.iVal[0] < 30)
            {
                // Frames 15–29 switch to animation frame 1 at scale 30 and fade in by 17 per
                // frame, alpha 0 to 238; iVal[1] ends at 255, ready for the fade-out.
                info.image.animate(1);
                info.image.scale(30);
                info.image.alpha((byte)info.iVal[1]);

                info.iVal[1] += 17;

                if (info.iVal[0] == 29)
                {
                    // The second sound is timed to the last fade-in frame.
                    SoundManager.playSE("element_field_end2", true);
                }
            }
            else if (info.iVal[0] < 70)
            {
                // Frames 30–69 fade from 255 by 6 per frame, last applied 21; frame 70 raises the
                // end flag.
                info.image.alpha((byte)info.iVal[1]);

                info.iVal[1] -= 6;
            }
            else
            {
                info.iVal[2] = 1;
            }

            info.iVal[0]++;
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
            return info.iVal[2] == 1 ? true : false;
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
