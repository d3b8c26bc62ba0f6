/*
 * Plain data classes that describe background stage elements: StageInfo holds the settings of one
 * element and its emitter, BillboardInfo one emitted billboard, FieldInfo a textured, subdivided
 * plane, and ModelInfo one placed model. Most animated properties are StateValue objects created
 * along with each instance. Fields under the runtime headings are not set anywhere in these
 * classes. Only FieldInfo has behaviour: its action method steps its scroll values and wave seed
 * once per call.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using drarira.effect;
using Microsoft.Xna.Framework.Graphics;

namespace drarira.stage
{
    //------------------------------------------------------------
    // バックグラウンド・ステージクラス
    //------------------------------------------------------------
    public class StageInfo
    {
        // 分散パターン定数
        public const int DIV_POINT = 1;           // 点から
        public const int DIV_LINE = 2;            // 線から
        public const int DIV_CIRCLE = 3;          // 円から

        // 方向定数
        public const int DIRECTION_IN = 4;        // 内向き
        /// <summary>
        /// Point, line and circle patterns use 1 to 3 and directions use 4 to 6, so no value
        /// belongs to both sets.
        /// </summary>
        public const int DIRECTION_OUT = 5;       // 外向き
        public const int DIRECTION_NORMAL = 6;    // ランダム

        // 通常
        public int counter;                   // 消去までのカウンタ

        public string div;					   // 分散パターン
        public int fadeIn;						// フェードイン
        public int life;						// 表示時間
        public int fadeOut;					// フェードアウト
        public string id;					   // モデルID（テクスチャID）
        public string modelName;				// モデル名（モデルの場合）
        /// <summary>
        /// Each StateValue field here is allocated by its initializer when the object is built, so
        /// it is not null unless code replaces it.
        /// </summary>
        public StateValue rotateX = new StateValue();				// 回転X
        public StateValue rotateY = new StateValue();				// 回転Y
        public StateValue rotateZ = new StateValue();				// 回転Z
        public StateValue moveRotateX = new StateValue();			// 移動方向回転X
        public StateValue moveRotateY = new StateValue();			// 移動方向回転Y
        public StateValue moveRotateZ = new StateValue();			// 移動方向回転Z
        public StateValue moveSpeed = new StateValue();			// 移動速度
        /// <summary>
        /// As a Vector3 struct, initPos starts as the zero vector until it is set.
        /// </summary>
        public Vector3 initPos;		// 開始位置
        public StateValue scale = new StateValue();			// 拡大率
        public StateValue uScroll = new StateValue();		   // Uスクロール値
        public StateValue vScroll = new StateValue();		   // Vスクロール値

        public float uLen;		// テクスチャUサイズ
        public float vLen;		// テクスチャVサイズ

        public bool billboardFlag;		// ビルボードフラグ
        public bool allDelFlag;		// 全消去フラグ

        /// <summary>
        /// alpha is a plain float here, unlike ModelInfo where it is a StateValue.
        /// </summary>
        public float alpha;  // アルファ値

        // エミッター
        public int emitterFadeIn;				// フェードイン
        public int emitterLife;					// 表示時間
        public int emitterFadeOut;				// フェードアウト
        public int emitterInterval;			// インターバル
        public int emitterCount;				// 個数
        public int emitterDiv;					// 分散
        /// <summary>
        /// The emitter shape values are StateValue objects, while the counts, timings and interval
        /// are plain ints.
        /// </summary>
        public StateValue emitterCircleR = new StateValue();		// 円半径
        public StateValue emitterCircleRotateX = new StateValue(); // 円回転X
        public StateValue emitterCircleRotateY = new StateValue(); // 円回転Y
        public StateValue emitterCircleRotateZ = new StateValue(); // 円回転Z
        public StateValue emitterLineLen = new StateValue();		// 線長さ
        public StateValue emitterLineRotateX = new StateValue();	// 線回転X
        public StateValue emitterLineRotateY = new StateValue();   // 線回転Y
        public StateValue emitterLineRotateZ = new StateValue();   // 線回転Z
        public bool emitterOutside;			// 外周フラグ
        public int emitterDirectionDiv;		// 方向分散
        public float emitterRandomDirection;	// 方向ランダム
        public float emitterShake;				// 揺れ

        // 残像
        public bool billCurveFlag;	// ビルボードフラグ
        public int billCurveDivCount;	// ビルボード分割数
        public float billCurveLen;	// ビルボード長さ
        public bool billCurveCircleFlag;	// ビルボード閉じているフラグ

        // 以下は、実行時に設定される値
        public Vector3 nowPos;				   // 現在の開始位置
        public int nowLife;					   // 現在の時間
        /// <summary>
        /// Each StageInfo gets its own empty list from the initializer, so billboards added to one
        /// element never appear in another.
        /// </summary>
        public List<BillboardInfo> billboardInfoList = new List<BillboardInfo>();  // 発するビルボードの情報リスト
    }

    /// <summary>
    /// Data for one billboard emitted by a StageInfo, with its own timings, scroll values and
    /// runtime movement vectors.
    /// </summary>
    public class BillboardInfo
    {
        public StateValue speed = new StateValue();		   // 移動速度
        public StateValue rotateX = new StateValue();		// 回転X
        public StateValue rotateY = new StateValue();		// 回転Y
        public StateValue rotateZ = new StateValue();		// 回転Z
        public StateValue scale = new StateValue();		   // 拡大率
        public StateValue uScroll = new StateValue();		// Uスクロール値
        public StateValue vScroll = new StateValue();		// Vスクロール値

        public int fadeIn;					// フェードイン
        public int life;						// 表示時間
        public int fadeOut;					// フェードアウト

        public float uLen;		// テクスチャUサイズ
        public float vLen;		// テクスチャVサイズ

        /// <summary>
        /// tex is a reference that stays null until it is assigned.
        /// </summary>
        public Texture2D tex;					// テクスチャ

        public bool billboardFlag;		// ビルボードフラグ

        public float alpha;  // アルファ値

        // 以下は、実行時に設定される値
        public int nowLife;					   // 現在の時間
        public Vector3 nowPos;				   // 現在の開始位置
        public Vector3 dRotate;		// 移動方向
        public Vector3 d;				// 移動

        // 残像
        public bool billCurveFlag;	// ビルボードフラグ
        public int billCurveDivCount;	// ビルボード分割数
        public float billCurveLen;	// ビルボード長さ
        public bool billCurveCircleFlag;	// ビルボード閉じているフラグ
    }

    /// <summary>
    /// A textured plane split into divX by divY cells, with U and V scrolling and a wave seed that
    /// action advances.
    /// </summary>
    public class FieldInfo
    {
        public Texture2D tex;					// テクスチャ
        public Vector3 pos;					// 位置
        public Vector3 rotate;				// 回転
        public float alpha;  // アルファ値

        public float width;	// 幅
        public float height;	// 高さ

        public float uLen;		// テクスチャUサイズ
        public float vLen;		// テクスチャVサイズ

        public StateValue uScroll = new StateValue();		   // Uスクロール値
        public StateValue vScroll = new StateValue();		   // Vスクロール値

        public int divX;	// X方向の分割数
        public int divY;	// Y方向の分割数

        public bool useFlag;	// 使用フラグ
        /// <summary>
        /// Of the wave values, action changes only waveSeed; waveCount and wavePow keep whatever
        /// was set.
        /// </summary>
        public float waveCount; // 波のカウンタ
        public float wavePow;	// 波の高さ
        public float waveSeed;	 // 波のシード値初期値
        public float waveSeedAdd;	 // 波のシード値加算値

        // アクション
        public void action()
        {
            // When useFlag is false the call returns at once, so neither the scrolls nor the wave
            // seed move and the field stays frozen.
            if (!useFlag)
            {
                return;
            }

            uScroll.action();
            vScroll.action();

            // waveSeed grows by waveSeedAdd on each active call; starting from 0 with waveSeedAdd
            // 0.5, three calls leave it at 1.5.
            waveSeed += waveSeedAdd;
        }
    }

    /// <summary>
    /// Data for one placed model, with no emitter or lifetime fields and a single pos instead of a
    /// start and current position.
    /// </summary>
    public class ModelInfo
    {
        public string modelName;	// モデル名
        public StateValue rotateX = new StateValue();		// 回転X
        public StateValue rotateY = new StateValue();		// 回転Y
        public StateValue rotateZ = new StateValue();		// 回転Z
        public StateValue moveRotateX = new StateValue();		// 移動方向回転X
        public StateValue moveRotateY = new StateValue();		// 移動方向回転Y
        public StateValue moveRotateZ = new StateValue();		// 移動方向回転Z
        public StateValue moveSpeed = new StateValue();		// 移動速度
        public Vector3 pos;		// 位置
        public StateValue scale = new StateValue();		   // 拡大率
        public StateValue alpha = new StateValue();		   // アルファ

        public bool billboardFlag;		// ビルボードフラグ
        public float cameraLen;		// カメラからの距離
    }
}
