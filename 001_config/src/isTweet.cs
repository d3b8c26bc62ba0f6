/*
 * Edits the settings kept in config.txt, a Shift_JIS text file of key=value lines. On load, each
 * line is matched by substring into the checkboxes, the joypad combo box and the allowance slider;
 * on save, the file is rewritten from those controls. The Twetter group runs a two-step Auth flow:
 * the first button gets a request token and opens the authorize URL in a browser, and the second
 * trades the typed passcode for an access token, secret and screen name. These three strings live
 * in fields and reach disk only through the save button, which the optional test post reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using twetter;

namespace config
{
    public class isTweet : Form
    {
        /// <summary>
        /// Consumer credentials passed to every Auth built here: in the passcode step and again in
        /// the test post.
        /// </summary>
        public const string TWETTER_CONSUMER_KEY = "YOUR_CONSUMER_KEY";
        public const string TWETTER_CONSUMER_SECRET = "YOUR_CONSUMER_SECRET";

        /// <summary>
        /// Set by the passcode button and reused by the auth button, so the passcode exchange needs
        /// the earlier request-token step on this same instance. The test post replaces it.
        /// </summary>
        Auth auth;

        private IContainer components = null;
        private Button button1;
        private Button button2;
        private CheckBox useBloom;
        private CheckBox useBackground;
        private Button button3;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private CheckBox useDirectInput;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private CheckBox useHatSwitch;
        private ComboBox controllerIndex;
        private Label label8;
        private TrackBar controllerAllowance;
        private Label label9;
        private Label controllerAllowanceVal;
        private GroupBox groupBox3;
        private Button twetterTestPostButton;
        private TextBox twtterPasscode;
        private Button twtterAuthButton;
        private Button twtterGetPasscodeButton;
        private Label label10;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label16;
        private Label label15;
        private CheckBox useTweet;
        private Label label17;
        private GroupBox groupBox4;
        private Label label19;
        private Label screenNameText;
        private Label twetterAuthInfo;

        /// <summary>
        /// An empty token means not authenticated. Load and the auth button test its length to set
        /// the status label and the test-post button.
        /// </summary>
        private string twetterAccessToken = "";
        private string twetterAccessTokenSecret = "";
        private string twetterScreenName = "";

        public isTweet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The defaults are applied first, so a setting stays at its default when its key is
        /// missing, the file cannot be read, or a value does not parse.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Combo layout: entry 0 is automatic selection and entries 1..16 are joypads 1..16.
            // Config index n therefore sits at entry n+1.
            this.controllerIndex.Items.Add("自動");
            for (var index = 1; index < 17; index++)
            {
                this.controllerIndex.Items.Add("Joypad " + index);   
            }

            this.useBloom.Checked = true;
            this.useBackground.Checked = true;
            this.useDirectInput.Checked = false;
            this.useHatSwitch.Checked = false;
            this.useTweet.Checked = false;
            this.controllerAllowance.Value = 500;
            this.controllerAllowanceVal.Text = ""+500;
            this.controllerIndex.SelectedIndex = 0;

            // The passcode box and auth button stay disabled until the passcode button has created
            // this.auth and fetched a request token.
            this.twtterPasscode.Enabled = false;
            this.twtterAuthButton.Enabled = false;


            // Both values are kept until after the loop, so the selection is correct whichever
            // order manual_select_controller and controller_index appear in.
            var manualController = false;
            var controllerIndex = 0;

            try
            {
                // A read failure, such as a missing file, jumps to the outer catch and leaves
                // every default in place.
                var lines = File.ReadAllLines("config.txt", Encoding.GetEncoding("Shift_JIS"));

                foreach (var line in lines)
                {
                    // Flag keys are tested by substring, not parsed. Any "0" on a use_bloom line
                    // unchecks it, while other lines need a "1" to turn their option on.
                    if (line.IndexOf("use_bloom") != -1)
                    {
                        if (line.IndexOf("0") != -1)
                        {
                            this.useBloom.Checked = false;
                        }
                    }

                    if (line.IndexOf("use_background") != -1)
                    {
                        if (line.IndexOf("0") != -1)
                        {
                            this.useBackground.Checked = false;
                        }
                    }

                    if (line.IndexOf("use_directinput") != -1)
                    {
                        if (line.IndexOf("1") != -1)
                        {
                            this.useDirectInput.Checked = true;
                        }
                    }

                    if (line.IndexOf("use_hatswitch") != -1)
                    {
                        if (line.IndexOf("1") != -1)
                        {
                            this.useHatSwitch.Checked = true;
                        }
                    }

                    if (line.IndexOf("manual_select_controller") != -1)
                    {
                        if (line.IndexOf("1") != -1)
                        {
                            manualController = true;
                        }
                    }

                    if (line.IndexOf("controller_allowance") != -1)
                    {
                        try
                        {
                            var tmpIndex = line.IndexOf("=");
                            if (tmpIndex != -1)
                            {
                                // The value is everything after the first '=', trimmed before
                                // parsing. For example, "controller_allowance = 300" parses to
                                // 300.
                                var tmp = line.Substring(tmpIndex + 1, line.Length - (tmpIndex + 1));
                                var tmpAllowance = int.Parse(tmp.Trim());

                                // The range 0..1000 matches the slider's Maximum. Out-of-range or
                                // unparsable values are ignored and leave 500.
                                if (0 <= tmpAllowance && tmpAllowance <= 1000)
                                {
                                    this.controllerAllowance.Value = tmpAllowance;
                                    this.controllerAllowanceVal.Text = "" + tmpAllowance;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }


                    if (line.IndexOf("controller_index") != -1)
                    {
                        try
                        {
                            var tmpIndex = line.IndexOf("=");
                            if (tmpIndex != -1)
                            {
                                var tmp = line.Substring(tmpIndex + 1, line.Length - (tmpIndex + 1));
                                var tmpControllerIndex = int.Parse(tmp.Trim());

                                // 0..15 covers the sixteen joypad entries. Any other value leaves
                                // 0.
                                if (0 <= tmpControllerIndex && tmpControllerIndex <= 15)
                                {
                                    controllerIndex = tmpControllerIndex;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    if (line.IndexOf("use_tweet") != -1)
                    {
                        if (line.IndexOf("1") != -1)
                        {
                            this.useTweet.Checked = true;
                        }
                    }


                    // The trailing '=' keeps this test from matching the
                    // twetter_access_token_secret line, which contains the same prefix.
                    if (line.IndexOf("twetter_access_token=") != -1)
                    {
                        try
                        {
                            var tmpIndex = line.IndexOf("=");
                            if (tmpIndex != -1)
                            {
                                // The token is taken untrimmed, so it keeps any spaces after the
                                // '='.
                                this.twetterAccessToken = line.Substring(tmpIndex + 1, line.Length - (tmpIndex + 1));
                            }
                        }
                        catch
                        {
                        }
                    }


                    if (line.IndexOf("twetter_access_token_secret") != -1)
                    {
                        try
                        {
                            var tmpIndex = line.IndexOf("=");
                            if (tmpIndex != -1)
                            {
                                this.twetterAccessTokenSecret = line.Substring(tmpIndex + 1, line.Length - (tmpIndex + 1));
                            }
                        }
                        catch
                        {
                        }
                    }


                    if (line.IndexOf("twetter_screen_name") != -1)
                    {
                        try
                        {
                            var tmpIndex = line.IndexOf("=");
                            if (tmpIndex != -1)
                            {
                                this.twetterScreenName = line.Substring(tmpIndex + 1, line.Length - (tmpIndex + 1));
                            }
                        }
                        catch
                        {
                        }
                    }

                }


                // Without the manual flag, the saved index is ignored and the combo stays on
                // automatic (entry 0). For example, manual=1 with index=2 selects entry 3, "Joypad
                // 3".
                if (manualController)
                {
                    this.controllerIndex.SelectedIndex = controllerIndex + 1;
                }
            }
            catch (Exception)
            {
            }

            // The status label and the test-post button both depend only on whether a token was
            // loaded, not on whether it is still accepted.
            twetterTestPostButton.Enabled = (this.twetterAccessToken.Length > 0);

            if (this.twetterAccessToken.Length > 0)
            {
                twetterAuthInfo.Text = "認証あり";
                twetterAuthInfo.BackColor = Color.Green;
                twetterAuthInfo.ForeColor = Color.Gainsboro;
                screenNameText.Text = this.twetterScreenName;
            }
            else
            {
                twetterAuthInfo.Text = "認証なし";
                twetterAuthInfo.BackColor = Color.Red;
                twetterAuthInfo.ForeColor = Color.White;
                screenNameText.Text = "";
            }
        }

        /// <summary>
        /// Resets only the drawing and joypad settings in the controls. useTweet and the token
        /// fields are left alone, and nothing is written until save.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.useBloom.Checked = true;
            this.useBackground.Checked = true;
            this.useDirectInput.Checked = false;
            this.useHatSwitch.Checked = false;
            this.controllerAllowance.Value = 500;
            this.controllerAllowanceVal.Text = "" + 500;
            this.controllerIndex.SelectedIndex = 0;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The existing file is read first so that comment lines, blank lines and line order
        /// survive. A read failure leaves lines null and switches to writing a fresh file.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string[] lines = null;
            try
            {
                lines = File.ReadAllLines("config.txt", Encoding.GetEncoding("Shift_JIS"));
            }
            catch (Exception)
            {
            }


            try
            {
                var writeLines = new List<string>();

                if (lines != null)
                {
                    foreach (var line in lines)
                    {
                        // Lines starting with '#' and blank lines are copied unchanged. A
                        // non-comment line that matches none of the keys below is not written
                        // back.
                        if (line.StartsWith("#") || line.Trim() == "")
                        {
                            writeLines.Add(line);
                            continue;
                        }

                        // This if/else chain writes at most one key per line, replacing the old
                        // value with the control's current state. twetter_access_token= is tested
                        // before twetter_access_token_secret for the same reason as on load.
                        if (line.IndexOf("use_bloom") != -1)
                        {
                            writeLines.Add("use_bloom=" + (useBloom.Checked ? "1" : "0"));
                        }
                        else if (line.IndexOf("use_background") != -1)
                        {
                            writeLines.Add("use_background=" + (useBackground.Checked ? "1" : "0"));
                        }
                        else if (line.IndexOf("use_directinput") != -1)
                        {
                            writeLines.Add("use_directinput=" + (useDirectInput.Checked ? "1" : "0"));
                        }
                        else if (line.IndexOf("use_hatswitch") != -1)
                        {
                            writeLines.Add("use_hatswitch=" + (useHatSwitch.Checked ? "1" : "0"));
                        }
                        else if (line.IndexOf("controller_allowance") != -1)
                        {
                            writeLines.Add("controller_allowance=" + controllerAllowance.Value);
                        }
                        else if (line.IndexOf("manual_select_controller") != -1)
                        {
                            // Entry 0 (automatic) saves manual_select_controller=0. For example,
                            // entry 3 saves manual=1 and controller_index=2; entry 0 saves index
                            // Math.Max(0,-1)=0.
                            writeLines.Add("manual_select_controller=" + ((controllerIndex.SelectedIndex == 0) ? "0":"1"));
                        }
                        else if (line.IndexOf("controller_index") != -1)
                        {
                            writeLines.Add("controller_index=" + (Math.Max(0, controllerIndex.SelectedIndex - 1)));
                        }
                        else if (line.IndexOf("use_tweet") != -1)
                        {
                            writeLines.Add("use_tweet=" + ((useTweet.Checked) ? "1" : "0"));
                        }
                        else if (line.IndexOf("twetter_access_token=") != -1)
                        {
                            writeLines.Add("twetter_access_token=" + this.twetterAccessToken);
                        }
                        else if (line.IndexOf("twetter_access_token_secret") != -1)
                        {
                            writeLines.Add("twetter_access_token_secret=" + this.twetterAccessTokenSecret );
                        }
                        else if (line.IndexOf("twetter_screen_name") != -1)
                        {
                            writeLines.Add("twetter_screen_name=" + this.twetterScreenName);
                        }

                    }

                    // Only the four Twetter keys are added when absent, so an older file gains
                    // them. Missing drawing or joypad keys are not added.
                    if (!writeLines.Exists(l => l.StartsWith("use_tweet=")))
                    {
                        writeLines.Add("use_tweet=" + ((useTweet.Checked) ? "1" : "0"));
                    }
                    if (!writeLines.Exists(l => l.StartsWith("twetter_access_token=")))
                    {
                        writeLines.Add("twetter_access_token=" + this.twetterAccessToken);
                    }
                    if (!writeLines.Exists(l => l.StartsWith("twetter_access_token_secret=")))
                    {
                        writeLines.Add("twetter_access_token_secret=" + this.twetterAccessTokenSecret);
                    }
                    if (!writeLines.Exists(l => l.StartsWith("twetter_screen_name=")))
                    {
                        writeLines.Add("twetter_screen_name=" + this.twetterScreenName);
                    }
                }
                else
                {
                    // With no readable file, all eleven keys are written in a fixed order.
                    writeLines.Add("use_bloom=" + (useBloom.Checked ? "1" : "0"));
                    writeLines.Add("use_background=" + (useBackground.Checked ? "1" : "0"));
                    writeLines.Add("use_directinput=" + (useDirectInput.Checked ? "1" : "0"));
                    writeLines.Add("use_hatswitch=" + (useHatSwitch.Checked ? "1" : "0"));
                    writeLines.Add("controller_allowance=" + controllerAllowance.Value);
                    writeLines.Add("manual_select_controller=" + ((controllerIndex.SelectedIndex == 0) ? "0" : "1"));
                    writeLines.Add("controller_index=" + (Math.Max(0, controllerIndex.SelectedIndex - 1)));
                    writeLines.Add("use_tweet=" + ((useTweet.Checked) ? "1" : "0"));
                    writeLines.Add("twetter_access_token=" + this.twetterAccessToken);
                    writeLines.Add("twetter_access_token_secret=" + this.twetterAccessTokenSecret);
                    writeLines.Add("twetter_screen_name=" + this.twetterScreenName);
                }

                // Writes with the same Shift_JIS encoding used for reading.
                File.WriteAllLines("config.txt", writeLines.ToArray(), Encoding.GetEncoding("Shift_JIS"));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show("保存に失敗しました。", "君が見た光２ コンフィグツール エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs after both success and the error message, so the dialog closes either way.
            this.Close();
        }

        /// <summary>
        /// Keeps the numeric label in step with the slider while it is dragged. The code also sets
        /// that label on load and on reset.
        /// </summary>
        private void controllerAllowance_Scroll(object sender, EventArgs e)
        {
            this.controllerAllowanceVal.Text = "" + controllerAllowance.Value;
        }

        private void twtterGetPasscodeButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Each press builds a new Auth and request token, replacing any earlier one. The
                // auth button always uses the most recent one.
                this.auth = new Auth(TWETTER_CONSUMER_KEY, TWETTER_CONSUMER_SECRET);

                this.auth.GetRequestToken();
                // Mono's Process.Start(url) opens nothing on Linux; xdg-open does (and honours $BROWSER).
                if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", "\"" + auth.GetAuthorizeUrl() + "\"");
                else System.Diagnostics.Process.Start(auth.GetAuthorizeUrl());

                // These are enabled only after the request token and the browser launch have not
                // thrown. Any failure shows the browser error message and leaves them as they
                // were.
                this.twtterAuthButton.Enabled = true;
                this.twtterPasscode.Enabled = true;
            }
            catch (Exception)
            {
                MessageBox.Show("ブラウザの起動に失敗しました");
            }
        }

        /// <summary>
        /// Copies the access token, secret and screen name from this.auth into the fields and turns
        /// on useTweet. These are saved only if the user then presses save, so closing without
        /// saving discards them.
        /// </summary>
        private void twtterAuthButton_Click(object sender, EventArgs e)
        {
            try
            {
                var passcode = this.twtterPasscode.Text.Trim();
                this.auth.GetAccessToken(passcode);

                this.twetterAccessToken = this.auth.AccessToken;
                this.twetterAccessTokenSecret = this.auth.AccessTokenSecret;
                this.twetterScreenName = this.auth.ScreenName;
                
                this.useTweet.Checked = true;
                this.twetterTestPostButton.Enabled = true;

                MessageBox.Show("認証 成功");


                twetterAuthInfo.Text = "認証あり";
                twetterAuthInfo.BackColor = Color.Green;
                twetterAuthInfo.ForeColor = Color.Gainsboro;
                screenNameText.Text = this.twetterScreenName;
            }
            catch (Exception)
            {
                MessageBox.Show("認証に失敗しました");
            }
        }

        private void twetterTestPostButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds Auth from the stored access token and secret rather than reusing
                // this.auth. A loaded config can therefore post without repeating the passcode
                // steps.
                this.auth = new Auth(TWETTER_CONSUMER_KEY, TWETTER_CONSUMER_SECRET,
                                      this.twetterAccessToken, this.twetterAccessTokenSecret, "", "");
                var body = new Dictionary<string, string>();
                var tweetStr3 = "コンフィグツールからのテスト投稿です #STG_kimihika2";

                body.Clear();
                // The status text is passed through auth.UrlEncode before being handed to Post.
                body.Add("status", auth.UrlEncode(tweetStr3));

                auth.Post("https://api.twitter.com/1.1/statuses/update.json", body);

                MessageBox.Show("テスト投稿に成功しました");
            }
            catch (Exception)
            {
                MessageBox.Show("テスト投稿に失敗しました");
            }
        }

        /// <summary>
        /// Disposes the designer components container when one exists, then the form's controls
        /// through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires the handlers: Load to Form1_Load, Scroll to
        /// the slider label, and Click to each button. The slider Maximum of 1000 is the upper
        /// bound that load enforces. The "label18" and "1000" texts set here are overwritten by
        /// Form1_Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(isTweet));
            this.button1 = new Button();
            this.button2 = new Button();
            this.useBloom = new CheckBox();
            this.useBackground = new CheckBox();
            this.button3 = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.useDirectInput = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.controllerAllowanceVal = new Label();
            this.controllerAllowance = new TrackBar();
            this.label9 = new Label();
            this.label8 = new Label();
            this.controllerIndex = new ComboBox();
            this.useHatSwitch = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.groupBox4 = new GroupBox();
            this.screenNameText = new Label();
            this.label19 = new Label();
            this.useTweet = new CheckBox();
            this.label16 = new Label();
            this.label15 = new Label();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label12 = new Label();
            this.label11 = new Label();
            this.label10 = new Label();
            this.twetterTestPostButton = new Button();
            this.twtterPasscode = new TextBox();
            this.twtterAuthButton = new Button();
            this.twtterGetPasscodeButton = new Button();
            this.label17 = new Label();
            this.twetterAuthInfo = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.controllerAllowance)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new Point(500, 537);
            this.button1.Name = "button1";
            this.button1.Size = new Size(92, 23);
            this.button1.TabIndex = 22;
            this.button1.Text = "保存して終了";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(598, 537);
            this.button2.Name = "button2";
            this.button2.Size = new Size(116, 23);
            this.button2.TabIndex = 23;
            this.button2.Text = "保存しないで終了";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // useBloom
            // 
            this.useBloom.AutoSize = true;
            this.useBloom.Location = new Point(22, 70);
            this.useBloom.Name = "useBloom";
            this.useBloom.Size = new Size(87, 16);
            this.useBloom.TabIndex = 1;
            this.useBloom.Text = "ブルーム効果";
            this.useBloom.UseVisualStyleBackColor = true;
            // 
            // useBackground
            // 
            this.useBackground.AutoSize = true;
            this.useBackground.Location = new Point(22, 114);
            this.useBackground.Name = "useBackground";
            this.useBackground.Size = new Size(72, 16);
            this.useBackground.TabIndex = 2;
            this.useBackground.Text = "背景表示";
            this.useBackground.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new Point(401, 537);
            this.button3.Name = "button3";
            this.button3.Size = new Size(93, 23);
            this.button3.TabIndex = 21;
            this.button3.Text = "初期値に戻す";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(59, 89);
            this.label1.Name = "label1";
            this.label1.Size = new Size(147, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "画面をぼんやりさせる効果です";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(20, 25);
            this.label2.Name = "label2";
            this.label2.Size = new Size(324, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "ゲームの動作が遅い、またはカクカクしたりする場合は以下のチェックを";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(20, 40);
            this.label3.Name = "label3";
            this.label3.Size = new Size(104, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "はずしてみてください。";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(59, 133);
            this.label4.Name = "label4";
            this.label4.Size = new Size(142, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "ゲーム中の背景を表示します";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(14, 28);
            this.label5.Name = "label5";
            this.label5.Size = new Size(335, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "ジョイパッドの操作がおかしい場合は以下の設定を変更してみてください";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(53, 215);
            this.label6.Name = "label6";
            this.label6.Size = new Size(285, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "有効にする場合DirectXをインストールする必要があります！";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(53, 199);
            this.label7.Name = "label7";
            this.label7.Size = new Size(237, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "Win32APIではなく、DirectInputで入力を行います";
            // 
            // useDirectInput
            // 
            this.useDirectInput.AutoSize = true;
            this.useDirectInput.Location = new Point(16, 180);
            this.useDirectInput.Name = "useDirectInput";
            this.useDirectInput.Size = new Size(104, 16);
            this.useDirectInput.TabIndex = 6;
            this.useDirectInput.Text = "DirectInput有効";
            this.useDirectInput.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.useBloom);
            this.groupBox1.Controls.Add(this.useBackground);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new Point(11, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(350, 159);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "描画 設定";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.controllerAllowanceVal);
            this.groupBox2.Controls.Add(this.controllerAllowance);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.controllerIndex);
            this.groupBox2.Controls.Add(this.useHatSwitch);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.useDirectInput);
            this.groupBox2.Location = new Point(367, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(360, 238);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ジョイパッド 設定";
            // 
            // controllerAllowanceVal
            // 
            this.controllerAllowanceVal.AutoSize = true;
            this.controllerAllowanceVal.Location = new Point(296, 133);
            this.controllerAllowanceVal.Name = "controllerAllowanceVal";
            this.controllerAllowanceVal.Size = new Size(29, 12);
            this.controllerAllowanceVal.TabIndex = 18;
            this.controllerAllowanceVal.Text = "1000";
            // 
            // controllerAllowance
            // 
            this.controllerAllowance.Location = new Point(38, 129);
            this.controllerAllowance.Maximum = 1000;
            this.controllerAllowance.Name = "controllerAllowance";
            this.controllerAllowance.Size = new Size(252, 45);
            this.controllerAllowance.TabIndex = 5;
            this.controllerAllowance.TickFrequency = 100;
            this.controllerAllowance.Scroll += new EventHandler(this.controllerAllowance_Scroll);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(14, 108);
            this.label9.Name = "label9";
            this.label9.Size = new Size(63, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "パッドの遊び";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(14, 53);
            this.label8.Name = "label8";
            this.label8.Size = new Size(104, 12);
            this.label8.TabIndex = 15;
            this.label8.Text = "利用ジョイパッド選択";
            // 
            // controllerIndex
            // 
            this.controllerIndex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.controllerIndex.FormattingEnabled = true;
            this.controllerIndex.Location = new Point(152, 50);
            this.controllerIndex.Name = "controllerIndex";
            this.controllerIndex.Size = new Size(138, 20);
            this.controllerIndex.TabIndex = 3;
            // 
            // useHatSwitch
            // 
            this.useHatSwitch.AutoSize = true;
            this.useHatSwitch.Location = new Point(16, 79);
            this.useHatSwitch.Name = "useHatSwitch";
            this.useHatSwitch.Size = new Size(186, 16);
            this.useHatSwitch.TabIndex = 4;
            this.useHatSwitch.Text = "ハットスイッチを方向キーとして利用";
            this.useHatSwitch.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.useTweet);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.twetterTestPostButton);
            this.groupBox3.Controls.Add(this.twtterPasscode);
            this.groupBox3.Controls.Add(this.twtterAuthButton);
            this.groupBox3.Controls.Add(this.twtterGetPasscodeButton);
            this.groupBox3.Location = new Point(11, 180);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(344, 380);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Twetter";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.twetterAuthInfo);
            this.groupBox4.Controls.Add(this.screenNameText);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Location = new Point(23, 281);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(314, 57);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "認証状態";
            // 
            // screenNameText
            // 
            this.screenNameText.BackColor = Color.White;
            this.screenNameText.Location = new Point(120, 27);
            this.screenNameText.Name = "screenNameText";
            this.screenNameText.Size = new Size(188, 16);
            this.screenNameText.TabIndex = 4;
            this.screenNameText.Text = "label18";
            this.screenNameText.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(81, 29);
            this.label19.Name = "label19";
            this.label19.Size = new Size(36, 12);
            this.label19.TabIndex = 2;
            this.label19.Text = "Name:";
            // 
            // useTweet
            // 
            this.useTweet.AutoSize = true;
            this.useTweet.Location = new Point(23, 350);
            this.useTweet.Name = "useTweet";
            this.useTweet.Size = new Size(136, 16);
            this.useTweet.TabIndex = 11;
            this.useTweet.Text = "クリア結果をツイートする";
            this.useTweet.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(34, 225);
            this.label16.Name = "label16";
            this.label16.Size = new Size(309, 12);
            this.label16.TabIndex = 10;
            this.label16.Text = "手順３．以下のボタンを押すとテストツイートを行います （省略可）";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(76, 178);
            this.label15.Name = "label15";
            this.label15.Size = new Size(76, 12);
            this.label15.TabIndex = 9;
            this.label15.Text = "押してください。";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(34, 156);
            this.label14.Name = "label14";
            this.label14.Size = new Size(268, 12);
            this.label14.TabIndex = 8;
            this.label14.Text = "手順２．取得したパスコードを以下に入力し認証ボタンを";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(77, 94);
            this.label13.Name = "label13";
            this.label13.Size = new Size(260, 12);
            this.label13.TabIndex = 7;
            this.label13.Text = "「連携アプリを認証」を行いパスコードを取得してください";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(34, 72);
            this.label12.Name = "label12";
            this.label12.Size = new Size(271, 12);
            this.label12.TabIndex = 6;
            this.label12.Text = "手順１．以下のボタンを押すとブラウザが起動しますので、";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(21, 48);
            this.label11.Name = "label11";
            this.label11.Size = new Size(196, 12);
            this.label11.TabIndex = 5;
            this.label11.Text = "以下の手順に従って設定を行ってください";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(20, 29);
            this.label10.Name = "label10";
            this.label10.Size = new Size(167, 12);
            this.label10.TabIndex = 4;
            this.label10.Text = "Twetterにクリア結果をつぶやきます";
            // 
            // twetterTestPostButton
            // 
            this.twetterTestPostButton.Location = new Point(79, 248);
            this.twetterTestPostButton.Name = "twetterTestPostButton";
            this.twetterTestPostButton.Size = new Size(258, 23);
            this.twetterTestPostButton.TabIndex = 10;
            this.twetterTestPostButton.Text = "テスト投稿";
            this.twetterTestPostButton.UseVisualStyleBackColor = true;
            this.twetterTestPostButton.Click += new EventHandler(this.twetterTestPostButton_Click);
            // 
            // twtterPasscode
            // 
            this.twtterPasscode.Location = new Point(146, 193);
            this.twtterPasscode.MaxLength = 50;
            this.twtterPasscode.Name = "twtterPasscode";
            this.twtterPasscode.Size = new Size(100, 19);
            this.twtterPasscode.TabIndex = 8;
            // 
            // twtterAuthButton
            // 
            this.twtterAuthButton.Location = new Point(252, 191);
            this.twtterAuthButton.Name = "twtterAuthButton";
            this.twtterAuthButton.Size = new Size(85, 23);
            this.twtterAuthButton.TabIndex = 9;
            this.twtterAuthButton.Text = "認証";
            this.twtterAuthButton.UseVisualStyleBackColor = true;
            this.twtterAuthButton.Click += new EventHandler(this.twtterAuthButton_Click);
            // 
            // twtterGetPasscodeButton
            // 
            this.twtterGetPasscodeButton.Location = new Point(78, 115);
            this.twtterGetPasscodeButton.Name = "twtterGetPasscodeButton";
            this.twtterGetPasscodeButton.Size = new Size(259, 23);
            this.twtterGetPasscodeButton.TabIndex = 7;
            this.twtterGetPasscodeButton.Text = "Passcodeを取得";
            this.twtterGetPasscodeButton.UseVisualStyleBackColor = true;
            this.twtterGetPasscodeButton.Click += new EventHandler(this.twtterGetPasscodeButton_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(399, 503);
            this.label17.Name = "label17";
            this.label17.Size = new Size(315, 12);
            this.label17.TabIndex = 24;
            this.label17.Text = "※ 「初期値に戻す」を押してもTwetterの設定は初期化されません";
            // 
            // twetterAuthInfo
            // 
            this.twetterAuthInfo.BackColor = Color.White;
            this.twetterAuthInfo.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.twetterAuthInfo.Location = new Point(10, 22);
            this.twetterAuthInfo.Name = "twetterAuthInfo";
            this.twetterAuthInfo.Size = new Size(65, 27);
            this.twetterAuthInfo.TabIndex = 5;
            this.twetterAuthInfo.Text = "label18";
            this.twetterAuthInfo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // isTweet
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(736, 572);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "isTweet";
            this.Text = "君が見た光２ コンフィグツール";
            this.Load += new EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)(this.controllerAllowance)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
