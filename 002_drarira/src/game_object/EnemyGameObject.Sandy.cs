/*
 * Runs one boss enemy frame by frame from a single static method that returns false on every path.
 * Each call does four things in a fixed order: it animates a lean-driven sprite, applies a
 * pre-fight dialogue gate and a shared countdown timer, steps a scripted movement pattern, and
 * runs the attack script for the current ShootingInfo.bossHpStock. Movement and attacks share
 * state only through info's slots. iVal[5] holds the attack id, iVal[7] the movement pattern,
 * iVal[8] the side, iVal[9] the pattern frame, and iVal[0] and iVal[1] hold the lean and its step.
 * An attack runs while its id is positive and negates it when its time is up. On the next call the
 * negative id picks a successor from that stock's table, sets the matching pattern and zeroes
 * info.count, which this method only ever resets and never advances.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using drarira.effect;
using drarira.shooting_info;
using drarira.util;
using drarira.game_object.mover;

namespace drarira.game_object {
    public partial class EnemyGameObject  : GameObject{
        /// <summary>
        /// Per-call update for the boss. The order of the stages matters. The lean animation runs
        /// first, then the dialogue gate and timer, then movement, then the attack script. So a
        /// pattern set by the attack script late in one call is first moved on the next call. The
        /// three early exits (dialogue, final-stock defeat, timeout) skip everything after them,
        /// including the movement pattern.
        /// </summary>
        private static bool sandy(GameObjectInfo info) {
            // outCount is rewritten to 120 on every call, so any other value stored there
            // elsewhere only lasts until the next update.
            info.outCount = 120;
            // Highest lean frame. The lean frame index iVal[4] wraps within 0..7. Frame 8
            // (animateMax + 1) is only shown as the alternate of frame 0 in the idle blink below.
            int animateMax = 7;


            // iVal[2] is a countdown between lean steps. It drops on every call. Once it reaches
            // zero, the next step moves the frame index one place in the direction of the lean and
            // adds the lean delta iVal[1] into the lean iVal[0].
            info.iVal[2]--;
            // A frame step happens only when the countdown has run out and the lean is nonzero.
            // With zero lean the second branch adds the delta but leaves the frame index where it
            // is.
            if (info.iVal[2] <= 0 && info.iVal[0] != 0) {
                // A positive lean steps the frame index up and a negative one steps it down. The
                // two checks after this wrap it, so stepping below 0 lands on 7 and stepping above
                // 7 lands on 0.
                if (info.iVal[0] > 0) info.iVal[4]++;
                else info.iVal[4]--;
                if (info.iVal[4] < 0) info.iVal[4] = animateMax;
                if (info.iVal[4] > animateMax) info.iVal[4] = 0;
                // The wait until the next step depends on how far the lean is from full. A lean of
                // 60 or -60 gives (100 - 60) / 5 = 8 calls, a lean of 90 gives 2, and a lean of
                // ±100 gives 0, which is raised to the floor of 2. A stronger lean therefore turns
                // the frames faster.
                info.iVal[2] = Math.Max((100 - Math.Abs(info.iVal[0])) / 5, 2);
                // The delta is added once per step, not once per call, so the lean ramps at the
                // pace of the countdown. Patterns that want an instant full lean set the delta to
                // ±9999 and rely on the clamp below to cut it to ±100 after one step.
                info.iVal[0] += info.iVal[1];
            } else if(info.iVal[2] <= 0) {
                info.iVal[0] += info.iVal[1];
            }
            // The lean is held within -100..100 after each update. This makes ±100 the fastest
            // case in the wait formula and turns the ±9999 deltas into a plain saturation.
            if (info.iVal[0] > 100) info.iVal[0] = 100;
            if (info.iVal[0] < -100) info.iVal[0] = -100;

            // Frame index 0 is the upright pose, and it blinks on an 18-call cycle. It shows frame
            // 8 while count % 18 is 0..9 (ten calls) and frame 0 while it is 10..17 (eight calls).
            // Any other index is drawn as it stands.
            if (info.iVal[4] == 0) {
                if (info.count % 18 > 9) info.image.animate(0);
                else info.image.animate(animateMax + 1);
            } else {
                info.image.animate(info.iVal[4]);
            }

            // Dialogue gate before the fight. It applies while the first-encounter flag or the
            // talking flag is set and deathCount is not -1. Every path inside it either returns or
            // falls through only once the talk is over. So timer, movement and attacks never run
            // during entry or dialogue.
            if ((ShootingInfo.bossFirstFlag || ShootingInfo.bossTalkingFlag) &&
                info.deathCount != -1) {
                // First pass: the gate waits until movingFlag is false before starting the talk.
                // Nothing earlier in this method clears movingFlag, so the wait lasts as long as
                // the entry movement keeps the flag set.
                if (info.danmakuActionFirst) {
                    if (!info.movingFlag) {
                        // Clearing danmakuActionFirst here means that on the dialogue path, stock
                        // 4's own setup branch further down is skipped. Instead, the fight starts
                        // from the iVal[5] = 1 stored at the end of this block.
                        info.danmakuActionFirst = false;
                        info.count = 0;

                        // Setting the talking flag before clearing the first-encounter flag keeps
                        // the outer condition true on later calls. Those calls then go to
                        // bossTalk() instead of back into this setup.
                        ShootingInfo.bossTalkingFlag = true;
                        // Points the shared talk state at the first script set. The name strings
                        // and colour stored next are left in ShootingInfo for whatever code shows
                        // the talk.
                        ShootingInfo.bossTalkScripts = ShootingInfo.bossTalkScripts1;
                        ShootingInfo.bossFirstFlag = false;
                        ShootingInfo.bossTalkEnemySubName = "雷の守護者";
                        ShootingInfo.bossTalkEnemyName = "サンディー イェーガー";
                        ShootingInfo.bossTalkEnemyNameColor = new Color(255,255,255,255);
                        // Seeds attack 1, the opening attack, so the attack script starts with it
                        // once the talk ends and count is reset.
                        info.iVal[5] = 1;
                    }
                    // Returning here on every call until the talk starts keeps the boss from
                    // moving on by pattern, firing, or losing time.
                    return false;
                }
                // bossTalk() is called once per update while the talk lasts, and a false result
                // ends the dialogue. Ending the dialogue clears the talking flag, sets div to the
                // on-screen value 2, restarts count at 0, and spawns the boss_field effect with
                // info as its last argument. The effect is kept in oVal[0].
                if(!bossTalk()) {
                    ShootingInfo.bossTalkingFlag = false;
                    info.bounding.div = 2;
                    info.count = 0;
                    // Effect positions are built as GameManager.x/y plus the boss position. The
                    // same offset pattern is used for every EffectManager call in this method.
                    info.oVal[0] = EffectManager.effect("boss_field",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y, 0,
                         new Vector3(0,0,0), new Vector3(0, 0, 0), info);
                    ShootingInfo.bossComboCounterStopFlag = false;
                } else {
                    // While bossTalk() still returns true the method ends here, so bossTime does
                    // not run down during dialogue.
                    return false;
                }
                
            }
            
            // On the last stock (bossHpStock 0), once time has run out or hp is at or below zero,
            // every later call stops here. There is no timer change, movement, bounds update or
            // firing.
            if (ShootingInfo.bossHpStock == 0 && (
                ShootingInfo.bossTime <= 0 ||
                info.hp <= 0
                )) {
                return false;
            }
            // bossTime is lowered once for each call that gets past the dialogue gate.
            ShootingInfo.bossTime--;
            // A timeout forces hp to -1 on any stock and skips the rest of this call. On stock 0
            // the check above then also stops every later call.
            if (ShootingInfo.bossTime <= 0) {
                info.hp = -1;
                return false;
            }



            // Pattern ids stored in iVal[7] by the attack scripts. LEFT and RIGHT are values of
            // the side slot iVal[8], not pattern ids. If iVal[7] matches none of the branches
            // below, no pattern code runs and the pattern frame stays where it was.
            int NORMAL2 = 2;
            int TAME = 3;
            int DASH = 4;
            int STOP = 5;
            int PUDDLE = 7;
            int PUDDLE2 = 8;
            int APPROACH = 10;
            int WAIT = 11;
            int STOP2 = 12;
            int BACK = 13;
            int BACK2 = 14;
            int LEFT = 14;
            int RIGHT = 15;
            // pattern, side and patternFrame are local copies. side and patternFrame are written
            // back after the pattern code. pattern itself is only changed by the attack scripts
            // writing iVal[7] directly.
            int pattern = info.iVal[7];
            // The attack scripts further down read this local, so a side change made by a pattern
            // on this call already steers that call's volleys. Such changes include NORMAL2
            // flipping the side and TAME or BACK rerolling it.
            int side = info.iVal[8];
            // patternFrame is -1 on the first frame of a pattern. Every pattern initialises at -1 and
            // then steps once per frame.
            int patternFrame = info.iVal[9];
            // NORMAL2 is a straight pass across the screen. On its first frame it drops the old
            // mover, places the boss just off one edge at Y 250 with the lean saturated, and
            // installs a fresh BasicMover. After that it only counts frames.
            if (pattern == NORMAL2) {
                if (patternFrame == -1) {
                    MoverInfo.dispose(info.moverInfo);
                    // From the left (X -40) the mover gets angle 340 and the lean -100. From the
                    // right (X 520) it gets 200 and +100. The side is then flipped, so
                    // back-to-back NORMAL2 passes alternate edges.
                    if (side == LEFT) {
                        info.pos.X = -40;
                        info.pos.Y = 250;
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(340, 10, 0.05f, 16), info);
                        info.iVal[1] = -9999;
                        info.iVal[0] = -100;
                        side = RIGHT;
                    } else {
                        info.pos.X = 520;
                        info.pos.Y = 250;
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(200, 10, 0.05f, 16), info);
                        info.iVal[1] = 9999;
                        info.iVal[0] = 100;
                        side = LEFT;
                    }
                    // Each pattern that installs a mover also sets movingFlag. The dialogue gate
                    // and the per-stock setup branches hold off until this flag is false again.
                    info.movingFlag = true;
                }
                patternFrame++;
            } else if (pattern == TAME) {
                // TAME drops in from above, sweeps with a MugenMover, then winds up and dashes
                // away. TIME is 530 and pairs with attacks 5, 6, 15 and 21. Those attacks stop
                // firing at count 520 and end at 570, so the wind-up at frame 530 and the dash 18
                // frames later fall after the last shot and before the next attack is chosen.
                int TIME = 530;
                if (patternFrame == -1) {
                    // The entry depends on side, and both entries start at Y -40. From the left it
                    // uses X 180, angle 70 and lean 60. From the right it uses X 300, angle 110
                    // and lean -60. The delta is zeroed so the lean stays fixed during the drop.
                    if (side == LEFT) {
                        info.pos.X = 180;
                        info.pos.Y = -40;
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(70, 10, -0.05f, 1), info);
                        info.movingFlag = true;
                        info.iVal[0] = 60;
                        info.iVal[1] = 0;
                    } else {
                        info.pos.X = 300;
                        info.pos.Y = -40;
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(110, 10, -0.05f, 1), info);
                        info.movingFlag = true;
                        info.iVal[0] = -60;
                        info.iVal[1] = 0;
                    }
                }
                // At frame 25 the drop-in mover is replaced by a MugenMover built from the current
                // position. Its last argument is 300 on the left side and -300 on the right. side
                // is then rerolled through Util.randInt(1), so the next edge-based pattern may
                // start from either edge.
                if (patternFrame == 25) {
                    if (side == LEFT) {
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.MugenMover.create(info.pos.X, info.pos.Y, 350, 80, 300), info);
                        info.movingFlag = true;
                        side = Util.randInt(1) == 0 ? RIGHT : LEFT;
                    } else {
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.MugenMover.create(info.pos.X, info.pos.Y, 350, 80, -300), info);
                        info.movingFlag = true;
                        side = Util.randInt(1) == 0 ? RIGHT : LEFT;
                    }
                }
                // Wind-up: a slow BasicMover along 90 and a lean delta of -50. Each countdown step
                // moves the lean 50 further down until the clamp holds it at -100.
                if (patternFrame == TIME) {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(
                        mover.d2.BasicMover.create(90, 1, -0.03f, 0.04f), info);
                    info.movingFlag = true;
                    info.iVal[1] = -50;
                }
                // Eighteen frames after the wind-up the boss dashes along 270, the reverse of the
                // wind-up angle. The two dash effects are placed 100 and 150 above the boss and
                // get null as their last argument, where boss_field and tame get info. The same
                // dash block appears in STOP and BACK.
                if (patternFrame == TIME + 18) {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(
                        mover.d2.BasicMover.create(270, 16, 0.12f, 30), info);
                    info.movingFlag = true;
                    EffectManager.effect("sandy_dash_wakka",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y - 100, 0,
                         new Vector3(0,0,0), new Vector3(0, 0, 0),null);
                    EffectManager.effect("sandy_dash",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y - 150, 0,
                         new Vector3(0,0,0), new Vector3(0, 0, 0), null);
                    sound.SoundManager.playSE("mikado_out", true);
                }
                patternFrame++;
            } else if (pattern == DASH) {
                // DASH shares TAME's entry and frame-25 sweep but does not reroll side. At frame
                // 230 it only clears movingFlag instead of dashing. 230 pairs with attacks 7, 16,
                // 17 and 22, whose firing window closes at count 220 and which end at 240.
                int TIME = 230;
                if (patternFrame == -1) {
                    if (side == LEFT) {
                        info.pos.X = 180;
                        info.pos.Y = -40;
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(70, 10, -0.05f, 1), info);
                        info.movingFlag = true;
                        info.iVal[0] = 60;
                        info.iVal[1] = 0;
                    } else {
                        info.pos.X = 300;
                        info.pos.Y = -40;
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(110, 10, -0.05f, 1), info);
                        info.movingFlag = true;
                        info.iVal[0] = -60;
                        info.iVal[1] = 0;
                    }
                }
                if (patternFrame == 25) {
                    if (side == LEFT) {
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.MugenMover.create(info.pos.X, info.pos.Y, 350, 80, 300), info);
                        info.movingFlag = true;
                    } else {
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.MugenMover.create(info.pos.X, info.pos.Y, 350, 80, -300), info);
                        info.movingFlag = true;
                    }
                }
                // Clearing movingFlag is the only change at the end of DASH. The installed mover
                // is not disposed here.
                if (patternFrame == TIME) {
                     info.movingFlag = false;
                }
                patternFrame++;
            } else if (pattern == STOP) {
                // STOP keeps whatever mover is already installed, since its first frame only sets
                // movingFlag. It then runs TAME's wind-up at 230 and dash at 248. It pairs with
                // attacks 9, 18, 19 and 23, which fire until count 220 and end at count 260.
                int TIME = 230;
                if (patternFrame == -1) {
                    info.movingFlag = true;
                }
                if (patternFrame == TIME) {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(
                        mover.d2.BasicMover.create(90, 1, -0.03f, 0.04f), info);
                    info.movingFlag = true;
                    info.iVal[1] = -50;
                }
                if (patternFrame == TIME + 18) {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(
                        mover.d2.BasicMover.create(270, 16, 0.12f, 30), info);
                    info.movingFlag = true;
                    EffectManager.effect("sandy_dash_wakka",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y - 100, 0,
                         new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                    EffectManager.effect("sandy_dash",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y - 150, 0,
                         new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                    sound.SoundManager.playSE("mikado_out", true);
                }
                patternFrame++;
            } else if (pattern == PUDDLE) {
                //右左から入場２ １つジャンプ
                int jumpPhase = info.iVal[6];
                // The jump state is read into locals here and stored back after the branch.
                // jumpPhase goes to iVal[6], progress to fVal[2], speed to fVal[3], and peakY, the
                // height reached when phase 0 ends, to fVal[4].
                float jumpProgress = info.fVal[2];
                float jumpSpeed = info.fVal[3];
                float peakY = info.fVal[4];
                // PUDDLE's first frame disposes the mover and sets moverInfo to null with
                // movingFlag false, so only the formulas below move the boss. The ±9999 delta
                // saturates the lean to -100 when starting on the left and +100 on the right.
                if (patternFrame == -1) {
                    if (side == LEFT) {
                        info.pos.X = -40;
                        info.pos.Y = 420;
                        info.iVal[1] = -9999;
                    } else {
                        info.pos.X = 520;
                        info.pos.Y = 420;
                        info.iVal[1] = 9999;
                    }
                    jumpProgress = 10;
                    jumpSpeed = 0.3f;
                    peakY = 0;
                    jumpPhase = 0;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = null;
                    info.movingFlag = false;
                } else if (jumpPhase == 0) {
                    // Phase 0: progress falls by the current speed, never by less than 0.01 a
                    // call, while the speed decays by 0.0045. Starting from 10 at 0.3 per call,
                    // the sum 0.3k - 0.00225k(k - 1) passes 10 at k = 59, when the speed is down
                    // to about 0.039. So phase 0 lasts about 59 calls.
                    jumpProgress -= Math.Max(jumpSpeed,0.01f);
                    jumpSpeed -= 0.0045f;
                    // When progress reaches 0 the phase switches and speed restarts at 0.01. peakY
                    // records the current height: with progress near 0 that is 420 - 10 × 28 =
                    // 140.
                    if (jumpProgress <= 0) {
                        jumpPhase = 1;
                        jumpSpeed = 0.01f;
                        peakY = 420 - (10 - jumpProgress) * 28;
                    }
                    if (side == LEFT) {
                        // For the left side, phase 0 moves X from -40 at progress 10 to -40 + 10 ×
                        // 37 = 330 at progress 0. Y goes from 420 to 140, a straight diagonal
                        // rise.
                        info.pos.X = -40 + (10 - jumpProgress) * 37;
                    } else {
                        info.pos.X = 520 - (10 - info.fVal[2]) * 37;
                    }
                    info.pos.Y = 420 - (10 - jumpProgress) * 28;
                } else {
                    // Phase 1: progress grows again with a speed that rises by 0.0025 a call. The
                    // left-side X falls by 37 per unit of progress and Y moves away from peakY by
                    // 8 per unit. Nothing here ends phase 1; it runs until another pattern
                    // replaces PUDDLE.
                    jumpProgress += jumpSpeed;
                    jumpSpeed += 0.0025f;
                    if (side == LEFT) {
                        info.pos.X = -40 + (10 - jumpProgress) * 37;
                    } else {
                        info.pos.X = 520 - (10 - info.fVal[2]) * 37;
                    }
                    info.pos.Y = peakY - jumpProgress * 8;
                }
                // At frame 45 the lean delta becomes +40 on the left and -40 on the right, so the
                // lean swings from its saturated start toward the other side in steps of 40.
                if (patternFrame == 45) {

                    if (side == LEFT) {
                        info.iVal[1] = 40;
                    } else {
                        info.iVal[1] = -40;
                    }
                }
                info.iVal[6] = jumpPhase;
                info.fVal[2] = jumpProgress;
                info.fVal[3] = jumpSpeed;
                info.fVal[4] = peakY;
                patternFrame++;
            } else if (pattern == PUDDLE2) {
                //右左から入場
                int jumpPhase = info.iVal[6];
                float jumpProgress = info.fVal[2];
                float jumpSpeed = info.fVal[3];
                float peakY = info.fVal[4];
                // PUDDLE2 uses PUDDLE's jump numbers, but both sides share one X formula, x + (10
                // - progress) × 37, with x being -40 or 520. The position is only updated while
                // the pattern frame is 50 or less.
                if (patternFrame == -1) {
                    if (side == LEFT) {
                        info.pos.X = -40;
                        info.pos.Y = 420;
                        info.iVal[1] = -9999;
                    } else {
                        info.pos.X = 520;
                        info.pos.Y = 480;
                        info.iVal[1] = 9999;
                    }
                    jumpProgress = 10;
                    jumpSpeed = 0.3f;
                    peakY = 0;
                    jumpPhase = 0;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = null;
                    info.movingFlag = false;
                } else if (patternFrame <= 50) {
                    int x;
                    if (side == LEFT) {
                        x = -40;
                    } else {
                        x = 520;
                    }
                    if (jumpPhase == 0) {
                        jumpProgress -= Math.Max(jumpSpeed, 0.01f);
                        jumpSpeed -= 0.0045f;
                        if (jumpProgress <= 0) {
                            jumpPhase = 1;
                            jumpSpeed = 0.01f;
                            peakY = 420 - (10 - jumpProgress) * 28;
                        }
                        info.pos.X = x + (10 - jumpProgress) * 37;
                        info.pos.Y = 420 - (10 - jumpProgress) * 28;
                    } else {
                        jumpProgress += jumpSpeed;
                        jumpSpeed += 0.0025f;
                        info.pos.X = x + (10 - jumpProgress) * 37;
                        info.pos.Y = peakY - jumpProgress * 8;
                    }
                }
                if (patternFrame == 45) {

                    if (side == LEFT) {
                        info.iVal[1] = 40;
                    } else {
                        info.iVal[1] = -40;
                    }
                }
                info.iVal[6] = jumpPhase;
                info.fVal[2] = jumpProgress;
                info.fVal[3] = jumpSpeed;
                info.fVal[4] = peakY;
                patternFrame++;
            } else if (pattern == APPROACH) {
                // APPROACH drops straight down along 90 from Y -40 at the player's X, clamped to
                // 40..440. It uses a BasicMover with 20 and -0.48 as its second and third
                // arguments and plays the dash sound on entry. A ring effect appears 100 below the
                // boss at frames 2 and 10.
                if (patternFrame == -1) {
                    float x2 = GameObjectManager.player.pos.X;
                    if (x2 < 40) x2 = 40;
                    else if (x2 > 440) x2 = 440;
                    info.pos.X = x2;
                    info.pos.Y = -40;
                    info.iVal[1] = -9999;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(
                        mover.d2.BasicMover.create(90, 20, -0.48f, 0.4f), info);
                    info.movingFlag = true;
                    sound.SoundManager.playSE("mikado_out", true);
                }
                if (patternFrame == 2 || patternFrame == 10) {
                    EffectManager.effect("sandy_dash_wakka",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y + 100, 0,
                         new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                }
                // From frame 20 the delta is forced to 70 on every call and the lean is capped at
                // 60. Starting from the -100 set at entry, steps take it to -30, then 40, then
                // 110. The earlier clamp cuts 110 to 100 and this check cuts it to 60 with the
                // delta zeroed. A later step still adds 70, but the same call trims it back, so
                // every call ends with a lean of 60.
                if (patternFrame >= 20) {
                    info.iVal[1] = 70;
                    if (info.iVal[0] > 60) {
                        info.iVal[0] = 60;
                        info.iVal[1] = 0;
                    }
                }
                // At frame 65 a slow BasicMover along 270, the reverse of the entry angle, takes
                // over.
                if (patternFrame == 65) {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(
                        mover.d2.BasicMover.create(270, 0.1f, 0.005f, 1.5f), info);
                    info.movingFlag = true;
                }
                patternFrame++;
            } else if (pattern == WAIT) {
                // WAIT enters like APPROACH but without the X clamp, with a 30 / -0.12 mover, and
                // with ring effects at frames 5 and 12. At frame 25 it turns sideways.
                if (patternFrame == -1) {
                    
                    info.pos.X = GameObjectManager.player.pos.X;
                    info.pos.Y = -40;
                    info.iVal[1] = -9999;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(
                        mover.d2.BasicMover.create(90, 30, -0.12f, 0.1f), info);
                    info.movingFlag = true;
                }
                if (patternFrame == 5 || patternFrame == 12) {
                    EffectManager.effect("sandy_dash_wakka",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y + 100, 0,
                         new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                }
                if (patternFrame >= 20) {
                    info.iVal[1] = 70;
                    if (info.iVal[0] > 60) {
                        info.iVal[0] = 60;
                        info.iVal[1] = 0;
                    }
                }
                if (patternFrame == 25) {
                    MoverInfo.dispose(info.moverInfo);
                    // Past X 240 the sideways mover uses angle 180, otherwise angle 0, so it heads
                    // for whichever side of 240 the boss is not on, if 180 points toward smaller X
                    // as the NORMAL2 entry angles suggest.
                    if (info.pos.X > 240) {
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(180, 0.1f, 0.01f, 4), info);
                    } else {
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(0, 0.1f, 0.01f, 4), info);
                    }
                    info.movingFlag = true;
                }
                patternFrame++;
            } else if (pattern == STOP2) {
                // STOP2 only clears movingFlag on its first frame and then counts frames. It pairs
                // with the standing attacks 8, 14, 25 and 26.
                if (patternFrame == -1) {
                    if (info.movingFlag) {
                        info.movingFlag = false;
                    }
                }
                patternFrame++;
            } else if (pattern == BACK) {
                // BACK's first frame sets the lean delta to 80 against the current lean's sign:
                // -80 for a positive lean, +80 otherwise. This starts the sprite turning back
                // through the frames.
                if (patternFrame == -1) {
                    if (info.iVal[0] > 0) {
                        info.iVal[1] = -80;
                    } else {
                        info.iVal[1] = 80;
                    }
                    // The side is rerolled here too, so the edge-based pattern that follows BACK
                    // may start from either edge. BACK is forced by attack 1 at count 100, and
                    // attacks 10 and 11 map to it.
                    side = Util.randInt(1) == 0 ? RIGHT : LEFT;
                }
                if (patternFrame == 1) {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(
                        mover.d2.BasicMover.create(90, 1, -0.03f, 0.04f), info);
                    info.movingFlag = true;
                    info.iVal[1] = 50;
                }
                // At frame 1 comes a short wind-up along 90 with delta +50. At frame 19 the same
                // 270 dash with effects and sound as TAME and STOP follows.
                if (patternFrame == 19) {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(
                        mover.d2.BasicMover.create(270, 16, 0.12f, 30), info);
                    info.movingFlag = true;
                    EffectManager.effect("sandy_dash_wakka",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y - 100, 0,
                         new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                    EffectManager.effect("sandy_dash",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y - 150, 0,
                         new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                    sound.SoundManager.playSE("mikado_out", true);
                }
                patternFrame++;
            } else if (pattern == BACK2) {
                if (patternFrame == -1) {
                    // BACK2 picks its exit from the current X. Past 240 it uses angle 200 and
                    // marks side LEFT with delta +80. Otherwise it uses angle 340 and marks side
                    // RIGHT with delta -80.
                    if (info.pos.X > 240) {
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(200, 1, 0.2f, 25), info);
                        side = LEFT;
                        info.iVal[1] = 80;
                    } else {
                        info.moverInfo = MoverInfo.setMoverInfo(
                            mover.d2.BasicMover.create(340, 1, 0.2f, 25), info);
                        side = RIGHT;
                        info.iVal[1] = -80;
                    }
                }
                patternFrame++;
            }
            // Write-back happens after any pattern. A pattern id that matched no branch stores the
            // frame unchanged.
            info.iVal[9] = patternFrame;
            info.iVal[8] = side;
            






            // Off-screen test using the sprite's half-extents against the GameManager playfield.
            // div becomes 0 only when the whole image lies beyond one edge. For example, a
            // 100-wide image at X -60 has its right edge at -60 + 50 = -10 < 0. The stock 3, 2, 1
            // and 0 branches below set div back to 2 at once, so this result only stands on stock
            // 4.
            if(info.pos.X + info.image.width / 2f < 0 || info.pos.X - info.image.width / 2f > manager.GameManager.width ||
                 info.pos.Y + info.image.height / 2f < 0 || info.pos.Y - info.image.height / 2f >  manager.GameManager.height) {
                info.bounding.div = 0;
            } else {
                info.bounding.div = 2;
            }



            

            // Stock 4 attack script. Successors here: 1 leads to 2 or 3. 2 and 3 lead to each
            // other or to 4, 5, 7 or 16. 4 always leads to 11, and 7 and 16 always lead to the
            // winder attack 8. 8 leads to 9, 10 or 18, and 11 leads to 2 or 3. The remaining ids
            // go back to 2, 3 or 4.
            if(ShootingInfo.bossHpStock == 4) {

                int attack = info.iVal[5];
                // This setup branch only runs if danmakuActionFirst is still set here, which the
                // dialogue path above has already cleared. It starts attack 1 at count 0 without
                // waiting for count 60 or movingFlag, and it spawns no boss_field; on the dialogue
                // path that effect comes when the talk ends.
                if (info.danmakuActionFirst) {
                    //最初の行動を設定
                    info.danmakuActionFirst = false;
                    info.count = 0;
                    attack = 1;
                } else {

                    // A negative id means the previous attack ended on an earlier call. Its
                    // absolute value selects the successor list, and the pick indexes ra with
                    // Util.randInt(ra.Length - 1). Every table in this method uses that same form.
                    if (attack < 0) {
                        int index = Math.Abs(attack);
                        if(index == 1) {
                            int[] ra = { 2,3 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if(index == 2) {
                            int[] ra = { 3,4, 5, 7, 16 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 3) {
                            int[] ra = { 2, 4, 5, 7, 16 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 4) {
                            attack = 11;
                        } else if (index == 5) {
                            int[] ra = { 2, 3, 4 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 6) {
                            int[] ra = { 2, 3, 4 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 7) {
                            attack = 8;
                        } else if (index == 8) {
                            int[] ra = { 9,10,18 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 9) {
                            int[] ra = { 2, 3, 4 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 10) {
                            int[] ra = { 2, 3, 4 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 11) {
                            int[] ra = { 2, 3 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 16) {
                            attack = 8;
                        } else if (index == 18) {
                            int[] ra = { 2, 3, 4 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        }
                        // Maps the new attack to a movement pattern: 2 to PUDDLE, 3 to NORMAL2, 4
                        // to APPROACH, 5 and 6 to TAME, 7 and 16 to DASH, 8 to STOP2, 9 and 18 to
                        // STOP, and 10 and 11 to BACK. Attack 1 is never picked from a table and
                        // sets its pattern directly.
                        if (attack == 2) {
                            info.iVal[7] = PUDDLE;
                        } else if (attack == 3) {
                            info.iVal[7] = NORMAL2;
                        } else if (attack == 4) {
                            info.iVal[7] = APPROACH;
                        } else if (attack == 5 || attack == 6) {
                            info.iVal[7] = TAME;
                        } else if (attack == 7 || attack == 16) {
                            info.iVal[7] = DASH;
                        } else if(attack == 8) {
                            info.iVal[7] = STOP2;
                        }else if (attack == 9 || attack == 18) {
                            info.iVal[7] = STOP;
                        } else if (attack == 10 || attack == 11) {
                            info.iVal[7] = BACK;
                        }
                        // Resetting the pattern frame to -1 restarts the pattern even when the
                        // same id is picked again. The pattern code has already run on this call,
                        // so the pattern's first-frame setup happens on the next call. Meanwhile
                        // the attack body below already runs now with count 0, so pattern frames
                        // run slightly behind count.
                        info.iVal[9] = -1;
                        info.count = 0;
                    }

                    // time1 is the count at which the long stream attacks stop firing (count <
                    // time1), and time2 is the count at which they end. Both stay 0 for attacks
                    // that never read them. With these values, TAME attacks fire from count 31 to
                    // 519 and end at 570, STOP attacks fire from 31 to 219 and end at 260, and
                    // DASH attacks fire from 31 to 219 and end at 240.
                    int danmaku5_time1 = 0;
                    int danmaku5_time2 = 0;
                    if(attack == 5 || attack == 6) {
                        danmaku5_time1 = 520;
                        danmaku5_time2 = 570;
                    } else if (attack == 9 || attack == 18) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 260;
                    } else if (attack == 7 || attack == 16) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 240;
                    }



                    // Opening attack, with no bullets. At count 1 the tame effect, owned by info,
                    // starts along with its sound. At count 100 BACK is forced, and at 180 the
                    // attack ends.
                    if (attack == 1) {
                        if (info.count == 1) {
                           EffectManager.effect("tame",
                              manager.GameManager.x + info.pos.X,
                               manager.GameManager.y + info.pos.Y, 0,
                              new Vector3(0,0,0), new Vector3(0, 0, 0), info);
                            sound.SoundManager.playSE("power_tame", true);
                        } else if (info.count == 100) {
                            // Writing iVal[7] and iVal[9] here starts BACK on the next call
                            // without going through the successor tables.
                            info.iVal[7] = BACK;
                            info.iVal[9] = -1;
                        }else if (info.count == 180) {
                            attack *= -1;
                        }
                    } else if (attack == 2) {
                        // Attack 2 runs under PUDDLE. Three target markers appear 0..150 below the
                        // boss at counts 10, 19 and 28. In each pair the first number plus the
                        // creation count is always 43 (10+33, 19+24, 28+15), and the second number
                        // is the first plus 32.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 150), 33, 65);
                        }
                        if (info.count == 19) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 150), 24, 56);
                        }
                        if (info.count == 28) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 150), 15, 47);
                        }
                        // Ring volleys come at counts 60, 66, 72, 78, 84, 90 and 96, the multiples
                        // of 6 in 55..100. Each volley has 24 vb2_blue bullets at speed 5.5,
                        // spaced 360 / 23 ≈ 15.65 degrees apart.
                        if (info.count >= 55 && info.count <= 100 && info.count % 6 == 0) {
                            float range = 360;
                            int num = 24;
                            // At count 60 the ring centre fVal[5] is aimed at the player. Later
                            // volleys turn it 2.5 degrees, upward for side LEFT and downward
                            // otherwise, so PUDDLE's entry side decides the direction of the
                            // spiral.
                            if (info.count == 60) info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y,
                                GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                            else if (side == LEFT) info.fVal[5] += 2.5f;
                            else info.fVal[5] -= 2.5f;

                            // The first bullet sits half the range (180 degrees) before the
                            // centre, and bullet i adds i × range / (num - 1).
                            float deg1 = info.fVal[5] - range / 2;
                            for (int i = 0; i < num; i++) {
                                sound.SoundManager.playSE("bullet2", true);
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y,
                                    mover.d2.BasicMover.create(deg1 + range / (num - 1) * i, 5.5f),
                                    "vb2_blue");
                            }
                        }
                        // The attack ends at 150, well after the last volley at 96, so the boss
                        // follows PUDDLE's jump for a while without firing.
                        if (info.count == 150) attack *= -1;

                    } else if (attack == 3) {
                        // Attack 3 runs under NORMAL2 and fires nothing itself. Four markers
                        // appear 0..250 below the boss at counts 15, 24, 33 and 42, each with
                        // first argument plus count equal to 57. The attack ends at 70.
                        if (info.count == 15) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 250), 42, 74);
                        }
                        if (info.count == 24) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 250), 33, 65);
                        }
                        if (info.count == 33) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 250), 24, 56);
                        }
                        if (info.count == 42) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 250), 15, 47);
                        }

                        if (info.count == 70) attack *= -1;
                    } else if (attack == 4) {
                        // Attack 4 runs under APPROACH. On every 5th count from 30 to 300 (55
                        // releases) a SandyBakurai is created from the boss position with a random
                        // value in 240..300, another in 10..50, and 10.
                        if (info.count >= 30 && info.count <= 300 && info.count % 5 == 0) {
                            sound.SoundManager.playSE("sandy_bakurai", true);
                            SandyBakurai.create(info.pos.X, info.pos.Y, Util.randFloat(240, 300), Util.randFloat(10, 50), 10);
                        }
                        if (info.count == 300) attack *= -1;
                    } else if (attack == 5 || attack == 9 || attack == 16) {
                        // Aimed stream shared by attacks 5, 9 and 16, which run under TAME, STOP
                        // and DASH. The counter iVal[10] starts at 23 and rises once per call from
                        // count 31. The first increment to 24 fires at once, and the sound plays
                        // only at 24.
                        if (info.count == 1) {
                            info.iVal[10] = 23; // 0:発射しない
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10] = info.iVal[10] + 1;
                            if (info.iVal[10] == 24) {
                                sound.SoundManager.playSE("bullet1", true);
                            }
                            // Counter values 24..30 each fire one pinkBullet at speed 6.5, aimed
                            // at the player with up to 6 degrees of random error. After 30 the
                            // counter drops to 0, giving 23 quiet calls, so each 30-call cycle is
                            // a 7-shot burst until count reaches time1.
                            if (info.iVal[10] > 23) {
                                 BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                    info.pos.X, info.pos.Y,
                                    mover.d2.BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y,
                                        GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + Util.randFloat(-6, 6), 6.5f),
                                    "pinkBullet");
                                if (info.iVal[10] > 29) info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;


                    } else if (attack == 6 || attack == 7 || attack == 18 ) {
                        // Rotating ring shared by attacks 6, 7 and 18. The count-0 setup works
                        // because the selection above zeroes count on the same call. Setting the
                        // counter to 100 makes the first ring fire at count 31, and iVal[11] fixes
                        // the turn direction for the whole attack.
                        if (info.count == 0) {
                            info.fVal[5] = 0;
                            info.iVal[10] = 100; // 発射カウンター
                            info.iVal[11] = Util.randInt(1) == 0 ? 0 : 1; // 回転向き
                        }
                        // After the first ring, a ring fires whenever the counter passes 20, i.e.
                        // every 21 calls. Each ring turns 3.32 degrees from the last and holds 32
                        // mb1_blue bullets at speed 5.5, spaced 360 / 31 ≈ 11.6 degrees apart.
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 20) {
                                sound.SoundManager.playSE("bullet2", true);
                                float range = 360,
                                    num = 32;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 3.32f;
                                } else {
                                    info.fVal[5] -= 3.32f;
                                }
                                float deg1 = info.fVal[5] - range / 2;
                                for (int i = 0; i < num; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range / (num - 1) * i, 5.5f),
                                        "mb1_blue");
                                }
                                info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;

                    } else if (attack == 8) {
                        // Attack 8 runs under STOP2. At count 1 the raikyu_emitter effect and a
                        // sound start. A ticking sound plays at counts 24 and 30, the multiples of
                        // 6 in 20..32.
                        if (info.count == 1) {
                            EffectManager.effect("raikyu_emitter",
                                manager.GameManager.x + info.pos.X,
                                 manager.GameManager.y + info.pos.Y, 0,
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                            sound.SoundManager.playSE("sandy_winder2", true);
                        }
                        // These ticks lead into count 30, when the two winder effects appear.
                        if(info.count >= 20 && info.count <= 32 && info.count %6 == 0) {
                            sound.SoundManager.playSE("sandy_winder1", true);
                        }
                        if (info.count == 30) {
                            // Two SandyWinderEffect objects are placed 80 to each side of the boss
                            // and 80 above it, each also given the boss X. The fourth argument is
                            // 1 on this stock (2, 3, 4 and 5 on the later stocks), and the last
                            // argument is 0 for the left one and 1 for the right. The attack ends
                            // at 240.
                            SandyWinderEffect.create(
                                info.pos.X - 80, info.pos.Y - 80,
                                info.pos.X, 1, 0);
                            SandyWinderEffect.create(
                                info.pos.X +80, info.pos.Y - 80,
                                info.pos.X, 1, 1);
                        }
                        if (info.count == 240) attack *= -1;

                    } else if (attack == 10) {
                        //１：なにもしない
                        if (info.count == 100) attack *= -1;

                    } else if (attack == 11) {
                        //１：様子見
                        if (info.count == 100) attack *= -1;
                    }
                }
                // Stored on every call. A finished attack stays negative until the next call picks
                // its successor.
                info.iVal[5] = attack;
            } else if (ShootingInfo.bossHpStock == 3) {
                // From stock 3 on, div is set to 2 on every call, which overrides the off-screen
                // result computed above.
                info.bounding.div = 2;
                int attack = info.iVal[5];
                // When danmakuActionFirst is set on this stock, the setup waits until count is at
                // least 60 and movingFlag is false. It then starts attack 1 from count 0 with a
                // new boss_field effect in oVal[0]. Until then the attack id is stored back
                // unchanged.
                if (info.danmakuActionFirst) {
                    if (info.count >= 60 && info.movingFlag == false) {
                        //最初の行動を設定
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        attack = 1;
                        info.oVal[0] = EffectManager.effect("boss_field",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y, 0,
                        new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                    }
                } else {

                    // Successors on stock 3: 1 and 11 lead to 2, 3, 12 or 13. The PUDDLE attacks 2
                    // and 12 lead to 3, 4, 5, 7, 13, 16 or 17. The NORMAL2 attacks 3 and 13 lead
                    // to 2, 4, 5, 7, 12, 16 or 17. 4 leads to 14 or 11, 14 leads to 11, and 7, 16
                    // and 17 lead to 8. 8 leads to 9, 10, 18 or 19, and the rest lead to 2, 3, 4,
                    // 12 or 13.
                    if (attack < 0) {
                        int index = Math.Abs(attack);
                        if (index == 1) {
                            int[] ra = { 2, 3, 12, 13 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 2) {
                            int[] ra = { 3, 4, 5, 7, 13, 16, 17 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 3) {
                            int[] ra = { 2, 4, 5, 7, 12, 16, 17 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 4) {
                            int[] ra = { 14, 11 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 5) {
                            int[] ra = { 2, 3, 4, 12, 13 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 6) {
                            int[] ra = { 2, 3, 4, 12, 13 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 7) {
                            attack = 8;
                        } else if (index == 8) {
                            int[] ra = { 9, 10, 18, 19 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 9) {
                            int[] ra = { 2, 3, 4, 12, 13 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 10) {
                            int[] ra = { 2, 3, 4, 12, 13 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 11) {
                            int[] ra = { 2, 3, 12, 13 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 12) {
                            int[] ra = { 3, 4, 5, 7, 13, 16, 17 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 13) {
                            int[] ra = { 2, 4, 5, 7, 12, 16, 17 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 14) {
                            attack = 11;
                        } else if (index == 15) {
                            int[] ra = { 2, 3, 4, 12, 13 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 16) {
                            attack = 8;
                        }  else if (index == 17) {
                            attack = 8;
                        } else if (index == 18) {
                            int[] ra = { 2, 3, 4, 12, 13 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 19) {
                            int[] ra = { 2, 3, 4, 12, 13 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        }
                        // New on this stock: 12 shares PUDDLE with 2 and 13 shares NORMAL2 with 3.
                        // 15 joins the TAME group, 17 the DASH group, 14 the STOP2 group and 19
                        // the STOP group.
                        if (attack == 2 || attack == 12) {
                            info.iVal[7] = PUDDLE;
                        } else if (attack == 3 || attack == 13) {
                            info.iVal[7] = NORMAL2;
                        } else if (attack == 4 ) {
                            info.iVal[7] = APPROACH;
                        } else if (attack == 5 || attack == 6 || attack == 15) {
                            info.iVal[7] = TAME;
                        } else if (attack == 7 || attack == 16 || attack == 17) {
                            info.iVal[7] = DASH;
                        } else if (attack == 8 || attack == 14) {
                            info.iVal[7] = STOP2;
                        } else if (attack == 9 || attack == 18 || attack == 19) {
                            info.iVal[7] = STOP;
                        } else if (attack == 10 || attack == 11) {
                            info.iVal[7] = BACK;
                        }

                        info.iVal[9] = -1;
                        info.count = 0;
                    }

                    // The time windows gain 15 (TAME), 19 (STOP) and 17 (DASH), matching the
                    // pattern mapping above.
                    int danmaku5_time1 = 0;
                    int danmaku5_time2 = 0;
                    if (attack == 5 || attack == 6 || attack == 15) {
                        danmaku5_time1 = 520;
                        danmaku5_time2 = 570;
                    } else if (attack == 9 || attack == 18 || attack == 19) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 260;
                    } else if (attack == 7 || attack == 16 || attack == 17) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 240;
                    }



                    // Same opening as on stock 4: tame effect at count 1, BACK at 100, end at 180.
                    if (attack == 1 ) {
                        if (info.count == 1) {
                            EffectManager.effect("tame",
                               manager.GameManager.x + info.pos.X,
                                manager.GameManager.y + info.pos.Y, 0,
                               new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            sound.SoundManager.playSE("power_tame", true);
                        } else if (info.count == 100) {
                            info.iVal[7] = BACK;
                            info.iVal[9] = -1;
                        } else if (info.count == 180) {
                            attack *= -1;
                        }
                    } else if (attack == 2) {
                        // Markers now lie 0..200 below the boss and sum to 38 with their creation
                        // counts (10+28, 19+19, 28+10). The first sweep fires at counts 56, 63, 70
                        // and 77, the multiples of 7 in 55..80, at speed 6. It is aimed at the
                        // player at 56 and then turned 2.5 degrees, downward for side LEFT, the
                        // opposite of stock 4.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 200), 28, 60);
                        }
                        if (info.count == 19) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 200), 19, 51);
                        }
                        if (info.count == 28) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 200), 10, 42);
                        }
                        if (info.count >= 55 && info.count <= 80 && info.count % 7 == 0) {
                            float range1 = 360;
                            int num1 = 24;
                            if (info.count == 56) info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y,
                                GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                            else if (side == LEFT) info.fVal[5] -= 2.5f;
                            else info.fVal[5] += 2.5f;
                            sound.SoundManager.playSE("bullet2", true);

                            float deg1 = info.fVal[5] - range1 / 2;
                            for (int i = 0; i < num1; i++) {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y,
                                    mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6f),
                                    "vb2_blue");
                            }
                        }
                        // The second sweep fires at 84, 91, 98 and 105, keeping its angle in
                        // fVal[6]. It starts 6.5 degrees off the first sweep's last angle and
                        // turns the opposite way, so the two sweeps cross.
                        if (info.count >= 84 && info.count <= 110 && info.count % 7 == 0) {
                            float range1 = 360;
                            int num1 = 24;
                            if (info.count == 84) {
                                if (side == LEFT) info.fVal[6] = info.fVal[5] + 6.5f;
                                else info.fVal[6] = info.fVal[5] - 6.5f;
                            } else if (side == LEFT) info.fVal[6] += 2.5f;
                            else info.fVal[6] -= 2.5f;
                            sound.SoundManager.playSE("bullet2", true);

                            float deg1 = info.fVal[6] - range1 / 2;
                            for (int i = 0; i < num1; i++) {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y,
                                    mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6f),
                                    "vb2_blue");
                            }
                        }
                        if (info.count == 150) attack *= -1;
                    } else if (attack == 12) {
                        // Attack 12 also runs under PUDDLE with attack 2's markers, but it sprays
                        // instead of ringing. At count 50, fVal[5] is set to the player's
                        // direction minus 60. fVal[6] and iVal[10] are zeroed there, and fVal[6]
                        // is then redrawn for every bullet.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 200), 28, 60);
                        }
                        if (info.count == 19) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 200), 19, 51);
                        }
                        if (info.count == 28) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 200), 10, 42);
                        }

                        float range = 120;
                        if (info.count == 50) {
                            info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y,
                                GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - range / 2;
                            info.fVal[6] = 0;
                            info.iVal[10] = 0;
                        }
                        // On each call from 55 to 80 (26 calls) one vb1_blue bullet, drawn in add
                        // mode, leaves at a random offset of 0..120 from fVal[5]. So every shot
                        // falls within 60 degrees either side of where the player was at count 50.
                        // Each bullet's mover chains two BasicMovers built with the same angle.
                        if(info.count >= 55 && info.count <= 80) {
                            sound.SoundManager.playSE("bullet3", true);
                            for(int i = 0; i < 1; i++) {
                                info.fVal[6] = Util.randFloat(0, range);
                                MoverInfo m = mover.Mover.create();
                                m.handler.add(m, mover.d2.BasicMover.create(info.fVal[5]
                                    + info.fVal[6], 8, -0.3f, 0.6f, 1, 35));
                                m.handler.add(m, mover.d2.BasicMover.create(info.fVal[5]
                                    + info.fVal[6], 0.6f, 0.3f, 16));
                                GameObjectInfo b = BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                    info.pos.X, info.pos.Y, m, "vb1_blue");
                                b.image.addMode = true;
                            }
                        }
                        if (info.count == 150) attack *= -1;



                    }else if (attack == 3) {
                        // Attack 3 on this stock: markers 0..300 below the boss at counts 15, 24,
                        // 33 and 42, each summing to 52 with its count. The attack ends at 70.
                        if (info.count == 15) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 300), 37, 69);
                        }
                        if (info.count == 24) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 300), 28, 60);
                        }
                        if (info.count == 33) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 300), 19, 51);
                        }
                        if (info.count == 42) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 300), 10, 42);
                        }

                        if (info.count == 70) attack *= -1;
                    } else if(attack == 13) {
                        // Attack 13 runs under NORMAL2 and fires lasers at random gaps. At count 2
                        // the gap counter gets Util.randInt(10, 18) and then drops by one per
                        // call. Whenever it is at or below 0 between counts 5 and 50, a
                        // LazerBullet fires along 90 and the gap is redrawn from Util.randInt(5,
                        // 18). Each laser has screenDeathFlag cleared and is drawn in add mode.
                        if(info.count == 2) {
                            info.iVal[10] = Util.randInt(10, 18);
                        }
                        info.iVal[10]--;
                        if(info.count >= 5 && info.count <= 50 && info.iVal[10] <= 0) {

                            GameObjectInfo gInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(),
                                info.pos.X, info.pos.Y,90, 2,0.3f,16,"vb1_red",0.1f);
                            gInfo.screenDeathFlag = false;
                            gInfo.image.addMode = true;

                            sound.SoundManager.playSE("bullet1", true);

                            info.iVal[10] = Util.randInt(5, 18);
                        }
                        if (info.count == 70) attack *= -1;
                    } else if (attack == 4) {
                        // Same timing as stock 4 (every 5th count from 30 to 300, 55 releases).
                        // The ranges are 230..310 and 10..80, and the last argument is 15.
                        if (info.count >= 30 && info.count <= 300 && info.count % 5 == 0) {
                            sound.SoundManager.playSE("sandy_bakurai", true);
                            SandyBakurai.create(info.pos.X, info.pos.Y, Util.randFloat(230, 310), Util.randFloat(10, 80), 15);
                        }
                        if (info.count == 300) attack *= -1;
                    } else if (attack == 5 || attack == 9 || attack == 16) {
                        // The aimed stream on this stock starts its counter at 18. Values 19..24
                        // each fire a pinkBullet at speed 8 with up to 10 degrees of error. After
                        // 24 the counter drops to 0 for 18 quiet calls, giving 6-shot bursts every
                        // 24 calls.
                        if (info.count == 1) {
                            info.iVal[10] = 18; // 0:発射しない
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10] = info.iVal[10] + 1;
                            if (info.iVal[10] == 19) {
                                sound.SoundManager.playSE("bullet1", true);
                            }
                            if (info.iVal[10] > 18) {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y,
                                    mover.d2.BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y,
                                        GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + Util.randFloat(-10, 10), 8),
                                    "pinkBullet");
                                if (info.iVal[10] > 23) info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;


                    } else if (attack == 6 || attack == 7 || attack == 18) {
                        // Rings fire whenever the counter passes 15, every 16 calls. Each ring
                        // turns 2.32 degrees in the direction held in iVal[11] and holds 32
                        // mb1_blue bullets at speed 5.5.
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 15) {
                                float range1 = 360,
                                     num1 = 32;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 2.32f;
                                } else {
                                    info.fVal[5] -= 2.32f;
                                }
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 5.5f),
                                        "mb1_blue");
                                }
                                info.iVal[10] = 0;
                            }
                        }
                        if (info.count == danmaku5_time2) attack *= -1;


                    } else if (attack == 15 || attack == 17 || attack == 19) {
                        // Twin rings for attacks 15, 17 and 19: a blue ring around fVal[5] and a
                        // red ring around fVal[6]. They start at +1.62 and -1.62 and turn 2.22
                        // degrees per firing in opposite directions, so they mirror each other.
                        // Each ring holds 16 bullets spaced 360 / 15 = 24 degrees apart. The first
                        // pair fires at count 31, because the counter starts at 100, and then
                        // every 19 calls.
                        if (info.count == 0) {
                            info.fVal[5] = 1.62f;
                            info.fVal[6] = -1.62f;
                            info.iVal[10] = 100; // 発射カウンター
                            info.iVal[11] = Util.randInt(1) == 0 ? 0 : 1; // 回転向き
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 18) {
                                float range1 = 360,
                                    num1 = 16;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 2.22f;
                                    info.fVal[6] -= 2.22f;
                                } else {
                                    info.fVal[5] -= 2.22f;
                                    info.fVal[6] += 2.22f;
                                }
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 5.5f),
                                        "mb1_blue");
                                }
                                deg1 = info.fVal[6] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 5.5f),
                                        "mb1_red");
                                }
                                info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;

                    } else if(attack == 8 || attack == 14) {
                        // Attacks 8 and 14 share the winder script, here with 2 as the fourth
                        // winder argument and an end at 210. They differ only in what follows: 8
                        // leads to 9, 10, 18 or 19, while 14 always leads to 11.
                        if (info.count == 1) {
                            EffectManager.effect("raikyu_emitter",
                                manager.GameManager.x + info.pos.X,
                                 manager.GameManager.y + info.pos.Y, 0,
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                            sound.SoundManager.playSE("sandy_winder2", true);
                        }
                        if (info.count >= 20 && info.count <= 32 && info.count % 6 == 0) {
                            sound.SoundManager.playSE("sandy_winder1", true);
                        }
                        if (info.count == 30) {
                            SandyWinderEffect.create(
                                info.pos.X - 80, info.pos.Y - 80,
                                info.pos.X, 2, 0);
                            SandyWinderEffect.create(
                                info.pos.X + 80, info.pos.Y - 80,
                                info.pos.X, 2, 1);
                        }
                        if (info.count == 210) attack *= -1;

                    } else if (attack == 10) {
                        //１：なにもしない
                        if (info.count == 100) attack *= -1;

                    } else if (attack == 11) {
                        //１：様子見
                        if (info.count == 100) attack *= -1;
                    }
                }
                info.iVal[5] = attack;
            }else if (ShootingInfo.bossHpStock == 2) {
                // Stock 2 keeps stock 3's setup and overrides div to 2 in the same way.
                info.bounding.div = 2;
                int attack = info.iVal[5];
                if (info.danmakuActionFirst) {
                    if (info.count >= 60 && info.movingFlag == false) {
                        //最初の行動を設定
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        attack = 1;
                        info.oVal[0] = EffectManager.effect("boss_field",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y, 0,
                        new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                    }
                } else {

                    // Successors on stock 2: 1 and 11 lead to 2, 3, 12, 13 or 24. 2, 12 and 24
                    // lead to 3, 4, 7, 13, 17, 20, 21 or 22. 3 and 13 lead to 2, 4, 7, 12, 17, 20,
                    // 21, 22 or 24. 4 leads to 14 or 11, and 14 and 20 lead to 11. 7, 16, 17 and
                    // 22 lead to 8. 8 leads to 10, 18, 19 or 23, and the rest lead to 2, 3, 4, 12,
                    // 13, 20 or 24.
                    if (attack < 0) {
                        int index = Math.Abs(attack);
                        if (index == 1) {
                            int[] ra = { 2, 3, 12, 13, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 2) {
                            int[] ra = { 3, 4, 7, 13, 17, 21, 20, 22 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 3) {
                            int[] ra = { 2, 4, 7, 12, 17, 21, 20, 22, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 4) {
                            int[] ra = { 14, 11 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 5) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 6) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 7) {
                            attack = 8;
                        } else if (index == 8) {
                            int[] ra = { 10, 18, 19, 23 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 9) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 10) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 11) {
                            int[] ra = { 2, 3, 12, 13, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 12) {
                            int[] ra = { 3, 4, 7, 13, 17, 21, 20, 22 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 13) {
                            int[] ra = { 2, 4, 7, 12, 17, 21, 20, 22, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 14) {
                            attack = 11;
                        } else if (index == 15) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 16) {
                            attack = 8;
                        } else if (index == 17) {
                            attack = 8;
                        } else if (index == 18) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 19) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 20) {
                            attack = 11;
                        } else if (index == 21) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 22) {
                            attack = 8;
                        } else if (index == 23) {
                            
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        }else if (index == 24) {
                            int[] ra = { 3, 4, 7, 13, 17, 21, 20, 22 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        }
                        // New mappings on this stock: 24 runs under PUDDLE, 20 under APPROACH, 21
                        // under TAME, 22 under DASH and 23 under STOP.
                        if (attack == 2 || attack == 12 || attack == 24 ) {
                            info.iVal[7] = PUDDLE;
                        } else if (attack == 3 || attack == 13) {
                            info.iVal[7] = NORMAL2;
                        } else if (attack == 4 || attack == 20) {
                            info.iVal[7] = APPROACH;
                        } else if (attack == 5 || attack == 6 || attack == 15 || attack == 21) {
                            info.iVal[7] = TAME;
                        } else if (attack == 7 || attack == 16 || attack == 17 || attack == 22) {
                            info.iVal[7] = DASH;
                        } else if (attack == 8 || attack == 14) {
                            info.iVal[7] = STOP2;
                        } else if (attack == 9 || attack == 18 || attack == 19 ||attack == 23) {
                            info.iVal[7] = STOP;
                        } else if (attack == 10 || attack == 11) {
                            info.iVal[7] = BACK;
                        }

                        info.iVal[9] = -1;
                        info.count = 0;
                    }

                    int danmaku5_time1 = 0;
                    int danmaku5_time2 = 0;
                    if (attack == 5 || attack == 6 || attack == 15 || attack == 21) {
                        danmaku5_time1 = 520;
                        danmaku5_time2 = 570;
                    } else if (attack == 9 || attack == 18 || attack == 19 || attack == 23) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 260;
                    } else if (attack == 7 || attack == 16 || attack == 17 || attack == 22) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 240;
                    }



                    if (attack == 1 ) {
                        if (info.count == 1) {
                            EffectManager.effect("tame",
                               manager.GameManager.x + info.pos.X,
                                manager.GameManager.y + info.pos.Y, 0,
                               new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            sound.SoundManager.playSE("power_tame", true);
                        } else if (info.count == 100) {
                            info.iVal[7] = BACK;
                            info.iVal[9] = -1;
                        } else if (info.count == 180) {
                            attack *= -1;
                        }
                    } else if (attack == 2) {
                        // Four markers at counts 10, 17, 24 and 31, with depth ranges growing from
                        // 50..200 to 50..260, each summing to 38 with its count. Rings then fire
                        // on even counts in three bursts: 56..64 and 106..114 around fVal[5], and
                        // 80..90 around fVal[6]. All use 24 vb2_blue bullets at speed 6.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 200), 28, 60);
                        }
                        if (info.count == 17) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 220), 21, 53);
                        }
                        if (info.count == 24) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 240), 14, 46);
                        }
                        if (info.count == 31) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 260), 7, 39);
                        }
                        if (info.count >= 55 && info.count <= 65 || info.count >= 105 && info.count <= 115) {
                            if (info.count % 2 == 0) {
                                float range1 = 360;
                                int num1 = 24;
                                if (info.count == 56) info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y,
                                    GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                                else if (info.count == 106) {
                                    if (side == LEFT) info.fVal[5] = info.fVal[6] - 5.5f;
                                    else info.fVal[5] = info.fVal[6] + 5.5f;
                                } else if (side == LEFT) info.fVal[5] -= 1.75f;
                                else info.fVal[5] += 1.75f;
                                sound.SoundManager.playSE("bullet2", true);

                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                       info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6f),
                                        "vb2_blue");
                                }
                            }
                        }
                        // The middle burst starts 5.5 degrees off fVal[5] and turns 1.75 per ring
                        // against the outer bursts. At 106 the third burst restarts 5.5 degrees
                        // off the middle burst's last angle on the other side, so the three bursts
                        // zigzag.
                        if (info.count >= 80 && info.count <= 90 && info.count % 2 == 0) {
                            float range1 = 360;
                            int num1 = 24;
                            if (info.count == 80) {
                                if (side == LEFT) info.fVal[6] = info.fVal[5] + 5.5f;
                                else info.fVal[6] = info.fVal[5] - 5.5f;
                            } else if (side == LEFT) info.fVal[6] += 1.75f;
                            else info.fVal[6] -= 1.75f;
                            sound.SoundManager.playSE("bullet2", true);

                            float deg1 = info.fVal[6] - range1 / 2;
                            for (int i = 0; i < num1; i++) {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y,
                                    mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6f),
                                    "vb2_blue");
                            }
                        }
                        if (info.count == 150) attack *= -1;
                    } else if (attack == 12) {
                        // Same markers as attack 2 on this stock, then the fan spray of stock 3's
                        // attack 12 at two bullets per call. That gives 52 bullets over counts
                        // 55..80, within 60 degrees either side of the count-50 aim.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 200), 28, 60);
                        }
                        if (info.count == 17) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 220), 21, 53);
                        }
                        if (info.count == 24) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 240), 14, 46);
                        }
                        if (info.count == 31) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 260), 7, 39);
                        }

                        float range = 120;
                        if (info.count == 50) {
                            info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y,
                                GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - range / 2;
                            info.fVal[6] = 0;
                            info.iVal[10] = 0;
                        }
                        // Two draws of fVal[6] per call. Each bullet gets its own random offset,
                        // and fVal[6] is left holding the last one.
                        if (info.count >= 55 && info.count <= 80) {
                            sound.SoundManager.playSE("bullet3", true);
                            for (int i = 0; i < 2; i++) {
                                info.fVal[6] = Util.randFloat(0, range);
                                MoverInfo m = mover.Mover.create();
                                m.handler.add(m, mover.d2.BasicMover.create(info.fVal[5]
                                    + info.fVal[6], 8, -0.3f, 0.6f, 1, 35));
                                m.handler.add(m, mover.d2.BasicMover.create(info.fVal[5]
                                    + info.fVal[6], 0.6f, 0.3f, 16));
                                GameObjectInfo b = BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                    info.pos.X, info.pos.Y, m, "vb1_blue");
                                b.image.addMode = true;
                            }
                        }
                        if (info.count == 150) attack *= -1;



                    }else if(attack == 24) {
                        // Attack 24 runs under PUDDLE. After the same markers, two red bullets
                        // leave on every call from count 35 to 100 (132 in all), with sound only
                        // on even counts.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 200), 28, 60);
                        }
                        if (info.count == 17) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 220), 21, 53);
                        }
                        if (info.count == 24) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 240), 14, 46);
                        }
                        if (info.count == 31) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 260), 7, 39);
                        }
                        if (info.count >= 35 && info.count <= 100 ) {

                            if (info.count %2 == 0) {
                                sound.SoundManager.playSE("bullet3", true);
                            }

                            for(int i = 0; i < 2; i++) {
                                //ランダムスピード
                                MoverInfo m1 = mover.Mover.create();
                                // The three-step chain for each bullet: first a BasicMover at a
                                // random angle in 190..350 with a random 6..10 and a random last
                                // argument in 30..120. Then StopMover(8), and then a BasicMover
                                // built from the player object. Attacks 21, 22 and 23 use the same
                                // chain.
                                m1.handler.add(m1, mover.d2.BasicMover.create(Util.randFloat(190, 350), Util.randFloat(6, 10), -0.1f, 1, 2, Util.randInt(30, 120)));
                                m1.handler.add(m1, mover.d2.StopMover.create(8));
                                m1.handler.add(m1, mover.d2.BasicMover.create(GameObjectManager.player, 1, 0.5f, 12));
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y, m1, "vb1_red", 255, 255, 255);
                            }
                        }
                        if (info.count == 150) attack *= -1;
                    } else if (attack == 3) {
                        // Attack 3 on this stock: five markers 7 counts apart from 15 to 43,
                        // placed 50..320 below the boss, each summing to 50 with its count.
                        if (info.count == 15) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 320), 35, 67);
                        }
                        if (info.count == 22) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 320), 28, 60);
                        }
                        if (info.count == 29) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 320), 21, 53);
                        }
                        if (info.count == 36) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 320), 14, 46);
                        }
                        if (info.count == 43) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 320), 7, 39);
                        }

                        if (info.count == 70) attack *= -1;
                    } else if(attack == 13) {
                        // Laser gaps are shorter than on stock 3: the first wait and every later
                        // gap are drawn from Util.randInt(5, 13).
                        if(info.count == 2) {
                            info.iVal[10] = Util.randInt(5, 13);
                        }
                        info.iVal[10]--;
                        if(info.count >= 5 && info.count <= 50 && info.iVal[10] <= 0) {

                            GameObjectInfo gInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(),
                                info.pos.X, info.pos.Y,90, 2,0.3f,16,"vb1_red",0.1f);
                            gInfo.screenDeathFlag = false;
                            gInfo.image.addMode = true;

                            sound.SoundManager.playSE("bullet1", true);
                            info.iVal[10] = Util.randInt(5, 13);
                        }
                        if (info.count == 70) attack *= -1;
                    } else if (attack == 4) {
                        // Every 3rd count from 30 to 300 (91 releases), with ranges 220..320 and
                        // 10..100 and a last argument of 20.
                        if (info.count >= 30 && info.count <= 300 && info.count % 3 == 0) {
                            sound.SoundManager.playSE("sandy_bakurai", true);
                            SandyBakurai.create(info.pos.X, info.pos.Y, Util.randFloat(220, 320), Util.randFloat(10, 100), 20);
                        }
                        if (info.count == 300) attack *= -1;
                    } else if (attack == 20) {
                        // Attack 20 runs under APPROACH. At count 30, eight markers are scattered
                        // at random over X 40..440 and Y 280..520, each with 10 and 42. It ends at
                        // 50 and is always followed by 11.
                        if(info.count == 30) {
                            for (int i = 0; i < 8; i++) {
                                SandyTargetEffect.create(Util.randFloat(40, 440), Util.randFloat(280, 520), 10, 42);
                            }
                        }
                        if (info.count == 50) attack *= -1;
                    } else if (attack == 5 || attack == 9 || attack == 16) {
                        // Same aimed stream as stock 4: 7-shot bursts at speed 6.5 every 30 calls.
                        if (info.count == 1) {
                            info.iVal[10] = 23; // 0:発射しない
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10] = info.iVal[10] + 1;
                            if (info.iVal[10] == 24) {
                                sound.SoundManager.playSE("bullet1", true);
                            }
                            if (info.iVal[10] > 23) {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y,
                                    mover.d2.BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y,
                                        GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + Util.randFloat(-6, 6), 6.5f),
                                    "pinkBullet");
                                if (info.iVal[10] > 29) info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;


                    } else if (attack == 6 || attack == 7 || attack == 18 ) {
                        // Rings fire every 11 calls (counter past 10), turning 2 degrees each
                        // time, with 32 bullets at speed 6.
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 10) {
                                float range1 = 360,
                                    num1 = 32;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 2;
                                } else {
                                    info.fVal[5] -= 2;
                                }
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6f),
                                        "mb1_blue");
                                }
                                info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;

                    } else if (attack == 15 || attack == 17 || attack == 19) {
                        // Twin rings every 11 calls, turning 1.8 degrees each in opposite
                        // directions, at speed 6.
                        if (info.count == 0) {
                            info.fVal[5] = 1.62f;
                            info.fVal[6] = -1.62f;
                            info.iVal[10] = 100; // 発射カウンター
                            info.iVal[11] = Util.randInt(1) == 0 ? 0 : 1; // 回転向き
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 10) {
                                float range1 = 360,
                                    num1 = 16;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 1.8f;
                                    info.fVal[6] -= 1.8f;
                                } else {
                                    info.fVal[5] -= 1.8f;
                                    info.fVal[6] += 1.8f;
                                }
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6f),
                                        "mb1_blue");
                                }
                                deg1 = info.fVal[6] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6f),
                                        "mb1_red");
                                }
                                info.iVal[10] = 0;
                            }
                        }
                        if (info.count == danmaku5_time2) attack *= -1;
                    } else if (attack == 21 || attack == 22 || attack == 23) {
                        // Attacks 21, 22 and 23 fire one chained red bullet every 3 calls (counter
                        // past 2) inside the time window. Because the counter starts at 100, the
                        // first shot comes at count 31.
                        if (info.count == 0) {
                            info.iVal[10] = 100;
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 2) {
                                sound.SoundManager.playSE("bullet3", true);
                                MoverInfo m1 = mover.Mover.create();
                                m1.handler.add(m1, mover.d2.BasicMover.create(Util.randFloat(190, 350), Util.randFloat(6, 10), -0.1f, 1, 2, Util.randInt(30, 120)));
                                m1.handler.add(m1, mover.d2.StopMover.create(8));
                                m1.handler.add(m1, mover.d2.BasicMover.create(GameObjectManager.player, 1, 0.5f, 12));
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y, m1, "vb1_red", 255, 255, 255);
                                info.iVal[10] = 0;
                            }
                        }
                        if (info.count == danmaku5_time2) attack *= -1;
                    } else if(attack == 8 || attack == 14) {
                        // Winder script with 3 as the fourth argument, ending at 230.
                        if (info.count == 1) {
                            EffectManager.effect("raikyu_emitter",
                                manager.GameManager.x + info.pos.X,
                                 manager.GameManager.y + info.pos.Y, 0,
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                            sound.SoundManager.playSE("sandy_winder2", true);
                        }
                        if (info.count >= 20 && info.count <= 32 && info.count % 6 == 0) {
                            sound.SoundManager.playSE("sandy_winder1", true);
                        }
                        if (info.count == 30) {
                            SandyWinderEffect.create(
                                info.pos.X - 80, info.pos.Y - 80,
                                info.pos.X, 3, 0);
                            SandyWinderEffect.create(
                                info.pos.X + 80, info.pos.Y - 80,
                                info.pos.X, 3, 1);
                        }
                        if (info.count == 230) attack *= -1;

                    } else if (attack == 10) {
                        //１：なにもしない
                        if (info.count == 100) attack *= -1;

                    } else if (attack == 11) {
                        //１：様子見
                        if (info.count == 100) attack *= -1;
                    }
                }
                info.iVal[5] = attack;
            }else if (ShootingInfo.bossHpStock == 1) {
                info.bounding.div = 2;
                int attack = info.iVal[5];
                // On this stock movingFlag is part of the outer test. While danmakuActionFirst is
                // set but the boss is still moving, the else branch runs the attack script with
                // the stored id instead of waiting. Once movingFlag is false, the setup waits for
                // count 60 as on the other stocks.
                if (info.danmakuActionFirst && info.movingFlag == false) {
                    if (info.count >= 60) {
                        //最初の行動を設定
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        attack = 1;
                        info.oVal[0] = EffectManager.effect("boss_field",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y, 0,
                        new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                    }
                } else {

                    // Successors on stock 1: 1 and 11 lead to 2, 3, 12, 13 or 24. 2, 12 and 24
                    // lead to 3, 4, 7, 13, 20, 21 or 22. 3 and 13 lead to 2, 4, 7, 12, 20, 21, 22
                    // or 24. 4 leads to 14, 11 or 26, and 14, 20 and 26 lead to 11. 7, 16, 17 and
                    // 22 lead to 8 or 25. 8 and 25 lead to 10, 18 or 23, and the rest lead to 2,
                    // 3, 4, 12, 13, 20 or 24.
                    if (attack < 0) {
                        int index = Math.Abs(attack);
                        if (index == 1) {
                            int[] ra = { 2, 3, 12, 13, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 2) {
                            int[] ra = { 3, 4, 7, 13, 21, 20, 22 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 3) {
                            int[] ra = { 2, 4, 7, 12, 21, 20, 22, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 4) {
                            int[] ra = { 14, 11, 26 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 5) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 6) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 7) {
                            int[] ra = { 8,25 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 8) {
                            int[] ra = { 10, 18, 23 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 9) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 10) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 11) {
                            int[] ra = { 2, 3, 12, 13, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 12) {
                            int[] ra = { 3, 4, 7, 13, 21, 20, 22 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 13) {
                            int[] ra = { 2, 4, 7, 12, 21, 20, 22, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 14) {
                            attack = 11;
                        } else if (index == 15) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 16) {
                            int[] ra = { 8, 25 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 17) {
                            int[] ra = { 8, 25 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 18) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 19) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 20) {
                            attack = 11;
                        } else if (index == 21) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 22) {
                            int[] ra = { 8,25 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 23) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        }else if (index == 24) {
                            int[] ra = { 3, 4, 7, 13, 21, 20, 22 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 25) {
                            int[] ra = { 10, 18, 23 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        }else if (index == 26) {
                            attack = 11;
                        }
                        // 25 and 26 join the standing STOP2 group, so the marker barrages below
                        // are fired while the boss stands still.
                        if (attack == 2 || attack == 12 || attack == 24) {
                            info.iVal[7] = PUDDLE;
                        } else if (attack == 3 || attack == 13) {
                            info.iVal[7] = NORMAL2;
                        } else if (attack == 4 || attack == 20) {
                            info.iVal[7] = APPROACH;
                        } else if (attack == 5 || attack == 6 || attack == 15 || attack == 21) {
                            info.iVal[7] = TAME;
                        } else if (attack == 7 || attack == 16 || attack == 17 || attack == 22) {
                            info.iVal[7] = DASH;
                        } else if (attack == 8 || attack == 14 || attack == 25 || attack == 26) {
                            info.iVal[7] = STOP2;
                        } else if (attack == 9 || attack == 18 || attack == 19 || attack == 23) {
                            info.iVal[7] = STOP;
                        } else if (attack == 10 || attack == 11) {
                            info.iVal[7] = BACK;
                        }

                        info.iVal[9] = -1;
                        info.count = 0;
                    }

                    int danmaku5_time1 = 0;
                    int danmaku5_time2 = 0;
                    if (attack == 5 || attack == 6 || attack == 15 || attack == 21) {
                        danmaku5_time1 = 520;
                        danmaku5_time2 = 570;
                    } else if (attack == 9 || attack == 18 || attack == 19 || attack == 23) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 260;
                    } else if (attack == 7 || attack == 16 || attack == 17 || attack == 22) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 240;
                    }



                    if (attack == 1) {
                        if (info.count == 1) {
                            EffectManager.effect("tame",
                               manager.GameManager.x + info.pos.X,
                                manager.GameManager.y + info.pos.Y, 0,
                               new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            sound.SoundManager.playSE("power_tame", true);
                        } else if (info.count == 100) {
                            info.iVal[7] = BACK;
                            info.iVal[9] = -1;
                        } else if (info.count == 180) {
                            attack *= -1;
                        }
                    } else if (attack == 2) {
                        // Markers sum to 34 with their counts (10+24, 17+17, 24+10, 31+3). Rings
                        // now fire on every call in four 6-call windows at speed 6.5, 24 rings in
                        // all. The first windows are 55..60 and 85..90, around fVal[5]. That angle
                        // is aimed at the player at 55 and restarted at 85 6.5 degrees off
                        // fVal[6]. Sound plays only on even counts of these windows.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 200), 24, 56);
                        }
                        if (info.count == 17) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 220), 17, 49);
                        }
                        if (info.count == 24) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 240), 10, 42);
                        }
                        if (info.count == 31) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 260), 3, 35);
                        }
                        if (info.count >= 55 && info.count <= 60 || info.count >= 85 && info.count <= 90) {
                            {
                                float range1 = 360;
                                int num1 = 24;
                                if (info.count == 55) info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y,
                                    GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                                else if(info.count == 85) {
                                    if (side == LEFT) info.fVal[5] = info.fVal[6] + 6.5f;
                                    else info.fVal[5] = info.fVal[6] - 6.5f;
                                } else if (side == LEFT) info.fVal[5] -= 1.75f;
                                else info.fVal[5] += 1.75f;
                                if (info.count % 2 == 0) {
                                    sound.SoundManager.playSE("bullet2", true);
                                }
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                       info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6.5f),
                                        "vb2_blue");
                                }
                            }


                        }
                        // The other windows, 70..75 and 100..105, fire around fVal[6] with no
                        // sound. At the start of each window the angle restarts 6.5 degrees off
                        // fVal[5] and then turns against it by 1.75 per ring.
                        if (info.count >= 70 && info.count <= 75 || info.count >= 100 && info.count <= 105) {
                            {
                                float range1 = 360;
                                int num1 = 24;
                                if (info.count == 70 || info.count == 100) {
                                    if (side == LEFT) info.fVal[6] = info.fVal[5] -  6.5f;
                                    else info.fVal[6] = info.fVal[5] + 6.5f;
                                }else if (side == LEFT) info.fVal[6] += 1.75f;
                                else info.fVal[6] -= 1.75f;
                                

                                float deg1 = info.fVal[6] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                       info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6.5f),
                                        "vb2_blue");
                                }
                            }


                        }
                        if (info.count == 150) attack *= -1;
                    } else if (attack == 12) {
                        // Fan spray with three bullets per call over a 130-degree range: 78
                        // bullets within 65 degrees either side of the count-50 aim.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 200), 24, 56);
                        }
                        if (info.count == 17) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 220), 17, 49);
                        }
                        if (info.count == 24) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 240), 10, 42);
                        }
                        if (info.count == 31) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 260), 3, 35);
                        }

                        float range = 130;
                        if (info.count == 50) {
                            info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y,
                                GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - range / 2;
                            info.fVal[6] = 0;
                            info.iVal[10] = 0;
                        }
                        if (info.count >= 55 && info.count <= 80) {
                            sound.SoundManager.playSE("bullet3", true);
                            for (int i = 0; i < 3; i++) {
                                info.fVal[6] = Util.randFloat(0, range);
                                MoverInfo m = mover.Mover.create();
                                m.handler.add(m, mover.d2.BasicMover.create(info.fVal[5]
                                    + info.fVal[6], 8, -0.3f, 0.6f, 1, 35));
                                m.handler.add(m, mover.d2.BasicMover.create(info.fVal[5]
                                    + info.fVal[6], 0.6f, 0.3f, 16));
                                GameObjectInfo b = BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                    info.pos.X, info.pos.Y, m, "vb1_blue");
                                b.image.addMode = true;
                            }
                        }
                        if (info.count == 150) attack *= -1;



                    }else if(attack == 24) {
                        // The chained red bullets run from count 35 to 120: 86 calls of two
                        // bullets, 172 in all.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 200), 24, 56);
                        }
                        if (info.count == 17) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 220), 17, 49);
                        }
                        if (info.count == 24) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 240), 10, 42);
                        }
                        if (info.count == 31) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 260), 3, 35);
                        }
                        if (info.count >= 35 && info.count <= 120 ) {

                            if (info.count % 2 == 0) {
                                sound.SoundManager.playSE("bullet3", true);
                            }
                            for(int i = 0; i < 2; i++) {
                                //ランダムスピード
                                MoverInfo m1 = mover.Mover.create();
                                m1.handler.add(m1, mover.d2.BasicMover.create(Util.randFloat(190, 350), Util.randFloat(6, 10), -0.1f, 1, 2, Util.randInt(30, 120)));
                                m1.handler.add(m1, mover.d2.StopMover.create(8));
                                m1.handler.add(m1, mover.d2.BasicMover.create(GameObjectManager.player, 1, 0.5f, 12));
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y, m1, "vb1_red", 255, 255, 255);
                            }
                        }
                        if (info.count == 150) attack *= -1;
                    } else if (attack == 3) {
                        // Five markers 7 counts apart from 15 to 43, placed 50..350 below the
                        // boss, each summing to 46 with its count.
                        if (info.count == 15) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 31, 63);
                        }
                        if (info.count == 22) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 24, 56);
                        }
                        if (info.count == 29) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 17, 49);
                        }
                        if (info.count == 36) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 10, 42);
                        }
                        if (info.count == 43) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 3, 35);
                        }

                        if (info.count == 70) attack *= -1;
                    } else if(attack == 13) {
                        // Each laser volley is now three lasers at 90, 105 and 75 degrees, and
                        // gaps are drawn from Util.randInt(10, 15).
                        if(info.count == 2) {
                            info.iVal[10] = Util.randInt(10, 15);
                        }
                        info.iVal[10]--;
                        if(info.count >= 5 && info.count <= 50 && info.iVal[10] <= 0) {

                            GameObjectInfo gInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(),
                                info.pos.X, info.pos.Y,90, 2,0.3f,16,"vb1_red",0.1f);
                            gInfo.screenDeathFlag = false;
                            gInfo.image.addMode = true;
                            gInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(),
                                info.pos.X, info.pos.Y, 90 + 15, 2, 0.3f, 16, "vb1_red", 0.1f);
                            gInfo.screenDeathFlag = false;
                            gInfo.image.addMode = true;
                            gInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(),
                                info.pos.X, info.pos.Y, 90 - 15, 2, 0.3f, 16, "vb1_red", 0.1f);
                            gInfo.screenDeathFlag = false;
                            gInfo.image.addMode = true;

                            sound.SoundManager.playSE("bullet1", true);
                            info.iVal[10] = Util.randInt(10, 15);
                        }
                        if (info.count == 70) attack *= -1;
                    } else if (attack == 4) {
                        // Every 2nd count from 30 to 300 (136 releases), with ranges 210..330 and
                        // 10..110 and a last argument of 25.
                        if (info.count >= 30 && info.count <= 300 && info.count % 2 == 0) {
                            sound.SoundManager.playSE("sandy_bakurai", true);
                            SandyBakurai.create(info.pos.X, info.pos.Y, Util.randFloat(210, 330), Util.randFloat(10, 110), 25);
                        }
                        if (info.count == 300) attack *= -1;
                    } else if (attack == 20) {
                        // Twelve scattered markers with 7 and 39, over the same X 40..440, Y
                        // 280..520 area as on stock 2.
                        if (info.count == 30) {
                            for (int i = 0; i < 12; i++) {
                                SandyTargetEffect.create(Util.randFloat(40, 440), Util.randFloat(280, 520), 7, 39);
                            }
                        }
                        if (info.count == 50) attack *= -1;
                    } else if (attack == 5 || attack == 9 || attack == 16) {
                        // Same 7-shot, 30-call aimed stream as stocks 4 and 2.
                        if (info.count == 1) {
                            info.iVal[10] = 23; // 0:発射しない
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10] = info.iVal[10] + 1;
                            if (info.iVal[10] == 24) {
                                sound.SoundManager.playSE("bullet1", true);
                            }
                            if (info.iVal[10] > 23) {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y,
                                    mover.d2.BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y,
                                        GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + Util.randFloat(-6, 6), 6.5f),
                                    "pinkBullet");
                                if (info.iVal[10] > 29) info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;


                    } else if (attack == 6 || attack == 7 || attack == 18) {
                        // Rings fire every 9 calls (counter past 8), turning 1.82 degrees, with 32
                        // bullets at speed 6.5.
                        if (info.count == 0) {
                            info.fVal[5] = 0;
                            info.iVal[10] = 100; // 発射カウンター
                            info.iVal[11] = Util.randInt(1) == 0 ? 0 : 1; // 回転向き
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 8) {
                                float range1 = 360,
                                    num1 = 32;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 1.82f;
                                } else {
                                    info.fVal[5] -= 1.82f;
                                }
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 6.5f),
                                        "mb1_blue");
                                }
                                info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;

                    } else if (attack == 15 || attack == 17 || attack == 19) {
                        // Twin rings every 6 calls (counter past 5), turning 1.62 degrees, at
                        // speed 7.5.
                        if (info.count == 0) {
                            info.fVal[5] = 1.62f;
                            info.fVal[6] = -1.62f;
                            info.iVal[10] = 100; // 発射カウンター
                            info.iVal[11] = Util.randInt(1) == 0 ? 0 : 1; // 回転向き
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 5) {
                                float range1 = 360,
                                    num1 = 16;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 1.62f;
                                    info.fVal[6] -= 1.62f;
                                } else {
                                    info.fVal[5] -= 1.62f;
                                    info.fVal[6] += 1.62f;
                                }
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 7.5f),
                                        "mb1_blue");
                                }
                                info.iVal[10] = 0;
                                deg1 = info.fVal[6] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 7.5f),
                                        "mb1_red");
                                }
                                info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;
                    } else if(attack == 21 || attack == 22 || attack == 23) {
                        // From count 31 to the end of the window, one chained red bullet leaves on
                        // every call. The counter is still raised and zeroed but does not gate the
                        // shots here. Sound plays on even counts.
                        if (info.count == 0) {
                            info.iVal[10] = 100;
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {

                            info.iVal[10]++;
                            if (info.count % 2 == 0) {
                                sound.SoundManager.playSE("bullet3", true);
                            }
                            MoverInfo m1 = mover.Mover.create();
                            m1.handler.add(m1, mover.d2.BasicMover.create(Util.randFloat(190, 350), Util.randFloat(6, 10), -0.1f, 1, 2, Util.randInt(30, 120)));
                            m1.handler.add(m1, mover.d2.StopMover.create(8));
                            m1.handler.add(m1, mover.d2.BasicMover.create(GameObjectManager.player, 1, 0.5f, 12));
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                               info.pos.X, info.pos.Y, m1, "vb1_red", 255, 255, 255);
                            info.iVal[10] = 0;

                        }
                        if (info.count == danmaku5_time2) attack *= -1;
                    } else if(attack == 8 || attack == 14) {
                        // Winder script with 4 as the fourth argument. At 455 calls this is the
                        // longest winder attack of any stock.
                        if (info.count == 1) {
                            EffectManager.effect("raikyu_emitter",
                                manager.GameManager.x + info.pos.X,
                                 manager.GameManager.y + info.pos.Y, 0,
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                            sound.SoundManager.playSE("sandy_winder2", true);
                        }
                        if (info.count >= 20 && info.count <= 32 && info.count % 6 == 0) {
                            sound.SoundManager.playSE("sandy_winder1", true);
                        }
                        if (info.count == 30) {
                            SandyWinderEffect.create(
                                info.pos.X - 80, info.pos.Y - 80,
                                info.pos.X, 4, 0);
                            SandyWinderEffect.create(
                                info.pos.X + 80, info.pos.Y - 80,
                                info.pos.X, 4, 1);
                        }
                        if (info.count == 455) attack *= -1;

                    } else if(attack == 25 || attack == 26) {
                        // Attacks 25 and 26 run under STOP2. At count 30, ten markers are
                        // scattered over Y 40..320 and six over Y 280..520, all with 6 and 38. The
                        // attack ends at 60 and is followed by 10, 18 or 23.
                        if (info.count == 30) {
                            for (int i = 0; i < 10; i++) {
                                SandyTargetEffect.create(Util.randFloat(40, 440), Util.randFloat(40, 320), 6, 38);
                            }
                            for (int i = 0; i < 6; i++) {
                                SandyTargetEffect.create(Util.randFloat(40, 440), Util.randFloat(280, 520), 6, 38);
                            }
                        }
                        if (info.count == 60) attack *= -1;

                    } else if (attack == 10) {
                        //１：なにもしない
                        if (info.count == 100) attack *= -1;

                    } else if (attack == 11) {
                        //１：様子見
                        if (info.count == 100) attack *= -1;
                    }
                }
                info.iVal[5] = attack;
            } else if (ShootingInfo.bossHpStock == 0) {
                // Stock 0 is the last stock. The defeat check near the top stops every call here
                // once bossTime runs out or hp reaches 0.
                info.bounding.div = 2;
                int attack = info.iVal[5];
                if (info.danmakuActionFirst) {
                    if (info.count >= 60 && info.movingFlag == false) {
                        //最初の行動を設定
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        attack = 1;
                        info.oVal[0] = EffectManager.effect("boss_field",
                        manager.GameManager.x + info.pos.X,
                         manager.GameManager.y + info.pos.Y, 0,
                        new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                    }
                } else {

                    // Successors on stock 0: 1 and 11 lead to 2, 3, 12, 13 or 24. 2, 12 and 24
                    // lead to 3, 4, 13, 16, 17 or 20. 3 and 13 lead to 2, 4, 12, 16, 17, 20 or 24.
                    // 4 leads to 14, 11 or 26, and 14, 20 and 26 lead to 11. 7, 16, 17 and 22 lead
                    // to 8 or 25. 8 and 25 lead to 9, 10 or 19, and the rest lead to 2, 3, 4, 12,
                    // 13, 20 or 24.
                    if (attack < 0) {
                        int index = Math.Abs(attack);
                        if (index == 1) {
                            int[] ra = { 2, 3, 12, 13, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 2) {
                            int[] ra = { 3, 4, 13, 16, 17, 20 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 3) {
                            int[] ra = { 2, 4, 12, 16, 17, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 4) {
                            int[] ra = { 14, 11, 26 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 5) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 6) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 7) {
                            int[] ra = { 8 , 25};
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 8) {
                            int[] ra = { 9, 10, 19 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 9) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 10) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 11) {
                            int[] ra = { 2, 3, 12, 13, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 12) {
                            int[] ra = { 3, 4, 13, 16, 17, 20 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 13) {
                            int[] ra = { 2, 4, 12, 16, 17, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 14) {
                            attack = 11;
                        } else if (index == 15) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 16) {
                            int[] ra = { 8,25 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 17) {
                            int[] ra = { 8,25 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 18) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 19) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 20) {
                            attack = 11;
                        } else if (index == 21) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 22) {
                            int[] ra = { 8,25 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 23) {
                            int[] ra = { 2, 3, 4, 12, 13, 20, 24 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        }else if (index == 24) {
                            int[] ra = { 3, 4, 13, 16, 17, 20 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 25) {
                            int[] ra = { 9, 10, 19 };
                            attack = ra[Util.randInt(ra.Length - 1)];
                        } else if (index == 26) {
                            attack = 11;
                        }
                        // Same mapping as stock 1. After 2 or 3 this stock picks 16 and 17, which
                        // run under DASH.
                        if (attack == 2 || attack == 12 || attack == 24 ) {
                            info.iVal[7] = PUDDLE;
                        } else if (attack == 3 || attack == 13) {
                            info.iVal[7] = NORMAL2;
                        } else if (attack == 4 || attack == 20) {
                            info.iVal[7] = APPROACH;
                        } else if (attack == 5 || attack == 6 || attack == 15 || attack == 21) {
                            info.iVal[7] = TAME;
                        } else if (attack == 7 || attack == 16 || attack == 17 || attack == 22) {
                            info.iVal[7] = DASH;
                        } else if (attack == 8 || attack == 14 || attack == 25 || attack == 26 ) {
                            info.iVal[7] = STOP2;
                        } else if (attack == 9 || attack == 18 || attack == 19 || attack == 23) {
                            info.iVal[7] = STOP;
                        } else if (attack == 10 || attack == 11) {
                            info.iVal[7] = BACK;
                        }

                        info.iVal[9] = -1;
                        info.count = 0;
                    }

                    int danmaku5_time1 = 0;
                    int danmaku5_time2 = 0;
                    if (attack == 5 || attack == 6 || attack == 15 || attack == 21) {
                        danmaku5_time1 = 520;
                        danmaku5_time2 = 570;
                    } else if (attack == 9 || attack == 18 || attack == 19 || attack == 23) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 260;
                    } else if (attack == 7 || attack == 16 || attack == 17 || attack == 22) {
                        danmaku5_time1 = 220;
                        danmaku5_time2 = 240;
                    }



                    if (attack == 1) {
                        if (info.count == 1) {
                            EffectManager.effect("tame",
                               manager.GameManager.x + info.pos.X,
                                manager.GameManager.y + info.pos.Y, 0,
                               new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            sound.SoundManager.playSE("power_tame", true);
                        } else if (info.count == 100) {
                            info.iVal[7] = BACK;
                            info.iVal[9] = -1;
                        } else if (info.count == 180) {
                            attack *= -1;
                        }
                    } else if (attack == 2) {
                        // Five markers at counts 10, 15, 20, 25 and 30, each summing to 33 with
                        // its count. The first sweep fires on multiples of 3 from 57 to 84 (10
                        // rings) at speed 7.5. It is aimed at the player at 57 and turned 2.9
                        // degrees per ring, upward for side LEFT.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 200), 23, 55);
                        }
                        if (info.count == 15) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 230), 18, 50);
                        }
                        if (info.count == 20) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 240), 13, 45);
                        }
                        if (info.count == 25) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 250), 8, 40);
                        }
                        if (info.count == 30) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 260), 3, 35);
                        }
                        if (info.count >= 55 && info.count <= 85 && info.count %3 == 0) {
                            {
                                float range1 = 360;
                                int num1 = 24;
                                if (info.count == 57) info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y,
                                    GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                                else if (side == LEFT) info.fVal[5] += 2.9f;
                                else info.fVal[5] -= 2.9f;
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                       info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 7.5f),
                                        "vb2_blue");
                                }
                            }


                        }
                        // The second sweep fires on multiples of 4 from 76 to 104 (8 rings),
                        // overlapping the first at 76..84. It starts 16.5 degrees off fVal[5] and
                        // turns 2.9 per ring against the first.
                        if (info.count >= 75 && info.count <= 105 && info.count %4 == 0) {
                            {
                                float range1 = 360;
                                int num1 = 24;
                                if (info.count == 76) {
                                    if (side == LEFT) info.fVal[6] = info.fVal[5] + 16.5f;
                                    else info.fVal[6] = info.fVal[5] - 16.5f;
                                }else if (side == LEFT) info.fVal[6] -= 2.9f;
                                else info.fVal[6] += 2.9f;
                                sound.SoundManager.playSE("bullet2", true);

                                float deg1 = info.fVal[6] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                       info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 7.5f),
                                        "vb2_blue");
                                }
                            }


                        }
                        if (info.count == 150) attack *= -1;
                    } else if (attack == 12) {
                        // Fan spray with four bullets per call over 140 degrees: 104 bullets
                        // within 70 degrees either side of the count-50 aim.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 200), 23, 55);
                        }
                        if (info.count == 15) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 230), 18, 50);
                        }
                        if (info.count == 20) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 240), 13, 45);
                        }
                        if (info.count == 25) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 250), 8, 40);
                        }
                        if (info.count == 30) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 260), 3, 35);
                        }

                        float range = 140;
                        if (info.count == 50) {
                            info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y,
                                GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - range / 2;
                            info.fVal[6] = 0;
                            info.iVal[10] = 0;
                        }
                        if (info.count >= 55 && info.count <= 80) {
                            sound.SoundManager.playSE("bullet3", true);
                            for (int i = 0; i < 4; i++) {
                                info.fVal[6] = Util.randFloat(0, range);
                                MoverInfo m = mover.Mover.create();
                                m.handler.add(m, mover.d2.BasicMover.create(info.fVal[5]
                                    + info.fVal[6], 8, -0.3f, 0.6f, 1, 35));
                                m.handler.add(m, mover.d2.BasicMover.create(info.fVal[5]
                                    + info.fVal[6], 0.6f, 0.3f, 16));
                                GameObjectInfo b = BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                    info.pos.X, info.pos.Y, m, "vb1_blue");
                                b.image.addMode = true;
                            }
                        }
                        if (info.count == 150) attack *= -1;



                    }else if(attack == 24) {
                        // Chained red bullets from count 35 to 140: 106 calls of two, 212 in all,
                        // ending at 150 as before.
                        if (info.count == 10) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 200), 23, 55);
                        }
                        if (info.count == 15) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 230), 18, 50);
                        }
                        if (info.count == 20) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 240), 13, 45);
                        }
                        if (info.count == 25) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 250), 8, 40);
                        }
                        if (info.count == 30) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 260), 3, 35);
                        }
                        if (info.count >= 35 && info.count <= 140 ) {

                            if (info.count % 2 == 0) {
                                sound.SoundManager.playSE("bullet3", true);
                            }

                            for(int i = 0; i < 2; i++) {
                                //ランダムスピード
                                MoverInfo m1 = mover.Mover.create();
                                m1.handler.add(m1, mover.d2.BasicMover.create(Util.randFloat(190, 350), Util.randFloat(6, 10), -0.1f, 1, 2, Util.randInt(30, 120)));
                                m1.handler.add(m1, mover.d2.StopMover.create(8));
                                m1.handler.add(m1, mover.d2.BasicMover.create(GameObjectManager.player, 1, 0.5f, 12));
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y, m1, "vb1_red", 255, 255, 255);
                            }
                        }
                        if (info.count == 150) attack *= -1;
                    } else if (attack == 3) {
                        // Six markers 5 counts apart from 15 to 40, placed 50..350 below the boss,
                        // each summing to 43 with its count.
                        if (info.count == 15) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 28, 60);
                        }
                        if (info.count == 20) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 23, 55);
                        }
                        if (info.count == 25) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 18, 50);
                        }
                        if (info.count == 30) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 13, 45);
                        }
                        if (info.count == 35) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 8, 40);
                        }
                        if (info.count == 40) {
                            SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(50, 350), 3, 35);
                        }

                        if (info.count == 70) attack *= -1;
                    } else if(attack == 13) {
                        // On this stock the gap counter is not drawn at count 2, so the first
                        // volley's timing follows whatever value the previous attack left in
                        // iVal[10]. Later gaps are drawn from Util.randInt(5, 13), and each volley
                        // is three lasers at 75, 90 and 105 degrees.
                        info.iVal[10]--;
                        if(info.count >= 5 && info.count <= 50 && info.iVal[10] <= 0) {

                            GameObjectInfo gInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(),
                                info.pos.X, info.pos.Y,90, 2,0.3f,16,"vb1_red",0.1f);
                            gInfo.screenDeathFlag = false;
                            gInfo.image.addMode = true;
                            gInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(),
                                info.pos.X, info.pos.Y, 90 + 15, 2, 0.3f, 16, "vb1_red", 0.1f);
                            gInfo.screenDeathFlag = false;
                            gInfo.image.addMode = true;
                            gInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(),
                                info.pos.X, info.pos.Y, 90 - 15, 2, 0.3f, 16, "vb1_red", 0.1f);
                            gInfo.screenDeathFlag = false;
                            gInfo.image.addMode = true;

                            sound.SoundManager.playSE("bullet1", true);
                            info.iVal[10] = Util.randInt(5, 13);
                        }
                        if (info.count == 70) attack *= -1;
                    } else if (attack == 4) {
                        // A SandyBakurai is created on every count from 30 to 300, since count % 1
                        // is always 0: 271 releases, with sound on even counts only. The ranges
                        // are 200..340 and 10..120.
                        if (info.count >= 30 && info.count <= 300 && info.count % 1 == 0) {
                            if (info.count % 2 == 0) {
                                sound.SoundManager.playSE("sandy_bakurai", true);
                            }
                            SandyBakurai.create(info.pos.X, info.pos.Y, Util.randFloat(200, 340), Util.randFloat(10, 120), 25);
                        }
                        // Between counts 90 and 270, aimed fans are added. At 120, 160, 200 and
                        // 240 there are 8 mb2_blue bullets over 90 degrees centred on the player,
                        // spaced 90 / 7 ≈ 12.9 degrees apart.
                        if(info.count >= 90 && info.count <= 270) {
                            float range = 90;
                            int num = 8;
                            if(info.count % 40 == 0) {
                                float deg1 = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - range / 2;
                                for (int i = 0; i < num; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range / (num - 1) * i, 7),
                                        "mb2_blue");
                                }
                                sound.SoundManager.playSE("bullet3", true);
                            } else if (info.count % 20 == 0) {
                                // At 100, 140, 180, 220 and 260 the fan has 7 bullets shifted by
                                // half a spacing (≈ 6.4 degrees), so they fill the gaps of the
                                // 8-bullet fan.
                                float deg1 = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - range / 2 + range/(num-1)/2;
                                for (int i = 0; i < num - 1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range / (num - 1) * i, 7),
                                        "mb2_blue");
                                }
                                sound.SoundManager.playSE("bullet3", true);
                            }
                        }
                        if (info.count == 300) attack *= -1;
                    } else if (attack == 20) {
                        // Sixteen scattered markers with 3 and 35 over X 40..440, Y 280..520.
                        if (info.count == 30) {
                            for (int i = 0; i < 16; i++) {
                                SandyTargetEffect.create(Util.randFloat(40, 440), Util.randFloat(280, 520), 3, 35);
                            }
                        }
                        if (info.count == 50) attack *= -1;
                    } else if (attack == 5 || attack == 9 || attack == 16) {
                        // The aimed stream on this stock starts its counter at 20. Values 21..26
                        // each fire a pinkBullet at speed 8 with up to 6 degrees of error. After
                        // 26 the counter drops to 0 for 20 quiet calls, giving 6-shot bursts every
                        // 26 calls.
                        if (info.count == 1) {
                            info.iVal[10] = 20; // 0:発射しない
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10] = info.iVal[10] + 1;
                            if (info.iVal[10] == 21) {
                                sound.SoundManager.playSE("bullet1", true);
                            }
                            if (info.iVal[10] > 20) {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                   info.pos.X, info.pos.Y,
                                    mover.d2.BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y,
                                        GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + Util.randFloat(-6, 6), 8),
                                    "pinkBullet");
                                if (info.iVal[10] > 25) info.iVal[10] = 0;
                            }

                        }
                        // On top of the stream, a second counter iVal[12] drives 16-bullet
                        // mb2_blue rings at speed 7. The rings fire from count 91, because the
                        // counter starts at 100, and then every 10 calls, turning 2.82 degrees
                        // each in the direction drawn into iVal[11].
                        if (info.count == 0) {
                            info.fVal[5] = 0;
                            info.iVal[12] = 100; // 大きい弾発射カウンター
                            info.iVal[11] = Util.randInt(1) == 0 ? 0 : 1; // 回転向き
                        }
                        if (info.count > 90 && info.count < danmaku5_time1) {
                            info.iVal[12]++;
                            if (info.iVal[12] > 9) {
                                float range1 = 360,
                                    num1 = 16;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 2.82f;
                                } else {
                                    info.fVal[5] -= 2.82f;
                                }
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 7),
                                        "mb2_blue");
                                }
                                info.iVal[12] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;
                    }else if (attack == 6 || attack == 7 || attack == 18 ) {
                        // Rings fire every 6 calls (counter past 5), turning 1.62 degrees, with 32
                        // bullets at speed 7.5.
                        if (info.count == 0) {
                            info.fVal[5] = 0;
                            info.iVal[10] = 100; // 発射カウンター
                            info.iVal[11] = Util.randInt(1) == 0 ? 0 : 1; // 回転向き
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 5) {
                                float range1 = 360,
                                    num1 = 32;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 1.62f;
                                } else {
                                    info.fVal[5] -= 1.62f;
                                }
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 7.5f),
                                        "mb1_blue");
                                }
                                info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;

                    } else if (attack == 15 || attack == 17 || attack == 19) {
                        // Twin rings every 6 calls, turning 1.62 degrees in opposite directions,
                        // at speed 7.5, the same rate as on stock 1.
                        if (info.count == 0) {
                            info.fVal[5] = 1.62f;
                            info.fVal[6] = -1.62f;
                            info.iVal[10] = 100; // 発射カウンター
                            info.iVal[11] = Util.randInt(1) == 0 ? 0 : 1; // 回転向き
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {
                            info.iVal[10]++;
                            if (info.iVal[10] > 5) {
                                float range1 = 360,
                                    num1 = 16;
                                if (info.iVal[11] == 0) {
                                    info.fVal[5] += 1.62f;
                                    info.fVal[6] -= 1.62f;
                                } else {
                                    info.fVal[5] -= 1.62f;
                                    info.fVal[6] += 1.62f;
                                }
                                sound.SoundManager.playSE("bullet2", true);
                                float deg1 = info.fVal[5] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 7.5f),
                                        "mb1_blue");
                                }
                                info.iVal[10] = 0;
                                deg1 = info.fVal[6] - range1 / 2;
                                for (int i = 0; i < num1; i++) {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                                        info.pos.X, info.pos.Y,
                                        mover.d2.BasicMover.create(deg1 + range1 / (num1 - 1) * i, 7.5f),
                                        "mb1_red");
                                }
                                info.iVal[10] = 0;
                            }

                        }
                        if (info.count == danmaku5_time2) attack *= -1;
                    } else if(attack == 21 || attack == 22 || attack == 23) {
                        // One chained red bullet on every call of the window, as on stock 1, with
                        // sound on even counts.
                        if (info.count == 0) {
                            info.iVal[10] = 100;
                        }
                        if (info.count > 30 && info.count < danmaku5_time1) {

                            if (info.count % 2 == 0) {
                                sound.SoundManager.playSE("bullet3", true);
                            }
                            info.iVal[10]++;
                            
                            MoverInfo m1 = mover.Mover.create();
                            m1.handler.add(m1, mover.d2.BasicMover.create(Util.randFloat(190, 350), Util.randFloat(6, 10), -0.1f, 1, 2, Util.randInt(30, 120)));
                            m1.handler.add(m1, mover.d2.StopMover.create(8));
                            m1.handler.add(m1, mover.d2.BasicMover.create(GameObjectManager.player, 1, 0.5f, 12));
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(),
                               info.pos.X, info.pos.Y, m1, "vb1_red", 255, 255, 255);
                            info.iVal[10] = 0;
                            
                        }
                        if (info.count == danmaku5_time2) attack *= -1;
                    }else if(attack == 8 || attack == 14) {
                        // Winder script with 5 as the fourth argument, ending at 250.
                        if (info.count == 1) {
                            EffectManager.effect("raikyu_emitter",
                                manager.GameManager.x + info.pos.X,
                                 manager.GameManager.y + info.pos.Y, 0,
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                            sound.SoundManager.playSE("sandy_winder2", true);
                        }
                        if (info.count >= 20 && info.count <= 32 && info.count % 6 == 0) {
                            sound.SoundManager.playSE("sandy_winder1", true);
                        }
                        if (info.count == 30) {
                            SandyWinderEffect.create(
                                info.pos.X - 80, info.pos.Y - 80,
                                info.pos.X, 5, 0);
                            SandyWinderEffect.create(
                                info.pos.X + 80, info.pos.Y - 80,
                                info.pos.X, 5, 1);
                        }
                        if (info.count == 250) attack *= -1;

                    } else if(attack == 25 || attack == 26) {
                        // Attacks 25 and 26 on this stock: at count 1 the small_tame effect, owned
                        // by info, starts with its sound. From 100 to 400 one marker appears every
                        // 5 counts anywhere in X 40..440, Y 40..520, with 3 and 35 (61 markers).
                        // The attack ends at 410.
                        if(info.count == 1) {
                            EffectManager.effect("small_tame",
                                manager.GameManager.x + info.pos.X,
                                 manager.GameManager.y + info.pos.Y, 0,
                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            sound.SoundManager.playSE("power_tame", true);
                        }
                        if (info.count >= 100 && info.count <= 400 && info.count % 5 == 0) {
                            SandyTargetEffect.create(Util.randFloat(40, 440), Util.randFloat(40, 520), 3, 35);
                        }
                        if (info.count == 410) attack *= -1;
                    }
                    else if (attack == 10) {
                        //１：なにもしない
                        if (info.count == 100) attack *= -1;

                    } else if (attack == 11) {
                        //１：様子見
                        if (info.count == 100) attack *= -1;
                    }
                }
                info.iVal[5] = attack;

            }

            // Reached after the attack script, or directly when bossHpStock is outside 0..4. In
            // that case only the lean animation, the timer, the movement pattern and the bounds
            // check ran on this call.
            return false;
        }
    }
}
