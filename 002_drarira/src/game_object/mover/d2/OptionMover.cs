/*
 * Makes an object trail a target at a fixed offset. Each moveSub call moves it at most s toward
 * the target's position plus the offset, and snaps it on once it is within s. The target is read
 * on every call, so it must not be null. No per-run state is kept, so resetSub clears nothing.
 */
using System;
using drarira.game_object;
using drarira.util;
using Microsoft.Xna.Framework;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// オプションで移動する
    /// </summary>
    public class OptionMover : Mover
    {
        /// <summary>
        /// 自分のインスタンス
        /// </summary>
        private static OptionMover handler = new OptionMover();

        /// <summary>
        /// MoverInfoの生成
        /// </summary>
        /// <param name="target">目標GameObjectInfo</param>
        /// <param name="searchX">追尾x</param>
        /// <param name="searchY">追尾y</param>
        /// <param name="s">移動距離</param>
        public static MoverInfo create(GameObjectInfo target, float searchX, float searchY, float s)
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = OptionMover.handler;

            mi.goTarget = target;
            mi.fVal[0] = searchX;
            mi.fVal[1] = searchY;
            mi.fVal[2] = s;

            return mi;
        }

        protected override bool moveSub(MoverInfo mi)
        {
            // Closer than s to the offset point, the object snaps onto it. For example, with s 4
            // and a gap of 10, two steps leave a gap of 2 and the third call snaps.
            if (Util.length(mi.goInfo.pos.X, mi.goInfo.pos.Y, mi.goTarget.pos.X + mi.fVal[0], mi.goTarget.pos.Y + mi.fVal[1]) < mi.fVal[2])
            {
                mi.goInfo.pos.X = mi.goTarget.pos.X + mi.fVal[0];
                mi.goInfo.pos.Y = mi.goTarget.pos.Y + mi.fVal[1];
            }
            else
            {
                float theta = Util.toDegrees(mi.goInfo.pos.X, mi.goInfo.pos.Y, mi.goTarget.pos.X + mi.fVal[0], mi.goTarget.pos.Y + mi.fVal[1]);
                // Otherwise it moves exactly s units along the angle Util.toDegrees returns for
                // the object and the offset point. That angle is converted from degrees for cos
                // and sin.
                mi.goInfo.pos.X = mi.fVal[2] * (float)Math.Cos(MathHelper.ToRadians(theta)) + mi.goInfo.pos.X;
                mi.goInfo.pos.Y = mi.fVal[2] * (float)Math.Sin(MathHelper.ToRadians(theta)) + mi.goInfo.pos.Y;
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
