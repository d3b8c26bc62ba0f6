/*
 * Spawns a note-shaped projectile moved by a RotateMover that, between ages 30 and 120, fires five
 * aimed 24-bullet rings and then ends itself at age 150. create sets up the mover, image and
 * tint/tilt state. move cycles the tint and tilt, fires the rings, sets hp to 0 at count 150 and
 * spawns effects. isDeath reports death once hp is 0, and paint applies tint and tilt on each
 * draw.
 */
using Microsoft.Xna.Framework;

namespace drarira.game_object
{
    public class RotateAllRangeOnpuBullet : GameObject
    {
        private static RotateAllRangeOnpuBullet handler = new RotateAllRangeOnpuBullet();

        /// <summary>
        /// bulletを生成して返す。
        /// </summary>
        public static GameObjectInfo create(float x, float y, float d, bool leftFlag)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();

            // Only the fourth argument depends on leftFlag, taking 1 or -1; both branches of the
            // other ternaries give the same value.
            info.moverInfo = drarira.game_object.mover.MoverInfo.setMoverInfo(
                drarira.game_object.mover.d2.RotateMover.create(x, y, d, leftFlag ? 1f : -1f, leftFlag ? 0.05f : 0.05f, leftFlag ? 3f : 3f, 1.5f),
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
            // in paint stay exact.
            info.iVal[1] = 200; info.iVal[2] = 0;
            info.iVal[3] = 32; info.iVal[4] = 1;
            info.iVal[5] = 32; info.iVal[6] = 1;

            info.fVal[1] = 0;
            info.iVal[7] = 0;
            info.iVal[8] = 0;
            info.iVal[9] = leftFlag ? 1 : 0;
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

            // Tilt swings between about ±27 by easing 7% toward ±30 on each update. The flip test
            // uses 27 because the lerp never arrives at 30.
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

            // count%15 with 30 < count < 120 fires at 45, 60, 75, 90 and 105, giving five rings. A
            // due count while the note is within 15 units of an edge is lost, not delayed.
            if (info.count % 15 == 0 && info.count < 120 && info.count > 30 && 0 < info.pos.X - particleSize && info.pos.X + particleSize < drarira.manager.GameManager.width && 0 < info.pos.Y - particleSize && info.pos.Y + particleSize < drarira.manager.GameManager.height)
            {
                drarira.sound.SoundManager.playSE("bullet1", true);

                float degrees = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);

                // 24 bullets 15 degrees apart make a full circle, with the first aimed at the
                // player's current position.
                for (int i = 0; i < 24; i++)
                {
                    float angle = degrees + 15 * i;

                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                        drarira.game_object.mover.d2.BasicMover.create(angle, 3),
                        "mb2_red");
                }
            }

            // Ends the note at count 150; isDeath below turns hp 0 into death.
            if (info.count == 150)
            {
                info.hp = 0;
            }

            // Particles come every third count and a light every 55, only while the note is more
            // than 15 units inside the game area.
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

        /// <summary>
        /// hp is set to 1 in create and set to 0 only at count 150 in move.
        /// </summary>
        public override bool isDeath(GameObjectInfo info)
        {
            return info.hp <= 0;
        }
    }
}
