using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using drarira.graphics;

namespace drarira.posteffect
{
    /// <summary>
    /// Xna.Frameworkのサンプルプログラム「PostProcess」の内容を改変したもの。
    /// 改変したのは主に読込部分。
    /// </summary>
    public class BloomPostEffect
    {
        #region Fields

        static Effect bloomExtractEffect;
        static Effect bloomCombineEffect;
        static Effect gaussianBlurEffect;

        static RenderTarget2D renderTarget1, renderTarget2;
        static RenderTarget2D bloomTarget1, bloomTarget2;
        static RenderTarget2D finalTarget;

        /// <summary>
        /// Enum describes the image processing target.
        /// </summary>
        public enum IntermediateBuffer
        {
            PreBloom,
            BlurredHorizontally,
            BlurredBothWays,
            FinalResult,
        }

        public static IntermediateBuffer showBuffer = IntermediateBuffer.FinalResult;

        static BloomSettings settings;

        static GraphicsDevice gd;
        static float screenWidth;
        static float screenHeight;
        static bool useBloomFlag;

        static SpriteBatch spriteBatch;

        #endregion

        public static void init(GraphicsDevice gd,
            ContentManager contentManager,
            float screenWidth,
            float screenHeight,
            bool useBloomFlag)
        {
            // With useBloomFlag false nothing is loaded, and setRenderTarget and draw do nothing.
            BloomPostEffect.useBloomFlag = useBloomFlag;
            BloomPostEffect.gd = gd;
            BloomPostEffect.screenWidth = screenWidth;
            BloomPostEffect.screenHeight = screenHeight;

            BloomSettings.init();
            
            if (useBloomFlag)
            {
                spriteBatch = new SpriteBatch(gd);

                bloomExtractEffect = contentManager.Load<Effect>("BloomExtract");
                bloomCombineEffect = contentManager.Load<Effect>("BloomCombine");
                gaussianBlurEffect = contentManager.Load<Effect>("GaussianBlur");

                PresentationParameters pp = gd.PresentationParameters;
                int width = pp.BackBufferWidth;
                int height = pp.BackBufferHeight;
                SurfaceFormat format = pp.BackBufferFormat;

                // The bright pass and the blurs run at half the back-buffer size. This is cheaper
                // and widens the blur in screen pixels.
                width /= 2;
                height /= 2;
                renderTarget1 = new RenderTarget2D(gd, width, height, false, format, DepthFormat.None);
                renderTarget2 = new RenderTarget2D(gd, width, height, false, format, DepthFormat.None);

                // bloomTarget1 receives the scene that should glow, and bloomTarget2 receives the
                // combined result. bloomTarget1 takes the 3D stage, so it has its own depth buffer.
                bloomTarget1 = new RenderTarget2D(gd, 
                    (int)screenWidth,(int)screenHeight, false, SurfaceFormat.Color, DepthFormat.Depth24);
                bloomTarget2 = new RenderTarget2D(gd,
                    (int)screenWidth, (int)screenHeight, false, SurfaceFormat.Color, DepthFormat.None);
            }
        }

        public static void setRenderTarget(BloomSettings _settings,RenderTarget2D target)
        {
            if (useBloomFlag)
            {
                // bloomTarget2 is cleared first so that bloomTarget1 is left bound. Everything
                // drawn until draw() goes into bloomTarget1, starting from transparent black.
                gd.SetRenderTarget(bloomTarget2);
                gd.Clear(new Color(0,0,0,0));

                gd.SetRenderTarget(bloomTarget1);
                gd.Clear(new Color(0, 0, 0, 0));

                settings = _settings;
                finalTarget = target;
            }
        }

        /// <summary>
        /// 描画処理を行う。
        /// </summary>
        public static void draw()
        {
            if (useBloomFlag)
            {
                // 描画先を設定
                gd.SetRenderTarget(null);

                // bloomTarget1 has just been unbound so its texture can be read. The passes are:
                // bright extract into renderTarget1, horizontal blur into renderTarget2, vertical
                // blur back into renderTarget1.
                bloomExtractEffect.Parameters["BloomThreshold"].SetValue(settings.BloomThreshold);
                DrawFullscreenQuad(bloomTarget1, renderTarget1, bloomExtractEffect, IntermediateBuffer.PreBloom);
                // Blur steps are one texel of the half-size target.
                SetBlurEffectParameters(1.0f / renderTarget1.Width, 0);
                DrawFullscreenQuad(renderTarget1, renderTarget2, gaussianBlurEffect, IntermediateBuffer.BlurredHorizontally);
                SetBlurEffectParameters(0, 1.0f / renderTarget1.Height);
                DrawFullscreenQuad(renderTarget2, renderTarget1, gaussianBlurEffect, IntermediateBuffer.BlurredBothWays);
                gd.SetRenderTarget(bloomTarget2);
                EffectParameterCollection parameters = bloomCombineEffect.Parameters;
                parameters["BloomIntensity"].SetValue(settings.BloomIntensity);
                parameters["BaseIntensity"].SetValue(settings.BaseIntensity);
                parameters["BloomSaturation"].SetValue(settings.BloomSaturation);
                parameters["BaseSaturation"].SetValue(settings.BaseSaturation);
                // The combine shader takes the unblurred scene from BaseTexture (sampler 1) and the
                // blurred bloom from the quad's texture.
                bloomCombineEffect.Parameters["BaseTexture"].SetValue(bloomTarget1);
                // The viewport is read after bloomTarget2 is bound, so the quad fills that target.
                Viewport viewport = gd.Viewport;
                DrawFullscreenQuad(renderTarget1, viewport.Width, viewport.Height, bloomCombineEffect, IntermediateBuffer.FinalResult);

                // Bloom効果ではない最終公開前のテクスチャを取得。
                Texture2D tex = drarira.graphics.Sprite2D.copy(finalTarget);
                // 最終公開先を設定。
                gd.SetRenderTarget(finalTarget);
                // 元のテクスチャを書き込む。
                drarira.graphics.Sprite2D.begin(3);
                // finalTarget was not bound when its texture was taken above. The original scene
                // is drawn first and the bloom layer over it, each with its own Sprite2D blend
                // argument.
                drarira.graphics.Sprite2D.drawImage(tex, screenWidth/2, screenHeight/2);
                drarira.graphics.Sprite2D.end();
                // Bloom効果付きのテクスチャを書き込む。
                drarira.graphics.Sprite2D.begin(1);
                drarira.graphics.Sprite2D.drawImage(bloomTarget2, screenWidth / 2, screenHeight / 2);
                drarira.graphics.Sprite2D.end();
            }
        }

        static void DrawFullscreenQuad(Texture2D texture, RenderTarget2D renderTarget, Effect effect, IntermediateBuffer currentBuffer)
        {
            // Unbinding afterwards lets the next pass read this target's texture.
            gd.SetRenderTarget(renderTarget);

            DrawFullscreenQuad(texture,renderTarget.Width, renderTarget.Height, effect, currentBuffer);

            gd.SetRenderTarget(null);
        }

        static void DrawFullscreenQuad(Texture2D texture, int width, int height, Effect effect, IntermediateBuffer currentBuffer)
        {
            // Begin the custom effect, if it is currently selected. Stages after showBuffer become
            // plain copies, so an intermediate buffer can be inspected on screen. With Deferred
            // sorting the effect is applied in spriteBatch.End. Opaque overwrites the target.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, null, null, null,
                showBuffer >= currentBuffer ? effect : null);

            // Draw the quad.
            spriteBatch.Draw(texture, new Rectangle(0, 0, width, height), Color.White);
            spriteBatch.End();
        }

        static void SetBlurEffectParameters(float dx, float dy)
        {
            // Look up the sample weight and offset effect parameters.
            EffectParameter weightsParameter, offsetsParameter;
            // The sample count comes from the shader's array and must be odd: the centre tap plus
            // count / 2 mirrored pairs fill it exactly. For example, 15 gives 1 + 7 × 2.
            weightsParameter = gaussianBlurEffect.Parameters["SampleWeights"];
            offsetsParameter = gaussianBlurEffect.Parameters["SampleOffsets"];

            // Look up how many samples our gaussian blur effect supports.
            int sampleCount = weightsParameter.Elements.Count;

            // Create temporary arrays for computing our filter settings.
            float[] sampleWeights = new float[sampleCount];
            Vector2[] sampleOffsets = new Vector2[sampleCount];

            // The first sample always has a zero offset.
            sampleWeights[0] = ComputeGaussian(0);
            sampleOffsets[0] = new Vector2(0);

            // Maintain a sum of all the weighting values.
            float totalWeights = sampleWeights[0];

            // Add pairs of additional sample taps, positioned
            // along a line in both directions from the center.
            for (int i = 0; i < sampleCount / 2; i++)
            {
                // Store weights for the positive and negative taps.
                float weight = ComputeGaussian(i + 1);

                sampleWeights[i * 2 + 1] = weight;
                sampleWeights[i * 2 + 2] = weight;

                totalWeights += weight * 2;

                // To get the maximum amount of blurring from a limited number of
                // pixel shader samples, we take advantage of the bilinear filtering
                // hardware inside the texture fetch unit. If we position our texture
                // coordinates exactly halfway between two texels, the filtering unit
                // will average them for us, giving two samples for the price of one.
                // This allows us to step in units of two texels per sample, rather
                // than just one at a time. The 1.5 x offset kicks things off by
                // positioning us nicely in between two texels.
                float sampleOffset = i * 2 + 1.5f;

                // Gives offsets of 1.5, 3.5, 5.5 and so on texels along (dx, dy).
                Vector2 delta = new Vector2(dx, dy) * sampleOffset;

                // Store texture coordinate offsets for the positive and negative taps.
                sampleOffsets[i * 2 + 1] = delta;
                sampleOffsets[i * 2 + 2] = -delta;
            }

            // Normalize the list of sample weightings, so they will always sum to one.
            for (int i = 0; i < sampleWeights.Length; i++)
            {
                sampleWeights[i] /= totalWeights;
            }

            // Tell the effect about our new filter settings.
            weightsParameter.SetValue(sampleWeights);
            offsetsParameter.SetValue(sampleOffsets);
        }

        static float ComputeGaussian(float n)
        {
            // BlurAmount acts as the spread of the curve. The leading constant cancels when the
            // weights are normalised. A zero BlurAmount makes the centre weight 0/0.
            float theta = settings.BlurAmount;

            return (float)((1.0 / Math.Sqrt(2 * Math.PI * theta)) *
                           Math.Exp(-(n * n) / (2 * theta * theta)));
        }
    }
}
