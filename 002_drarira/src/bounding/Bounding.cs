/*
 * Decides whether the hit areas of two game objects overlap. judge first tests both main
 * positions. It then tests each flagged extended position of the first object against the second's
 * main position and against every flagged extended position of the second. Last, it tests each
 * flagged extended position of the second against the first's main position. The first hit ends
 * the search. judgeInner does one pair test, dispatching on the kind constants: a rotating box
 * against a partner treated as a circle, or circle and box pairs through XNA's BoundingSphere and
 * BoundingBox.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using drarira.game_object;

namespace drarira.bounding
{
    /**
     * バウンディングを管理するクラス
     */
    public class Bounding {
        /**
         * どのような当たり判定があるかを表す定数
         * @NONE		当たり判定はない
         * @CIRCLE	円形の当たり判定
         * @BOX		四角形の当たり判定
         * @ROTATE_BOX	回転する四角形の当たり判定
         */
        public const int NONE = 0;
        /// <summary>
        /// NONE falls through judgeInner to false unless the other side is ROTATE_BOX, whose branch
        /// treats any partner as a circle of radius r.
        /// </summary>
        public const int CIRCLE = 1;
        public const int BOX = 2;
        public const int ROTATE_BOX = 3;

        /// バウンディングのタイプ
        public int div;
        /// 当たり判定範囲
        public float r;
        /// 当たり判定範囲
        public int w;
        /// 当たり判定範囲
        public int h;

        /**
         * 当たり判定
         * 
         * @param o1    画像
         * @param o2    画像
         */
        public static bool judge(GameObjectInfo o1, GameObjectInfo o2)
        {
            // Main position against main position; when this hits, the extended lists are not read
            // at all.
            if (judgeInner(o1.bounding, o1.pos.X, o1.pos.Y, o2.bounding, o2.pos.X, o2.pos.Y))
            {
                return true;
            }

            //1の拡張バウンディングのチェック
            for( int i=0; i < o1.boundingPos.Length; i++) {
                // Extended lists are read in order and end at the first entry whose flag is false,
                // so flagged entries must come before any unflagged one.
                if (!o1.boundingPos[i].flag)
                {
                    break;
                }

                //1は拡張バウンディングと2は本体
                if (judgeInner(o1.bounding, o1.boundingPos[i].x, o1.boundingPos[i].y, o2.bounding, o2.pos.X, o2.pos.Y))
                {
                    return true;
                }

                // Every flagged extended position of the second object is paired with this one, so
                // the cost grows with the product of the two list lengths.
                for (int j = 0; j < o2.boundingPos.Length; j++)
                {
                    if (!o2.boundingPos[j].flag)
                    {
                        break;
                    }

                    //1は拡張バウンディングと2も拡張バウンディング
                    if (judgeInner(o1.bounding, o1.boundingPos[i].x, o1.boundingPos[i].y, o2.bounding, o2.boundingPos[j].x, o2.boundingPos[j].y))
                    {
                        return true;
                    }
                }
            }

            //2の拡張バウンディングのチェック
            for (int i = 0; i < o2.boundingPos.Length; i++)
            {
                // The second object's extended positions are tested only against the first's main
                // position here; extended-to-extended pairs are covered by the loop above.
                if (!o2.boundingPos[i].flag)
                {
                    break;
                }

                //1は本体と2は拡張バウンディング
                if (judgeInner(o2.bounding, o2.boundingPos[i].x, o2.boundingPos[i].y, o1.bounding, o1.pos.X, o1.pos.Y))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scratch shapes shared by all calls: each branch overwrites the fields it needs before
        /// testing, and Z stays zero because only X and Y are ever set, so the 3D tests act as 2D
        /// ones.
        /// </summary>
        static BoundingSphere sphere1 = new BoundingSphere(new Vector3(0, 0, 0), 0);
        static BoundingSphere sphere2 = new BoundingSphere(new Vector3(0, 0, 0), 0);
        static BoundingBox box1 = new BoundingBox(new Vector3(0, 0, 0), new Vector3(0, 0, 0));
        static BoundingBox box2 = new BoundingBox(new Vector3(0, 0, 0), new Vector3(0, 0, 0));

        /// <summary>
        /// Graze test: only the player's kasuriBounding at its main position against the other
        /// object's main bounding; extended positions are not checked.
        /// </summary>
        public static bool kasuriJudge(GameObjectInfo player, GameObjectInfo o)
        {
            return judgeInner(player.kasuriBounding, player.pos.X, player.pos.Y, o.bounding, o.pos.X, o.pos.Y);
        }

        /**
         * 当たり判定
         * 
         * @param b1    画像
         * @param b2    画像
         */
        private static bool judgeInner(Bounding b1, float x1, float y1, Bounding b2, float x2, float y2)
        {
            // When either side is a rotating box, that side becomes br and the other side bn is
            // tested as a circle of radius bn.r whatever its own kind; if both are rotating boxes,
            // b1 is taken as the box.
            if ((b1.div == 3) || (b2.div == 3))
            {
                Bounding br;
                float brX, brY;
                Bounding bn;
                float bnX, bnY;

                if (b1.div == 3)
                {
                    br = b1;
                    brX = x1;
                    brY = y1;
                    bn = b2;
                    bnX = x2;
                    bnY = y2;
                }
                else {
                    br = b2;
                    brX = x2;
                    brY = y2;
                    bn = b1;
                    bnX = x1;
                    bnY = y1;
                }

                // Half extents are cut to whole numbers by integer division before the float
                // conversion, e.g. w 15 gives 7.
                float w = (int)(br.w / 2 );
                float h = (int)(br.h / 2 );

                // For a rotating box, r holds the rotation angle in degrees rather than a radius.
                float miniR = MathHelper.ToRadians(br.r);

                float cosR = (float)Math.Cos(miniR);
                float sinR = (float)Math.Sin(miniR);

                float[] brCx = new float[4];
                float[] brCy = new float[4];

                // Each corner is a local offset (±w, ±h) rotated by the angle and moved to the box
                // center. Corners run 0 (-w,+h), 1 (+w,+h), 2 (+w,-h), 3 (-w,-h), so each index
                // and the next one modulo 4 form an edge.
                brCx[0] = -w * cosR - h * sinR + brX;
                brCy[0] = -w * sinR + h * cosR + brY;
                brCx[1] = w * cosR - h * sinR + brX;
                brCy[1] = w * sinR + h * cosR + brY;
                brCx[2] = w * cosR - (-h) * sinR + brX;
                brCy[2] = w * sinR + (-h) * cosR + brY;
                brCx[3] = (-w) * cosR - (-h) * sinR + brX;
                brCy[3] = (-w) * sinR + (-h) * cosR + brY;

                /**
                 * 
                 * A---B
                 * -----
                 * -----
                 * -----
                 * -----
                 * -----
                 * C---D
                 * 
                 * 以上とする
                 * 
                 */
                for (int i = 0; i < brCx.Length; i++)
                {
                    // First check: any corner strictly inside the circle is a hit.
                    float dx = brCx[i] - bnX;
                    float dy = brCy[i] - bnY;
                    if ((dx * dx + dy * dy) < bn.r * bn.r)
                    {
                        return true;
                    }
                }

                //AからBのベクトルの先はどちら側か
                float[] sx = {brCx[1], brCx[3]};
                // Second check, for a circle center inside the box. At corner 1 the angle from
                // edge 1→0 to the center, and at the opposite corner 3 the angle from edge 3→2 to
                // the center, must both lie in 0 to 90 degrees. Atan2 of the cross and dot
                // products gives that signed angle.
                float[] sy = {brCy[1], brCy[3]};

                float[] tx = { brCx[0], brCx[2] };
                float[] ty = { brCy[0], brCy[2] };

                bool[] logicFlag = new bool[2];

                for (int i = 0; i < 2; i++) {
                    float sp2x = tx[i] - sx[i];
                    float sp2y = ty[i] - sy[i];
                    float sp3x = bnX - sx[i];
                    float sp3y = bnY - sy[i];

                    float outer = sp2x * sp3y - sp2y * sp3x;
                    float dot = sp2x * sp3x + sp2y * sp3y;

                    float angle = (float)Math.Atan2((double)outer, (double)dot);

                    //sp2～sp3は90度(π÷2)以下か
                    logicFlag[i] = (0f <= angle && angle <= Math.PI / 2);
                }

                // Both wedges hold only when the center lies within the rectangle. This catches a
                // small circle fully inside the box that touches no corner or edge.
                if (logicFlag[0] && logicFlag[1]) {
                    return true;
                }

                // Third check: the circle meets some edge. The closest point is found by
                // projecting the center onto the edge and clamping t to 0..1. For example, edge
                // (0,0)-(10,0) and center (4,3) give a 100, b -40, t 0.4, closest point (4,0) and
                // distance 3, which is a hit for r above 3.
                for (int i = 0; i < 4; ++i)
                {
                    // 線分１（p1 - p2）
                    float p1x = (float)brCx[i];     // １つ目の線分の始点Ｘ座標   
                    float p1y = (float)brCy[i];   // １つ目の線分の始点Ｙ座標
                    float p2x = (float)brCx[(i + 1) % 4];     // １つ目の線分の終点Ｘ座標  
                    float p2y = (float)brCy[(i + 1) % 4];   // 線分の終点Ｙ座標

                    // 点と線分(p1 - p2)の距離
                    float a = ((p2x - p1x) * (p2x - p1x))
                                    + ((p2y - p1y) * (p2y - p1y));
                    float b = ((p2x - p1x) * (p1x - bnX))
                                    + ((p2y - p1y) * (p1y - bnY));

                    float t = -b / a;

                    // Clamping keeps the closest point on the segment; an unclamped t would
                    // measure to the infinite line beyond the corners.
                    if (t < 0f) t = 0f;

                    if (t > 1f) t = 1f;

                    float p3x = (float)p1x + (p2x - p1x) * t;
                    float p3y = (float)p1y + (p2y - p1y) * t;

                    double C = Math.Sqrt((bnX - p3x) * (bnX - p3x)
                                   + (bnY - p3y) * (bnY - p3y));

                    if (C < bn.r) {
                        return true;
                    }

                }
            } else if (b1.div == Bounding.CIRCLE) {

                // Contains and Intersects both mean the shapes overlap; only Disjoint is a miss.
                if (b2.div == Bounding.CIRCLE) {
                    sphere1.Center.X = x1;
                    sphere1.Center.Y = y1;
                    sphere1.Radius = b1.r;
                    sphere2.Center.X = x2;
                    sphere2.Center.Y = y2;
                    sphere2.Radius = b2.r;

                    ContainmentType type = sphere1.Contains(sphere2);

                    return (type == ContainmentType.Contains || type == ContainmentType.Intersects);

                } else if (b2.div == Bounding.BOX) {
                    sphere1.Center.X = x1;
                    sphere1.Center.Y = y1;
                    sphere1.Radius = b1.r;
                    // Axis-aligned box centered on the position; w/2 and h/2 are integer
                    // divisions, so odd sizes lose half a unit on each side.
                    box2.Min.X = x2 - b2.w / 2;
                    box2.Min.Y = y2 - b2.h / 2;
                    box2.Max.X = x2 + b2.w / 2;
                    box2.Max.Y = y2 + b2.h / 2;

                    ContainmentType type = sphere1.Contains(box2);

                    return (type == ContainmentType.Contains || type == ContainmentType.Intersects);
                }
            } else if (b1.div == Bounding.BOX) {
                if (b2.div == Bounding.CIRCLE) {
                    box1.Min.X = x1 - b1.w / 2;
                    box1.Min.Y = y1 - b1.h / 2;
                    box1.Max.X = x1 + b1.w / 2;
                    box1.Max.Y = y1 + b1.h / 2;
                    sphere2.Center.X = x2;
                    sphere2.Center.Y = y2;
                    sphere2.Radius = b2.r;

                    ContainmentType type = box1.Contains(sphere2);

                    return (type == ContainmentType.Contains || type == ContainmentType.Intersects);
                } else if (b2.div == Bounding.BOX) {
                    box1.Min.X = x1 - b1.w / 2;
                    box1.Min.Y = y1 - b1.h / 2;
                    box1.Max.X = x1 + b1.w / 2;
                    box1.Max.Y = y1 + b1.h / 2;
                    box2.Min.X = x2 - b2.w / 2;
                    box2.Min.Y = y2 - b2.h / 2;
                    box2.Max.X = x2 + b2.w / 2;
                    box2.Max.Y = y2 + b2.h / 2;

                    ContainmentType type = box1.Contains(box2);

                    return (type == ContainmentType.Contains || type == ContainmentType.Intersects);
                }
            }

            // Kind pairs not handled above, such as NONE with a circle or a box, never hit.
            return false;
        }
    }
}
