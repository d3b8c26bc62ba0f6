/*
 * Integration tests on the shared running game: one plays stages 1 to 5 and checks what each stage
 * script asks for against fixed name lists, then fires one set of each effect type; the other
 * checks that scripts and saved effect sets parse the same under a culture with comma decimals.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Xna.Framework;
using drarira.canvas;
using drarira.effect;
using drarira.game_object;
using drarira.image;
using drarira.manager;
using drarira.script;
using drarira.shooting_info;
using Xunit;

namespace ShootingProto.Tests
{
    /// <summary>
    /// xUnit runs the test classes of one collection one at a time, with the same GameHarness given
    /// to each, since the game's maps and ShootingInfo are static.
    /// </summary>
    [Collection("game")]
    public class ContentTests
    {
        readonly GameHarness h;
        public ContentTests(GameHarness h) { this.h = h; }

        // The master content loads at start; each stage loads its script, talks and textures
        // through canvasContent. Every line kind, mover, enemy image, pattern and the bomb item
        // is asked for by the stage it belongs to (its images are loaded only there); the rest
        // by some stage.
        [Fact]
        public void MasterAndEveryStageContentLoad()
        {
            h.Title();
            Assert.NotNull(GameImageSourceMap.master.get("combo_gage"));
            string[] boss = { "shieldia", "soldia", "chanter", "sandy", "zero" };
            // wanted[0] holds names that any stage may ask for; wanted[s] holds those that stage s
            // itself must ask for, whose images load only in that stage.
            string[][] wanted = {
                new[] { "stop", "object", "burstMiddle", "burst", "boss_mode", "curve", "straight_turn", "rotate", "wall", "search", "straight_player",
                        "zakoSoldier", "zakoGolem", "tama_zako", "tank_zako", "zakoOsa", "Nway", "reverseBullet", "straightAnd3Way", "uzumaki", "bomb" },
                new[] { "stage1Title", "cameraStage1MiddleBoss", "cameraStage1Boss", "golem_robo", "stage1ZakoGolem", "stage1ZakoOsa", "stage1WayAndBaramaki", "stage1ZurasiAndWay", "stage1MiddleBoss" },
                new[] { "stage2Title", "cameraStage2MiddleBoss", "cameraStage2Boss", "dekamaru", "stage2NwayAndNway", "stage2MiddleBoss", "stage2LazerAndNway", "stage2Phantom", "stage2Train" },
                new[] { "stage3Title", "cameraStage3MiddleBoss", "cameraStage3Boss", "golem_robo_powered", "zakoGolemBlack", "stage3ZakoGolem", "stage3ZakoGolemBlack", "stage3ZakoOsa", "stage3TamaZako", "stage3MiddleBoss" },
                new[] { "stage4Title", "bossSandy", "sandyZako" },
                new[] { "stage5Title", "cameraStage5MiddleBoss", "cameraStage5Boss", "hartoman", "dekamaru", "zakoOsaBlack", "yami_cross", "stage5YamiZako", "stage5YamiZakoPow", "stage5SoldZako",
                        "stage5TamaZako", "stage5TankZako", "stage5ZakoOsa", "stage5YamiOsa", "stage5Dekamaru", "stage5KaitenBaramaki", "stage5Zurasi3way", "stage5MiddleBoss" },
            };
            // Collects every stage's names, so the shared names can be checked once after the
            // loop.
            var all = new HashSet<string>();
            for (int s = 1; s <= 5; s++)
            {
                h.PlayStage(s);
                Assert.Equal(s, ShootingInfo.stage);
                // boss[s - 1] is stage s's boss; its image must already be in the sub map, which
                // holds the per-stage images.
                Assert.Contains(GameObjectManager.script.list, i => i.div == "boss" && i.id == boss[s - 1] && GameImageSourceMap.sub.get(i.imageId) != null);
                Assert.Contains(GameObjectManager.script.list, i => i.div == "sound" && i.id == "stage" + s);
                Assert.Equal("end", ShootingInfo.bossTalkScripts2.Last());
                var asked = new HashSet<string>();
                // Every field value goes in, including ones outside the lists; only that wanted[s]
                // is contained in asked is checked, so extra values don't fail.
                foreach (ScriptInfo i in GameObjectManager.script.list)
                    asked.UnionWith(new[] { i.div, i.id, i.imageId, i.danmakuDiv, i.itemDiv, i.soundMode });
                Assert.Subset(asked, new HashSet<string>(wanted[s]));
                all.UnionWith(asked);
            }
            Assert.Subset(all, new HashSet<string>(wanted[0]));
            // One set of each effect data type fires, steps and draws through its effect class.
            h.Run(() =>
            {
                // Single throws unless the set makes exactly one effect, and IsType then checks
                // that effect's class.
                foreach (var (set, type) in new[] { ("zako_death", typeof(ParticleEffect)), ("now_loading", typeof(RingEffect)), ("boss_death", typeof(RayEffect)), ("boss_field", typeof(BallEffect)), ("rakurai", typeof(ThunderEffect)) })
                    Assert.IsType(type, EffectManager.effect(set, 240, 300, 0, Vector3.Zero).Single());
            });
            h.Step(100);
            // Back to the title so the next test in the collection starts from it.
            h.Run(() => GameManager.next(new TitleGameCanvas(), ""));
            h.WaitCanvas<TitleGameCanvas>();
        }

        // Stage scripts and effect sets are written with "." decimals; a machine whose culture
        // writes "," reads them alike.
        [Fact]
        public void ScriptAndEffectSetReadAlikeUnderACommaCulture()
        {
            string[] lines = null;
            h.Run(() => lines = h.game.Content.Load<string[]>("stage1"));
            // The first nonzero speed, parsed under the machine's own culture, is the baseline.
            float speed = new GameScript(lines).list.First(i => i.speed != 0).speed;
            EffectSet set = EffectSet.load("Content/effect/boss_death.xml");
            ((RayEffectData)set.effectSetDataList[0].data).speed.startVal = 1.5f;
            EffectSet.save(set, "comma_culture.xml");
            // Restored in finally so a failed assert doesn't leave later tests running in de-DE.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(speed, new GameScript(lines).list.First(i => i.speed != 0).speed);
                Assert.Equal(1.5f, ((RayEffectData)EffectSet.load("comma_culture.xml").effectSetDataList[0].data).speed.startVal);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
