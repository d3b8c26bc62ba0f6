/*
 * Plays the real game through GameHarness from a beaten stage-5 boss into the ending, then checks
 * what leaving it does. StartEnding sets the score and counters on the game thread and waits for
 * EndingGameCanvas. Each test then taps pad buttons, with a few frames between taps so that the
 * next screen can open. The posting test points the client at a MicroblogStub server on port 18741
 * and looks for the statuses file it writes. Its finally block resets the static GameManager
 * settings and goes back to the title, because every class in the "game" collection shares one
 * game.
 */
using System;
using System.IO;
using drarira.canvas;
using drarira.manager;
using drarira.shooting_info;
using Xunit;

namespace ShootingProto.Tests
{
    /// <summary>
    /// Puts this class on the single GameHarness of the "game" collection, so its tests share one
    /// game's static state with the other classes.
    /// </summary>
    [Collection("game")]
    public class EndingTests
    {
        readonly GameHarness h;
        public EndingTests(GameHarness h) { this.h = h; }

        /// <summary>Stage 5 of a normal run, its boss beaten: ShootingGameCanvas's clear countdown starts the ending.</summary>
        void StartEnding(long score)
        {
            h.Title();
            h.PlayStage(5);
            h.Run(() => { ShootingInfo.score = score; ShootingInfo.enemyCount = 1; ShootingInfo.clearCount = 2; }); // as the boss's death sets 650, past its bonuses
            h.WaitCanvas<EndingGameCanvas>();
        }

        [Fact]
        public void AFullClearRanksAsStage6AndReturnsToTheTitle()
        {
            // A 12-digit score is above int's range, so the asserts below check that the whole
            // long reaches the high-score table.
            StartEnding(123456789012L);
            // The clear moves the stage counter from 5 on to 6, which is the stage the ranking
            // records.
            Assert.Equal(6, ShootingInfo.stage);
            h.Tap(p => p.b1 = true);   // leave the ending screen: the replay slot list opens
            h.Step(40);
            h.Tap(p => p.b2 = true);   // no replay: the score ranks, so the name entry opens
            h.Step(40);
            h.Tap(p => p.b5 = true);   // register the name
            // The name entry stores the score in slot 0 and writes conf.dat, which the harness
            // deleted at start-up.
            Assert.Equal(123456789012L, ShootingInfo.saveInfo.hiScore[0]);
            Assert.Equal(6, ShootingInfo.saveInfo.hiStage[0]);
            Assert.True(File.Exists("conf.dat"));
            h.WaitCanvas<TitleGameCanvas>(1200);
        }

        [Fact]
        public async System.Threading.Tasks.Task TheClearResultIsPostedOnlyWhenTweetingIsOn()
        {
            string statuses = Path.GetFullPath("statuses.txt");
            File.Delete(statuses);
            using (new MicroblogStub.Server(18741, statuses, "stub_user"))
            {
                // The client takes its base address from this variable; the finally block clears
                // it again.
                Environment.SetEnvironmentVariable("TWETTER_API_BASE", "http://127.0.0.1:18741");
                var auth = new twetter.Auth("YOUR_CONSUMER_KEY", "YOUR_CONSUMER_SECRET");   // authorise as the settings tool does
                auth.GetRequestToken();
                // The authorise page's second space-separated word is the passcode that
                // GetAccessToken exchanges.
                auth.GetAccessToken((await new System.Net.Http.HttpClient().GetStringAsync(auth.GetAuthorizeUrl())).Split(' ')[1].Trim());
                GameManager.twetterAccessToken = auth.AccessToken;
                GameManager.twetterAccessTokenSecret = auth.AccessTokenSecret;
                try
                {
                    GameManager.useTweet = false;
                    StartEnding(1000);
                    h.Tap(p => p.b1 = true);
                    // With tweeting off, leaving the ending posts nothing, so the file deleted
                    // above is still absent.
                    Assert.False(File.Exists(statuses));

                    GameManager.useTweet = true;
                    StartEnding(2000);
                    h.Tap(p => p.b1 = true);
                    // Only the second run is posted, so the file contains only the 2000 score.
                    Assert.Contains("SCORE : 2000", File.ReadAllText(statuses));
                }
                finally
                {
                    GameManager.useTweet = false;
                    GameManager.twetterAccessToken = GameManager.twetterAccessTokenSecret = "";
                    Environment.SetEnvironmentVariable("TWETTER_API_BASE", null);
                    h.Run(() => GameManager.next(new TitleGameCanvas(), ""));
                }
            }
        }
    }
}
