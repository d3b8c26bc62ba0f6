using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace drarira.canvas
{
    /// <summary>
    /// Base for each screen: subclasses load content in init, set up sounds in initSound, update
    /// state in action each frame, draw in paint, and release resources in destroy.
    /// </summary>
    public abstract class GameCanvas
    {
        /// <summary>
        /// init
        /// </summary>
        public abstract void init(ContentManager content);
        /// <summary>
        /// サウンド初期化
        /// </summary>
        public abstract void initSound();
        /// <summary>
        /// action アクション
        /// </summary>
        public abstract void action();
        /// <summary>
        /// paint描画
        /// </summary>
        public abstract void paint();
        /// <summary>
        /// destroyメソッド
        /// </summary>
        public abstract void destroy();
    }
}
