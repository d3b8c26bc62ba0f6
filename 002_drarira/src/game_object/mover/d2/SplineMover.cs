/*
 * Moves an object along a quadratic B-spline with three control points. The points are where the
 * object stands on its first move, a point vp away at vd degrees, and the end point (x, y). The
 * first moveSub call builds the curve. Every call, including the first, advances the curve
 * parameter in small steps until about the call's speed in path length is covered, so the object
 * keeps a steady pace along the curve. Once the parameter passes 4, moveSub returns false.
 * resetSub makes the next move rebuild the curve from the current position.
 */
using System;
using drarira.game_object;
using drarira.util;
using Microsoft.Xna.Framework;
using drarira.shooting_info;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// 曲線軌道(スプライン)で移動する
    /// </summary>
    public class SplineMover : Mover
    {
        /// <summary>
        /// 自分のインスタンス
        /// </summary>
        private static SplineMover handler = new SplineMover();

        /// <summary>
        /// スプライン曲線を描くのに使用する内部速度値
        /// </summary>
        private const float SPLINE_STEP = 0.0075f;

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="x">初期x</param>
        /// <param name="y">初期y</param>
        /// <param name="s">初期速度S</param>
        /// <param name="a">初期加速S</param>
        /// <param name="limit">リミットS</param>
        /// <param name="vd">x=0,y=0に対して加える影響度のdegree</param>
        /// <param name="vp">x=0,y=0に対して加える影響度の長さ</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(float x, float y, float s, float a, float limit, float vd, float vp)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = SplineMover.handler;

            mi.fVal[0] = x;
            mi.fVal[1] = y;
            mi.fVal[2] = s;
            mi.a = a;
            mi.limit = limit;
            mi.fVal[3] = vd;
            mi.fVal[4] = vp;
            mi.bVal[0] = true;

            return mi;
        }

        protected override bool moveSub(MoverInfo mi)
        {
            if (mi.bVal[0] == true)
            {
                float x = (mi.fVal[0] == mi.goInfo.pos.X) ? mi.fVal[0] + 1 : mi.fVal[0];

                float[] xs = new float[]{ mi.goInfo.pos.X,
                                          mi.goInfo.pos.X + mi.fVal[4] * (float)Math.Cos(MathHelper.ToRadians(mi.fVal[3])),
                                          x };

                float[] ys = new float[]{ mi.goInfo.pos.Y,
                                          mi.goInfo.pos.Y + mi.fVal[4] * (float)Math.Sin(MathHelper.ToRadians(mi.fVal[3])),
                                          mi.fVal[1] };

                splineInit(mi, xs, ys);

                // The live speed in fVal[8] starts at s and only this copy is accelerated, so
                // re-running this block after reset restores s.
                mi.fVal[8] = mi.fVal[2];
                mi.bVal[0] = false;
            }

            bool result;

            if (ShootingInfo.magicStopFlag) { result = splineMove(mi, mi.fVal[8] / 10); }
            else if (ShootingInfo.elementFieldSlowFlag) { result = splineMove(mi, mi.fVal[8] / 2); }
            else { result = splineMove(mi, mi.fVal[8]); }

            if (mi.a != 0)
            {
                if (mi.a > 0 && mi.fVal[8] < mi.limit)
                {
                    mi.fVal[8] += mi.a;
                }
                else if (mi.a < 0 && mi.fVal[8] > mi.limit)
                {
                    mi.fVal[8] += mi.a;
                }
            }

            return result;
        }

        /// <summary>
        /// スプラインの初期設定
        /// </summary>
        /// <param name="mi">MoverInfo</param>
        /// <param name="x">スプライン曲線描画計算用x配列</param>
        /// <param name="y">スプライン曲線描画計算用y配列</param>
        private void splineInit(MoverInfo mi, float[] x, float[] y)
        {
            // Control X values go to fVal[9..11] and Y values to fVal[12..14]. fVal[5] is the
            // curve parameter and fVal[6..7] is the last point reached.
            for (int idx = 0; idx < x.Length; idx++)
            {
                mi.fVal[9 + idx] = x[idx];
                mi.fVal[12 + idx] = y[idx];
            }

            mi.fVal[5] = 0;
            mi.fVal[6] = x[0];
            mi.fVal[7] = y[0];
        }

        /// <summary>
        /// スプライン 曲線の描画
        /// </summary>
        /// <param name="mi">MoverInfo</param>
        /// <param name="speed">進行速度</param>
        /// <returns>描画が終了したかどうか</returns>
        private bool splineMove(MoverInfo mi, float speed)
        {
            float totalLen = 0;
            float renewedX = 0;
            float renewedY = 0;

            // Each pass evaluates the point at the current parameter, steps the parameter by
            // SPLINE_STEP, and adds the straight distance from the last point. About 534 passes
            // cover the parameter from 0 to 4. A speed of 0 or less makes no pass, so the object
            // stays where it is.
            while (speed > totalLen && mi.fVal[5] <= 4)
            {
                renewedX = 0;
                renewedY = 0;

                // The control points are padded: idx -1 to 1 use the start, idx 2 uses the middle
                // point, and idx 3 to 5 use the end. At parameter 0 the weights 0.125, 0.75 and
                // 0.125 all fall on the start; at parameter 4 they all fall on the end.
                for (int idx = -1; idx <= 5; idx++)
                {
                    float checkX = 0;
                    float checkY = 0;

                    if (idx < 1)
                    {
                        checkX = mi.fVal[9];
                        checkY = mi.fVal[12];
                    }
                    else if (idx < 3)
                    {
                        checkX = mi.fVal[9 + idx - 1];
                        checkY = mi.fVal[12 + idx - 1];
                    }
                    else
                    {
                        checkX = mi.fVal[11];
                        checkY = mi.fVal[14];
                    }

                    renewedX += nqt(mi.fVal[5] - idx) * checkX;
                    renewedY += nqt(mi.fVal[5] - idx) * checkY;
                }

                mi.fVal[5] += SplineMover.SPLINE_STEP;
                totalLen += Util.length(mi.fVal[6], mi.fVal[7], renewedX, renewedY);
                mi.fVal[6] = renewedX;
                mi.fVal[7] = renewedY;
            }

            mi.goInfo.pos.X = mi.fVal[6];
            mi.goInfo.pos.Y = mi.fVal[7];

            // Returns false once the parameter has passed 4. The final position is the point
            // evaluated just before, near the end point but not always exactly on it.
            return (mi.fVal[5] <= 4);
        }

        /// <summary>
        /// The quadratic B-spline basis centred on 0, nonzero only on (-1.5, 1.5), built by
        /// blending two shifted hats from nqt2. nqt(0) is 0.75 and nqt(±1) is 0.125.
        /// </summary>
        private float nqt(float tt)
        {
            float result = 0;

            if (tt > -1.5f && tt < 1.5f)
            {
                float a = (tt + 1.5f) * nqt2(tt + 0.5f);
                float b = (1.5f - tt) * nqt2(tt - 0.5f);

                result = 0.5f * (a + b);
            }

            return result;
        }

        /// <summary>
        /// The linear hat, 1 at 0 and falling to 0 at ±1.
        /// </summary>
        private float nqt2(float tt)
        {
            float result = 0;

            if (tt > -1f && tt <= 0f)
            {
                result = tt + 1;
            }

            if (tt > 0f && tt < 1f)
            {
                result = -tt + 1;
            }

            return result;
        }

        /// <summary>
        /// リセット
        /// </summary>
        /// <param name="mi">MoverInfo</param>
        protected override void resetSub(MoverInfo mi)
        {
            mi.bVal[0] = true;
        }
    }
}
