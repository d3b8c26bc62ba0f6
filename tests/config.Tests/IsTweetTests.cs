/*
 * Drives the isTweet settings form of the config tool through opening from config.txt or from
 * defaults, saving, resetting, quitting and authorising against a local MicroblogStub server. Each
 * test gets its own temporary working folder. Dispose restores the old folder and both environment
 * variables, then deletes the temporary folder. Open writes config.txt in Shift_JIS before it
 * creates and shows the form, C finds a control by name, and Click presses a button while a timer
 * closes any other open form. Saved files are checked with Flag and Value, which match lines
 * loosely, as the game's reader does.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace config.Tests
{
    // The form reads and writes config.txt in the working folder, so each test runs in a folder of its own.
    public class IsTweetTests : IDisposable
    {
        /// <summary>
        /// It has a comment line, then every setting the form shows, one per CRLF line; the screen
        /// name is non-ASCII, so the Shift_JIS round trip matters.
        /// </summary>
        const string Config = "# pad\r\nuse_bloom=0\r\nuse_background=1\r\nuse_directinput=1\r\ncontroller_allowance=250\r\nmanual_select_controller=1\r\ncontroller_index=3\r\n"
            + "use_tweet=1\r\ntwetter_access_token=stub-token\r\ntwetter_access_token_secret=stub-secret\r\ntwetter_screen_name=テスト太郎\r\n";
        /// <summary>
        /// config.txt is written and read back in this encoding on both sides.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// The random file name gives each test class instance a new folder under temp; home is the
        /// folder to go back to.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), home = Environment.CurrentDirectory;
        /// <summary>
        /// These are the values before the test; Stub overwrites both, and Dispose puts them back.
        /// </summary>
        readonly string apiBase = Environment.GetEnvironmentVariable("TWETTER_API_BASE"), browser = Environment.GetEnvironmentVariable("BROWSER");
        isTweet form;

        public IsTweetTests()
        {
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            // Every test calls Open, so form is set by the time this runs.
            form.Dispose();
            Environment.CurrentDirectory = home;
            Environment.SetEnvironmentVariable("TWETTER_API_BASE", apiBase);
            Environment.SetEnvironmentVariable("BROWSER", browser);
            Directory.Delete(dir, true);
        }

        void Open(string config = null)
        {
            // With no text, the file is left as it is: absent in a new folder, so the form opens
            // on its defaults, or as last saved when reopening.
            if (config != null) File.WriteAllText("config.txt", config, Sjis);
            form = new isTweet();
            form.Show();
        }

        /// <summary>
        /// Find searches nested controls too; a name with no match throws IndexOutOfRangeException.
        /// </summary>
        T C<T>(string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }

        // Clicks a button; message boxes it opens are closed.
        void Click(string name)
        {
            using (var t = new System.Windows.Forms.Timer { Interval = 100, Enabled = true })
            {
                // A modal message box runs its own message loop, so this timer still ticks and
                // closes it, and PerformClick can return.
                t.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) f.Close(); };
                C<Button>(name).PerformClick();
            }
        }

        // Game1's reader: a flag is on when its key's line holds the digit; a value is the text after the first "=".
        static bool Flag(string[] l, string key, string digit) { return l.Any(s => s.IndexOf(key) != -1 && s.IndexOf(digit) != -1); }
        /// <summary>
        /// This takes the last matching line. A plain key of "twetter_access_token" would also
        /// match the secret's line, so callers pass "twetter_access_token=" to get the token.
        /// </summary>
        static string Value(string[] l, string key) { var s = l.Last(x => x.IndexOf(key) != -1); return s.Substring(s.IndexOf("=") + 1); }
        static string[] Saved() { return File.ReadAllLines("config.txt", Sjis); }

        [Fact]
        public void OpensWithDefaultsWithoutConfig()
        {
            Open();
            // These defaults are the ones that button3 (reset) restores in
            // ResetKeepsMicroblogSettings.
            Assert.True(C<CheckBox>("useBloom").Checked && C<CheckBox>("useBackground").Checked && !C<CheckBox>("useDirectInput").Checked);
            Assert.Equal(500, C<TrackBar>("controllerAllowance").Value);
            Assert.Equal("自動", C<ComboBox>("controllerIndex").Text);
            Assert.Equal("認証なし", C<Label>("twetterAuthInfo").Text);
            Assert.False(C<Button>("twetterTestPostButton").Enabled);
        }

        [Fact]
        public void OpensConfig()
        {
            Open(Config);
            Assert.True(!C<CheckBox>("useBloom").Checked && C<CheckBox>("useDirectInput").Checked && C<CheckBox>("useTweet").Checked);
            Assert.Equal("250", C<Label>("controllerAllowanceVal").Text);
            // Combo index 0 is 自動 and index n is Joypad n, stored as n - 1: a saved 3 shows as
            // Joypad 4.
            Assert.Equal("Joypad 4", C<ComboBox>("controllerIndex").Text);
            Assert.Equal("認証あり", C<Label>("twetterAuthInfo").Text);
            Assert.Equal("テスト太郎", C<Label>("screenNameText").Text);
        }

        [Fact]
        public void SaveWritesWhatTheGameReads()
        {
            Open(Config);
            C<CheckBox>("useBloom").Checked = true;
            C<CheckBox>("useBackground").Checked = false;
            C<ComboBox>("controllerIndex").SelectedIndex = 7;
            C<TrackBar>("controllerAllowance").Value = 700;
            Click("button1");
            var l = Saved();
            // Saving keeps the leading comment line, and keeps it first.
            Assert.Equal("# pad", l[0]);
            // Bloom was turned on, so no use_bloom line may hold a 0; Flag only checks that the
            // digit appears somewhere on the line.
            Assert.False(Flag(l, "use_bloom", "0"));
            Assert.True(Flag(l, "use_background", "0") && Flag(l, "use_directinput", "1") && Flag(l, "manual_select_controller", "1"));
            Assert.Equal(700, int.Parse(Value(l, "controller_allowance").Trim()));
            // Combo index 7 is Joypad 7, which is saved as 6.
            Assert.Equal(6, int.Parse(Value(l, "controller_index").Trim()));
            // The secret is written back exactly as it was read from Config.
            Assert.Equal("stub-secret", Value(l, "twetter_access_token_secret"));
            // Saving also closes the form.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ResetKeepsMicroblogSettings()
        {
            Open(Config);
            Click("button3");
            // Reset puts the display and pad settings back to their defaults but keeps use_tweet
            // and the authorisation as loaded.
            Assert.True(C<CheckBox>("useBloom").Checked && !C<CheckBox>("useDirectInput").Checked && C<CheckBox>("useTweet").Checked);
            Assert.Equal("500", C<Label>("controllerAllowanceVal").Text);
            Assert.Equal(0, C<ComboBox>("controllerIndex").SelectedIndex);
            Assert.Equal("認証あり", C<Label>("twetterAuthInfo").Text);
        }

        [Fact]
        public void QuitWithoutSavingLeavesFile()
        {
            Open(Config);
            var before = File.ReadAllBytes("config.txt");
            C<CheckBox>("useBloom").Checked = true;
            Click("button2");
            // button2 closes the form without writing, so the file's bytes are unchanged.
            Assert.Equal(before, File.ReadAllBytes("config.txt"));
            Assert.True(form.IsDisposed);
        }

        // Starts the stand-in server and points Auth and xdg-open's $BROWSER (which saves the page's URL) at it.
        MicroblogStub.Server Stub()
        {
            // Port 0 lets the system pick a free port; the listener stops right away so the server
            // can bind that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Environment.SetEnvironmentVariable("TWETTER_API_BASE", "http://127.0.0.1:" + port);
            // The script writes its first argument, the URL the form opens, to url.txt in the test
            // folder.
            File.WriteAllText("browser.sh", "echo \"$1\" > " + dir + "/url.txt");
            Environment.SetEnvironmentVariable("BROWSER", "sh " + dir + "/browser.sh");
            return new MicroblogStub.Server(port, "statuses.txt", "stub_user");
        }

        // Presses "Passcodeを取得" and reads the passcode from the page the browser was sent to.
        string Passcode()
        {
            Click("twtterGetPasscodeButton");
            // This polls up to 100 times at 100 ms, about 10 seconds, for url.txt, then waits 100
            // ms more so that the write has finished.
            for (var i = 0; i < 100 && !File.Exists("url.txt"); i++) Thread.Sleep(100);
            Thread.Sleep(100);
            var url = File.ReadAllText("url.txt").Trim();
            File.Delete("url.txt");
            // The page's second space-separated word is the passcode.
            return new WebClient().DownloadString(url).Split(' ')[1].Trim();
        }

        // Config's made-up token can't post; each authorisation saves a new token that can.
        [Fact]
        public void AuthorisesSavesTokenAndTestPosts()
        {
            using (Stub())
            {
                Open(Config);
                Click("twetterTestPostButton");
                Assert.False(File.Exists("statuses.txt"));
                var tokens = new string[2];
                // Each of the two rounds authorises, saves, reopens the form from the saved file
                // and test-posts, so two posts are expected and the two saved tokens must differ.
                for (var i = 0; i < 2; i++)
                {
                    C<TextBox>("twtterPasscode").Text = Passcode();
                    Click("twtterAuthButton");
                    Assert.Equal("認証あり", C<Label>("twetterAuthInfo").Text);
                    Assert.Equal("stub_user", C<Label>("screenNameText").Text);
                    Click("button1");
                    // The trailing "=" keeps the secret's line from matching.
                    tokens[i] = Value(Saved(), "twetter_access_token=");
                    // With no text, Open keeps the config.txt just saved, so the new form reads
                    // the new token.
                    Open();
                    Click("twetterTestPostButton");
                }
                Assert.True(Flag(Saved(), "use_tweet", "1"));
                Assert.NotEqual(tokens[0], tokens[1]);
                Assert.Equal(2, File.ReadAllLines("statuses.txt").Count(s => s == "コンフィグツールからのテスト投稿です #STG_kimihika2"));
            }
        }

        // A config.txt from before the microblog settings gets them, use_tweet too, on the first save after authorising.
        [Fact]
        public void SaveAddsMicroblogLinesAnOlderConfigLacks()
        {
            using (Stub())
            {
                // This file has one setting and none of the microblog keys.
                Open("use_bloom=0\r\n");
                C<TextBox>("twtterPasscode").Text = Passcode();
                Click("twtterAuthButton");
                Click("button1");
                Assert.True(Flag(Saved(), "use_tweet", "1"));
                Assert.Equal("stub_user", Value(Saved(), "twetter_screen_name"));
                Open();
                Click("twetterTestPostButton");
                Assert.True(File.Exists("statuses.txt"));
            }
        }

        [Fact]
        public void WrongPasscodeIsRefused()
        {
            using (Stub())
            {
                Open();
                // An extra digit spoils the passcode, so the form stays unauthorised and tweeting
                // stays off.
                C<TextBox>("twtterPasscode").Text = Passcode() + "1";
                Click("twtterAuthButton");
                Assert.Equal("認証なし", C<Label>("twetterAuthInfo").Text);
                Assert.False(C<CheckBox>("useTweet").Checked);
            }
        }
    }
}
