/*
 * Holds the game's shared state in static fields and runs scene changes between GameCanvas
 * objects. init stores the device and content handles, fills the master image map with glyph and
 * digit atlases, starts the renderers and effect managers, loads effect definitions from XML, and
 * sets up input and the screen-shake mover. It then passes the first canvas to next. next loads
 * the incoming canvas on a new thread in runInit, while action and paint step the fade state in
 * changeEffectFlag: OUT darkens the old scene, WAIT shows a loading effect until the loader clears
 * initFlag, IN lifts the overlay, and NONE runs the canvas normally.
 */
#region Using Statements

using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using drarira.input;
using drarira.util;
using drarira.graphics;
using drarira.effect;
using drarira.image;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using drarira.canvas;
using drarira.game_object;
using System.Threading;
using drarira.sound;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.posteffect;
using drarira.shooting_info;
#endregion

namespace drarira.manager
{
    /// <summary>
    /// Every member is static, so the whole process shares one set of screen, content, effect,
    /// input and transition state, reached through the class name rather than through an instance.
    /// </summary>
    public class GameManager
    {
        public const String VERSION = "1.0.4";

        /// <summary>
        /// Set verbatim from init's x, y, w and h arguments. init sizes the off-screen buffer and
        /// screenWidth/screenHeight from the device viewport instead, so these values can differ
        /// from the drawn area.
        /// </summary>
        public static int width = 0;
        public static int height = 0;
        public static int x = 0;
        public static int y = 0;
        public static float fps = 60.0F;

        /**
         * エフェクトフラグ
         */
        public const int CHANGE_EFFECT_NONE = 0;
        /// <summary>
        /// Values of changeEffectFlag. next moves to OUT, or straight to WAIT for the "init"
        /// transition. action moves OUT to WAIT once the fade counter is full, WAIT to IN or NONE
        /// once the loader thread clears initFlag, and IN to NONE once the counter is back at zero.
        /// </summary>
        public const int CHANGE_EFFECT_IN = 1;
        public const int CHANGE_EFFECT_OUT = 2;
        public const int CHANGE_EFFECT_WAIT = 3;

        /// <summary>
        /// Anchor codes for the string drawers. LEFT starts the first character cell at x, CENTER
        /// centres the whole string on x, and RIGHT ends the last cell at x. Any other value places
        /// every character at 0.
        /// </summary>
        public const int LEFT = 0;
        public const int CENTER = 1;
        public const int RIGHT = 2;

        /** 初期化フラグ */
        public static bool initFlag = false;

        /** 現在表示中のキャンバス */
        public static GameCanvas canvas = null;

        /** 次に表示するキャンバス */
        public static GameCanvas nextCanvas = null;

        /** エフェクト差分用 */
        public static string effectDiv = null;

        /** 現在のエフェクト */
        public static int changeEffectFlag = CHANGE_EFFECT_NONE;

        /** エフェクト時間 */
        private static int effectTime = 20;

        /** スクリーン幅 */
        public static float screenWidth = 0.0f;

        /** スクリーン高さ */
        public static float screenHeight = 0.0f;

        public static bool masterContentInitFlag = false;
        /// <summary>
        /// Images in GameImageSourceMap.master are loaded through this manager, and nothing in this
        /// class unloads it. Per-scene assets go through canvasContent instead.
        /// </summary>
        public static ContentManager masterContent = null;
        /// <summary>
        /// runInit unloads this manager together with the destroyed canvas on every scene change,
        /// then replaces it with a new one rooted at "Content". Assets loaded through it therefore
        /// must not be kept beyond their canvas.
        /// </summary>
        public static ContentManager canvasContent = null;
        public static GraphicsDevice graphicsDevice = null;
        public static Microsoft.Xna.Framework.GameWindow window = null;

        public static Microsoft.Xna.Framework.GameServiceContainer services = null;
        public static Microsoft.Xna.Framework.GraphicsDeviceManager graphicsDeviceManager = null;
        public static SpriteBatch spriteBatch = null;
        public static SpriteFont mcNormalFont = null;
        /// <summary>
        /// Fade counter shared by action and paint. next resets it to 0. During OUT it counts up
        /// until 12 * effectCnt reaches 255, stopping at 22. WAIT leaves it alone, and IN counts it
        /// back down to 0.
        /// </summary>
        private static int effectCnt = 0;

        /// <summary>
        /// Screen-sized render target that every canvas paints into. paint then copies it to the
        /// back buffer, which applies the fade overlay and the shake offset to the whole frame at
        /// once. offTex only refers to the same object as a Texture2D.
        /// </summary>
        public static RenderTarget2D offScreen = null;
        public static Texture2D offTex = null;
        private static Microsoft.Xna.Framework.Rectangle offRect;

        /** エフェクト管理 */
        public static VertexEffectManager lowVertexEffectManager = new VertexEffectManager();
        /// <summary>
        /// The five VertexEffectManager fields exist from class load, but only init gives them
        /// their device, screen size, capacity and blend mode. Effect data loaded from XML is
        /// routed to one of them by its priority number.
        /// </summary>
        public static VertexEffectManager lowBloomVertexEffectManager = new VertexEffectManager();
        public static VertexEffectManager highVertexEffectManager = new VertexEffectManager();
        public static VertexEffectManager outsideEffectManager = new VertexEffectManager();
        public static VertexEffectManager backgroundEffectManager = new VertexEffectManager();
        public static EasyVertexEffectManager easyVertexEffectManager = new EasyVertexEffectManager();

        /** 入力管理 */
        public static KeyboardInputDevice keyboardInputDevice = null;
        /// <summary>
        /// init creates only one of directXPadInputDevice and winPadInputDevice, chosen by
        /// useDirectInput at the time it runs; the other stays null.
        /// </summary>
        public static DirectXPadInputDevice directXPadInputDevice = null;
        public static WinPadInputDevice winPadInputDevice = null;
        public static XboxInputDevice xboxInputDevice = null;

        public static int demoStage = 0;
        public static bool demoMode = false;

        /** ブルームをオンにするか */
        public static bool useBloomFlag = false;
        /** 背景をオンにするか */
        public static bool useBackGround = false;

        /// <summary>
        /// init reads this flag to choose the pad device, so changing it later does not affect the
        /// devices already created. init likewise reads useBloomFlag when it starts
        /// BloomPostEffect.
        /// </summary>
        public static bool useDirectInput = false;
        public static bool useHatSwitch = false;

        public static int controllerAllowance = 1;
        public static bool manualSelectController = false;

        /** 使うコントローラーのインデックス */
        public static int controllerIndex = 0;

        /** ツイッターを使うか */
        public static bool useTweet = false;
        /** ツイッターのアクセストークン */
        public static string twetterAccessToken = "";
        /** ツイッターのアクセストークンシークレット */
        public static string twetterAccessTokenSecret = "";

        /// <summary>
        /// Invisible game object that carries the screen-shake state. Its ShakeMover moves pos, and
        /// movingFlag tells action and paint whether to advance the shake and offset the frame.
        /// init places it at (0, 0) and attaches the mover; shake, stopShake and next switch
        /// movingFlag.
        /// </summary>
        static GameObjectInfo shakeGO = new GameObjectInfo();
        /// <summary>
        /// One-time start-up, where order matters. Screen size comes from the viewport before the
        /// off-screen target and renderers are sized. Master images are registered before anything
        /// looks them up. Vertex managers are initialised before effect data points at them. next
        /// runs last, so the first canvas loads only once all shared state exists.
        /// </summary>
        public static void init(int x, int y, int w, int h, GameCanvas initCanvas, ContentManager content, GraphicsDevice graphicsDevice, Microsoft.Xna.Framework.GameWindow window, Microsoft.Xna.Framework.GameServiceContainer services, GraphicsDeviceManager graphicsDeviceManager)
        {
            GameManager.width = w;
            GameManager.height = h;
            GameManager.x = x;
            GameManager.y = y;
            GameManager.masterContent = content;
            GameManager.graphicsDevice = graphicsDevice;
            GameManager.window = window;
            GameManager.services = services;
            GameManager.graphicsDeviceManager = graphicsDeviceManager;

            // The drawn area comes from the device viewport, not from w and h. For example, a
            // 1280x720 viewport gives an off-screen target and full-screen rectangles of exactly
            // 1280x720.
            screenWidth = graphicsDevice.Viewport.Width;
            screenHeight = graphicsDevice.Viewport.Height;

            // PreserveContents keeps the target's pixels when the render target is switched away
            // and back. Depth24 gives canvases a depth buffer while they draw into it.
            offScreen = new RenderTarget2D(graphicsDevice, (int)screenWidth, (int)screenHeight, false, SurfaceFormat.Color, DepthFormat.Depth24, 0, RenderTargetUsage.PreserveContents);
            spriteBatch = new SpriteBatch(graphicsDevice);
            offRect = new Rectangle(0, 0, (int)screenWidth, (int)screenHeight);
            // paint draws the "masterWhite" image over the whole screen as the fade overlay, so
            // that key must stay registered.
            GameImageSourceMap.master.add("masterWhite", new GameImageSource(masterContent.Load<Texture2D>("white")));
            GameImageSourceMap.master.add("masterParticle", new GameImageSource(masterContent.Load<Texture2D>("masterParticle")));
            GameImageSourceMap.master.add("masterParticleBlood", new GameImageSource(masterContent.Load<Texture2D>("masterParticleBlood")));

            // Registers the basic glyph set. Each printable character listed here gets a key
            // "font_" plus that character, mapped to a rectangle in the shared sprite_font
            // texture. The cells are 13 pixels wide and 22 high, twenty to a row. ContentManager
            // caches assets by name, so the repeated Load calls return one shared texture.
            GameImageSourceMap.master.add("font_!", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 0, 0, 13, 22));
            GameImageSourceMap.master.add("font_\"", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 13, 0, 13, 22));
            GameImageSourceMap.master.add("font_#", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 26, 0, 13, 22));
            GameImageSourceMap.master.add("font_$", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 39, 0, 13, 22));
            GameImageSourceMap.master.add("font_%", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 52, 0, 13, 22));
            GameImageSourceMap.master.add("font_&", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 65, 0, 13, 22));
            GameImageSourceMap.master.add("font_'", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 78, 0, 13, 22));
            GameImageSourceMap.master.add("font_(", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 91, 0, 13, 22));
            GameImageSourceMap.master.add("font_)", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 104, 0, 13, 22));
            GameImageSourceMap.master.add("font_*", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 117, 0, 13, 22));
            GameImageSourceMap.master.add("font_+", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 130, 0, 13, 22));
            GameImageSourceMap.master.add("font_,", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 143, 0, 13, 22));
            GameImageSourceMap.master.add("font_-", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 156, 0, 13, 22));
            GameImageSourceMap.master.add("font_.", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 169, 0, 13, 22));
            GameImageSourceMap.master.add("font_/", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 182, 0, 13, 22));
            GameImageSourceMap.master.add("font_0", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 195, 0, 13, 22));
            GameImageSourceMap.master.add("font_1", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 208, 0, 13, 22));
            GameImageSourceMap.master.add("font_2", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 221, 0, 13, 22));
            GameImageSourceMap.master.add("font_3", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 234, 0, 13, 22));
            GameImageSourceMap.master.add("font_4", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 247, 0, 13, 22));
            GameImageSourceMap.master.add("font_5", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 0, 22, 13, 22));
            GameImageSourceMap.master.add("font_6", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 13, 22, 13, 22));
            GameImageSourceMap.master.add("font_7", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 26, 22, 13, 22));
            GameImageSourceMap.master.add("font_8", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 39, 22, 13, 22));
            GameImageSourceMap.master.add("font_9", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 52, 22, 13, 22));
            GameImageSourceMap.master.add("font_:", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 65, 22, 13, 22));
            GameImageSourceMap.master.add("font_;", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 78, 22, 13, 22));
            GameImageSourceMap.master.add("font_<", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 91, 22, 13, 22));
            GameImageSourceMap.master.add("font_=", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 104, 22, 13, 22));
            GameImageSourceMap.master.add("font_>", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 117, 22, 13, 22));
            GameImageSourceMap.master.add("font_?", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 130, 22, 13, 22));
            GameImageSourceMap.master.add("font_@", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 143, 22, 13, 22));
            GameImageSourceMap.master.add("font_A", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 156, 22, 13, 22));
            GameImageSourceMap.master.add("font_B", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 169, 22, 13, 22));
            GameImageSourceMap.master.add("font_C", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 182, 22, 13, 22));
            GameImageSourceMap.master.add("font_D", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 195, 22, 13, 22));
            GameImageSourceMap.master.add("font_E", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 208, 22, 13, 22));
            GameImageSourceMap.master.add("font_F", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 221, 22, 13, 22));
            GameImageSourceMap.master.add("font_G", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 234, 22, 13, 22));
            GameImageSourceMap.master.add("font_H", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 247, 22, 13, 22));
            GameImageSourceMap.master.add("font_I", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 0, 44, 13, 22));
            GameImageSourceMap.master.add("font_J", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 13, 44, 13, 22));
            GameImageSourceMap.master.add("font_K", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 26, 44, 13, 22));
            GameImageSourceMap.master.add("font_L", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 39, 44, 13, 21));
            GameImageSourceMap.master.add("font_M", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 52, 44, 13, 22));
            GameImageSourceMap.master.add("font_N", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 65, 44, 13, 22));
            GameImageSourceMap.master.add("font_O", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 78, 45, 13, 21));
            GameImageSourceMap.master.add("font_P", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 91, 45, 13, 21));
            GameImageSourceMap.master.add("font_Q", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 104, 44, 13, 22));
            GameImageSourceMap.master.add("font_R", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 117, 45, 13, 21));
            GameImageSourceMap.master.add("font_S", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 130, 44, 13, 22));
            GameImageSourceMap.master.add("font_T", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 143, 44, 13, 22));
            GameImageSourceMap.master.add("font_U", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 156, 44, 13, 22));
            GameImageSourceMap.master.add("font_V", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 169, 44, 13, 22));
            GameImageSourceMap.master.add("font_W", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 182, 44, 13, 22));
            GameImageSourceMap.master.add("font_X", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 195, 44, 13, 22));
            GameImageSourceMap.master.add("font_Y", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 208, 44, 13, 22));
            GameImageSourceMap.master.add("font_Z", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 221, 44, 13, 22));
            GameImageSourceMap.master.add("font_[", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 234, 44, 13, 22));
            GameImageSourceMap.master.add("font_]", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 0, 66, 13, 22));
            GameImageSourceMap.master.add("font_^", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 13, 66, 13, 22));
            GameImageSourceMap.master.add("font__", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 26, 66, 13, 22));
            GameImageSourceMap.master.add("font_`", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 39, 66, 13, 22));
            GameImageSourceMap.master.add("font_a", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 52, 66, 13, 22));
            GameImageSourceMap.master.add("font_b", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 65, 66, 13, 22));
            GameImageSourceMap.master.add("font_c", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 78, 66, 13, 22));
            GameImageSourceMap.master.add("font_d", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 91, 66, 13, 22));
            GameImageSourceMap.master.add("font_e", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 104, 66, 13, 22));
            GameImageSourceMap.master.add("font_f", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 117, 66, 13, 22));
            GameImageSourceMap.master.add("font_g", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 130, 66, 13, 22));
            GameImageSourceMap.master.add("font_h", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 143, 66, 13, 22));
            GameImageSourceMap.master.add("font_i", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 156, 66, 13, 22));
            GameImageSourceMap.master.add("font_j", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 169, 66, 13, 22));
            GameImageSourceMap.master.add("font_k", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 182, 66, 13, 22));
            GameImageSourceMap.master.add("font_l", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 195, 66, 13, 22));
            GameImageSourceMap.master.add("font_m", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 208, 66, 13, 22));
            GameImageSourceMap.master.add("font_n", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 221, 66, 13, 22));
            GameImageSourceMap.master.add("font_o", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 234, 67, 13, 21));
            GameImageSourceMap.master.add("font_p", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 247, 67, 13, 21));
            GameImageSourceMap.master.add("font_q", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 0, 88, 13, 22));
            GameImageSourceMap.master.add("font_r", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 13, 89, 13, 21));
            GameImageSourceMap.master.add("font_s", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 26, 89, 13, 21));
            GameImageSourceMap.master.add("font_t", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 39, 88, 13, 22));
            GameImageSourceMap.master.add("font_u", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 52, 88, 13, 22));
            GameImageSourceMap.master.add("font_v", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 65, 88, 13, 22));
            GameImageSourceMap.master.add("font_w", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 78, 88, 13, 22));
            GameImageSourceMap.master.add("font_x", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 91, 88, 13, 22));
            GameImageSourceMap.master.add("font_y", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 104, 88, 13, 22));
            GameImageSourceMap.master.add("font_z", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 117, 88, 13, 22));
            GameImageSourceMap.master.add("font_{", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 130, 88, 13, 22));
            GameImageSourceMap.master.add("font_}", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 156, 88, 13, 22));
            GameImageSourceMap.master.add("font_~", new GameImageSource(masterContent.Load<Texture2D>("sprite_font"), 169, 88, 13, 22));



            // Second glyph set under "font_ume_" plus the character, 28 pixels high with widths of
            // 11 to 13. drawString uses this set, and so does drawFixNumber through it. They
            // advance by the width of the "font_ume_A" entry for every character, so each glyph
            // sits in a fixed-width cell whatever its own width.
            GameImageSourceMap.master.add("font_ume_!", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 0, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_\"", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 13, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_#", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 26, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_$", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 39, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_%", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 52, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_&", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 65, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_'", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 78, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_(", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 91, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_)", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 104, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_*", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 117, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_+", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 130, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_,", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 143, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_-", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 156, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_.", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 169, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_/", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 182, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_0", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 195, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_1", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 208, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_2", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 221, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_3", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 234, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_4", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 247, 0, 13, 28));
            GameImageSourceMap.master.add("font_ume_5", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 0, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_6", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 13, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_7", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 26, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_8", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 39, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_9", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 52, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_:", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 65, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_;", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 78, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_<", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 91, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_=", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 104, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_>", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 117, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_?", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 130, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_@", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 143, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_A", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 157, 28, 11, 28));
            GameImageSourceMap.master.add("font_ume_B", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 169, 28, 12, 28));
            GameImageSourceMap.master.add("font_ume_C", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 182, 28, 12, 28));
            GameImageSourceMap.master.add("font_ume_D", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 195, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_E", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 208, 28, 11, 28));
            GameImageSourceMap.master.add("font_ume_F", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 221, 28, 12, 28));
            GameImageSourceMap.master.add("font_ume_G", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 234, 28, 11, 28));
            GameImageSourceMap.master.add("font_ume_H", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 247, 28, 13, 28));
            GameImageSourceMap.master.add("font_ume_I", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 0, 56, 12, 28));
            GameImageSourceMap.master.add("font_ume_J", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 13, 56, 13, 28));
            GameImageSourceMap.master.add("font_ume_K", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 26, 56, 11, 28));
            GameImageSourceMap.master.add("font_ume_L", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 39, 56, 11, 28));
            GameImageSourceMap.master.add("font_ume_M", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 52, 56, 13, 28));
            GameImageSourceMap.master.add("font_ume_N", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 65, 56, 11, 28));
            GameImageSourceMap.master.add("font_ume_O", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 78, 56, 11, 28));
            GameImageSourceMap.master.add("font_ume_P", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 91, 56, 13, 28));
            GameImageSourceMap.master.add("font_ume_Q", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 104, 56, 13, 28));
            GameImageSourceMap.master.add("font_ume_R", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 117, 56, 12, 28));
            GameImageSourceMap.master.add("font_ume_S", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 130, 56, 12, 28));
            GameImageSourceMap.master.add("font_ume_T", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 143, 56, 12, 28));
            GameImageSourceMap.master.add("font_ume_U", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 156, 56, 12, 28));
            GameImageSourceMap.master.add("font_ume_V", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 169, 56, 13, 28));
            GameImageSourceMap.master.add("font_ume_W", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 182, 56, 12, 28));
            GameImageSourceMap.master.add("font_ume_X", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 195, 56, 12, 28));
            GameImageSourceMap.master.add("font_ume_Y", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 208, 56, 12, 28));
            GameImageSourceMap.master.add("font_ume_Z", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 221, 56, 13, 28));
            GameImageSourceMap.master.add("font_ume_[", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 234, 56, 13, 28));
            GameImageSourceMap.master.add("font_ume_]", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 0, 84, 13, 28));
            GameImageSourceMap.master.add("font_ume_^", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 13, 84, 13, 28));
            GameImageSourceMap.master.add("font_ume__", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 26, 84, 12, 28));
            GameImageSourceMap.master.add("font_ume_`", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 39, 84, 13, 28));
            GameImageSourceMap.master.add("font_ume_a", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 53, 84, 11, 28));
            GameImageSourceMap.master.add("font_ume_b", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 65, 84, 12, 28));
            GameImageSourceMap.master.add("font_ume_c", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 78, 84, 12, 28));
            GameImageSourceMap.master.add("font_ume_d", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 91, 84, 13, 28));
            GameImageSourceMap.master.add("font_ume_e", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 104, 84, 11, 28));
            GameImageSourceMap.master.add("font_ume_f", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 117, 84, 12, 28));
            GameImageSourceMap.master.add("font_ume_g", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 130, 84, 11, 28));
            GameImageSourceMap.master.add("font_ume_h", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 143, 84, 13, 28));
            GameImageSourceMap.master.add("font_ume_i", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 156, 84, 12, 28));
            GameImageSourceMap.master.add("font_ume_j", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 169, 84, 13, 28));
            GameImageSourceMap.master.add("font_ume_k", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 182, 84, 11, 28));
            GameImageSourceMap.master.add("font_ume_l", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 195, 84, 11, 28));
            GameImageSourceMap.master.add("font_ume_m", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 208, 84, 13, 28));
            GameImageSourceMap.master.add("font_ume_n", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 221, 84, 11, 28));
            GameImageSourceMap.master.add("font_ume_o", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 234, 84, 11, 28));
            GameImageSourceMap.master.add("font_ume_p", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 247, 84, 13, 28));
            GameImageSourceMap.master.add("font_ume_q", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 0, 112, 13, 28));
            GameImageSourceMap.master.add("font_ume_r", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 13, 112, 12, 28));
            GameImageSourceMap.master.add("font_ume_s", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 26, 112, 12, 28));
            GameImageSourceMap.master.add("font_ume_t", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 39, 112, 12, 28));
            GameImageSourceMap.master.add("font_ume_u", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 52, 112, 12, 28));
            GameImageSourceMap.master.add("font_ume_v", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 65, 112, 13, 28));
            GameImageSourceMap.master.add("font_ume_w", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 78, 112, 12, 28));
            GameImageSourceMap.master.add("font_ume_x", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 91, 112, 12, 28));
            GameImageSourceMap.master.add("font_ume_y", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 104, 112, 12, 28));
            GameImageSourceMap.master.add("font_ume_z", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 117, 112, 13, 28));
            GameImageSourceMap.master.add("font_ume_{", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 130, 112, 13, 28));
            GameImageSourceMap.master.add("font_ume_}", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 156, 112, 13, 28));
            GameImageSourceMap.master.add("font_ume_~", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_ume"), 169, 112, 13, 28));



            // Larger glyph set under "font_big_" plus the character, mostly 18 by 29 pixels.
            // drawFixNumberScore draws from it, using the width of "font_big_A" as its fixed
            // advance.
            GameImageSourceMap.master.add("font_big_!", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 0, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_\"", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 18, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_#", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 36, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_$", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 54, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_%", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 72, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_&", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 90, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_'", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 108, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_(", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 126, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_)", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 144, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_*", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 162, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_+", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 180, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_,", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 198, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_-", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 216, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_.", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 234, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_/", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 252, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_0", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 270, 0, 18, 29));
            GameImageSourceMap.master.add("font_big_1", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 289, 0, 16, 29));
            GameImageSourceMap.master.add("font_big_2", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 306, 0, 17, 29));
            GameImageSourceMap.master.add("font_big_3", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 325, 0, 17, 29));
            GameImageSourceMap.master.add("font_big_4", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 343, 0, 17, 29));
            GameImageSourceMap.master.add("font_big_5", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 0, 30, 18, 28));
            GameImageSourceMap.master.add("font_big_6", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 18, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_7", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 36, 30, 17, 28));
            GameImageSourceMap.master.add("font_big_8", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 54, 32, 18, 26));
            GameImageSourceMap.master.add("font_big_9", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 72, 30, 18, 28));
            GameImageSourceMap.master.add("font_big_:", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 90, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_;", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 108, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_<", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 126, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_=", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 144, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_>", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 162, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_?", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 180, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_@", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 198, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_A", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 216, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_B", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 234, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_C", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 252, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_D", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 270, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_E", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 288, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_F", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 306, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_G", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 324, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_H", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 342, 29, 18, 29));
            GameImageSourceMap.master.add("font_big_I", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 0, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_J", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 18, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_K", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 36, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_L", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 54, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_M", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 72, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_N", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 90, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_O", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 108, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_P", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 126, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_Q", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 144, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_R", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 162, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_S", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 180, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_T", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 198, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_U", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 216, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_V", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 234, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_W", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 252, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_X", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 270, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_Y", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 288, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_Z", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 306, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_[", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 324, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_]", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 342, 58, 18, 29));
            GameImageSourceMap.master.add("font_big_^", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 13, 87, 18, 29));
            GameImageSourceMap.master.add("font_big__", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 18, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_`", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 36, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_a", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 54, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_b", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 72, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_c", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 90, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_d", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 108, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_e", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 126, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_f", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 144, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_g", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 162, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_h", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 180, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_i", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 198, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_j", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 216, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_k", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 234, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_l", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 252, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_m", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 270, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_n", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 288, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_o", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 306, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_p", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 324, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_q", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 342, 87, 18, 29));
            GameImageSourceMap.master.add("font_big_r", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 13, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_s", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 18, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_t", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 36, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_u", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 54, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_v", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 72, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_w", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 90, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_x", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 108, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_y", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 126, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_z", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 144, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_{", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 162, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_}", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 180, 116, 18, 29));
            GameImageSourceMap.master.add("font_big_~", new GameImageSource(masterContent.Load<Texture2D>("sprite_font_big"), 342, 116, 18, 29));



            // Digit strip number1: ten cells of 25 by 54 pixels, stepping 26 pixels from x = 1,
            // keyed "number1_0" to "number1_9". drawStringForElementStone draws only from this
            // set, so its text should hold only digits and spaces.
            GameImageSourceMap.master.add("number1_0", new GameImageSource(masterContent.Load<Texture2D>("number1"), 1, 0, 25, 54));
            GameImageSourceMap.master.add("number1_1", new GameImageSource(masterContent.Load<Texture2D>("number1"), 27, 0, 25, 54));
            GameImageSourceMap.master.add("number1_2", new GameImageSource(masterContent.Load<Texture2D>("number1"), 53, 0, 25, 54));
            GameImageSourceMap.master.add("number1_3", new GameImageSource(masterContent.Load<Texture2D>("number1"), 79, 0, 25, 54));
            GameImageSourceMap.master.add("number1_4", new GameImageSource(masterContent.Load<Texture2D>("number1"), 105, 0, 25, 54));
            GameImageSourceMap.master.add("number1_5", new GameImageSource(masterContent.Load<Texture2D>("number1"), 131, 0, 25, 54));
            GameImageSourceMap.master.add("number1_6", new GameImageSource(masterContent.Load<Texture2D>("number1"), 157, 0, 25, 54));
            GameImageSourceMap.master.add("number1_7", new GameImageSource(masterContent.Load<Texture2D>("number1"), 183, 0, 25, 54));
            GameImageSourceMap.master.add("number1_8", new GameImageSource(masterContent.Load<Texture2D>("number1"), 209, 0, 25, 54));
            GameImageSourceMap.master.add("number1_9", new GameImageSource(masterContent.Load<Texture2D>("number1"), 235, 0, 25, 54));

            // number2 and number3 share one layout, ten 25 by 75 cells at the same positions.
            // drawStringForCombo can therefore switch between them for the same string without
            // changing spacing, and it measures with "number2_0" either way.
            GameImageSourceMap.master.add("number2_0", new GameImageSource(masterContent.Load<Texture2D>("number2"), 1, 0, 25, 75));
            GameImageSourceMap.master.add("number2_1", new GameImageSource(masterContent.Load<Texture2D>("number2"), 27, 0, 25, 75));
            GameImageSourceMap.master.add("number2_2", new GameImageSource(masterContent.Load<Texture2D>("number2"), 53, 0, 25, 75));
            GameImageSourceMap.master.add("number2_3", new GameImageSource(masterContent.Load<Texture2D>("number2"), 79, 0, 25, 75));
            GameImageSourceMap.master.add("number2_4", new GameImageSource(masterContent.Load<Texture2D>("number2"), 105, 0, 25, 75));
            GameImageSourceMap.master.add("number2_5", new GameImageSource(masterContent.Load<Texture2D>("number2"), 131, 0, 25, 75));
            GameImageSourceMap.master.add("number2_6", new GameImageSource(masterContent.Load<Texture2D>("number2"), 157, 0, 25, 75));
            GameImageSourceMap.master.add("number2_7", new GameImageSource(masterContent.Load<Texture2D>("number2"), 183, 0, 25, 75));
            GameImageSourceMap.master.add("number2_8", new GameImageSource(masterContent.Load<Texture2D>("number2"), 209, 0, 25, 75));
            GameImageSourceMap.master.add("number2_9", new GameImageSource(masterContent.Load<Texture2D>("number2"), 235, 0, 25, 75));

            GameImageSourceMap.master.add("number3_0", new GameImageSource(masterContent.Load<Texture2D>("number3"), 1, 0, 25, 75));
            GameImageSourceMap.master.add("number3_1", new GameImageSource(masterContent.Load<Texture2D>("number3"), 27, 0, 25, 75));
            GameImageSourceMap.master.add("number3_2", new GameImageSource(masterContent.Load<Texture2D>("number3"), 53, 0, 25, 75));
            GameImageSourceMap.master.add("number3_3", new GameImageSource(masterContent.Load<Texture2D>("number3"), 79, 0, 25, 75));
            GameImageSourceMap.master.add("number3_4", new GameImageSource(masterContent.Load<Texture2D>("number3"), 105, 0, 25, 75));
            GameImageSourceMap.master.add("number3_5", new GameImageSource(masterContent.Load<Texture2D>("number3"), 131, 0, 25, 75));
            GameImageSourceMap.master.add("number3_6", new GameImageSource(masterContent.Load<Texture2D>("number3"), 157, 0, 25, 75));
            GameImageSourceMap.master.add("number3_7", new GameImageSource(masterContent.Load<Texture2D>("number3"), 183, 0, 25, 75));
            GameImageSourceMap.master.add("number3_8", new GameImageSource(masterContent.Load<Texture2D>("number3"), 209, 0, 25, 75));
            GameImageSourceMap.master.add("number3_9", new GameImageSource(masterContent.Load<Texture2D>("number3"), 235, 0, 25, 75));

            GameImageSourceMap.master.add("hit", new GameImageSource(masterContent.Load<Texture2D>("hit")));


            // Starts the fade counter at zero. next resets it again, so no fade is in progress
            // before the first transition.
            effectCnt = 0;

            // The sprite renderer and the post effects get the same viewport size as the
            // off-screen target. Bloom is set up according to useBloomFlag as it stands at this
            // moment.
            Sprite2D.init(graphicsDevice, masterContent, screenWidth, screenHeight);
            BloomPostEffect.init(graphicsDevice, masterContent, screenWidth, screenHeight, useBloomFlag);
            ShockBlurEffect.init(graphicsDevice, masterContent, screenWidth, screenHeight);
            WaveEffect.init(graphicsDevice, masterContent, screenWidth, screenHeight);


            // EffectManager.init runs before any XML effect set is registered further down. The
            // old-style particle, ring and ray effects are initialised right after it.
            EffectManager.init(masterContent);
            OldParticleEffect.init();
            OldRingEffect.init();
            OldRayEffect.init();


            // Each manager is sized for the screen with a capacity of 500000 or 100000 and
            // additive drawing. This has to happen before the texture-specific data below is
            // created on them.
            lowVertexEffectManager.init(graphicsDevice, screenWidth, screenHeight, 500000, VertexEffectManager.DrawMode.ADD);
            lowBloomVertexEffectManager.init(graphicsDevice, screenWidth, screenHeight, 500000, VertexEffectManager.DrawMode.ADD);
            highVertexEffectManager.init(graphicsDevice, screenWidth, screenHeight, 500000, VertexEffectManager.DrawMode.ADD); //ヘビィ
            backgroundEffectManager.init(graphicsDevice, screenWidth, screenHeight, 100000, VertexEffectManager.DrawMode.ADD); //背景
            outsideEffectManager.init(graphicsDevice, screenWidth, screenHeight, 100000, VertexEffectManager.DrawMode.ADD); //上に表示


            //VertexManager初期化
            lowVertexEffectManager.createVertexManagerData(GameImageSourceMap.master.get("ring01"), 10000);
            // Adds per-texture data to chosen managers, each with its own count. Textures are
            // looked up by key in the master map, so those keys must be registered before this
            // runs.
            lowVertexEffectManager.createVertexManagerData(GameImageSourceMap.master.get("ring01_r"), 10000);
            lowVertexEffectManager.createVertexManagerData(GameImageSourceMap.master.get("ring02"), 10000);
            lowVertexEffectManager.createVertexManagerData(GameImageSourceMap.master.get("line_effect01"), 10000);
            lowVertexEffectManager.createVertexManagerData(GameImageSourceMap.master.get("magic_tex"), 5000);
            lowBloomVertexEffectManager.createVertexManagerData(GameImageSourceMap.master.get("laser_y1"), 50000 * 1);
            lowBloomVertexEffectManager.createVertexManagerData(GameImageSourceMap.master.get("laser_y2"), 50000 * 1);

            // The thunder texture is set up on backgroundEffectManager, the manager that priority
            // 5 data is routed to below. maru001 and the two laser textures go on
            // lowBloomVertexEffectManager.
            backgroundEffectManager.createVertexManagerData(GameImageSourceMap.master.get("thunder"), 50000 * 1);
            lowBloomVertexEffectManager.createVertexManagerData(GameImageSourceMap.master.get("maru001"), 50000  * 1);


            // Loads every effect definition. Each XML file becomes an EffectSet, and all of its
            // entries are bound to a vertex manager and a shared effect implementation before the
            // set is registered.
            EffectSet effectSet = null;
            // Directory.GetFiles resolves the relative path against the current working directory
            // and also searches subfolders. It throws if the folder is missing, which would abort
            // init before input and the first canvas are set up.
            foreach (string path in System.IO.Directory.GetFiles(@"Content/effect/", "*.xml", System.IO.SearchOption.AllDirectories)) {
                effectSet = EffectSet.load(path);
                foreach (EffectSetData data in effectSet.effectSetDataList) {
                    // Maps priority numbers to managers: 0 to low, 1 and 3 to low-bloom, 2 to
                    // high, 5 to background, 6 to outside. Any other value, 4 included, leaves
                    // vertexEffectManager unchanged.
                    if (data.data.vertexEffectManagerPriority == 0) {
                        data.data.vertexEffectManager = lowVertexEffectManager;
                    } else if (data.data.vertexEffectManagerPriority == 1) {
                        data.data.vertexEffectManager = lowBloomVertexEffectManager;
                    } else if (data.data.vertexEffectManagerPriority == 2) {
                        data.data.vertexEffectManager = highVertexEffectManager;
                    } else if (data.data.vertexEffectManagerPriority == 3) {
                        data.data.vertexEffectManager = lowBloomVertexEffectManager;
                    } else if (data.data.vertexEffectManagerPriority == 5) {
                        data.data.vertexEffectManager = backgroundEffectManager;
                    } else if (data.data.vertexEffectManagerPriority == 6) {
                        data.data.vertexEffectManager = outsideEffectManager;
                    }

                    // Pairs each data type with the single shared instance of its effect class,
                    // checked in this order. Data of any other type keeps whatever instance it
                    // already had.
                    if (data.data is ParticleEffectData) {
                        data.instance = ParticleEffect.instance;
                    } else if (data.data is RingEffectData) {
                        data.instance = RingEffect.instance;
                    } else if (data.data is RayEffectData) {
                        data.instance = RayEffect.instance;
                    } else if (data.data is BallEffectData) {
                        data.instance = BallEffect.instance;
                    } else if (data.data is ThunderEffectData) {
                        data.instance = ThunderEffect.instance;
                    }
                }
                // Each set is registered on its own, only after all of its entries have been
                // bound.
                EffectManager.regist(effectSet); //効果読み込み
            }


            // The shake object starts at the origin, so frames are drawn unshifted when no shake
            // runs. shake later re-initialises this same mover instead of creating a new one.
            shakeGO.pos.X = 0;
            shakeGO.pos.Y = 0;
            shakeGO.moverInfo = MoverInfo.setMoverInfo(ShakeMover.create(0, 0, 1, 20, 30, 8), shakeGO);


            // The keyboard device is always created and registered. useDirectInput decides both
            // which pad device is created and which one is passed to InputManager.regist.
            keyboardInputDevice = new KeyboardInputDevice();
            if (useDirectInput) {
                directXPadInputDevice = new DirectXPadInputDevice();
            } else {
                winPadInputDevice = new WinPadInputDevice();
            }
            xboxInputDevice = new XboxInputDevice();
            InputManager.regist(keyboardInputDevice);
            if (useDirectInput) {
                InputManager.regist(directXPadInputDevice);
            } else {
                InputManager.regist(winPadInputDevice);
            }

            masterContentInitFlag = false;

            // Util.randReset is called here, again on the loader thread just before the new
            // canvas's init, and again on the main thread just before the new canvas's initSound.
            Util.randReset();

            // The first canvas goes through the same loader path as every later one. "init"
            // selects the variant without fades: the loading effect appears at once and the canvas
            // starts with no fade-in.
            next(initCanvas, "init");
        }
        /// <summary>
        /// Starts a scene change to nextCanvas. effectDiv is only ever compared with "init": that
        /// value skips both fades, while any other string first fades out the current canvas.
        /// runInit loads the new canvas on a new thread, while action and paint keep running on the
        /// caller's thread and poll the shared flags.
        /// </summary>
        public static void next(GameCanvas nextCanvas, string effectDiv) {
            // Stops any running shake, so the fade and loading frames are drawn without an offset.
            shakeGO.movingFlag = false;
            // initFlag is set before the loader thread exists, so action's WAIT branch cannot take
            // a load that has not started for one that has finished.
            initFlag = true;
            effectCnt = 0;
            GameManager.effectDiv = effectDiv;
            GameManager.nextCanvas = nextCanvas;
            // On "init" there may be no canvas to fade out. Effects are wiped, the loading effect
            // is spawned at (640, 530), and the state goes straight to WAIT.
            if (effectDiv == "init") {
                EffectManager.deleteEffectAll(false); //変更開始時に全部消す
                EffectManager.effect("now_loading", 640f, 530f, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                changeEffectFlag = CHANGE_EFFECT_WAIT;
            } else {
                // Otherwise the current canvas stays on screen under a darkening overlay until
                // action reaches the end of the fade.
                changeEffectFlag = CHANGE_EFFECT_OUT;
            }

            // Every call starts a new thread. runInit reads nextCanvas from the static field set
            // above rather than from a parameter.
            ThreadStart processB = new ThreadStart(GameManager.runInit);
            Thread threadB = new Thread(processB);
            threadB.Start();
        }
        /// <summary>
        /// Body of the loader thread. It waits out the fade, tears down the old canvas and its
        /// assets, gives the new canvas a fresh ContentManager and calls its init. It then clears
        /// initFlag so action on the main thread can swap the canvas in.
        /// </summary>
        public static void runInit() {
            // Polls every 10 ms until action moves the state off OUT. The wait matters because
            // paint still draws the current canvas during OUT. Once in WAIT, neither action nor
            // paint touches canvas, so it can be destroyed here.
            while (GameManager.changeEffectFlag == CHANGE_EFFECT_OUT) {
                Thread.Sleep(10);
            }

            // canvas is null only before the first scene has been swapped in, so the first "init"
            // transition skips teardown.
            if (canvas != null) {
                canvas.destroy();
                canvasContent.Unload();
            }

            // Each scene gets its own ContentManager rooted at "Content", so unloading it drops
            // that scene's assets and no others.
            canvasContent = new ContentManager(services, "Content");
            Util.randReset();
            // The new canvas loads its content on this thread. canvas still refers to the old,
            // destroyed object until action swaps in the new one, but the WAIT state never uses
            // it.
            nextCanvas.init(canvasContent);
            // This write signals completion. action's WAIT branch checks it before assigning
            // canvas = nextCanvas, so it must stay after nextCanvas.init.
            initFlag = false;
        }

        /// <summary>
        /// Update step. Input is polled first in every state, then the transition state decides
        /// whether the canvas runs. During OUT and WAIT the canvas is frozen; during IN it runs
        /// while the overlay lifts; in NONE it runs alongside the shake mover.
        /// </summary>
        public static void action() {
            InputManager.input();
            // Fade-out: only sound and the fade counter advance here.
            if (changeEffectFlag == CHANGE_EFFECT_OUT) {
                SoundManager.update();

                // 255 / effectTime is integer division: 255 / 20 = 12, so the test is 12 *
                // effectCnt < 255. effectCnt climbs by 1 per call up to 22, because 12 * 21 = 252
                // still passes and 12 * 22 = 264 does not. The call after that ends the fade.
                if (255 / effectTime * effectCnt < 255) {
                    effectCnt++;
                } else {
                    // At full darkness, all effects and old particles are cleared and the loading
                    // effect is spawned. The state then moves to WAIT, which also releases the
                    // loader thread polling in runInit.
                    EffectManager.deleteEffectAll(false);
                    OldParticleEffect.clear();
                    EffectManager.effect("now_loading", 640f, 530f, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                    changeEffectFlag = CHANGE_EFFECT_WAIT;
                }

                // Returning here skips the canvas's own action, so the outgoing scene stays frozen
                // while it darkens.
                return;
            } else if (changeEffectFlag == CHANGE_EFFECT_WAIT) {
                // initFlag false means runInit has finished nextCanvas.init. The new canvas then
                // becomes current, and its sound is set up here on the main thread.
                if (initFlag == false) {
                    Util.randReset();
                    canvas = nextCanvas;
                    canvas.initSound();
                    // The "init" transition goes straight to normal running with no fade-in. Other
                    // transitions enter IN with effectCnt still at 22 from the fade-out, so the
                    // fade-in takes as many calls.
                    if (effectDiv == "init") {
                        changeEffectFlag = CHANGE_EFFECT_NONE;
                    } else {
                        changeEffectFlag = CHANGE_EFFECT_IN;
                    }

                    // deleteEffectAll is called with true here, once the swap has happened, and
                    // with false where a transition starts.
                    EffectManager.deleteEffectAll(true);
                } else {
                    // While loading, only the effect system runs, which keeps the loading effect
                    // animated.
                    EffectManager.action();
                }

                return;
            } else if (changeEffectFlag == CHANGE_EFFECT_IN) {
                // Counts effectCnt down by one per call, and returns the state to NONE once it is
                // already 0. Starting from 22, that takes 22 decrements plus one more call.
                if (effectCnt > 0) {
                    effectCnt--;
                } else {
                    changeEffectFlag = CHANGE_EFFECT_NONE;
                }

                // Unlike OUT, the incoming canvas runs during the fade-in, but the shake mover
                // does not advance here.
                canvas.action();

                SoundManager.update();
                return;
            }

            // The mover advances shakeGO.pos once per call, and its return value decides whether
            // the shake keeps running. Once it returns false, paint stops applying the offset.
            if (shakeGO.movingFlag) {
                shakeGO.movingFlag = shakeGO.moverInfo.handler.move(shakeGO.moverInfo);
            }

            // Normal running: the canvas acts, then SoundManager.update runs, in the same order as
            // during IN.
            canvas.action();

            SoundManager.update();
        }

        /// <summary>
        /// Draws one frame according to the transition state. Except in WAIT, the canvas paints
        /// into offScreen, and that texture is then drawn to the back buffer at the screen centre.
        /// This lets fade overlays and the shake offset act on the whole picture.
        /// </summary>
        public static void paint() {
            // Fade-out: the old canvas is drawn first, then a screen-sized overlay whose alpha
            // follows effectCnt is drawn over it inside the off-screen target.
            if (changeEffectFlag == CHANGE_EFFECT_OUT) {
                graphicsDevice.SetRenderTarget(offScreen);
                canvas.paint();

                Sprite2D.begin(Sprite2D.ALPHA);
                // Uses the same 12 * effectCnt step as action: 0 at the start and 252 at effectCnt
                // 21. The byte stays 255 once the product reaches 255, so the cast never sees a
                // larger value.
                byte sa = 255;
                if (255 / effectTime * effectCnt < 255) {
                    sa = (byte)(255 / effectTime * effectCnt);
                }
                // masterWhite is drawn at the screen centre with a screenWidth by screenHeight
                // rectangle, colour 0, 0, 0 and alpha sa. The scene therefore darkens as effectCnt
                // rises.
                Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, screenWidth / 2.0f, screenHeight / 2.0f, 0, 0, screenWidth, screenHeight, 0, 0, 0, sa, 0, 0, 0, 1, 1);
                Sprite2D.end();
                // The back buffer (null) must be bound again before offScreen is drawn, because a
                // render target cannot be sampled while it is bound.
                graphicsDevice.SetRenderTarget(null);
                Sprite2D.begin(Sprite2D.NONE);
                offTex = offScreen;
                Sprite2D.drawImage(offTex, GameManager.screenWidth / 2.0f, GameManager.screenHeight / 2.0f);
                Sprite2D.end();
                return;
            } else if (changeEffectFlag == CHANGE_EFFECT_WAIT) {
                // During loading, the canvas is not drawn at all. The screen is cleared to black,
                // and only the effect system and the "Now Loading" text are shown, which is why
                // runInit can destroy the old canvas meanwhile.
                graphicsDevice.Clear(Color.Black);
                GameManager.lowVertexEffectManager.begin();
                EffectManager.paint();
                GameManager.lowVertexEffectManager.end();

                Sprite2D.begin(Sprite2D.ALPHA);
                // Left-anchored at x = 500 with scale 2, so each character cell is twice the width
                // of the "font_ume_A" entry.
                GameManager.drawString(@"Now Loading", 500, 525, 255, 255, 255, 255, 2, LEFT);
                Sprite2D.end();
                return;
            } else if (changeEffectFlag == CHANGE_EFFECT_IN) {
                // Fade-in: the same layout as the fade-out, except that the overlay is skipped
                // once effectCnt reaches 0.
                graphicsDevice.SetRenderTarget(offScreen);
                canvas.paint();
                if (effectCnt > 0) {
                    if (255 / effectTime * effectCnt > 0) {
                        Sprite2D.begin(Sprite2D.ALPHA);
                        byte sa = 255;
                        // At the start of the fade-in effectCnt is 22, and 12 * 22 = 264, so sa
                        // stays 255 and the first frame is fully covered. After that, sa drops by
                        // 12 per call.
                        if (255 / effectTime * effectCnt <= 255) {
                            sa = (byte)(255 / effectTime * effectCnt);
                        }
                        Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, screenWidth / 2.0f, screenHeight / 2.0f, 0, 0, screenWidth, screenHeight, 0, 0, 0, sa, 0, 0, 0, 1, 1);
                        Sprite2D.end();
                    }
                }
                graphicsDevice.SetRenderTarget(null);
                Sprite2D.begin(Sprite2D.NONE);
                offTex = offScreen;
                Sprite2D.drawImage(offTex, GameManager.screenWidth / 2.0f, GameManager.screenHeight / 2.0f);
                Sprite2D.end();
                return;
            }

            // While shaking, the off-screen frame is drawn shifted by shakeGO.pos over a back
            // buffer cleared to a fixed colour. That colour fills the strip the shift uncovers.
            if (shakeGO.movingFlag) {
                graphicsDevice.SetRenderTarget(offScreen);
                canvas.paint();
                graphicsDevice.SetRenderTarget(null);
                Sprite2D.begin(Sprite2D.NONE);
                offTex = offScreen;
                graphicsDevice.Clear(new Color(146, 195, 225));
                Sprite2D.drawImage(
                        offTex,
                        GameManager.screenWidth / 2.0f + shakeGO.pos.X,
                        GameManager.screenHeight / 2.0f + shakeGO.pos.Y
                );
                Sprite2D.end();
            } else {
                // Without a shake, the frame is drawn at the centre. The clear is the same, so the
                // two paths differ only in the offset.
                graphicsDevice.SetRenderTarget(offScreen);
                canvas.paint();
                graphicsDevice.SetRenderTarget(null);
                Sprite2D.begin(Sprite2D.NONE);
                offTex = offScreen;
                graphicsDevice.Clear(new Color(146, 195, 225));
                Sprite2D.drawImage(
                        offTex,
                        GameManager.screenWidth / 2.0f,
                        GameManager.screenHeight / 2.0f
                );
                Sprite2D.end();
            }
        }

        /// <summary>
        /// Draws msg as a monospaced line of "font_ume_" glyphs. Each character gets a cell as wide
        /// as the "font_ume_A" entry times scale, and glyphs are placed by their centres. Each
        /// character is looked up as "font_ume_" plus that character, so only characters registered
        /// in init have an image.
        /// </summary>
        public static void drawString(String msg, float x, float y, byte r, byte g, byte b, byte a, float scale, int anchor) {
            float msgWidth = GameImageSourceMap.master.get("font_ume_A").width * scale;
            float msgWidthAll = msgWidth * msg.Length;

            for (int i = 0; i < msg.Length; i++) {
                // A space draws nothing but still takes up its cell, because i keeps counting.
                if (msg[i] == ' ') {
                    continue;
                }

                GameImageSource gis = GameImageSourceMap.master.get("font_ume_" + msg[i]);
                float fix = 0;
                // Centre of cell i for each anchor. Example with cell width 10, three characters
                // and x = 100: LEFT gives 105, 115, 125; CENTER gives 90, 100, 110; RIGHT gives
                // 75, 85, 95.
                if (anchor == GameManager.LEFT) {
                    fix = x + msgWidth / 2 + msgWidth * i;
                } else if (anchor == GameManager.CENTER) {
                    fix = x - msgWidthAll / 2 + msgWidth / 2 + msgWidth * i;
                } else if (anchor == GameManager.RIGHT) {
                    fix = x - msgWidthAll + msgWidth / 2 + msgWidth * i;
                }

                Sprite2D.drawImage(
                        gis.image,
                        fix,
                        y,
                        gis.srcRect.Value.X,
                        gis.srcRect.Value.Y,
                        gis.srcRect.Value.Width,
                        gis.srcRect.Value.Height,
                        r, g, b, a,
                        0, 0, 0,
                        scale, scale
                );
            }
        }

        /// <summary>
        /// Shorthand for drawString in opaque white at scale 1.
        /// </summary>
        public static void drawString(String msg, float x, float y, int anchor) {
            GameManager.drawString(msg, x, y, 255, 255, 255, 255, 1f, anchor);
        }

        /// <summary>
        /// Zero-pads num to at least size digits using the "D" format: 42 with size 5 gives
        /// "00042". Longer numbers are not cut, so 123456 with size 3 stays "123456", and negatives
        /// keep a leading minus.
        /// </summary>
        public static void drawFixNumber(long num, int size, float x, float y, int anchor) {
            drawString(String.Format("{0:D" + size + "}", num), x, y, anchor);
        }

        /// <summary>
        /// Same padding as above, with a chosen colour and alpha, at scale 1.
        /// </summary>
        public static void drawFixNumber(long num, int size, float x, float y, byte r, byte g, byte b, byte a, int anchor) {
            drawString(String.Format("{0:D" + size + "}", num), x, y, r, g, b, a, 1f, anchor);
        }

        /// <summary>
        /// Score variant of drawFixNumber. It uses the same padded formatting but draws with the
        /// "font_big_" glyphs, in a fixed cell as wide as the "font_big_A" entry times scale.
        /// </summary>
        public static void drawFixNumberScore(long num, int size, float x, float y, byte r, byte g, byte b, byte a, float scale, int anchor) {
            String msg = String.Format("{0:D" + size + "}", num);
            float msgWidth = GameImageSourceMap.master.get("font_big_A").width * scale;
            float msgWidthAll = msgWidth * msg.Length;

            for (int i = 0; i < msg.Length; i++) {
                if (msg[i] == ' ') {
                    continue;
                }

                GameImageSource gis = GameImageSourceMap.master.get("font_big_" + msg[i]);
                float fix = 0;
                if (anchor == GameManager.LEFT) {
                    fix = x + msgWidth / 2 + msgWidth * i;
                } else if (anchor == GameManager.CENTER) {
                    fix = x - msgWidthAll / 2 + msgWidth / 2 + msgWidth * i;
                } else if (anchor == GameManager.RIGHT) {
                    fix = x - msgWidthAll + msgWidth / 2 + msgWidth * i;
                }

                // Only the '8' glyph is drawn one scaled pixel lower; every other character uses y
                // unchanged.
                if (msg[i] == '8') {
                    Sprite2D.drawImage(
                            gis.image,
                            fix,
                            y + 1 * scale,
                            gis.srcRect.Value.X,
                            gis.srcRect.Value.Y,
                            gis.srcRect.Value.Width,
                            gis.srcRect.Value.Height,
                            r, g, b, a,
                            0, 0, 0,
                            scale, scale
                    );
                } else {
                    Sprite2D.drawImage(
                            gis.image,
                            fix,
                            y,
                            gis.srcRect.Value.X,
                            gis.srcRect.Value.Y,
                            gis.srcRect.Value.Width,
                            gis.srcRect.Value.Height,
                            r, g, b, a,
                            0, 0, 0,
                            scale, scale
                    );
                }
            }
        }

        /// <summary>
        /// Draws msg with the "number1_" digit images, in cells as wide as "number1_0" times scale.
        /// Only digits have keys in that set, and spaces are skipped as in drawString.
        /// </summary>
        public static void drawStringForElementStone(String msg, float x, float y, byte r, byte g, byte b, byte a, float scale, int anchor) {
            float msgWidth = GameImageSourceMap.master.get("number1_0").width * scale;
            float msgWidthAll = msgWidth * msg.Length;

            for (int i = 0; i < msg.Length; i++) {
                if (msg[i] == ' ') {
                    continue;
                }

                GameImageSource gis = GameImageSourceMap.master.get("number1_" + msg[i]);
                float fix = 0;
                if (anchor == GameManager.LEFT) {
                    fix = x + msgWidth / 2 + msgWidth * i;
                } else if (anchor == GameManager.CENTER) {
                    fix = x - msgWidthAll / 2 + msgWidth / 2 + msgWidth * i;
                } else if (anchor == GameManager.RIGHT) {
                    fix = x - msgWidthAll + msgWidth / 2 + msgWidth * i;
                }

                Sprite2D.drawImage(
                        gis.image,
                        fix,
                        y,
                        gis.srcRect.Value.X,
                        gis.srcRect.Value.Y,
                        gis.srcRect.Value.Width,
                        gis.srcRect.Value.Height,
                        r, g, b, a,
                        0, 0, 0,
                        scale, scale
                );
            }
        }

        /// <summary>
        /// Digit drawer for the number2 and number3 sets. The fix parameter only picks the set:
        /// true for number2, false for number3. fixValue is the cell centre, computed as in
        /// drawString.
        /// </summary>
        public static void drawStringForCombo(String msg, float x, float y, byte r, byte g, byte b, byte a, float scale, int anchor, bool fix) {
            float msgWidth = GameImageSourceMap.master.get("number2_0").width * scale;
            float msgWidthAll = msgWidth * msg.Length;

            for (int i = 0; i < msg.Length; i++) {
                if (msg[i] == ' ') {
                    continue;
                }

                GameImageSource gis = null;
                if (fix) {
                    gis = GameImageSourceMap.master.get("number2_" + msg[i]);
                } else {
                    gis = GameImageSourceMap.master.get("number3_" + msg[i]);
                }

                float fixValue = 0;
                if (anchor == GameManager.LEFT) {
                    fixValue = x + msgWidth / 2 + msgWidth * i;
                } else if (anchor == GameManager.CENTER) {
                    fixValue = x - msgWidthAll / 2 + msgWidth / 2 + msgWidth * i;
                } else if (anchor == GameManager.RIGHT) {
                    fixValue = x - msgWidthAll + msgWidth / 2 + msgWidth * i;
                }
                Sprite2D.drawImage(
                        gis.image,
                        fixValue,
                        y,
                        gis.srcRect.Value.X,
                        gis.srcRect.Value.Y,
                        gis.srcRect.Value.Width,
                        gis.srcRect.Value.Height,
                        r, g, b, a,
                        0, 0, 0,
                        scale, scale
                );
            }
        }
        /// <summary>
        /// Maps ShootingInfo.enemyBulletNow to a multiplier of 1, 2, 4, 8 or 16 through the line m
        /// = 262 * b / 100 - 147. lvScale is 1, so b equals enemyBulletNow.
        /// </summary>
        public static int getBulletLevel() {
            float lvScale = 1;
            float baseBullet = ShootingInfo.enemyBulletNow * lvScale;

            // Examples: b = 0 gives m = -147; b = 50 gives 131 - 147 = -16; b = 100 gives 262 -
            // 147 = 115. Anything above 115 is capped at 115, which still falls in the top band.
            float m = 262 * baseBullet / 100 - 147;
            if (m > 115) {
                m = 115;
            }

            // Band edges in terms of b: above about 90.5 gives 16, above about 64.9 gives 8, above
            // about 37.0 gives 4, above about 7.6 gives 2, and anything lower gives 1. So b = 50,
            // where m = -16, returns 4.
            if (m > 90) {
                return 16;
            } else if (m > 23) {
                return 8;
            } else if (m > -50) {
                return 4;
            } else if (m > -127) {
                return 2;
            } else {
                return 1;
            }
        }
        /// <summary>
        /// Adds to ShootingInfo.score. The amount is elementPow percent of enemyScore, divided by
        /// (continueCount - nowContinueCount + 1), floored at 1, then multiplied by 10 and
        /// truncated to long.
        /// </summary>
        public static void score(int enemyScore) {
            // Example: elementPow 200, enemyScore 50 and equal continue counts give 200 * 0.01 *
            // 50 / 1 = 100, so 1000 is added. With continueCount two above nowContinueCount, the
            // divisor is 3, giving 33.33 * 10 and adding 333. A result below 1 still adds 10.
            ShootingInfo.score += (long)((Math.Max(1, ShootingInfo.elementPow * 0.01f * enemyScore / (ShootingInfo.saveInfo.continueCount - ShootingInfo.nowContinueCount + 1))) * 10);
        }

        /// <summary>
        /// Boss bullet power: a term from the two crystal combo counts plus a term from
        /// enemyBulletTotal, each truncated and floored at 1, multiplied by getBulletLevel.
        /// </summary>
        public static long getBossBulletPow() {
            int powLv = getBulletLevel();

            // Example: combo counts summing to 35 give (int)3.5 = 3, and enemyBulletTotal 2500
            // gives (int)2.5 = 2, so powValue is 5. At bullet level 4 the result is 20. The
            // smallest possible result is 1 + 1 = 2, at level 1.
            long powValue = Math.Max(1, (int)((ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.1f)) + Math.Max(1, (int)(ShootingInfo.enemyBulletTotal * 0.001f));

            return powValue * powLv;
        }
        /// <summary>
        /// Boss power scales the object's elementPow by the combo sum (floored at 1) plus 0.0006 of
        /// enemyBulletTotal (floored at 1), times getBulletLevel. The whole product is truncated to
        /// long once, at the end.
        /// </summary>
        public static long getBossPow(GameObjectInfo info) {
            int powLv = getBulletLevel();

            // Example: elementPow 10, combos summing to 5, enemyBulletTotal 5000 (giving 3) and
            // level 2 give 10 * (5 + 3) * 2 = 160.
            long powValue = (long)(info.elementPow * (Math.Max(1, (ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 1f) + Math.Max(1, ShootingInfo.enemyBulletTotal * 0.0006f)) * powLv);

            return powValue;
        }

        /// <summary>
        /// Restarts the shared shake mover with these values and switches the shake on. It runs
        /// until the mover reports it has finished, stopShake is called, or next starts a
        /// transition. time defaults to 3.
        /// </summary>
        public static void shake(int count, float lowPow, float maxPow, int time = 3) {
            ShakeMover.reinit(0, 0, count, lowPow, maxPow, time, shakeGO.moverInfo);
            shakeGO.movingFlag = true;
        }
        /// <summary>
        /// Switches the shake off at once: action stops advancing the mover, and paint draws the
        /// frame at the centre again.
        /// </summary>
        public static void stopShake() {
            shakeGO.movingFlag = false;
        }
    }
}
