/*
 * Scatters bursts of bullets with random spread, grouped into sets separated by rests. While
 * bVal[0] is true the pattern fires, spawning bulletCount bullets per burst with a random angle
 * offset and a random addition to each bullet's acceleration. After count bursts it rests for
 * setWait + 1 calls, then fires again. A set counter decides when playSub returns false. All state
 * lives in the DanmakuInfo slots written by create, and resetSub restarts with an immediate burst.
 */
using System;
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.util;
using drarira.game_object.mover.d2;
using drarira.sound;
namespace drarira.game_object.danmaku
{
    public class DanmakuRandomBaramaki : Danmaku
    {

        private static DanmakuRandomBaramaki handler = new DanmakuRandomBaramaki();

        /// <param name="randA">ランダム角度度数</param>
        /// <param name="randR">ランダム半距離</param>
        public static DanmakuInfo create(GameObjectInfo goInfo,
           float randA, float d, float randR, int bulletCount, Boolean targetPlayer,
           int wait, int count, int setCount, int setWait,
           float s, float a, float limit,
           String imageId, int cr, int cg, int cb)
        {
            DanmakuInfo di = DanmakuInfo.create();
            di.handler = handler;
            di.goInfo = goInfo;
            di.imageId = imageId;
            di.colorR = cr;
            di.colorG = cg;
            di.colorB = cb;
            di.iVal[0] = wait;
            di.iVal[1] = count;
            di.iVal[4] = targetPlayer ? 1 : 0;
            di.iVal[5] = bulletCount;
            di.iVal[6] = setCount;
            di.iVal[7] = setWait;
            di.fVal[0] = s;
            di.fVal[1] = a;
            di.fVal[2] = limit;
            di.fVal[3] = randA;
            di.fVal[4] = d;
            di.fVal[5] = randR;

            // 以下は再計算用に保存する
            di.iVal[2] = wait;
            di.iVal[3] = 0;
            di.iVal[8] = 0;
            di.iVal[9] = 1;
            // bVal[0] true means the firing phase and false the resting phase; iVal[8] times the
            // rest and iVal[9] counts finished sets.
            di.bVal[0] = true;
            return di;
        }

        protected override bool playSub(DanmakuInfo di)
        {
            if (di.bVal[0])
            {
                if (di.iVal[0] <= di.iVal[2]++)
                {
                    SoundManager.playSE("bullet2", true);

                    float a;

                    // Aimed patterns shift the player angle down by half of fVal[5] before
                    // Util.randFloat(fVal[5]) is added. Unaimed patterns, and aimed ones with no
                    // live player, start from d without that shift.
                    if (di.iVal[4] == 1 && GameObjectManager.player.liveFlag)
                    {
                        a = Util.toDegrees(di.goInfo.pos.X, di.goInfo.pos.Y,
                                GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - di.fVal[5] / 2;
                    }
                    else
                    {
                        a = di.fVal[4];
                    }

                    for (int i = 0; i < di.iVal[5]; i++)
                    {
                        // Each bullet gets its own angle offset and adds Util.randFloat(fVal[3])
                        // to the acceleration, so one burst spreads in both direction and speed
                        // change.
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                di.goInfo.pos.X, di.goInfo.pos.Y,
                                BasicMover.create(
                                        a + Util.randFloat(di.fVal[5]),
                                        di.fVal[0], di.fVal[1] + Util.randFloat(di.fVal[3]), di.fVal[2]),
                                di.imageId, (byte)di.colorR, (byte)di.colorG, (byte)di.colorB);
                    }
                    di.iVal[2] = 0;
                    // After count bursts a set is done, and the set counter either ends the
                    // pattern or sends it into the resting phase.
                    if (di.iVal[1] <= ++di.iVal[3])
                    {
                        if (di.iVal[6] <= ++di.iVal[9])
                        {
                            return false;
                        }
                        di.bVal[0] = false;
                    }
                }
            }
            else
            {
                // A rest lasts setWait + 1 calls. Resuming clears the burst count but not iVal[2],
                // which the last burst left at 0, so with a nonzero wait the first burst of a
                // later set waits again instead of firing at once.
                if (di.iVal[7] <= di.iVal[8]++)
                {
                    di.bVal[0] = true;
                    di.iVal[8] = 0;
                    di.iVal[3] = 0;
                }
            }
            return true;
        }

        protected override void resetSub(DanmakuInfo di)
        {
            di.iVal[2] = di.iVal[0];
            di.iVal[3] = 0;
            di.iVal[8] = 0;
            di.iVal[9] = 0;
            di.bVal[0] = true;
        }
    }
}
