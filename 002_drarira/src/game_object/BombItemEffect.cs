/*
 * Spawns a bomb pickup that bounces diagonally around the play field and grants a bomb when the
 * player touches it. Two objects cooperate. BombItemEffect owns the movement, bounce count, spin
 * and pickup test. BombItemTraceEffect is allocated through createEffect2Info and copies the
 * base's position on each move to carry the "bombItem" image over the spinning base. The base
 * keeps the companion in target, so a pickup can set hp -1 on both at once; the death reward runs
 * only when the pickup flag is set.
 */
using Microsoft.Xna.Framework;
using drarira.image;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.effect;
using drarira.util;
using drarira.manager;
using drarira.shooting_info;
using drarira.sound;

namespace drarira.game_object
{
    /// <summary>
    /// ボムアイテムエフェクトクラス
    /// </summary>
    public class BombItemEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static BombItemEffect handler = new BombItemEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create(float x, float y)
        {
            GameObjectInfo info = GameObjectManager.createEffectInfo();

            info.handler = BombItemEffect.handler;

            info.hp = 1;

            info.imageId = "bombItemBase";
            info.pos.X = x;
            info.pos.Y = y;

            info.image = GameImage.create(info.imageId);

            // Starts on heading 315 at speed 2; the edge checks in move treat 315 as travelling
            // toward the right and top borders.
            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(315, 2.0f), info);

            // iVal[0] holds the bounces left, iVal[1] the current heading (one of 315, 225, 135,
            // 45), iVal[2] the picked-up flag and iVal[3] the spin angle.
            info.iVal[0] = 6;
            info.iVal[1] = 315;
            info.iVal[2] = 0;
            info.iVal[3] = 0;

            // Must follow the position assignments, because the companion copies pos when it is
            // created.
            info.target = BombItemTraceEffect.create(info);

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            // Pickup radius is 40 units, measured centre to centre; touching sets the reward flag
            // and sets hp -1 on this object and its companion together.
            if (Util.length(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) <= 40)
            {
                info.iVal[2] = 1;
                info.hp = -1;
                info.target.hp = -1;
            }
            else
            {
                // After six bounces the heading is no longer reflected, so the item keeps its last
                // direction.
                if (info.iVal[0] > 0)
                {
                    // Half the image size keeps the sprite's edge, not its centre, against the
                    // border.
                    float minX = info.image.width / 2;
                    float minY = info.image.height / 2;

                    // Each heading checks only the two borders it travels toward. Hitting a side
                    // flips the horizontal part (315 to 225), and hitting top or bottom flips the
                    // vertical part (315 to 45). The old mover is disposed before a new one at the
                    // same speed replaces it.
                    if (info.iVal[1] == 315)
                    {
                        if (info.pos.X >= GameManager.width - minX)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.iVal[1] = 225;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(info.iVal[1], 2.0f), info);
                            info.iVal[0] -= 1;
                        }
                        else if (info.pos.Y <= 0 + minY)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.iVal[1] = 45;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(info.iVal[1], 2.0f), info);
                            info.iVal[0] -= 1;
                        }
                    }
                    else if (info.iVal[1] == 225)
                    {
                        // Heading 225 is checked against the left and top borders: the left wall
                        // turns it to 315, the top to 135.
                        if (info.pos.X <= 0 + minX)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.iVal[1] = 315;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(info.iVal[1], 2.0f), info);
                            info.iVal[0] -= 1;
                        }
                        else if (info.pos.Y <= 0 + minY)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.iVal[1] = 135;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(info.iVal[1], 2.0f), info);
                            info.iVal[0] -= 1;
                        }
                    }
                    else if (info.iVal[1] == 135)
                    {
                        // Heading 135 is checked against the left and bottom borders: the left
                        // wall turns it to 45, the bottom to 225.
                        if (info.pos.X <= 0 + minX)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.iVal[1] = 45;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(info.iVal[1], 2.0f), info);
                            info.iVal[0] -= 1;
                        }
                        else if (info.pos.Y >= GameManager.height - minY)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.iVal[1] = 225;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(info.iVal[1], 2.0f), info);
                            info.iVal[0] -= 1;
                        }
                    }
                    else if (info.iVal[1] == 45)
                    {
                        // Heading 45 is checked against the right and bottom borders: the right
                        // wall turns it to 135, the bottom to 315.
                        if (info.pos.X >= GameManager.width - minX)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.iVal[1] = 135;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(info.iVal[1], 2.0f), info);
                            info.iVal[0] -= 1;
                        }
                        else if (info.pos.Y >= GameManager.height - minY)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.iVal[1] = 315;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(info.iVal[1], 2.0f), info);
                            info.iVal[0] -= 1;
                        }
                    }
                }

                // Spin advances by 5 per frame while the item is loose, whether or not bounces
                // remain.
                info.iVal[3] += 5;
            }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void paint(GameObjectInfo info)
        {
            // Only rotation is applied here; the companion's image is never rotated in the code
            // shown, so it stays upright over the spinning base.
            info.image.rotate(info.iVal[3]);
        }

        /// <summary>
        /// 死亡時処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡確定フラグ</returns>
        public override bool death(GameObjectInfo info)
        {
            // The reward runs only after a pickup; ending any other way skips it.
            if (info.iVal[2] == 1)
            {
                SoundManager.playSE("bomb_get", true);
                // Adds one bomb to the global stock and shows a "Bomber!!" text that drifts slowly
                // on heading 270 from the pickup point.
                ShootingInfo.bomb += 1;

                StringEffect.create("Bomber!!", info.pos.X, info.pos.Y, 60, 1.0f, 0, 200, 0, 180,
                    BasicMover.create(270, 0.5f));
            }

            return true;
        }
    }

    /// <summary>
    /// ボムアイテムトレースエフェクトクラス
    /// </summary>
    public class BombItemTraceEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static BombItemTraceEffect handler = new BombItemTraceEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create(GameObjectInfo target)
        {
            // Allocated through createEffect2Info, unlike its base, which uses createEffectInfo.
            GameObjectInfo info = GameObjectManager.createEffect2Info();

            info.handler = BombItemTraceEffect.handler;

            info.hp = 1;

            info.imageId = "bombItem";
            info.target = target;
            info.pos.X = target.pos.X;
            info.pos.Y = target.pos.Y;

            info.image = GameImage.create(info.imageId);

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            // Follows the base exactly on every move; it has no mover of its own.
            info.pos.X = info.target.pos.X;
            info.pos.Y = info.target.pos.Y;
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void paint(GameObjectInfo info)
        {
        }

        /// <summary>
        /// 死亡時処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡確定フラグ</returns>
        public override bool death(GameObjectInfo info)
        {
            return true;
        }
    }
}
