/*
 * Runs one update of a boss enemy's behaviour each time it is called, and returns false on every
 * path. First it plays an opening dialogue while ShootingInfo.bossFirstFlag or bossTalkingFlag is
 * set. Then it counts down ShootingInfo.bossTime and picks one of three attack patterns from
 * ShootingInfo.bossHpStock (2, 1 or 0). Each pattern is a step machine: info.iVal[6] holds the
 * current step, and info.count is the frame counter that this method resets and compares but never
 * advances. Movement is handed to a MoverInfo; steps that wait on it poll info.movingFlag, which
 * this method sets to true but never clears.
 */
using Microsoft.Xna.Framework.Graphics;
using drarira.effect;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.manager;
using drarira.shooting_info;
using drarira.sound;
using drarira.util;
using Vec3 = Microsoft.Xna.Framework.Vector3;

namespace drarira.game_object {
    public partial class EnemyGameObject : GameObject {
        /// <summary>
        /// Keeps all of its per-boss state in the info slots: iVal[6] is the step, iVal[7] to
        /// iVal[9] are timers and latches, fVal[1] is a saved coordinate or lane offset, and
        /// oVal[0] holds the field effect. Stage-wide flags live in ShootingInfo.
        /// </summary>
        private static bool chanter(GameObjectInfo info) {
            // The intro stays active while either flag is set. Once the talk ends, both flags are
            // false and this whole block is skipped.
            if (ShootingInfo.bossFirstFlag || ShootingInfo.bossTalkingFlag)
            {
                // When deathCount is -1, the intro is skipped entirely and control falls through
                // to the timer and patterns.
                if (info.deathCount != -1)
                {
                    if (info.danmakuActionFirst)
                    {
                        // Waits for any entry movement to finish before the dialogue starts, so
                        // the talk never begins while the boss is still travelling.
                        if (!info.movingFlag)
                        {
                            // Clears danmakuActionFirst and bossFirstFlag together, so on the next
                            // call only bossTalkingFlag keeps the intro open and control goes to
                            // bossTalk().
                            info.danmakuActionFirst = false;
                            info.count = 0;
                            ShootingInfo.bossTalkingFlag = true;
                            ShootingInfo.bossTalkScripts = ShootingInfo.bossTalkScripts1;
                            ShootingInfo.bossFirstFlag = false;
                            ShootingInfo.bossTalkEnemySubName = "音の守護者";
                            ShootingInfo.bossTalkEnemyName = "シャンテ クロステルマン";
                            ShootingInfo.bossTalkEnemyNameColor = new Microsoft.Xna.Framework.Color(255, 255, 255, 255);

                            // Zeroes the scratch slots iVal[4] to iVal[8] before any pattern reads
                            // them. Stock 2's step 1 relies on iVal[8] being 0 here so that its
                            // move fires.
                            info.iVal[4] = 0;
                            info.iVal[5] = 0;
                            info.iVal[6] = 0;
                            info.iVal[7] = 0;
                            info.iVal[8] = 0;
                        }
                        // No attack or timer countdown happens while the boss is still arriving or
                        // the talk is being set up.
                        return false;
                    }
                    else if (!bossTalk())
                    {
                        // Reached on the first call where bossTalk() returns false. It ends the
                        // talk, restarts the frame counter and puts up the field effect, then
                        // falls through so the patterns run on this same call.
                        ShootingInfo.bossTalkingFlag = false;
                        info.bounding.div = 2;
                        info.count = 0;
                        // Stores the effect handle in oVal[0]. Stock 1 and stock 0 each overwrite
                        // this slot with a fresh effect when they start.
                        info.oVal[0] = EffectManager.effect("boss_field", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vec3(0, 0, 0), new Vec3(0, 0, 0), info);
                        ShootingInfo.bossComboCounterStopFlag = false;
                    }
                    else
                    {
                        // The dialogue is still running, so the timer does not tick and no bullets
                        // are fired.
                        return false;
                    }
                }
            }

            // On the last stock, once time has run out or hp is at or below zero, the method
            // returns before decrementing bossTime again, so nothing further runs.
            if(ShootingInfo.bossHpStock == 0)
            {
                if(ShootingInfo.bossTime <= 0 || info.hp <= 0)
                {
                    return false;
                }
            }

            // Decrements once per call after the intro. When it reaches zero, hp is set to -1 and
            // the call returns before any pattern code runs on that frame.
            ShootingInfo.bossTime--;
            if (ShootingInfo.bossTime <= 0)
            {
                info.hp = -1;
                return false;
            }
            

            // Stock 2 cycles through steps 0 to 6 of iVal[6] and loops from step 6 back to step 0.
            if (ShootingInfo.bossHpStock == 2)
            {
                // 最初
                if (info.danmakuActionFirst)
                {
                    // Only leaves the first-action state once the mover has stopped. The intro has
                    // already cleared danmakuActionFirst, so this branch runs only if something
                    // else sets it again.
                    if (!info.movingFlag)
                    {
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        info.fVal[1] = 0;
                    }
                }
                else
                {
                    // 溜め
                    if (info.iVal[6] == 0)
                    {
                        // Step 0 is a charge: one effect and sound on frame 1, then after 120
                        // frames it moves to step 1 with the counter restarted.
                        if (info.count == 1)
                        {
                            EffectManager.effect("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f), info);
                            SoundManager.playSE("power_tame");
                        }

                        if (info.count == 120)
                        {
                            info.count = 0;
                            info.iVal[6]++;
                        }
                    }
                    else
                        // 第一形態による弾幕
                        if (info.iVal[6] == 1)
                    {
                        // On frame 1, clears the move latch iVal[8] so that later loops through
                        // step 1 start a new move.
                        if (info.count == 1)
                        {
                            info.iVal[7] = 0;
                            info.iVal[8] = 0;
                        }

                        // iVal[8] acts as a latch. While it is 0 the move to (400,210) is issued
                        // once. While it is 1 the step waits for that move to end.
                        if (info.iVal[8] == 0)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.movingFlag = true;
                            float nx = 400;
                            float ny = 210;
                            // Util.toDegrees and Util.length give the heading and distance from
                            // the current position to (400,210), and BasicMover is built from
                            // them. The other arguments are fixed, and the speed argument here is
                            // 6.
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, nx, ny), 6, -0.08f, 1, 2, Util.length(info.pos.X, info.pos.Y, nx, ny)), info);

                            info.iVal[8]++;
                            SoundManager.playSE("chante_kirakira");
                            // 導入エフェクト
                            EffectManager.effect("chanter_onpu_bef_particle_l", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f));
                        }
                        else if (info.iVal[8] == 1)
                        {
                            // Once the mover reports that it has stopped, the counter restarts and
                            // step 2 begins.
                            if (!info.movingFlag)
                            {
                                info.count = 0;
                                info.iVal[6]++;
                            }
                        }
                    }
                        else
                            // 下に移動する回転交差弾
                            if (info.iVal[6] == 2)
                    {
                        // Step 2: every 30 frames, a CrossOnpuBullet spawns above the field at y
                        // -50. It gets a random x in 50..100, a third argument in 90..100 and a
                        // fourth in 1..3.
                        if (info.count % 30 == 0)
                        {
                            float cx = Util.randFloat(50f, 100);
                            float cy = -50f;
                            float ca = Util.randFloat(90, 100);
                            float cs = Util.randFloat(1, 3);
                            CrossOnpuBullet.create(cx, cy, ca, cs, info);
                        }

                        // Three rotating all-round bursts at frames 140, 200 and 260 alternate
                        // their bool argument true, false, true, each paired with a sound.
                        if (info.count == 140)
                        {
                            RotateAllRangeOnpuBullet.create(info.pos.X, info.pos.Y, 310, true);
                            SoundManager.playSE("chante_onpu");
                        }
                        if (info.count == 200)
                        {
                            RotateAllRangeOnpuBullet.create(info.pos.X, info.pos.Y, 310, false);
                            SoundManager.playSE("chante_onpu");
                        }
                        if (info.count == 260)
                        {
                            RotateAllRangeOnpuBullet.create(info.pos.X, info.pos.Y, 310, true);
                            SoundManager.playSE("chante_onpu");
                        }

                        // At frame 280, the boss is sent to (80,210) at speed argument 7 and step
                        // 3 starts straight away, without waiting for the move to finish.
                        if (info.count == 280)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.movingFlag = true;
                            float ny2 = 210;
                            float nx2 = 80;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, nx2, ny2), 7, -0.08f, 1, 2, Util.length(info.pos.X, info.pos.Y, nx2, ny2)), info);
                            info.iVal[6]++;
                            info.count = 0;
                        }
                    }
                        else
                            // 左に移動する回転交差弾
                            if (info.iVal[6] == 3)
                    {
                        // At frame 15 of the move, the right-hand lead-in particles and the chime
                        // play, as a warning before the next volley.
                        if (info.count == 15)
                        {
                            // 导入エフェクト
                            EffectManager.effect("chanter_onpu_bef_particle_r", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f));
                            SoundManager.playSE("chante_kirakira");
                        }
                        // Step 3 ends as soon as the move to (80,210) has stopped.
                        if (!info.movingFlag)
                        {
                            info.count = 0;
                            info.iVal[6]++;
                        }
                    }
                        else
                            if (info.iVal[6] == 4)
                    {
                        // Step 4 mirrors step 2 on the right side, with x in 380..430 and the
                        // third argument in 80..90. The count < 280 cap stops spawns while the
                        // boss relocates.
                        if (info.count % 30 == 0 && info.count < 280)
                        {
                            float cx = Util.randFloat(380f, 430);
                            float cy = -50f;
                            float ca = Util.randFloat(80, 90);
                            float cs = Util.randFloat(1, 3);
                            CrossOnpuBullet.create(cx, cy, ca, cs, info);
                        }

                        // The bursts here use 230 instead of 310, and the bool order is flipped to
                        // false, true, false.
                        if (info.count == 140)
                        {
                            RotateAllRangeOnpuBullet.create(info.pos.X, info.pos.Y, 230, false);
                            SoundManager.playSE("chante_onpu");
                        }

                        if (info.count == 200)
                        {
                            RotateAllRangeOnpuBullet.create(info.pos.X, info.pos.Y, 230, true);
                            SoundManager.playSE("chante_onpu");
                        }
                        if (info.count == 260)
                        {
                            RotateAllRangeOnpuBullet.create(info.pos.X, info.pos.Y, 230, false);
                            SoundManager.playSE("chante_onpu");
                        }

                        if (info.count == 280)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.movingFlag = true;
                            // Sends the boss toward (240,140), but unlike step 2 it stays in step
                            // 4 until the move is done.
                            float ny2 = 140;
                            float nx2 = 240;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, nx2, ny2), 5, -0.08f, 1, 2, Util.length(info.pos.X, info.pos.Y, nx2, ny2)), info);
                        }
                        // Requiring count > 280 skips the frame the move was issued on, so the
                        // step cannot end before movingFlag has been set.
                        if (info.count > 280 && !info.movingFlag)
                        {
                            info.count = 0;
                            info.iVal[6]++;
                            // Sets up step 5's cannon: iVal[7] is the firing interval and iVal[9]
                            // is its timer. Both start at 120, so the first shot fires on the
                            // first frame the cannon is checked.
                            info.iVal[7] = 120;
                            info.iVal[9] = 120;
                        }
                    }
                        else
                            // 回転交差弾と正面弾幕
                            if (info.iVal[6] == 5)
                    {
                        // Both lead-in particle sides play at frames 1 and 40, so the warning
                        // shows twice before the side volleys start.
                        if (info.count == 1 || info.count == 40)
                        {
                            EffectManager.effect("chanter_onpu_bef_particle_l", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f));
                            EffectManager.effect("chanter_onpu_bef_particle_r", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f));
                            SoundManager.playSE("chante_kirakira");
                        }
                        // From frame 40 onward, every 20 frames both this block and the next one
                        // fire, so each volley is one left-side and one right-side cross bullet.
                        if (info.count % 20 == 0 && info.count >= 30)
                        {
                            float cx = Util.randFloat(50f, 100);
                            float cy = -50f;
                            float ca = Util.randFloat(90, 100);
                            float cs = Util.randFloat(1, 3);
                            CrossOnpuBullet.create(cx, cy, ca, cs, info);
                        }
                        if (info.count % 20 == 0 && info.count >= 30)
                        {
                            float cx = Util.randFloat(380f, 430);
                            float cy = -50f;
                            float ca = Util.randFloat(80, 90);
                            float cs = Util.randFloat(1, 3);
                            CrossOnpuBullet.create(cx, cy, ca, cs, info);
                        }
                        // A small charge effect at frame 100 warns that the aimed cannon begins at
                        // frame 220.
                        if (info.count == 100)
                        {
                            EffectManager.effect("small_tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f), info);
                            SoundManager.playSE("power_tame");
                        }
                        if (info.count >= 220)
                        {
                            // This is a post-increment, so the test uses iVal[9]'s old value. A
                            // shot fires on the call where that value is at least iVal[7], which
                            // makes the gap iVal[7]+1 frames. For example, with iVal[7] = 110 the
                            // timer counts 0..110 and fires on the 111th frame.
                            if(info.iVal[9]++ >= info.iVal[7])
                            {
                                SoundManager.playSE("chante_onpu");
                                SoundManager.playSE("chante_canon");

                                // The cannon is aimed at the player's current position. When
                                // Util.randInt(5) returns 0, the offset is −15 plus
                                // Util.randFloat(30). Otherwise it is −45 plus Util.randFloat(90),
                                // a wider spread.
                                if(Util.randInt(5) == 0)
                                {
                                    CanonOnpuBullet.create(info.pos.X, info.pos.Y,
                                    Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 
                                    15 + Util.randFloat(30), false);
                                }
                                else
                                {
                                    CanonOnpuBullet.create(info.pos.X, info.pos.Y,
                                    Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 
                                    45 + Util.randFloat(90), false);
                                }
                                

                                // The timer restarts and the interval shrinks by 10 per shot. It
                                // runs 120, 110, …, 30, and then 20 is caught below 30 and
                                // replaced by 25, so later gaps are 26 frames.
                                info.iVal[9] = 0;
                                info.iVal[7] -= 10;
                                if(info.iVal[7] < 30)
                                {
                                    info.iVal[7] = 25;
                                }
                            }

                        }
                        
                        

                        // The whole step 5 barrage lasts 1100 frames, counted from the start of
                        // the step.
                        if (info.count == 1100)
                        {
                            info.count = 0;
                            info.iVal[6]++;
                        }
                    }
                        else if (info.iVal[6] == 6)
                        {
                            // Step 6 is a 220-frame pause with no firing. It then returns to step
                            // 0, so the charge and the whole sequence repeat.
                            if (info.count == 220)
                            {
                                info.count = 0;
                                info.iVal[6] = 0;

                            }
                        }
                }
            }
            else if (ShootingInfo.bossHpStock == 1)
            {
                // 最初
                if (info.danmakuActionFirst)
                {
                    // Stock 1 waits at least 60 frames and for the mover to stop. It then resets
                    // the step and slots, and iVal[9] starts at 0 as the loop count.
                    if (!info.movingFlag && info.count >= 60)
                    {
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        info.iVal[6] = 0;
                        info.iVal[7] = 5;
                        info.iVal[8] = 0;
                        info.iVal[9] = 0;
                        // A new field effect replaces the handle in oVal[0] when this stock
                        // begins.
                        info.oVal[0] = EffectManager.effect("boss_field", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vec3(0, 0, 0), new Vec3(0, 0, 0), info);
                    }
                }
                else
                {
                    // 溜め
                    if (info.iVal[6] == 0)
                    {
                        // Same 120-frame charge as stock 2's step 0.
                        if (info.count == 1)
                        {
                            EffectManager.effect("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f), info);
                            SoundManager.playSE("power_tame");
                        }

                        if (info.count == 120)
                        {
                            info.count = 0;
                            info.iVal[6]++;
                        }
                    } else
                        // 揺れるルート回転弾
                        if (info.iVal[6] == 1)
                    {
                        if (info.count == 1)
                        {
                            // Even loop counts in iVal[9] pass true and odd ones pass false, so
                            // the rotating root bullet alternates its bool on each pass through
                            // the cycle.
                            RotateRootOnpuBullet.create(info.pos.X, info.pos.Y, info.iVal[9] % 2 == 0);

                            info.iVal[7] = 0;
                            info.iVal[8] = 0;
                            SoundManager.playSE("chante_kirakira");
                        }

                        // From frame 60, a MugenMover built from the current position and 140, 80,
                        // 400 takes over movement until frame 2600 disposes of it.
                        if (info.count == 60)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.moverInfo = MoverInfo.setMoverInfo(MugenMover.create(info.pos.X, info.pos.Y, 140, 80, 400), info);
                            info.movingFlag = true;
                        }
                        // Before frame 1560, iVal[7] ticks once per frame. Frame 1 resets it to 0
                        // and then increments it to 1, so it tracks the count until the first
                        // reset at 230.
                        if (info.count < 1560)
                        {
                            // At tick 200, a lead-in effect plays on the side picked by iVal[8]'s
                            // parity. The boss's x is saved in fVal[1] so that the bullet 30 ticks
                            // later lines up with where the warning was.
                            if (++info.iVal[7] == 200)
                            {
                                SoundManager.playSE("chante_kirakira");
                                if (info.iVal[8] % 2 == 0)
                                {
                                    EffectManager.effect("chanter_onpu_bef_particle_l", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f));
                                }
                                else
                                {
                                    EffectManager.effect("chanter_onpu_bef_particle_r", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f));
                                }
                                info.fVal[1] = info.pos.X;
                            }

                            if (info.iVal[7] == 230)
                            {
                                // Even iVal[8] gives isLine true and a spawn 180 left of the saved
                                // x. Odd gives false and 180 to the right. Both spawn at y -80.
                                bool isLine = false;

                                if (info.iVal[8] % 2 == 0)
                                {
                                    isLine = true;
                                }
                                else
                                {
                                    isLine = false;
                                }
                                

                                // 回転字交差弾
                                CurveOnpuBullet.create(isLine ? info.fVal[1] - 180 : info.fVal[1] + 180, -80, isLine);
                                SoundManager.playSE("chante_onpu");
                                // Restarting the tick gives one curve bullet every 230 frames:
                                // 230, 460, …, 1380, for six in total before the 1560 cutoff.
                                info.iVal[7] = 0;
                                info.iVal[8]++;
                            }
                        }

                        // Frame 1600 warns of the aimed volley. Frames 1720 to 2200, every 20
                        // frames, give 25 cannon shots aimed straight at the player.
                        if (info.count == 1600)
                        {
                            EffectManager.effect("small_tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f), info);
                            SoundManager.playSE("power_tame");
                        }
                        if (info.count >= 1720 && info.count <= 2200)
                        {
                            if (info.count % 20 == 0)
                            {
                                SoundManager.playSE("chante_onpu");
                                SoundManager.playSE("chante_canon");
                                CanonOnpuBullet.create(info.pos.X, info.pos.Y,
                                Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), false);
                            }
                        }
                        // A second charge at 2200 leads into a single cannon shot at 2320 that
                        // passes true and uses its own heavier sound.
                        if (info.count == 2200)
                        {
                            EffectManager.effect("small_tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f), info);
                            SoundManager.playSE("power_tame");
                        }
                        if(info.count == 2320)
                        {
                            CanonOnpuBullet.create(info.pos.X, info.pos.Y,
                            Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), true);
                            SoundManager.playSE("chante_canon_dai");
                        }
                        

                        // At frame 2600, the looping mover is replaced with a BasicMover to
                        // (240,180) at speed argument 3, and the step moves to 2.
                        if (info.count == 2600)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            float nx = 240;
                            float ny = 180;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, nx, ny), 3, -0.01f, 1, 2, Util.length(info.pos.X, info.pos.Y, nx, ny)), info);
                            info.movingFlag = true;
                            info.count = 0;
                            info.iVal[6]++;
                        }
                    } else
                    if(info.iVal[6] == 2)
                    {
                        // Once the return move ends, the cycle goes back to step 0 and iVal[9]
                        // increases, which flips the root bullet's direction on the next pass.
                        if (!info.movingFlag)
                        {
                            info.count = 0;
                            info.iVal[6] = 0;
                            info.iVal[9]++;
                        }
                    }
                }
            }
            else if (ShootingInfo.bossHpStock == 0)
            {
                if (info.danmakuActionFirst)
                {
                    // Stock 0 uses the same entry wait as stock 1 but leaves iVal[9] untouched.
                    if (!info.movingFlag && info.count >= 60)
                    {
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        info.iVal[6] = 0;
                        info.iVal[7] = 5;
                        info.iVal[8] = 0;
                        info.oVal[0] = EffectManager.effect("boss_field", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vec3(0, 0, 0), new Vec3(0, 0, 0), info);
                    }
                }
                else
                {
                    if (info.iVal[6] == 0)
                    {
                        if (info.count == 1)
                        {
                            EffectManager.effect("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f), info);
                            SoundManager.playSE("power_tame");
                        }
                        // After the charge, fVal[1] is set to 60 as the starting lane offset, and
                        // a MugenMover built from 340, 50, 800 starts. No later step in this stock
                        // replaces it.
                        if (info.count == 120)
                        {
                            info.count = 0;
                            info.iVal[6]++;
                            info.iVal[7] = 0;
                            info.iVal[8] = 0;
                            info.fVal[1] = 60;

                            MoverInfo.dispose(info.moverInfo);
                            info.moverInfo = MoverInfo.setMoverInfo(MugenMover.create(info.pos.X, info.pos.Y, 340, 50, 800), info);
                            info.movingFlag = true;
                        }
                    }
                    else
                    if (info.iVal[6] == 1)
                    {
                        // Step 1 plays the all-sides lead-in on frame 1. At frame 31 it switches
                        // to step 2 without resetting the counter, so step 2's timing continues
                        // from 31.
                        if (info.count == 1)
                        {
                            SoundManager.playSE("chante_kirakira");
                            EffectManager.effect("chanter_onpu_bef_particle_all", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f));
                        }
                        else if (info.count == 31)
                        {
                            info.iVal[6]++;
                        }
                    }
                    else if (info.iVal[6] == 2)
                    {
                        // A one-off sound at frame 45. The spawns below begin at the first
                        // multiple of 10 seen in step 2, which is frame 40.
                        if (info.count == 45)
                        {
                            SoundManager.playSE("chante_onpu");
                        }
                        if (info.count % 10 == 0 )
                        {
                           

                            float cx = 0;
                            float cy = 0;
                            float calpha = 0;
                            // isVertical is false for side entries moving at 0 or 180 degrees. It is
                            // true for top and bottom entries moving at 90 or 270 degrees.
                            bool isVertical = true;
                            // The roll picks one of the edge entries below. Each entry mirrors the
                            // lane offset: with fVal[1] = 60, side entries use y 60 or 500 and top
                            // or bottom entries use x 60 or 420.
                            int random = Util.randInt(7);

                            if (random == 0)
                            {
                                cx = -80;
                                cy = info.fVal[1];
                                calpha = 0;
                                isVertical = false;
                            }
                            else if (random == 1)
                            {
                                cx = -80;
                                cy = 560 - info.fVal[1];
                                calpha = 0;
                                isVertical = false;
                            }
                            else if (random == 2)
                            {
                                cx = 560;
                                cy = info.fVal[1];
                                calpha = 180;
                                isVertical = false;
                            }
                            else if (random == 3)
                            {
                                cx = 560;
                                cy = 560 - info.fVal[1];
                                calpha = 180;
                                isVertical = false;
                            } else if (random == 4)
                            {
                                cx = info.fVal[1];
                                cy = -80;
                                calpha = 90;
                                isVertical = true;
                            }
                            else if (random == 5)
                            {
                                cx = 480 - info.fVal[1];
                                cy = -80;
                                calpha = 90;
                                isVertical = true;

                            }
                            else if (random == 6)
                            {
                                cx = info.fVal[1];
                                cy = 640;
                                calpha = 270;
                                isVertical = true;
                            }
                            else if (random == 7)
                            {
                                cx = 480 - info.fVal[1];
                                cy = 640;
                                calpha = 270;
                                isVertical = true;
                            }
                            // Every branch passes speed 2.2 and the isVertical flag set above,
                            // along with info.
                            NeoCrossOnpuBullet.create(cx, cy, calpha
                                , 2.2f, isVertical, info);

                            // The offset grows by 0.46 per spawn and is never reset in this step.
                            // For example, 100 spawns, which is 1000 frames, move it from 60 to
                            // 106, so the lanes creep inward from the edges over time.
                            info.fVal[1] += 0.46f; 
                        }

                        // Subtracting 30 aligns the 420-frame cycle with step 2's starting count.
                        // The charge lands at counts 320, 740, … and the aimed cannon at 440, 860,
                        // ….
                        int num = (info.count - 30) % 420;

                        if (num == 290)
                        {
                            EffectManager.effect("small_tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vec3(0f, 0f, 0f), new Vec3(0f, 0f, 0f), info);
                            SoundManager.playSE("power_tame");
                        }

                        if (num == 410)
                        {
                            SoundManager.playSE("chante_onpu");
                            SoundManager.playSE("chante_canon");
                            // The cannon is aimed straight at the player with no spread. Step 2
                            // has no exit here, so it repeats until the timer or hp checks above
                            // stop the boss.
                            CanonOnpuBullet.create(info.pos.X, info.pos.Y,
                            Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), false);
                        }

                        

                        
                    }
                }
            }


            

            // Every path through the method ends by returning false.
            return false;
        }
    }
}
