/*
 * Checks two stage-play rules: which enemy deaths count toward the kill rate, and that moving on
 * from a stage drops that stage's images. The constructor starts a new normal type-A run and opens
 * stage 1 through Next, which asks GameManager for the scene and waits until no change is in
 * progress. Dispose goes back to the title. Script builds an enemy the way the stage script does,
 * by calling GameObjectManager's private runScript through reflection. Create30 calls
 * EnemyGameObject.create directly with the same settings.
 */
using System;
using System.Reflection;
using drarira.canvas;
using drarira.game_object;
using drarira.image;
using drarira.manager;
using drarira.script;
using drarira.shooting_info;
using Xunit;

namespace ShootingProto.Tests
{
    // Each test plays from stage 1 of a new run and goes back to the title after.
    [Collection("game")]
    public class GameGapsTests : IDisposable
    {
        readonly GameHarness h;

        public GameGapsTests(GameHarness h)
        {
            this.h = h;
            h.Title();
            // Each ShootingGameCanvas opened after this advances the stage by one: 1 here, then 2
            // in the image test.
            h.Run(() => ShootingInfo.initStageData(ShootingInfo.TYPE_A, ShootingInfo.MODE_NORMAL, 0, 0));
            Next<ShootingGameCanvas>(new ShootingGameCanvas());
        }

        public void Dispose() => Next<TitleGameCanvas>(new TitleGameCanvas());

        void Next<T>(GameCanvas c) where T : GameCanvas
        {
            h.Run(() => GameManager.next(c, ""));
            h.WaitCanvas<T>();
        }

        // A straight enemy heading down at speed 1, in the 30-argument form the train uses.
        static GameObjectInfo Create30() => EnemyGameObject.create("straight", "zakoFire", 100, 100, 90, 0, 0, 0, 0, 1, -1, 0, 0, 0, 0,
            100, "", "", 255, 255, 255, 0, 0, 1, 0, 0, 10, "", 100, 1);

        // The same enemy placed by the stage script.
        static GameObjectInfo Script()
        {
            ScriptInfo si = new ScriptInfo { div = "enemy", id = "straight", imageId = "zakoFire", x = 100, y = 100, d = 90, speed = 1, stopTime = -1, bulletTime = 100, danmakuDiv = "", bulletDiv = "", hp = 10, itemDiv = "" };
            typeof(GameObjectManager).GetMethod("runScript", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { si });
            // runScript appends its enemy to enemyList, so the last entry is the one just made.
            return GameObjectManager.enemyList[GameObjectManager.enemyList.Count - 1];
        }

        [Fact]
        public void OnlyScriptEnemiesCountTowardTheKillRate()
        {
            h.Run(() =>
            {
                int before = ShootingInfo.enemyBusterCount;
                foreach (GameObjectInfo info in new[] { Script(), Create30() })
                {
                    info.hp = 0;
                    info.handler.death(info);
                }
                // Of the two deaths only the script enemy adds 1; the enemy made through create
                // adds nothing.
                Assert.Equal(before + 1, ShootingInfo.enemyBusterCount);
            });
        }

        [Fact]
        public void DestroyLeavesNoImagesForTheNextStage()
        {
            Assert.NotNull(GameImageSourceMap.sub.get("stage1Title"));
            Next<ShootingGameCanvas>(new ShootingGameCanvas());
            Assert.Equal(2, ShootingInfo.stage);
            // After the stage-2 change, stage 1's title image is gone from the sub map.
            Assert.Null(GameImageSourceMap.sub.get("stage1Title"));
        }
    }
}
