/*
 * Runs a white_ball hit object whose lifetime is tied to its mover: it dies once movingFlag is
 * false. The level sets the hit circle radius: 20, 12, 16, 20 and 24 for levels 1 to 5. Any other
 * level leaves the hit shape unset. move and paint do nothing, so the image keeps its state from
 * creation.
 */
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.util;
using drarira.image;
using Microsoft.Xna.Framework.Graphics;
using drarira.input;
using drarira.game_object.mover;


namespace drarira.game_object
{
    public class PunchBullet : GameObject
    {
        private static PunchBullet handler = new PunchBullet();
        public static GameObjectInfo create(GameObjectInfo info, float x, float y, MoverInfo moverInfo, int attack, int level, bool turnVect)
        {
            info.handler = handler;
            
            info.imageId = "white_ball";
            

            info.pos.X = x;
            info.pos.Y = y;


            // A null mover attaches nothing, and isDeath then depends only on movingFlag.
            if (moverInfo != null)
            {
                info.moverInfo = MoverInfo.setMoverInfo(moverInfo, info);
            }


            info.image = GameImage.create(info.imageId);

            
            if (level == 1)
            {
                info.bounding.div = 1;
                info.bounding.r = 20;
            }
            else if (level == 2)
            {
                info.bounding.div = 1;
                info.bounding.r = 12;
            }
            else if (level == 3)
            {
                info.bounding.div = 1;
                info.bounding.r = 16;
            }
            else if (level == 4)
            {
                info.bounding.div = 1;
                info.bounding.r = 20;
            }
            else if (level == 5)
            {
                info.bounding.div = 1;
                info.bounding.r = 24;
            }

            info.attack = attack;
            // The very large hp keeps it from being used up like a one-hit bullet, while attack
            // comes from the caller.
            info.hp = 999999999;

           

            info.iVal[9] = 0;

            return info;
        }

        protected override void move(GameObjectInfo info)
        {
        }

        protected override void paint(GameObjectInfo info)
        {
        }

        public override bool death(GameObjectInfo info)
        {
            return true;
        }

        public override bool isDeath(GameObjectInfo info)
        {
            // Ends as soon as movingFlag is false, so it lives only while it moves.
            return !info.movingFlag;
        }
    }
}
