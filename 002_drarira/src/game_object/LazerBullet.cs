/*
 * Runs a straight laser that grows longer each frame. fVal[2] is the length factor and starts at
 * 1. It grows by the scale each move, or by a tenth of it under magicStopFlag, or by half under
 * elementFieldSlowFlag. The hit box width and height and the image scale are all derived from that
 * factor.
 */
using System;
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
    public class LazerBullet : GameObject
    {
        private static LazerBullet handler = new LazerBullet();

        public static GameObjectInfo create(GameObjectInfo info, float x, float y, float d, float s, float a, float aLimit, String imageId, float scale)
        {
            info.handler = handler;
            
            info.hp = 1;
            info.attack = 1;
            info.imageId = imageId;

            info.pos.X = x;
            info.pos.Y = y;

           
            // This shape is div 3, and r holds the heading d rather than a radius.
            info.bounding.div = 3;
            info.bounding.r = d;
            info.bounding.w = 15;
            info.bounding.h = 4;


            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(d, s, a, aLimit), info);


            info.image = GameImage.create(imageId);

            // fVal[0] keeps the heading, fVal[1] the growth per frame, and fVal[2] the current
            // length factor.
            info.fVal[0] = d;
            info.fVal[1] = scale;
            info.fVal[2] = 1;

            info.iVal[0] = 0;
            info.iVal[1] = 0;

            info.iVal[2] = 0;
            

            return info;
        }

        protected override void move(GameObjectInfo info)
        {
            if (ShootingInfo.magicStopFlag)
            {
                // magicStopFlag is checked first, so it wins when both flags are set.
                info.fVal[2] += (info.fVal[1] / 10);
            }
            else if (ShootingInfo.elementFieldSlowFlag)
            {
                info.fVal[2] += (info.fVal[1] / 2);
            }
            else
            {
                info.fVal[2] += info.fVal[1];
            }
            // Width grows directly with the factor, while height grows at a tenth of that rate.
            // For example, with scale 0.5, after 4 normal frames the factor is 3, giving w=45 and
            // h=(int)(15*1.2)=18.
            info.bounding.w = (int)(15 * info.fVal[2]);
            info.bounding.h = (int)(15*(1 + (info.fVal[2] - 1)/10));
        }

        protected override void paint(GameObjectInfo info)
        {
            switch (info.imageId)
            {
                case "nidle":
                case "vBullet_hi":
                case "vBullet_mizu":
                case "vBullet_ti":
                case "vBullet_kaze":
                case "vBullet_hikari":
                case "vb1_blue":
                case "vb1_red":
                case "vb1_purple":
                case "vb1_orange":
                case "vb2_blue":
                case "vb2_orange":
                case "vb2_green":
                case "vb2_purple":
                case "vb2_red":
                    // Stretches the image with the same factors as the hit box. Ids outside this
                    // list are never scaled or rotated, but their hit box still grows.
                    info.image.scale(info.fVal[2], 1 + (info.fVal[2] - 1)/10);
                    info.image.rotate(Util.toDegrees(new Vector2(info.d.X,info.d.Y)));
                    break;
            }
        }

        public override bool death(GameObjectInfo info)
        {
            return true;
        }
    }
}
