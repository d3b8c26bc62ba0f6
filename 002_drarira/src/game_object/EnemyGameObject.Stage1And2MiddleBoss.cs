/*
 * Runs the frame-by-frame attack scripts of two mid-bosses and their defeat sequences. On its
 * first call each script registers the boss in ShootingInfo, spawns two option objects as children
 * 0 and 1, and seeds slots in iVal, dVal and oVal; after that the timer in iVal[4] advances once
 * per call, and fixed frame windows on it decide which bullet patterns fire. Each script shares
 * iVal[10] with its Final method: once Final has run, the script returns at once. Final hides the
 * boss and deletes its effects, and on a kill it also turns flagged enemy bullets into score
 * stones. Final returns true only after counting past 60 further calls; every other path of all
 * four methods returns false.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using drarira.util;
using drarira.effect;
using drarira.manager;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.shooting_info;
using drarira.sound;

namespace drarira.game_object
{
    public partial class EnemyGameObject : GameObject
    {
        /// <summary>
        /// Drives the stage 1 mid-boss one frame per call: the two side options fire spinning
        /// pairs, the body fires volleys and aimed fans, and twin laser effects are kept from frame
        /// 440 until frame 940 of the timer in iVal[4].
        /// </summary>
        private static bool stage1MiddleBoss(GameObjectInfo info) {
            // Runs on the first call only. Slot roles: oVal[0..1] hold laser effects, oVal[2..3]
            // charge effects, iVal[4] is the frame timer, iVal[5] marks that the roaming mover has
            // started, iVal[6] and iVal[7] are the left and right option firing angles, and
            // iVal[10] is the defeat counter that Final advances.
            if (info.danmakuActionFirst) {
                ShootingInfo.middleBossFlag = true;
                ShootingInfo.bossGageIn = 0;
                ShootingInfo.middleBoss = info;
                ShootingInfo.middleBossMaxHp = info.hp;
                // The options become children 0 and 1, and later code reaches them by these
                // indices; the two lasers added at frame 440 follow them at indices 2 and 3.
                info.children.Add(create2("option", "golem_robo_l", info.pos.X, info.pos.Y, -140, 50, 5, info));
                info.children.Add(create2("option", "golem_robo_r", info.pos.X, info.pos.Y, 140, 50, 5, info));
                info.oVal[0] = null;
                info.oVal[1] = null;
                info.oVal[2] = null;
                info.oVal[3] = null;
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 125;
                info.iVal[7] = 35;
                info.iVal[10] = 0;
                info.danmakuActionFirst = false;

            }
            // This is set again on every call, including calls after defeat, so both options keep
            // the value 120 for as long as the boss is updated.
            info.children[0].outCount = 120;
            info.children[1].outCount = 120;

            //爆発中は消える
            if (info.iVal[10] != 0) {
                return false;
            }

            // The timer reads 1 on the first active frame, and every window below is measured on
            // it.
            info.iVal[4]++;

            // iVal[5] makes this a one-shot switch: at frame 40 the entry mover is disposed and
            // replaced by a MugenMover built from the boss's current position.
            if (info.iVal[4] == 40 && info.iVal[5] == 0) {
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(MugenMover.create(info.pos.X, info.pos.Y, 350, 100, 450), info);
                info.movingFlag = true;
                info.iVal[5] = 1;
            }

            //遠隔射撃
            if (((info.iVal[4] >= 50 && info.iVal[4] <= 450) || (info.iVal[4] >= 1000 && info.iVal[4] <= 1330))) {
                // Every 10th frame, each option fires a pair of bullets 180 degrees apart, so each
                // option traces a line that spins as its angle changes.
                if (info.iVal[4] % 10 == 0) {
                    SoundManager.playSE("bullet2");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.iVal[6], 4, 0, 0), "mb1_blue", 255, 255, 255);
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.iVal[6] + 180, 4, 0, 0), "mb1_blue", 255, 255, 255);
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.iVal[7], 4, 0, 0), "mb1_blue", 255, 255, 255);
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.iVal[7] + 180, 4, 0, 0), "mb1_blue", 255, 255, 255);
                }
                // The angles change on every frame inside the window, not only on shooting frames,
                // so between shots the left angle moves by −30 degrees and the right by +30. For
                // example, at frame 50 the left option fires at 125 and 305 degrees, and at frame
                // 60 at 95 and 275.
                info.iVal[6] -= 3;
                info.iVal[7] += 3;

                // Frames 120, 240, 360, 1080, 1200 and 1320 fire eight red bullets from the body.
                // Their angles, 220 + 14.285714·i, cover 220 to 320 degrees in seven steps of
                // 100/7. Each bullet runs three mover stages: an opening move, a 10-frame stop,
                // and then a speed-7 move created from the player object.
                if (info.iVal[4] % 120 == 0) {
                    for (int i = 0; i < 8; i++) {
                        SoundManager.playSE("bullet1");
                        MoverInfo m = Mover.create();
                        m.handler.add(m, BasicMover.create(220 + 14.285714f * i, 1, 0.2f, 5, 2, 80));
                        m.handler.add(m, StopMover.create(10));
                        m.handler.add(m, BasicMover.create(GameObjectManager.player, 7, 0, 0));
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, m, "vb1_red", 255, 255, 255);
                    }
                }
            }

            //レーザーためエフェクト
            if (info.iVal[4] == 340) {
                // The charge effects start 100 frames before the lasers fire and are attached to
                // each option. Their handles are kept in oVal[2] and oVal[3] so that frame 940 or
                // the defeat handler can delete them.
                info.oVal[2] = EffectManager.effect("golem_lazer_tame", GameManager.x + info.children[0].pos.X, GameManager.y + info.children[0].pos.Y, 0, new Vector3(0), new Vector3(0), info.children[0]);
                info.oVal[3] = EffectManager.effect("golem_lazer_tame", GameManager.x + info.children[1].pos.X, GameManager.y + info.children[1].pos.Y, 0, new Vector3(0), new Vector3(0), info.children[1]);
                SoundManager.playSE("power_tame");
            }

            //レーザー発射
            if (info.iVal[4] == 440) {
                SoundManager.playSE("bullet1");
                // Each laser starts 15 units below its option and is added as a child. Their uids
                // are saved in iVal[8] and iVal[9], and the defeat handler kills children 2 and 3
                // only when those uids still match and the lasers are alive.
                info.children.Add(NewLazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y + 15, 90, 10, 1, 500, info.children[0]));
                info.children.Add(NewLazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y + 15, 90, 10, 1, 500, info.children[1]));

                info.oVal[0] = EffectManager.effect("golem_lazer2", GameManager.x + info.children[0].pos.X, GameManager.y + info.children[0].pos.Y, 0, new Vector3(0), new Vector3(0), info.children[0]);
                info.oVal[1] = EffectManager.effect("golem_lazer2", GameManager.x + info.children[1].pos.X, GameManager.y + info.children[1].pos.Y, 0, new Vector3(0), new Vector3(0), info.children[1]);

                info.iVal[8] = info.children[2].uid;
                info.iVal[9] = info.children[3].uid;
            }

            //レーザー終了時の処理
            if (info.iVal[4] == 940) {
                // Frame 940 clears all four effect slots. By then frames 340 and 440 have filled
                // every slot, and each slot is set back to null so the null check in the defeat
                // handler skips it.
                for (int i = 0; i < 4; i++) {
                    foreach (GameEffect e in (GameEffect[])info.oVal[i])
                        EffectManager.deleteEffect(e);
                    info.oVal[i] = null;
                }
            }

            //周囲弾
            if (info.iVal[4] >= 500 && info.iVal[4] <= 950) {
                // Frames 500–950 alternate two fans aimed at the player. Frames divisible by 60
                // fire 6 bullets over 80 degrees with a step of 80/5 = 16, at offsets −40, −24,
                // −8, 8, 24 and 40.
                float degrees = 80.0f;
                int num = 6;

                if (info.iVal[4] % 60 == 0) {
                    float startDegrees = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - degrees / 2;
                    for (int i = 0; i < num; i++) {
                        BasicBullet.create(
                            GameObjectManager.createEnemyBInfo(),
                            info.pos.X, info.pos.Y,
                            BasicMover.create(startDegrees + degrees / (num - 1) * i, 5, 0, 0),
                            "mb2_purple");
                    }
                    SoundManager.playSE("bullet2");
                }
                else if (info.iVal[4] % 30 == 0) {
                    // The other multiples of 30 fire 5 bullets shifted by half a step (+8), at
                    // offsets −32, −16, 0, 16 and 32, which fills the gaps left by the 6-bullet
                    // fan.
                    float startDegrees = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - degrees / 2 + degrees / (num - 1) / 2;
                    for (int i = 0; i < num - 1; i++) {
                        BasicBullet.create(
                            GameObjectManager.createEnemyBInfo(),
                            info.pos.X, info.pos.Y,
                            BasicMover.create(startDegrees + degrees / (num - 1) * i, 5, 0, 0),
                            "mb2_purple");
                    }
                    SoundManager.playSE("bullet2");
                }
            }


            return false;
        }

        /// <summary>
        /// Defeat handler for the stage 1 mid-boss, linked to stage1MiddleBoss through iVal[10].
        /// The first call does all the teardown and sets the counter to 1; later calls only count.
        /// The call that takes the counter to 61 kills both options and returns true, so true comes
        /// on the 61st call.
        /// </summary>
        private static bool stage1MiddleBossFinal(GameObjectInfo info) {
            if (info.iVal[10] == 0) {
                info.iVal[10]++;
            } else {
                info.iVal[10]++;
                if (info.iVal[10] > 60) {
                    GameObjectManager.death(info.children[0]);
                    GameObjectManager.death(info.children[1]);
                    return true;
                } else {
                    return false;
                }
            }

            // The teardown from here down runs whether or not hp reached 0; only the reward block
            // further down is kept for a kill.
            info.bounding.div = 0;
            info.image.alpha(0);
            ShootingInfo.middleBossFlag = false;

            // Children 2 and 3 exist only after the lasers were added at frame 440. The uid match
            // against iVal[8] and iVal[9] checks that the slots still hold those lasers, and
            // liveFlag skips a laser that has already died.
            if (info.children.Count > 2) {
                if (info.children[2].uid == info.iVal[8] && info.children[2].liveFlag) {
                    GameObjectManager.death(info.children[2]);
                }
                if (info.children[3].uid == info.iVal[9] && info.children[3].liveFlag) {
                    GameObjectManager.death(info.children[3]);
                }
            }
            // Unlike the cleanup at frame 940, this loop checks each slot for null, because defeat
            // may come before frames 340 or 440 filled the slots or after frame 940 cleared them.
            for (int i = 0; i < 4; i++) {
                if (info.oVal[i] != null) {
                    foreach (GameEffect e in (GameEffect[])info.oVal[i])
                        EffectManager.deleteEffect(e);
                    info.oVal[i] = null;
                }
            }

            // The options are only hidden here; they stay alive until the counter passes 60.
            info.children[0].image.alpha(0);
            info.children[1].image.alpha(0);

            // The effects and scoring run only when hp is at or below 0. A call with hp above 0
            // still gets the teardown but no reward, and hp is then forced to 0 below.
            if (info.hp <= 0) {
                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0), new Vector3(0), info);
                SoundManager.playSE("zako_death");
                SoundManager.playSE("element_field_end2");
                ShootingInfo.stoneChangeTime = 800;

                //ボム取るための処理
                BombItemEffect.create(info.pos.X, info.pos.Y);

                //ブロック破壊
                deathScore(info);

                ShootingInfo.middleBossBusterInterval = 120;
                // Every bullet flagged with bombClearFlag becomes an element stone worth half the
                // combined crystal combo, with a minimum of 1. A combo of 7 + 2 gives (int)4.5 =
                // 4, and a combo of 1 gives 0, which is raised to 1. cur advances only past kept
                // bullets while the loop runs the starting count of times, which visits every
                // entry once when death takes a bullet out of enemyBList straight away.
                int total = GameObjectManager.enemyBList.Count, cur = 0;
                for (int i = 0; i < total; i++) {
                    long addScore = Math.Max(1, (int)((ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.5f));
                    if (GameObjectManager.enemyBList[cur].bombClearFlag) {
                        ElementStoneEffect.create(GameObjectManager.enemyBList[cur].pos.X, GameObjectManager.enemyBList[cur].pos.Y, addScore, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyBList[cur].pos.X, GameObjectManager.enemyBList[cur].pos.Y, addScore);
                        GameObjectManager.death(GameObjectManager.enemyBList[cur]);
                    }
                    else {
                        cur++;
                    }
                }

                // The shock blur is centred on the boss in screen coordinates, with the
                // GameManager offset added in the same way as for the effects.
                ShootingInfo.shockBlurPow = 0.1f;
                ShootingInfo.shockBlurCtrl = 1;
                ShootingInfo.shockBlurPosX = GameManager.x + info.pos.X;
                ShootingInfo.shockBlurPosY = GameManager.y + info.pos.Y;
                // Only enemies placed by a script add to enemyBusterCount.
                if (info.scriptEnemyFlag) {
                    ShootingInfo.enemyBusterCount++;
                }

                GameManager.shake(6, 10f, 40);
            }
            
            // hp is forced to 0 on every first call, whether the boss was killed or not.
            info.hp = 0;

            return false;
        }


        /// <summary>
        /// Drives the stage 2 mid-boss: two cannon options turn to track the player, and frame
        /// windows on iVal[4] schedule dashed lasers, a winding spiral, mirrored sweeps, four
        /// cannon bursts and a random spray.
        /// </summary>
        private static bool stage2MiddleBoss(GameObjectInfo info) {
            // Slot roles: dVal[0] and dVal[1] are the cannons' current rotations in degrees,
            // seeded to 110 and 250. iVal[6] counts frames inside the laser windows, and iVal[7]
            // and iVal[8] drive the spiral. fVal[1..6] hold the latched laser angles and muzzles,
            // oVal[4] holds the body effect, and oVal[7] and oVal[8] hold the burst anchor
            // positions.
            if (info.danmakuActionFirst) {
                ShootingInfo.middleBossFlag = true;
                ShootingInfo.bossGageIn = 0;
                ShootingInfo.middleBoss = info;
                ShootingInfo.middleBossMaxHp = info.hp;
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
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                info.iVal[7] = 35;
                info.iVal[10] = 0;
                info.dVal[0] = 110;
                info.dVal[1] = 250;
                // The body effect goes in oVal[4], so stage2MiddleBossFinal, which deletes slots 0
                // to 4, removes it.
                info.oVal[4] = EffectManager.effect("dekamaru_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0), new Vector3(0), info);
                info.danmakuActionFirst = false;
            }
            info.children[0].outCount = 120;
            info.children[1].outCount = 120;

            //爆発中は消える
            if (info.iVal[10] != 0) {
                return false;
            }
            info.iVal[4]++;

            // A one-shot switch at frame 40 to the roaming mover, as in stage 1 but with its own
            // parameters.
            if (info.iVal[4] == 40 && info.iVal[5] == 0) {
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(MugenMover.create(info.pos.X, info.pos.Y, 10, 50, 450), info);
                info.movingFlag = true;
                info.iVal[5] = 1;
            }


            // Each frame, both cannons turn 4% of the remaining angle toward the player, so they
            // lag behind quick movement. The angle to the player minus 90 is the sprite rotation,
            // and the muzzle direction used below adds the 90 back. C#'s % keeps the sign, so the
            // target lies in (−360, 360).
            for (int i = 0; i < 2; i++) {
                float newDegrees = (util.Util.toDegrees(info.children[i].pos.X, info.children[i].pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 90) % 360;
                // A gap of 180 or more is bridged the short way by moving the target 360 degrees.
                // For example, current 350 and target 10 gives a target of 370 and a lerp result
                // of 350.8; current 10 and target 350 gives −10 and a lerp result of 9.2.
                if (Math.Abs(newDegrees - info.dVal[i]) >= 180) {
                    if (newDegrees > info.dVal[i]) {
                        newDegrees = (360.0f - newDegrees) * -1;
                    } else {
                        newDegrees += 360;
                    }
                }
                info.dVal[i] = MathHelper.Lerp((float)info.dVal[i], newDegrees, 0.04f) % 360;
                if (info.children[i].image != null)
                    info.children[i].image.rotate((float)info.dVal[i]);
            }

            //レーザー
            if ((info.iVal[4] >= 80 && info.iVal[4] <= 290) || (info.iVal[4] >= 1060 && info.iVal[4] <= 1270)) {
                // The left cannon starts a dash at iVal[6] = 1, 25, 49 and so on. Its current
                // direction and a muzzle point 70 units out from the cannon centre are latched
                // into fVal[1..3], so all six bullets of a dash share one line even as the cannon
                // keeps turning.
                if ((info.iVal[6] - 1) % 24 == 0) {
                    info.fVal[1] = (float)info.dVal[0] + 90;
                    info.fVal[2] = (float)70 * (float)Math.Cos(MathHelper.ToRadians(info.fVal[1])) + info.children[0].pos.X;
                    info.fVal[3] = (float)70 * (float)Math.Sin(MathHelper.ToRadians(info.fVal[1])) + info.children[0].pos.Y;

                    if (info.iVal[6] < 190) {
                        SoundManager.playSE("dekamaru_laser");
                    }
                }
                if (info.iVal[6] < 190) {
                    // One dash is six bullets 3 frames apart, at offsets 1, 4, 7, 10, 13 and 16 in
                    // each 24-frame cycle; no bullets fire once iVal[6] reaches 190.
                    if ((info.iVal[6] - 1) % 24 == 0 || (info.iVal[6] - 4) % 24 == 0 || (info.iVal[6] - 7) % 24 == 0 ||
                        (info.iVal[6] - 10) % 24 == 0 || (info.iVal[6] - 13) % 24 == 0 || (info.iVal[6] - 16) % 24 == 0) {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.fVal[2], info.fVal[3], BasicMover.create(info.fVal[1], 6, 0, 0), "vb1_red", 255, 255, 255);
                    }
                }

                // The right cannon runs the same cycle 9 frames later, latching at 10, 34, 58 and
                // so on into fVal[4..6].
                if ((info.iVal[6] - 10) % 24 == 0) {
                    info.fVal[4] = (float)info.dVal[1] + 90;
                    info.fVal[5] = (float)70 * (float)Math.Cos(MathHelper.ToRadians(info.fVal[4])) + info.children[1].pos.X;
                    info.fVal[6] = (float)70 * (float)Math.Sin(MathHelper.ToRadians(info.fVal[4])) + info.children[1].pos.Y;

                    if (info.iVal[6] < 200) {
                        SoundManager.playSE("dekamaru_laser");
                    }
                }
                // Its bullets fall at offsets 13 to 28. The guard above 12 is needed because C#
                // gives (1 − 25) % 24 = 0 and (4 − 28) % 24 = 0, so without it the right cannon
                // would fire at iVal[6] = 1 and 4, before its first latch at 10.
                if (info.iVal[6] > 12 && info.iVal[6] < 200) {
                    if ((info.iVal[6] - 13) % 24 == 0 || (info.iVal[6] - 16) % 24 == 0 || (info.iVal[6] - 19) % 24 == 0 ||
                        (info.iVal[6] - 22) % 24 == 0 || (info.iVal[6] - 25) % 24 == 0 || (info.iVal[6] - 28) % 24 == 0) {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.fVal[5], info.fVal[6], BasicMover.create(info.fVal[4], 6, 0, 0), "vb1_red", 255, 255, 255);
                    }
                }

                info.iVal[6]++;
            }

            //撃たせるらーざー
            if (info.iVal[4] >= 230 && info.iVal[4] <= 680) {
                // Spiral, frames 230–680: both counters restart at frame 230. Every 5th frame
                // sends a cluster of six slow bullets 3 degrees apart (15 degrees wide), then the
                // base angle advances 35 degrees, so the clusters wind around the boss.
                if (info.iVal[4] == 230) {
                    info.iVal[7] = 0;
                    info.iVal[8] = 0;
                }
                if (info.iVal[7] % 5 == 0) {
                    SoundManager.playSE("bullet3");
                    for (int i = 0; i < 6; i++) {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.iVal[8] + 3 * i, 2, 0, 0), "mb1_blue");
                    }
                    info.iVal[8] += 35;
                }
                info.iVal[7]++;
            }

            //左右
            if (info.iVal[4] >= 290 && info.iVal[4] <= 700) {
                // Sweeps, frames 290–700: the start values and the shot rate follow info.count,
                // not the iVal[4] timer. The red and purple streams start at 70 and 110 degrees
                // and turn by +12.3 and −12.3 on each shot, so their sum stays 180 and they mirror
                // each other around 90 degrees.
                if (info.count == 290) {
                    info.fVal[7] = 70;
                    info.fVal[8] = 110;
                }

                if (info.count % 3 == 0) {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[7], 2.5f, 0, 0), "vb2_red");
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[8], 2.5f, 0, 0), "vb2_purple");
                    info.fVal[7] += 12.3f;
                    info.fVal[8] -= 12.3f;
                }
            }

            //花火のような
            int fireworkStart = 750;
            int fireworkInterval = 70;
            int fireworkWait = 56;
            // Four bursts start at frames 750, 820, 890 and 960, and each lasts 56 frames. That is
            // less than the 70-frame spacing, so bursts never overlap; i % 2 alternates left,
            // right, left, right cannon.
            for (int i = 0; i < 4; i++) {
                if (info.iVal[4] >= fireworkStart + fireworkInterval * i && info.iVal[4] <= (fireworkStart + fireworkInterval * i) + fireworkWait) {
                    int burstFrame = info.iVal[4] - (fireworkStart + fireworkInterval * i);
                    int cannon = i % 2;

                    // Frame 0 of a burst creates two position holders: oVal[7] for the charge glow
                    // at the muzzle and oVal[8] for the target marker. The effects are given these
                    // holders, and the frames that follow update pos on these same objects.
                    if (burstFrame == 0) {
                        float tmp1 = 70 * (float)Math.Cos(MathHelper.ToRadians((float)info.dVal[cannon] + 90)) + info.children[cannon].pos.X;
                        float tmp2 = 70 * (float)Math.Sin(MathHelper.ToRadians((float)info.dVal[cannon] + 90)) + info.children[cannon].pos.Y;

                        info.oVal[7] = new EasyGamePosition();
                        ((EasyGamePosition)info.oVal[7]).pos = new Vector2(tmp1, tmp2);

                        EffectManager.effect("dekamaru_burst_tame", GameManager.x + tmp1, GameManager.y + tmp2, 0, new Vector3(0), new Vector3(0), (EasyGamePosition)info.oVal[7]);

                        info.oVal[8] = new EasyGamePosition();
                        ((EasyGamePosition)info.oVal[8]).pos = new Vector2(tmp1, tmp2);

                        EffectManager.effect("dekamaru_burst_target", GameManager.x + tmp1, GameManager.y + tmp2, 0, new Vector3(0), new Vector3(0), (EasyGamePosition)info.oVal[8]);


                        SoundManager.playSE("dekamaru_canon_target");
                    }
                    // While charging, the glow holder stays on the turning muzzle, and the marker
                    // moves out 3 units per frame along the cannon's direction: 73 units from the
                    // cannon centre at frame 1, and 238 at frame 56.
                    if (burstFrame >= 1 && burstFrame <= 56) {
                        float tmp1 = 70 * (float)Math.Cos(MathHelper.ToRadians((float)info.dVal[cannon] + 90)) + info.children[cannon].pos.X;
                        float tmp2 = 70 * (float)Math.Sin(MathHelper.ToRadians((float)info.dVal[cannon] + 90)) + info.children[cannon].pos.Y;

                        ((EasyGamePosition)info.oVal[7]).pos = new Vector2(tmp1, tmp2);

                        tmp1 = (70 + burstFrame * 3) * (float)Math.Cos(MathHelper.ToRadians((float)info.dVal[cannon] + 90)) + info.children[cannon].pos.X;
                        tmp2 = (70 + burstFrame * 3) * (float)Math.Sin(MathHelper.ToRadians((float)info.dVal[cannon] + 90)) + info.children[cannon].pos.Y;

                        ((EasyGamePosition)info.oVal[8]).pos = new Vector2(tmp1, tmp2);
                    }
                    // At frame 56 the shot fires where the marker stands: the fire effect is
                    // rotated by the cannon angle plus 360, and the bomb effect and the bullets
                    // spawn at the marker.
                    if (burstFrame == 56) {
                        SoundManager.playSE("dekamaru_canon");

                        float degrees = (float)info.dVal[cannon] + 90 + 270;
                        Vector2 pos = ((EasyGamePosition)info.oVal[8]).pos;

                        EffectManager.effect("dekamaru_burst_fire", GameManager.x + ((EasyGamePosition)info.oVal[7]).pos.X, GameManager.y + ((EasyGamePosition)info.oVal[7]).pos.Y, 0, new Vector3(0), new Vector3(0, degrees, 0), null);
                        EffectManager.effect("dekamaru_burst_bomb", GameManager.x + pos.X, GameManager.y + pos.Y, 0, new Vector3(0), new Vector3(0), null);

                        // Fires 16 pink bullets every 22.5 degrees, whose second mover stage
                        // points the opposite way (degreeNum − 180), plus 16 blue bullets between
                        // them at +11.25 degrees and speed 1.5.
                        for (int j = 0; j < 16; j++) {
                            float degreeNum = 22.5f * j;
                            MoverInfo m = Mover.create();
                            m.handler.add(m, BasicMover.create(degreeNum, 8, -0.3f, 0.5f, 1, 40));
                            m.handler.add(m, BasicMover.create(degreeNum - 180, 0.5f, 0.2f, 4));
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                               pos.X, pos.Y, m, "pinkBullet");

                            BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                               pos.X, pos.Y, BasicMover.create(degreeNum + 11.25f, 1.5f, 0, 0), "mb1_blue");
                        }
                    }
                }
            }

            // Resets the laser sub-counter so the second laser window, from frame 1060, starts its
            // cycles at 0 again.
            if (info.iVal[4] == 1000) {
                info.iVal[6] = 0;
            }

            //ランダム沢山
            if ((info.iVal[4] >= 1200 && info.iVal[4] <= 1300)) {
                // Frames 1200–1300 add one bullet per frame toward the player. Its angle starts 12
                // degrees short of the player and is moved by randFloat(25), with a random extra
                // term in its mover; the sound plays only every third frame.
                float baseDegrees = util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 12;

                if (info.iVal[4] % 3 == 0) {
                    SoundManager.playSE("bullet2");
                }
                    for (int j = 0; j < 1; j++) {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                            info.pos.X, info.pos.Y, 
                            BasicMover.create(baseDegrees + util.Util.randFloat(25), 2, 0.001f + util.Util.randFloat(0.1f), 7), 
                            "mb2_blue");
                    }
            }

            // Like the stage 1 script, this returns false on every path.
            return false;
        }


        /// <summary>
        /// Defeat handler for stage 2, counted in iVal[10] as in stage 1: teardown on the first
        /// call, and true once the counter passes 60. Here the cannons are hidden and killed only
        /// when hp is at or below 0.
        /// </summary>
        private static bool stage2MiddleBossFinal(GameObjectInfo info) {
            if (info.iVal[10] == 0) {
                info.iVal[10]++;
            }else {
                info.iVal[10]++;
                if (info.iVal[10] > 60) {
                    // hp was set to 0 at the end of the first call and neither method here raises
                    // it, so with no other change this test holds and both cannons are killed.
                    if (info.hp <= 0) {
                        GameObjectManager.death(info.children[0]);
                    }
                    if (info.hp <= 0) {
                        GameObjectManager.death(info.children[1]);
                    }
                    return true;
                }else {
                    return false;
                }
            }

            info.bounding.div = 0;
            info.image.alpha(0);
            ShootingInfo.middleBossFlag = false;

            if (info.children.Count > 2) {
                if (info.children[2].uid == info.iVal[8] && info.children[2].liveFlag) {
                    GameObjectManager.death(info.children[2]);
                }
                if (info.children[3].uid == info.iVal[9] && info.children[3].liveFlag) {
                    GameObjectManager.death(info.children[3]);
                }
            }
            // Slots 0 to 4 are cleaned, which covers the body effect in oVal[4]; oVal[7] and
            // oVal[8] hold positions, not effect arrays, and stay out of this loop.
            for (int i = 0; i < 5; i++) {
                if (info.oVal[i] != null) {
                    foreach (GameEffect e in (GameEffect[])info.oVal[i])
                        EffectManager.deleteEffect(e);
                    info.oVal[i] = null;
                }
            }

            if(info.hp <= 0)
                info.children[0].image.alpha(0);
            if (info.hp <= 0)
                info.children[1].image.alpha(0);

            if (info.hp <= 0) {
                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0), new Vector3(0), info);
                SoundManager.playSE("zako_death");
                SoundManager.playSE("element_field_end2");
                ShootingInfo.stoneChangeTime = 800;

                //ブロック破壊
                deathScore(info);

                //ボム取るための処理
                BombItemEffect.create(info.pos.X, info.pos.Y);

                ShootingInfo.middleBossBusterInterval = 120;
                // Same bullet-to-stone conversion as stage 1; with a combo total of 0, each stone
                // still carries 1.
                int total = GameObjectManager.enemyBList.Count, cur = 0;
                for (int i = 0; i < total; i++) {
                    long addScore = Math.Max(1, (int)((ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.5f));
                    if (GameObjectManager.enemyBList[cur].bombClearFlag) {
                        ElementStoneEffect.create(GameObjectManager.enemyBList[cur].pos.X, GameObjectManager.enemyBList[cur].pos.Y, addScore, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyBList[cur].pos.X, GameObjectManager.enemyBList[cur].pos.Y, addScore);
                        GameObjectManager.death(GameObjectManager.enemyBList[cur]);
                    }
                    else {
                        cur++;
                    }
                }

                ShootingInfo.shockBlurPow = 0.1f;
                ShootingInfo.shockBlurCtrl = 1;
                ShootingInfo.shockBlurPosX = GameManager.x + info.pos.X;
                ShootingInfo.shockBlurPosY = GameManager.y + info.pos.Y;
                GameManager.shake(6, 10f, 40);

                if (info.scriptEnemyFlag) {
                    ShootingInfo.enemyBusterCount++;
                }
            }

            // Forced to 0 here so that the hp checks on the later counting calls pass.
            info.hp = 0;

            return false;
        }
    }
}
