/*
 * Holds a mover in place for a set number of calls without touching the object; the frame limit
 * and the running counter live in iVal[0] and iVal[1] of the MoverInfo.
 */
using System;

namespace drarira.game_object.mover.d2
{
    public class StopMover : Mover
    {

        private static StopMover handler = new StopMover();

        public static MoverInfo create(int stopFrame)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = handler;
            mi.iVal[0] = stopFrame;
            mi.iVal[1] = 0; // 現在のカウンタをリセット
            return mi;
        }

        protected override Boolean moveSub(MoverInfo mi)
        {
            // Increments first: stopFrame 3 returns true, true, then false, and a stopFrame of 0
            // or 1 finishes on the first call.
            mi.iVal[1]++;
            return (mi.iVal[1] < mi.iVal[0]);
        }

        protected override void resetSub(MoverInfo mi)
        {
            mi.iVal[1] = 0;
        }
    }
}
