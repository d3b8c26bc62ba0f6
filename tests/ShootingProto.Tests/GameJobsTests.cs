/*
 * Drives the shared game through whole scenarios from the title: taps pad buttons a frame at a
 * time, steps frames, and reads private canvas fields by reflection to check menu modes, run
 * state, saved files and replays. Every test uses one running Game1 and the static state of
 * ShootingInfo and GameManager, which earlier tests leave behind, so most start from a fresh title
 * via Title(). Tests that change global flags put them back in finally blocks, and tests that
 * check a file deletes it first.
 */
using System;
using System.IO;
using drarira.canvas;
using drarira.game_object;
using drarira.manager;
using drarira.shooting_info;
using Xunit;

namespace ShootingProto.Tests
{
    /// <summary>
    /// The collection gives each test the single GameHarness, and with parallelization off for the
    /// assembly the tests run one after another on the same game.
    /// </summary>
    [Collection("game")]
    public class GameJobsTests
    {
        readonly GameHarness h;
        public GameJobsTests(GameHarness h) { this.h = h; }

        /// <summary>
        /// Maps one character to one button; a character not listed presses nothing but still
        /// spends the tap's two frames (one pressed, one released).
        /// </summary>
        void Tap(char k) => h.Tap(p => { if (k == 'u') p.u = true; if (k == 'd') p.d = true; if (k == 'l') p.l = true; if (k == 'r') p.r = true; if (k == '1') p.b1 = true; if (k == '2') p.b2 = true; if (k == '5') p.b5 = true; });
        /// <summary>
        /// Each character costs two frames, then wait frames follow, so Keys("d1", 13) advances
        /// 2+2+13 = 17 frames.
        /// </summary>
        void Keys(string ks, int wait = 0) { foreach (char k in ks) Tap(k); h.Step(wait); }
        /// <summary>
        /// Reads the canvas's private mode field; the tests compare it with the menu states named
        /// in their comments.
        /// </summary>
        static int Mode(object c) => (int)GameHarness.F(c, "mode");

        // From the title: Start (or the row given), then the player type row.
        ShootingGameCanvas Play(string title = "1", string type = "1")
        {
            // Title() has already tapped btn1 past the intro, so the keys below act on the menu;
            // 13 frames let the menu change settle before the type row.
            h.Title();
            Keys(title, 13);
            Keys(type);
            return h.WaitCanvas<ShootingGameCanvas>();
        }

        // Lives at 0 and the player hit: the run counts down to its game-over menu.
        void Die(ShootingGameCanvas c)
        {
            // All three values change in one call on the game thread, so the next frame sees the
            // player dead with no lives left.
            h.Run(() => { ShootingInfo.player = 0; GameObjectManager.player.iVal[5] = 0; GameObjectManager.player.hp = 0; });
            // Polls at most 400 frames until gameOverCount is 1 and pauseAlpha2 has reached 255,
            // the byte maximum.
            h.Until(() => (int)GameHarness.F(c, "gameOverCount") == 1 && (byte)GameHarness.F(c, "pauseAlpha2") == 255, 400);
        }

        [Fact]
        public void StartLoadsAndShowsTheTitle()
        {
            // The harness wrote use_bloom=0 into config.txt and deleted conf.dat before Game1
            // started, so these are the start-up values.
            Assert.False(GameManager.useBloomFlag);
            Assert.True(ShootingInfo.saveInfo.windowMode);
            TitleGameCanvas t = h.Title();
            Assert.Equal(311, GameHarness.F(t, "animationCnt")); // btn1 skipped the intro
        }

        [Fact]
        public void TitleMenuGoesBackFromTheTypeAndStartsTypeB()
        {
            TitleGameCanvas t = h.Title();
            // btn1 on the first row, then 13 frames for the change.
            Keys("1", 13);
            Assert.Equal(1, Mode(t)); // START
            Keys("2", 13);
            Assert.Equal(0, Mode(t)); // back to the menu
            Keys("1", 13);
            // 'd' moves the type cursor from TYPE A down one row and btn1 confirms it.
            Keys("d1");
            h.WaitCanvas<ShootingGameCanvas>();
            Assert.Equal(ShootingInfo.TYPE_B, ShootingInfo.playerType);
            Assert.Equal(ShootingInfo.MODE_NORMAL, ShootingInfo.gameMode);
        }

        [Fact]
        public void PlayerTypeScreenShowsItsRedBarOverTheDarkenedTitle()
        {
            TitleGameCanvas t = h.Title();
            Keys("1");
            // Polls at most 30 frames for the type screen's changeEffect counter to reach 180.
            h.Until(() => (int)GameHarness.F(t, "changeEffect") >= 180, 30);
            // Sized for the 800x600 back buffer, indexed y*800+x.
            Microsoft.Xna.Framework.Color[] p = new Microsoft.Xna.Framework.Color[800 * 600];
            // Painting and reading the back buffer go through Run, on the thread that owns the
            // graphics device.
            h.Run(() => { GameManager.paint(); h.game.GraphicsDevice.GetBackBufferData(p); });
            // Pixel (700,50) must have red above green by more than 50, and pixel (700,300) must
            // differ from it.
            Assert.True(p[50 * 800 + 700].R > p[50 * 800 + 700].G + 50); // the bar on TYPE A's row
            Assert.NotEqual(p[50 * 800 + 700], p[300 * 800 + 700]);
        }

        [Fact]
        public void NormalRunPlaysStageOneToItsClearAndStartsStageTwo()
        {
            Play();
            Assert.Equal(1, ShootingInfo.stage);
            h.pad.b1 = true;
            // btn1 stays held across all these frames; polling stops at 1500.
            h.Until(() => GameObjectManager.enemyList.Count > 0, 1500); // the script sends enemies
            h.Step(100);
            h.pad.release();
            Assert.True(ShootingInfo.score > 0);
            // Deleted so that the File.Exists below proves the stage clear wrote it.
            File.Delete("conf.dat");
            // Setting clearCount skips the fight itself.
            h.Run(() => ShootingInfo.clearCount = 270); // as the boss's death sets 650
            h.Until(() => ShootingInfo.stage == 2, 600);
            h.WaitCanvas<ShootingGameCanvas>();
            Assert.Equal(1, ShootingInfo.saveInfo.maxClearStage);
            Assert.True(File.Exists("conf.dat"));
        }

        [Fact]
        public void PauseResumesAndGoesToTheTitleAfterItsConfirmation()
        {
            ShootingGameCanvas c = Play();
            // 35 frames let the pause menu open before pauseFlag is read.
            Keys("5", 35);
            Assert.True((bool)GameHarness.F(c, "pauseFlag"));
            Keys("5");
            h.Until(() => !(bool)GameHarness.F(c, "pauseFlag"), 60); // resumed
            Keys("5", 35);
            Keys("d1", 30);
            Keys("1", 30); // the confirmation defaults to No
            Assert.Same(c, GameManager.canvas);
            Keys("1", 30);
            // After the second btn1, 'u' and btn1 pick the other answer, and the canvas changes to
            // the title.
            Keys("u1");
            h.WaitCanvas<TitleGameCanvas>();
        }

        [Fact]
        public void GameOverSavesAReplayContinuesAndEntersTheHiScore()
        {
            ShootingGameCanvas c = Play();
            h.Step(120);
            Die(c);
            Keys("d1", 20); // Save Replay
            Keys("d1", 20); // slot 1
            Keys("1r15", 20); // name "AB", saved with btn5
            Assert.True(File.Exists("replay/replay_01"));
            Assert.StartsWith("AB", ShootingInfo.replayIndexData[1].name);
            Keys("u1"); // Continue
            // One continue makes the count 2 and sets the lives back to 2.
            Assert.Equal(2, ShootingInfo.nowContinueCount);
            Assert.Equal(2, ShootingInfo.player);
            h.Step(150); // the player comes back
            // A ten-digit score tops the table, so the entry lands at index 0.
            h.Run(() => ShootingInfo.score = 9999999999L);
            Die(c);
            // Deleted so the later File.Exists proves the hi-score entry saved conf.dat.
            File.Delete("conf.dat");
            Keys("d1", 20); // the cursor skips the greyed Save Replay to Game Over
            Assert.Equal(3, GameHarness.F(c, "gameOverMode"));
            Keys("1d15"); // name "AN"
            // The stored name is padded with spaces to eight characters.
            Assert.Equal("AN      ", ShootingInfo.saveInfo.hiScoreName[0]);
            Assert.True(File.Exists("conf.dat"));
            Keys("1");
            h.WaitCanvas<TitleGameCanvas>();
        }

        [Fact]
        public void PracticeStartsAClearedStageWithTheChosenElement()
        {
            // Marks stage 1 as cleared with element power 5, so practice offers stages 1 and 2.
            h.Run(() => { ShootingInfo.saveInfo.maxClearStage = 1; ShootingInfo.saveInfo.maxClearElementPow[0] = 5; });
            h.Title();
            Keys("d1", 13);
            Keys("dd1"); // stage 3 is locked
            Assert.Equal(2, Mode(GameManager.canvas));
            // 'u' goes back to stage 2 and 'l' lowers the element power from 5 to 4.
            Keys("ul");
            Assert.Equal(4, ShootingInfo.practiceElementPow[0]);
            Keys("1", 13);
            Keys("1");
            h.WaitCanvas<ShootingGameCanvas>();
            Assert.Equal(ShootingInfo.MODE_PRACTICE, ShootingInfo.gameMode);
            // Practice on the second stage reads as stage 2, since stage counts from 1 once a run
            // starts.
            Assert.Equal(2, ShootingInfo.stage);
            Assert.Equal(4, ShootingInfo.elementPow);
        }

        [Fact]
        public void ReplayOfASavedRunPlaysFasterAndEndsAtTheTitleStagePicker()
        {
            Play();
            h.pad.b1 = h.pad.r = true;
            h.Step(150);
            h.pad.release();
            // Stores the recording made just above in slot 3 with a name and a reached stage.
            h.Run(() => { ShootingInfo.replayData.name = "R"; ShootingInfo.replayData.reachStage = 1; ShootingInfo.saveReplayData(3); });
            TitleGameCanvas t = h.Title();
            Keys("dd1", 13);
            // Three downs move the list cursor to slot 3.
            Keys("ddd1", 20);
            Assert.Equal(4, Mode(t)); // REPLAY_STAGE
            Keys("1");
            h.WaitCanvas<ShootingGameCanvas>();
            Assert.Equal(ShootingInfo.MODE_REPLAY, ShootingInfo.gameMode);
            Keys("r", 30);
            Assert.Equal(2, ShootingInfo.replayPlaySpeed);
            // 30 frames at double speed leave the replay index in this range.
            Assert.InRange(ShootingInfo.replayIndex, 60, 150);
            // A clearCount of 2 ends the stage within a few frames.
            h.Run(() => ShootingInfo.clearCount = 2);
            t = h.WaitCanvas<TitleGameCanvas>();
            Assert.Equal(4, Mode(t)); // at 2x the clear ends the replay once
        }

        /// <summary>
        /// A serializable subclass of ReplayData; a file that holds it must not load as a replay.
        /// </summary>
        [Serializable] public class OtherReplayData : ReplayData { }

        [Fact]
        public void ReplayFileHoldingAnUnlistedTypeIsRefusedLikeABrokenOne()
        {
            // Written into slot 5, which the five downs below reach.
            using (FileStream fs = File.Create("replay/replay_05"))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fs, new OtherReplayData());
            TitleGameCanvas t = h.Title();
            Keys("dd1", 13);
            Keys("ddddd1", 20);
            // Removed before the asserts, so a failing assert does not leave it for later tests.
            File.Delete("replay/replay_05");
            Assert.NotEqual(4, Mode(t)); // not REPLAY_STAGE
            Assert.IsNotType<OtherReplayData>(ShootingInfo.replayData);
        }

        [Fact]
        public void AttractDemoPlaysTheShippedDemosAndAButtonEndsIt()
        {
            for (int i = 0; i < 4; i++)
            {
                TitleGameCanvas t = h.Title();
                // demoStage picks which demo plays, the new ReplayData shows that the demo loads
                // its own input log, and waitCnt 2300 makes the title start the attract demo soon
                // after.
                h.Run(() => { GameManager.demoStage = i; ShootingInfo.replayData = new ReplayData(); GameHarness.F(t, "waitCnt", 2300); });
                h.WaitCanvas<ShootingGameCanvas>();
                Assert.True(GameManager.demoMode);
                // Demo i plays stage i+1.
                Assert.Equal(i + 1, ShootingInfo.stage);
                Assert.True(ShootingInfo.replayData.inputLog[i].Count > 0);
                h.Step(30);
                Assert.True(ShootingInfo.replayIndex > 0);
                Keys("1");
                h.WaitCanvas<TitleGameCanvas>();
            }
        }

        [Fact]
        public void RankingManualAndConfigGoBackAndConfigSavesConfDat()
        {
            TitleGameCanvas t = h.Title();
            // Three downs and btn1 open Ranking, mode 5; btn1 there returns to mode 0.
            Keys("ddd1", 13);
            Assert.Equal(5, Mode(t));
            Keys("1", 13);
            Assert.Equal(0, Mode(t));
            Keys("d1", 35); // Manual
            // 'r' turns the manual to its next page, index 1.
            Keys("r", 25);
            Assert.Equal(1, GameHarness.F(t, "manualNowIndex"));
            Keys("1", 13);
            Keys("d1", 13); // Config
            // Saved so the test can show that 'd' and 'r' toggled boss talk.
            bool talk = ShootingInfo.saveInfo.bossTalk;
            Keys("dr");
            Assert.NotEqual(talk, ShootingInfo.saveInfo.bossTalk);
            // Deleted so the File.Exists below proves Exit wrote conf.dat.
            File.Delete("conf.dat");
            Keys("uu1", 13); // Exit saves
            Assert.True(File.Exists("conf.dat"));
            Assert.Equal(0, Mode(t));
            // Opens Config again and toggles boss talk back, so later tests see the start-up
            // value.
            Keys("u1", 13);
            Keys("dr");
            Keys("uu1", 13);
        }

        // A normal run started at the given stage, its script jumped to frame skip as the game's own skipFrame does.
        void PlayStageFrom(int stage, int skip)
        {
            h.Title();
            h.PlayStage(stage);
            h.Run(() => GameObjectManager.skipFrame = skip);
        }

        [Fact]
        public void Stage3MidBossKilledAfterItsLasersTakesThemWithIt()
        {
            PlayStageFrom(3, 1001); // stage3.xml spawns the mid-boss at 1001
            h.Until(() => ShootingInfo.middleBossFlag, 10);
            GameObjectInfo boss = ShootingInfo.middleBoss;
            h.Until(() => boss.count > 783, 900); // its lasers fire at 783
            // The uids of the boss's seventh and eighth children, which the count check expects to
            // be two bullets in enemyBList.
            int[] lasers = { boss.children[6].uid, boss.children[7].uid };
            Assert.Equal(2, GameObjectManager.enemyBList.FindAll(b => System.Array.IndexOf(lasers, b.uid) >= 0).Count);
            h.Run(() => boss.hp = 0);
            // Two frames let the boss's death routine run and remove its children's bullets.
            h.Step(2);
            Assert.False(ShootingInfo.middleBossFlag); // its final routine ran
            Assert.DoesNotContain(GameObjectManager.enemyBList, b => System.Array.IndexOf(lasers, b.uid) >= 0);
        }

        [Fact]
        public void ShieldiaLeftAloneFiresItsFinalLasersAtAFullShieldCharge()
        {
            // shieldCount is global, so the finally block puts back the value from before.
            int charge = ShootingInfo.shieldCount;
            PlayStageFrom(5, 2560); // stage5.xml starts the hartoman event at 2560
            h.Until(() => ShootingInfo.hartomanFlag && !ShootingInfo.hartomanDemoFlag, 700); // the fight starts
            h.Step(5); // both take their hitboxes
            GameObjectInfo soldia = (GameObjectInfo)ShootingInfo.middleBoss.oVal[0], shieldia = (GameObjectInfo)ShootingInfo.middleBoss.oVal[1];
            // Deleted so the assert shows that nothing was logged during the fight.
            File.Delete("game_err.log");
            try
            {
                h.Run(() => { soldia.hp = 90000; ShootingInfo.shieldCount = 2000; }); // Soldia falls first, the charge is full
                h.Until(() => shieldia.iVal[0] == HartomanShieldia.STATE_END && shieldia.count > 1 && shieldia.iVal[4] > 122, 400); // iVal[4] restarts at count 1
                Assert.False(File.Exists("game_err.log"));
                Assert.Contains(GameObjectManager.enemyBList, b => b.handler is LazerBullet);
            }
            finally { h.Run(() => ShootingInfo.shieldCount = charge); }
        }

        [Fact]
        public void CrashInPlayWritesTheErrorLogAndErrReplay()
        {
            Play();
            File.Delete("game_err.log");
            File.Delete("err_replay");
            var log = ShootingInfo.replayData.inputLog[0];
            // A null log makes this frame's recording throw inside Update, which writes
            // game_err.log and err_replay.
            h.Run(() => ShootingInfo.replayData.inputLog[0] = null); // recording this frame fails in Update
            h.Step(1);
            // The log is put back so later frames and tests can record again.
            h.Run(() => ShootingInfo.replayData.inputLog[0] = log);
            Assert.Contains("ShootingInfo.input()", File.ReadAllText("game_err.log"));
            Assert.True(File.Exists("err_replay"));
        }

        [Fact]
        public void BloomAndBackgroundRunInPlay()
        {
            Play();
            h.Run(() =>
            {
                GameManager.useBloomFlag = GameManager.useBackGround = true;
                // Builds the bloom resources at 800x600; the finally block rebuilds them with
                // false.
                drarira.posteffect.BloomPostEffect.init(GameManager.graphicsDevice, GameManager.masterContent, 800, 600, true);
            });
            try
            {
                h.Step(30);
                Assert.True((int)GameHarness.F(GameObjectManager.stageManager, "modelCounter") >= 30); // the stage 1 background spawns its models
            }
            finally
            {
                h.Run(() =>
                {
                    GameManager.useBloomFlag = GameManager.useBackGround = false;
                    drarira.posteffect.BloomPostEffect.init(GameManager.graphicsDevice, GameManager.masterContent, 800, 600, false);
                });
            }
            // The run is still on the shooting canvas after 30 frames with bloom and background
            // on.
            Assert.Same(typeof(ShootingGameCanvas), GameManager.canvas.GetType());
        }
    }
}
