/*
 * Per-frame routines for small enemies of stage 1 and stage 5, each paired with a Final routine
 * that runs when the enemy ends. Every routine works only through the GameObjectInfo it is given:
 * its generic slots iVal, fVal, dVal and oVal, its frame counter count, and the danmakuActionFirst
 * flag that gates one-time setup on the first call. The action routines read the player position
 * to aim bullets and always return false. The Final routines clear attached effects and children;
 * when hp is at or below zero they also play death effects, add to the buster counter for scripted
 * enemies and award the score. sandyZakoFinal differs from the rest: its first call sets off a
 * blast that clears the field, and later calls spin the sprite while it flies off the top of the
 * screen.
 */
using System;
using drarira.manager;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.effect;
using drarira.script;
using drarira.shooting_info;
using drarira.sound;
using drarira.util;
using Microsoft.Xna.Framework;

namespace drarira.game_object
{
    /// <summary>
    /// 敵機体の処理をまとめたクラス
    /// </summary>
    public partial class EnemyGameObject : GameObject
    {

        #region 1面
        /// <summary>
        /// Runs for the whole exit sequence of this enemy. iVal[10] counts its calls: the first
        /// call skips the if/else and falls to the block below it, which does the blast and
        /// installs an upward mover. Every later call takes the else branch and drives the spin
        /// animation. It returns false to stay active and true only once the object is above Y =
        /// -100.
        /// </summary>
        private static bool sandyZakoFinal(GameObjectInfo info)
        {
            // On the first call only the counter moves on, so control reaches the blast block
            // after this if/else.
            if (info.iVal[10] == 0)
            {
                info.iVal[10]++;
            }
            else
            {
                info.iVal[10]++;

                // This is the only exit after the first call, so the upward mover installed on the
                // first call must carry the object past this line.
                if (info.pos.Y < -100)
                    return true;

                const int anime_index_max = 7;

                // iVal[2] is a countdown. When it reaches zero or less, the spin value iVal[0]
                // changes and, if iVal[0] is not zero, the sprite steps one animation frame.
                info.iVal[2]--;

                // A positive iVal[0] steps the frame forward and a negative one steps it back. The
                // step happens only when the countdown has expired.
                if (info.iVal[2] <= 0 && info.iVal[0] != 0)
                {
                    if (info.iVal[0] > 0)
                        info.iVal[4]++;
                    else
                        info.iVal[4]--;

                    // Wraps the frame index around the range 0..7. For example, stepping back from
                    // 0 gives 7, and stepping forward from 7 gives 0.
                    if (info.iVal[4] < 0)
                    {
                        info.iVal[4] = anime_index_max;
                    }
                    if (info.iVal[4] > anime_index_max)
                    {
                        info.iVal[4] = 0;
                    }

                    // The faster the spin, the shorter the wait before the next step, with a floor
                    // of 2. For iVal[0] = 50 the wait is (100 - 50) / 5 = 10 calls. For iVal[0] =
                    // 95 the formula gives 1, which is raised to 2. The wait is taken from iVal[0]
                    // before iVal[1] is added.
                    info.iVal[2] = Math.Max((100 - Math.Abs(info.iVal[0])) / 5, 2);
                    info.iVal[0] += info.iVal[1];
                }
                else if (info.iVal[2] <= 0)
                {
                    // With zero spin the countdown is not reset. It stays at or below zero, so the
                    // next call expires again and steps a frame as soon as iVal[0] has become
                    // non-zero.
                    info.iVal[0] += info.iVal[1];
                }

                // Keeps the spin within -100..100. With iVal[1] set to 1000 on the first call, a
                // single addition saturates it at 100; for example 0 + 1000 becomes 100, which
                // gives the 2-call minimum wait.
                if (info.iVal[0] > 100)
                    info.iVal[0] = 100;
                if (info.iVal[0] < -100)
                    info.iVal[0] = -100;

                // Frame 0 alternates between images 0 and 8 on an 18-call cycle. It shows 8 while
                // count % 18 is 0..9 and 0 while it is 10..17.
                if (info.iVal[4] == 0)
                {
                    if (info.count % 18 > 9)
                        info.image.animate(0);
                    else
                        info.image.animate(8);
                }
                else
                {
                    info.image.animate(info.iVal[4]);
                }

                return false;
            }

            {
                // 敵弾を消す
                foreach (GameEffect shiAge in (GameEffect[])info.oVal[2])
                {
                    // oVal[2] holds an array of effects created earlier for this enemy. They are
                    // removed before anything else in the blast.
                    EffectManager.deleteEffect(shiAge, true);
                }

                // 爆発エフェクト生成
                // 敵弾を消して元素結晶化
                // 元素領域の敵にぶつける(爆破)
                {
                    {
                        // The blast happens only when the enemy was killed and iVal[11] is 0. Any
                        // other case goes to the else branch, which ends the object at once with
                        // no blast.
                        if (info.hp <= 0 && info.iVal[11] == 0)
                        {

                            // Only enemies with scriptEnemyFlag set add to enemyBusterCount. The
                            // same rule is repeated for every enemy wiped out below.
                            if (info.scriptEnemyFlag)
                            {
                                ShootingInfo.enemyBusterCount++;
                            }

                            deathScore(info);
                            EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            SoundManager.playSE("zako_death");
                            SoundManager.playSE("element_field_end2");

                            // The bomb item is placed at the object's own position, while the
                            // effects above add GameManager.x and GameManager.y to that position.
                            BombItemEffect.create(info.pos.X, info.pos.Y);

                            // Walks the enemy bullet list exactly c times, where c is the count
                            // taken before the loop. j advances only past bullets whose
                            // bombClearFlag is false. After a bullet is passed to death, the same
                            // slot j is read on the next pass.
                            int c = GameObjectManager.enemyBList.Count;
                            int j = 0;
                            for (int i = 0; i < c; i++)
                            {
                                // The stone value is half the combined crystal combo, truncated,
                                // with a floor of 1. For example, counts of 7 and 2 give (int)4.5
                                // = 4, and counts of 0 and 1 give 0, which is raised to 1.
                                long stonePow = Math.Max(1, (int)((ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.5f));

                                if (GameObjectManager.enemyBList[j].bombClearFlag)
                                {
                                    // Each cleared bullet leaves a stone effect and a counter
                                    // effect at its position, both carrying the same stonePow.
                                    ElementStoneEffect.create(GameObjectManager.enemyBList[j].pos.X, GameObjectManager.enemyBList[j].pos.Y, stonePow, true);
                                    ElementStoneCounterEffect.create(GameObjectManager.enemyBList[j].pos.X, GameObjectManager.enemyBList[j].pos.Y, stonePow);
                                    GameObjectManager.death(GameObjectManager.enemyBList[j]);
                                }
                                else
                                {
                                    j++;
                                }
                            }

                            // Same walk over the enemy list, reusing c and j. Every enemy except
                            // this one is scored and passed to death.
                            c = GameObjectManager.enemyList.Count;
                            j = 0;
                            for (int i = 0; i < c; i++)
                            {
                                // This object stays in the list, so j steps past it. Only the
                                // other enemies are read again at slot j.
                                if (GameObjectManager.enemyList[j] == info)
                                {
                                    j++;
                                    continue;
                                }
                                if (GameObjectManager.enemyList[j].scriptEnemyFlag)
                                {
                                    ShootingInfo.enemyBusterCount++;
                                }
                                deathScore(GameObjectManager.enemyList[j]);
                                EffectManager.effect("zako_death", GameManager.x + GameObjectManager.enemyList[j].pos.X, GameManager.y + GameObjectManager.enemyList[j].pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                                GameObjectManager.death(GameObjectManager.enemyList[j]);
                            }

                            // The screen blur is centred on the blast point, using the same
                            // GameManager offset as the effects.
                            ShootingInfo.shockBlurPow = 0.1F;
                            ShootingInfo.shockBlurCtrl = 1;
                            ShootingInfo.shockBlurPosX = GameManager.x + info.pos.X;
                            ShootingInfo.shockBlurPosY = GameManager.y + info.pos.Y;
                            GameManager.shake(6, 10F, 40F, 3);

                            // sandyFlag is cleared on both paths: after the blast here, and in the
                            // else branch before returning true.
                            ShootingInfo.sandyFlag = false;

                            GameObjectManager.skipFrame = 3155;


                        }
                        else
                        {
                            // 例外処理
                            ShootingInfo.sandyFlag = false;
                            // Returning true here skips the mover swap below, so the object does
                            // not get the exit flight.
                            return true;
                        }
                    }
                }
                // Forces the spin value to saturate on its next update, as traced at the clamp
                // above.
                info.iVal[1] = 1000;
                // The old mover is disposed before a new one takes the slot. The new mover starts
                // with angle 270, which in the cos/sin convention used for the tank muzzle offsets
                // points to negative Y, the direction the Y < -100 check waits for.
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(270, 1, 0.1f, 16f), info);
                info.movingFlag = true;
                // Returns false so this routine keeps being called and runs the animation branch
                // on each later call.
                return false;
            }
        }
        #endregion

        #region 5面ステージ
        // 雑魚1
        private static bool stage5TamaZako(GameObjectInfo info)
        {


            // Resetting count on the first call makes the firing schedule below start from this
            // enemy's first frame of action.
            if (info.danmakuActionFirst)
            {
                info.count = 0;
                info.danmakuActionFirst = false;
            }
 

            // Fires every 5th frame, but only while the enemy is strictly inside the screen. The
            // sound plays on every 6th shot, when count % 30 == 0.
            if (info.count % 5 == 0 && info.pos.X>0 && info.pos.X<GameManager.width && info.pos.Y>0 && info.pos.Y<GameManager.height)
            {
                if (info.count % 30 == 0)
                {

                    SoundManager.playSE("bullet2");
                }
                // Each shot is aimed at the player's position at that moment, so a moving player
                // gets a trailing stream.
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 3.5f, BasicMover.STOP_DIV_NONE, 0), "vb2_blue");

            }
            return false;
        }

        /// <summary>
        /// Always returns true. Death effects, the buster count and the score apply only when hp is
        /// at or below zero.
        /// </summary>
        private static bool stage5TamaZakoFinal(GameObjectInfo info)
        {
            if (info.hp <= 0)
            {
                EffectManager.effect("zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                SoundManager.playSE("zako_death");
                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
                deathScore(info);

            }
            return true;
        }
        /// <summary>
        /// Fires in a 100-frame cycle. First come five pairs of purple bullets from two muzzles
        /// either side of the dVal[0] + 90 axis, then, on the first cycle only, ten aimed triple
        /// shots. At count 100 the cycle restarts once, so the pairs fire twice and the aimed burst
        /// fires once.
        /// </summary>
        private static bool stage5TankZako(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
                info.count = 0;
                info.iVal[10] = 0;    //残存弾
                info.danmakuActionFirst = false;
            }


            if (info.count == 1)
            {
                SoundManager.playSE("bullet2");

            }
            // Fires at counts 3, 6, 9, 12 and 15, which is five pairs.
            if (info.count >= 1 && info.count <= 16 && info.count % 3 == 0)
            {
                // Each muzzle sits 35 units from the centre, at 5 degrees either side of dVal[0] +
                // 90.
                float dir = (float)info.dVal[0] + 90 + 5;

                float ox = 35 * (float)Math.Cos(MathHelper.ToRadians(dir)) + info.pos.X;
                float oy = 35 * (float)Math.Sin(MathHelper.ToRadians(dir)) + info.pos.Y;

                // The left muzzle at axis + 5 fires toward axis + 8 and the right one at axis - 5
                // fires toward axis - 8, so the two streams spread apart.
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), ox, oy, BasicMover.create(dir - (-3), 2.5f, BasicMover.STOP_DIV_NONE, 0), "mb2_purple");

                dir = (float)info.dVal[0] + 90 - 5;

                ox = 35 * (float)Math.Cos(MathHelper.ToRadians(dir)) + info.pos.X;
                oy = 35 * (float)Math.Sin(MathHelper.ToRadians(dir)) + info.pos.Y;

                BasicBullet.create(GameObjectManager.createEnemyBInfo(), ox, oy, BasicMover.create(dir + (-3), 2.5f, BasicMover.STOP_DIV_NONE, 0), "mb2_purple");
            }
            // The aim is stored once at count 45, so every shot of the burst follows that single
            // angle.
            if (info.count == 45 && info.iVal[10] == 0)
            {
                SoundManager.playSE("bullet1");


                info.fVal[1] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);

            }
            // count 45 is odd, so shots come at 46, 48 … 64. That gives ten volleys of three
            // bullets, at the stored angle and 5 degrees either side, at speed 5.
            if (info.count >= 45 && info.count <= 64 && info.count % 2 == 0 && info.iVal[10] == 0)
            {

                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[1], 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_red");
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[1] + 5, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_red");
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[1] - 5, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_red");

            }




            // On the first pass iVal[10] is 0, so count returns to 0 and the cycle replays with
            // the aimed burst turned off. On the second pass iVal[10] becomes 2 without a reset,
            // so count runs past 100 and nothing more fires.
            if (info.count == 100)
            {
                if (info.iVal[10] < 1)  //残存弾発射後
                {
                    info.count = 0;
                }
                info.iVal[10]++;
            }

            return false;
        }

        /// <summary>
        /// Same end handling as stage5TamaZakoFinal. It returns true in every case and only scores
        /// and plays effects when hp is at or below zero.
        /// </summary>
        private static bool stage5TankZakoFinal(GameObjectInfo info)
        {
            if (info.hp <= 0)
            {
                EffectManager.effect("zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                SoundManager.playSE("zako_death");
                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
                deathScore(info);

            }
            return true;
        }

        /// <summary>
        /// A phase machine in iVal[4] with two child objects that act as extra guns. Phase 0 waits
        /// 60 frames. Phase 1 fires aimed blue streams from both children for 60 frames. Phase 2
        /// alternates rings from the body with fans from the children. After phase 2 it returns to
        /// phase 1 once, and then stays in phase 2 with iVal[10] = 1, where nothing fires.
        /// </summary>
        private static bool stage5ZakoOsa(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
                //エフェクト
                info.oVal[0] = EffectManager.effect("zako_osa_effect_big", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);

                //子機
                info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, -100, -10, 5, info));
                // The two children are created with mirrored values of -100 and 100. Their
                // positions become the muzzle points for the blue bullets.
                info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, 100, -10, 5, info));

                // One ball effect is attached to each child. oVal[0..2] must each hold the result
                // of an effect call, because stage5ZakoOsaFinal deletes all three.
                info.oVal[1] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info.children[0]);
                info.oVal[2] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info.children[1]);

                info.count = 0;
                info.iVal[4] = 0;
                info.fVal[1] = 120;  //次弾発射向き
                info.fVal[2] = 60;   //次弾発射向き(残存弾初期化用)
                info.fVal[3] = 0.05f;   //子機 弾移動量(X,Y)


                info.fVal[5] = 3; //残弾発射軸移動量

                info.iVal[10] = 0;  //残存弾


                info.danmakuActionFirst = false;
            }

            // The initial wait. After 60 frames the phase moves to 1 and count restarts.
            if (info.iVal[4] == 0)
            {
                if (info.count == 60)
                {
                    info.iVal[4] += 1;
                    info.count = 0;
                }

            }
            else if (info.iVal[4] == 1)
            {
                if (info.count == 1)
                {
                    // The aim is taken once at count 1. Every stream in this phase is offset from
                    // that stored angle.
                    info.fVal[1] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                    SoundManager.playSE("bullet1");

                }
                // The streams overlap in time and each one runs for seven even frames. The centre
                // stream fires at 2 to 12, ±15 degrees at 8 to 18, ±30 at 14 to 24, ±8 at 20 to
                // 30, and the centre again at 26 to 36. Each frame fires from both children.
                if (info.count >= 1 && info.count <= 13 && info.count % 2 == 0)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1], 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1], 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                }
                if (info.count >= 7 && info.count <= 19 && info.count % 2 == 0)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1] + 15, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1] + 15, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1] - 15, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1] - 15, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                }
                if (info.count >= 13 && info.count <= 25 && info.count % 2 == 0)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1] + 30, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1] + 30, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1] - 30, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1] - 30, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                }
                if (info.count >= 19 && info.count <= 31 && info.count % 2 == 0)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1] + 8, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1] + 8, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1] - 8, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1] - 8, 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                }
                if (info.count >= 25 && info.count <= 37 && info.count % 2 == 0)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1], 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1], 5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                }
                // Moves on after 60 frames. Frames 38 to 59 are quiet.
                if (info.count == 60)
                {
                    info.iVal[4] += 1;
                    info.count = 0;
                }
            }
            else if (info.iVal[4] == 2 && info.iVal[10] == 0)
            {
                // Phase 2 runs only while iVal[10] is 0. After the return to phase 1, this block
                // is skipped from then on.
                if (info.count == 1)
                {
                    info.fVal[1] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                }
                // Rings fire at counts 60, 120, 180 and 240.
                if (info.count >= 1 && info.count <= 250 && info.count % 60 == 0)
                {
                    SoundManager.playSE("bullet2");
                    float sr = 360;
                    int bulCount = 16;

                    // At even multiples of 60, 16 directions are used, starting 180 degrees from
                    // the aim and 24 degrees apart (360 / 15). At odd multiples, 15 directions are
                    // used, shifted by 12 degrees, so consecutive rings interleave.
                    if ((info.count / 60) % 2 == 0)
                    {
                        float ss = info.fVal[1] - sr / 2;

                        for (int j = 0; j < bulCount; j++)
                        {
                            float tmp = ss + (sr / (bulCount - 1)) * j;

                            // Each direction fires a cluster of five bullets at offsets -4, -2, 0,
                            // 2 and 4 degrees. That gives 80 bullets for a 16-direction ring and
                            // 75 for a 15-direction ring.
                            for (int i = 0; i < 5; i++)
                            {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(tmp - 4 + (i * 2), 2.5f, BasicMover.STOP_DIV_NONE, 0), "mb1_red");

                            }
                        }
                    }
                    else
                    {
                        float ss = info.fVal[1] - sr / 2 + (sr / (bulCount - 1)) / 2;

                        for (int j = 0; j < bulCount - 1; j++)
                        {
                            float tmp = ss + (sr / (bulCount - 1)) * j;

                            for (int i = 0; i < 5; i++)
                            {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(tmp - 4 + (i * 2), 2.5f, BasicMover.STOP_DIV_NONE, 0), "mb1_red");

                            }
                        }
                    }
                }
                // Between counts 100 and 200, every 10 frames, both children fire fans that span
                // 230 degrees around the stored aim. Count 100 gives 100 / 10 = 10, which is even,
                // so it uses 8 directions about 32.9 degrees apart starting at aim - 115.
                if (info.count >= 100 && info.count <= 200 && info.count % 10 == 0)
                {
                    SoundManager.playSE("bullet2");
                    float sr = 230;
                    int bulCount = 8;

                    if ((info.count / 10) % 2 == 0)
                    {
                        float ss = info.fVal[1] - sr / 2;

                        for (int j = 0; j < bulCount; j++)
                        {
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(ss + (sr / (bulCount - 1)) * j, 3.5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(ss + (sr / (bulCount - 1)) * j, 3.5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                        }
                    }
                    else
                    {
                        // Odd volleys use 7 directions shifted by half a step, about 16.4 degrees,
                        // so they fill the gaps left by the even volleys.
                        float ss = info.fVal[1] - sr / 2 + (sr / (bulCount - 1)) / 2;
                        for (int j = 0; j < bulCount - 1; j++)
                        {
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(ss + (sr / (bulCount - 1)) * j, 3.5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(ss + (sr / (bulCount - 1)) * j, 3.5f, BasicMover.STOP_DIV_NONE, 0), "vb1_blue");
                        }

                    }

                }




                // Marking iVal[10] here is what ends all firing after the second phase 1.
                if (info.count == 320 && info.iVal[10] == 0)
                {
                    info.iVal[4] = 1;
                    info.iVal[10]++;
                    info.count = 0;
                }
            }

            return false;
        }

        /// <summary>
        /// The three effect arrays in oVal[0..2] and the two children are removed on every end,
        /// whether the enemy was killed or not. Only the death effect, the buster count and the
        /// score depend on hp being at or below zero.
        /// </summary>
        private static bool stage5ZakoOsaFinal(GameObjectInfo info)
        {

            for (int i = 0; i < 3; i++)
            {
                foreach (GameEffect shiAge in (GameEffect[])info.oVal[i])
                {
                    EffectManager.deleteEffect(shiAge, false);
                }
            }
            // The children die with their parent, so their positions are no longer used as
            // muzzles.
            foreach (GameObjectInfo t in info.children)
            {
                GameObjectManager.death(t);
            }

            if (info.hp <= 0)
            {
                EffectManager.effect("middle_zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                SoundManager.playSE("middle_zako_death");//爆発音

                if (info.scriptEnemyFlag)   //バスターメーター加算
                {
                    ShootingInfo.enemyBusterCount++;

                }

                deathScore(info);
            }
            return true;

        }
        /// <summary>
        /// Fades in over 35 frames with bounding.div held at 0. From frame 35 the sprite is opaque
        /// and bounding.div is 2. From frame 50 it fires one slow aimed shot every 25 frames while
        /// at least 20 units inside the screen.
        /// </summary>
        private static bool stage5YamiZako(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
                EffectManager.effect("yami_out", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                info.bounding.div = 0;   //機体判定
                // The sprite starts fully transparent, so the alpha ramp below is the only way it
                // becomes visible.
                info.image.alpha(0);

                info.iVal[4] = 0;
                info.danmakuActionFirst = false;
                SoundManager.playSE("yami_out");
            }
            info.iVal[4]++;
            if (info.iVal[4] < 35)
                info.image.alpha((byte)((info.iVal[4] * 255) / 35));
            if (info.iVal[4] == 35)
            {
                info.bounding.div = 2;
                info.image.alpha(255);
            }
            // The first frame at or above 40 that is a multiple of 25 is 50, so shots come at 50,
            // 75, 100 and so on.
            if (info.iVal[4] >= 40 && info.iVal[4] % 25 == 0)
            {
                int blank = 20;
                // The 20-unit margin keeps the enemy from firing while it is at or near the screen
                // edge.
                if (info.pos.X - blank > 0 && info.pos.X + blank < GameManager.width
                    && info.pos.Y - blank > 0 && info.pos.Y + blank < GameManager.height)
                {
                    SoundManager.playSE("bullet2");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 1.5f, BasicMover.STOP_DIV_NONE, 0), "vb1_purple");
                }
            }

            return false;

        }

        /// <summary>
        /// Always returns true. The death effect, sound, buster count and score happen only when hp
        /// is at or below zero.
        /// </summary>
        private static bool stage5YamiZakoFinal(GameObjectInfo info)
        {

            if (info.hp <= 0)
            {
                EffectManager.effect("soldier_option_del", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                SoundManager.playSE("yami_zako_death");//爆発音

                if (info.scriptEnemyFlag)   //バスターメーター加算
                {
                    ShootingInfo.enemyBusterCount++;

                }

                deathScore(info);
            }
            return true;


        }


        /// <summary>
        /// Uses the same fade-in as stage5YamiZako. After frame 40, iVal[5] times bursts of five
        /// fast aimed shots. Up to three bursts, 60 frames apart, are fired, and each burst checks
        /// the screen margin again.
        /// </summary>
        private static bool stage5YamiZakoPow(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
                EffectManager.effect("yami_out", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                info.bounding.div = 0;   //機体判定
                info.image.alpha(0);

                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[10] = 0;
                info.danmakuActionFirst = false;
                SoundManager.playSE("yami_out");
            }
            info.iVal[4]++;
            if (info.iVal[4] < 35)
                info.image.alpha((byte)((info.iVal[4] * 255) / 35));
            if (info.iVal[4] == 35)
            {
                info.bounding.div = 2;
                info.image.alpha(255);
            }
            if (info.iVal[4] >= 40)
            {
                info.iVal[5]++;

                // At the start of each burst, iVal[6] records whether the enemy is at least 20
                // units inside the screen. The aim is stored only in that case, and the burst
                // fires only if iVal[6] is 1.
                if (info.iVal[5] == 1)
                {
                    int blank = 20;
                    if (info.pos.X - blank > 0 && info.pos.X + blank < GameManager.width
                        && info.pos.Y - blank > 0 && info.pos.Y + blank < GameManager.height)
                    {
                        info.fVal[1] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                        info.iVal[6] = 1;
                        SoundManager.playSE("bullet1");
                    }
                    else
                    {
                        info.iVal[6] = 0;
                    }
                }
                // Fires at iVal[5] = 3, 6, 9, 12 and 15, so five bullets follow the stored aim at
                // speed 5.5.
                if (info.iVal[5] >= 1 && info.iVal[5] <= 15 && info.iVal[5] % 3 == 0 && info.iVal[6] == 1)
                {

                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[1], 5.5f, BasicMover.STOP_DIV_NONE, 0), "vb1_red");

                }
                // Restarts the burst timer while iVal[10] is below 2, which allows three bursts in
                // total. After that, iVal[5] passes 60 and the checks above never match again.
                if (info.iVal[5] == 60 && info.iVal[10] < 2)
                {
                    info.iVal[10]++;
                    info.iVal[5] = 0;

                }

            }


            return false;

        }

        /// <summary>
        /// Same end handling as stage5YamiZakoFinal. It returns true and plays the fading effect
        /// and sound only when hp is at or below zero.
        /// </summary>
        private static bool stage5YamiZakoPowFinal(GameObjectInfo info)
        {

            if (info.hp <= 0)
            {
                EffectManager.effect("soldier_option_del", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                SoundManager.playSE("yami_zako_death");//爆発音

                if (info.scriptEnemyFlag)   //バスターメーター加算
                {
                    ShootingInfo.enemyBusterCount++;

                }

                deathScore(info);
            }
            return true;


        }



        /// <summary>
        /// Works like stage5TamaZako, firing every 5th frame while on screen, but its bullets are
        /// red and slightly slower.
        /// </summary>
        private static bool stage5SoldZako(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
                info.count = 0;
                info.danmakuActionFirst = false;
            }


            if (info.count % 5 == 0 && info.pos.X > 0 && info.pos.X < GameManager.width && info.pos.Y > 0 && info.pos.Y < GameManager.height)
            {
                if (info.count % 30 == 0)
                {
                    SoundManager.playSE("bullet2");
                }
                // Each shot is re-aimed at the player's position at that moment, at speed 3.
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 3f, BasicMover.STOP_DIV_NONE, 0), "vb2_red");

            }
            return false;
        }

        /// <summary>
        /// Always returns true. Scoring, the buster count and death effects apply only when hp is
        /// at or below zero.
        /// </summary>
        private static bool stage5SoldZakoFinal(GameObjectInfo info)
        {
            if (info.hp <= 0)
            {
                EffectManager.effect("zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0F, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                SoundManager.playSE("zako_death");
                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
                deathScore(info);

            }
            return true;
        }



        #endregion
    }
}
