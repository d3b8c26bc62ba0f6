using System.Collections.Generic;
using Microsoft.Xna.Framework;
using drarira.game_object.danmaku;
using drarira.game_object.mover;
using drarira.image;
using drarira.bounding;
using drarira.manager;
using drarira.util;

namespace drarira.game_object
{
    /// <summary>
    /// ゲームオブジェクトの基底クラス
    /// </summary>
    public abstract class GameObject
    {
        /// <summary>
        /// オブジェクトの共通処理
        /// </summary>
        /// <param name="info">ゲーム情報</param>
        protected abstract void move(GameObjectInfo info);

        /// <summary>
        /// グラフィックの共通処理
        /// </summary>
        /// <param name="info">ゲーム情報</param>
        protected abstract void paint(GameObjectInfo info);

        /// <summary>
        /// オブジェクトの死亡判定
        /// </summary>
        /// <param name="info">ゲーム情報</param>
        /// <returns>true : 死亡した場合</returns>
        public abstract bool death(GameObjectInfo info);
        
        /// <summary>
        /// 行動を行います
        /// </summary>
        /// <param name="info">ゲーム情報</param>
        public void action(GameObjectInfo info)
        {
            // Shift the history one slot toward the end, last slot first, so no value is
            // overwritten before it is copied. The oldest entry is dropped.
            for (int i = info.oldPos.Length - 1; i > 0; i--)
            {
                info.oldPos[i].X = info.oldPos[i - 1].X;
                info.oldPos[i].Y = info.oldPos[i - 1].Y;
            }

            // Slot 0 holds pos as it stood before this frame's movers and move() run, so oldPos[0]
            // is always last frame's position, not the current one.
            info.oldPos[0].X = info.pos.X;
            info.oldPos[0].Y = info.pos.Y;
            // oldPosSize grows by one per frame up to oldPos.Length, which is 7. Readers should
            // use only the first oldPosSize entries; the rest still hold the (10, 10, 10) fill or
            // old data.
            if (info.oldPosSize < info.oldPos.Length)
            {
                info.oldPosSize++;
            }
            

            if (info.movingFlag && info.moverInfo != null)
            {
                // The mover's return value becomes movingFlag, so once it returns false it is not
                // called again until init sets the flag back to true.
                info.movingFlag = info.moverInfo.handler.move(info.moverInfo);
            }
            if (info.danmakuFlag && info.danmakuInfo != null)
            {
                // Same rule for the danmaku module: a false return stops it for good on this
                // piece.
                info.danmakuFlag = info.danmakuInfo.handler.play(info.danmakuInfo);
            }

            // move and paint run after the mover and danmaku module, so they see the position and
            // state those updated this frame.
            move(info);
            paint(info);

            // count goes up after everything else, so on the first action after init, count is 0.
            info.count++;
        }

        /// <summary>
        /// 体力が尽きたか、画面外に居るか判定します
        /// </summary>
        public virtual bool isDeath(GameObjectInfo info)
        {
            // Zero or negative hp is death whatever the position, so it is checked before any
            // screen test. Both screen branches read image.width and image.height, so image must
            // be set once hp is above zero.
            if (info.hp <= 0)
            {
                return true;
            }
            // outCount below zero means the normal check; a positive value means a grace period is
            // running (see the outCount field comment).
            if (info.outCount < 0)
            {
                int DISPLAY_MAGIN = 20;
                // The piece is outside when its image rectangle, widened by DISPLAY_MAGIN, lies
                // fully past an edge. Example: width 32 and pos.X -40 gives -40 + 16 + 20 = -4 <
                // 0, so it is outside on the left. The bottom test adds the margin instead of
                // subtracting it, unlike the right-edge test.
                if (info.pos.X + info.image.width / 2f + DISPLAY_MAGIN < 0 ||
                    info.pos.X - info.image.width / 2f - DISPLAY_MAGIN > GameManager.width ||
                    info.pos.Y + info.image.height / 2f + DISPLAY_MAGIN < 0 ||
                    info.pos.Y - info.image.height / 2f + DISPLAY_MAGIN > GameManager.height)
                {

                    if (info.screenDeathFlag)
                    {
                        return true;
                    }
                    else
                    {
                        // Off screen with screenDeathFlag false: instead of dying, the piece gets
                        // a grace count of 120 calls. From here on the else branch below counts it
                        // down, so a piece entering from outside is not removed at once.
                        info.outCount = 120;
                    }
                }
            }
            else
            {
                int MAGIN = 10;
                // Any overlap with the screen, widened by MAGIN, ends the grace period. MAGIN is
                // smaller than DISPLAY_MAGIN, so a piece must come further in to reset outCount
                // than it had to go out to start it.
                if (info.pos.X + info.image.width / 2f + MAGIN > 0 &&
                    info.pos.X - info.image.width / 2f - MAGIN < GameManager.width &&
                    info.pos.Y + info.image.height / 2f + MAGIN > 0 &&
                    info.pos.Y - info.image.height / 2f + MAGIN < GameManager.height)
                {
                    info.outCount = -1;
                }
                else
                {
                    // Still off screen: count down one per call. Reaching 0 removes the piece and
                    // leaves outCount at -1, so a reused piece starts in the checking state.
                    info.outCount--;
                    if (info.outCount == 0)
                    {
                        info.outCount = -1;
                        return true;
                    }
                }
            }
            return false;
        }

    }

    /// <summary>
    /// ゲームオブジェクト情報
    /// </summary>
    public class GameObjectInfo : GamePosition
    {
        /// <summary>
        /// ゲームオブジェクトの起動フラグ
        /// </summary>
        public bool liveFlag;

        /// <summary>
        /// 32ビット
        /// </summary>
        public int[] iVal = new int[16];

        /// <summary>
        /// 32ビット実数
        /// </summary>
        public float[] fVal = new float[10];

        /// <summary>
        /// 64ビット
        /// </summary>
        public long lVal;

        /// <summary>
        /// Second 64-bit general value; init does not clear it, nor lVal, iVal, fVal or dVal.
        /// </summary>
        public long lVal2;

        /// <summary>
        /// 64ビット実数
        /// </summary>
        public double[] dVal = new double[10];

        /// <summary>
        /// 参照情報
        /// </summary>
        public object[] oVal = new object[15];

        /// <summary>
        /// UID
        /// </summary>
        public int uid;

        /// <summary>
        /// 3次元情報
        /// </summary>
        public Vector3 pos = new Vector3(10, 10, 10);

        /// <summary>
        /// 3次元速度
        /// </summary>
        public Vector3 d = new Vector3();

        /// <summary>
        /// 過去の座標
        /// 最大7フレーム
        /// </summary>
        public Vector3[] oldPos = new Vector3[] { new Vector3(10, 10, 10), new Vector3(10, 10, 10), new Vector3(10, 10, 10), new Vector3(10, 10, 10), new Vector3(10, 10, 10), new Vector3(10, 10, 10), new Vector3(10, 10, 10) };

        /// <summary>
        /// 過去の座標数
        /// </summary>
        public int oldPosSize;


        /// <summary>
        /// 加速度
        /// </summary>
        public float s;

        /// <summary>
        /// 角度
        /// </summary>
        public float a;

        /// <summary>
        /// 体力
        /// </summary>
        public int hp;

        /// <summary>
        /// 攻撃力
        /// </summary>
        public int attack;

        /// <summary>
        /// 画像フレーム
        /// </summary>
        public int imageFrame;

        /// <summary>
        /// ターゲット
        /// </summary>
        public GameObjectInfo target;

        /// <summary>
        /// ターゲット2
        /// </summary>
        public GameObjectInfo target2;

        /// <summary>
        /// ハンドラ
        /// </summary>
        public GameObject handler;

        /// <summary>
        /// 移動データ
        /// </summary>
        public mover.MoverInfo moverInfo;

        /// <summary>
        /// 弾幕設定モジュールデータ
        /// </summary>
        public danmaku.DanmakuInfo danmakuInfo;
        /// <summary>
        /// 画像リソース
        /// </summary>
        public GameImage image;

        /// <summary>
        /// 子画像描画フラグ
        /// </summary>
        public bool childImageFlag;

        /// <summary>
        /// 子画像リソース
        /// </summary>
        public GameImage[] childImage = new GameImage[5];

        /// <summary>
        /// 画像ID
        /// </summary>
        public string imageId;

        /// <summary>
        /// 汎用当たり判定
        /// </summary>
        public Bounding bounding = new Bounding();

        /// <summary>
        /// かすり判定
        /// </summary>
        public Bounding kasuriBounding = new Bounding();

        /// <summary>
        /// 判定座標
        /// </summary>
        public BoundingPos[] boundingPos = new BoundingPos[] { 
            new BoundingPos(), new BoundingPos() ,new BoundingPos(), 
            new BoundingPos() , new BoundingPos() };

        /// <summary>
        /// フレーム数
        /// </summary>
        public int count;

        /// <summary>
        /// オブジェクトID
        /// </summary>
        public string id;

        /// <summary>
        /// 開始待機時間
        /// </summary>
        public int bulletTime;

        /// <summary>
        /// タスクパス
        /// </summary>
        public string danmakuDiv;

        /// <summary>
        /// 発射物パス
        /// </summary>
        public string bulletDiv;

        /// <summary>
        /// 弾色R
        /// </summary>
        public int bulletColorR;

        /// <summary>
        /// 弾色G
        /// </summary>
        public int bulletColorG;

        /// <summary>
        /// 弾色B
        /// </summary>
        public int bulletColorB;

        /// <summary>
        /// 弾間スポーン時間 
        /// </summary>
        public int bulletWait;

        /// <summary>
        /// 発射した弾の数
        /// </summary>
        public int bulletCount;

        /// <summary>
        /// 発射速度
        /// </summary>
        public float bulletS;

        /// <summary>
        /// 発射角度
        /// </summary>
        public float bulletA;

        /// <summary>
        /// 発射限界射線数
        /// </summary>
        public float bulletLimit;


        /// <summary>
        /// アイテムデータファイルのパス
        /// </summary>
        public string itemDiv;

        /// <summary>
        /// 得点
        /// </summary>
        public int score;

        /// <summary>
        /// 属性攻撃最適値
        /// </summary>
        public float elementPow;

        /// <summary>
        /// 折り曲がるモーション角度
        /// </summary>
        public int turnD;

        /// <summary>
        /// 曲線を描く値  角度が満たすまで引き続ける
        /// </summary>
        public float curvePow;

        /// <summary>
        /// 曲線を描く値  角度が満たすまで引き続ける限界値
        /// </summary>
        public float aLimit;

        /// <summary>
        /// 停止時間
        /// </summary>
        public int stopTime;

        /// <summary>
        /// 停止中か判定するのに使用する
        /// </summary>
        public int stopingTime;

        /// <summary>
        /// turn角度
        /// </summary>
        public float turnA;

        /// <summary>
        /// turn角度限界値
        /// </summary>
        public float turnALimit;

        /// <summary>
        /// ターン速度
        /// </summary>
        public float turnSpeed;

        /// <summary>
        /// スクリプト敵フラグです。
        /// offの場合設定は反映されません。
        /// </summary>
        public bool scriptEnemyFlag;

        /// <summary>
        /// 前方からの攻撃を無力化して消滅するかのフラグです
        /// </summary>
        public bool elementBulletFlag;

        /// <summary>
        /// ボムでクリアするためのフラグです
        /// </summary>
        public bool bombClearFlag;

        /// <summary>
        /// 死亡時のカウントです。通常は使用しません
        /// </summary>
        public int deathCount;

        /// <summary>
        /// 弾幕ハンドラ
        /// </summary>
        public DanmakuAction danmakuAction;
        /// <summary>
        /// 弾幕ハンドラ初回行動です。　設定後は必ずfalseにしてください。
        /// </summary>
        public bool danmakuActionFirst;

        /// <summary>
        /// 弾幕ハンドラ(終了時)
        /// </summary>
        public DanmakuFinal danmakuFinal;

        /// <summary>
        /// 画面外から弾を消す処理を行うか判定する
        /// NOTE : 進入した後に画面外を判定すると、弾が消えなくなる 進入直後には判定しないように
        /// </summary>
        public bool screenDeathFlag;

        /// <summary>
        /// 画面外判定をスルーするカウント 注意 : 時間が経過するか、再び画面内に戻ると判定される
        ///  -1 : 判定
        ///  num > 0 
        ///      : タマが画面外なら
        ///          : num-- : カウント開始 
        ///          : num == 0判定   -1を投げる  消去する
        ///      : タマが画面内なら
        ///          : num = -1;
        ///  init で outCount = -1 に初期化する
        /// </summary>
        public int outCount;

        /// <summary>
        /// 親情報
        /// </summary>
        public GameObjectInfo parent;
        /// <summary>
        /// init empties this list but does not reset the children themselves.
        /// </summary>
        public List<GameObjectInfo> children = new List<GameObjectInfo>();

        /// <summary>
        /// ハンドラを動かすか否か
        /// </summary>
        public bool movingFlag;

        /// <summary>
        /// 弾幕モジュールを動かすか否か
        /// </summary>
        public bool danmakuFlag;

        /// <summary>
        /// 初期化します
        /// </summary>        
        public void init()
        {
            // Start in the normal off-screen check state; see isDeath.
            outCount = -1;
            oldPosSize = 0;
            movingFlag = true;
            this.parent = null;
            danmakuFlag = true;
            this.children.Clear();
            this.s = 0;
            this.a = 0;
            this.imageFrame = 0;
            this.target = null;
            this.target2 = null;
            this.handler = null;
            this.bounding.div = 0;
            foreach (BoundingPos boundingPos in boundingPos)
            {
                boundingPos.flag = false;
            }
            this.count = 0;
            danmakuAction = null;
            danmakuActionFirst = true;
            danmakuFinal = null;
            deathCount = 0;
            
            // The old mover, danmaku and image are passed to dispose before their fields are set
            // to null, so they are released and not just dropped when the piece is reused.
            MoverInfo.dispose(this.moverInfo);
            DanmakuInfo.dispose(this.danmakuInfo);
            GameImage.dispose(this.image);
            this.moverInfo = null;
            this.danmakuInfo = null;
            this.image = null;
            // A reused piece is clearable by bomb unless its setup turns this off.
            this.bombClearFlag = true;
            // init leaves the piece inactive; the caller sets liveFlag once setup is done.
            this.liveFlag = false;
            this.elementBulletFlag = false;
            this.screenDeathFlag = false;            
            for (int i = 0; i < oVal.Length; i++)
            {
                oVal[i] = null;
            }
            childImageFlag = false;
            for (int i = 0; i < childImage.Length; i++)
            {
                // Only slots that hold an image are passed to dispose; every slot is set to null
                // afterward.
                if (childImage[i] != null)
                {
                    GameImage.dispose(childImage[i]);
                }
                childImage[i] = null;
            }
            // Every init takes a new uid from the shared counter, so a reused piece never keeps
            // its old uid. Anything that stored the old uid can tell it apart from the new use.
            uid = GameObjectManager.nextUID++;
        }
        /// <summary>
        /// 弾幕ハンドラデリゲート
        /// </summary>
        /// <param name="info">情報</param>
        public delegate bool DanmakuAction(GameObjectInfo info);
        public delegate bool DanmakuFinal(GameObjectInfo info);

        
        /// <summary>
        /// 座標 2D
        /// </summary>
        /// <returns>2Dの座標</returns>
        public Vector2 getPos()
        {
            // Returns a new Vector2 built from X and Y; Z is dropped, and changing the result does
            // not move the piece.
            return new Vector2(pos.X,pos.Y);
        }
    }
}
