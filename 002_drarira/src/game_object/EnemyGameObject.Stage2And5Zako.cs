/*
 * Per-frame scripts for several stage 2 and stage 5 enemies, each a pair of static routines that
 * take the enemy's GameObjectInfo: an action routine that returns false on every call, and a Final
 * routine that tears the enemy down. Each action routine does its one-time setup while
 * danmakuActionFirst is set, then clears it, and keeps its frame counters, angles and effect
 * handles in the iVal, fVal, dVal and oVal slots of the info. Options and lasers made during setup
 * are appended to info.children at fixed indexes. The matching Final routine reads those same
 * indexes and slots, so it needs the setup call to have run first. Final routines kill the
 * children and, only when hp is at or below zero, play the death effects, call deathScore and, for
 * script enemies, add a kill to ShootingInfo.enemyBusterCount.
 */
using System;
using drarira.game_object;
using Microsoft.Xna.Framework;
using drarira.util;
using drarira.manager;
using drarira.effect;
using drarira.sound;
using drarira.shooting_info;
using drarira.image;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.game_object.danmaku;

namespace drarira.game_object
{
	//----------------------------------------
	//---------------弾幕系敵描画------------
	//----------------------------------------

	public partial class EnemyGameObject : GameObject
    {
        //--------------------------------------------
        //----líoZAI
        //-----------------------------------------------

        //ステ`ジ5中ボスを置きZめるAI
        private static bool stage5YamiOsa(GameObjectInfo info)
        {
            // First call only: oVal[0] holds the effect attached to the body, and oVal[1] and
            // oVal[2] the effects attached to the two options; stage5YamiOsaFinal casts all three
            // slots to GameEffect[] to delete them.
            if (info.danmakuActionFirst)
            {
                info.oVal[0] = EffectManager.effect("zako_osa_effect_big", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);


                // The two options sit at x offsets -100 and 100 from the body and become
                // children[0] and children[1], the two spiral emitters below.
                info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, -100, -10, 5, info));
                info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, 100, -10, 5, info));


                info.oVal[1] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info.children[0]);
                info.oVal[2] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info.children[1]);

                // iVal[4] is the frame counter and fVal[1] and fVal[2] the spiral angles of the
                // two options. fVal[3] and fVal[5] are the starting third and fourth BasicMover
                // arguments of the aimed burst, and iVal[10] counts replays.
                info.iVal[4] = 0;
                info.fVal[1] = 120;
                info.fVal[2] = 60;

                info.fVal[3] = 0.05f;
                info.fVal[5] = 3f;

                info.iVal[10] = 0;
                info.danmakuActionFirst = false;
            }

            info.iVal[4]++;

            if (info.iVal[4] == 55)
            {
                SoundManager.playSE("bullet1", true);
            }

            // Spiral phase: 55 is not a multiple of 3, so the first volley comes at frame 57 and
            // the last at 135, 27 volleys in all. Each option fires a pair of opposite bullets.
            // fVal[1] turns by -15.5 and fVal[2] by +15.5 per volley, so the two spirals turn in
            // opposite directions; the left pair goes 120/300, then 104.5/284.5.
            if (info.iVal[4] >= 55 && info.iVal[4] <= 135 && info.iVal[4] % 3 == 0)
            {
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1] + 180, 2, 0, 0), "mb2_blue");
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1], 2, 0, 0), "mb2_blue");
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[2], 2, 0, 0), "mb2_blue");
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[2] + 180, 2, 0, 0), "mb2_blue");

                info.fVal[1] -= 15.5f;
                info.fVal[2] += 15.5f;
            }


            if (info.iVal[4] == 155)
            {
                // The aim is taken once, at frame 155, so all eight triples of the following burst
                // point along the same line even if the player moves.
                info.fVal[4] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
            }




            // Even frames from 156 to 170 give eight volleys of three bullets: one at the aim and
            // one 12 degrees to either side. fVal[3] and fVal[5] grow by 0.01 and 2 per volley, so
            // the third and fourth BasicMover arguments run from 0.05 and 3 on the first triple to
            // 0.12 and 17 on the eighth.
            if (info.iVal[4] >= 155 && info.iVal[4] <= 170 && info.iVal[4] % 2 == 0)
            {
                SoundManager.playSE("bullet2", true);

                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[4], 1f, info.fVal[3], info.fVal[5]), "mb1_blue");
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[4] + 12, 1f, info.fVal[3], info.fVal[5]), "mb1_blue");
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[4] - 12, 1f, info.fVal[3], info.fVal[5]), "mb1_blue");

                info.fVal[3] += 0.01f;
                info.fVal[5] += 2f;

            }

            // Replays the pattern once: the counter jumps back to 50 and the angles and burst
            // arguments are restored. iVal[10] then becomes 1, which stops a third pass, so after
            // the second run passes 230 nothing more is fired.
            if (info.iVal[4] == 230 && info.iVal[10] == 0)
            {
                info.iVal[4] = 50;
                info.fVal[1] = 120;
                info.fVal[2] = 60;

                info.fVal[3] = 0.05f;
                info.fVal[5] = 3f;

                info.iVal[10]++;
            }

            return false;
        }

        //ステ`ジ5中ボス置く〗Zめる時の消えるAI
        private static bool stage5YamiOsaFinal(GameObjectInfo info)
        {
            // The foreach over each slot needs the GameEffect[] stored by stage5YamiOsa's first
            // call; a null slot would throw here. Slots 0 to 2 hold the body effect and the two
            // option effects.
            for (int i = 0; i < 3; i++)
            {
                foreach (GameEffect effect in (GameEffect[])info.oVal[i])
                {
                    EffectManager.deleteEffect(effect, false);
                }
            }

            // The options are killed whatever the hp. The death effect, sound, kill count and
            // deathScore below run only when hp has reached zero or less.
            foreach (GameObjectInfo tmp in info.children)
            {
                GameObjectManager.death(tmp);
            }

            if (info.hp <= 0)
            {
                EffectManager.effect("middle_zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                SoundManager.playSE("middle_zako_death", true);

                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }

                deathScore(info);                
            }

            // Returns true after a single call; this teardown needs no further frames.
            return true;
        }

        //------------------------------------
        //---------------でかまる
        //-----------------------------------

        private static bool stage5Dekamaru(GameObjectInfo info)
        {
            // Setup: the two cannons made by create2 at x offsets -170 and 170 become children[0]
            // and children[1]. oVal[0] to oVal[10] are cleared because stage5DekamaruFinal deletes
            // effects only from non-null slots 0 to 4, and oVal[4] is the only slot filled here.
            if (info.danmakuActionFirst)
            {
                //マシンキャノンを作成
                info.children.Add(create2("option", "dekamaru_canon_l", info.pos.X, info.pos.Y, -170, -10, 5, info));
                info.children.Add(create2("option", "dekamaru_canon_r", info.pos.X, info.pos.Y, 170, -10, 5, info));

                info.oVal[0] = null;
                info.oVal[1] = null;
                info.oVal[2] = null;
                info.oVal[3] = null;
                info.oVal[4] = null;
                info.oVal[5] = null;
                info.oVal[6] = null;
                info.oVal[7] = null;
                info.oVal[8] = null;
                info.oVal[9] = null;
                info.oVal[10] = null;


                // iVal[4] is the master frame counter and iVal[6] the laser counter. iVal[7] is
                // the machine cannon's tick, starting at 35, a multiple of 5, so it fires on its
                // first frame. iVal[10] stays 0 until stage5DekamaruFinal starts its fade-out
                // count in it.
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                info.iVal[7] = 35;
                info.iVal[10] = 0;

                // dVal[0] and dVal[1] are the current turret angles of the left and right cannon,
                // eased toward the player each frame.
                info.dVal[0] = 110;
                info.dVal[1] = 250;



                info.oVal[4] = EffectManager.effect("dekamaru_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);



                info.danmakuActionFirst = false;
            }

            // Both cannons get outCount 120 on every call, before and after the early return, so
            // the value is refreshed even while the fade-out stops everything else.
            info.children[0].outCount = 120;
            info.children[1].outCount = 120;


            // Once stage5DekamaruFinal has put a nonzero count in iVal[10], this routine only
            // refreshes outCount and fires nothing.
            if (info.iVal[10] != 0)
            {
                return false;
            }


            info.iVal[4]++;

            info.children[0].outCount = 120;
            info.children[1].outCount = 120;

            // At frame 40 the entry mover is disposed before the replacement BasicMover(6, 0.3) is
            // attached and movingFlag is set again.
            if (info.iVal[4] == 40)
            {
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(6, 0.3f, 0, 0), info);
                info.movingFlag = true;
                
            }



            #region ぐるぐる
            // Each cannon eases toward the player's angle minus 90. C# % keeps the sign, so that
            // target lies between -360 and 360. When target and current angle differ by 180 or
            // more, the target is shifted by 360 toward the current angle so the turn takes the
            // short way, and the lerp closes 4% of the gap. For example, current 350 and target 10
            // gives 370 and a new angle of 350.8; current 10 and target 350 gives -10 and 9.2.
            for (int i = 0; i < 2; i++)
            {
                //自機と敵の角度からさっきの方向を引きます
                float dCount = (Util.toDegrees(info.children[i].pos.X, info.children[i].pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 90) % 360;

                if (Math.Abs(dCount - info.dVal[i]) >= 180)
                {
                    if (dCount > info.dVal[i])
                    {
                        dCount = (360 - dCount) * (-1);
                    }
                    else
                    {
                        dCount = dCount + 360;
                    }
                    

                }

                info.dVal[i] = (float)MathHelper.Lerp((float)info.dVal[i], dCount, 0.04f) % 360;


                // The turret rotation is applied only when the cannon has an image.
                if (info.children[i].image != null)
                {
                    info.children[i].image.rotate((float)info.dVal[i]);
                    

                }
            }
            #endregion


            #region 奥おいの弾幕

            // Laser bursts run from frame 200 to 680. iVal[6] counts frames inside this window
            // from 0 and is incremented at the end of the block.
            if (info.iVal[4] >= 200 && info.iVal[4] <= 680)
            {
                // Each cannon runs a 24-frame cycle. On its aiming frame it fixes a direction 90
                // degrees past its turret angle and a muzzle point 70 units along that direction.
                // It then fires six bullets three frames apart, at speed 6, from that fixed point.
                // At iVal[6] = 0, (0-1)%24 is -1 in C#, so the left cannon first aims at 1.
                if ((info.iVal[6] - 1) % 24 == 0)
                {
                    info.fVal[1] = (float)info.dVal[0] + 90;



                    info.fVal[2] = 70 * (float)Math.Cos(MathHelper.ToRadians(info.fVal[1])) + info.children[0].pos.X;
                    info.fVal[3] = 70 * (float)Math.Sin(MathHelper.ToRadians(info.fVal[1])) + info.children[0].pos.Y;


                    SoundManager.playSE("dekamaru_laser", true);

                }



                // The left cannon fires at cycle offsets 1, 4, 7, 10, 13 and 16, then again from
                // 25.
                if ((info.iVal[6] - 1) % 24 == 0 ||
                    (info.iVal[6] - 4) % 24 == 0 ||
                    (info.iVal[6] - 7) % 24 == 0 ||
                    (info.iVal[6] - 10) % 24 == 0||
                    (info.iVal[6] - 13) % 24 == 0 ||
                    (info.iVal[6] - 16) % 24 == 0)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.fVal[2], info.fVal[3], BasicMover.create(info.fVal[1], 6, 0, 0), "vb1_red", 255, 255, 255);
                }


                // The right cannon aims nine frames later than the left, at 10, 34, 58 and so on,
                // into fVal[4] to fVal[6].
                if ((info.iVal[6] - 10) % 24 == 0)
                {
                    info.fVal[4] = (float)info.dVal[1] + 90;


                    info.fVal[5] = 70 * (float)Math.Cos(MathHelper.ToRadians(info.fVal[4])) + info.children[1].pos.X;
                    info.fVal[6] = 70 * (float)Math.Sin(MathHelper.ToRadians(info.fVal[4])) + info.children[1].pos.Y;


                    SoundManager.playSE("dekamaru_laser", true);


                }

                // Without this guard the right cannon would fire at iVal[6] = 1 and 4, since
                // (1-25)%24 and (4-28)%24 are both 0, before its first aim at 10 has set fVal[5]
                // and fVal[6]. Its burst covers offsets 13 to 28 and overlaps the left burst at 13
                // and 16.
                if (info.iVal[6] > 12)
                {
                    if ((info.iVal[6] - 13) % 24 == 0 ||
                        (info.iVal[6] - 16) % 24 == 0 ||
                        (info.iVal[6] - 19) % 24 == 0 ||
                        (info.iVal[6] - 22) % 24 == 0 ||
                        (info.iVal[6] - 25) % 24 == 0 ||
                        (info.iVal[6] - 28) % 24 == 0)
                    {

                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.fVal[5], info.fVal[6], BasicMover.create(info.fVal[4], 6, 0, 0), "vb1_red", 255, 255, 255);

                    }
                }




                info.iVal[6]++;
            }


            #endregion


            #region スーパーマシンキャノン
            // Machine cannon, frames 80 to 680: on every fifth tick of iVal[7], six bullets leave
            // the body 3 degrees apart, and the base angle iVal[8] then advances by 35. At frame
            // 230 both values are reset to 0, so the fan restarts at 0 to 15 degrees.
            if (info.iVal[4] >= 80 && info.iVal[4] <= 680)
            {
                if (info.iVal[4] == 230)
                {
                    info.iVal[7] = 0;
                    info.iVal[8] = 0;
                }


                if (info.iVal[7] % 5 == 0)
                {
                    SoundManager.playSE("bullet3", true);

                    for (int i = 0; i < 6; i++)
                    {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.iVal[8] + 3 * i, 2, 0, 0), "mb1_blue");
                    }
                    info.iVal[8] += 35;
                }

                info.iVal[7]++;

            }
            #endregion

            #region 怪しい咎
            // Two mirrored streams run from frame 100 to 680, timed on info.count rather than
            // iVal[4]. The start angles 70 and 110 are set only when info.count is exactly 290.
            // Every third count, one red and one purple bullet go out and the angles move by +12.3
            // and -12.3, so from then on the angles sum to 180 and the streams mirror each other
            // about 90 degrees.
            if (info.iVal[4] >= 100 && info.iVal[4] <= 680)
            {
                if (info.count == 290)
                {
                    info.fVal[7] = 70;
                    info.fVal[8] = 110;
                }

                if (info.count % 3 == 0)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[7], 2.5f, 0, 0), "vb2_red");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[8], 2.5f, 0, 0), "vb2_purple");

                    info.fVal[7] += 12.3f;
                    info.fVal[8] -= 12.3f;
                }
            }
            #endregion





            return false;
        }

        //でかまる倒したら消えるAI
        private static bool stage5DekamaruFinal(GameObjectInfo info)
        {


            // First call: iVal[10] goes to 1, the body is hidden with alpha 0 and bounding.div 0,
            // and the effects in oVal[0] to oVal[4] are deleted and their slots nulled. The
            // cannons are hidden only when hp is at or below zero; otherwise they stay visible.
            if (info.iVal[10] == 0)
            {
                info.iVal[10]++;

                info.bounding.div = 0;
                info.image.alpha(0);

                

                for (int i = 0; i < 5; i++)
                {
                    if (info.oVal[i] != null)
                    {
                        foreach (GameEffect effect in (GameEffect[])info.oVal[i])
                        {
                            EffectManager.deleteEffect(effect, true);
                        }

                        info.oVal[i] = null;
                    }
                }

                if (info.hp <= 0)
                {
                    info.children[0].image.alpha(0);
                }
                
                if (info.hp <= 0)
                {
                    info.children[1].image.alpha(0);

                    
                }
                

            }
            else
            {
                // Later calls only count. The call that takes iVal[10] past 60, which is 60 calls
                // after the first, kills both cannons and returns true; earlier calls return
                // false. The first call leaves hp at 0, so the hp checks here pass unless hp is
                // raised in between.
                info.iVal[10]++;

                if (info.iVal[10] > 60)
                {
                    if (info.hp <= 0)
                    {
                        GameObjectManager.death(info.children[0]);
                    }

                    if (info.hp <= 0)
                    {
                        GameObjectManager.death(info.children[1]);
                    }

                    return true;
                }

                return false;
            }
            

           
            // This death block is reached only on the first call, because every later call returns
            // inside the else branch.
            if (info.hp <= 0)
            {
                #region d除

                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
               
                SoundManager.playSE("zako_death", true);
                SoundManager.playSE("element_field_end2", true);
            
            

                ShootingInfo.stoneChangeTime = 800;

                deathScore(info);

                BombItemEffect.create(info.pos.X, info.pos.Y);

                // Every enemy bullet with bombClearFlag is turned into an element stone effect and
                // a counter effect, then killed. The loop runs count times, the list size at the
                // start, and n advances only past bullets that are kept. For a cleared bullet n
                // stays put, so the loop expects death to take that bullet out of enemyBList and
                // the next one to slide into slot n.
                int count = GameObjectManager.enemyBList.Count;
                int n = 0;
                for (int i = 0; i < count; i++)
                {
                    // Stone power is half the summed crystal combo counts, truncated, but at least
                    // 1: combos 7 and 4 give (int)5.5 = 5, and 0 and 0 give 1.
                    long stonePow = Math.Max(1, (int)((ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.5f));
                    



                    if (GameObjectManager.enemyBList[n].bombClearFlag)
                    {
                        ElementStoneEffect.create(GameObjectManager.enemyBList[n].pos.X, GameObjectManager.enemyBList[n].pos.Y, stonePow, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyBList[n].pos.X, GameObjectManager.enemyBList[n].pos.Y, stonePow);

                        GameObjectManager.death(GameObjectManager.enemyBList[n]);
                    }
                    else
                    {
                        n++;
                    }


                }

                GameManager.shake(6, 10, 40, 3);

                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }

                #endregion
            }

            // hp is forced to 0 whatever it was, and the hp checks in the counting branch of later
            // calls then see that value.
            info.hp = 0;

            return false;
        }



        //ステ`ジ2のN-Wayで出てくるお
        private static bool stage2NwayAndNway(GameObjectInfo info)
        {
            // Setup: two options at x offsets -40 and 40 become children[0] and children[1].
            // iVal[4], iVal[5] and iVal[6] are zeroed and incremented together, so they always
            // hold the same value. iVal[7] counts restarts of the cycle.
            if (info.danmakuActionFirst)
            {
                info.children.Add(create("option", "pBullet_mizu", info.pos.X, info.pos.Y, -40, 15, 5, info));
                info.children.Add(create("option", "pBullet_mizu", info.pos.X, info.pos.Y, 40, 15, 5, info));

                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;

                info.fVal[7] = 0;
                info.fVal[8] = 0;
                info.fVal[9] = 0;
                info.iVal[7] = 0;

                info.danmakuActionFirst = false;
            }

            info.iVal[4]++;
            info.iVal[5]++;
            info.iVal[6]++;



            #region 弾幕
            if (info.iVal[4] >= 50)
            {
                // At 50 the player's angle from the body is stored in fVal[7], and two spiral
                // start angles are set 230 degrees to either side of it. +230 points the same way
                // as -130, and -230 the same way as +130.
                if (info.iVal[4] == 50)
                {
                    info.fVal[7] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                    info.fVal[8] = info.fVal[7] + 230;
                    info.fVal[9] = info.fVal[7] - 230;

                }
                else if (info.iVal[4] < 110 && info.iVal[4] % 4 == 0)
                {
                    // First spiral: frames 52 to 108 in steps of 4 give 15 volleys of five bullets
                    // 8 degrees apart, starting at fVal[8]. The start angle turns by -19.2 after
                    // each volley.
                    int wayCount = 5;
                    float wayLength = 8;
                    for (int i = 0; i < wayCount; i++)
                    {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[8] + wayLength * i, 0.01f, 0.15f, 6), "mb1_blue");
                    }
                    info.fVal[8] -= 19.2f;

                    SoundManager.playSE("bullet1", true);
                }
            }


            // Second spiral, the mirror of the first: its fans open toward smaller angles and its
            // start angle turns by +19.2. Because iVal[4] equals iVal[5], the iVal[4] != 100 test
            // drops frame 100, leaving 14 volleys from 104 to 156.
            if (info.iVal[5] >= 100 && info.iVal[4] != 100 && info.iVal[5] < 160 && info.iVal[5] % 4 == 0)
            {
                int wayCount = 5;
                float wayLength = 8;
                for (int i = 0; i < wayCount; i++)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[9] - wayLength * i, 0.01f, 0.15f, 6), "mb1_blue");
                }
                info.fVal[9] += 19.2f;

                SoundManager.playSE("bullet1", true);
            }


            // At 200 and 280, each option fires four bullets across 45 degrees centred on the
            // player's angle from the body. The step is 45/(4-1) = 15, giving offsets -22.5, -7.5,
            // 7.5 and 22.5.
            if (info.iVal[6] == 200 || info.iVal[6] == 280)
            {
                float range = 45;
                int wayCount = 4;
                float wayLength = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - (range / 2);
                for (int i = 0; i < wayCount; i++)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(wayLength + range / (wayCount - 1) * i, 2, 0, 0), "vb2_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(wayLength + range / (wayCount - 1) * i, 2, 0, 0), "vb2_blue");
                }

                SoundManager.playSE("bullet2", true);
            }

            else if (info.iVal[6] == 240 || info.iVal[6] == 320)
            {
                // At 240 and 320 the fan is shifted by half a step, 7.5 degrees, and only three
                // bullets go out, at -15, 0 and 15, which fall between the bullets of the four-way
                // fans.
                float range = 45;
                int wayCount = 4;
                float wayLength = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - (range / 2) + (range / (wayCount - 1) / 2);
                for (int i = 0; i < wayCount - 1; i++)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(wayLength + range / (wayCount - 1) * i, 2, 0, 0), "mb1_blue");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(wayLength + range / (wayCount - 1) * i, 2, 0, 0), "mb1_blue");
                }

                SoundManager.playSE("bullet2", true);
            }

            // At 450 the whole cycle restarts from frame 0, but only once. With iVal[7] at 1, the
            // second run passes 450 and the counters keep rising with nothing more to fire.
            if (info.iVal[6] == 450 && info.iVal[7] < 1)
            {

                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;

                info.fVal[7] = 0;
                info.fVal[8] = 0;
                info.fVal[9] = 0;
                info.iVal[7]++;
            }

            #endregion




            return false;
        }
        private static bool stage2NwayAndNwayFinal(GameObjectInfo info)
        {
            // The options die with the body whatever the hp; effects, sound, score and kill count
            // follow only when hp is at or below zero.
            foreach (GameObjectInfo tmp in info.children)
            {
                GameObjectManager.death(tmp);
            }


            if (info.hp <= 0)
            {
                OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticleBlood").image, 255, 200, 200, GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 270, 360, 100, 20, 1, 0.1f, 10, 3, 30, 1, 1);
                SoundManager.playSE("zako_death", true);

                deathScore(info);

                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
            }



            return true;
        }

        //ステ`ジ2のLazer&&N-Wayで出てくるお
        private static bool stage2LazerAndNway(GameObjectInfo info)
        {
            // Setup: children[0] and children[1] are the Nway emitters at (-55, -30) and (55,
            // -30), and children[2] and children[3] the laser emitters at (-30, 30) and (30, 30).
            // The lasers added at frame 40 become children[4] and children[5], and
            // stage2LazerAndNwayFinal relies on these indexes. iVal[4] drives the laser timeline,
            // iVal[5] the Nway timeline, and iVal[6] counts Nway replays.
            if (info.danmakuActionFirst)
            {
                info.children.Add(create("option", "pBullet_kaze", info.pos.X, info.pos.Y, -55, -30, 5, info));
                info.children.Add(create("option", "pBullet_kaze", info.pos.X, info.pos.Y, 55, -30, 5, info));

                info.children.Add(create("option", "pBullet_mizu", info.pos.X, info.pos.Y, -30, 30, 5, info));
                info.children.Add(create("option", "pBullet_mizu", info.pos.X, info.pos.Y, 30, 30, 5, info));

                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;

                info.fVal[7] = 0;
                info.fVal[8] = 0;
                info.fVal[9] = 0;
                info.iVal[7] = 0;

                info.danmakuActionFirst = false;
            }

            info.iVal[4]++;
            info.iVal[5]++;

            #region レ`ザ`系L幕
            // Laser timeline: a particle effect on the laser emitters at 10, lasers at 40, a new
            // Rotate3DMover at 210, and the return to OptionMover at 300.
            if (info.iVal[4] >= 10)
            {
                if (info.iVal[4] == 10)
                {
                    OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticle").image, 0, 0, 255, GameManager.x + info.children[2].pos.X, GameManager.y + info.children[2].pos.Y,
                                                            90, 100, -80, 10, 1, 0.1f, 5, 1, 10, 5, 8, (GamePosition)info.children[2]);
                    OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticle").image, 0, 0, 255, GameManager.x + info.children[3].pos.X, GameManager.y + info.children[3].pos.Y,
                                                            90, 100, -80, 10, 1, 0.1f, 5, 1, 10, 5, 8, (GamePosition)info.children[3]);

                    SoundManager.playSE("power_tame", true);

                }
                else if (info.iVal[4] == 40)
                {
                    SoundManager.playSE("bullet1", true);
                    // Each laser starts 15 units below its emitter and is given that emitter as an
                    // argument. Their uid values are stored in iVal[8] and iVal[9] so the Final
                    // routine can check that slots 4 and 5 still hold these lasers before killing
                    // them.
                    info.children.Add(NewLazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[2].pos.X, info.children[2].pos.Y + 15, 90, 10, 1f, 180, info.children[2], 0, 0, 255));
                    info.children.Add(NewLazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[3].pos.X, info.children[3].pos.Y + 15, 90, 10, 1f, 180, info.children[3], 0, 0, 255));


                    info.iVal[8] = info.children[4].uid;
                    info.iVal[9] = info.children[5].uid;


                    // Each old mover is disposed before the replacement is attached. The two
                    // Rotate3DMover calls differ only in the tenth argument, 180 versus 0.
                    foreach (int i in new int[] { 2, 3 })
                    {
                            MoverInfo.dispose(info.children[i].moverInfo);
                    }
                    info.children[2].moverInfo = MoverInfo.setMoverInfo(Rotate3DMover.create(info.pos.X, info.pos.Y + 30, 1, 60, 0, 1.3f, true, true, false, 180, 0.1f, 0.5f, 20, 0, 0, info), info.children[2]);
                    info.children[3].moverInfo = MoverInfo.setMoverInfo(Rotate3DMover.create(info.pos.X, info.pos.Y + 30, 1, 60, 0, 1.3f, true, true, false, 0, 0.1f, 0.5f, 20, 0, 0, info), info.children[3]);

                    foreach (int i in new int[] { 2, 3 })
                    {
                        info.children[i].movingFlag = true;
                    }
                }
                else if (info.iVal[4] == 210)
                {
                    foreach (int i in new int[] { 2, 3 })
                    {
                        MoverInfo.dispose(info.children[i].moverInfo);
                    }



                    // The fVal[7] of each emitter's current mover goes into the same argument slot
                    // that held 180 and 0 at frame 40. _dCount uses only the left emitter's value:
                    // 1080 - d1 when d1 is below 180, otherwise 720 - d1. So d1 = 90 gives 990 and
                    // d1 = 270 gives 450.
                    float d1 = info.children[2].moverInfo.fVal[7];
                    float d2 = info.children[3].moverInfo.fVal[7];

                    float _dCount = 540 + ((180 > d1) ? 360 - d1 + 180 : 180 - d1);

                    info.children[2].moverInfo = MoverInfo.setMoverInfo(Rotate3DMover.create(info.pos.X, info.pos.Y + 30, 1, 60, 0, 1.3f, true, true, false, d1, 20, -0.213f, 1, 2, _dCount, info), info.children[2]);
                    info.children[3].moverInfo = MoverInfo.setMoverInfo(Rotate3DMover.create(info.pos.X, info.pos.Y + 30, 1, 60, 0, 1.3f, true, true, false, d2, 20, -0.213f, 1, 2, _dCount, info), info.children[3]);

                    foreach (int i in new int[] { 2, 3 })
                    {
                        info.children[i].movingFlag = true;
                    }
                }
                else if (info.iVal[4] == 300)
                {
                    foreach (int i in new int[] { 2, 3 })
                    {
                        MoverInfo.dispose(info.children[i].moverInfo);
                    }



                    // At 300 the laser emitters go back to OptionMover with the same offsets they
                    // were created with.
                    info.children[2].moverInfo = MoverInfo.setMoverInfo(OptionMover.create(info, -30, 30, 5), info.children[2]);
                    info.children[3].moverInfo = MoverInfo.setMoverInfo(OptionMover.create(info, 30, 30, 5), info.children[3]);

                    foreach (int i in new int[] { 2, 3 })
                    {
                        info.children[i].movingFlag = true;
                    }
                }
            }
            #endregion
            #region Nway2
            // Nway: at 230, children[0] and children[1] each take the player's angle, stored in
            // fVal[0] and fVal[1]. On even frames from 232 to 242 (six volleys), each fires three
            // bullets: one at its angle and one 20 degrees to either side, at speed 7, with
            // addMode set on the image.
            if (info.iVal[5] >= 230)
            {
                if (info.iVal[5] == 230)
                {
                    SoundManager.playSE("bullet1", true);
                    info.fVal[0] = Util.toDegrees(info.children[0].pos.X, info.children[0].pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                    info.fVal[1] = Util.toDegrees(info.children[1].pos.X, info.children[1].pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);

                }
                else if (info.iVal[5] < 244 && info.iVal[5] % 2 == 0)
                {
                    for (int n = 0; n < 2; n++)
                    {
                        int wayCount = 3;
                        float wayLength = 20;
                        float nowWay = info.fVal[n];
                        {
                            nowWay -= wayLength;

                            for (int i = 0; i < wayCount; i++)
                            {
                                GameObjectInfo bb = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[n].pos.X, info.children[n].pos.Y,
                                                     BasicMover.create(nowWay + wayLength * i, 7, 0, 0), "vb1_blue", 255, 255, 255);
                                bb.image.addMode = true;
                            }
                        }
                    }


                }
                else if (info.iVal[5] == 244 && info.iVal[6] == 0)
                {
                    // The first time frame 244 is reached, iVal[5] is moved back to 160, so 70
                    // frames later the aim is retaken at 230 and the burst repeats once. iVal[6]
                    // then holds 1, which stops further replays. The laser timeline in iVal[4] is
                    // not reset, so it runs only once.
                    info.iVal[5] = 160;
                    info.iVal[6]++;
                }

            }
            #endregion

            return false;
        }
        private static bool stage2LazerAndNwayFinal(GameObjectInfo info)
        {
            // More than four children means the lasers were added at frame 40. Each laser is
            // killed only if its slot still holds the uid recorded then and it is still alive.
            if (info.children.Count > 4)
            {
                if (info.children[4].uid == info.iVal[8] && info.children[4].liveFlag)
                {
                    GameObjectManager.death(info.children[4]);
                }
                if (info.children[5].uid == info.iVal[9] && info.children[5].liveFlag)
                {
                    GameObjectManager.death(info.children[5]);
                }
            }
            // The four emitters are always killed; indexes 0 to 3 exist once setup has run.
            for (int i = 0; i < 4; i++)
            {
                GameObjectManager.death(info.children[i]);
            }

            if (info.hp <= 0)
            {
                OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticleBlood").image, 255, 200, 200, GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 270, 360, 100, 20, 1, 0.1f, 10, 3, 30, 1, 1);
                SoundManager.playSE("zako_death", true);
                deathScore(info);

                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
            }

            return true;
        }


        //ステ`ジ2の分身ら
        private static bool stage2Phantom(GameObjectInfo info)
        {
            // Spawn: two MikadoZanzoEffect copies of the enemy's image are made at 0 and 180, and
            // the body itself is hidden with bounding.div 0 and alpha 0.
            if (info.danmakuActionFirst)
            {
                MikadoZanzoEffect.create(info.pos.X, info.pos.Y, 0, false, info.imageId);
                MikadoZanzoEffect.create(info.pos.X, info.pos.Y, 180, false, info.imageId);

                info.bounding.div = 0;
                info.image.alpha(0);

                info.iVal[4] = 0;

                info.danmakuActionFirst = false;

                SoundManager.playSE("mikado_out", true);

            }

            info.iVal[4]++;


            // At frame 35 the body becomes visible again, with bounding.div set to 2.
            if (info.iVal[4] == 35)
            {
                info.bounding.div = 2;
                info.image.alpha(255);

               
            }

            // At 45 firing is handed to a DanmakuPlayerTarget pattern and danmakuFlag is set; from
            // then on this routine only counts frames.
            if (info.iVal[4] == 45)
            {
                info.danmakuInfo = DanmakuPlayerTarget.create(info, 60, 10, 2, 0, 0, "vb1_blue", 255, 255, 255);
                info.danmakuFlag = true;
            }
           
           
           
           
            return false;
        }
        private static bool stage2PhantomFinal(GameObjectInfo info)
        {

            // There are no children to clear. The death effects, score and kill count apply only
            // when hp is at or below zero, and the routine returns true either way.
            if (info.hp <= 0)
            {
                OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticleBlood").image, 255, 200, 200, GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 270, 360, 100, 20, 1, 0.1f, 10, 3, 30, 1, 1);
                SoundManager.playSE("zako_death", true);
                deathScore(info);

                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
            }


            return true;
        }
	}
}
