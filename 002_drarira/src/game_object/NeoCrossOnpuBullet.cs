/*
 * Moves a note-shaped boss projectile in a straight line while cycling its colour, swinging its
 * rotation and emitting effects and sub-bullets. create stores three colour channels with their
 * direction flags, a rotation with its own flag, the boss info and an orientation flag in the
 * info's slots. move advances these values each frame, and paint applies the colour and rotation
 * to the image. Sub-bullet volleys are timed by the boss's frame counter, so every note belonging
 * to the same boss fires on the same frame.
 */
using Microsoft.Xna.Framework;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.effect;
using drarira.manager;
using drarira.sound;
using drarira.image;
namespace drarira.game_object
{
    /// <summary>
    /// ボスの音符弾です
    /// </summary>
    public class NeoCrossOnpuBullet : GameObject
    {
        /// <summary>
        /// 生成します。引数は順番にx座標、y座標、角度、速度、横にするかどうか、ボス自身
        /// </summary>
        public static GameObjectInfo create(float x, float y, float d, float s, bool yokoFlag, GameObjectInfo boss)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();
            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(d, s), info);
            info.handler = handler;
            info.hp = 1;
            info.imageId = "chanter_onpu";
            info.pos.X = x;
            info.pos.Y = y;
            info.image = GameImage.create(info.imageId);
            info.image.alpha(255);
            info.image.scale(0.5f);
            info.image.addMode = true;
            // iVal[1], [3] and [5] hold red, green and blue. iVal[2], [4] and [6] record whether
            // each channel is falling (0) or rising (1).
            info.iVal[1] = 200;
            info.iVal[2] = 0;
            info.iVal[3] = 32;
            info.iVal[4] = 1;
            info.iVal[5] = 32;
            info.iVal[6] = 1;
            info.fVal[1] = 0;
            // fVal[1] is the rotation. iVal[7] is 0 while it swings toward +30 and 1 while it
            // swings toward −30.
            info.iVal[7] = 0;
            // move casts oVal[0] back to GameObjectInfo to read its count, so boss has to be a
            // GameObjectInfo.
            info.oVal[0] = boss;
            info.iVal[8] = yokoFlag ? 1 : 0;
            return info;
        }
        /// <summary>
        /// ゲームAI
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
            //色を変化させる
            int h = 2;
            // Each channel bounces with its own step (2, 3 and 5), so the colours drift out of
            // phase. Traced from the start values, red runs 4–252, green 2–251 and blue 2–252, so
            // the byte casts in paint never wrap.
            if (info.iVal[2] == 0)
            {
                info.iVal[1] -= h;
                if (info.iVal[1] < 5) info.iVal[2] = 1;
            }
            else
            {
                info.iVal[1] += h;
                if (info.iVal[1] > 250) info.iVal[2] = 0;
            }
            h = 3;
            if (info.iVal[4] == 0)
            {
                info.iVal[3] -= h;
                if (info.iVal[3] < 5) info.iVal[4] = 1;
            }
            else
            {
                info.iVal[3] += h;
                if (info.iVal[3] > 250) info.iVal[4] = 0;
            }
            h = 5;
            if (info.iVal[6] == 0)
            {
                info.iVal[5] -= h;
                if (info.iVal[5] < 5) info.iVal[6] = 1;
            }
            else
            {
                info.iVal[5] += h;
                if (info.iVal[5] > 250) info.iVal[6] = 0;
            }
            if (info.iVal[7] == 0)
            {
                // Lerp closes 7% of the gap to ±30 each frame, and the direction flips past ±27.
                // Starting from 0, the angle passes 27 after 32 frames, and the swing from 27 to
                // below −27 takes 41 frames.
                info.fVal[1] = MathHelper.Lerp(info.fVal[1], 30.0f, 0.07f);
                if (info.fVal[1] > 27) info.iVal[7] = 1;

            }
            else
            {
                info.fVal[1] = MathHelper.Lerp(info.fVal[1], -30.0f, 0.07f);
                if (info.fVal[1] < -27) info.iVal[7] = 0;
            }
            int HALF = 15;
            // The volley fires only every 110 boss frames, and only while the note is on screen
            // with a 15-pixel margin (5 pixels at the bottom).
            if (((GameObjectInfo)info.oVal[0]).count % 110 == 0 && info.pos.X - HALF > 0 && info.pos.X + HALF < GameManager.width
                    && info.pos.Y - HALF > 0 && info.pos.Y + 5 < GameManager.height)
            {
                SoundManager.playSE("bullet3");
                // When yokoFlag is set the pair flies at 0 and 180 degrees; otherwise it flies at
                // 90 and 270.
                if (info.iVal[8] == 1)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(0f, 1), "vb2_orange");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(180f, 1), "vb2_orange");
                }
                else
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(90f, 1), "vb2_orange");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(270f, 1), "vb2_orange");
                }
            }
            // Particles spawn every 3 frames and a light every 55, placed in world coordinates by
            // adding GameManager.x and y. Both are skipped off screen, and only the light receives
            // this info.
            if (info.count % 3 == 0 && info.pos.X - HALF > 0 && info.pos.X + HALF < GameManager.width
                    && info.pos.Y - HALF > 0 && info.pos.Y + HALF < GameManager.height)
            {
                EffectManager.effect("chanter_onpu_particle", GameManager.x + info.pos.X, GameManager.y + info.pos.Y,
                        0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f));
            }
            if (info.count % 55 == 0 && info.pos.X - HALF > 0 && info.pos.X + HALF < GameManager.width
                    && info.pos.Y - HALF > 0 && info.pos.Y + HALF < GameManager.height)
            {
                EffectManager.effect("chanter_onpu_light", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
            }

        }
        /// <summary>
        /// 描写AI
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
            info.image.color((byte)info.iVal[1], (byte)info.iVal[3], (byte)info.iVal[5]);
            info.image.rotate(info.fVal[1]);
        }

        public override bool death(GameObjectInfo info)
        {
            return true;
        }
        private static NeoCrossOnpuBullet handler = new NeoCrossOnpuBullet();
    }
}
