/*
 * Renders with the game's own GraphicsDevice into an 800x600 render target and reads the pixels
 * back to check blending. Draw creates the target and a 1x1 white texture on first use and keeps
 * them in statics for every later test. It clears the target, runs the given drawing and restores
 * the back buffer before reading back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using drarira.effect;
using drarira.graphics;
using drarira.image;
using Xunit;

namespace ShootingProto.Tests
{
    // XNA 3.1 render results kept on the 4.0 API, drawn with the game's device into an 800x600 target.
    [Collection("game")]
    public class XnaPortTests
    {
        readonly GameHarness h;
        static RenderTarget2D rt;
        static Texture2D white;

        public XnaPortTests(GameHarness h) { this.h = h; }

        // Clears rt to c, runs draw on the game's thread and reads rt back, indexed y * 800 + x.
        Color[] Draw(Color c, Action<GraphicsDevice> draw)
        {
            // GetData fills this on the game thread; it is returned once Run has waited for that
            // work.
            Color[] p = new Color[800 * 600];
            h.Run(() =>
            {
                GraphicsDevice gd = h.game.GraphicsDevice;
                if (rt == null)
                {
                    rt = new RenderTarget2D(gd, 800, 600);
                    white = new Texture2D(gd, 1, 1);
                    white.SetData(new[] { Color.White });
                }
                // Drawing goes into rt, cleared to c, so each test starts from a known background
                // colour.
                gd.SetRenderTarget(rt);
                gd.Clear(c);
                draw(gd);
                gd.SetRenderTarget(null);
                rt.GetData(p);
            });
            return p;
        }

        [Fact]
        public void AlphaSpritesBlendNonPremultiplied()
        {
            Color[] p = Draw(Color.Black, gd =>
            {
                Sprite2D.begin(Sprite2D.ALPHA);
                Sprite2D.drawImage(white, 10, 10, 0, 0, 1, 1, 255, 255, 255, 128, 0, 0, 0, 10, 10);
                Sprite2D.end();
            });
            Assert.InRange(p[10 * 800 + 10].R, 127, 129); // premultiplied AlphaBlend gives 255
        }

        [Fact]
        public void SubtractEffectsDarkenWhatIsDrawn()
        {
            Color[] p = Draw(Color.White, gd =>
            {
                VertexEffectManager vem = new VertexEffectManager();
                // In SUBTRACT mode the drawn colour is taken away from what is already in the
                // target, here white.
                vem.init(gd, 800, 600, 3000, VertexEffectManager.DrawMode.SUBTRACT);
                GameImageSource src = new GameImageSource(white);
                foreach (int x in new[] { -50, 50 })
                    foreach (int y in new[] { -50, 50 })
                        vem.addVertex(src, new Vector3(x, y, 0), new Color(255, 255, 255, 128), Vector2.Zero);
                vem.end();
            });
            Assert.InRange(p[300 * 800 + 400].R, 126, 128); // 255 - 255 * 128/255
        }
    }
}
