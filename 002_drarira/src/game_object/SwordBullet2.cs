/*
 * Runs an invisible, wide-reaching enemy hit circle of radius 100 that lasts 90 move calls. It
 * plays the katana_mini sound every 5 calls. Its image stays at alpha 0, and it dies by time, not
 * by damage.
 */
using System;
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.util;
using drarira.image;
using Microsoft.Xna.Framework.Graphics;
using drarira.input;
using drarira.game_object.mover;
using drarira.sound;
using drarira.effect;


namespace drarira.game_object
{
    public class SwordBullet2 : BasicBullet
    {
        private static SwordBullet2 handler = new SwordBullet2();
        public static GameObjectInfo create(float x, float y,Object effectInstance)
        {
            GameObjectInfo info = GameObjectManager.createEnemyBInfo();

            info.handler = handler;
            // The very large hp keeps it from being removed by damage, so only the 90-count limit
            // ends it.
            info.hp = 9999999;
            info.attack = 1;
            info.imageId = "white_ball";

            info.pos.X = x;
            info.pos.Y = y;


            info.bounding.div = 1;
            info.bounding.r = 100;

            info.image = GameImage.create(info.imageId);
            // Alpha 0 here and in paint keeps the white ball hidden, while its circle still hits.
            info.image.alpha(0);

            info.iVal[0] = 0;

            

            return info;
        }

        protected override void move(GameObjectInfo info)
        {
            info.iVal[0]++;

            // The count is increased before the check, so the sound plays at counts 5, 10, 15 and
            // so on.
            if (info.iVal[0] % 5 == 0)
            {
                SoundManager.playSE("katana_mini", true);
            }
        }

        protected override void paint(GameObjectInfo info)
        {
            info.image.alpha(0);
        }

        public override bool death(GameObjectInfo info)
        {
            return true;
        }

        public override bool isDeath(GameObjectInfo info)
        {
            // The count from move reaches 90 on the 90th call.
            return info.iVal[0] >= 90;
        }
    }
}
