/*
 * Moves a game object each frame by a velocity vector. It can optionally speed up or slow down
 * along a fixed direction until a speed bound, and stop after a number of calls or a travelled
 * distance. The factories build the velocity from a given vector, from a rotation angle around Z
 * plus an optional tilt, or by aiming once at a target object. The starting velocity is kept in
 * inputD so resetSub can restore it. moveSub shortens each step under the two global slow flags
 * and writes the velocity back to the moved object.
 */
using System;
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.util;
using drarira.shooting_info;
namespace drarira.game_object.mover.d2
{
    /**
     * 
     * ベクトルを使用した演算処理です。
     * Matrixで生成した角度を使用してベクトルを作成することもでき、
     * 向きを決め直すことも可能です。
     */
    public class BasicMover : Mover
    {

        /// <summary>
        /// stopDiv values: never stop, stop after stopLimit calls, or stop once the distance in
        /// stopLen reaches stopLimit.
        /// </summary>
        public const int STOP_DIV_NONE = 0;
        public const int STOP_DIV_TIME = 1;
        public const int STOP_DIV_LEN = 2;

        private static BasicMover handler = new BasicMover();

        public static MoverInfo create(Vector3 d,
        float a, float limit, int stopDiv, float stopLimit)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = handler;
            mi.d = d;
            mi.nd = Vector3.Normalize(d);
            mi.a = a;
            mi.limit = limit;
            mi.stopDiv = stopDiv;
            mi.stopLimit = stopLimit;

            // 初期値を保存しておく
            mi.inputD.X = mi.d.X;
            mi.inputD.Y = mi.d.Y;
            mi.inputD.Z = mi.d.Z;
            mi.bVal[0] = false; // targetFlag off;
            return mi;
        }

        public static MoverInfo create(Vector3 d, float a, float limit)
        {
            return create(d, a, limit, 0, 0);
        }

        public static MoverInfo create(Vector3 d, int stopDiv, float stopLimit)
        {
            return create(d, 0, 0, stopDiv, stopLimit);
        }

        public static MoverInfo create(Vector3 d)
        {
            return create(d, 0, 0);
        }

        public static MoverInfo create(float zd, float xd, float s,
        float a, float limit, int stopDiv, float stopLimit)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = handler;

            // zd is in degrees, and rotating the unit X vector gives (cos zd, sin zd, 0), so zd 90
            // with s 3 yields a d of about (0, 3, 0).
            Matrix m = Matrix.CreateRotationZ(MathHelper.ToRadians(zd));
            Vector3 v = Vector3.Transform(new Vector3(1.0f, 0.0f, 0.0f), m);
            // A nonzero xd replaces Z with sin xd before normalising: zd 0 and xd 30 give (1, 0,
            // 0.5), normalised to about (0.894, 0, 0.447).
            if (xd != 0)
            {
                Matrix mx = Matrix.CreateRotationX(MathHelper.ToRadians(xd));
                v.Z = Vector3.Transform(new Vector3(0.0f, 1.0f, 0.0f), mx).Z;
            }
            v.Normalize();
            mi.nd = v; // ノルマルベクトル
            mi.d = v * s;
            mi.a = a;
            mi.limit = limit;
            mi.stopDiv = stopDiv;
            mi.stopLimit = stopLimit;

            // 初期値を保存しておく
            mi.inputD.X = mi.d.X;
            mi.inputD.Y = mi.d.Y;
            mi.inputD.Z = mi.d.Z;
            mi.bVal[0] = false; // targetFlag off;
            return mi;
        }

        public static MoverInfo create(float zd, float xd, float s,
        float a, float limit)
        {
            return create(zd, xd, s, a, limit, 0, 0);
        }

        public static MoverInfo create(float zd, float xd, float s,
        int stopDiv, float stopLimit)
        {
            return create(zd, xd, s, 0, 0, stopDiv, stopLimit);
        }

        public static MoverInfo create(float zd, float xd, float s)
        {
            return create(zd, xd, s, 0, 0);
        }

        public static MoverInfo create(float zd, float s, float a, float limit,
        int stopDiv, float stopLimit)
        {
            return create(zd, 0, s, a, limit, stopDiv, stopLimit);
        }

        public static MoverInfo create(float zd, float s, float a, float limit)
        {
            return create(zd, 0, s, a, limit);
        }

        /// <summary>
        /// Overload resolution tells this apart from the (zd, s, a, limit) form only by the int
        /// stopDiv, so an int argument in third place selects this one.
        /// </summary>
        public static MoverInfo create(float zd,
        float s, int stopDiv, float stopLimit)
        {
            return create(zd, 0, s, stopDiv, stopLimit);
        }

        public static MoverInfo create(float zd, float s)
        {
            return create(zd, 0, s);
        }

        public static MoverInfo create(GameObjectInfo target, float s, float a, float limit)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = handler;
            // bVal[0] marks a targeting mover and bVal[1] a direction still to be computed;
            // fVal[0] is the speed, and d is left as is until the first moveSub aims it.
            mi.bVal[0] = true; // target Flag true
            mi.bVal[1] = true;
            mi.fVal[0] = s;
            mi.goTarget = target;
            mi.a = a;
            mi.limit = limit;
            mi.stopDiv = 0;
            mi.stopLimit = 0;

            // 初期値を保存しておく
            mi.inputD.X = mi.d.X;
            mi.inputD.Y = mi.d.Y;
            mi.inputD.Z = mi.d.Z;
            return mi;
        }

        protected override Boolean moveSub(MoverInfo mi)
        {
            // Aims only once per start, from the object's and target's positions at that moment,
            // then clears bVal[1], so the mover does not follow the target afterwards.
            if (mi.bVal[0] && mi.bVal[1])
            {
                // ターゲットフラグonの時、角度を修正する
                Matrix m = Matrix.CreateRotationZ(
                        MathHelper.ToRadians(Util.toDegrees(mi.goInfo.pos.X, mi.goInfo.pos.Y,
                        mi.goTarget.pos.X, mi.goTarget.pos.Y)));
                Vector3 v = Vector3.Transform(new Vector3(1.0f, 0.0f, 0.0f), m);
                v.Normalize();
                mi.nd = v;
                mi.d = v * mi.fVal[0];
                mi.bVal[1] = false;
            }
            // 動作処理
            if (ShootingInfo.magicStopFlag)
            {
                // magicStopFlag takes precedence over elementFieldSlowFlag and cuts each step to a
                // tenth; the slow field halves it.
                mi.goInfo.pos += (mi.d / 10f);
            }
            else if (ShootingInfo.elementFieldSlowFlag)
            {
                mi.goInfo.pos += (mi.d / 2f);
            }
            else
            {
                mi.goInfo.pos += (mi.d);
            }

            // 停止項目(時間系)
            if (mi.stopDiv == STOP_DIV_TIME)
            {
                // Counts calls: stopLimit 30 gives 29 calls returning true and false on the 30th,
                // after that frame's step has been applied.
                mi.stopLen++;
                if (mi.stopLen >= mi.stopLimit)
                {
                    return false;
                }
                // 停止項目(距離系)
            }
            else if (mi.stopDiv == STOP_DIV_LEN)
            {
                // Distance counts the scaled step actually taken, so slowed frames add less to
                // stopLen.
                if (ShootingInfo.magicStopFlag)
                {
                    mi.stopLen += (mi.d.Length() / 10f);
                }
                else if (ShootingInfo.elementFieldSlowFlag)
                {
                    mi.stopLen += (mi.d.Length() / 2f);
                }
                else
                {
                    mi.stopLen += (mi.d.Length());
                }
                // On a stopping frame, the acceleration and the goInfo.d update below are skipped.
                if (mi.stopLen >= mi.stopLimit)
                {
                    return false;
                }
            }
            // 加速度動作処理
            if (mi.a != 0)
            {
                // Speeds up only while |d| is below limit, so it can overshoot by up to a: |d|
                // 2.9, limit 3 and a 0.5 end at 3.4. Acceleration is not scaled by the slow flags.
                if (mi.a > 0 && mi.d.Length() < mi.limit)
                {
                    mi.d += (mi.nd * mi.a);
                }
                else if (mi.a < 0 && mi.d.Length() > mi.limit)
                {
                    mi.d -= (mi.nd * Math.Abs(mi.a));
                }
            }
            // Exposes the current velocity on the moved object.
            mi.goInfo.d = mi.d;
            return true;
        }

        protected override void resetSub(MoverInfo mi)
        {
            // 初期値に戻す
            mi.d.X = mi.inputD.X;
            mi.d.Y = mi.inputD.Y;
            mi.d.Z = mi.inputD.Z;
            mi.stopLen = 0;
            // Re-arms the one-time aim, so a reset targeting mover aims again from the current
            // positions.
            if (mi.bVal[0])
            {
                // targetFlag onなら計算をスタートする
                mi.bVal[1] = true; // 1度だけ計算する
            }
        }
    }
}
