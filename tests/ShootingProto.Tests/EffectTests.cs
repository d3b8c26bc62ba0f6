using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using drarira.graphics;
using drarira.manager;
using drarira.posteffect;
using Xunit;

namespace ShootingProto.Tests
{
    // The GLSL effects (Content/effect_src) rendered through the game's post-effect classes, on
    // the harness's device, into an 800x600 target that is read back.
    [Collection("game")]
    public class EffectTests
    {
        readonly GameHarness h;
        public EffectTests(GameHarness h) { this.h = h; }

        static GraphicsDevice gd;
        static RenderTarget2D rt;

        void Run(Action a) => h.Run(() => { gd = h.game.GraphicsDevice; rt ??= new RenderTarget2D(gd, 800, 600); a(); });

        static void Fill(Color c) { gd.SetRenderTarget(rt); gd.Clear(c); }

        // A black target with a white 4x4 square at (x, y).
        static void Scene(int x, int y)
        {
            Fill(Color.Black);
            gd.SetRenderTarget(null);
            rt.SetData(0, new Rectangle(x, y, 4, 4), Enumerable.Repeat(Color.White, 16).ToArray(), 0, 16);
        }

        static Color At(int x, int y)
        {
            gd.SetRenderTarget(null);
            Color[] c = new Color[1];
            rt.GetData(0, new Rectangle(x, y, 1, 1), c, 0, 1);
            return c[0];
        }

        [Fact]
        public void BloomGlowsAroundABrightSpot() => Run(() =>
        {
            BloomPostEffect.init(gd, GameManager.masterContent, 800, 600, true);
            Fill(Color.Black);
            BloomPostEffect.setRenderTarget(BloomSettings.settings["Subtle"], rt);
            gd.Clear(Color.Black); // the scene: opaque black with a white square
            Texture2D spot = new Texture2D(gd, 8, 8);
            spot.SetData(Enumerable.Repeat(Color.White, 64).ToArray());
            Sprite2D.begin(Sprite2D.NONE);
            Sprite2D.drawImage(spot, 400, 300);
            Sprite2D.end();
            BloomPostEffect.draw();
            BloomPostEffect.init(gd, GameManager.masterContent, 800, 600, false); // the harness's use_bloom=0
            Assert.Equal(Color.White, At(400, 300));
            Assert.InRange(At(412, 300).R, 5, 60); // the glow fades out within about 24 pixels
            Assert.Equal(Color.Black, At(450, 300));
        });

        [Fact]
        public void ShockBlurSmearsAlongTheRadius() => Run(() =>
        {
            Scene(600, 300);
            ShockBlurEffect.paint(rt, 12, 400, 300);
            Assert.True(At(615, 301).R > 0);  // outward on the radius through the square
            Assert.Equal(0, At(601, 315).R); // across it
        });

        [Fact]
        public void RefractionShiftsTheScreenByTheWaveMap() => Run(() =>
        {
            Texture2D wave = new Texture2D(gd, 1, 1);
            wave.SetData(new[] { new Color(255, 128, 0) }); // +0.5 in x: the screen moves by 0.1
            FieldInfo game = typeof(WaveEffect).GetField("waveTexture", BindingFlags.NonPublic | BindingFlags.Static);
            object map = game.GetValue(null); // the game's wave map, put back after
            game.SetValue(null, wave);
            Color[] ramp = new Color[800 * 600];
            for (int i = 0; i < ramp.Length; i++) ramp[i] = new Color(i % 800 * 255 / 799, 0, 0);
            rt.SetData(ramp);
            WaveEffect.paint(rt, 1, 2);
            game.SetValue(null, map);
            Assert.InRange(At(400, 300).R, 148, 158); // 0.5 + 0.1 of the ramp; 127 unrefracted
        });

        [Fact]
        public void PointSpritesAreQuadsOfTheirSizeTintedByTheirColour() => Run(() =>
        {
            Texture2D white = new Texture2D(gd, 1, 1);
            white.SetData(new[] { Color.White });
            Fill(Color.Black);
            Sprite2D.beginPointSprite();
            Sprite2D.drawPointSprite(white, 100, 100, 0, 8, 255, 128, 0);
            Sprite2D.endPointSprite();
            Assert.Equal(new Color(255, 128, 0), At(103, 96));
            Assert.Equal(Color.Black, At(105, 100));
        });
    }
}
