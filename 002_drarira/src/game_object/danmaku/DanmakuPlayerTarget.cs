/*
 * Fires single bullets from the emitter's position, aimed at the player, one per volley for a set
 * number of volleys spaced by a frame wait. create stores the timing and motion settings in a
 * pooled DanmakuInfo run by one shared handler. playSub runs once per frame and returns false
 * after the last volley. resetSub rearms the counters so the first shot comes at once.
 */
using System;
using drarira.manager;
using drarira.util;
using drarira.game_object.mover.d2;
using drarira.sound;
namespace drarira.game_object.danmaku
{
    public class DanmakuPlayerTarget : Danmaku
    {

        private static DanmakuPlayerTarget handler = new DanmakuPlayerTarget();

        public static DanmakuInfo create(GameObjectInfo goInfo,
        int wait, int count, float s,
        float a, float limit,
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
            di.fVal[0] = s;
            di.fVal[1] = a;
            di.fVal[2] = limit;

            // 以下は再計算用に保存する
            di.iVal[2] = wait;
            // Presetting the counter to wait makes the first playSub call shoot at once; iVal[3]
            // counts volleys.
            di.iVal[3] = 0;
            return di;
        }

        protected override bool playSub(DanmakuInfo di)
        {
            // The counter is checked before its increment, so shots come every wait + 1 calls.
            if (di.iVal[0] <= di.iVal[2]++)
            {
                // Bullets spawn only while the emitter is strictly inside the screen, yet the
                // counter reset and volley count below still run, so volleys due while off screen
                // are used up without firing.
                if (di.goInfo.pos.X > 0 && di.goInfo.pos.X < GameManager.width &&
                        di.goInfo.pos.Y > 0 && di.goInfo.pos.Y < GameManager.height)
                {
                    SoundManager.playSE("bullet2", true);
                    if (GameObjectManager.player.liveFlag)
                    {
                        BasicBullet.create(
                            GameObjectManager.createEnemyBInfo(),
                            di.goInfo.pos.X, di.goInfo.pos.Y,
                            BasicMover.create(
                                    Util.toDegrees(di.goInfo.pos.X, di.goInfo.pos.Y,
                                    GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y),
                                    di.fVal[0], di.fVal[1], di.fVal[2]),
                                    di.imageId, (byte)di.colorR, (byte)di.colorG, (byte)di.colorB);
                    }
                    else
                    {
                        // With the player dead, the bullet heads straight at 90 degrees instead.
                        BasicBullet.create(
                            GameObjectManager.createEnemyBInfo(),
                            di.goInfo.pos.X, di.goInfo.pos.Y,
                            BasicMover.create(
                                    90f,
                                    di.fVal[0], di.fVal[1], di.fVal[2]),
                                    di.imageId, (byte)di.colorR, (byte)di.colorG, (byte)di.colorB);
                    }
                }
                di.iVal[2] = 0;
                if (di.iVal[1] <= ++di.iVal[3])
                {
                    return false;
                }
            }
            return true;
        }

        protected override void resetSub(DanmakuInfo di)
        {
            di.iVal[2] = di.iVal[0];
            di.iVal[3] = 0;
        }
    }
}
