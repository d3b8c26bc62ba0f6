/*
 * Spawns a note-shaped projectile that travels toward the point (240, 280). While info.movingFlag
 * is false, it emits three RotateOnpuBullet spirals every 45 updates and rotates the trio by 10
 * degrees each time, and it sets hp to 0 at count 1500. create aims a BasicMover from (x, y) at
 * that point and passes the distance to it. move cycles tint and tilt, handles the volleys and the
 * hp change, and spawns effects; paint applies tint and tilt.
 */
using Microsoft.Xna.Framework;

namespace drarira.game_object
{
    public class RotateRootOnpuBullet : GameObject
    {
        private static RotateRootOnpuBullet handler = new RotateRootOnpuBullet();

        /// <summary>
        /// bulletを生成して返す。
        /// </summary>
        public static GameObjectInfo create(float x, float y, bool leftFlag)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();

            // Direction and distance are both measured from (x, y) to (240, 280), so the heading
            // and the length stay matched for any start point.
            info.moverInfo = drarira.game_object.mover.MoverInfo.setMoverInfo(
                drarira.game_object.mover.d2.BasicMover.create(drarira.util.Util.toDegrees(x, y, 240, 280), 4, -0.08f, 1f, 2, drarira.util.Util.length(x, y, 240, 280)),
                info
            );
            info.handler = handler;
            info.hp = 1;
            info.imageId = "chanter_onpu";
            info.pos.X = x;
            info.pos.Y = y;
            info.image = drarira.image.GameImage.create(info.imageId);
            info.image.alpha(255);
            info.image.scale(0.5f);
            info.image.addMode = true;
            // Tint value/direction pairs; move keeps each channel within 2..252, so the byte casts
            // in paint are exact.
            info.iVal[1] = 200; info.iVal[2] = 0;
            info.iVal[3] = 32; info.iVal[4] = 1;
            info.iVal[5] = 32; info.iVal[6] = 1;

            info.fVal[1] = 0;
            info.iVal[7] = 0;
            info.iVal[8] = 0;
            // iVal[9] keeps leftFlag, and fVal[3] is the base angle of the trio, starting at 0.
            info.iVal[9] = leftFlag ? 1 : 0;
            info.fVal[3] = 0;
            return info;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="info">自身のGameObjectInfo</param>
        protected override void move(GameObjectInfo info)
        {
            int delta = 2;

            if (info.iVal[2] == 0)
            {
                info.iVal[1] -= delta;

                if (info.iVal[1] < 5)
                {
                    info.iVal[2] = 1;
                }
            }
            else
            {
                info.iVal[1] += delta;

                if (info.iVal[1] > 250)
                {
                    info.iVal[2] = 0;
                }
            }

            delta = 3;
            if (info.iVal[4] == 0)
            {
                info.iVal[3] -= delta;

                if (info.iVal[3] < 5)
                {
                    info.iVal[4] = 1;
                }
            }
            else
            {
                info.iVal[3] += delta;

                if (info.iVal[3] > 250)
                {
                    info.iVal[4] = 0;
                }
            }

            delta = 5;
            if (info.iVal[6] == 0)
            {
                info.iVal[5] -= delta;

                if (info.iVal[5] < 5)
                {
                    info.iVal[6] = 1;
                }
            }
            else
            {
                info.iVal[5] += delta;

                if (info.iVal[5] > 250)
                {
                    info.iVal[6] = 0;
                }
            }

            // Tilt eases 7% toward ±30 per update and flips at ±27, because the lerp never
            // arrives.
            if (info.iVal[7] == 0)
            {
                info.fVal[1] = MathHelper.Lerp(info.fVal[1], 30, 0.07f);

                if (info.fVal[1] > 27)
                {
                    info.iVal[7] = 1;
                }
            }
            else
            {
                info.fVal[1] = MathHelper.Lerp(info.fVal[1], -30, 0.07f);

                if (info.fVal[1] < -27)
                {
                    info.iVal[7] = 0;
                }
            }

            int particleSize = 15;

            // Volleys fire on counts that are multiples of 45 while movingFlag is false. Unlike
            // the effects, this step has no edge-of-area check.
            if (!info.movingFlag && info.count % 45 == 0)
            {
                drarira.sound.SoundManager.playSE("chante_onpu", true);
                // The sides are crossed. A note made with leftFlag false creates children with
                // leftFlag true and turns the base by -10, while one made with leftFlag true
                // creates children with leftFlag false and turns it by +10. For example, with
                // iVal[9] 0 the angles are 0, 120, 240, then -10, 110, 230.
                if (info.iVal[9] == 0)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        float angle = info.fVal[3] + 120 * i;

                        RotateOnpuBullet.create(info.pos.X, info.pos.Y, angle, true);
                    }
                    info.fVal[3] -= 10;
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        float angle = info.fVal[3] + 120 * i;

                        RotateOnpuBullet.create(info.pos.X, info.pos.Y, angle, false);
                    }
                    info.fVal[3] += 10;
                }


            }

            // Sets hp to 0 at count 1500; this class does not override isDeath.
            if (info.count == 1500)
            {
                info.hp = 0;
            }

            // Particles come every third count and a light every 55, only while the note is more
            // than 15 units inside every edge.
            if (info.count % 3 == 0 && 0 < info.pos.X - particleSize && info.pos.X + particleSize < drarira.manager.GameManager.width && 0 < info.pos.Y - particleSize && info.pos.Y + particleSize < drarira.manager.GameManager.height)
            {
                drarira.effect.EffectManager.effect("chanter_onpu_particle", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, Vector3.Zero, Vector3.Zero, null);
            }

            if (info.count % (40 + 15) == 0 && 0 < info.pos.X - particleSize && info.pos.X + particleSize < drarira.manager.GameManager.width && 0 < info.pos.Y - particleSize && info.pos.Y + particleSize < drarira.manager.GameManager.height)
            {
                drarira.effect.EffectManager.effect("chanter_onpu_light", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, Vector3.Zero, Vector3.Zero, info);
            }
        }

        /// <summary>
        /// 描画。
        /// </summary>
        /// <param name="info">自身のGameObjectInfo</param>
        protected override void paint(GameObjectInfo info)
        {
            info.image.color((byte)info.iVal[1], (byte)info.iVal[3], (byte)info.iVal[5]);
            info.image.rotate(info.fVal[1]);
        }


        public override bool death(GameObjectInfo info)
        {
            return true;
        }
    }
}
