/*
 * Fires a winder stream of blue enemy bullets from a fixed point, with the pattern chosen by level
 * 1 to 5. On each frame of a level's firing window it sends a fan of six bullets spanning HANKEI
 * degrees from fVal[1]. fVal[1] is aimed so the fan is centred on the player at aim time. Levels 2
 * to 5 then sweep the fan by a fixed step per frame, with the direction held in iVal[4] and
 * flipped on scheduled frames. Each level sets hp to 0 on a scheduled frame, and death deletes the
 * effect kept in oVal[0].
 */
using System;
using drarira.effect;
using drarira.image;
using drarira.manager;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.util;
using drarira.sound;

namespace drarira.game_object
{
    /// <summary>
    /// サンディのワインダーです
    /// </summary>
    public class SandyWinderEffect : GameObject
    {
        /// <summary>
        /// These are the values accepted for pos, which create stores in iVal[2].
        /// </summary>
        public const int POS_LEFT = 0;
        public const int POS_RIGHT = 1;


        /// <summary>
        /// ワインダーを生成します
        /// </summary>
        public static GameObjectInfo create(float x, float y, float sandyPos, int level, int pos)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();
            info.handler = handler;
            info.hp = 1;
            info.imageId = "white_ball";
            info.pos.X = x;
            info.pos.Y = y;
            info.image = GameImage.create(info.imageId);
            // The carrier image is invisible; what the player sees is the effect created here.
            info.image.alpha(0);
            info.iVal[1] = level;
            info.iVal[2] = pos;
            // sandyPos is an x coordinate that levels 2 to 4 compare with the player's x to pick
            // the sweep direction.
            info.fVal[0] = sandyPos;
            info.oVal[0] = EffectManager.effect("sandy_raikyu", GameManager.x + x, GameManager.y + y,
                    0f, new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f));
            return info;
        }

        /// <summary>
        /// ゲームAI
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
            // Level 1 never sweeps: it aims at frame 39, fires on frames 40 to 200 and dies at
            // 240. A level outside 1 to 5 matches no branch, so it neither fires nor sets hp to 0.
            if (info.iVal[1] == 1)
            {
                float HANKEI = 90;
                int BULLET_COUNT = 6;

                if (info.count == 39)
                {
                    // Subtracting half of HANKEI centres the fan on the player. With HANKEI 90 the
                    // offsets are 0, 18, … 90, so the aim line at 45 falls between the third and
                    // fourth bullets.
                    info.fVal[1] = Util.toDegrees(info.pos.X, info.pos.Y,
                    GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - HANKEI / 2f;
                    info.fVal[2] = 0;
                }
                if (40 <= info.count && info.count <= 136 + 64)
                {
                    // The sound plays on every fourth frame, while bullets go out on every frame
                    // of the window.
                    if (info.count % 4 == 0) SoundManager.playSE("bullet3");
                    // fVal[2] advances 0.045 rad per frame. The speed 24 + 1.5·cos therefore
                    // swings between 22.5 and 25.5 with a period of about 140 frames, and the
                    // first volley leaves at about 25.5.
                    info.fVal[2] += 0.045f;
                    for (int i = 0; i < BULLET_COUNT; i++)
                    {
                        GameObjectInfo sub = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                                BasicMover.create(info.fVal[1] + HANKEI / (BULLET_COUNT - 1) * i, 24.0f + (float)Math.Cos(info.fVal[2]) * 1.5f, 0, 0f)
                                , "vb1_blue");
                        sub.image.addMode = true;
                    }
                }
                // Level 1 ends 40 frames after its last volley, the longest quiet tail of the five
                // levels; the others end 10 or 20 frames after.
                if (info.count == 240) info.hp = 0;
            }
            else if (info.iVal[1] == 2)
            {
                float HANKEI = 80;
                int BULLET_COUNT = 6;

                if (info.count == 5)
                {
                    // If the player is right of sandyPos the flag is 0, and the sweep decreases
                    // fVal[1]; otherwise it increases fVal[1].
                    info.iVal[4] = (GameObjectManager.player.pos.X > info.fVal[0] ? 0 : 1);
                    info.fVal[1] = Util.toDegrees(info.pos.X, info.pos.Y,
                    GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - HANKEI / 2f;
                    info.fVal[2] = 0;
                }
                // Level 2 sweeps 0.3 degrees per frame over frames 90 to 150, which is 61 frames
                // or about 18.3 degrees.
                if (90 <= info.count && info.count <= 150)
                {
                    float h = 0.3f;
                    if (info.iVal[4] == 0) info.fVal[1] -= h;
                    else info.fVal[1] += h;
                }
                // Level 2 starts firing at frame 20 but holds its direction until frame 90, so the
                // first 70 frames stream straight along the aim.
                if (20 <= info.count && info.count <= 136 + 44)
                {
                    if (info.count % 4 == 0) SoundManager.playSE("bullet3");
                    info.fVal[2] += 0.045f;
                    for (int i = 0; i < BULLET_COUNT; i++)
                    {
                        GameObjectInfo sub = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                                BasicMover.create(info.fVal[1] + HANKEI / (BULLET_COUNT - 1) * i, 24.0f + (float)Math.Cos(info.fVal[2]) * 1.5f, 0, 0f)
                                , "vb1_blue");
                        sub.image.addMode = true;
                    }
                }
                if (info.count == 200) info.hp = 0;
            }
            else if (info.iVal[1] == 3)
            {
                float HANKEI = 75;
                int BULLET_COUNT = 6;

                if (info.count == 5)
                {
                    info.iVal[4] = (GameObjectManager.player.pos.X > info.fVal[0] ? 0 : 1);
                    info.fVal[1] = Util.toDegrees(info.pos.X, info.pos.Y,
                    GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - HANKEI / 2f;
                    info.fVal[2] = 0;
                }
                // Level 3 reverses once at frame 120, so the 0.35 step sweeps one way for 70
                // frames (50–119) and back for 71 (120–190).
                if (info.count == 120)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (50 <= info.count && info.count <= 190)
                {
                    float h = 0.35f;
                    if (info.iVal[4] == 0) info.fVal[1] -= h;
                    else info.fVal[1] += h;
                }
                if (20 <= info.count && info.count <= 190 + 20)
                {
                    if (info.count % 4 == 0) SoundManager.playSE("bullet3");
                    info.fVal[2] += 0.045f;
                    for (int i = 0; i < BULLET_COUNT; i++)
                    {
                        GameObjectInfo sub = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                                BasicMover.create(info.fVal[1] + HANKEI / (BULLET_COUNT - 1) * i, 24.0f + (float)Math.Cos(info.fVal[2]) * 1.5f, 0, 0f)
                                , "vb1_blue");
                        sub.image.addMode = true;
                    }
                }
                if (info.count == 190 + 20 + 10) info.hp = 0;
            }
            else if (info.iVal[1] == 4)
            {
                float HANKEI = 75;
                int BULLET_COUNT = 6;

                if (info.count == 5)
                {
                    info.iVal[4] = (GameObjectManager.player.pos.X > info.fVal[0] ? 0 : 1);
                    info.fVal[1] = Util.toDegrees(info.pos.X, info.pos.Y,
                    GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - HANKEI / 2f;
                    info.fVal[2] = 0;
                }
                // Level 4 reverses every 70 frames from 85 to 365, so the fan zigzags through
                // frames 50 to 435 at 0.4 degrees per frame. That makes 28 degrees per full leg.
                if (info.count == 85)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (info.count == 155)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (info.count == 225)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (info.count == 295)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (info.count == 365)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (50 <= info.count && info.count <= 435)
                {
                    float h = 0.4f;
                    if (info.iVal[4] == 0) info.fVal[1] -= h;
                    else info.fVal[1] += h;
                }
                if (20 <= info.count && info.count <= 435)
                {
                    if (info.count % 4 == 0) SoundManager.playSE("bullet3");
                    info.fVal[2] += 0.045f;
                    for (int i = 0; i < BULLET_COUNT; i++)
                    {
                        GameObjectInfo sub = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                                BasicMover.create(info.fVal[1] + HANKEI / (BULLET_COUNT - 1) * i, 24.0f + (float)Math.Cos(info.fVal[2]) * 1.5f, 0, 0f)
                                , "vb1_blue");
                        sub.image.addMode = true;
                    }
                }
                if (info.count == 445) info.hp = 0;
            }
            else if (info.iVal[1] == 5)
            {
                float HANKEI = 90;
                int BULLET_COUNT = 6;

                // Level 5 aims on frame 1 and always starts with direction 0 instead of comparing
                // against sandyPos.
                if (info.count == 1)
                {
                    info.iVal[4] = 0;
                    info.fVal[1] = Util.toDegrees(info.pos.X, info.pos.Y,
                    GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - HANKEI / 2f;
                    info.fVal[2] = 0;
                }
                // Reversals at 68, 128, 188 and 248 give 60-frame legs of 48 degrees at the 0.8
                // step. Bullets fire only on frames 20 to 238.
                if (info.count == 60 + 8)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (info.count == 128)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (info.count == 168 + 20)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (info.count == 248)
                {
                    info.iVal[4] = (info.iVal[4] == 0 ? 1 : 0);
                }
                if (38 <= info.count && info.count <= 338)
                {
                    float h = 0.8f;
                    if (info.iVal[4] == 0) info.fVal[1] -= h;
                    else info.fVal[1] += h;
                }
                if (20 <= info.count && info.count <= 238)
                {
                    if (info.count % 4 == 0) SoundManager.playSE("bullet3");
                    info.fVal[2] += 0.045f;
                    for (int i = 0; i < BULLET_COUNT; i++)
                    {
                        GameObjectInfo sub = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                                BasicMover.create(info.fVal[1] + HANKEI / (BULLET_COUNT - 1) * i, 24.0f + (float)Math.Cos(info.fVal[2]) * 1.5f, 0, 0f)
                                , "vb1_blue");
                        sub.image.addMode = true;
                    }
                }
                if (info.count == 248) info.hp = 0;
            }
        }

        /// <summary>
        /// 描写AI
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
        }

        public override bool death(GameObjectInfo info)
        {
            // Deletes the effects stored by create, then clears the slot.
            foreach (GameEffect e in (GameEffect[])info.oVal[0])
            {
                EffectManager.deleteEffect(e);
            }
            info.oVal[0] = null;

            return true;
        }

        /// <summary>
        /// 死亡判定
        /// </summary>
        public override bool isDeath(GameObjectInfo info)
        {
            if (info.hp <= 0) return true;
            return false;
        }
        private static SandyWinderEffect handler = new SandyWinderEffect();
    }
}
