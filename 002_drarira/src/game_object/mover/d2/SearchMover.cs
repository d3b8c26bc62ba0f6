/*
 * Moves an object with a velocity vector that turns toward a target in limited steps. create
 * builds a unit heading and a velocity from an angle and a speed. Each moveSub call first moves by
 * the velocity. Then, on a timer and up to a turn count, it rotates velocity and heading toward
 * the target by at most changeMaxD degrees, and finally it accelerates along the heading. The
 * angle in fVal[1] tracks the same heading so that differences can be taken in degrees. resetSub
 * restarts the timer and turn count but keeps the current heading and speed.
 */
using System;
using drarira.game_object;
using drarira.util;
using Microsoft.Xna.Framework;
using drarira.shooting_info;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// 目標に向かってゆるく移動する
    /// </summary>
    public class SearchMover : Mover
    {
        /// <summary>
        /// 自分のインスタンス
        /// </summary>
        private static SearchMover handler = new SearchMover();

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="target">目標GameObjectInfo</param>
        /// <param name="d">初期角度D</param>
        /// <param name="changeMaxD">角度の変化値の最大値</param>
        /// <param name="changeMargin">変化するまでの時間</param>
        /// <param name="changeCount">変化回数 (-1 = 無限)</param>
        /// <param name="s">初期速度S</param>
        /// <param name="a">初期加速S</param>
        /// <param name="limit">スピードリミット</param>
        public static MoverInfo create(GameObjectInfo target, float d, float changeMaxD, int changeMargin, int changeCount, float s, float a, float limit)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = SearchMover.handler;

            // Rotating (1, 0, 0) by d degrees about Z gives the unit heading nd. The velocity is
            // that heading times s, so both point the same way from the start.
            Matrix m = Matrix.CreateRotationZ(MathHelper.ToRadians(d));
            Vector3 newD = Vector3.Transform(new Vector3(1f, 0f, 0f), m);
            newD.Normalize();
            mi.nd = newD;
            mi.d = newD * s;
            mi.goTarget = target;
            mi.a = a;
            mi.limit = limit;
            mi.iVal[0] = changeMargin;
            mi.iVal[1] = changeCount;
            mi.fVal[0] = changeMaxD;
            mi.iVal[2] = 0;
            mi.iVal[3] = 0;
            mi.fVal[1] = d;

            return mi;
        }

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="target">目標GameObjectInfo</param>
        /// <param name="d">初期角度D</param>
        /// <param name="changeMaxD">角度の変化値の最大値</param>
        /// <param name="changeMargin">変化するまでの時間</param>
        /// <param name="changeCount">変化回数 (-1 = 無限)</param>
        /// <param name="s">初期速度S</param>
        /// <param name="a">初期加速S</param>
        /// <param name="limit">スピードリミット</param>
        /// <param name="turnWhenBehind">変化開始時の向きです</param>
        /// <param name="turnNegative">変化方向の向き</param>
        public static MoverInfo create(GameObjectInfo target, float d, float changeMaxD, int changeMargin, int changeCount, float s, float a, float limit, bool turnWhenBehind, bool turnNegative)
        {
            MoverInfo mi = SearchMover.create(target, d, changeMaxD, changeMargin, changeCount, s, a, limit);
            mi.bVal[0] = turnWhenBehind;
            mi.bVal[1] = turnNegative;

            return mi;
        }

        /// <summary>
        /// 移動
        /// </summary>
        /// <param name="mi">MoverInfo</param>
        /// <returns>true = 継続 false = 終了</returns>
        protected override bool moveSub(MoverInfo mi)
        {
            if (ShootingInfo.magicStopFlag) { mi.goInfo.pos += mi.d / 10; }
            else if (ShootingInfo.elementFieldSlowFlag) { mi.goInfo.pos += mi.d / 2; }
            else { mi.goInfo.pos += mi.d; }

            // A dead target sets the turn limit to 0, which ends turning for good. This holds even
            // for a limit of -1, and even if the target later lives again.
            if (mi.goTarget.liveFlag == false)
            {
                mi.iVal[1] = 0;
            }

            if (mi.iVal[1] < 0 || mi.iVal[3] < mi.iVal[1])
            {
                if (mi.goTarget.liveFlag == true)
                {
                    // Post-increment compares the old value, so turns come every changeMargin + 1
                    // eligible calls. For example, with margin 3 the counter reads 0, 1, 2, 3 and
                    // the turn happens on the fourth.
                    if (mi.iVal[2]++ >= mi.iVal[0])
                    {
                        // 目標までのアングルを取得
                        float theta = Util.toDegrees(mi.goInfo.pos.X, mi.goInfo.pos.Y, mi.goTarget.pos.X, mi.goTarget.pos.Y);
                        float angleDiff = 0;

                        if (mi.bVal[0])
                        {
                            // The difference is normalised into (-180, 180]. A target behind
                            // (outside ±90) makes a half turn in the direction chosen by turnNegative, which
                            // the turn limit below then caps.
                            angleDiff = theta - mi.fVal[1];
                            // For example, a heading of 350 and a target at 10 give -340, which
                            // becomes 20.
                            angleDiff = (angleDiff < -180) ? 360 + angleDiff : angleDiff;
                            angleDiff = (angleDiff > 180) ? angleDiff - 360 : angleDiff;

                            if (!(angleDiff < 90 && angleDiff > -90))
                            {
                                if (mi.bVal[1])
                                {
                                    angleDiff = -180;
                                }
                                else
                                {
                                    angleDiff = 180;
                                }
                            }
                        }
                        else
                        {
                            angleDiff = theta - mi.fVal[1];
                            angleDiff = (angleDiff < -180) ? 360 + angleDiff : angleDiff;
                            angleDiff = (angleDiff > 180) ? angleDiff - 360 : angleDiff;
                        }

                        // リミットがかからない場合の旋回制限適用
                        if (mi.fVal[0] > 0 && Math.Abs(angleDiff) > mi.fVal[0])
                        {
                            // A changeMaxD of 5 cuts a 20-degree difference to 5. A changeMaxD of
                            // 0 or less applies the full difference, so with turnWhenBehind a
                            // target behind causes an immediate half turn.
                            angleDiff = (angleDiff > 0) ? mi.fVal[0] : -mi.fVal[0];
                        }

                        mi.fVal[1] += angleDiff;
                        // The stored angle is kept within [0, 360).
                        // Only the difference from it is used.
                        mi.fVal[1] = mi.fVal[1] % 360;
                        mi.fVal[1] = (mi.fVal[1] < 0) ? 360 + mi.fVal[1] : mi.fVal[1];
                        Matrix m = Matrix.CreateRotationZ(MathHelper.ToRadians(angleDiff));
                        // Velocity and heading are rotated by the same difference, so the speed is
                        // kept and the two stay aligned.
                        mi.d = Vector3.Transform(mi.d, m);
                        mi.nd = Vector3.Transform(mi.nd, m);

                        mi.iVal[3]++;
                        mi.iVal[2] = 0;
                    }
                }
            }

            // Acceleration adds along the heading while speed is under limit (a > 0), or removes
            // while it is over limit (a < 0). It checks before changing, so speed can pass limit
            // by one step.
            if (mi.a != 0)
            {
                if (mi.a > 0 && mi.d.Length() < mi.limit)
                {
                    mi.d += mi.nd * mi.a;
                }
                else if (mi.a < 0 && mi.d.Length() > mi.limit)
                {
                    mi.d -= mi.nd * Math.Abs(mi.a);
                }
            }

            // goInfo.d receives the full velocity, not a unit vector.
            mi.goInfo.d = mi.d;

            return true;
        }

        /// <summary>
        /// リセット
        /// </summary>
        /// <param name="mi">MoverInfo</param>
        protected override void resetSub(MoverInfo mi)
        {
            // Heading, velocity and stored angle are not restored, so after reset the object
            // carries on its current course.
            mi.iVal[2] = 0;
            mi.iVal[3] = 0;
        }
    }
}
