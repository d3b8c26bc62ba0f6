namespace drarira.script
{
    /*
     * スクリプトの情報
     */
    public class ScriptInfo
    {
        //カウンタ
        //種類
        //ID
        //イメージID
        //X座標
        //Y座標
        //角度
        //回転方向
        //曲線を描く方向と強さ
        //生成時の加速と減速の両方設定できる通常加速度
        //強制上限無くしたいから-100にしてるときは無制限
        //無制限にしてもおけど制限内に収まる
        //グローバル加速度
        //どの程度膨らむか
        //なんかいフレーム後に開始するか
        //圧力
        //現在の値
        //回転方向変更した時点での回転度
        //ここからうしろは
        //弾幕
        //弾
        //赤
        //緑
        //青
        //弾丸発射のウェイト
        //弾の数
        //弾のスピード
        //弾本体の加速度
        //弾制限
        //体力
        //アイテム
        //倒したら何ポイントもらえるか
        //ちょっとリソースに当たった時どのくらい動くか
        //効果音の再生方法
        //ループ回数（空か0でエンドレス）
        //val
        public int counter;
        public string div;
        public string id;
        public string imageId;
        public int x;
        public int y;
        public int d;
        public int turnD;
        public float curvePow;
        public float a;
        public float aLimit;
        public float speed;
        public int stopTime;
        public int stopingTime;
        public float turnA;
        public float turnALimit;
        public float turnSpeed;
        public int bulletTime;
        public string danmakuDiv;
        public string bulletDiv;
        public int bulletColorR;
        public int bulletColorG;
        public int bulletColorB;
        public int bulletWait;
        public int bulletCount;
        public float bulletS;
        public float bulletA;
        public float bulletLimit;
        public int hp;
        public string itemDiv;
        public int score;
        public float elementPow;
        public string soundMode;
        public int soundLoop;
        /// <summary>
        /// Ten extra values, always read from the ten columns after soundLoop.
        /// </summary>
        public float[] val = new float[10];
    }
}
