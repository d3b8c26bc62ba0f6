/*
 * Per-frame and on-death routines for several stage enemies, all static methods that take a
 * GameObjectInfo and keep their state in its count, iVal, fVal and oVal slots. Each per-frame
 * routine does its one-time setup while danmakuActionFirst is set, then clears it, and returns
 * false. Each death routine returns true, and plays the death effect and sound, bumps
 * enemyBusterCount and calls deathScore only when hp has reached zero. The largest routine,
 * sandyZako, runs a phase machine held in iVal[5]: a positive value is the running phase, a
 * negative one marks it finished, and the next call moves to the following phase and resets count
 * to 0. These routines only reset and read count, so their timing tests depend on count changing
 * between calls.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using drarira.effect;
using drarira.game_object.mover;
using drarira.manager;
using drarira.script;
using drarira.shooting_info;
using drarira.sound;
using drarira.util;
using drarira.game_object.mover.d2;

namespace drarira.game_object
{
    public partial class EnemyGameObject : GameObject
    {
        /// <summary>
        /// ステージ３雑魚。死時処理。
        /// </summary>
        private static bool stage3ZakoOsaFinal(GameObjectInfo info)
        {
            // Slots oVal[0] to oVal[2] must each hold a GameEffect[], and every effect in all
            // three arrays is deleted. A null slot makes the foreach throw, and a slot of any
            // other type makes the cast throw.
            for(int i = 0;i < 3;i++)
            {
                foreach(GameEffect effect in (GameEffect[])info.oVal[i])
                {
                    EffectManager.deleteEffect(effect, false);
                }
            }
            // A child is killed only if its uid still matches the one recorded in iVal[8] (iVal[9]
            // for the second child) and it is still alive. A child that already died, or a slot
            // that now holds an object with another uid, is left as is. children must hold at
            // least two entries.
            if(info.children[0].uid == info.iVal[8] && info.children[0].liveFlag)
            {
                GameObjectManager.death(info.children[0]);
            }
            if(info.children[1].uid == info.iVal[9] && info.children[1].liveFlag)
            {
                GameObjectManager.death(info.children[1]);
            }
            // The cleanup above runs on every call. The death effect, sound, counter and score
            // follow only when hp is zero or below, so a call with hp still above zero does
            // nothing else.
            if(info.hp <= 0)
            {
                EffectManager.effect("middle_zako_death",
                    GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0,
                    new Vector3(0, 0, 0));
                SoundManager.playSE("middle_zako_death", true);
                // Only script-flagged enemies add to enemyBusterCount, while deathScore runs for
                // any enemy whose hp is at or below zero.
                if(info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
                deathScore(info);
            }
            return true;
        }
        /// <summary>
        /// ステージ３雑魚。
        /// </summary>
        private static bool stage3TamaZako(GameObjectInfo info)
        {
            // Resetting count on the first call starts the firing rhythm at 0, so the first call
            // fires if the enemy is already inside the screen.
            if(info.danmakuActionFirst)
            {
                info.count = 0;
                info.danmakuActionFirst = false;
            }
            // Fires on counts divisible by 10, and only while the position lies strictly inside
            // the screen rectangle. The sound plays only on counts divisible by 30, so counts 0,
            // 10, 20 and 30 give four shots, with sound on 0 and 30.
            if(info.count % 10 == 0 && info.pos.X > 0 && info.pos.X < GameManager.width &&
                info.pos.Y > 0 && info.pos.Y < GameManager.height)
            {
                if(info.count % 30 == 0)
                {
                    SoundManager.playSE("bullet2", true);
                }
                // The angle is recomputed for every shot, from the enemy to the player's position
                // at that moment.
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X,
                    info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X,
                    GameObjectManager.player.pos.Y), 2), "vb2_blue");
            }
            return false;
        }
        private static bool stage3TamaZakoFinal(GameObjectInfo info)
        {
            // Same death handling as stage3ZakoOsaFinal, without the effect and child cleanup, and
            // with the zako_death effect and sound.
            if(info.hp <= 0)
            {
                EffectManager.effect("zako_death",
                    GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0,
                    new Vector3(0, 0, 0));
                SoundManager.playSE("zako_death", true);
                if(info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
                deathScore(info);
            }
            return true;
        }
        /// <summary>
        /// 逆行弾
        /// </summary>
        private static bool reverseBullet(GameObjectInfo info)
        {
            // The counters and fVal[7] start from zero, so the first volley uses the base value of
            // the mover's third argument.
            if(info.danmakuActionFirst)
            {
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.fVal[7] = 0;
                info.fVal[8] = 0;
                info.danmakuActionFirst = false;
            }
            info.iVal[4]++;
            // iVal[4] starts at 0 and is incremented before this test, so the branch runs on every
            // call unless iVal[4] was negative beforehand.
            if(info.iVal[4] >= 0)
            {
                info.iVal[5]++;
                // iVal[5] reaches 3 on every third call and is reset after the Y test, so a volley
                // is due every third call even when the Y limit suppresses it.
                if(info.iVal[5] >= 3)
                {
                    // When Y exceeds 550 no volley fires, but the three-call timer keeps cycling
                    // and fVal[7] stops growing.
                    if(info.pos.Y <= 550)
                    {
                        float degreeRange = 30;
                        int count = 2;
                        // The fan is centred opposite the heading given by info.d, then shifted
                        // back by half its width. With a width of 30 and count 2, div is 30 / (2 -
                        // 1) = 30, so the two bullets go at heading - 195 and heading - 165
                        // degrees. count must stay above 1 because div divides by count - 1.
                        float degree = Util.toDegrees(new Vector2(info.d.X, info.d.Y)) - 180 - degreeRange / 2;
                        float div = degreeRange / (count - 1);
                        for(int i = 0;i < count;i++)
                        {
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X,
                                info.pos.Y, BasicMover.create(degree + div * i, 0.1f, 0.02f + info.fVal[7], 16), "vb1_red");
                        }
                        // fVal[7] grows by 0.02 after each volley, so successive volleys pass
                        // 0.02, 0.04, 0.06 and so on as the third mover argument.
                        info.fVal[7] += 0.02f;
                    }
                    info.iVal[5] = 0;
                }
            }
            return false;
        }
        /// <summary>
        /// 逆行弾。死時処理。
        /// </summary>
        private static bool reverseBulletFinal(GameObjectInfo info)
        {
            if(info.hp <= 0)
            {
                EffectManager.effect("zako_death",
                    GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0,
                    new Vector3(0, 0, 0));
                SoundManager.playSE("zako_death", true);
                if(info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
                deathScore(info);
            }
            return true;
        }
        /// <summary>
        /// シャキン精製ボス。
        /// </summary>
        private static bool sandyZako(GameObjectInfo info)
        {
            // One-time setup. It clears the slip and phase state, starts phase 1 through iVal[5] =
            // 1, sets the starting scale of 0.4 in fVal[1] and bounding.div to 0, and swaps in a
            // new BasicMover. The old mover is disposed before its replacement is set, and the
            // same order is used at every mover change below.
            if(info.danmakuActionFirst)
            {
                info.count = 0;
                info.iVal[0] = 0;
                info.iVal[1] = 0;
                info.iVal[2] = 0;
                info.iVal[4] = 0;
                info.iVal[5] = 1;
                info.iVal[10] = 0;
                info.iVal[11] = 0;
                info.fVal[1] = 0.4f;
                info.bounding.div = 0;
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(90, 1.5f, -0.003f, 0.003f),info);
                info.movingFlag = true;
                info.danmakuActionFirst = false;
            }
            // A nonzero iVal[10] stops all further work in this routine, including animation and
            // phase changes.
            if(info.iVal[10] != 0)
            {
                return false;
            }
            //滑り動作
            int MAX_INDEX_SLIP = 7;
            // iVal[2] is a countdown timer. When it expires and iVal[0] is nonzero, the frame
            // index iVal[4] steps up for a positive iVal[0] and down for a negative one, wrapping
            // within 0..7. The timer then reloads and iVal[1] is added to iVal[0].
            info.iVal[2]--;
            if(info.iVal[2] <= 0 && info.iVal[0] != 0)
            {
                if(info.iVal[0] > 0)
                {
                    info.iVal[4]++;
                }
                else
                {
                    info.iVal[4]--;
                }
                //慣性的に動き続けてすぐに加速できてしまうようにする対策
                if(info.iVal[4] < 0)
                {
                    info.iVal[4] = MAX_INDEX_SLIP;
                }
                if(info.iVal[4] > MAX_INDEX_SLIP)
                {
                    info.iVal[4] = 0;
                }
                // The reload shortens as |iVal[0]| grows, with integer division and a floor of 2.
                // iVal[0] = 5 gives (100 - 5) / 5 = 19 calls, 60 gives 8, and 100 gives 0, which
                // is raised to 2. Starting from 0 with iVal[1] = 5, the first expiry only adds (0
                // to 5), the next one steps the frame and waits 19 calls, then 18, then 17.
                info.iVal[2] = Math.Max((100 - Math.Abs(info.iVal[0])) / 5, 2);
                info.iVal[0] += info.iVal[1];
            }
            else if(info.iVal[2] <= 0)
            {
                // While iVal[0] is 0 the frame is not stepped, but the timer stays expired, so
                // iVal[1] is added on every call until iVal[0] leaves 0.
                info.iVal[0] += info.iVal[1];
            }
            //移動
            if(info.iVal[0] > 100)
            {
                info.iVal[0] = 100;
            }
            if(info.iVal[0] < -100)
            {
                info.iVal[0] = -100;
            }
            // At frame index 0 the image alternates between frames 8 and 0: count % 18 in 0..9
            // shows 8, and 10..17 shows 0. Any other index shows that frame directly.
            if(info.iVal[4] == 0)
            {
                if(info.count % 18 > 9)
                {
                    info.image.animate(0);
                }
                else
                {
                    info.image.animate(8);
                }
            }
            else
            {
                info.image.animate(info.iVal[4]);
            }
            //アニメーション変更
            if(info.iVal[5] < 0)
            {
                //既に動いていた場合
                int tmp = Math.Abs(info.iVal[5]);
                // A negative iVal[5] marks the phase as finished, and the chain turns -n into n +
                // 1 for n from 1 to 13.
                if(tmp == 1)
                {
                    info.iVal[5] = 2;
                }
                else if(tmp == 2)
                {
                    info.iVal[5] = 3;
                }
                else if(tmp == 3)
                {
                    info.iVal[5] = 4;
                }
                else if(tmp == 4)
                {
                    info.iVal[5] = 5;
                }
                else if(tmp == 5)
                {
                    info.iVal[5] = 6;
                }
                else if(tmp == 6)
                {
                    info.iVal[5] = 7;
                }
                else if(tmp == 7)
                {
                    info.iVal[5] = 8;
                }
                else if(tmp == 8)
                {
                    info.iVal[5] = 9;
                }
                else if(tmp == 9)
                {
                    info.iVal[5] = 10;
                }
                else if(tmp == 10)
                {
                    info.iVal[5] = 11;
                }
                else if(tmp == 11)
                {
                    info.iVal[5] = 12;
                }
                else if(tmp == 12)
                {
                    info.iVal[5] = 13;
                }
                else if(tmp == 13)
                {
                    info.iVal[5] = 14;
                }
                // Every phase does its setup at count == 1 and times its later steps from there,
                // so this reset lets each phase's timed steps run once from the start.
                info.count = 0;
            }
            // Odd phases from 3 to 13 are the active appearances and set bounding.div to 2. Even
            // phases from 2 to 12 set bounding.div to 0 and an outCount, then only wait before
            // ending. Phase 1 is the entry and phase 14 the last.
            int anim = Math.Abs(info.iVal[5]);
            if(anim == 1)
            {
                // After count 120 the scale grows from 0.4 by 0.0025 per call. (1 - 0.4) / 0.0025
                // = 240 calls, so it reaches 1 near count 360, after which it is pinned to exactly
                // 1 and bounding.div becomes 2.
                if(info.count >= 120)
                {
                    if(info.fVal[1] < 1)
                    {
                        info.fVal[1] += 0.0025f;
                    }
                    else
                    {
                        info.fVal[1] = 1;
                        info.bounding.div = 2;
                    }
                }
                // The scale is applied on every phase-1 call, including the first 120, while it
                // stays at 0.4.
                info.image.scale(info.fVal[1]);
                // At count 200 the enemy registers itself in ShootingInfo as the middle boss,
                // keeps the boss_field effect in oVal[2], and records its current hp as the
                // maximum. Damage taken before this point therefore lowers that maximum.
                if(info.count == 200)
                {
                    info.oVal[2] = EffectManager.effect("boss_field", GameManager.x + info.pos.X,
                        GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                    ShootingInfo.sandyFlag = true;
                    ShootingInfo.bossGageIn = 0;
                    ShootingInfo.middleBoss = info;
                    ShootingInfo.middleBossMaxHp = info.hp;
                }
                // From count 270 on, iVal[1] = 5, so iVal[0] climbs in steps of 5 and the frame
                // stepping speeds up as in the slip timer example.
                if(info.count >= 270)
                {
                    info.iVal[1] = 5;
                }
                // At count 520 a fast mover with angle 270 replaces the current one, and the dash
                // effects are placed at Y offsets of -100 and -150. More rings follow at 530, 540
                // and 550, and the phase ends at 600.
                if(info.count == 520)
                {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(270, 16, 0.05f, 30),info);
                    info.movingFlag = true;
                    EffectManager.effect("sandy_dash_wakka",
                        GameManager.x + info.pos.X, GameManager.y + info.pos.Y - 100, 0,
                        new Vector3(0, 0, 0));
                    EffectManager.effect("sandy_dash", GameManager.x + info.pos.X,
                        GameManager.y + info.pos.Y - 150, 0,
                        new Vector3(0, 0, 0));
                    SoundManager.playSE("mikado_out", true);
                }
                if(info.count == 530 || info.count == 540 || info.count == 550)
                {
                    EffectManager.effect("sandy_dash_wakka",
                        GameManager.x + info.pos.X, GameManager.y + info.pos.Y - 100, 0,
                        new Vector3(0, 0, 0));
                }
                if(info.count == 600)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 2)
            {
                // Waiting phases 2, 4, 8 and 10 set bounding.div to 0 and outCount to 120 on every
                // call and end at count 100. Phases 6 and 12 use an outCount of 80 and end at 30.
                info.bounding.div = 0;
                info.outCount = 120;
                if(info.count == 100)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 3)
            {
                // Phase 3 teleports to (520, 250) at count 1 with a new mover. It drops three
                // SandyTargetEffect markers at counts 15, 28 and 41, each with a random Y offset
                // of 0 to 100, and ends at 70. Phase 9 repeats this from (-40, 250).
                info.bounding.div = 2;
                if(info.count == 1)
                {
                    info.pos.X = 520;
                    info.pos.Y = 250;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(200, 10, 0.05f, 16),info);
                    info.movingFlag = true;
                }
                if(info.count == 15)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 46, 78);
                }
                if(info.count == 28)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 33, 65);
                }
                if(info.count == 41)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 20, 52);
                }
                if(info.count == 70)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 4)
            {
                info.bounding.div = 0;
                info.outCount = 120;
                if(info.count == 100)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 5)
            {
                // Phase 5 drops the mover and drives the position by hand from the parameter
                // fVal[2], which starts at 10 with a step fVal[3] of 0.3. iVal[1] = -9999 pins
                // iVal[0] to -100 until count 45 sets iVal[1] to 40.
                info.bounding.div = 2;
                if(info.count == 1)
                {
                    info.pos.X = -40;
                    info.pos.Y = 420;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = null;
                    info.movingFlag = false;
                    info.fVal[2] = 10;
                    info.fVal[3] = 0.3f;
                    info.fVal[4] = 0;
                    info.iVal[6] = 0;
                    info.iVal[1] = -9999;
                }
                else if(info.count > 1)
                {
                    // On the first leg, p = fVal[2] falls by fVal[3]. The step shrinks by 0.0045
                    // per call but never counts for less than 0.01. The enemy moves along X = -40
                    // + (10 - p) * 37 and Y = 420 - (10 - p) * 28. Near p = 0 that is (330, 140),
                    // where fVal[4] stores the Y reached and iVal[6] switches to the second leg.
                    if(info.iVal[6] == 0)
                    {
                        info.fVal[2] -= Math.Max(info.fVal[3], 0.01f);
                        info.fVal[3] -= 0.0045f;
                        if(info.fVal[2] <= 0)
                        {
                            info.iVal[6] = 1;
                            info.fVal[3] = 0.01f;
                            info.fVal[4] = 420 - (10 - info.fVal[2]) * 28;
                        }
                        info.pos.X = -40 + (10 - info.fVal[2]) * 37;
                        info.pos.Y = 420 - (10 - info.fVal[2]) * 28;
                    }
                    else
                    {
                        // On the second leg p rises again, with a step growing by 0.0025 per call
                        // from 0.01. X moves back by 37 per unit of p, while Y drops from fVal[4]
                        // by 8 per unit.
                        info.fVal[2] +=info.fVal[3];
                        info.fVal[3] += 0.0025f;
                        info.pos.X = -40 + (10 - info.fVal[2]) * 37;
                        info.pos.Y = info.fVal[4] - info.fVal[2] * 8;
                    }
                }
                if(info.count == 45)
                {
                    info.iVal[1] = 40;
                }
                if(info.count == 10)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 44, 28);
                }
                if(info.count == 22)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 32, 40);
                }
                if(info.count == 34)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 20, 52);
                }
                if(info.count == 55 || info.count == 60 || info.count == 65 || info.count == 70 || info.count == 75
                    || info.count == 80)
                {
                    // Six rings of 16 bullets fire at counts 55 to 80, one every 5 counts, spread
                    // over 360 degrees in steps of 360 / 15 = 24. The first ring is aimed at the
                    // player, and each later ring turns 3.5 degrees further, so the ring at 80 is
                    // offset by 17.5.
                    float BULLET_RANGE = 360;
                    int bqCount = 16;
                    if(info.count == 55)
                    {
                        info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X,
                            GameObjectManager.player.pos.Y);
                    }
                    else
                    {
                        info.fVal[5] += 3.5f;
                    }
                    float baseB = info.fVal[5] - BULLET_RANGE / 2;
                    SoundManager.playSE("bullet2", true);
                    for(int i = 0;i < bqCount;i++)
                    {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                            BasicMover.create(baseB + BULLET_RANGE / (bqCount - 1) * i, 5.5f), "vb2_blue");
                    }
                }
                if(info.count == 150)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 6)
            {
                info.bounding.div = 0;
                info.outCount = 80;
                if(info.count == 30)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 7)
            {
                // Phase 7 enters at (180, -40) with iVal[0] = 60 and iVal[1] = 0, so the slip
                // frame keeps stepping upward every 8 calls. At count 25 it switches to a
                // MugenMover anchored at the current position.
                info.bounding.div = 2;
                if(info.count == 1)
                {
                    info.pos.X = 180;
                    info.pos.Y = -40;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(70, 10, -0.05f, 1),info);
                    info.movingFlag = true;
                    info.iVal[0] = 60;
                    info.iVal[1] = 0;
                }
                if(info.count == 25)
                {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(MugenMover.create(info.pos.X, info.pos.Y, 350, 80, 300),info);
                    info.movingFlag = true;
                    info.iVal[6] = 25;
                }
                // Between counts 31 and 519, iVal[6] counts up from 25 and fires one aimed shot,
                // with up to 5 degrees of random spread either way, on each value from 29 to 35,
                // then resets to 0. The first burst falls on counts 34 to 40, then a 7-shot burst
                // follows every 35 calls, with the sound on each burst's first shot.
                if(info.count > 30 && info.count < 520)
                {
                    info.iVal[6] += 1;
                    if(info.iVal[6] == 29)
                    {
                        SoundManager.playSE("bullet1", true);
                    }
                    if(info.iVal[6] > 28)
                    {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                            BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X,
                            GameObjectManager.player.pos.Y) + Util.randFloat(-5f, 5f), 5.5f), "pinkBullet");
                        if(info.iVal[6] > 34)
                        {
                            info.iVal[6] = 0;
                        }
                    }
                }
                // At count 530 a slow mover and iVal[1] = -50 drive iVal[0] downward. At 548 the
                // dash from phase 1 follows with a larger third argument, and the phase ends at
                // 570.
                if(info.count == 530)
                {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(90, 1, -0.03f, 0.04f),info);
                    info.movingFlag = true;
                    info.iVal[1] = -50;
                }
                if(info.count == 548)
                {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(270, 16, 0.12f, 30),info);
                    info.movingFlag = true;
                    EffectManager.effect("sandy_dash_wakka",
                        GameManager.x + info.pos.X, GameManager.y + info.pos.Y - 100, 0,
                        new Vector3(0, 0, 0));
                    EffectManager.effect("sandy_dash", GameManager.x + info.pos.X,
                        GameManager.y + info.pos.Y - 150, 0,
                        new Vector3(0, 0, 0));
                    SoundManager.playSE("mikado_out", true);
                }
                if(info.count == 570)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 8)
            {
                info.bounding.div = 0;
                info.outCount = 120;
                if(info.count == 100)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 9)
            {
                // Phase 9 also sets iVal[0] = -100 with iVal[1] = -9999, so the frame index steps
                // down at the shortest reload of 2 calls.
                info.bounding.div = 2;
                if(info.count == 1)
                {
                    info.pos.X = -40;
                    info.pos.Y = 250;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(340, 10, 0.05f, 16),info);
                    info.movingFlag = true;
                    info.iVal[1] = -9999;
                    info.iVal[0] = -100;
                }
                if(info.count == 15)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 46, 78);
                }
                if(info.count == 28)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 33, 65);
                }
                if(info.count == 41)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 20, 52);
                }
                if(info.count == 70)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 10)
            {
                info.bounding.div = 0;
                info.outCount = 120;
                if(info.count == 100)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 11)
            {
                // Phase 11 mirrors phase 5 from (520, 420). X uses 520 - (10 - p) * 37 so the path
                // runs the other way, iVal[1] = 9999 pins iVal[0] to 100, and count 45 sets
                // iVal[1] to -40.
                info.bounding.div = 2;
                if(info.count == 1)
                {
                    info.pos.X = 520;
                    info.pos.Y = 420;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = null;
                    info.movingFlag = false;
                    info.fVal[2] = 10;
                    info.fVal[3] = 0.3f;
                    info.fVal[4] = 0;
                    info.iVal[6] = 0;
                    info.iVal[1] = 9999;
                }
                else if(info.count > 1)
                {
                    if(info.iVal[6] == 0)
                    {
                        info.fVal[2] -= Math.Max(info.fVal[3], 0.01f);
                        info.fVal[3] -= 0.0045f;
                        if(info.fVal[2] <= 0)
                        {
                            info.iVal[6] = 1;
                            info.fVal[3] = 0.01f;
                            info.fVal[4] = 420 - (10 - info.fVal[2]) * 28;
                        }
                        info.pos.X = 520 - (10 - info.fVal[2]) * 37;
                        info.pos.Y = 420 - (10 - info.fVal[2]) * 28;
                    }
                    else
                    {
                        info.fVal[2] +=info.fVal[3];
                        info.fVal[3] += 0.0025f;
                        info.pos.X = 520 - (10 - info.fVal[2]) * 37;
                        info.pos.Y = info.fVal[4] - info.fVal[2] * 8;
                    }
                }
                if(info.count == 45)
                {
                    info.iVal[1] = -40;
                }
                if(info.count == 10)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 44, 28);
                }
                if(info.count == 22)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 32, 40);
                }
                if(info.count == 34)
                {
                    SandyTargetEffect.create(info.pos.X, info.pos.Y + Util.randFloat(0, 100), 20, 52);
                }
                // Same six rotating rings as phase 5, fired from this phase's position.
                if(info.count == 55 || info.count == 60 || info.count == 65 || info.count == 70 || info.count == 75
                    || info.count == 80)
                {
                    float BULLET_RANGE = 360;
                    int bqCount = 16;
                    if(info.count == 55)
                    {
                        info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X,
                            GameObjectManager.player.pos.Y);
                    }
                    else
                    {
                        info.fVal[5] += 3.5f;
                    }
                    SoundManager.playSE("bullet2", true);
                    float baseB = info.fVal[5] - BULLET_RANGE / 2;
                    for(int i = 0;i < bqCount;i++)
                    {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                            BasicMover.create(baseB + BULLET_RANGE / (bqCount - 1) * i, 5.5f), "vb2_blue");
                    }
                }
                if(info.count == 150)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 12)
            {
                info.bounding.div = 0;
                info.outCount = 80;
                if(info.count == 30)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 13)
            {
                // Phase 13 mirrors phase 7 from (300, -40), with angle 110, iVal[0] = -60, a
                // MugenMover whose last argument is negated, and iVal[1] = 50 at count 530.
                info.bounding.div = 2;
                if(info.count == 1)
                {
                    info.pos.X = 300;
                    info.pos.Y = -40;
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(110, 10, -0.05f, 1),info);
                    info.movingFlag = true;
                    info.iVal[0] = -60;
                    info.iVal[1] = 0;
                }
                if(info.count == 25)
                {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(MugenMover.create(info.pos.X, info.pos.Y, 350, 80, -300),info);
                    info.movingFlag = true;
                    info.iVal[6] = 25;
                }
                if(info.count > 30 && info.count < 520)
                {
                    info.iVal[6] += 1;
                    if(info.iVal[6] == 29)
                    {
                        SoundManager.playSE("bullet1", true);
                    }
                    if(info.iVal[6] > 28)
                    {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y,
                            BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X,
                            GameObjectManager.player.pos.Y) + Util.randFloat(-5f, 5f), 5.5f), "pinkBullet");
                        if(info.iVal[6] > 34)
                        {
                            info.iVal[6] = 0;
                        }
                    }
                }
                if(info.count == 530)
                {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(90, 1, -0.03f, 0.04f),info);
                    info.movingFlag = true;
                    info.iVal[1] = 50;
                }
                if(info.count == 548)
                {
                    MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(270, 16, 0.12f, 30),info);
                    info.movingFlag = true;
                    EffectManager.effect("sandy_dash_wakka",
                        GameManager.x + info.pos.X, GameManager.y + info.pos.Y - 100, 0,
                        new Vector3(0, 0, 0));
                    EffectManager.effect("sandy_dash", GameManager.x + info.pos.X,
                        GameManager.y + info.pos.Y - 150, 0,
                        new Vector3(0, 0, 0));
                    SoundManager.playSE("mikado_out", true);
                }
                if(info.count == 570)
                {
                    info.iVal[5] = -anim;
                }
            }
            else if(anim == 14)
            {
                //撤退
                info.bounding.div = 0;
                // Phase 14 sets hp to 0 and iVal[11] to 1 on every call, and no phase follows it.
                info.hp = 0;
                info.iVal[11] = 1;
            }
            return false;
        }
    }
}
