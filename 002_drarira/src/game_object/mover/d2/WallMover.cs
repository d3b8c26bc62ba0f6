/*
 * Moves an object in a straight line at angle d until it reaches the edge of a fixed box, X 10 to
 * 470 and Y 10 to 550. It then slides along the box edges, turning one chosen way at each corner,
 * for a set number of corners. iVal[1] records which edge the object is on, and bVal[1] records
 * whether it has left the straight-line phase. Both phases use the live speed in fVal[2], which
 * acceleration changes on every call. moveSub never ends the mover.
 */
using System;
using drarira.game_object;
using drarira.util;
using Microsoft.Xna.Framework;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// 画面端を跳ね返りながら移動する
    /// </summary>
    public class WallMover : Mover
    {
        /// <summary>
        /// 自分のインスタンス
        /// </summary>
        private static WallMover handler = new WallMover();

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="d">角度</param>
        /// <param name="turnD">true=時計回転</param>
        /// <param name="turnCount">回転回数</param>
        /// <param name="s">初期速度S</param>
        /// <param name="a">初期加速度</param>
        /// <param name="aLimit">速度上限</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(float d, bool turnD, int turnCount, float s, float a, float aLimit)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = WallMover.handler;

            mi.a = a;
            mi.limit = aLimit;

            mi.fVal[0] = s;
            mi.fVal[1] = d;
            mi.bVal[0] = turnD;
            mi.iVal[0] = turnCount;

            mi.bVal[1] = false;
            mi.iVal[1] = 0;
            // fVal[0] keeps the starting speed so resetSub can restore it; fVal[2] is the live
            // speed.
            mi.fVal[2] = s;
            mi.iVal[2] = 0;

            return mi;
        }

        /// <summary>
        /// 移動
        /// </summary>
        /// <param name="mi">MoverInfo</param>
        /// <returns>true = 継続 false = 終了</returns>
        protected override bool moveSub(MoverInfo mi)
        {
            if (mi.bVal[1] == false)
            {
                mi.goInfo.pos.X += mi.fVal[2] * (float)Math.Cos(MathHelper.ToRadians(mi.fVal[1]));
                mi.goInfo.pos.Y += mi.fVal[2] * (float)Math.Sin(MathHelper.ToRadians(mi.fVal[1]));

                // Only the first bound matched is handled, X before Y, so a hit on a corner clamps
                // X only. The edge codes are 2 for X 10, 0 for X 470, 3 for Y 10 and 1 for Y 550.
                if (mi.goInfo.pos.X <= 10)
                {
                    mi.goInfo.pos.X = 10;
                    mi.iVal[1] = 2;
                    mi.bVal[1] = true;
                }
                else if (mi.goInfo.pos.X >= 470)
                {
                    mi.goInfo.pos.X = 470;
                    mi.iVal[1] = 0;
                    mi.bVal[1] = true;
                }
                else if (mi.goInfo.pos.Y <= 10)
                {
                    mi.goInfo.pos.Y = 10;
                    mi.iVal[1] = 3;
                    mi.bVal[1] = true;
                }
                else if (mi.goInfo.pos.Y >= 550)
                {
                    mi.goInfo.pos.Y = 550;
                    mi.iVal[1] = 1;
                    mi.bVal[1] = true;
                }
            }
            else if (mi.iVal[1] == 2 && mi.bVal[0] == true)
            {
                // With turnD true the edges are followed in the order 2, 3, 0, 1 and back to 2;
                // with turnD false the order is 2, 1, 0, 3. Each branch moves along its edge, and
                // at the corner it clamps and switches edge.
                mi.goInfo.pos.Y -= mi.fVal[2];
                // Once iVal[2] reaches turnCount, the corner is no longer taken. The object keeps
                // going along the same axis past the edge and out of the box. With turnCount 0 it
                // slides along the first edge it hits and leaves at that edge's end.
                if (mi.goInfo.pos.Y <= 10 && mi.iVal[2] < mi.iVal[0])
                {
                    mi.goInfo.pos.Y = 10;
                    mi.iVal[1] = 3;
                    mi.iVal[2]++;
                }
            }
            else if (mi.iVal[1] == 2 && mi.bVal[0] == false)
            {
                mi.goInfo.pos.Y += mi.fVal[2];
                if (mi.goInfo.pos.Y >= 550 && mi.iVal[2] < mi.iVal[0])
                {
                    mi.goInfo.pos.Y = 550;
                    mi.iVal[1] = 1;
                    mi.iVal[2]++;
                }
            }
            else if (mi.iVal[1] == 0 && mi.bVal[0] == true)
            {
                mi.goInfo.pos.Y += mi.fVal[2];
                if (mi.goInfo.pos.Y >= 550 && mi.iVal[2] < mi.iVal[0])
                {
                    mi.goInfo.pos.Y = 550;
                    mi.iVal[1] = 1;
                    mi.iVal[2]++;
                }
            }
            else if (mi.iVal[1] == 0 && mi.bVal[0] == false)
            {
                mi.goInfo.pos.Y -= mi.fVal[2];
                if (mi.goInfo.pos.Y <= 10 && mi.iVal[2] < mi.iVal[0])
                {
                    mi.goInfo.pos.Y = 10;
                    mi.iVal[1] = 3;
                    mi.iVal[2]++;
                }
            }
            else if (mi.iVal[1] == 3 && mi.bVal[0] == true)
            {
                mi.goInfo.pos.X += mi.fVal[2];
                if (mi.goInfo.pos.X >= 470 && mi.iVal[2] < mi.iVal[0])
                {
                    mi.goInfo.pos.X = 470;
                    mi.iVal[1] = 0;
                    mi.iVal[2]++;
                }
            }
            else if (mi.iVal[1] == 3 && mi.bVal[0] == false)
            {
                mi.goInfo.pos.X -= mi.fVal[2];
                if (mi.goInfo.pos.X <= 10 && mi.iVal[2] < mi.iVal[0])
                {
                    mi.goInfo.pos.X = 10;
                    mi.iVal[1] = 2;
                    mi.iVal[2]++;
                }
            }
            else if (mi.iVal[1] == 1 && mi.bVal[0] == true)
            {
                mi.goInfo.pos.X -= mi.fVal[2];
                if (mi.goInfo.pos.X <= 10 && mi.iVal[2] < mi.iVal[0])
                {
                    mi.goInfo.pos.X = 10;
                    mi.iVal[1] = 2;
                    mi.iVal[2]++;
                }
            }
            else if (mi.iVal[1] == 1 && mi.bVal[0] == false)
            {
                mi.goInfo.pos.X += mi.fVal[2];
                if (mi.goInfo.pos.X >= 470 && mi.iVal[2] < mi.iVal[0])
                {
                    mi.goInfo.pos.X = 470;
                    mi.iVal[1] = 0;
                    mi.iVal[2]++;
                }
            }

            // Speed is changed first and then clamped, so it lands exactly on limit. For example,
            // speed 3, a 0.5 and limit 4 give 3.5, then 4 for good. A negative a floors the speed
            // at limit instead.
            if (mi.a != 0)
            {
                mi.fVal[2] += mi.a;
                if (mi.a > 0)
                {
                    if (mi.fVal[2] > mi.limit)
                    {
                        mi.fVal[2] = mi.limit;
                    }
                }
                else if (mi.fVal[2] < mi.limit)
                {
                    mi.fVal[2] = mi.limit;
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
            // Position and edge code are kept. The next move starts a new straight line at angle d
            // from the current spot, at the starting speed, with the corner count cleared.
            mi.bVal[1] = false;
            mi.fVal[2] = mi.fVal[0];
            mi.iVal[2] = 0;
        }
    }
}
