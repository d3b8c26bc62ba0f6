using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace drarira.canvas
{
  public partial class ShootingGameCanvas : GameCanvas
  {
    /* コンティニューパネル(ゲームオーバー)*/
    private const int CONTINUE = 0;

    /* リプレイ保存データ指定(ゲームオーバー) */
    private const int REPLAY = 1;
    /* リプレイ保存時の保存記録選択(ゲームオーバー) */
    private const int REPLAY_ENTRY = 2;
    /* ハイスコア(エクストラ) */
    private const int HISCORE = 3;


    /// <summary>
    /// Alpha values are bytes, so they stay within 0 to 255 and wrap rather than clamp if stepped
    /// past either end.
    /// </summary>
    protected byte pauseAlpha;

    /* ポーズパネル */
    protected byte pauseAlpha2;
    /* ポーズパネル ゲームを終了しますか？ */
    private byte pauseYesNoAlpha;
    /* ポーズパネル メニュー位置 */
    protected int menuSelectIndex;
    /// <summary>
    /// Cursor for the yes/no confirmation, kept apart from menuSelectIndex so the pause menu
    /// position survives the prompt.
    /// </summary>
    private int menuYesNoIndex;

    /// <summary>
    /// Set while the yes/no confirmation is showing.
    /// </summary>
    private bool menuYesNoFlag;
    private bool menuYesNoChangeFlag;

    /* 終了かどうか */
    protected bool pauseFlag;
    protected bool resumeFlag;

    /* ゲームオーバーモード */
    protected int gameOverMode;
    /// <summary>
    /// Name entry state that goes with the HISCORE game-over mode.
    /// </summary>
    protected string entryName;
    protected int entryIndex;
    protected int entrySelectIndex;

    /* リプレイ保存データ */
    protected int replayPage;
    /// <summary>
    /// Replay save state that goes with the REPLAY and REPLAY_ENTRY game-over modes.
    /// </summary>
    private int replayNo;
    private string replayName;
    private String replayTimestamp;
    private int replayIndex;
    private int replaySelectIndex;

    /* プレイヤー残基数用作業変数 */
    private int playerLiveCount;

    /* ゲームオーバー操作不可期間 */
    protected int gameOverCount;
    /// <summary>
    /// Counted separately from gameOverCount.
    /// </summary>
    protected int gameOverDemoCount;

    /* マジックメータの色設定に使用 */
    private int magicGageColor;

    /* 現在の引力爆弾の温度 */
    private float bulletMeterYure;
    /* 引力爆弾の温度の上がり下がりフラグ */
    private bool bulletMeterYureFlag;
    /* 引力爆弾の温度が１つ前どうだったか */
    private float bulletMeterBefore;

    /* 爆発期間用フラグ(小) */
    private bool bulletMeterAretSFlag;
    /* 爆発期間用フラグ(大) */
    private bool bulletMeterAretLFlag;
    /* 爆発獲得点用フラグ */
    private bool bulletMeterVector;
    /* needle wobble direction */
    private bool bulletMeterYureVector;
    /* meter green/blue tint (0-255) and last frame's */
    private float bulletMeterAretGB;
    private float bulletMeterBeforeAretGB;
    /* magic gauge colour pulse direction */
    private bool magicGageColorFlag;

    /* name entry characters: 63 of the 5x13 grid, BS and END take the last two */
    private static readonly string[] ENTRY_NAME = Array.ConvertAll( "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789.".ToCharArray(), c => c.ToString() );

    /* BGM名表示用カウンタ */
    private float demoStringCounter;

    /* ステージ背景の移動位置 */
    private Vector2 bgPos;
    /// <summary>
    /// Further stage background positions, each held apart from bgPos.
    /// </summary>
    private Vector2 bgPos2;
    private Vector2 bgPos3;
    /* ステージ背景の移動位置（フォグ地点用）*/
    private Vector2 bgPosF;
    /* フォグ地点かどうか */
    private bool fogF;
    /* フォグの透過度 */
    private float fogA;
  }
}
