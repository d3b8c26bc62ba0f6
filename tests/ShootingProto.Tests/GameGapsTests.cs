using System.Reflection;
using drarira.canvas;
using drarira.effect;
using drarira.game_object;
using drarira.image;
using drarira.script;
using drarira.shooting_info;
using Xunit;

// The game's managers are static and single-threaded: test classes must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShootingProto.Tests
{
    public class GameGapsTests
    {
        public GameGapsTests()
        {
            // What a stage's init would have made: the images and effects an enemy's death uses.
            foreach (string id in new[] { "zakoFire", "element_particle", "elementStone", "white_ball" })
                GameImageSourceMap.sub.add(id, new GameImageSource(null, 0, 0, 8, 8));
            foreach (string n in new[] { "zako_death", "element_crystal", "element_crystal_easy" })
                EffectManager.regist(new EffectSet { name = n });
            ShootingInfo.saveInfo = new ShootingSaveInfo();
        }

        // A straight enemy heading down at speed 1, in the 30-argument form the train uses.
        static GameObjectInfo Create30() => EnemyGameObject.create("straight", "zakoFire", 100, 100, 90, 0, 0, 0, 0, 1, -1, 0, 0, 0, 0,
            100, "", "", 255, 255, 255, 0, 0, 1, 0, 0, 10, "", 100, 1);

        static GameObjectInfo Script()
        {
            ScriptInfo si = new ScriptInfo { div = "enemy", id = "straight", imageId = "zakoFire", x = 100, y = 100, d = 90, speed = 1, stopTime = -1, bulletTime = 100, danmakuDiv = "", bulletDiv = "", hp = 10, itemDiv = "" };
            typeof(GameObjectManager).GetMethod("runScript", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { si });
            return GameObjectManager.enemyList[GameObjectManager.enemyList.Count - 1];
        }

        [Fact]
        public void EveryCreateFormGivesAWorkingHandler()
        {
            GameObjectInfo[] made = {
                Create30(),
                EnemyGameObject.create("straight", "zakoFire", 100, 100, 90, 0, 0, 0, 0, 1, -1, 0, 0, 0, 0,
                    100, "", "", 255, 255, 255, 0, 0, 1, 0, 0, 10, "", 100, 1, new float[] { 0 }),
                EnemyGameObject.create("straight", "zakoFire", 100, 100, 90, 0, 0, 0, 0, 1, -1, 0, 0, 0, 0,
                    100, "", "", 255, 255, 255, 0, 0, 1, 0, 0, 10, "", 100, 1, null, false, null, false),
                Script(),
            };
            foreach (GameObjectInfo info in made)
            {
                info.handler.action(info);
                Assert.Equal(101, info.pos.Y, 3);
            }
        }

        [Fact]
        public void OnlyScriptEnemiesCountTowardTheKillRate()
        {
            ShootingInfo.enemyBusterCount = 0;
            foreach (GameObjectInfo info in new[] { Script(), Create30() })
            {
                info.hp = 0;
                info.handler.death(info);
            }
            Assert.Equal(1, ShootingInfo.enemyBusterCount);
        }

        [Fact]
        public void DestroyLeavesNoImagesForTheNextStage()
        {
            new ShootingGameCanvas().destroy();
            Assert.Null(GameImageSourceMap.sub.get("zakoFire"));
        }
    }
}
