using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using drarira.effect;
using drarira.graphics;
using drarira.image;
using drarira.posteffect;
using Xunit;

namespace ShootingProto.Tests
{
    // XNA 3.1 render results kept on the 4.0 API, read back from an 800x600 target.
    public class XnaPortTests
    {
        static readonly Game game = new Game();
        static readonly GraphicsDevice gd;
        static readonly RenderTarget2D rt;
        static readonly Texture2D white;

        static XnaPortTests()
        {
            ((IGraphicsDeviceManager)new GraphicsDeviceManager(game)).CreateDevice();
            gd = game.GraphicsDevice;
            game.Content.RootDirectory = "Content";
            Sprite2D.init(gd, game.Content, 800, 600);
            rt = new RenderTarget2D(gd, 800, 600);
            white = new Texture2D(gd, 1, 1);
            white.SetData(new[] { Color.White });
        }

        static void Fill(Color c) { gd.SetRenderTarget(rt); gd.Clear(c); }

        static Color At(int x, int y)
        {
            gd.SetRenderTarget(null);
            Color[] c = new Color[1];
            rt.GetData(0, new Rectangle(x, y, 1, 1), c, 0, 1);
            return c[0];
        }

        [Fact]
        public void AlphaSpritesBlendNonPremultiplied()
        {
            Fill(Color.Black);
            Sprite2D.begin(Sprite2D.ALPHA);
            Sprite2D.drawImage(white, 10, 10, 0, 0, 1, 1, 255, 255, 255, 128, 0, 0, 0, 10, 10);
            Sprite2D.end();
            Assert.InRange(At(10, 10).R, 127, 129); // premultiplied AlphaBlend gives 255
        }

        [Fact]
        public void SubtractEffectsDarkenWhatIsDrawn()
        {
            VertexEffectManager vem = new VertexEffectManager();
            vem.init(gd, 800, 600, 3000, VertexEffectManager.DrawMode.SUBTRACT);
            GameImageSource src = new GameImageSource(white);
            foreach (int x in new[] { -50, 50 })
                foreach (int y in new[] { -50, 50 })
                    vem.addVertex(src, new Vector3(x, y, 0), new Color(255, 255, 255, 128), Vector2.Zero);
            Fill(Color.White);
            vem.end();
            Assert.InRange(At(400, 300).R, 126, 128); // 255 - 255 * 128/255
        }

        [Fact]
        public void PointSpritesAreQuadsOfTheirSize()
        {
            Fill(Color.Black);
            Sprite2D.beginPointSprite();
            Sprite2D.drawPointSprite(white, 100, 100, 0, 8, 255, 255, 255);
            Sprite2D.endPointSprite();
            Assert.Equal(Color.White, At(103, 96));
            Assert.Equal(Color.Black, At(105, 100));
        }

        [Fact]
        public void ShockBlurRedrawsItsOwnTargetFromACopy()
        {
            ShockBlurEffect.init(gd, game.Content, 800, 600);
            Fill(Color.Red);
            gd.SetRenderTarget(null);
            ShockBlurEffect.paint(rt, 5, 400, 300); // rebinding rt clears it
            Assert.Equal(Color.Red, At(100, 100));
        }
    }
}
