/*
 * Runs an invisible emitter that, every second move call, spawns a white_ball enemy bullet at the
 * emitter's point, heading along a fixed angle, so together they form a beam. With a target, the
 * spawn point moves with the target's shift since creation, and each bullet uses TraceBasicMover
 * toward the target. The emitter dies after time move calls.
 */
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
    public class NewLazerBullet : GameObject
    {
        private static NewLazerBullet handler = new NewLazerBullet();

        public static GameObjectInfo create(GameObjectInfo info, float x, float y, float d, float s, float scale, int time,GameObjectInfo target,int r = 0,int g = 0,int b = 255)
        {
            info.handler = handler;

            info.hp = 1;
            info.attack = 1;
            info.imageId = "nidle";

            info.image = GameImage.create(info.imageId);
            // The emitter's own sprite is invisible, and div 0 is also set below. Only the spawned
            // bullets have hit circles.
            info.image.alpha(0);

            info.pos.X = x;
            info.pos.Y = y;

            info.target = target;

            info.bounding.div = 0;

            if (info.target != null)
            {
                // Keeps the target's start position so move can measure how far it has moved.
                info.fVal[5] = info.target.pos.X;
                info.fVal[6] = info.target.pos.Y;
            }
            

            info.fVal[0] = d;
            info.fVal[1] = scale;
            info.fVal[2] = 1;
            info.fVal[3] = s;
            info.fVal[4] = 0;

            // The spawn origin is fixed at creation. move adds only the target's shift to it.
            info.fVal[7] = x;
            info.fVal[8] = y;

            info.iVal[0] = 0;
            info.iVal[1] = 0;

            info.iVal[2] = 0;

            info.iVal[3] = 0;
            // iVal[3] counts move calls and iVal[4] is the lifetime in calls. iVal[7] to iVal[9]
            // keep the r, g and b arguments.
            info.iVal[4] = time;

            info.iVal[7] = r;
            info.iVal[8] = g;
            info.iVal[9] = b;

            info.bombClearFlag = false;
            return info;
        }

        protected override void move(GameObjectInfo info)
        {

            // For example, with origin (100,50) and the target moved from (200,300) to (210,290),
            // the spawn point is (110,40).
            float x = info.fVal[7];
            float y = info.fVal[8];

            if (info.target != null)
            {
                x -= (info.fVal[5] - info.target.pos.X);
                y -= (info.fVal[6] - info.target.pos.Y);
            }

            // Spawns on even counts only, so time 10 gives 5 bullets, at counts 0, 2, 4, 6 and 8.
            if (info.iVal[3] %  2 == 0)
            {
                if (info.target != null)
                {

                    GameObjectInfo bullet = GameObjectManager.createEnemyBInfo();
                    drarira.game_object.mover.MoverInfo mover = drarira.game_object.mover.d2.TraceBasicMover.create(info.fVal[0], info.fVal[3], 0, 12, info.target);
                    // Each segment has hit radius 10*scale and image scale 2*scale by scale, with
                    // alpha 0.
                    drarira.game_object.BasicBullet.create(bullet, x, y, mover, "white_ball", (int)(10 * info.fVal[1]), info.fVal[1] * 2, info.fVal[1], 255, 255, 255, 0);

                    // Lowers ShootingInfo.enemyBulletTotal by one for each target-following
                    // segment. The untargeted branch leaves it as is.
                    drarira.shooting_info.ShootingInfo.enemyBulletTotal--;
                }
                else
                {
                    GameObjectInfo bullet = GameObjectManager.createEnemyBInfo();
                    drarira.game_object.mover.MoverInfo mover = drarira.game_object.mover.d2.BasicMover.create(info.fVal[0], info.fVal[3]);
                    // Untargeted segments use a fixed radius of 4, scale 1, alpha 0, and a plain
                    // mover at the stored angle and speed.
                    drarira.game_object.BasicBullet.create(bullet, x, y, mover, "white_ball", (int)4, 1, 1, 255, 255, 255, 0);

                }
            }

            info.iVal[3]++;

           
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
                    info.image.scale(1, info.fVal[4]/18);
                    info.image.rotate(MathHelper.ToRadians(info.fVal[0]));
                    break;
            }

           
        }

        public override bool isDeath(GameObjectInfo info)
        {
            // Dies once the move count reaches the lifetime.
            return info.iVal[4] <= info.iVal[3];
        }

        public override bool death(GameObjectInfo info)
        {
            return true;
        }
    }
}
