using System.Linq;
using Microsoft.Xna.Framework;
using drarira.canvas;
using drarira.effect;
using drarira.game_object;
using drarira.image;
using drarira.manager;
using drarira.shooting_info;
using Xunit;

namespace ShootingProto.Tests
{
    [Collection("game")]
    public class ContentTests
    {
        readonly GameHarness h;
        public ContentTests(GameHarness h) { this.h = h; }

        // The master content loads at start; each stage loads its script, talks and textures
        // through canvasContent.
        [Fact]
        public void MasterAndEveryStageContentLoad()
        {
            h.Title();
            Assert.NotNull(GameImageSourceMap.master.get("combo_gage"));
            string[] boss = { "shieldia", "soldia", "chanter", "sandy", "zero" };
            for (int s = 1; s <= 5; s++)
            {
                h.Run(() =>
                {
                    ShootingInfo.initStageData(ShootingInfo.TYPE_A, ShootingInfo.MODE_NORMAL, 0, 0);
                    ShootingInfo.stage = s - 1;
                    GameManager.next(new ShootingGameCanvas(), "");
                });
                h.WaitCanvas<ShootingGameCanvas>();
                Assert.Equal(s, ShootingInfo.stage);
                Assert.Contains(GameObjectManager.script.list, i => i.div == "boss" && i.id == boss[s - 1] && GameImageSourceMap.sub.get(i.imageId) != null);
                Assert.Contains(GameObjectManager.script.list, i => i.div == "sound" && i.id == "stage" + s);
                Assert.Equal("end", ShootingInfo.bossTalkScripts2.Last());
            }
            // One set of each effect data type fires, steps and draws through its effect class.
            h.Run(() =>
            {
                foreach (var (set, type) in new[] { ("zako_death", typeof(ParticleEffect)), ("now_loading", typeof(RingEffect)), ("boss_death", typeof(RayEffect)), ("boss_field", typeof(BallEffect)), ("rakurai", typeof(ThunderEffect)) })
                    Assert.IsType(type, EffectManager.effect(set, 240, 300, 0, Vector3.Zero).Single());
            });
            h.Step(100);
            h.Run(() => GameManager.next(new TitleGameCanvas(), ""));
            h.WaitCanvas<TitleGameCanvas>();
        }
    }
}
