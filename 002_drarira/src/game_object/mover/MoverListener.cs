using drarira.util;
using Microsoft.Xna.Framework;
using drarira.effect;
using drarira.game_object.mover;

namespace drarira.game_object.mover
{
    /*! @brief ムーバーリスナーインターフェース
     * 
     * ムーバーリスナーインターフェース
     */
    public interface MoverListener
    {
        //------------------------------------------------------------
        // 開始時リスナーメソッド
        //------------------------------------------------------------
        void startMover(string moverListenerId);

        //------------------------------------------------------------
        // 停止時リスナーメソッド
        //------------------------------------------------------------
        void stopMover(string moverListenerId);

        //------------------------------------------------------------
        // イベント時リスナーメソッド
        //------------------------------------------------------------
        void eventMover(string moverListenerId , int eventId);
    }
}
