/*
 * Spawns a note-shaped projectile moved by a RotateMover that fires one blue bullet every third
 * update after its fifth, while well inside the game area. After each shot it turns the firing
 * angle by 9 degrees, so the shots trace a spiral. create stores the spin side in iVal[9] and the
 * first firing angle, opposite d, in fVal[2]. move also cycles tint and tilt and spawns effects,
 * and paint applies tint and tilt. RotateRootOnpuBullet spawns these notes in threes.
 */
using Microsoft.Xna.Framework;

namespace drarira.game_object
{
    public class RotateOnpuBullet : GameObject
    {
        private static RotateOnpuBullet handler = new RotateOnpuBullet();

        /// <summary>
        /// bulletを生成して返す。
        /// </summary>
        public static GameObjectInfo create(float x, float y, float d, bool leftFlag)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();

            // leftFlag sets the sign of the fourth RotateMover argument, 0.6 or -0.6.
            info.moverInfo = drarira.game_object.mover.MoverInfo.setMoverInfo(
                drarira.game_object.mover.d2.RotateMover.create(x, y, d, leftFlag ? 0.6f : -0.6f, 0f, 0f, 6f),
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
            info.iVal[9] = leftFlag ? 1 : 0;
            // The first shot angle is 180 degrees from d; for example, d of 120 gives 300.
            info.fVal[2] = d + 180;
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

            // Tilt eases 7% toward ±30 per update and flips at ±27, because the lerp never reaches
            // its target.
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
            info.iVal[8]++;

            // count > 5 with count%3 == 0 gives shots at 6, 9, 12 and so on. A due count near an
            // edge fires nothing and does not turn the angle.
            if (info.count % 3 == 0 && 5 < info.count && 0 < info.pos.X - particleSize && info.pos.X + particleSize < drarira.manager.GameManager.width && 0 < info.pos.Y - particleSize && info.pos.Y + particleSize < drarira.manager.GameManager.height)
            {
                // The angle is read before the step, so the first bullet flies exactly at d+180.
                // Notes with iVal[9] of 1 step -9 and others +9, so 40 shots make a full turn; for
                // example, 300, 291, 282 for iVal[9] 1.
                float d = info.fVal[2];

                if (info.iVal[9] == 1)
                {
                    info.fVal[2] -= 9;
                }
                else
                {
                    info.fVal[2] += 9;
                }

                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                    drarira.game_object.mover.d2.BasicMover.create(d, 0.1f, 0.05f, 2.5f),
                    "vb1_blue");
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
