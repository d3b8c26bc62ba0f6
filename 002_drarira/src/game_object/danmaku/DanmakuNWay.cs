/*
 * Fires fans of bullets from an emitter's position. Each volley spawns nWay bullets spread evenly
 * over r degrees, centred either on the player or on a base angle that turns by rot after every
 * volley. create packs every setting into the iVal/fVal slots of a pooled DanmakuInfo and points
 * it at one shared handler, so the frame counter, the volley count and the current base angle all
 * live in the DanmakuInfo. playSub runs once per frame and returns false after the last volley.
 * resetSub rearms the pattern so its first volley fires at once.
 */
using System;
using drarira.manager;
using drarira.util;
using drarira.game_object.mover.d2;
using drarira.sound;
namespace drarira.game_object.danmaku
{
    public class DanmakuNWay : Danmaku
    {



        /// <summary>
        /// Single instance shared by every DanmakuInfo this class creates; playSub and resetSub
        /// keep no state of their own and work only on the DanmakuInfo passed in.
        /// </summary>
        private static DanmakuNWay handler = new DanmakuNWay();

        public static DanmakuInfo create(GameObjectInfo goInfo,
                int nWay, float d, float r,
                float rot, Boolean targetPlayer,
                int wait, int count, float s,
                float a, float limit,
                String imageId, int cr, int cg, int cb)
        {
            DanmakuInfo di = DanmakuInfo.create();
            di.handler = handler;
            di.imageId = imageId;
            di.colorR = cr;
            di.colorG = cg;
            di.colorB = cb;
            di.goInfo = goInfo;
            di.iVal[0] = nWay;
            di.iVal[1] = wait;
            di.iVal[2] = count;
            di.iVal[5] = targetPlayer ? 1 : 0;
            di.fVal[0] = d;
            di.fVal[1] = r;
            di.fVal[2] = rot;
            di.fVal[3] = s;
            di.fVal[4] = a;
            di.fVal[5] = limit;

            // 以下は再計算用に保存する
            di.iVal[3] = wait;
            // iVal[4] counts volleys fired, and presetting iVal[3] to wait makes the first playSub
            // call fire immediately.
            di.iVal[4] = 0;
            // fVal[6] is the base angle that advances by rot per volley; it starts at d.
            di.fVal[6] = di.fVal[0];

            di.iVal[9] = 0; // add mode off
            return di;
        }

        public static DanmakuInfo create(GameObjectInfo goInfo,
        int nWay, float d, float r,
        float rot, Boolean targetPlayer,
        int wait, int count, float s,
        float a, float limit,
        String imageId, int cr, int cg, int cb, Boolean add)
        {
            // Same as the other factory, but with iVal[9] set so every spawned bullet has
            // image.addMode switched on.
            DanmakuInfo di = create(goInfo, nWay, d, r, rot, targetPlayer, wait, count, s, a, limit, imageId, cr, cg, cb);
            di.iVal[9] = 1; // add mode on
            return di;
        }

        protected override bool playSub(DanmakuInfo di)
        {
            // Compares before incrementing, so after a volley resets the counter to 0 the next one
            // comes wait + 1 calls later; with wait 2, volleys land on calls 1, 4 and 7.
            if (di.iVal[1] <= di.iVal[3]++)
            {
                SoundManager.playSE("bullet2", true);
                // Angular step between neighbouring bullets: r 60 over nWay 3 gives 20 degrees.
                float ra = di.fVal[1] / di.iVal[0];
                // プレイヤーが生きているかを判定
                float nowD;
                if (GameObjectManager.player.liveFlag)
                {
                    nowD = (di.iVal[5] == 1) ? Util.toDegrees(di.goInfo.pos.X, di.goInfo.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) : di.fVal[6];
                }
                else
                {
                    // With no live player, an aimed pattern falls back to 90 degrees, while an
                    // unaimed one keeps its rotating base angle.
                    nowD = (di.iVal[5] == 1) ? 90 : di.fVal[6];
                }
                float rotateD;
                // Both branches put the first bullet (nWay - 1) / 2 steps below nowD so the fan is
                // centred. nWay 3 with step 20 gives -20, 0, +20; nWay 4 with step 20 starts 30
                // below and gives -30, -10, +10, +30.
                if (di.iVal[0] % 2 == 0)
                {
                    rotateD = nowD - ((di.iVal[0] / 2 - 0.5f) * ra);
                }
                else
                {
                    rotateD = nowD - (di.iVal[0] / 2 * ra);
                }
                for (int i = 0; i < di.iVal[0]; i++)
                {
                    GameObjectInfo goInfo = BasicBullet.create(
                            GameObjectManager.createEnemyBInfo(),
                            di.goInfo.pos.X, di.goInfo.pos.Y,
                            BasicMover.create(
                                    rotateD + ra * i,
                                    di.fVal[3], di.fVal[4], di.fVal[5]),
                            di.imageId, (byte)di.colorR, (byte)di.colorG, (byte)di.colorB);
                    if (di.iVal[9] == 1)
                    {
                        goInfo.image.addMode = true; // add mode on
                    }
                }
                // The base angle advances even for aimed patterns, which never read it.
                di.fVal[6] += di.fVal[2];
                di.iVal[3] = 0;
                // With count 0 or 1 the pattern ends after its first volley.
                if (di.iVal[2] <= ++di.iVal[4])
                {
                    return false;
                }
            }
            return true;
        }

        protected override void resetSub(DanmakuInfo di)
        {
            di.iVal[3] = di.iVal[1];
            di.iVal[4] = 0;
            di.fVal[6] = di.fVal[0];
        }
    }
}
