/*
 * Game1 is the XNA-style game class that starts the shooter and runs its loop. The constructor
 * fills GameManager's static settings from defaults and then from config.txt, and sets the window
 * size and full-screen mode from the save data. Initialize hands the title canvas and the graphics
 * objects to GameManager.init, and Update and Draw pass each tick to GameManager.action and
 * GameManager.paint. Draw also measures frames per second and shows the figure in the window
 * title. In every stage, an exception is written to a log file and the game exits.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Text;
using drarira.util;
using System.Diagnostics;
using drarira.shooting_info;
using drarira.manager;
using drarira.canvas;

namespace ShootingProto
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Seconds gathered since the last FPS figure; updateInterval is the one-second span each
        /// figure covers, and framecount counts the Draw calls in that span.
        /// </summary>
        private float timeSinceLastUpdate = 0.0f;
        private float updateInterval = 1.0f;
        private float framecount = 0.0f;
        public static Game1 instance;

        public Game1()
        {
            //コンフィグファイルを読み込む
            GameManager.useBloomFlag = true;
            GameManager.useBackGround = true;
            GameManager.useDirectInput = false;
            GameManager.useHatSwitch = false;
            GameManager.controllerAllowance = 500;
            GameManager.manualSelectController = false;
            GameManager.controllerIndex = 0;

            GameManager.useTweet = false;
            GameManager.twetterAccessToken = "";
            GameManager.twetterAccessTokenSecret = "";

            string[] lines;
            try
            {
                // The file is read as Shift_JIS; if it is missing or unreadable, the outer catch
                // skips the whole file and keeps the defaults.
                lines = File.ReadAllLines("config.txt", Encoding.GetEncoding("Shift_JIS"));
                foreach (string str in lines)
                {
                    // Flags are found by substring tests on the whole line, not by parsing key and
                    // value, so "use_bloom=0" turns bloom off.
                    if (str.IndexOf("use_bloom") != -1 && str.IndexOf("0") != -1) GameManager.useBloomFlag = false;
                    if (str.IndexOf("use_background") != -1 && str.IndexOf("0") != -1) GameManager.useBackGround = false;
                    if (str.IndexOf("use_directinput") != -1 && str.IndexOf("1") != -1) GameManager.useDirectInput = true;
                    if (str.IndexOf("use_hatswitch") != -1 && str.IndexOf("1") != -1) GameManager.useHatSwitch = true;
                    if (str.IndexOf("manual_select_controller") != -1 && str.IndexOf("1") != -1) GameManager.manualSelectController = true;
                    if (str.IndexOf("controller_allowance") != -1)
                    {
                        // Each numeric key has its own try, so a bad number on one line is ignored
                        // and the remaining lines are still read.
                        try
                        {
                            int pos = str.IndexOf("=");
                            if (pos != -1)
                            {
                                // The value is everything after the first "=", trimmed before
                                // parsing; "controller_allowance = 300" gives 300, which is kept
                                // because it lies in 0..1000.
                                string value = str.Substring(pos + 1, str.Length - (pos + 1));
                                int val = int.Parse(value.Trim());
                                if (val >= 0 && val <= 1000) GameManager.controllerAllowance = val;
                            }
                        }
                        catch (Exception e) { }
                    }
                    if (str.IndexOf("controller_index") != -1)
                    {
                        try
                        {
                            int pos = str.IndexOf("=");
                            if (pos != -1)
                            {
                                string value = str.Substring(pos + 1, str.Length - (pos + 1));
                                int val = int.Parse(value.Trim());
                                // Indices outside 0..15 are dropped silently and the default of 0
                                // stays.
                                if (val >= 0 && val <= 15) GameManager.controllerIndex = val;
                            }
                        }
                        catch (Exception e) { }
                    }
                    if (str.IndexOf("use_tweet") != -1 && str.IndexOf("1") != -1) GameManager.useTweet = true;
                    // The "=" in this key keeps a "twetter_access_token_secret=..." line from
                    // matching here, because that line has "token_" where this test needs
                    // "token=".
                    if (str.IndexOf("twetter_access_token=") != -1)
                    {
                        try
                        {
                            int pos = str.IndexOf("=");
                            if (pos != -1)
                            {
                                // The token is taken exactly as written after "=", without
                                // trimming.
                                GameManager.twetterAccessToken = str.Substring(pos + 1, str.Length - (pos + 1));
                            }
                        }
                        catch (Exception e) { }
                    }
                    if (str.IndexOf("twetter_access_token_secret") != -1)
                    {
                        try
                        {
                            int pos = str.IndexOf("=");
                            if (pos != -1)
                            {
                                GameManager.twetterAccessTokenSecret = str.Substring(pos + 1, str.Length - (pos + 1));
                            }
                        }
                        catch (Exception e) { }
                    }
                }
            }
            catch (Exception e)
            {
                //ファイルがないなら無視
            }

            try
            {
                graphics = new GraphicsDeviceManager(this);

                // The title starts with a placeholder rate; Draw replaces it once the first full
                // second has passed.
                Window.Title = "君が見た光２ [FPS: 60.0]";
                graphics.PreferredBackBufferWidth = 800;
                graphics.PreferredBackBufferHeight = 600;

                //ウィンドウか全画面かを設定する
                ShootingInfo.initGameData();
                // The window mode comes from the save data rather than config.txt, so initGameData
                // has to run before windowMode is read.
                // Full screen switches the display to 800x600. A display with no such mode (Xvfb
                // has only its screen size) would show the picture cut, so the game stays in a window.
                graphics.IsFullScreen = !ShootingInfo.saveInfo.windowMode &&
                    GraphicsAdapter.DefaultAdapter.SupportedDisplayModes[SurfaceFormat.Color].Any(m => m.Width == 800 && m.Height == 600);

                Content.RootDirectory = "Content";

            }
            catch (Exception e)
            {
                // Only the stack trace goes to the log, and the game exits before any content
                // loads.
                System.IO.File.WriteAllText("Constoractor_err.log", e.StackTrace);
                Console.Error.WriteLine("ご迷惑おかけしております。初期化に失敗いたしました。[1]");
                Exit();
            }

        }

        #region Init
        /// <summary>
        /// This is called when the game should initialize all non-graphics related content.
        /// </summary>
        protected override void Initialize()
        {
            try
            {
                // The static instance is set before GameManager.init runs.
                instance = this;
                //ImageManagerやGameManagerの初期化
                GameManager.init(163, 38, 480, 560, new TitleGameCanvas(), Content, GraphicsDevice, Window, Services, graphics);

                base.Initialize();
            }
            catch (Exception e)
            {
                System.IO.File.WriteAllText("Initialize_err.log", e.StackTrace);
                Console.Error.WriteLine("ご迷惑おかけしております。初期化に失敗いたしました。[2]");
                Exit();
            }
        }

        /// <summary>
        /// This is called when the game should load all content.
        /// </summary>
        protected override void LoadContent()
        {
        }

        /// <summary>
        /// This is called when the game should unload all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }
        #endregion

        /// <summary>
        /// This is called when the game should update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            try
            {
                // Pressing Back on the first gamepad ends the game.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                    this.Exit();

                // Game logic advances once per Update through GameManager.action.
                GameManager.action();
                base.Update(gameTime);
            }
            catch (Exception e)
            {
                // A logic error writes game_err.log together with the current canvas and mode,
                // then ends the game.
                printErrlog("Update", "game_err.log", e);
                Console.Error.WriteLine("ご迷惑おかけしております。エラーが発生いたしました。[1]");
                Exit();
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // checkFlag stays true for the whole Draw call, and it is reset after the try/catch
            // even when an error has led to Exit.
            Util.checkFlag = true;
            try
            {
                // With the fixed time step, game time elapsed per Draw adds up to real time, so
                // the shown rate reflects the actual frame pace.
                float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

                ++framecount;
                timeSinceLastUpdate += elapsed;
                // Example: 61 draws over 1.016 s gives 61 / 1.016 ≈ 60.0 FPS.
                if (timeSinceLastUpdate > updateInterval)
                {
                    GameManager.fps = (framecount / timeSinceLastUpdate);

                    Window.Title = "君が見た光２ [FPS: " + GameManager.fps.ToString("F1") + "]";

                    framecount = 0;
                    // Only one interval is subtracted, so the spare 0.016 s counts toward the next
                    // second, while the frame count starts again from zero.
                    timeSinceLastUpdate -= updateInterval;
                }

                // All rendering is passed to GameManager.paint; base.Draw runs after it.
                GameManager.paint();
                base.Draw(gameTime);
            }
            catch (Exception e)
            {
                printErrlog("Draw", "game_err.log", e);
                Console.Error.WriteLine("ご迷惑おかけしております。エラーが発生いたしました。[2]");
                Exit();
            }
            Util.checkFlag = false;
        }

        //エラーログを生成
        private void printErrlog(String m, String path, Exception e)
        {
            // The log header records the method, the time, a fixed version string and the canvas
            // that was active.
            String str = "";
            str += "発生メソッド : " + m + "\n";
            str += "DATE : " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\n";
            str += "VERSION : 1.0.4\n";
            str += "発生Canvas : " + GameManager.canvas.ToString() + "\n";
            // This is an exact type match, so only ShootingGameCanvas itself adds the game-mode
            // line; modes other than 0, 1 or 2 print an empty bracket.
            if (GameManager.canvas.GetType() == typeof(ShootingGameCanvas))
            {
                str += "ゲームモード : " + ShootingInfo.gameMode + " [";
                if (ShootingInfo.gameMode == 0) str += "NORMAL";
                else if (ShootingInfo.gameMode == 1) str += "REPLAY";
                else if (ShootingInfo.gameMode == 2) str += "PRACTICE";
                str += "]\n";
            }
            str += "\n======================================\n\n";

            // WriteAllText overwrites any earlier log, so the file holds only the latest error,
            // with its stack trace appended below the header.
            System.IO.File.WriteAllText(path, str);
            System.IO.File.AppendAllText(path, e.StackTrace);

            // If the error happened during play, the run so far is saved as a replay named "ERR"
            // with the practice flag set, the player type and the stage reached, in replay slot
            // 999.
            if (GameManager.canvas.GetType() == typeof(ShootingGameCanvas))
            {
                ShootingInfo.replayData.name = "ERR";
                ShootingInfo.replayData.timestamp = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                ShootingInfo.replayData.playerType = ShootingInfo.playerType;
                ShootingInfo.replayData.placticeFlag = true;
                ShootingInfo.replayData.reachStage = ShootingInfo.stage;
                ShootingInfo.saveReplayData(999);
            }
        }
    }
}
