/*
 * Drives an object along a figure-eight around a fixed point. create stores the centre, the
 * amplitudes and the phase steps. moveSub places the object from the current phases and then
 * advances them, and resetSub zeroes the phases so the loop restarts at the centre.
 */
using System;
using Microsoft.Xna.Framework;
using drarira.game_object;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// アクションゲーム「魔神鋭太郎大暴れ」の空を飛ぶ妖怪の動き
    /// </summary>
    public class MugenMover : Mover
    {
        /// <summary>
        /// 自分のインスタンス
        /// </summary>
        private static MugenMover handler = new MugenMover();

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="x">初期x</param>
        /// <param name="y">初期y</param>
        /// <param name="w">移動距離x</param>
        /// <param name="h">移動距離y</param>
        /// <param name="time">往復する時間</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(float x, float y, float w, float h, int time)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = MugenMover.handler;

            mi.fVal[0] = (float)(Math.PI * 2 / time);
            // Y's step is twice X's, so Y completes two sine cycles per X cycle. With time 120 the
            // X step is about 0.052 radians and one loop takes 120 calls.
            mi.fVal[1] = (float)(Math.PI * 4 / time);
            mi.fVal[2] = w;
            mi.fVal[3] = h;
            mi.fVal[4] = 0;
            mi.fVal[5] = 0;
            mi.fVal[6] = x;
            mi.fVal[7] = y;
            
            return mi;
        }

        protected override bool moveSub(MoverInfo mi)
        {
            // Dividing by π keeps X within x ± w/π. On the first call both phases are zero, so the
            // object sits exactly on (x, y).
            mi.goInfo.pos.X = mi.fVal[2] * (float)Math.Sin(mi.fVal[4]) / (float)Math.PI + mi.fVal[6];
            mi.goInfo.pos.Y = mi.fVal[3] * (float)Math.Sin(mi.fVal[5]) / (float)Math.PI + mi.fVal[7];

            mi.fVal[4] += mi.fVal[0];
            mi.fVal[5] += mi.fVal[1];

            return true;
        }

        protected override void resetSub(MoverInfo mi)
        {
            mi.fVal[4] = 0;
            mi.fVal[5] = 0;
        }
    }
}
