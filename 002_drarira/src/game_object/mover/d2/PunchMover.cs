/*
 * Moves the object around a circle whose center follows the target. Each moveSub step turns the
 * angle by speed in the chosen direction, grows the radius and places the object around the stored
 * center. It then stores the target's current position, so the center lags one frame. The step
 * returns false once the remaining length, cut by speed each step, is no longer positive; e.g.
 * length 30 and speed 10 end on the third step.
 */
using System;

using Microsoft.Xna.Framework;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// 移動座標を決めて移動
    /// </summary>
    public class PunchMover : Mover
    {
        private static PunchMover handler = new PunchMover();

        public static MoverInfo create(GameObjectInfo target, float startD, float speed, float r, float rSpeed, bool turnD, float lenD)
        {
            //初期設定ので
            MoverInfo mi = MoverInfo.create();
            mi.handler = handler;
            mi.goTarget = target;

            mi.fVal[0] = startD;
            mi.fVal[1] = speed;
            mi.fVal[2] = r;
            mi.fVal[3] = rSpeed;
            mi.fVal[4] = lenD;
            mi.bVal[0] = turnD;
            mi.fVal[5] = target.pos.X;
            mi.fVal[6] = target.pos.Y;
            return mi;
        }

        protected override bool moveSub(MoverInfo mi)
        {
            if (mi.bVal[0]) {
                mi.fVal[0] += mi.fVal[1];
            } else {
                mi.fVal[0] -= mi.fVal[1];
            }

            mi.fVal[2] += mi.fVal[3];

            mi.goInfo.pos.X = mi.fVal[5] + mi.fVal[2] * (float)Math.Cos(MathHelper.ToRadians(mi.fVal[0]));
            mi.goInfo.pos.Y = mi.fVal[6] + mi.fVal[2] * (float)Math.Sin(MathHelper.ToRadians(mi.fVal[0]));
            mi.fVal[4] -= mi.fVal[1];
            mi.fVal[5] = mi.goTarget.pos.X;
            mi.fVal[6] = mi.goTarget.pos.Y;

            return (mi.fVal[4] > 0);
        }

        protected override void resetSub(MoverInfo mi)
        {
        }
    }
}
