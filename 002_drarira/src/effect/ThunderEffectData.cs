using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Debug = System.Diagnostics.Debug;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;
using Microsoft.Xna.Framework.Content;
using drarira.util;
using drarira.graphics;
using drarira.image;

namespace drarira.effect {
    /** 雷エフェクトのデータ */
    [Serializable]
    public class ThunderEffectData : EffectData {

        /** 雷の全長 */
        public StateValue length = new StateValue();  
        /** 最小移動間隔 */
        public StateValue turnDistanceMin = new StateValue();  
        /** 最大移動間隔 */
        public StateValue turnDistanceMax = new StateValue();
        /** 偏り最大角度 */
        public StateValue turnAngle = new StateValue();
        /** 最初の幅 */
        public StateValue firstWidth = new StateValue();
        /** 最後の幅 */
        public StateValue lastWidth = new StateValue();
        /** 最初の色（赤要素） */
        public StateValue firstColorR = new StateValue();
        /** 最初の色（緑要素） */
        public StateValue firstColorG = new StateValue();
        /** 最初の色（青要素） */
        public StateValue firstColorB = new StateValue();
        /** 最初の色（透明度要素） */
        public StateValue firstColorA = new StateValue();
        /** 最後の色（赤要素） */
        public StateValue lastColorR = new StateValue();
        /** 最後の色（緑要素） */
        public StateValue lastColorG = new StateValue();
        /** 最後の色（青要素） */
        public StateValue lastColorB = new StateValue();
        /** 最後の色（透明度要素） */
        public StateValue lastColorA = new StateValue();
        /** フェードイン時間 */
        public int fadeIn = 0;
        /** 生存時間 */
        public int life = 0;
        /** フェードアウト時間 */
        public int fadeOut = 0;
        /** 目標座標を追跡するかどうか */
        public bool goalFlag = false;
        /** 幅をランダムにするかどうか */
        public bool randomWidthFlag = false;
        /** ベクトル間の距離をランダムにするかどうか */
        public bool vectorRangeFlag = false;
        /** ビルボード処理を行うかどうか */
        public bool billboardFlag = false;
        /** 使用する画像のID */
        public String imageId = "";
        /** u方向のスクロール */
        public StateValue uScroll;
        /** v方向のスクロール */
        public StateValue vScroll;
        /** u座標の長さ */
        public float uLen;
        /** v座標の長さ */
        public float vLen;

        /** コンストラクタ */
        public ThunderEffectData() {

        }

    }

}
