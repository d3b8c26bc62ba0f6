/*
 * Keeps the recent positions and headings of a moving ray in a ring buffer and turns them into a
 * band of vertices, with a width, texture coordinates and colors that fade from the newest point
 * to the oldest. Objects come from a static pool filled by init: create pops one and resets it,
 * add records a point, update runs the removal countdown and returns true when the ray is
 * finished, draw sends vertices to a VertexEffectManager, and release returns the object to the
 * pool. deathCountdown shrinks the trail from its tail, while death sets a frame timer instead.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using drarira.util;
using drarira.graphics;
using drarira.image;

namespace drarira.effect
{
    /// <summary>
    /// レーザーエフェクトの情報を保持するクラス。
    /// </summary>
    public class OldRayEffect : EasyVertexEffect
    {
        /// <summary>
        /// 保持できる位置座標の最大数。
        /// </summary>
        public const int RAY_MAX=30;

        /// <summary>
        /// キャッシュの最大数。
        /// </summary>
        private const int CHACE_SIZE = 1000;

        /// <summary>
        /// キャッシュ用変数。
        /// </summary>
        public static Stack<OldRayEffect> cache = new Stack<OldRayEffect>();
        
        /// <summary>
        /// 生成する。
        /// </summary>
        /// <param name="count">レーザーの最大数位置を保持しているか。</param>
        /// <param name="width">レーザーの太さ。</param>
        /// <param name="colorFirst">先頭部分の色。</param>
        /// <param name="colorLast">末尾部分の色。</param>
        /// <param name="image">イメージ。</param>
        /// <returns>生成したオブジェクト。</returns>
        public static OldRayEffect create(int count, float width, Color colorFirst, Color colorLast, GameImageSource image)
        {
            // Stack.Pop throws InvalidOperationException when every pooled object is out, so init
            // must run first. Every field is reset here because a pooled object keeps the values
            // of its last use; old pos entries remain, but draw reads only count of them.
            OldRayEffect info = cache.Pop();
            info.maxCount = count;
            info.width = width;
            info.colorFirst = colorFirst;
            info.colorLast = colorLast;
            info.image = image;
            info.count = 0;
            info.posIndex = 0;
            info.deathCount = -1;
            info.deathingFlag = false;
            return info;
        }

        /// <summary>
        /// 位置座標を追加する。
        /// </summary>
        /// <param name="info">情報。</param>
        /// <param name="x">X座標。</param>
        /// <param name="y">Y座標。</param>
        /// <param name="d">角度。</param>
        public static void add(OldRayEffect info,float x,float y,float d)
        {
            // posIndex is the next slot to write, so the newest point sits just before it; after
            // RAY_MAX adds it wraps and overwrites the oldest point.
            info.pos[info.posIndex].X=x;
            info.pos[info.posIndex].Y=y;
            info.pos[info.posIndex].Z = d;
            info.posIndex = (info.posIndex + 1) % RAY_MAX;
            // count grows by one per add up to maxCount, which sets how many recent points draw
            // uses.
            if (info.count < info.maxCount)
            {
                info.count++;
            }
        }

        /// <summary>
        /// 消滅開始。
        /// </summary>
        /// <param name="info">情報。</param>
        public static void deathCountdown(OldRayEffect info)
        {
            // This takes precedence over any death timer: each update then drops one point until
            // none is left.
            info.deathingFlag = true;
        }

        /// <summary>
        /// 消滅時間を指定する。
        /// </summary>
        /// <param name="info">情報。</param>
        /// <param name="time">消滅時間。</param>
        public static void death(OldRayEffect info, int time)
        {
            info.deathCount = time;
        }

        /// <summary>
        /// 更新処理。
        /// </summary>
        /// <returns>消滅した場合はtrue、それ以外はfalse。</returns>
        public bool update()
        {
            // For example, after death(info, 2), update returns false, false, then true. A
            // deathCount of -1 means no timer, so the ray lasts until deathCountdown is called.
            if (deathingFlag)
            {
                if (count > 0)
                {
                    count--;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (deathCount != -1)
                {
                    if (deathCount > 0)
                    {
                        deathCount--;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 描画処理。
        /// </summary>
        /// <param name="manager">エフェクトマネージャ。</param>
        public void draw(VertexEffectManager manager)
        {
            // A band needs at least two points; this also keeps count − 1 below from being zero.
            if (count <= 1)
            {
                return;
            }

            int i = 0;
            // These are per-step deltas: for count 5, the u coordinate goes 1, 0.75, 0.5, 0.25, 0,
            // and a red channel going from 255 to 0 steps by 63.75, so i = 2 gives 127.
            float unit = 1.0f / (count - 1);
            float uR = ((float)colorFirst.R - (float)colorLast.R) / (count - 1);
            float uG = ((float)colorFirst.G - (float)colorLast.G) / (count - 1);
            float uB = ((float)colorFirst.B - (float)colorLast.B) / (count - 1);
            float uA = ((float)colorFirst.A - (float)colorLast.A) / (count - 1);
            Color color = new Color(0, 0, 0, 0);
            float x1 = 0, y1 = 0, tx = 0;
            // The walk runs backward from the newest point to the oldest.
            int index = posIndex-1;
            while (i<count)
            {
                if (index == -1)
                {
                    // 29 is RAY_MAX − 1, the last ring slot.
                    index = 29;
                }
                // This moves the origin to (400, 300) and flips Y so that it grows upward.
                float x = pos[index].X - 400;
                float y = -pos[index].Y + 300;
                float d = pos[index].Z;      // 度数法
                color.R = (byte)(colorFirst.R - uR * i);
                color.G = (byte)(colorFirst.G - uG * i);
                color.B = (byte)(colorFirst.B - uB * i);
                color.A = (byte)(colorFirst.A - uA * i);
                tx = 1 - unit * i;
                // Each point gives two vertices, offset by half the width on each side,
                // perpendicular to the heading d; one edge has texture v = 0 and the other v = 1.
                x1 = x + width / 2 * (float)Math.Cos(d + Math.PI / 2);
                y1 = y - width / 2 * (float)Math.Sin(d + Math.PI / 2);
                manager.addVertex(image, new Vector3(x1,y1 , 0), color, new Vector2(tx, 0));
                if (i==0)
                {
                    // The first vertex is added twice and the last vertex once more after the
                    // loop, so this ray's vertex run starts and ends on a repeated vertex.
                    manager.addVertex(image, new Vector3(x1,y1 , 0), color, new Vector2(tx, 0));
                }
                x1 = x + width / 2 * (float)Math.Cos(d - Math.PI / 2);
                y1 = y - width / 2 * (float)Math.Sin(d - Math.PI / 2);
                manager.addVertex(image, new Vector3(x1,y1 , 0), color, new Vector2(tx, 1));
                i++;
                index--;
            }
            manager.addVertex(image, new Vector3(x1,y1 , 0), color, new Vector2(tx, 1));
        }

        /// <summary>
        /// 初期化。
        /// </summary>
        public static void init()
        {
            // This preallocates the pool with zeroed positions; calling init again adds another
            // CHACE_SIZE objects.
            for (int j = 0; j < CHACE_SIZE; j++)
            {
                OldRayEffect info = new OldRayEffect();
                for (int i = 0; i < info.pos.Length; i++)
                {
                    info.pos[i] = new Vector3(0, 0, 0);
                }
                cache.Push(info);
            }
        }

        /// <summary>
        /// 解放。
        /// </summary>
        public void release()
        {
            // The object must not be used or released again after this, since a second push would
            // hand it to two later create calls.
            image = null;
            cache.Push(this);
        }

        
        /// <summary>
        /// 位置と角度を格納する。XとYは位置情報、Zは角度。
        /// </summary>
        private Vector3[] pos = new Vector3[RAY_MAX];

        /// <summary>
        /// 現在の位置。
        /// </summary>
        public int count;
        
        /// <summary>
        /// 位置の保持数。
        /// </summary>
        public int maxCount;

        /// <summary>
        /// レーザーの太さ。
        /// </summary>
        public float width;

        /// <summary>
        /// 色。
        /// </summary>
        public Color colorFirst;

        /// <summary>
        /// 色。
        /// </summary>
        public Color colorLast;

        /// <summary>
        /// イメージ。
        /// </summary>
        public GameImageSource image;

        /// <summary>
        /// 現在の位置座標のインデックス。
        /// </summary>
        private int posIndex;

        /// <summary>
        /// 消滅時間。
        /// </summary>
        private int deathCount = -1;

        /// <summary>
        /// 消滅用フラグ。
        /// </summary>
        private bool deathingFlag;
    }
}
