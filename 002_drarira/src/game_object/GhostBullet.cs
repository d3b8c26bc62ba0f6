/*
 * Draws a still afterimage that fades and shrinks over a set number of frames. It reuses the plain
 * BasicBullet setup with no mover, then takes over the handler. iVal[1] holds the lifetime, and
 * iVal[2] counts elapsed paints. The bullet dies once the paint count reaches the lifetime.
 */
using System;
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.util;
using drarira.image;
using Microsoft.Xna.Framework.Graphics;
using drarira.input;
using drarira.game_object.mover;

namespace drarira.game_object
{
    public class GhostBullet : BasicBullet
    {
        private static GhostBullet handler = new GhostBullet();
        public static GameObjectInfo create(GameObjectInfo info, float x, float y, String imageId,Vector3 d,int count)
        {
            // The base create sets the BasicBullet handler, so it is replaced on the next line.
            BasicBullet.create(info, x,y,null,imageId);
            info.handler = handler;
            //ý
            info.iVal[1] = count;

            //`©Lät[
            info.iVal[2] = 0;

            info.d = d;
            return info;
        }

        protected override void move(GameObjectInfo info)
        {
           
        }

        protected override void paint(GameObjectInfo info)
        {
            base.paint(info);

            // 255/iVal[1] is integer division. For a lifetime of 10 the step is 25, so alpha goes
            // 255, 230, ... down to 30 at the last paint. The base paint's tint runs first, and
            // this line overrides its alpha.
            info.image.alpha((byte)(255 - (255 / info.iVal[1] * info.iVal[2])));
            info.image.scale(1 - (1f / info.iVal[1] * info.iVal[2]));

            info.iVal[2]++;
        }

        public override bool isDeath(GameObjectInfo info)
        {
            // The paint count sits in iVal[2], so the lifetime follows paint calls, not move
            // calls.
            return info.iVal[1] <= info.iVal[2];
        }
    }
}
