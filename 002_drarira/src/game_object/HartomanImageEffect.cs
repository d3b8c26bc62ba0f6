/*
 * Moves an image along a heading while fading it in, holding it at full opacity and then fading it
 * out, with every phase timed by info.count. create packs all the parameters into the info's fVal
 * and iVal slots, and move unpacks them each frame. Movement uses two BasicMover phases, and the
 * second one takes over when the fade-out starts. Once the fade-out time has passed, move sets hp
 * below zero and isDeath reports the object dead.
 */
using drarira.image;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;

namespace drarira.game_object
{
    /// <summary>
    /// ハートマン先生の調教を受ける兵隊
    /// </summary>
    public class HartomanImageEffect : GameObject
    {
        /// <summary>
        /// 生成
        /// </summary>
        public static GameObjectInfo create(string imageId, float d,
                float x, float y, float startS, float startA, float startSMax, float endA, float endSMax,
                int fadeinTime, int lifeTime, int fadeoutTime)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();
            info.handler = handler;
            info.hp = 1;
            info.attack = 0;
            info.imageId = imageId;
            info.image = GameImage.create(info.imageId);
            // Starts fully transparent, because move raises alpha step by step during the fade-in.
            info.image.alpha(0);
            info.pos.X = x;
            info.pos.Y = y;
            // move reads back this slot layout: fVal[0] is the direction, 1 the start speed, 2 and
            // 3 the first phase's acceleration and speed cap, and 4 and 5 the second phase's.
            // iVal[0..2] hold the three phase lengths.
            info.fVal[0] = d;
            info.fVal[1] = startS;
            info.fVal[2] = startA;
            info.fVal[3] = startSMax;
            info.fVal[4] = endA;
            info.fVal[5] = endSMax;
            info.iVal[0] = fadeinTime;
            info.iVal[1] = lifeTime;
            info.iVal[2] = fadeoutTime;
            return info;
        }

        /// <summary>
        /// ゲームAI
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
            float DEG = info.fVal[0];
            float speed = info.fVal[1];
            float as1 = info.fVal[2];
            float s1max = info.fVal[3];
            float as2 = info.fVal[4];
            float s2max = info.fVal[5];

            int fadeinTime = info.iVal[0];
            int lifeTime = info.iVal[1];
            int fadeoutTime = info.iVal[2];
            //加速度設定
            if (info.count == 1)
            {
                info.moverInfo = MoverInfo.setMoverInfo(
                        BasicMover.create(DEG, speed, as1, s1max),
                        info);
                info.movingFlag = true;
            }
            else if (info.count == (fadeinTime + lifeTime))
            {
                // The first mover is disposed before its replacement is attached. The new mover
                // starts at s1max, so the second phase begins from the first phase's cap; with cap
                // 4 and endA 0.5, for example, it accelerates from 4.
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(
                        BasicMover.create(DEG, s1max, as2, s2max),
                        info);
                info.movingFlag = true;

            }
            else if (info.count == (fadeinTime + lifeTime + fadeoutTime))
            {
                info.hp = -1;
            }

            //フェードイン・アウト処理
            {
                if (info.count < fadeinTime)
                {
                    // Integer division sets the step size. With fadeinTime 30 the step is 255/30 =
                    // 8, so alpha climbs 0, 8, … 232 at count 29 and jumps to 255 at count 30.
                    info.image.alpha((byte)((255 / fadeinTime) * info.count));
                }
                else if (info.count < (fadeinTime + lifeTime))
                {
                    info.image.alpha(255);
                }
                else
                {
                    // The same stepping runs in reverse. With fadeoutTime 30 the step is 8, so on
                    // the final fade-out frame alpha is 255 − 240 = 15; that is the same frame on
                    // which hp is set to −1.
                    info.image.alpha((byte)(255 - (255 / fadeoutTime) * (info.count - (fadeinTime + lifeTime))));
                }
            }
        }
        /// <summary>
        /// 描写AI
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
        }

        public override bool death(GameObjectInfo info)
        {
            return true;
        }

        /// <summary>
        /// 死亡判定
        /// </summary>
        public override bool isDeath(GameObjectInfo info)
        {
            if (info.hp <= 0) return true;
            return false;
        }
        /// <summary>
        /// Every info this class creates gets this one shared handler instance, so all per-object
        /// state must live in the info.
        /// </summary>
        private static HartomanImageEffect handler = new HartomanImageEffect();
    }
}
