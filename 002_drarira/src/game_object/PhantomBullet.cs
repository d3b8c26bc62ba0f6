/*
 * Runs an effect-layer marker that grows from nothing to full size and back over 60 frames. On its
 * last frame it fires one vBullet_kaze bullet aimed at the player. iVal[0] is the kind, iVal[1]
 * the frames left and iVal[2] the total.
 */
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.util;
using drarira.image;
using Microsoft.Xna.Framework.Graphics;
using drarira.input;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;

namespace drarira.game_object
{
    public class PhantomBullet : BasicBullet
    {
        public const int KAZE = 0;
        private static PhantomBullet handler = new PhantomBullet();
        public static GameObjectInfo create(float x,float y,int div)
        {
            // Taken from the effect allocator, so the marker itself is not an enemy bullet.
            GameObjectInfo info = GameObjectManager.createEffectInfo();
            info.handler = handler;

            info.pos.X = x;
            info.pos.Y = y;

            //ćŤ
            if (div == KAZE)
            {
                info.imageId = "pBullet_kaze";
                info.image = GameImage.create(info.imageId);
            }

            // Starts at zero size, and move scales it up from there.
            info.image.scale(0, 0);

            info.iVal[0] = div;
            info.iVal[1] = 60;
            info.iVal[2] = 60;

            return info;
        }

        protected override void move(GameObjectInfo info)
        {
            // When one frame is left, it fires at the player's position at that moment and counts
            // down to 0. Skipping the scale step here leaves the sprite at its last size.
            if(info.iVal[1] == 1)
            {
                //ćŤ
                if (info.iVal[0] == KAZE)
                {
                    GameObjectInfo bullet = GameObjectManager.createEnemyBInfo();
                    // The bullet starts at speed 2 and speeds up by 0.02 per frame, up to 3.
                    MoverInfo mover = BasicMover.create(Util.toDegrees(info.pos.X,info.pos.Y,GameObjectManager.player.pos.X,GameObjectManager.player.pos.Y), 2f, 0.02f, 3f);

                    BasicBullet.create(bullet, info.pos.X, info.pos.Y, mover, "vBullet_kaze",255,255,255);
                }

                info.iVal[1] -= 1;
                return;
            }


            // In the first half, s works out to (60-left)/30. For example, 60 left gives 0 and 45
            // left gives 0.5.
            if (info.iVal[2] / 2 < info.iVal[1])
            {
                float s = ((float)info.iVal[2] / 2 - (info.iVal[1] - (float)info.iVal[2] / 2)) / ((float)info.iVal[2] / 2);

                info.image.scale(s,s);
            }
            else
            {
                // In the second half, s is left/30. For example, 30 left gives 1 and 15 left gives
                // 0.5.
                float s = ((float)info.iVal[1] / (info.iVal[2] / 2));

                info.image.scale(s,s);
            }
            
          
            

            info.iVal[1] -= 1;
        }

        protected override void paint(GameObjectInfo info)
        {
        }

        public override bool isDeath(GameObjectInfo info)
        {
            // Tested for exactly 0, which the countdown reaches on the firing frame.
            return info.iVal[1] == 0;
        }
    }
}
