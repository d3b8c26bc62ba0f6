/*
 * Per-frame enemy routines for two patterns, each paired with a Final routine that handles the end
 * of the enemy; every routine keeps its state in the info.iVal, info.fVal and info.oVal slots and
 * sets that state up once, while info.danmakuActionFirst is set. stage2Train fires alternating
 * bullet rings and, in three waves, spawns a train car into the low effect list plus four riders
 * into the enemy list, all sharing the id "straight_train_<train>_<wave>". stage2TrainFinal uses
 * that id prefix to set the riders and cars moving when the emitter dies. After the third wave,
 * once no rider is left, it blows up the three cars one by one, ten calls apart.
 * stage1ZurasiAndWay steps through phases that swap N-way danmaku and fire two sweeping fans, and
 * its Final routine removes the effect stored in oVal[0].
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using drarira.game_object;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.game_object.danmaku;
using drarira.image;
using drarira.script;
using drarira.manager;
using drarira.shooting_info;
using drarira.effect;
using drarira.sound;
using drarira.util;

namespace drarira.game_object
{
    public partial class EnemyGameObject : GameObject
    {

        //----------------------------------------------------------------
		//STAGE２
		//----------------------------------------------------------------



        private static bool stage2Train(GameObjectInfo info)
        {
            //登場フェーズ.
            if (info.danmakuActionFirst)
            {
                info.image.scale(3.0f);
                info.bounding.w = 120;
                info.bounding.h = 120;
                // iVal[4] times the spawn waves and is never reset, while iVal[5] times the bullet
                // cycle and gets wound back. iVal[6] comes from fVal[0] and picks the side: 1
                // spawns at x 500–550, and any other value spawns at x -70 to -20.
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = (int)info.fVal[0];
                // iVal[7] counts the waves spawned so far (1 to 3) and is the last part of each
                // spawned id. iVal[8] numbers this train within those ids, and iVal[9] is the
                // state that stage2TrainFinal reads.
                info.iVal[7] = 0;
                info.iVal[8] = (int)info.fVal[1];
                info.iVal[9] = 0;

                info.fVal[7] = 0.0f;
                info.fVal[8] = 0.0f;
                info.fVal[9] = 0.0f;
                info.iVal[7] = 0;

                info.danmakuActionFirst = false;
            }

            // Both counters are raised before the tests, so the first frame sees 1.
            info.iVal[4]++;
            info.iVal[5]++;

            const int PHASE1_3SPAN = 100;
            const int PHASE1_1SPAN = 50;

            //弾道.
            if (info.iVal[5] == PHASE1_3SPAN || info.iVal[5] == PHASE1_3SPAN + PHASE1_1SPAN * 2)
            {
                //3.
                float bDeg = 360.0f;
                // 32 bullets stepped 360/31 ≈ 11.61°, starting 180° before fVal[7].
                int num = 32;
                float deg = info.fVal[7] - bDeg / 2.0f;

                for (int i = 0; i < num; i++)
                {
                    BasicBullet.create(
                        GameObjectManager.createEnemyBInfo(),
                        info.pos.X,
                        info.pos.Y,
                        BasicMover.create(deg + (bDeg / (num - 1)) * i, 2.0f, 0, 0.0f),
                        "mb1_blue"
                        );

                }
                SoundManager.playSE("bullet2");

            }
            else if (info.iVal[5] == PHASE1_3SPAN + PHASE1_1SPAN || info.iVal[5] == PHASE1_3SPAN + PHASE1_1SPAN * 3)
            {
                //1.
                float bDeg = 360.0f;
                int num = 32;
                // This ring has 31 bullets offset by half a step (≈ 5.81°), so the pink bullets
                // fall between the directions of the blue ring.
                float deg = info.fVal[7] - bDeg / 2.0f + bDeg / (num - 1) / 2.0f;

                for (int i = 0; i < num - 1; i++)
                {
                    BasicBullet.create(
                        GameObjectManager.createEnemyBInfo(),
                        info.pos.X,
                        info.pos.Y,
                        BasicMover.create(deg + (bDeg / (num - 1)) * i, 2.0f, 0, 0.0f),
                        "pinkBullet"
                        );

                }
                SoundManager.playSE("bullet2");
                // Turning the base 4.2° after each pink ring shifts every later ring, so the
                // pattern rotates over time.
                info.fVal[7] += 4.2f;

            }
			else if(info.iVal[5] == PHASE1_3SPAN + PHASE1_1SPAN * 5)
			{
				// Setting 99 lets the next frame's increment hit 100 again. Rings then repeat at
				// 100, 150, 200 and 250, on a 251-frame cycle, and nothing fires from 251 to 350.
				info.iVal[5] = (PHASE1_3SPAN - 1);
			}

            //zako出現
            if (info.iVal[4] == 100 || info.iVal[4] == 270 || info.iVal[4] == 440)
            {
                // Waves come at frames 100, 270 and 440. Because iVal[4] never resets, there are
                // exactly three, and iVal[7] ends at 3, which stage2TrainFinal checks.
                info.iVal[7]++;

                string kind1 = info.iVal[6] == 1 ? "train_daisya1" : "train_daisya2";
                float kind1X = info.iVal[6] == 1 ? 520 : -40;

                // The car goes into the low effect list, not the enemy list, yet it shares its
                // riders' id, for example "straight_train_2_3" for train 2, wave 3. That shared id
                // lets stage2TrainFinal find both.
                create(
                    "straight_train_" + info.iVal[8] + "_" + info.iVal[7],
                    kind1,
                    kind1X, 30, info.iVal[6] == 1 ? 160 : 20,
                    0,
                    0.0f, 0.0f, 0.0f,
                    0.8f,
                    -1, 0, 0.0f, 0.0f, 0.0f,
                    100, "playerTarget", "vb1_blue", 255, 255, 255, 0, 0, 1.0f, 0.0f, 0.0f, 1, "", 0, 0, null, true, null, false,
                    GameObjectManager.createEffectLowInfo());

                string kind2 = info.iVal[6] == 1 ? "zakoSoldier" : "zakoSoldier";
                float kind2X = info.iVal[6] == 1 ? 500 : -20;

                create(
                    "straight_train_" + info.iVal[8] + "_" + info.iVal[7],
                    kind2,
                    kind2X, 50, info.iVal[6] == 1 ? 160 : 20,
                    0,
                    0.0f, 0.0f, 0.0f,
                    0.8f,
                    -1, 0, 0.0f, 0.0f, 0.0f,
                    100, "playerTarget", "vb1_blue", 255, 255, 255, 100, 10, 1.5f, 0.0f, 0.0f, 10, "", 100, 1);

                 kind2X = info.iVal[6] == 1 ? 550 : -70;

                create(
                    "straight_train_" + info.iVal[8] + "_" + info.iVal[7],
                    kind2,
                    kind2X, 30, info.iVal[6] == 1 ? 160 : 20,
                    0,
                    0.0f, 0.0f, 0.0f,
                    0.8f,
                    -1, 0, 0.0f, 0.0f, 0.0f,
                    120, "playerTarget", "vb1_blue", 255, 255, 255, 100, 10, 1.5f, 0.0f, 0.0f, 10, "", 100, 1);

                string kind3 = info.iVal[6] == 1 ? "zakoGolem" : "zakoGolem";
                float kind3X = info.iVal[6] == 1 ? 500 : -20;

                create(
                    "straight_train_" + info.iVal[8] + "_" + info.iVal[7],
                    kind3,
                    kind3X, 10, info.iVal[6] == 1 ? 160 : 20,
                    0,
                    0.0f, 0.0f, 0.0f,
                    0.8f,
                    -1, 0, 0.0f, 0.0f, 0.0f,
                    100, "randomBaramaki", "pinkBullet", 255, 255, 255, 1, 10, 1, 0.01f, 7.0f, 30, "",
                    100, 1.0f,
                    new float[]{0.05f, 90, 20, 2, 0, 5, 200 });


                kind3X = info.iVal[6] == 1 ? 550 : -70;

                create(
                    "straight_train_" + info.iVal[8] + "_" + info.iVal[7],
                    kind3,
                    kind3X, -10, info.iVal[6] == 1 ? 160 : 20,
                    0,
                    0.0f, 0.0f, 0.0f,
                    0.8f,
                    -1, 0, 0.0f, 0.0f, 0.0f,
                    150, "randomBaramaki", "pinkBullet", 255, 255, 255, 1, 10, 1, 0.01f, 7.0f, 30, "",
                    100, 1.0f,
                    new float[] { 0.05f, 90, 20, 2, 0, 5, 200 });

            }


            // This routine returns false on every frame.
            return false;
        }


        private static bool stage2TrainFinal(GameObjectInfo info)
        {
            // iVal[9] is 0 in the normal state, counts down from 30 during the final blasts, and
            // is -1 once they are done.
            if (info.iVal[9] == 0)
            {
                //通常 ///////////////////

                //死んだら.
                if (info.hp <= 0)
                {
                    OldParticleEffect.setParticle(
                            GameImageSourceMap.master.get("masterParticleBlood").image,
                            255, 200, 200,
                            GameManager.x + info.pos.X,
                            GameManager.y + info.pos.Y,
                            270, 360,
                            200.0f,
                            30.0f,
                            1.0f,
                            0.1f,
                            10.0f,
                            3.0f,
                            120,
                            1, 1
                        );
                    SoundManager.playSE("zako_death");
                    deathScore(info);

                    if (info.scriptEnemyFlag)
                    {
                        ShootingInfo.enemyBusterCount++;
                    }

                    //後方車両発見
                    bool exist = false;
                    // The prefix leaves out the wave number, so every remaining rider of every
                    // wave of this train gets a new mover at 90° and speed 1.
                    foreach (GameObjectInfo i in GameObjectManager.enemyList)
                    {
                        if (i.id.StartsWith("straight_train_" + info.iVal[8]))
                        {
                        	MoverInfo.dispose(i.moverInfo);
                            i.moverInfo = MoverInfo.setMoverInfo(
                                BasicMover.create(90, 1.0f), i
                                );
                            i.movingFlag = true;
                            exist = true;
                        }
                    }

                    //最終フェーズに続く.
                    if (info.iVal[7] == 3 && !exist)
                    {
                        // This branch runs only when all three waves have spawned and no rider is
                        // left. The emitter hides itself and starts a 30-call countdown, and the
                        // cars are not set moving, so they stay in place for the blasts.
                        info.image.alpha(0);
                        info.bounding.div = 0;
                        info.iVal[9] = 30;
                        return false;
                    }

                    //エフェクトも動き出す.
                    foreach (GameObjectInfo i in GameObjectManager.effectLowList)
                    {
                        // In any other case the cars in the low effect list move off together with
                        // their riders.
                        if (i.id.StartsWith("straight_train_" + info.iVal[8]))
                        {
                            MoverInfo.dispose(i.moverInfo);
                            i.moverInfo = MoverInfo.setMoverInfo(
                                BasicMover.create(90, 1.0f), i
                                );
                            i.movingFlag = true;
                        }
                    }

                }
            }
            //ラスト爆破.
            else if (info.iVal[9] > 0)
            {
                info.iVal[9]--;

                // The count is decremented first, so blasts happen when it reads 21, 11 and 1, ten
                // calls apart.
                if (info.iVal[9] % 10 == 1)
                {
                    foreach (GameObjectInfo i in GameObjectManager.effectLowList)
                    {
                        // 3 - iVal[9]/10 picks the wave: 21 gives car 1, 11 gives car 2 and 1
                        // gives car 3, so the cars blow up in the order they spawned.
                        if (i.id == "straight_train_" + info.iVal[8] + "_" + (3 - info.iVal[9] / 10))
                        {

                            OldParticleEffect.setParticle(
                                GameImageSourceMap.master.get("masterParticleBlood").image,
                                255, 200, 200,
                                GameManager.x + i.pos.X,
                                GameManager.y + i.pos.Y,
                                270, 360,
                                300.0f,
                                30.0f,
                                1.0f,
                                0.1f,
                                10.0f,
                                3.0f,
                                30,
                                1, 1
                            );
                            SoundManager.playSE("zako_death");

                            i.score = 1000;
                            i.elementPow = 20;
                            // Ten bullets start within ±20 px of the car, at 60 plus
                            // Util.randFloat(60) degrees and 1.5 plus Util.randFloat(3.0) speed.
                            for (int j = 0; j < 10; j++)
                            BasicBullet.create(
                                GameObjectManager.createEnemyBInfo(),
                                i.pos.X - 20 + Util.randFloat(40),
                                i.pos.Y - 20 + Util.randFloat(40),
                                BasicMover.create(60 + Util.randFloat(60), 1.5f + Util.randFloat(3.0f), 0, 0.0f),
                                "mb1_blue"
                                );

                            deathScore(i);
                            GameObjectManager.death(i);
                            // The break leaves the foreach right after the car is passed to death,
                            // so at most one car goes per blast.
                            break;
                        }
                    }

                }

                if (info.iVal[9] == 0)
                {
                    // Setting -1 makes the next call skip both branches and return true. That call
                    // comes after 30 calls that returned false, counted from the transition.
                    info.iVal[9] = -1;
                }
                return false;

            }

            // True comes back in the normal state, whether the emitter is alive or dead, unless it
            // moved into the blast countdown, and after the countdown ends.
            return true;
        }
        

        //ズラシと大きさの違う数WAY同時.
        private static bool stage1ZurasiAndWay(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
			  	// iVal[4] is the phase, 0 to 5. fVal[7] and fVal[8] are the centre angles of the
			  	// two fans fired in phase 2.
			  	info.iVal[4] = 0;//段階.
			   	info.iVal[5] = 0;//カウント.
			   	info.iVal[6] = 0;//円テストカウント.
			  	info.fVal[7] = 230.0f;
			    info.fVal[8] = 310.0f;

                int startDeg = 0;
                // Each later N-way uses the same settings but with a start angle of 5, 10 and then
                // 15. From the second one on, the sign of the 4.0 value is reversed.
                info.danmakuInfo =
                    DanmakuNWay.create(info, 8, startDeg, 360.0f, 4.0f, false, 3, 6, 3.0f, 0, 0, "mb1_blue", 255, 255, 255);
                info.danmakuActionFirst = false;

                // oVal[0] keeps what EffectManager.effect returns, and stage1ZurasiAndWayFinal
                // casts it to GameEffect[] to delete it.
                info.oVal[0] = 
                    EffectManager.effect(
                        "zako_osa_effect_big",
                        GameManager.x + info.pos.X,
                        GameManager.y + info.pos.Y,
                        0, new Vector3(0, 0, 0), new Vector3(0, 0, 0),
                        info);


            }

            // Phase 0 waits until danmakuFlag reads false, then counts 20 more frames.
            if (info.iVal[4] == 0 && !info.danmakuFlag)
            {
                info.iVal[5]++;
                if (info.iVal[5] >= 20)
                {
                    info.iVal[4] = 1;
                    info.iVal[5] = 0;
                }
            }



            ////段階1.
		    if(info.iVal[4] == 1)
		    {
		      // Phase 2 runs in this same frame with iVal[5] at 0, so its first pair of fans fires
		      // at once.
		      DanmakuInfo.dispose(info.danmakuInfo);

                int startDeg = 5;
                info.danmakuInfo =
                    DanmakuNWay.create(info, 8, startDeg, 360.0f, -4.0f, false, 3, 6, 3.0f, 0, 0, "mb1_blue", 255, 255, 255);
                info.danmakuFlag = true;

		      info.iVal[4] = 2;
		    }

		
		    //段階2.
		    if(info.iVal[4] == 2)
		    {
                if (info.iVal[5] % 15 == 0)
                {
                    //1.円1
                    float baseDeg = 45.0f;
                    int num = 6;
                    // Five bullets 9° apart, centred on fVal[7]: with 230 they go at 212, 221,
                    // 230, 239 and 248.
                    float deg = info.fVal[7] - baseDeg / 2.0f + baseDeg / (num - 1) / 2.0f;

                    for (int i = 0; i < num - 1; i++)
                    {
                        BasicBullet.create(
                            GameObjectManager.createEnemyBInfo(),
                            info.pos.X,
                            info.pos.Y,
                            BasicMover.create(deg + (baseDeg / (num - 1)) * i, 2.0f, 0, 0.0f),
                            "vb1_orange"
                            );

                    }

                    //2.円2
                    baseDeg = 45.0f;
                    num = 6;
                    deg = info.fVal[8] - baseDeg / 2.0f + baseDeg / (num - 1) / 2.0f;

                    for (int i = 0; i < num - 1; i++)
                    {
                        BasicBullet.create(
                            GameObjectManager.createEnemyBInfo(),
                            info.pos.X,
                            info.pos.Y,
                            BasicMover.create(deg + (baseDeg / (num - 1)) * i, 2.0f, 0, 0.0f),
                            "vb1_orange"
                            );

                    }

                    // The two fans sweep 15° per volley in opposite directions, starting from 230
                    // and 310.
                    info.fVal[7] += 15;
                    info.fVal[8] -= 15;
                    info.iVal[6]++;
                    SoundManager.playSE("bullet2");
                }

                // After 14 volleys (frame 195 of the phase), the reset followed by the increment
                // below leaves 1. Phase 3 then adds one more in the same frame, so it waits 8
                // further frames.
                if (info.iVal[6] >= 14)
                {
                    info.iVal[4] = 3;
                    info.iVal[5] = 0;
                }
                info.iVal[5]++;
		    }

		    //段階3.
		    if(info.iVal[4] == 3)
		    {
                info.iVal[5]++;
			   if(info.iVal[5] >= 10)
			   {
                    info.iVal[4] = 4;
                    info.iVal[5] = 0;

                    DanmakuInfo.dispose(info.danmakuInfo);
                    int startDeg = 10;
                    info.danmakuInfo =
                        DanmakuNWay.create(info, 8, startDeg, 360.0f, -4.0f, false, 3, 6, 3.0f, 0, 0, "mb1_blue", 255, 255, 255);
                    // iVal[4] is already 4 and danmakuFlag is now true, so the phase 4 check below
                    // does nothing this frame.
                    info.danmakuFlag = true;
			       info.iVal[4] = 4;
			    }
		   }
		
		   //段階4.
		   if(info.iVal[4] == 4 && !info.danmakuFlag)
		   {
                // Phase 4 waits for danmakuFlag to read false, then 20 frames. Phase 5 has no
                // block, so the last N-way is left running.
                info.iVal[5]++;
			    if(info.iVal[5] >= 20)
			    {
                    DanmakuInfo.dispose(info.danmakuInfo);
                    int startDeg = 15;
                    info.danmakuInfo =
                        DanmakuNWay.create(info, 8, startDeg, 360.0f, -4.0f, false, 3, 6, 3.0f, 0, 0, "mb1_blue", 255, 255, 255);
                    info.danmakuFlag = true;
			       info.iVal[4] = 5;
			       info.iVal[5] = 0;
			    }
		    }


            // This routine returns false on every frame.
            return false;
        }

        private static bool stage1ZurasiAndWayFinal(GameObjectInfo info)
        {
            //エフェクト削除.
            GameEffect[] gameEffects = (GameEffect[])info.oVal[0];
            // The stored effects are deleted on every call, whether or not the enemy was
            // destroyed.
            foreach (GameEffect i in gameEffects)
            {
                EffectManager.deleteEffect(i);
            }

            //爆発.
            if (info.hp <= 0)
            {

                // The death effect, sound, counter and score apply only when hp has reached 0.
                EffectManager.effect("middle_zako_death",
                        GameManager.x + info.pos.X, GameManager.y + info.pos.Y,
                        0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                SoundManager.playSE("middle_zako_death");
                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }

                //得点情報.
                deathScore(info);
            }

            // This routine always returns true.
            return true;
        }


    }
}
