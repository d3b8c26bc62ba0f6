/*
 * Runs an enemy bullet that charges for 60 frames before it hits. For frames 0 to 29 it shrinks in
 * place. At frame 30 it aims at the player with an accelerating mover, and at frame 59 its hit
 * shape turns on. reset can rewind the charge and leave a request in iVal[1] for the next move: 1
 * means stop, 2 means re-aim now. iVal[2] lets reset act at most once between move calls. The
 * bullet dies only when hp reaches 0.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.util;
using drarira.image;
using Microsoft.Xna.Framework.Graphics;
using drarira.input;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.shooting_info;

namespace drarira.game_object
{
    public class ElementBullet : BasicBullet
    {
        private static ElementBullet handler = new ElementBullet();
        public static GameObjectInfo create(float x,float y)
        {

            

            // Takes a fresh GameObjectInfo from the enemy bullet allocator and fills it here.
            GameObjectInfo info = GameObjectManager.createEnemyBInfo();

            info.handler = handler;
            info.elementBulletFlag = true;
            info.hp = 1;
            info.attack = 1;

            info.pos.X = x;
            info.pos.Y = y;

            // div 0 is used while the bullet charges. move switches it to 1, a radius-4 circle, at
            // frame 59.
            info.bounding.div = 0;
            info.bounding.r = 4;

            info.imageId = "element_bullet";
            info.image = GameImage.create(info.imageId);
            info.image.animate(0);
            info.image.scale(2);





            info.iVal[0] = 0;
            info.iVal[1] = 0; //0 ³íÔ, 1Ô~§äĆô, 2;Ă~§äĆłĚđ

            
            // Starts as 1, so reset does nothing before the first move clears it.
            info.iVal[2] = 1;

            return info;

        }

        protected override void move(GameObjectInfo info)
        {
            // Cleared every frame, so reset can act once and then set it back to 1.
            info.iVal[2] = 0;

            // A stop request from reset drops the mover, so the bullet waits in place until the
            // frame-30 step aims it again.
            if(info.iVal[1] == 1)
            {
                if (info.moverInfo != null)
                {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = null;
                }
                info.iVal[1] = 0;
            }else if (info.iVal[1] == 2)
            {
                if(info.moverInfo != null)
                {
                    MoverInfo.dispose(info.moverInfo);
                }

                // Top speed grows with elementFieldCounter. For example, 600 gives 1+2=3, and the
                // cap of 8 is reached at 2100. The acceleration (3-0.1)/40=0.0725 takes the speed
                // from 0.1 to its top in 40 frames.
                float speed = Math.Min(8f, 1f + ShootingInfo.elementFieldCounter/300f);
                float addSpeed = (speed - 0.1f)/40;

                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X,info.pos.Y,GameObjectManager.player.pos.X,GameObjectManager.player.pos.Y),0.1f,addSpeed,speed),info);
                info.movingFlag = true;
                info.iVal[1] = 0;
            }

            // The counter stops at 60, so after the charge only re-aim requests change the mover.
            if (info.iVal[0] < 30)
            {
                info.iVal[0]++;
            }else if (info.iVal[0] < 60)
            {
                if (info.iVal[0] == 30)
                {
                    if (info.moverInfo != null)
                    {
                        MoverInfo.dispose(info.moverInfo);
                    }

                    float speed = Math.Min(8f, 1f + ShootingInfo.elementFieldCounter/300f);
                    float addSpeed = (speed-0.1f) / 40;

                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 0.1f, addSpeed, speed), info);
                    info.movingFlag = true;
                }

                // The hit circle turns on one frame before the charge ends.
                if (info.iVal[0] == 59)
                {
                    info.bounding.div = 1;
                }

                info.iVal[0]++;
            }
        }

        protected override void paint(GameObjectInfo info)
        {
           if(info.iVal[0] < 60)
            {
                info.image.animate(1);
                // 0.041666668 is 1/24, so the scale drops from 2.5 at frame 0 to about 0.04 at
                // frame 59. It then jumps to 1 at frame 60.
                info.image.scale(2.5f - 0.041666668f * info.iVal[0]);
            }
            else
            {
                info.image.scale(1f);
                info.image.animate(6);
                info.image.rotate(Util.toDegrees(new Vector2(info.d.X,info.d.Y)));
            }
        }

        public override bool death(GameObjectInfo info)
        {
            return true;
        }

        /// <summary>
        /// Pushes the charge back. Outside move, the only visible call path is this static method.
        /// A charging bullet loses 3, 2 or 1 frames as elementFieldCounter passes 400 and 800. A
        /// bullet in flight drops back to 0. For example, with counter 300, iVal[0] 40 becomes 37,
        /// which is still above 30, so it asks for a re-aim.
        /// </summary>
        public static void reset(GameObjectInfo info)
        {
            if (info.iVal[2] == 0)
            {
                if (info.iVal[0] < 60)
                {
                    //Lĺł
                    if (ShootingInfo.elementFieldCounter < 400)
                    {
                        info.iVal[0] = Math.Max(0, info.iVal[0] - 3);
                    }
                    else if (ShootingInfo.elementFieldCounter < 800)
                    {
                        info.iVal[0] = Math.Max(0, info.iVal[0] - 2);
                    }
                    else
                    {
                        info.iVal[0] = Math.Max(0, info.iVal[0] - 1);
                    }
                }
                else
                {
                    info.iVal[0] = 0;
                }

                // At 30 or below, the frame-30 step runs again later, so the bullet just stops.
                // Between 31 and 59 that step is already past, so the bullet must be re-aimed at
                // once. Both cases turn the hit shape off until frame 59.
                if (info.iVal[0] <= 30)
                {
                    info.iVal[1] = 1;
                    info.movingFlag = false;
                    info.bounding.div = 0;
                }
                else if (info.iVal[0] <= 59)
                {
                    info.bounding.div = 0;
                    info.iVal[1] = 2;
                    info.movingFlag = false;
                }
                else
                {
                    info.iVal[1] = 0;
                }

                info.iVal[2] = 1;
            }

        }

        /// <summary>
        /// Dies only when hp drops to 0. It does not rely on a time limit.
        /// </summary>
        public override bool isDeath(GameObjectInfo info)
        {
            if(info.hp <= 0)
            {
                return true;
            }
            return false;
        }
    }
}
