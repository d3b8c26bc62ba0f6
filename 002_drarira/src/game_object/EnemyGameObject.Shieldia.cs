/*
 * Runs one frame of a three-stage shield-bearing boss and always returns false. First it gates on
 * the intro: it waits for the entry move, runs the talk, and spawns the boss field. Then it counts
 * down `ShootingInfo.bossTime`. `ShootingInfo.bossHpStock` (2, 1, 0) selects a stage whose attack
 * step lives in `iVal[4]` and is timed by `info.count`. After every stage the shared shield code
 * draws a gauge ring from `ShootingInfo.shieldCount` and shows or removes a shield effect whenever
 * `ShootingInfo.shieldingFlag` is raised. All per-boss state sits in the `iVal`, `fVal` and `oVal`
 * slots of `info`.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using drarira.effect;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.game_object.danmaku;
using drarira.image;
using drarira.input;
using drarira.manager;
using drarira.shooting_info;
using drarira.sound;
using drarira.util;
using Microsoft.Xna.Framework;

namespace drarira.game_object
{
    /// <summary>
    /// 敵の動き関数を持つクラス
    /// </summary>
    public partial class EnemyGameObject : GameObject
    {
        #region static メソッド一覧
        /// <summary>
        /// 盾の守護者シルディア 2ボス
        /// </summary>
        static bool shieldia(GameObjectInfo info)
        {
            // Intro gate, active while either boss flag is set. The entry move must end first,
            // then the talk runs, and no attack code runs until the talk is over.
            if (ShootingInfo.bossFirstFlag || ShootingInfo.bossTalkingFlag)
            {
                if (info.deathCount != -1)
                {
                    // `danmakuActionFirst` marks the frame-by-frame wait for the entry mover; the
                    // talk is set up once, on the first frame `movingFlag` is clear.
                    if (info.danmakuActionFirst)
                    {
                        if (!info.movingFlag)
                        {
                            info.danmakuActionFirst = false;
                            info.count = 0;
                            ShootingInfo.bossTalkingFlag = true;
                            ShootingInfo.bossTalkScripts = ShootingInfo.bossTalkScripts1;
                            ShootingInfo.bossFirstFlag = false;
                            ShootingInfo.bossTalkEnemySubName = "盾の守護者";
                            ShootingInfo.bossTalkEnemyName = "シルディア ハルトマン";
                            ShootingInfo.bossTalkEnemyNameColor = new Color((byte)255, (byte)255, (byte)255, (byte)255);
                            ShootingInfo.shieldFlag = false;
                            // Clears the slots the stages and shield code read: `iVal[5]` cycle
                            // counter, `iVal[6]` burst flag, `iVal[7]` burst length, `fVal[7]`
                            // shown gauge angle, `fVal[8]` gauge hide value, and `iVal[12]` last
                            // frame's `shieldCount`.
                            info.iVal[5] = 0;
                            info.iVal[6] = 0;
                            info.iVal[7] = 0;
                            info.fVal[7] = 0;
                            info.fVal[8] = 0;
                            info.iVal[12] = 0;
                        }
                        // Every frame of the entry wait ends here, so neither the timer nor the
                        // shield gauge runs yet.
                        return false;
                    }
                    else if (!bossTalk())
                    {
                        // `bossTalk()` returned false, so the talk has ended. The boss field is
                        // spawned and this same frame falls through into the stage-1 code.
                        ShootingInfo.bossTalkingFlag = false;
                        // The shield-dive step of stage 3 sets `bounding.div` to 0 and later back
                        // to 2, so 2 is the normal value.
                        info.bounding.div = 2;
                        info.count = 0;
                        // `oVal[2]` keeps the boss field effect; stages 2 and 3 replace it with a
                        // fresh one when they start.
                        info.oVal[2] = EffectManager.effect("boss_field", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                        ShootingInfo.bossComboCounterStopFlag = false;
                    }
                    else
                    {
                        // The talk is still running, so the boss does nothing else this frame.
                        return false;
                    }
                }
            }
            // On the last stock, once time or hp has run out, the method returns before the timer
            // so it does not count down again or keep attacking.
            if (ShootingInfo.bossHpStock == 0)
            {
                if (ShootingInfo.bossTime <= 0 || info.hp <= 0)
                {
                    return false;
                }
            }
            // The timer drops once per active frame. When it reaches zero, hp is forced to -1 to
            // end the current stock; for example, bossTime 1 becomes 0 and hp is set to -1 that
            // frame.
            ShootingInfo.bossTime--;
            if (ShootingInfo.bossTime <= 0)
            {
                info.hp = -1;
                return false;
            }
#region 第1形態
            // Stage 1 cycles: charge (0), fan (1), shielded wait (2), fan plus N-way (3). Three
            // such cycles, counted in `iVal[5]`, lead back to charge. Each hand-off through
            // `nextFlag` moves the boss.
            if (ShootingInfo.bossHpStock == 2)
            {
                // After every move `danmakuActionFirst` is set again; attacks pause until the
                // mover finishes, then `count` restarts from 0 and the shield drops.
                if (info.danmakuActionFirst)
                {
                    if (!info.movingFlag)
                    {
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        ShootingInfo.shieldFlag = false;
                    }
                }
                else
                {
                    // Set by a step that wants the boss to move; the move is started once, after
                    // the step logic below.
                    bool nextFlag = false;
                    // Charge step: on frame 1 it turns stored shield charge into a laser burst,
                    // and from frame 120 it fires that burst or moves on.
                    if (info.iVal[4] == 0) //ためるよ
                    {
                        if (info.count == 1)
                        {
                            EffectManager.effect("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            SoundManager.playSE("power_tame", true);
                            // The burst needs more than 100 charge. With this multiplier the clamp
                            // then gives 100, for example shieldCount 140 gives 100 lasers-worth
                            // in `iVal[7]`.
                            if (ShootingInfo.shieldCount > 100)
                            {
                                info.iVal[6] = 1;
                                info.iVal[7] = ShootingInfo.shieldCount;
                                if (info.iVal[7] < 30)
                                {
                                    info.iVal[7] = 30;
                                }
                                else if (info.iVal[7] > 100)
                                {
                                    info.iVal[7] = 100;
                                }
                                // The charge is spent, and the shown gauge angle restarts from
                                // empty so the ring does not ease down from full.
                                ShootingInfo.shieldCount = 0;
                                info.fVal[7] = 0;
                                EffectManager.effect("shield_parge", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            }
                        }
                        else if (info.count >= 120)
                        {
                            // From frame 120, `iVal[6]` == 1 means a burst is pending, and
                            // `iVal[7]` counts it down by one per frame.
                            if (info.iVal[6] == 1)
                            {
                                if (info.iVal[7] > 0)
                                {
                                    // Fires only when the remaining count leaves remainder 1, so a
                                    // burst of 100 fires at 100, 97, ... 1, which is 34 lasers
                                    // over 100 frames.
                                    if (info.iVal[7] % 3 == 1)
                                    {
                                        // The spread shrinks as the burst drains: at 100 left it
                                        // is 10 + 5 = 15 degrees, and at 1 left it is about 10.05.
                                        float kakuDo = 10 + info.iVal[7] * 0.05f;
                                        if (kakuDo > 360)
                                        {
                                            kakuDo = 360;
                                        }
                                        // Each laser aims at the player, offset randomly within
                                        // plus or minus half the spread.
                                        float degree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - kakuDo / 2 + Util.randFloat(kakuDo);
                                        GameObjectInfo tmpInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, degree, Util.randFloat(5) + 2, 0.05f, 15, "vb1_red", 0.25f);
                                        tmpInfo.screenDeathFlag = false;
                                        tmpInfo.image.addMode = true;
                                        SoundManager.playSE("bullet1", true);
                                    }
                                    info.iVal[7] -= 1;
                                }
                                else
                                {
                                    // The burst is finished: its state is cleared, the next step
                                    // is fan (1), and a move is requested.
                                    info.iVal[6] = 0;
                                    info.iVal[7] = 0;
                                    info.iVal[4] += 1;
                                    nextFlag = true;
                                }
                            }
                            else
                            {
                                // No burst was stored, so at frame 120 the boss goes straight to
                                // the fan step and moves.
                                info.iVal[4] += 1;
                                nextFlag = true;
                            }
                        }
                    }
                    else if (info.iVal[4] == 1 || info.iVal[4] == 3) //3WAY全方位弾発射 //3WAY反対方向高速 2回目
                    {
                        // On frame 1, steps 1 and 3 fire six blue bullets fanned from 190 to 350
                        // degrees in 32-degree steps. Each one stops for 10, 20, ... 60 frames,
                        // then gets a third leg built from the player object at speed 8.
                        if (info.count == 1)
                        {
                            int nokori = 10;
                            int bulNum2 = 6;
                            for (int i = 0; i < bulNum2; i++)
                            {
                                SoundManager.playSE("bullet1", true);
                                MoverInfo tmpMove = Mover.create();
                                tmpMove.handler.add(tmpMove, BasicMover.create(190 + 160.0f / (bulNum2 - 1) * i, 6, -0.2f, 1, 2, 100));
                                tmpMove.handler.add(tmpMove, StopMover.create(nokori));
                                tmpMove.handler.add(tmpMove, BasicMover.create(GameObjectManager.player, 8, 0, 0));
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, tmpMove, "mb1_blue", 255, 255, 255);
                                nokori += 10;
                            }
                        }
                        // Step 3 only: from frame 25, every 5 frames, the previous N-way danmaku
                        // is disposed and rebuilt. Its growing parameter is 0.05 at frame 25 and
                        // 0.5 at frame 100.
                        if (info.iVal[4] == 3 && info.count >= 1 + 20 && info.count % 5 == 0)
                        {
                            DanmakuInfo.dispose(info.danmakuInfo);
                            info.danmakuInfo = DanmakuNWay.create(info, 3, 90, 2 * 65, 0, true, 0, 1, 1, 0.02f + 0.03f * ((info.count - 20f) / 5f), 8, "vb1_red", 255, 255, 255, true);
                            info.danmakuFlag = true;
                            SoundManager.playSE("bullet2", true);
                        }
                        // After 100 frames the step advances: 1 goes to 2 (wait), and 3 goes to 4,
                        // which is handled right away below.
                        if (info.count >= 70 + 30)
                        {
                            info.iVal[4]++;
                            info.count = 0;
                            // Reaching 4 ends one fan cycle; after the third cycle the boss
                            // charges again, and otherwise it loops to step 1. Either way it
                            // moves.
                            if (info.iVal[4] == 4)
                            {
                                info.iVal[5]++;
                                if (info.iVal[5] >= 3)
                                {
                                    info.iVal[4] = 0;
                                    info.iVal[5] = 0;
                                }
                                else
                                {
                                    info.iVal[4] = 1;
                                }
                                nextFlag = true;
                            }
                        }
                    }
                    else if (info.iVal[4] == 2) //待機
                    {
                        // The wait keeps the shield raised for 70 frames, then lowers it and
                        // starts step 3 with `count` at 0.
                        ShootingInfo.shieldFlag = true;
                        if (info.count >= 70)
                        {
                            ShootingInfo.shieldFlag = false;
                            info.iVal[4] += 1;
                            info.count = 0;
                        }
                    }
                    // Disposes the running mover before the new one is set; `danmakuActionFirst`
                    // then holds the attacks until arrival.
                    if (nextFlag)
                    {
                        MoverInfo.dispose(info.moverInfo);
                        info.movingFlag = true;
                        info.danmakuActionFirst = true;
                        float x = 0;
                        float y = 0;
                        float spd = 0;
                        // The destination depends on the current X band (below 150, above 350, or
                        // between), with two targets per band picked by `Util.randInt(1) == 0`.
                        // For example, from X 100 it goes to (400,120) at speed 7 or to (230,160)
                        // at speed 5.
                        if (info.pos.X < 150)
                        {
                            if (Util.randInt(1) == 0)
                            {
                                x = 400;
                                y = 120;
                                spd = 7;
                            }
                            else
                            {
                                x = 230;
                                y = 160;
                                spd = 5;
                            }
                        }
                        else if (info.pos.X > 350)
                        {
                            if (Util.randInt(1) == 0)
                            {
                                x = 220;
                                y = 180;
                                spd = 5;
                            }
                            else
                            {
                                x = 110;
                                y = 200;
                                spd = 7;
                            }
                        }
                        else
                        {
                            if (Util.randInt(1) == 0)
                            {
                                x = 370;
                                y = 190;
                                spd = 5;
                            }
                            else
                            {
                                x = 80;
                                y = 100;
                                spd = 5;
                            }
                        }
                        // The mover heads along the angle from the boss to the target and is given
                        // the straight-line distance, so the move is sized to reach that point.
                        info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, x, y), spd, -0.08f, 1, 2, Util.length(info.pos.X, info.pos.Y, x, y)), info);
                        // The shield stays up during the move; the arrival branch lowers it.
                        ShootingInfo.shieldFlag = true;
                    }
                }
            }
#endregion
#region 第2形態
            else if (ShootingInfo.bossHpStock == 1)
            {
                // Stage 2 cycles without moving: charge (0), 18 rings (1), shielded wait (2),
                // laser curtain (3), shielded wait (4). After a stock change it waits for the move
                // to end and more than 60 frames, then respawns the boss field.
                if (info.danmakuActionFirst)
                {
                    if (!info.movingFlag && info.count > 60)
                    {
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        ShootingInfo.shieldFlag = false;
                        info.oVal[2] = EffectManager.effect("boss_field", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                    }
                }
                else
                {
                    // Same charge logic as stage 1, with a 1.2 multiplier, a 50 to 100 clamp and a
                    // 0.055 spread step.
                    if (info.iVal[4] == 0) //ためる
                    {
                        if (info.count == 1)
                        {
                            EffectManager.effect("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            SoundManager.playSE("power_tame", true);
                            if (ShootingInfo.shieldCount > 100)
                            {
                                info.iVal[6] = 1;
                                // Because charge must exceed 100, 1.2 times it is at least 121 and
                                // clamps to 100; for example 110 becomes 132, then 100.
                                info.iVal[7] = (int)(ShootingInfo.shieldCount * 1.2);
                                if (info.iVal[7] < 50)
                                {
                                    info.iVal[7] = 50;
                                }
                                else if (info.iVal[7] > 100)
                                {
                                    info.iVal[7] = 100;
                                }
                                ShootingInfo.shieldCount = 0;
                                info.fVal[7] = 0;
                                EffectManager.effect("shield_parge", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            }
                        }
                        else if (info.count >= 120)
                        {
                            if (info.iVal[6] == 1)
                            {
                                if (info.iVal[7] > 0)
                                {
                                    if (info.iVal[7] % 3 == 1)
                                    {
                                        float kakuDo = 10 + info.iVal[7] * 0.055f;
                                        if (kakuDo > 360)
                                        {
                                            kakuDo = 360;
                                        }
                                        float degree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - kakuDo / 2 + Util.randFloat(kakuDo);
                                        GameObjectInfo tmpInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, degree, Util.randFloat(5) + 2, 0.05f, 15, "vb1_red", 0.25f);
                                        tmpInfo.screenDeathFlag = false;
                                        tmpInfo.image.addMode = true;
                                        SoundManager.playSE("bullet1", true);
                                    }
                                    info.iVal[7] -= 1;
                                }
                                else
                                {
                                    // Leaving the charge sets up the ring step: `iVal[5]` is the
                                    // spin toggle, `iVal[1]` counts rings, and `iVal[2]` is the
                                    // first stop time of 120.
                                    info.iVal[6] = 0;
                                    info.iVal[5] = 0;
                                    info.iVal[1] = 0;
                                    info.iVal[4]++;
                                    info.iVal[2] = 120;
                                }
                            }
                            else
                            {
                                info.iVal[4]++;
                                info.iVal[5] = 0;
                                info.iVal[1] = 0;
                                info.iVal[2] = 120;
                            }
                        }
                    }
                    else if (info.iVal[4] == 1) //円
                    {
                        // One ring every 10 frames; `count` is reset after each ring.
                        if (info.count >= 10)
                        {
                            // Each ring spins the opposite way from the last, using mirrored
                            // RotateMover arguments.
                            info.iVal[5] = (info.iVal[5] + 1) % 2;
                            int stop = info.iVal[2];
                            float degree = info.fVal[6];
                            for (int i = 0; i < 24; i++)
                            {
                                SoundManager.playSE("bullet2", true);
                                MoverInfo tmpMove = Mover.create();
                                if (info.iVal[5] == 0)
                                {
                                    // There are 24 bullets spaced 15.652174 degrees apart from the
                                    // base angle `fVal[6]`.
                                    tmpMove.handler.add(tmpMove, RotateMover.create(info.pos.X, info.pos.Y, degree + 15.652174f * i, 6, -0.2f, 1, 6, -0.2f, 1, 1, 30));
                                }
                                else
                                {
                                    tmpMove.handler.add(tmpMove, RotateMover.create(info.pos.X, info.pos.Y, degree + 15.652174f * i, -6, 0.2f, -1, 6, -0.2f, 1, 1, 30));
                                }
                                // Each ring waits 20 frames longer than the one before (120, 140,
                                // ... 460 over 18 rings). The added-change delay is also tied to
                                // it, as 30 plus the stop time.
                                tmpMove.handler.add(tmpMove, StopMover.create(stop));
                                tmpMove.handler.add(tmpMove, BasicMover.create(degree + 15.652174f * i, 4));
                                BasicBullet.createAddChange(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, tmpMove, "mb1_blue", 255, 255, 255, 30 + info.iVal[2]);
                            }
                            // The base angle turns 2.5 degrees per ring; nothing in this method
                            // resets `fVal[6]`, so it keeps building across cycles.
                            info.fVal[6] += 2.5f;
                            info.iVal[2] += 20;
                            info.count = 0;
                            info.iVal[1]++;
                            // After 18 rings (about 180 frames) the boss goes to the shielded
                            // wait.
                            if (info.iVal[1] >= 18)
                            {
                                info.iVal[4] += 1;
                            }
                        }
                    }
                    else if (info.iVal[4] == 2) //待機
                    {
                        // A 90-frame shielded wait. At its end the boss fixes four base angles
                        // from the current player direction (plus or minus 120 and plus or minus
                        // 90) and zeroes the sweep counters.
                        ShootingInfo.shieldFlag = true;
                        if (info.count >= 90)
                        {
                            info.count = 0;
                            info.iVal[4]++;
                            ShootingInfo.shieldFlag = false;
                            info.fVal[2] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 120;
                            info.fVal[3] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 120;
                            info.fVal[4] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 90;
                            info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 90;
                            info.iVal[5] = 0;
                            info.iVal[7] = 0;
                            info.iVal[8] = 0;
                            info.iVal[9] = 0;
                        }
                    }
                    else if (info.iVal[4] == 3) //レーザーカーテン
                    {
                        // The laser curtain lasts 400 frames. Because `count % 1` is always 0,
                        // four red bullets are fired every frame.
                        if (info.count == 1)
                        {
                            SoundManager.playSE("bullet1", true);
                        }
                        if (info.count % 1 == 0)
                        {
                            GameObjectInfo tmpInfo = null;
                            // The outer pair starts at plus or minus 120 and closes by `iVal[7]`
                            // (0 to 105, step 1), so it sweeps between plus or minus 120 and plus
                            // or minus 15 around the locked direction.
                            tmpInfo = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[2] + info.iVal[7], 10), "vb1_red");
                            tmpInfo.image.addMode = true;
                            tmpInfo = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[3] - info.iVal[7], 10), "vb1_red");
                            tmpInfo.image.addMode = true;
                            // The inner pair starts at plus or minus 90 and closes by `iVal[9]` (0
                            // to 70, step 2), so it sweeps between plus or minus 90 and plus or
                            // minus 20.
                            tmpInfo = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[4] + info.iVal[9], 10), "vb1_red");
                            tmpInfo.image.addMode = true;
                            tmpInfo = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[5] - info.iVal[9], 10), "vb1_red");
                            tmpInfo.image.addMode = true;
                            // `iVal[5]` sets the outer sweep direction and flips at 105 and 0,
                            // giving a back-and-forth swing.
                            if (info.iVal[5] == 0)
                            {
                                info.iVal[7]++;
                                if (info.iVal[7] >= 105)
                                {
                                    info.iVal[7] = 105;
                                    info.iVal[5] = 1;
                                }
                            }
                            else
                            {
                                info.iVal[7]--;
                                if (info.iVal[7] <= 0)
                                {
                                    info.iVal[7] = 0;
                                    info.iVal[5] = 0;
                                }
                            }
                            // `iVal[8]` sets the inner sweep direction and flips at 70 and 0, so
                            // the inner pair swings about 1.5 times as fast as the outer pair.
                            if (info.iVal[8] == 0)
                            {
                                info.iVal[9] += 2;
                                if (info.iVal[9] >= 70)
                                {
                                    info.iVal[9] = 70;
                                    info.iVal[8] = 1;
                                }
                            }
                            else
                            {
                                info.iVal[9] -= 2;
                                if (info.iVal[9] <= 0)
                                {
                                    info.iVal[9] = 0;
                                    info.iVal[8] = 0;
                                }
                            }
                        }
                        if (info.count >= 400)
                        {
                            info.count = 0;
                            info.iVal[4] += 1;
                        }
                    }
                    else if (info.iVal[4] == 4) //待機
                    {
                        // 120 shielded frames, then the shield drops and the cycle restarts at the
                        // charge step.
                        ShootingInfo.shieldFlag = true;
                        if (info.count >= 120)
                        {
                            info.count = 0;
                            info.iVal[4] = 0;
                            ShootingInfo.shieldFlag = false;
                        }
                    }
                }
            }
#endregion
#region 第3形態
            else if (ShootingInfo.bossHpStock == 0)
            {
                // Stage 3 cycles: charge (0), pause (1), hover until the player lines up (2), dive
                // with bullets (3), re-entry (4). It starts with the same move wait and field
                // respawn as stage 2.
                if (info.danmakuActionFirst)
                {
                    if (!info.movingFlag && info.count > 60)
                    {
                        info.danmakuActionFirst = false;
                        info.count = 0;
                        ShootingInfo.shieldFlag = false;
                        info.oVal[2] = EffectManager.effect("boss_field", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                    }
                }
                else
                {
                    if (info.iVal[4] == 0) //ためる
                    {
                        if (info.count == 1)
                        {
                            EffectManager.effect("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            SoundManager.playSE("power_tame", true);
                            if (ShootingInfo.shieldCount > 100)
                            {
                                info.iVal[6] = 1;
                                // The multiplier is 1.5 and the clamp is 100 to 150; any charge
                                // over 100 gives at least 151, which clamps to 150, and the spread
                                // is then 19 degrees.
                                info.iVal[7] = (int)(ShootingInfo.shieldCount * 1.5);
                                if (info.iVal[7] < 100)
                                {
                                    info.iVal[7] = 100;
                                }
                                else if (info.iVal[7] > 150)
                                {
                                    info.iVal[7] = 150;
                                }
                                ShootingInfo.shieldCount = 0;
                                info.fVal[7] = 0;
                                EffectManager.effect("shield_parge", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                            }
                        }
                        else if (info.count >= 120)
                        {
                            if (info.iVal[6] == 1)
                            {
                                if (info.iVal[7] > 0)
                                {
                                    if (info.iVal[7] % 3 == 1)
                                    {
                                        float kakuDo = 10 + info.iVal[7] * 0.06f;
                                        if (kakuDo > 360)
                                        {
                                            kakuDo = 360;
                                        }
                                        float degree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - kakuDo / 2 + Util.randFloat(kakuDo);
                                        GameObjectInfo tmpInfo = LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, degree, Util.randFloat(5) + 2, 0.05f, 15, "vb1_red", 0.25f);
                                        tmpInfo.screenDeathFlag = false;
                                        tmpInfo.image.addMode = true;
                                        SoundManager.playSE("bullet1", true);
                                    }
                                    info.iVal[7] -= 1;
                                }
                                else
                                {
                                    info.iVal[6] = 0;
                                    info.iVal[7] = 0;
                                    info.iVal[4] += 1;
                                }
                            }
                            else
                            {
                                info.iVal[4] += 1;
                            }
                        }
                    }
                    else if (info.iVal[4] == 1)
                    {
                        // After 70 frames the shield goes up and the mover is swapped for a
                        // MugenMover created at the current position.
                        if (info.count >= 70)
                        {
                            ShootingInfo.shieldFlag = true;
                            MoverInfo.dispose(info.moverInfo);
                            info.moverInfo = MoverInfo.setMoverInfo(MugenMover.create(info.pos.X, info.pos.Y, 600, 50, 350), info);
                            info.movingFlag = true;
                            info.iVal[4] += 1;
                            info.count = 0;
                        }
                    }
                    else if (info.iVal[4] == 2) //待機
                    {
                        // Triggers when the player's X is within 50 of the boss. A guideline
                        // effect is drawn at a fixed y of 300 and a two-leg mover is set: a
                        // slowing leg at 270 degrees, then a speed-18 leg at 90 degrees.
                        if (GameObjectManager.player.pos.X >= info.pos.X - 50 && GameObjectManager.player.pos.X <= info.pos.X + 50)
                        {
                            EffectManager.effect("shieldia_guidline", GameManager.x + info.pos.X, 300, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                            SoundManager.playSE("shield_smash", true);
                            MoverInfo.dispose(info.moverInfo);
                            MoverInfo tmpMove = Mover.create();
                            tmpMove.handler.add(tmpMove, BasicMover.create(270, 8, -0.4f, 1, 2, 100));
                            tmpMove.handler.add(tmpMove, BasicMover.create(90, 18));
                            info.moverInfo = MoverInfo.setMoverInfo(tmpMove, info);
                            info.movingFlag = true;
                            info.iVal[4] += 1;
                            info.count = 0;
                        }
                    }
                    else if (info.iVal[4] == 3)//真ん中に向かう弾 &レーザー雨で移動
                    {
                        // Every 3 frames the boss fires two blue fans from 30 to each side and
                        // five red rain bullets.
                        if (info.count % 3 == 0)
                        {
                            SoundManager.playSE("bullet2", true);
                            // `iVal[5]` grows by one per wrap, so each dive widens the fan by 5
                            // degrees and, every two dives, adds two bullets. With `iVal[5]` 0 the
                            // fan is 60 wide, `bulNum` is 4, and the loop fires 3 bullets at 185,
                            // 205, 225 plus `rndDeg`.
                            float rndDeg = -5 + Util.randFloat(10);
                            float fanWidth = 60 + info.iVal[5] * 5;
                            int bulNum = 4 + ((info.iVal[5] / 2) * 2);
                            float degree = 205 + rndDeg;
                            float spd = 3;
                            float startDegree = degree - fanWidth / 2 + fanWidth / (bulNum - 1) / 2;
                            for (int i = 0; i < bulNum - 1; i++)
                            {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X + 30, info.pos.Y, BasicMover.create(startDegree + fanWidth / (bulNum - 1) * i, spd, 0, 0), "mb1_blue");
                            }
                            // The second fan mirrors the first: it centers at 335 minus the same
                            // random offset, so with `iVal[5]` 0 its bullets sit at 315, 335, 355.
                            float degree2 = 155 + 180 - rndDeg;
                            float spd2 = 3;
                            float startDegree2 = degree2 - fanWidth / 2 + fanWidth / (bulNum - 1) / 2;
                            for (int i = 0; i < bulNum - 1; i++)
                            {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X - 30, info.pos.Y, BasicMover.create(startDegree2 + fanWidth / (bulNum - 1) * i, spd2, 0, 0), "mb1_blue");
                            }
                            // Rain bullets take random angles from 247.5 to 292.5 degrees, with a
                            // small random extra value per bullet.
                            float rainDegree = 247.5f;
                            for (int i = 0; i < 5; i++)
                            {
                                GameObjectInfo tmpInfo = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(rainDegree + Util.randFloat(45), 2, 0.001f + Util.randFloat(0.1f), 7), "vb1_red", 255, 255, 255);
                                tmpInfo.image.addMode = true;
                            }
                        }
                        // Once Y reaches 620, the boss wraps to (240,-70) and gets a mover that
                        // holds for 120 frames, then moves at 90 degrees while slowing.
                        if (info.pos.Y >= 620)
                        {
                            info.pos.X = 240;
                            info.pos.Y = -70;
                            MoverInfo.dispose(info.moverInfo);
                            MoverInfo tmpMove = Mover.create();
                            tmpMove.handler.add(tmpMove, StopMover.create(120));
                            tmpMove.handler.add(tmpMove, BasicMover.create(90, 8, -0.15f, 1, 2, 250));
                            tmpMove.handler.setLoop(tmpMove, 1);
                            info.moverInfo = MoverInfo.setMoverInfo(tmpMove, info);
                            info.movingFlag = true;
                            info.iVal[4]++;
                            info.iVal[5]++;
                            info.count = 0;
                            // `div` is zeroed and `fVal[8]` is set to 10 so the gauge ring is
                            // hidden until the re-entry step restores both.
                            info.bounding.div = 0;
                            info.fVal[8] = 10;
                        }
                    }
                    else if (info.iVal[4] == 4) //待機
                    {
                        // At frame 120, when the hold ends, `div` and the gauge are restored. Once
                        // the mover clears `movingFlag`, the cycle restarts at the charge step
                        // with the shield down.
                        if (info.count == 120)
                        {
                            info.bounding.div = 2;
                            info.fVal[8] = 0;
                        }
                        if (!info.movingFlag)
                        {
                            info.iVal[4] = 0;
                            info.count = 0;
                            ShootingInfo.shieldFlag = false;
                        }
                    }
                }
            }
#endregion

            //--- 盾シールドの続き
            if (info.iVal[12] < 100 && ShootingInfo.shieldCount >= 100)
            {
                // `iVal[12]` holds last frame's `shieldCount`, so this fires only on the frame the
                // charge first reaches 100. It snaps the shown angle to a full 360.
                EffectManager.effect("shield_charge", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                SoundManager.playSE("shield_charge", true);
                info.fVal[7] = 360;
            }
            // Remembered for the crossing test on the next frame.
            info.iVal[12] = ShootingInfo.shieldCount;
            // The ring is drawn only while `fVal[8]` is under 5, so the wrap in stage 3 hides it.
            if (info.fVal[8] < 5)
            {
                float maxKaku = 100;
                // Charge maps to a 0 to 100 percent fill capped at 100. For example, charge 50
                // gives 50 percent, a target arc of 180 degrees and a width of 0.5.
                float nowKaku = (ShootingInfo.shieldCount) > maxKaku ? 100 : ((ShootingInfo.shieldCount) * 100 / maxKaku);
                float pos = 200;
                float kaku = 360 * nowKaku / 100;
                float width = 1 * nowKaku / 100;
                float  colorParsent=1;
                // The shown angle eases 5% of the gap per frame; from 0 toward 180 it reaches 9 on
                // the first frame.
                info.fVal[7] = MathHelper.Lerp(info.fVal[7], kaku, 0.05f);
                // A full ring pulses: `iVal[13]` steps a sine with a 90-frame period, so the green
                // and blue share moves between 0 and 0.8 (0.4 at phase 0, 0.8 at 22 frames).
                if (info.fVal[7] >= 359.9)
                {
                    info.iVal[13]++;
                    colorParsent = (float)(((float)Math.Sin(info.iVal[13] % 90 * 360.0f / 90 * Math.PI / 180) + 1) * 0.8f /2);
                    // A new ring effect is added every frame the gauge is shown, using the
                    // full-gauge image and the pulsing tint.
                    GameManager.easyVertexEffectManager.add(GameManager.lowVertexEffectManager, OldRingEffect.create(60, MathHelper.ToRadians(270), MathHelper.ToRadians(info.fVal[7]),
                   StateMover.create(85, 0, 1, 2), StateMover.create(70, 0, 1, 0), StateMover.create(0, 0, 1, 0), StateMover.create(0, 0, 1, 0), new Color(1, colorParsent, colorParsent), new Color(1, colorParsent, colorParsent),
                   StateMover.create(pos, 0, 0, 0, 1, 0), StateMover.create(pos, 0, 0, 0, 1, 0), width, 1, StateMover.create(0, 0, 1, 0), StateMover.create(0, 0, 1, 0), StateMover.create(0, 0, 1, 0), StateMover.create(0, 0, 1, 0),
                   StateMover.create(0, 0, 1, 0), new Vector3(GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0), GameImageSourceMap.sub.get("shield_gage_max")));
                }
                else
                {
                    // Below full, the ring is plain white with the normal gauge image.
                    GameManager.easyVertexEffectManager.add(GameManager.lowVertexEffectManager, OldRingEffect.create(60, MathHelper.ToRadians(270), MathHelper.ToRadians(info.fVal[7]),
                   StateMover.create(85, 0, 1, 2), StateMover.create(70, 0, 1, 0), StateMover.create(0, 0, 1, 0), StateMover.create(0, 0, 1, 0), Color.White, Color.White,
                   StateMover.create(pos, 0, 0, 0, 1, 0), StateMover.create(pos, 0, 0, 0, 1, 0), width, 1, StateMover.create(0, 0, 1, 0), StateMover.create(0, 0, 1, 0), StateMover.create(0, 0, 1, 0), StateMover.create(0, 0, 1, 0),
                   StateMover.create(0, 0, 1, 0), new Vector3(GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0), GameImageSourceMap.sub.get("shield_gage")));
                }
            }
            // Frame counter used to space out the shield sound.
            info.iVal[14]++;
            // `shieldingFlag` acts as a one-frame signal: it is cleared at the end of this block,
            // so each raise is handled once.
            if (ShootingInfo.shieldingFlag)
            {
                // `iVal[10]` == 1 means a shield effect is live. When a new one starts while the
                // old one is still fading (`iVal[11]` over 1), the old children are deleted first,
                // with false instead of the true used on release.
                if (info.iVal[10] == 0)
                {
                    if (info.iVal[11] > 1)
                    {
                        // `oVal[0]` holds the children returned by `EffectManager.effect` for the
                        // shield effect and is read here as a `GameEffect` array.
                        foreach (GameEffect child in (GameEffect[])info.oVal[0])
                        {
                            EffectManager.deleteEffect(child, false);
                        }
                        info.iVal[11] = 0;
                    }
                    info.oVal[0] = EffectManager.effect("shieldia_shielded", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                    info.iVal[10] = 1;
                }
                // The sound plays when more than 3 frames have passed since the last play, so at
                // most once every 4 frames while blocking.
                if (info.iVal[14] > 3)
                {
                    SoundManager.playSE("shield", true);
                    info.iVal[14] = 0;
                }
                ShootingInfo.shieldingFlag = false;
            }
            else
            {
                // On frames without shield contact, `iVal[11]` counts down from 30, set when the
                // effect is released. A new block within 28 frames of release removes the fading
                // children.
                info.iVal[11]--;
                if (info.iVal[10] == 1)
                {
                    foreach (GameEffect child in (GameEffect[])info.oVal[0])
                    {
                        EffectManager.deleteEffect(child, true);
                    }
                    info.iVal[10] = 0;
                    info.iVal[11] = 30;
                }
            }
            // Every path of this method returns false.
            return false;
        }

        #endregion
    }
}
