using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using drarira.graphics;

namespace drarira.posteffect
{
    /// <summary>
    /// 毎フレーム、波を生成する効果クラス。
    /// </summary>
    public class WaveEffect
    {
        #region フィールド

        /// <summary>
        /// シェーダエフェクト。
        /// </summary>
        private static Effect refractionEffect;

        /// <summary>
        /// 波テクスチャ。
        /// </summary>
        private static Texture2D waveTexture;

        /// <summary>
        /// スプライトクラス。
        /// </summary>
        private static SpriteBatch spriteBatch;

        /// <summary>
        /// グラフィックデバイス。
        /// </summary>
        private static GraphicsDevice gd;

        /// <summary>
        /// スクリーンの横幅。
        /// </summary>
        private static float screenWidth;

        /// <summary>
        /// スクリーンの高さ。
        /// </summary>
        private static float screenHeight;

        #endregion

        #region 初期化

        /// <summary>
        /// 初期化処理を行う。
        /// </summary>
        /// <param name="gd">グラフィックデバイス。</param>
        /// <param name="contentManager">コンテンツマネージャ。</param>
        /// <param name="screenWidth">スクリーンの横幅。</param>
        /// <param name="screenHeight">スクリーンの高さ。</param>
        public static void init(GraphicsDevice gd, ContentManager contentManager,float screenWidth,float screenHeight)
        {
            WaveEffect.gd = gd;
            WaveEffect.screenWidth = screenWidth;
            WaveEffect.screenHeight = screenHeight;
            refractionEffect = contentManager.Load<Effect>("refraction");
            waveTexture = contentManager.Load<Texture2D>("wave");
            spriteBatch = new SpriteBatch(gd);
        }

        #endregion
        
        #region 描画処理
        
        /// <summary>
        /// 描画処理を行う。
        /// </summary>
        /// <param name="target">描画ターゲット。この引数の指定された値が最終結果として描画される。</param>
        /// <param name="pow">波の強度。</param>
        /// <param name="seed">波のランダムな要素。</param>
        public static void paint(RenderTarget2D target,float pow,float seed)
        {
            // Zero strength leaves the target untouched and skips the copy.
            if (pow == 0)
            {
                return;
            }
            // 現在の画面をテクスチャ座標に変換。
            Texture2D tex = Sprite2D.copy(target);
            // 描画先を設定。
            gd.SetRenderTarget(target);

            // 描画を開始。
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, null, null, refractionEffect);
            // テクスチャを設定。テクスチャ０と混合する。
            refractionEffect.Parameters["DisplacementTexture"].SetValue(waveTexture);
            // 波を決定するシードを求める。
            double s = seed * pow;
            // 波の時間差分位置の調整値を求める。
            float dx = (float)Math.Cos(s);
            // The scroll is a unit vector at an angle of seed × pow radians. For example, seed 2
            // with pow 0.5 gives about (0.54, 0.84). pow changes only this angle, not the length.
            float dy = (float)Math.Sin(s);
            // シェーダのDisplacementScroll変数に値を設定。
            refractionEffect.Parameters["DisplacementScroll"].SetValue(new Vector2(dx, dy));
            // Texture 0 holds the screen copy drawn by SpriteBatch, and texture 1 holds the wave
            // map. The source is the screen inset by 32 pixels on every side and stretched to full
            // size, so an 800 × 600 screen samples 736 × 536. The screen must be larger than 64
            // pixels in both directions.

            // 少し切り取る。
            Rectangle rect = new Rectangle(32, 32, (int)screenWidth - 64, (int)screenHeight - 64);
            // 画面サイズと同じ大きさのポリゴン上に先ほど求めたテクスチャをマッピング。
            spriteBatch.Draw(tex, new Rectangle(0, 0, (int)screenWidth, (int)screenHeight), rect,Color.White);

            // 描画を終了。
            spriteBatch.End();
        }

        #endregion
    }
}
