/*
 * Spawns a note-shaped projectile on a straight BasicMover path. On every 18th update while it is
 * well inside the game area, it plays a sound and fires a full ring of bullets starting in the
 * player's direction. create picks the ring style and colour from its last two arguments and
 * stores them in iVal[10] and iVal[9]. move runs the tint cycle, tilt swing and effects around the
 * ring check, and paint applies tint and tilt.
 */
using Microsoft.Xna.Framework;

namespace drarira.game_object
{
    public class KitikuOnpuBullet : GameObject
    {
        private static KitikuOnpuBullet handler = new KitikuOnpuBullet();

        /// <summary>
        /// bulletを生成して返す。
        /// </summary>
        public static GameObjectInfo create(float x, float y, float d, int bulletID, bool addMode)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();

            info.moverInfo = drarira.game_object.mover.MoverInfo.setMoverInfo(
                drarira.game_object.mover.d2.BasicMover.create(d, 4),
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
            // The image is always drawn additively; the addMode argument is kept in iVal[10] and
            // only chooses the ring style in move.
            info.image.addMode = true;
            // Tint pairs: red starts at 200 and falls, green and blue start at 32 and rise. move
            // keeps each channel within 2..252, so the byte casts in paint never wrap.
            info.iVal[1] = 200; info.iVal[2] = 0;
            info.iVal[3] = 32; info.iVal[4] = 1;
            info.iVal[5] = 32; info.iVal[6] = 1;

            info.fVal[1] = 0;
            info.iVal[7] = 0;
            info.iVal[8] = 0;
            // bulletID picks a colour by modulo, so it is expected to be non-negative. For
            // example, 5 gives index 1, which is mb2_purple in the four-colour list and vb1_red in
            // the two-colour one.
            info.iVal[9] = bulletID;
            info.iVal[10] = addMode ? 1 : 0;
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

            // Tilt eases toward ±30 by 7% of the remaining gap per update and flips at ±27,
            // because the lerp never reaches its target.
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
            // iVal[8] is this note's own update counter. It starts at 0 and is bumped before the
            // test, so the first ring is due on the 18th update and then every 18. A due update
            // that falls near an edge is skipped, not delayed.
            info.iVal[8]++;

            if (info.iVal[8] % 18 == 0 && 0 < info.pos.X - particleSize && info.pos.X + particleSize < drarira.manager.GameManager.width && 0 < info.pos.Y - particleSize && info.pos.Y + particleSize < drarira.manager.GameManager.height)
            {
                drarira.sound.SoundManager.playSE("bullet2", true);
                if (info.iVal[10] == 1)
                {
                    string[] bulletIDs = new string[]{
                    "mb2_blue", "mb2_purple", "mb2_red", "mb2_orange"
                };

                    // Ring in addMode: 45 bullets 8 degrees apart cover exactly 360 degrees. The
                    // first is aimed straight at the player, and all share the same BasicMover
                    // arguments.
                    float degrees = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                    for (int i = 0; i < 45; i++)
                    {
                        float angle = degrees + 8 * i;

                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                            drarira.game_object.mover.d2.BasicMover.create(angle, 2),
                            bulletIDs[info.iVal[9] % bulletIDs.Length]);
                    }
                }
                else
                {
                    string[] bulletIDs = new string[]{
                    "vb1_blue", "vb1_red"
                };

                    // Otherwise the ring is 60 bullets 6 degrees apart, also covering 360 degrees
                    // from the player's direction.
                    float degrees = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                    for (int i = 0; i < 60; i++)
                    {
                        float angle = degrees + 6 * i;

                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                            drarira.game_object.mover.d2.BasicMover.create(angle, 2),
                            bulletIDs[info.iVal[9] % bulletIDs.Length]);
                    }
                }
            }

            // Effects appear only while the note is more than 15 units inside every edge:
            // particles every third count and the light every 55 counts, with this note's info.
            // Both use info.count, not iVal[8].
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
