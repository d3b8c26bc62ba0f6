using drarira.game_object.danmaku;

namespace drarira.game_object.danmaku
{
    /*! @brief 弾幕リスナーインターフェース
     * 
     * 弾幕リスナーインターフェース
     */
    public interface DanmakuListener
    {
        //------------------------------------------------------------
        // 開始時リスナーメソッド
        //------------------------------------------------------------
        void startDanmaku(string danmakuListenerId);

        //------------------------------------------------------------
        // 停止時リスナーメソッド
        //------------------------------------------------------------
        void stopDanmaku(string danmakuListenerId);

        //------------------------------------------------------------
        // イベント時リスナーメソッド
        //------------------------------------------------------------
        void eventDanmaku(string danmakuListenerId , int eventId);
    }
}
