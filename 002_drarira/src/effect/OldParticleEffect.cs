/*
 * Runs a fixed pool of particle emitters: setParticle claims the first free emitter slot, action
 * advances every live emitter once per frame by emitting bursts and moving its particles, and
 * paint draws every live particle as a point sprite. init must be called before any other member,
 * because it creates all emitter objects and then calls clear. Each emitter owns parallel arrays
 * for up to PARTICLE_MAX particles, all indexed by the same slot number, and frees itself once it
 * has no live particle and no bursts left. Particles fly along a fixed angle, either outward from
 * the emitter origin or inward toward it, depending on the sign of r.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using drarira.util;
using drarira.graphics;

namespace drarira.effect
{
    /// <summary>
    /// パーティクルエフェクトを管理するクラス。初期化するには、
    /// OldParticleEffect.initを呼び出す。
    /// </summary>
    public class OldParticleEffect
    {
        /// <summary>
        /// パーティクルエフェクトの最大数。
        /// </summary>
        public const int PARTICLE_EFFECT_MAX=1000;

        /// <summary>
        /// パーティクルエフェクトの情報。
        /// </summary>
        private static OldParticleEffectInfo[] info =
            new OldParticleEffectInfo[PARTICLE_EFFECT_MAX];

        /// <summary>
        /// ランダムクラス。
        /// </summary>
        private static Random random=new Random();

        /// <summary>
        /// 初期化。
        /// </summary>
        public static void init()
        {
            // Every array entry starts as null, so clear, setParticle, action and paint would
            // throw NullReferenceException on an entry until this loop has filled it.
            for(int i=0;i<info.Length;i++)
            {
                info[i] = new OldParticleEffectInfo();
            }
            // clear marks each new emitter and each of its particle slots as unused.
            clear();
        }

        /// <summary>
        /// パーティクルエフェクトを追加する。
        /// </summary>
        /// <param name="tex">テクスチャイメージ。</param>
        /// <param name="cr">赤の色。</param>
        /// <param name="cg">緑の色。</param>
        /// <param name="cb">青の色。</param>
        /// <param name="x">X座標。</param>
        /// <param name="y">Y座標。</param>
        /// <param name="v">射出角度。</param>
        /// <param name="d">射出角度の散らばり。</param>
        /// <param name="r">射出の半径。</param>
        /// <param name="size">大きさ。</param>
        /// <param name="scaleMax">大きさの変化率の最大値。</param>
        /// <param name="scaleMin">大きさの変化率の最小値。</param>
        /// <param name="speedMax">射出の移動距離の最大値。</param>
        /// <param name="speedMin">射出の移動距離の最小値。</param>
        /// <param name="count">一度に追加するパーティクルの数。</param>
        /// <param name="wait">次のパーティクルを追加するまで待つ時間（1/60秒単位）。</param>
        /// <param name="loopCount">繰返し回数。-1で無限ループ。</param>
        public static void setParticle(Texture2D tex,
            byte cr,byte cg,byte cb,
            float x,float y,float v,float d,float r,
            float size,float scaleMax,float scaleMin,
            float speedMax,float speedMin,
            int count,int wait,int loopCount)
        {
            // Linear search for the first free emitter; when all PARTICLE_EFFECT_MAX emitters are
            // in use, the request is dropped without any error.
            for (int i = 0; i < info.Length; i++)
            {
                if (!info[i].used)
                {
                    info[i].used = true;
                    info[i].tex = tex;
                    info[i].cr = cr;
                    info[i].cg = cg;
                    info[i].cb = cb;
                    info[i].x = x;
                    info[i].y = y;
                    info[i].v = v;
                    info[i].d = d;
                    info[i].r = r;
                    info[i].size = size;
                    info[i].scaleMax = scaleMax;
                    info[i].scaleMin = scaleMin;
                    info[i].speedMax = speedMax;
                    info[i].speedMin = speedMin;
                    info[i].count = count;
                    info[i].wait = wait;
                    info[i].loopCount = loopCount;
                    // Clearing target makes action use the fixed origin x, y; a slot reused from a
                    // targeted emitter would otherwise keep following its old target.
                    info[i].target = null;
                    // A nowWait of zero makes the next action call emit the first burst at once.
                    info[i].nowWait = 0;
                    break;
                }
            }
        }

        /// <summary>
        /// パーティクルエフェクトを追加する（ターゲットあり）。
        /// </summary>
        /// <param name="tex">テクスチャイメージ。</param>
        /// <param name="cr">赤の色。</param>
        /// <param name="cg">緑の色。</param>
        /// <param name="cb">青の色。</param>
        /// <param name="x">X座標。</param>
        /// <param name="y">Y座標。</param>
        /// <param name="v">射出角度。</param>
        /// <param name="d">射出角度の散らばり。</param>
        /// <param name="r">射出の半径。</param>
        /// <param name="size">大きさ。</param>
        /// <param name="scaleMax">大きさの変化率の最大値。</param>
        /// <param name="scaleMin">大きさの変化率の最小値。</param>
        /// <param name="speedMax">射出の移動距離の最大値。</param>
        /// <param name="speedMin">射出の移動距離の最小値。</param>
        /// <param name="count">一度に追加するパーティクルの数。</param>
        /// <param name="wait">次のパーティクルを追加するまで待つ時間（1/60秒単位）。</param>
        /// <param name="loopCount">繰返し回数。-1で無限ループ。</param>
        /// <param name="target">GamePositionクラスのターゲットオブジェクト。</param>
        public static void setParticle(Texture2D tex,
            byte cr, byte cg, byte cb,
            float x, float y, float v, float d, float r,
            float size, float scaleMax, float scaleMin,
            float speedMax, float speedMin,
            int count, int wait, int loopCount,
            GamePosition target)
        {
            // Same as the overload above, except that the emitter origin follows target; a null
            // target behaves like that overload.
            for (int i = 0; i < info.Length; i++)
            {
                if (!info[i].used)
                {
                    info[i].used = true;
                    info[i].tex = tex;
                    info[i].cr = cr;
                    info[i].cg = cg;
                    info[i].cb = cb;
                    info[i].x = x;
                    info[i].y = y;
                    info[i].v = v;
                    info[i].d = d;
                    info[i].r = r;
                    info[i].size = size;
                    info[i].scaleMax = scaleMax;
                    info[i].scaleMin = scaleMin;
                    info[i].speedMax = speedMax;
                    info[i].speedMin = speedMin;
                    info[i].count = count;
                    info[i].wait = wait;
                    info[i].loopCount = loopCount;
                    info[i].target = target;
                    // tx and ty record the target position at creation, so that action can shift
                    // the origin by how far the target has moved since then; when target is null
                    // they keep old values, and action reads them only when target is set.
                    if (target != null)
                    {
                        info[i].tx = target.getPos().X;
                        info[i].ty = target.getPos().Y;
                    }
                    info[i].nowWait = 0;
                    break;
                }
            }
        }

        /// <summary>
        /// 動作処理を行う。
        /// </summary>
        public static void action()
        {
            // The loop variable hides the static array of the same name, so the array is written
            // out as OldParticleEffect.info.
            foreach (OldParticleEffectInfo info in OldParticleEffect.info)
            {
                if (info.used)
                {
                    float nowX, nowY;
                    // The origin is the creation point plus the target's movement since
                    // setParticle; for example, x = 100 with a target that moved from X 50 to 70
                    // gives nowX = 120.
                    if (info.target != null)
                    {
                        nowX = info.x + (info.target.getPos().X - info.tx);
                        nowY = info.y + (info.target.getPos().Y - info.ty);
                    }
                    else
                    {
                        nowX = info.x;
                        nowY = info.y;
                    }

                    // The post-decrement tests the old value, so a burst fires when nowWait has
                    // counted down to zero or below; with wait = 3, bursts fire on frames 1, 5, 9
                    // and so on, that is, every wait + 1 frames. After the last burst, nowWait
                    // keeps falling below zero.
                    if (info.nowWait-- <= 0)
                    {
                        // 出力終了ではない
                        if (info.loopCount>0 || info.loopCount==-1)
                        {
                            // パーティクル追加
                            for (int i = 0; i < info.count; i++)
                            {
                                // Each new particle takes the first free slot; when all
                                // PARTICLE_MAX slots are live, the rest of the burst is dropped.
                                for (int j = 0; j < info.pUsed.Length; j++)
                                {
                                    if (!info.pUsed[j])
                                    {
                                        info.pUsed[j] = true;
                                        info.pSize[j] = info.size;
                                        // For now, pScale holds a random size factor in [scaleMin,
                                        // scaleMax); the two statements at the end of this block
                                        // turn it into a per-frame size step.
                                        info.pScale[j] = (float)(random.NextDouble() * (info.scaleMax - info.scaleMin) + info.scaleMin);
                                        info.pSpeed[j] = (float)(random.NextDouble() * (info.speedMax - info.speedMin) + info.speedMin);
                                        // The angle is in degrees and uniform in v ± d/2; for
                                        // example, v = 90 and d = 60 give 60 to 120.
                                        info.pv[j] = info.v - info.d / 2f + (float)(random.NextDouble() * info.d);
                                        // With a positive r, the particle starts at the origin
                                        // with nowR 0 and travels outward to a random distance pr
                                        // below r. With a zero or negative r, it starts at a
                                        // random distance pr below |r| along its angle and travels
                                        // inward until nowR drops below zero.
                                        if (info.r > 0)
                                        {
                                            info.px[j] = nowX;
                                            info.py[j] = nowY;
                                            info.pr[j] = (float)(random.NextDouble() * info.r);
                                            info.nowR[j] = 0;
                                        }
                                        else
                                        {
                                            info.pr[j] = (float)(random.NextDouble() * Math.Abs(info.r));
                                            info.nowR[j]=info.pr[j];
                                            info.px[j] = nowX + info.nowR[j] * (float)Math.Cos(MathHelper.ToRadians(info.pv[j]));
                                            info.py[j] = nowY + info.nowR[j] * (float)Math.Sin(MathHelper.ToRadians(info.pv[j]));
                                        }
                                        // This is the total size change over the flight, size ×
                                        // factor − size; for example, 10 × 1.5 − 10 = 5.
                                        info.pScale[j] = info.pSize[j] * info.pScale[j] - info.pSize[j];     // 大きさの変化量
                                        // Dividing by the flight length in frames, pr / pSpeed,
                                        // gives the per-frame step; with pr 40 and pSpeed 4 the
                                        // flight is 10 frames, so the step is 0.5 and the size
                                        // ends near 15. A flight shorter than one frame gets no
                                        // growth.
                                        info.pScale[j] = info.pr[j] / info.pSpeed[j] >= 1 ? info.pScale[j] / (info.pr[j] / info.pSpeed[j]) : 0;     // Scale
                                        break;
                                    }
                                }
                            }
                            // A value of -1 is never decremented, so it repeats forever; any other
                            // value at or below zero emits nothing.
                            if (info.loopCount > 0)
                            {
                                info.loopCount--;
                            }

                            // The wait restarts only after a burst, so the interval between bursts
                            // is measured from the last one.
                            info.nowWait = info.wait;
                        }
                    }
                    
                    // 更新
                    bool flag = false;
                    // Particles born this frame are updated in the same frame, so an outward
                    // particle is first drawn at the origin before nowR grows.
                    for (int i = 0; i < info.pUsed.Length; i++)
                    {
                        if (info.pUsed[i])
                        {
                            if (info.r > 0)
                            {
                                // A particle is retired before it moves, and its position is
                                // computed before nowR advances, so no outward particle is drawn
                                // at or beyond pr.
                                if (info.nowR[i] >= info.pr[i])
                                {
                                    info.pUsed[i] = false;
                                    continue;
                                }
                            }
                            else
                            {
                                // An inward particle with r = 0 has pr = 0, so it is drawn once at
                                // the origin and retired on the next frame.
                                if (info.nowR[i] < 0)
                                {
                                    info.pUsed[i] = false;
                                    continue;
                                }
                            }

                            // Positions are recomputed from the current origin every frame, so
                            // live particles also follow a moving target.
                            info.px[i] = nowX + info.nowR[i] * (float)Math.Cos(MathHelper.ToRadians(info.pv[i]));
                            info.py[i] = nowY + info.nowR[i] * (float)Math.Sin(MathHelper.ToRadians(info.pv[i]));
                            info.pSize[i] += info.pScale[i];
                            if (info.r > 0)
                            {
                                info.nowR[i] += info.pSpeed[i];
                            }
                            else
                            {
                                info.nowR[i] -= info.pSpeed[i];
                            }
                            // The flag records that at least one particle was still live this
                            // frame.
                            flag = true;
                        }
                    }

                    // 終了
                    if (!flag && info.loopCount<=0 && info.nowWait <= 0)
                    {
                        // An emitter is freed only when no particle was live, no bursts remain and
                        // the wait has run out; in that case the loop above found every particle
                        // slot unused, so the slot is ready for setParticle. An emitter created
                        // with loopCount 0 is freed on its first action call.
                        info.used = false;
                        info.tex = null;
                    }
                }
            }
        }

        /// <summary>
        /// 描画処理を行う。
        /// </summary>
        public static void paint()
        {
            // paint draws the positions that action last computed, with all sprites drawn between
            // one begin and end pair.
            Sprite2D.beginPointSprite();
            foreach (OldParticleEffectInfo info in OldParticleEffect.info)
            {
                if (info.used)
                {
                    for (int i = 0; i < info.pUsed.Length; i++)
                    {
                        if (info.pUsed[i])
                        {
                            // Each particle is drawn at its own size, in the emitter's single
                            // color.
                            Sprite2D.drawPointSprite(info.tex, info.px[i], info.py[i], 0, info.pSize[i], info.cr, info.cg, info.cb);
                        }
                    }
                }
            }
            Sprite2D.endPointSprite();
        }

        /// <summary>
        /// 全解放。
        /// </summary>
        public static void clear()
        {
            // This frees every emitter and particle at once; the settings stay in the objects and
            // are overwritten by the next setParticle.
            foreach (OldParticleEffectInfo info in OldParticleEffect.info)
            {
                info.used = false;
                info.tex = null;
                for (int i = 0; i < info.pUsed.Length; i++)
                {
                    info.pUsed[i] = false;
                }
            }
        }
    }
}


namespace drarira.effect
{
    /// <summary>
    /// パーティクルエフェクトの情報。
    /// </summary>
    public class OldParticleEffectInfo
    {
        /// <summary>
        /// パーティクルの最大表示数。
        /// </summary>
        public const int PARTICLE_MAX=300;

        /// <summary>
        /// 有効かどうか。
        /// </summary>
        public bool used;

        /// <summary>
        /// 分割数。
        /// </summary>
        public int div;

        /// <summary>
        /// テクスチャイメージ。
        /// </summary>
        public Texture2D tex;

        /// <summary>
        /// 赤の色。
        /// </summary>
        public byte cr;

        /// <summary>
        /// 緑の色。
        /// </summary>
        public byte cg;

        /// <summary>
        /// 青の色。
        /// </summary>
        public byte cb;

        /// <summary>
        /// X座標。
        /// </summary>
        public float x;

        /// <summary>
        /// Y座標。
        /// </summary>
        public float y;

        /// <summary>
        /// 射出角度。
        /// </summary>
        public float v;

        /// <summary>
        /// 射出角度の散らばり。
        /// </summary>
        public float d;

        /// <summary>
        /// 射出の半径。
        /// </summary>
        public float r;

        /// <summary>
        /// 大きさ。
        /// </summary>
        public float size;

        /// <summary>
        /// 大きさの変化率の最大値。
        /// </summary>
        public float scaleMax;

        /// <summary>
        /// 大きさの変化率の最小値。
        /// </summary>
        public float scaleMin;

        /// <summary>
        /// 射出の移動距離の最大値。
        /// </summary>
        public float speedMax;

        /// <summary>
        /// 射出の移動距離の最小値。
        /// </summary>
        public float speedMin;

        /// <summary>
        /// 一度に追加するパーティクルの数。
        /// </summary>
        public int count;

        /// <summary>
        /// 次のパーティクルを追加するまで待つ時間（1/60秒単位）。
        /// </summary>
        public int wait;

        /// <summary>
        /// 繰返し回数。-1で無限ループ。
        /// </summary>
        public int loopCount;

        /// <summary>
        /// GamePositionクラスのターゲットオブジェクト。
        /// </summary>
        public GamePosition target;

        /// <summary>
        /// ターゲットのX座標。
        /// </summary>
        public float tx;

        /// <summary>
        /// ターゲットのY座標。
        /// </summary>
        public float ty;

        /// <summary>
        /// 次のパーティクルを追加するまでの待ち時間。
        /// </summary>
        public int nowWait;


        /// <summary>
        /// 個別のパーティクルが有効かどうか。
        /// </summary>
        public bool[] pUsed = new bool[PARTICLE_MAX];

        /// <summary>
        /// 個別のパーティクルのX座標。
        /// </summary>
        public float[] px = new float[PARTICLE_MAX];

        /// <summary>
        /// 個別のパーティクルのY座標。
        /// </summary>
        public float[] py = new float[PARTICLE_MAX];
        
        /// <summary>
        /// 個別のパーティクルの射出角度。
        /// </summary>
        public float[] pv = new float[PARTICLE_MAX];

        /// <summary>
        /// 個別のパーティクルの射出の半径。
        /// </summary>
        public float[] pr = new float[PARTICLE_MAX];

        /// <summary>
        /// 個別のパーティクルの大きさ。
        /// </summary>
        public float[] pSize = new float[PARTICLE_MAX];
        
        /// <summary>
        /// 個別のパーティクルの大きさの変化率。
        /// </summary>
        public float[] pScale = new float[PARTICLE_MAX];

        /// <summary>
        /// 個別のパーティクルの射出の移動距離。
        /// </summary>
        public float[] pSpeed = new float[PARTICLE_MAX];

        /// <summary>
        /// 個別のパーティクルの現在の射出位置。
        /// </summary>
        public float[] nowR = new float[PARTICLE_MAX];
    }
}
