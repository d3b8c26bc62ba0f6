/*
 * Fakes a 3D orbit in 2D. An angle advanced on each call is folded into a triangle wave, which
 * slides the object linearly across an xw by yw span and grows or shrinks its image scale. If a
 * parent is given, its movement since creation carries the whole path along. moveSub places and
 * scales the object, then checks the stop condition, then accelerates the angular speed; resetSub
 * changes nothing.
 */
using drarira.game_object;
using drarira.util;
using drarira.shooting_info;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// 疑似3D回転する
    /// </summary>
    /// <remarks>
    /// XWがプラス => 前進
    /// YWがプラス => 上昇
    /// ZWが1以上(既定値=6) => 奥移動
    /// </remarks>
    public class Rotate3DMover : Mover
    {
        /// <summary>
        /// 停止しない
        /// </summary>
        public const int STOP_DIV_NONE = 0;

        /// <summary>
        /// 時間経過で停止
        /// </summary>
        public const int STOP_DIV_TIME = 1;

        /// <summary>
        /// 移動距離で停止
        /// </summary>
        public const int STOP_DIV_LEN = 2;

        /// <summary>
        /// 自分のインスタンス
        /// </summary>
        private static Rotate3DMover handler = new Rotate3DMover();

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="x">初期x</param>
        /// <param name="y">初期y</param>
        /// <param name="z">変化量Z</param>
        /// <param name="xw">変化量X</param>
        /// <param name="yw">変化量Y</param>
        /// <param name="zw">変化量Z</param>
        /// <param name="dv">回りかたX</param>
        /// <param name="xv">回りかたX</param>
        /// <param name="yv">回りかたY</param>
        /// <param name="nowD">現在角度</param>
        /// <param name="s">速度</param>
        /// <param name="a">加速度</param>
        /// <param name="limit">加速度リミット</param>
        /// <param name="stopDiv">停止条件</param>
        /// <param name="stopLimit">停止条件の閾値</param>
        /// <param name="parent">親GameObjectInfo</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(float x, float y, float z, float xw, float yw, float zw, bool dv, bool xv, bool yv, float nowD, float s, float a, float limit, int stopDiv, float stopLimit, GameObjectInfo parent)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = Rotate3DMover.handler;

            mi.fVal[0] = x;
            mi.fVal[1] = y;
            mi.fVal[2] = z;
            mi.fVal[3] = xw;
            mi.fVal[4] = yw;
            mi.fVal[5] = zw;
            // The starting angle is kept in [0, 360). C# % keeps the sign, so -30 stays -30, and
            // the check below turns it into 330.
            mi.fVal[7] = nowD % 360;
            mi.fVal[8] = s;
            mi.bVal[0] = dv;
            mi.bVal[1] = xv;
            mi.bVal[2] = yv;
            mi.a = a;
            mi.limit = limit;
            mi.stopDiv = stopDiv;
            mi.stopLimit = stopLimit;
            mi.stopLen = 0;

            if (mi.fVal[7] < 0)
            {
                mi.fVal[7] += 360;
            }

            if (parent != null)
            {
                mi.goTarget = parent;
                // The parent's position at creation is the reference. Each move adds how far the
                // parent has moved since then, not its absolute position.
                mi.fVal[9] = parent.pos.X;
                mi.fVal[10] = parent.pos.Y;
            }

            return mi;
        }

        /// <summary>
        /// 移動 
        /// </summary>
        /// <param name="mi">MoverInfo</param>
        /// <returns>true = 継続 false = 終了</returns>
        protected override bool moveSub(MoverInfo mi)
        {
            if (mi.bVal[0] == true)
            {
                mi.fVal[7] += mi.fVal[8];
            }
            else
            {
                mi.fVal[7] -= mi.fVal[8];
            }

            mi.fVal[7] = mi.fVal[7] % 360;

            if (mi.fVal[7] < 0)
            {
                mi.fVal[7] += 360;
            }

            // aD rises from 0 to 180 as the angle goes from 0 to 180, then falls back to 0 at 360;
            // for example, 270 gives 90.
            float aD = (mi.fVal[7] > 180) ? 180 - (mi.fVal[7] - 180) : mi.fVal[7];

            if (mi.goTarget != null)
            {
                if (mi.bVal[1])
                {
                    // With xv true, X goes from x - xw/2 at aD 0 to x + xw/2 at aD 180. For
                    // example, x 100 and xw 40 give 80, 100 and 120 at angles 0, 90 and 180.
                    mi.goInfo.pos.X = mi.fVal[0]
                    - mi.fVal[3] / 2
                    + mi.fVal[3] * aD / 180 + (mi.goTarget.pos.X - mi.fVal[9]);
                }
                else
                {
                    // With xv false the same span is run in reverse, starting at x + xw/2. Y below
                    // follows the same rule with y, yw and yv.
                    mi.goInfo.pos.X = mi.fVal[0]
                    - mi.fVal[3] / 2
                    - mi.fVal[3] * aD / 180
                    + mi.fVal[3] + (mi.goTarget.pos.X - mi.fVal[9]);
                }

                if (mi.bVal[2])
                {
                    mi.goInfo.pos.Y = mi.fVal[1]
                    - mi.fVal[4] / 2
                    + mi.fVal[4] * aD / 180 + (mi.goTarget.pos.Y - mi.fVal[10]);
                }
                else
                {
                    mi.goInfo.pos.Y = mi.fVal[1]
                    - mi.fVal[4] / 2
                    - mi.fVal[4] * aD / 180
                    + mi.fVal[4] + (mi.goTarget.pos.Y - mi.fVal[10]);
                }
            }
            else
            {
                if (mi.bVal[1])
                {
                    mi.goInfo.pos.X = mi.fVal[0]
                    - mi.fVal[3] / 2
                    + mi.fVal[3] * aD / 180;
                }
                else
                {
                    mi.goInfo.pos.X = mi.fVal[0]
                    - mi.fVal[3] / 2
                    - mi.fVal[3] * aD / 180
                    + mi.fVal[3];
                }

                if (mi.bVal[2])
                {
                    mi.goInfo.pos.Y = mi.fVal[1]
                    - mi.fVal[4] / 2
                    + mi.fVal[4] * aD / 180;
                }
                else
                {
                    mi.goInfo.pos.Y = mi.fVal[1]
                    - mi.fVal[4] / 2
                    - mi.fVal[4] * aD / 180
                    + mi.fVal[4];
                }
            }

            // Folded again, aD now peaks at 90 when the angle is 90 or 270, and is 0 at 0 and 180.
            aD = aD > 90 ? 90 - (aD - 90) : aD;

            float s = 0;

            // In the first half turn the scale moves from z toward z / zw, and in the second
            // toward z * zw. With z 1 and zw 6 the image is 1/6 size at 90 degrees and 6 times
            // size at 270. A zw of 1 keeps the scale at z, and a zw of 0 divides by zero.
            if (mi.fVal[7] < 180)
            {
                float x = (mi.fVal[2] / mi.fVal[5] - mi.fVal[2]) * aD / 90;
                s = mi.fVal[2] + x;
            }
            else
            {
                float x = (mi.fVal[2] * mi.fVal[5] - mi.fVal[2]) * aD / 90;
                s = mi.fVal[2] + x;
            }

            mi.goInfo.image.scale(s);
            
            // 終了条件を満たしているかどうか
            if (mi.stopDiv == Rotate3DMover.STOP_DIV_TIME)
            {
                // Counts calls. With stopLimit 60, the 60th call returns false after the object
                // has already been placed and scaled.
                mi.stopLen += 1f;
                if (mi.stopLen >= mi.stopLimit) return false;
            }
            else if (mi.stopDiv == Rotate3DMover.STOP_DIV_LEN)
            {
                // Sums the degrees turned, counting a tenth or a half of the speed while
                // magicStopFlag or elementFieldSlowFlag is set. The angle itself was advanced by
                // the full speed above.
                if (ShootingInfo.magicStopFlag) { mi.stopLen += mi.fVal[8] / 10; }
                else if (ShootingInfo.elementFieldSlowFlag) { mi.stopLen += mi.fVal[8] / 2; }
                else { mi.stopLen += mi.fVal[8]; }
                
                if (mi.stopLen >= mi.stopLimit) return false;
            }

            // 加速度
            if (mi.a != 0)
            {
                // Speed changes by a only while it is still below limit (a > 0) or above it (a <
                // 0), so it can pass limit by one step. For example, speed 1, a 0.3 and limit 2
                // give 1.3, 1.6, 1.9, 2.2, and then it stays.
                if (mi.a > 0 && mi.fVal[8] < mi.limit)
                {
                    mi.fVal[8] += mi.a;
                }
                else if (mi.a < 0 && mi.fVal[8] > mi.limit)
                {
                    mi.fVal[8] += mi.a;
                }
            }

            return true;
        }

        /// <summary>
        /// リセット
        /// </summary>
        /// <param name="mi">MoverInfo</param>
        protected override void resetSub(MoverInfo mi)
        {
        }
    }
}
