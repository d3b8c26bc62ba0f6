using Microsoft.Xna.Framework;

namespace drarira.util
{
    //------------------------------------------------------------
    //! @brief ゲーム位置インターフェース
    //!
    //! @details 2D/3Dどちらでも、なデータを保持するゲーム位置インターフェース。
    //------------------------------------------------------------
    public interface GamePosition
    {
        /// <summary>
        /// Gives back only a 2D position, even for objects that live in 3D.
        /// </summary>
        Vector2 getPos();
    }

    /// <summary>
    /// A GamePosition at whatever pos its user last set.
    /// </summary>
    public class EasyGamePosition : GamePosition
    {
        public Vector2 pos;

        public Vector2 getPos()
        {
            return pos;
        }
    }
}
