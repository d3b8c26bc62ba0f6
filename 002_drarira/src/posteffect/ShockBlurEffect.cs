using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using drarira.graphics;

namespace drarira.posteffect
{
    /// <summary>
    /// 放射状ブラー効果クラス。
    /// </summary>
    public class ShockBlurEffect
    {
        #region フィールド

        /// <summary>
        /// シェーダエフェクト。
        /// </summary>
        private static Effect effect;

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

        /// <summary>
        /// ブラー効果を表すシェーダ引数。
        /// </summary>
        private static EffectParameter bluerPowerParameter;

        /// <summary>
        /// 放射状ブラーの中心位置を表すシェーダ引数。
        /// </summary>
        private static EffectParameter centerParameter;

        #endregion

        #region 初期化

        /// <summary>
        /// 初期化処理を行う。
        /// </summary>
        /// <param name="gd">グラフィックデバイス。</param>
        /// <param name="contentManager">コンテンツマネージャ。</param>
        /// <param name="screenWidth">スクリーンの横幅。</param>
        /// <param name="screenHeight">スクリーンの高さ。</param>
        public static void init(GraphicsDevice gd, ContentManager contentManager, float screenWidth, float screenHeight)
        {
            ShockBlurEffect.gd = gd;
            ShockBlurEffect.screenWidth = screenWidth;
            ShockBlurEffect.screenHeight = screenHeight;
            effect = contentManager.Load<Effect>("ShockBlur");
            spriteBatch = new SpriteBatch(gd);
            
            EffectParameterCollection parameters = effect.Parameters;
            // Size of one texel in texture coordinates. This is set only here, so init must run
            // again if the screen size changes.
            parameters["m_TU"].SetValue(1.0f / screenWidth);
            parameters["m_TV"].SetValue(1.0f / screenHeight);
            // Cached so that paint can set the values without looking the names up.
            bluerPowerParameter = parameters["m_BlurPower"];
            centerParameter = parameters["m_CenterTexel"];
        }

        #endregion
        
        #region 描画処理
        
        /// <summary>
        /// 描画処理を行う。
        /// </summary>
        /// <param name="target">描画ターゲット。この引数の指定された値が最終結果として描画される。</param>
        /// <param name="pow">ブラー効果の強度。</param>
        /// <param name="x">効果の中心位置。</param>
        /// <param name="y">効果の中心位置。</param>
        public static void paint(RenderTarget2D target, float pow, float x, float y)
        {
            // Zero strength leaves the target untouched.
            if (pow == 0)
            {
                return;
            }

            // 現在の画面をテクスチャ座標に変換。
            Texture2D tex = Sprite2D.copy(target);
            // 描画先を設定。
            gd.SetRenderTarget(target);

            // 放射状ブラーの効果値を設定。
            bluerPowerParameter.SetValue(pow);
            // 放射状ブラーの中心の頂点を設定。
            centerParameter.SetValue(new Vector2(x / screenWidth, y / screenHeight));

            // 描画を開始。
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, null, null, null, effect);
            // A copy of the target is read, and the target is bound again as the output. The
            // centre is passed as 0-to-1 texture coordinates; for example, x = 400 on an
            // 800-wide screen gives 0.5.
            
            // 画面サイズと同じ大きさのポリゴン上に先ほど求めたテクスチャをマッピング。
            spriteBatch.Draw(tex, new Rectangle(0, 0, (int)screenWidth, (int)screenHeight), Color.White);

            // 描画を終了。
            spriteBatch.End();
        }

        #endregion
    }
}
