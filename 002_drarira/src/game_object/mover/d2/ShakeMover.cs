/*
 * Shakes an object around a home point. Each shake moves it out along a random direction for half
 * the shake time, back the opposite way, and then snaps it home. fVal[0..3] hold home x/y and the
 * power range, and fVal[4..5] the direction in degrees and the per-frame step. iVal holds the
 * shake count, frames per shake, a first-step flag, finished shakes and the frame counter.
 * resetSub clears only the counters, so the next move restarts from home with a new direction.
 */
using System;

using Microsoft.Xna.Framework;
using drarira.game_object;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// ランダムに左右に移動する
    /// </summary>
    public class ShakeMover : Mover
    {
        static Random random = new Random();

        private static ShakeMover handler = new ShakeMover();

        public static MoverInfo create( float x, float y, int count, float lowPow, float maxPow, int time)
        {
            //初期設定ので
            MoverInfo mi = MoverInfo.create();
            mi.handler = handler;
            mi.fVal[0] = x;
            mi.fVal[1] = y;
            mi.fVal[2] = lowPow;
            mi.fVal[3] = maxPow;
            mi.iVal[0] = count;
            mi.iVal[1] = time;
            mi.iVal[4] = 0;
            mi.iVal[5] = 0;
            mi.iVal[3] = 1;
            return mi;
        }

        /// <summary>
        /// Refills the same slots as create on an existing MoverInfo, keeping its handler.
        /// </summary>
        public static void reinit(float x, float y, int count, float lowPow, float maxPow, int time, MoverInfo mi)
        {
            mi.fVal[0] = x;
            mi.fVal[1] = y;
            mi.fVal[2] = lowPow;
            mi.fVal[3] = maxPow;
            mi.iVal[0] = count;
            mi.iVal[1] = time;
            mi.iVal[4] = 0;
            mi.iVal[5] = 0;
            mi.iVal[3] = 1;
        }

        protected override bool moveSub(MoverInfo mi)
        {
            if (mi.iVal[3] == 1)
            {
                mi.goInfo.pos.X = mi.fVal[0];
                mi.goInfo.pos.Y = mi.fVal[1];
                mi.fVal[4] = randFloat(0, 359);
                // The step per frame spreads a random power over the outward half; e.g. power 4
                // and time 10 give 4 / 5 = 0.8 per frame. time / 2 is integer division.
                mi.fVal[5] = randFloat(mi.fVal[2], mi.fVal[3]) / (mi.iVal[1] / 2);
                mi.iVal[3] = 0;
            }
            if (mi.iVal[1] / 2 > mi.iVal[5]) {
                mi.goInfo.pos.X = mi.goInfo.pos.X + mi.fVal[5] * (float)Math.Cos(MathHelper.ToRadians(mi.fVal[4]));
                mi.goInfo.pos.Y = mi.goInfo.pos.Y + mi.fVal[5] * (float)Math.Sin(MathHelper.ToRadians(mi.fVal[4]));
            } else {
                mi.goInfo.pos.X = mi.goInfo.pos.X + mi.fVal[5] * (float)Math.Cos(MathHelper.ToRadians(mi.fVal[4] + 180));
                mi.goInfo.pos.Y = mi.goInfo.pos.Y + mi.fVal[5] * (float)Math.Sin(MathHelper.ToRadians(mi.fVal[4] + 180));
            }

            // Reaching the full time puts the object back home, which cancels leftover drift from
            // the uneven split: time 10 gives 5 outward and 6 return steps.
            if (mi.iVal[1] == mi.iVal[5])
            {
                mi.goInfo.pos.X = mi.fVal[0];
                mi.goInfo.pos.Y = mi.fVal[1];

                mi.iVal[4]++;
                // A negative count shakes forever; otherwise count 3 stops on the frame that
                // finishes the third shake.
                if (  mi.iVal[0] < 0 || mi.iVal[4] < mi.iVal[0])
                {
                    // The next direction turns a random 0 to 90 degrees from the last one, wrapped
                    // into 0..360.
                    mi.fVal[4] = (mi.fVal[4] + randFloat(0, 90)) % 360;
                    mi.fVal[5] = randFloat(mi.fVal[2], mi.fVal[3]) / (mi.iVal[1] / 2);
                    mi.iVal[5] = 0;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                mi.iVal[5]++;
            }
            return true;
        }

        protected override void resetSub(MoverInfo mi)
        {
            mi.iVal[4] = 0;
            mi.iVal[5] = 0;
            mi.iVal[3] = 1;
        }

        /// <summary>
        /// Uniform value in [min, max); equal bounds return min directly.
        /// </summary>
        public static float randFloat(float min, float max)
        {
            if (max == min)
            {
                return min;
            }
            return (float)random.NextDouble() * (max - min) + min;
        }
    }
}
