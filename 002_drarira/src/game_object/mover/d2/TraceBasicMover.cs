/*
 * Moves an object in a straight line at a fixed angle and speed, weaving sideways, while carrying
 * it along with every movement of a target. create turns the angle into a unit vector and a
 * velocity. It also stores a perpendicular wave offset, the target's position at creation, the
 * target's uid and a quarter of the wave period. moveSub advances an internal path point, then
 * shifts the result by how far the target has moved since creation.
 */
using System;

using Microsoft.Xna.Framework;
using drarira.game_object;

namespace drarira.game_object.mover.d2
{
    /// <summary>
    /// 移動座標を決めて移動
    /// </summary>
    public class TraceBasicMover : Mover
    {
        private static TraceBasicMover handler = new TraceBasicMover();

        public static MoverInfo create( float d, float s, float wave, int waveTime, GameObjectInfo target)
        {
            //初期設定ので
            MoverInfo mi = MoverInfo.create();
            mi.handler = handler;
            // Rotating the unit X axis about Z gives the heading; d 90 points along +Y.
            Matrix matrix = Matrix.CreateRotationZ(MathHelper.ToRadians(d));
            Vector3 ndVec = Vector3.Transform(new Vector3(1, 0, 0), matrix);
            ndVec.Normalize();
            mi.nd = ndVec;

            mi.d = ndVec * s;
            mi.inputD.X = mi.d.X;
            mi.inputD.Y = mi.d.Y;
            mi.inputD.Z = mi.d.Z;

            mi.goTarget = target;

            if (mi.goTarget != null)
            {
                mi.fVal[0] = target.pos.X;
                mi.fVal[1] = target.pos.Y;
            }

            mi.fVal[2] = target.pos.X;
            mi.fVal[3] = target.pos.Y;

            // Offset perpendicular to the heading, with length wave. It is added each frame in
            // quarters 0 and 3 and subtracted in quarters 1 and 2. The side drift therefore rises,
            // returns, falls and returns, summing to zero per cycle; waveTime 40 gives quarters of
            // 10 frames.
            matrix = Matrix.CreateRotationZ(MathHelper.ToRadians(d + 90));
            Vector2 waveVec = Vector2.Transform(new Vector2(wave, 0), matrix);
            mi.fVal[4] = waveVec.X;
            mi.fVal[5] = waveVec.Y;

            mi.fVal[6] = target.pos.X;
            mi.fVal[7] = target.pos.Y;

            mi.iVal[4] = target.uid;
            mi.iVal[0] = waveTime / 4;
            mi.iVal[1] = 0;
            mi.iVal[2] = 0;
            mi.iVal[3] = 0;
            return mi;
        }

        protected override bool moveSub(MoverInfo mi)
        {
            // The path starts from the object's own position at its first move, replacing the
            // value seeded in create.
            if (mi.iVal[3] == 0)
            {
                mi.fVal[2] = mi.goInfo.pos.X;
                mi.fVal[3] = mi.goInfo.pos.Y;
                mi.iVal[3] = 1;
            }

            Vector3 tVec = new Vector3(mi.fVal[2], mi.fVal[3], 0);
            tVec += mi.d;

            if (mi.iVal[2] == 0 || mi.iVal[2] == 3)
            {
                tVec += new Vector3(mi.fVal[4], mi.fVal[5], 0);
            }
            else
            {
                tVec -= new Vector3(mi.fVal[4], mi.fVal[5], 0);
            }

            mi.iVal[1]++;

            if (mi.iVal[1] >= mi.iVal[0])
            {
                mi.iVal[2]++;
                if (mi.iVal[2] >= 4)
                {
                    mi.iVal[2] = 0;
                }
                mi.iVal[1] = 0;
            }

            mi.fVal[2] = tVec.X;
            mi.fVal[3] = tVec.Y;

            // Only the same live target, matched by uid, moves the object and updates the last
            // known position. Otherwise the last recorded position holds, so the object keeps its
            // last offset and continues along its path.
            if (mi.goTarget != null && mi.goTarget.uid == mi.iVal[4] && mi.goTarget.liveFlag)
            {
                mi.fVal[6] = mi.goTarget.pos.X;
                mi.fVal[7] = mi.goTarget.pos.Y;

                tVec.X -= (mi.fVal[0] - mi.goTarget.pos.X);
                tVec.Y -= (mi.fVal[1] - mi.goTarget.pos.Y);
            }
            else
            {
                tVec.X -= (mi.fVal[0] - mi.fVal[6]);
                tVec.Y -= (mi.fVal[1] - mi.fVal[7]);
            }

            mi.goInfo.pos = tVec;
            mi.goInfo.d = mi.d;

            return true;
        }

        protected override void resetSub(MoverInfo mi)
        {
        }
    }
}
