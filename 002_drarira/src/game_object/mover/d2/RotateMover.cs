/*
 * Moves an object around a centre in polar form, stretched by per-axis scales. Each call changes a
 * radius and an angle by their own speeds and places the object at centre plus radius times (cos,
 * sin). The centre is either a fixed point or a target GameObjectInfo read afresh on every call.
 * On the first move the radius and angle are measured from where the object actually stands. After
 * that come the position, a stop check, two accelerations and the heading, in that order. resetSub
 * re-arms that first measurement and restores the starting speeds.
 */
using System;
using drarira.game_object;
using drarira.util;
using Microsoft.Xna.Framework;
using drarira.shooting_info;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// 回転する
    /// </summary>
    public class RotateMover : Mover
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
        private static RotateMover handler = new RotateMover();

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="x">初期x</param>
        /// <param name="y">初期y</param>
        /// <param name="dd">初期角度D</param>
        /// <param name="ds">初期速度S</param>
        /// <param name="da">初期加速D</param>
        /// <param name="dLimit">リミットD</param>
        /// <param name="rs">回転速度</param>
        /// <param name="ra">回転加速</param>
        /// <param name="rLimit">リミットR</param>
        /// <param name="xScale">x方向の拡大率</param>
        /// <param name="yScale">y方向の拡大率</param>
        /// <param name="stopDiv">停止条件</param>
        /// <param name="stopLimit">停止条件の閾値</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(float x, float y, float dd, float ds, float da, float dLimit, float rs, float ra, float rLimit, float xScale, float yScale, int stopDiv, float stopLimit)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = RotateMover.handler;

            mi.fVal[0] = x;
            mi.fVal[1] = y;
            mi.fVal[2] = dd;
            mi.fVal[3] = ds;
            mi.a = da;
            mi.limit = dLimit;
            mi.fVal[4] = rs;
            mi.fVal[5] = ra;
            mi.fVal[6] = rLimit;
            mi.stopDiv = stopDiv;
            mi.stopLimit = stopLimit;
            // bVal[0] marks that radius and angle are still to be measured on the first move.
            // fVal[7] and fVal[8] are the live angle and radius speeds, seeded from ds and rs so
            // resetSub can restore them.
            mi.bVal[0] = true;
            mi.fVal[7] = mi.fVal[3];
            mi.fVal[8] = mi.fVal[4];
            mi.stopLen = 0;
            mi.fVal[11] = xScale;
            mi.fVal[12] = yScale;

            return mi;
        }

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="x">初期x</param>
        /// <param name="y">初期y</param>
        /// <param name="dd">初期角度D</param>
        /// <param name="ds">初期速度S</param>
        /// <param name="da">初期加速D</param>
        /// <param name="dLimit">リミットD</param>
        /// <param name="rs">回転速度</param>
        /// <param name="ra">回転加速</param>
        /// <param name="rLimit">リミットR</param>
        /// <param name="stopDiv">停止条件</param>
        /// <param name="stopLimit">停止条件の閾値</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(float x, float y, float dd, float ds, float da, float dLimit, float rs, float ra = 0, float rLimit = 0, int stopDiv = 0, float stopLimit = 0)
        {
            // Unit x and y scales keep the path circular.
            return RotateMover.create(x, y, dd, ds, da, dLimit, rs, ra, rLimit, 1, 1, stopDiv, stopLimit);
        }

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="x">初期x</param>
        /// <param name="y">初期y</param>
        /// <param name="dd">初期角度D</param>
        /// <param name="ds">初期速度S</param>
        /// <param name="da">初期加速D</param>
        /// <param name="dLimit">リミットD</param>
        /// <param name="stopDiv">停止条件</param>
        /// <param name="stopLimit">停止条件の閾値</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(float x, float y, float dd, float ds, float da, float dLimit, int stopDiv, float stopLimit)
        {
            // Resolves to the overload above with no radius speed, radius acceleration or radius
            // limit, so the radius stays fixed.
            return RotateMover.create(x, y, dd, ds, da, dLimit, 0, 0, 0, stopDiv, stopLimit);
        }

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="x">初期x</param>
        /// <param name="y">初期y</param>
        /// <param name="dd">初期角度D</param>
        /// <param name="ds">初期速度S</param>
        /// <param name="da">初期加速D</param>
        /// <param name="dLimit">リミットD</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(float x, float y, float dd, float ds, float da, float dLimit)
        {
            // A stopDiv of 0 is STOP_DIV_NONE, so this mover never ends on its own.
            return RotateMover.create(x, y, dd, ds, da, dLimit, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="x">初期x</param>
        /// <param name="y">初期y</param>
        /// <param name="dd">初期角度D</param>
        /// <param name="ds">初期速度S</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(float x, float y, float dd, float ds)
        {
            // With da and dLimit at 0, the angular speed never changes.
            return RotateMover.create(x, y, dd, ds, 0, 0, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="parent">親GameObjectInfo</param>
        /// <param name="dd">初期角度D</param>
        /// <param name="ds">初期速度S</param>
        /// <param name="da">初期加速D</param>
        /// <param name="dLimit">リミットD</param>
        /// <param name="rs">回転速度</param>
        /// <param name="ra">回転加速</param>
        /// <param name="rLimit">リミットR</param>
        /// <param name="stopDiv">停止条件</param>
        /// <param name="stopLimit">停止条件の閾値</param>
        /// <returns>MoverInfo</returns>
        public static MoverInfo create(GameObjectInfo parent, float dd, float ds, float da, float dLimit, float rs, float ra, float rLimit, int stopDiv, float stopLimit)
        {
            // The x and y of 0 are never used as a centre, because goTarget is set. The parent's
            // position is read on every move, so the orbit follows it.
            MoverInfo mi = RotateMover.create(0, 0, dd, ds, da, dLimit, rs, ra, rLimit, stopDiv, stopLimit);

            mi.goTarget = parent;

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
                // If the object already sits on the centre, the radius is 0 and the angle is dd.
                // Otherwise both come from the object's real offset from the centre, and dd is not
                // used.
                if (mi.goTarget != null)
                {
                    if (mi.goTarget.pos.X == mi.goInfo.pos.X && mi.goTarget.pos.Y == mi.goInfo.pos.Y)
                    {
                        mi.fVal[9] = 0;
                        mi.fVal[10] = mi.fVal[2];
                    }
                    else
                    {
                        mi.fVal[9] = Util.length(mi.goTarget.pos.X, mi.goTarget.pos.Y, mi.goInfo.pos.X, mi.goInfo.pos.Y);
                        mi.fVal[10] = Util.toDegrees(mi.goTarget.pos.X, mi.goTarget.pos.Y, mi.goInfo.pos.X, mi.goInfo.pos.Y);
                    }
                }
                else
                {
                    if (mi.fVal[0] == mi.goInfo.pos.X && mi.fVal[1] == mi.goInfo.pos.Y)
                    {
                        mi.fVal[9] = 0;
                        mi.fVal[10] = mi.fVal[2];
                    }
                    else
                    {
                        mi.fVal[9] = Util.length(mi.fVal[0], mi.fVal[1], mi.goInfo.pos.X, mi.goInfo.pos.Y);
                        mi.fVal[10] = Util.toDegrees(mi.fVal[0], mi.fVal[1], mi.goInfo.pos.X, mi.goInfo.pos.Y);
                    }
                }
                mi.bVal[0] = false;
            }

            // fVal[8] is added to the radius, a distance, and fVal[7] is added to the angle in
            // degrees. Each is cut to a tenth under magicStopFlag or to a half under
            // elementFieldSlowFlag.
            if (mi.fVal[8] != 0) // 回転速度
            {
                if (ShootingInfo.magicStopFlag) { mi.fVal[9] += (mi.fVal[8] / 10); }
                else if (ShootingInfo.elementFieldSlowFlag) { mi.fVal[9] += (mi.fVal[8] / 2); }
                else { mi.fVal[9] += mi.fVal[8]; }
            }

            if (mi.fVal[7] != 0) // 進行速度
            {
                if (ShootingInfo.magicStopFlag) { mi.fVal[10] += (mi.fVal[7] / 10); }
                else if (ShootingInfo.elementFieldSlowFlag) { mi.fVal[10] += (mi.fVal[7] / 2); }
                else { mi.fVal[10] += mi.fVal[7]; }
            }

            if (mi.goTarget != null)
            {
                // The scales stretch the circle into an ellipse. For example, radius 50 at angle 0
                // with xScale 2 puts the object 100 along X from the centre.
                mi.goInfo.pos.X = mi.fVal[9] * (float)Math.Cos(MathHelper.ToRadians(mi.fVal[10])) * mi.fVal[11] + mi.goTarget.pos.X;
                mi.goInfo.pos.Y = mi.fVal[9] * (float)Math.Sin(MathHelper.ToRadians(mi.fVal[10])) * mi.fVal[12] + mi.goTarget.pos.Y;
            }
            else
            {
                mi.goInfo.pos.X = mi.fVal[9] * (float)Math.Cos(MathHelper.ToRadians(mi.fVal[10])) * mi.fVal[11] + mi.fVal[0];
                mi.goInfo.pos.Y = mi.fVal[9] * (float)Math.Sin(MathHelper.ToRadians(mi.fVal[10])) * mi.fVal[12] + mi.fVal[1];
            }

            // 終了条件を満たしているかどうか
            if (mi.stopDiv == RotateMover.STOP_DIV_TIME)
            {
                // Counts calls. The stopping call returns false before acceleration and before the
                // heading is updated.
                mi.stopLen += 1f;
                if (mi.stopLen >= mi.stopLimit) return false;
            }
            else if (mi.stopDiv == RotateMover.STOP_DIV_LEN)
            {
                // Adds the absolute radius change plus the absolute angle change of this call. So
                // with ds 3 and rs 0, a stopLimit of 360 ends after 120 calls, one full turn.
                if (ShootingInfo.magicStopFlag) { mi.stopLen += (Math.Abs(mi.fVal[8]) / 10 + Math.Abs(mi.fVal[7]) / 10); }
                else if (ShootingInfo.elementFieldSlowFlag) { mi.stopLen += (Math.Abs(mi.fVal[8]) / 2 + Math.Abs(mi.fVal[7]) / 2); }
                else { mi.stopLen += Math.Abs(mi.fVal[8]) + Math.Abs(mi.fVal[7]); }
                
                if (mi.stopLen >= mi.stopLimit) return false;
            }

            // 回転加速
            if (mi.fVal[5] != 0)
            {
                // While growing, the radius speed keeps its sign and gains magnitude until it
                // reaches rLimit. A speed of exactly 0 takes the negative side and starts
                // decreasing the radius.
                if (mi.fVal[5] > 0 && Math.Abs(mi.fVal[8]) < mi.fVal[6])
                {
                    mi.fVal[8] += (mi.fVal[8] > 0) ? mi.fVal[5] : mi.fVal[5] * -1;
                }
                else if (mi.fVal[5] < 0 && Math.Abs(mi.fVal[8]) > mi.fVal[6])
                {
                    // With ra negative, the magnitude shrinks toward rLimit whatever its sign, and
                    // stops once it is no longer above rLimit.
                    mi.fVal[8] += (mi.fVal[8] > 0) ? mi.fVal[5] : mi.fVal[5] * -1;
                }
            }

            // 進行加速
            if (mi.a != 0)
            {
                // The sign comes from the starting ds, not from the current speed. For example, ds
                // 2, da 0.5 and dLimit 3 give 2.5, then 3.0, and then it stays. A ds of 0 or less
                // accelerates in the negative direction.
                if (mi.a > 0 && Math.Abs(mi.fVal[7]) < mi.limit)
                {
                    mi.fVal[7] += (mi.fVal[3] > 0) ? mi.a : mi.a * -1;
                }
                else if (mi.a < 0 && Math.Abs(mi.fVal[7]) > mi.limit)
                {
                    mi.fVal[7] += (mi.fVal[3] > 0) ? mi.a : mi.a * -1;
                }
            }

            // The heading is the unit vector 90 degrees ahead of the angle just reached, so it is
            // perpendicular to the radius whichever way the angle is moving.
            float t = mi.fVal[10] + 90;
            mi.goInfo.d = new Vector3((float)Math.Cos(MathHelper.ToRadians(t)), (float)Math.Sin(MathHelper.ToRadians(t)), 0);

            return true;
        }

        /// <summary>
        /// リセット
        /// </summary>
        /// <param name="mi">MoverInfo</param>
        protected override void resetSub(MoverInfo mi)
        {
            // The speeds go back to ds and rs and the first-move measurement is re-armed, so the
            // next move measures radius and angle from the object's current position.
            mi.bVal[0] = true;
            mi.fVal[7] = mi.fVal[3];
            mi.fVal[8] = mi.fVal[4];
            mi.stopLen = 0;
        }
    }
}
