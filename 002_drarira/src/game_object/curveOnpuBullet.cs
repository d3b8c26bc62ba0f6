/*
 * Spawns a note-shaped projectile that follows a spline path and, at two fixed ages, fires short
 * aimed streams of red bullets at the player. create fills a GameObjectInfo, attaches a
 * SplineMover and seeds state in the iVal and fVal slots. move advances that state on each update
 * and spawns bullets and effects, and paint turns it into the image's tint and tilt. The static
 * handler holds no data, so each note's state lives in its own info.
 */
using Microsoft.Xna.Framework;

namespace drarira.game_object
{
    public class CurveOnpuBullet : GameObject
    {
        /// <summary>
        /// One instance serves every note, because move and paint touch only the info passed in.
        /// </summary>
        private static CurveOnpuBullet handler = new CurveOnpuBullet();

        /// <summary>
        /// bulletを生成して返す。
        /// </summary>
        public static GameObjectInfo create(float x, float y, bool leftFlag)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();
            info.handler = handler;
            info.pos.X = x;
            info.pos.Y = y;
            // leftFlag only moves the spline point to 200 units right of x (true) or left of x
            // (false); every other spline argument is the same in both branches.
            if (leftFlag)
            {
                float lx = x + 200;
                float ly = 600;
                float lt = 1;
                float lvx = 0.1f;
                float lvy = 6;
                float lfx = 90;
                float lfy = 400;
                info.moverInfo = drarira.game_object.mover.MoverInfo.setMoverInfo(
                    drarira.game_object.mover.d2.SplineMover.create(lx, ly, lt, lvx, lvy, lfx, lfy),
                    info
                );
            }
            else
            {
                float rx = x - 200;
                float ry = 600;
                float rt = 1;
                float rvx = 0.1f;
                float rvy = 6f;
                float rfx = 90;
                float rfy = 400;
                info.moverInfo = drarira.game_object.mover.MoverInfo.setMoverInfo(
                    drarira.game_object.mover.d2.SplineMover.create(rx, ry, rt, rvx, rvy, rfx, rfy),
                    info
                );
            }
            info.hp = 1;
            info.imageId = "chanter_onpu";
            info.image = drarira.image.GameImage.create(info.imageId);
            info.image.alpha(255);
            info.image.scale(0.5f);
            info.image.addMode = true;
            // Tint channels are stored as value/direction pairs: red in iVal[1] starts falling
            // (0), while green in iVal[3] and blue in iVal[5] start rising (1).
            info.iVal[1] = 200; info.iVal[2] = 0;
            info.iVal[3] = 32; info.iVal[4] = 1;
            info.iVal[5] = 32; info.iVal[6] = 1;

            info.fVal[1] = 0;
            info.iVal[7] = 0;
            info.iVal[8] = 0;
            return info;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="info">自身のGameObjectInfo</param>
        protected override void move(GameObjectInfo info)
        {
            int delta = 2;

            // Red bounces by 2 per update. From 200 it falls to 4, flips, climbs to 252 and flips
            // again, so it stays within 4..252 and the byte cast in paint never wraps.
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

            // Green steps by 3 and blue by 5 under the same flips, ranging 2..251 and 2..252, so
            // the channels drift out of phase with each other.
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

            // Lerp never reaches ±30, so the flips happen at ±27. Starting from 0 and closing 7%
            // of the gap per update, the tilt passes 27 after about 32 updates, then passes -27
            // about 41 updates later.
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

            // First burst: even counts from 30 to 50, which is eleven bullets. The aim is taken
            // only at count 30 and kept in fVal[3], so the whole burst flies one way while its
            // spawn point follows the note.
            if (info.count >= 30 && info.count <= 50 && info.count % 2 == 0)
            {
                if (info.count == 30)
                {
                    info.fVal[3] = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                    drarira.sound.SoundManager.playSE("bullet_rendan", true);
                }
                info.fVal[4] = info.pos.X;
                info.fVal[5] = info.pos.Y;
                var state = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.fVal[4], info.fVal[5],
                    drarira.game_object.mover.d2.BasicMover.create(info.fVal[3], 1f, 0.05f, 6f),
                    "vb1_red");
                state.image.addMode = true;
            }

            // Second burst: every count from 100 to 110, eleven more bullets, re-aimed at the
            // player once at count 100.
            if (info.count >= 100 && info.count <= 110)
            {
                if (info.count == 100)
                {
                    drarira.sound.SoundManager.playSE("bullet_rendan", true);
                    info.fVal[3] = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                }
                info.fVal[4] = info.pos.X;
                info.fVal[5] = info.pos.Y;
                var state = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.fVal[4], info.fVal[5],
                    drarira.game_object.mover.d2.BasicMover.create(info.fVal[3], 1f, 0.05f, 6f),
                    "vb1_red");
                state.image.addMode = true;
            }

            int particleSize = 15;

            // Effects appear only while the note is more than 15 units inside every edge of the
            // game area, and GameManager.x/y shift positions into effect coordinates. Particles
            // come every third count.
            if (info.count % 3 == 0 && 0 < info.pos.X - particleSize && info.pos.X + particleSize < drarira.manager.GameManager.width && 0 < info.pos.Y - particleSize && info.pos.Y + particleSize < drarira.manager.GameManager.height)
            {
                drarira.effect.EffectManager.effect("chanter_onpu_particle", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, Vector3.Zero, Vector3.Zero, null);
            }

            // The light effect comes every 55 counts; unlike the particle, it receives this note's
            // info.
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
