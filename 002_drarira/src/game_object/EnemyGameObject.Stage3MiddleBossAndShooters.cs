/*
 * Per-frame attack routines for a scripted stage-3 mid-boss and for several smaller shooters, each
 * paired with a Final routine that cleans up after it. A pattern routine spawns its option
 * children and zeroes its counters on the first call, when danmakuActionFirst is set, then clears
 * that flag. Later calls use slots in iVal and fVal as timers and phase counters to decide when to
 * fire. The Final routines kill or hide the children, release stored effects and, when hp is at or
 * below zero, play death effects and add score. The mid-boss also writes global ShootingInfo state
 * such as middleBossFlag and the buster counters.
 */
namespace drarira.game_object
{
    using drarira.game_object.mover;
    using drarira.game_object.mover.d2;
    using Microsoft.Xna.Framework;
    using System;
    using System.Runtime.CompilerServices;
    using drarira;
    using drarira.effect;
    using drarira.image;
    using drarira.manager;
    using drarira.sound;
    using drarira.util;
    using drarira.shooting_info;

    public partial class EnemyGameObject : GameObject
    {
        /// <summary>
        /// Runs the mid-boss as a timeline keyed on info.count, which this routine only resets and
        /// never advances. Two arms at children 0 and 1 fire spirals. From 720 four satellites at
        /// children 2-5 fire aimed shots. From 783 two lasers at children 6 and 7 fire. The fixed
        /// child indices are relied on both here and in stage3MiddleBossFinal. The routine always
        /// returns false.
        /// </summary>
        private static bool stage3MiddleBoss(GameObjectInfo info)
        {
            // Runs once. It registers this object as the global mid-boss, with its starting hp as
            // the maximum, before any attack runs.
            if (info.danmakuActionFirst)
            {
                ShootingInfo.middleBossFlag = true;
                ShootingInfo.bossGageIn = 0;
                ShootingInfo.middleBoss = info;
                ShootingInfo.middleBossMaxHp = info.hp;

                // The arms are created at offsets -140 and +140 from the boss. Every later
                // reference assumes they are children 0 and 1, in that order.
                GameObjectInfo item = create2("option", "golem_robo_powered_l", info.pos.X, info.pos.Y, -140f, 50f, 5f, info);
                info.children.Add(item);
                item = create2("option", "golem_robo_powered_r", info.pos.X, info.pos.Y, 140f, 50f, 5f, info);
                info.children.Add(item);
                info.oVal[0] = null;
                info.oVal[1] = null;
                info.oVal[2] = null;
                info.oVal[3] = null;
                // iVal[5] is the spiral cycle timer and iVal[6] the rotating spiral angle,
                // starting at 125 degrees. iVal[10] stays 0 until the Final routine takes over.
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 125;
                info.iVal[7] = 35;
                info.iVal[10] = 0;
                info.count = 0;
                info.danmakuActionFirst = false;
            }
            // This is set on every call, before the early return, so the arms keep this value
            // during the Final routine's countdown too.
            info.children[0].outCount = 120;
            info.children[1].outCount = 120;
            // A nonzero iVal[10] means stage3MiddleBossFinal has started, so the timeline stops
            // here and no further attacks are scheduled.
            if (info.iVal[10] != 0)
            {
                return false;
            }
            // The current mover is disposed before the replacement is attached, so only one mover
            // drives the boss at a time.
            if (info.count == 40)
            {
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(MugenMover.create(info.pos.X, info.pos.Y, 350f, 100f, 450), info);
                info.movingFlag = true;
            }
            // iVal[5] cycles with a period of 50 calls: it enters as 0 once, then as 1 to 50, and
            // at 50 it wraps back to 1. Even values 2 to 26 fire, giving 13 volleys per cycle, and
            // the sound plays only on the first of them.
            if ((info.count >= 50) && (info.count <= 700))
            {
                if (((info.iVal[5] >= 1) && (info.iVal[5] <= 26)) && ((info.iVal[5] % 2) == 0))
                {
                    if (info.iVal[5] == 2)
                    {
                        SoundManager.playSE("bullet1", true);
                    }
                    GameObjectInfo bullet = null;
                    // Each volley sends 8 bullets 45 degrees apart from each arm. The right arm
                    // uses the negated angle, so the two spirals mirror each other. For example,
                    // with iVal[6] at 125 the left arm fires at 125, 170 and so on, and the right
                    // arm at -125, -80 and so on.
                    for (int i = 0; i < 8; i++)
                    {
                        bullet = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create((float)(info.iVal[6] + (45 * i)), 1f, 0.08f, 6f), "vb1_blue");
                        bullet.image.addMode = true;
                        bullet = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create((float)(-info.iVal[6] + (45 * i)), 1f, 0.08f, 6f), "vb1_blue");
                        bullet.image.addMode = true;
                    }
                    // Advancing the angle by 1 degree per volley makes each ring slightly rotated
                    // from the last, which produces the spiral.
                    info.iVal[6]++;
                }
                if (info.iVal[5] == 50)
                {
                    info.iVal[5] = 0;
                }
                info.iVal[5]++;
            }
            // At 720 the boss heads for (240, 280) and four satellites appear at its position.
            // Each satellite then gets its own mover toward a different target near the corners.
            if (info.count == 720)
            {
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, 240f, 280f), 5f, -0.11f, 1f, 2, Util.length(info.pos.X, info.pos.Y, 240f, 280f)), info);
                info.movingFlag = true;
                // These four become children 2 to 5, right after the two arms. The aimed-shot
                // block and both teardowns address them by those indices.
                info.children.Add(GolemOptionEffect.create(info.pos.X, info.pos.Y));
                info.children.Add(GolemOptionEffect.create(info.pos.X, info.pos.Y));
                info.children.Add(GolemOptionEffect.create(info.pos.X, info.pos.Y));
                info.children.Add(GolemOptionEffect.create(info.pos.X, info.pos.Y));
                // optionIndex and the target coordinates are reused for all four satellites. Each
                // satellite's heading and travel distance are measured from its own current
                // position to its target.
                int optionIndex = 2;
                float targetX = 10f;
                float targetY = 120f;
                info.children[optionIndex].moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.children[optionIndex].pos.X, info.children[optionIndex].pos.Y, targetX, targetY), 6f, -0.02f, 2f, 2, Util.length(info.children[optionIndex].pos.X, info.children[optionIndex].pos.Y, targetX, targetY)), info.children[optionIndex]);
                optionIndex = 3;
                targetX = 470f;
                targetY = 120f;
                info.children[optionIndex].moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.children[optionIndex].pos.X, info.children[optionIndex].pos.Y, targetX, targetY), 6f, -0.02f, 2f, 2, Util.length(info.children[optionIndex].pos.X, info.children[optionIndex].pos.Y, targetX, targetY)), info.children[optionIndex]);
                optionIndex = 4;
                targetX = 440f;
                targetY = 350f;
                info.children[optionIndex].moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.children[optionIndex].pos.X, info.children[optionIndex].pos.Y, targetX, targetY), 6f, -0.02f, 2f, 2, Util.length(info.children[optionIndex].pos.X, info.children[optionIndex].pos.Y, targetX, targetY)), info.children[optionIndex]);
                optionIndex = 5;
                targetX = 40f;
                targetY = 350f;
                info.children[optionIndex].moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.children[optionIndex].pos.X, info.children[optionIndex].pos.Y, targetX, targetY), 6f, -0.02f, 2f, 2, Util.length(info.children[optionIndex].pos.X, info.children[optionIndex].pos.Y, targetX, targetY)), info.children[optionIndex]);
            }
            // 683 comes before 720 in time, even though it is checked later. The charge effects
            // are attached to the arms and stored in oVal[2] and oVal[3], so they can be deleted
            // later.
            if (info.count == 683)
            {
                info.oVal[2] = EffectManager.effect("golem_lazer_tame", GameManager.x + info.children[0].pos.X, GameManager.y + info.children[0].pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info.children[0]);
                info.oVal[3] = EffectManager.effect("golem_lazer_tame", GameManager.x + info.children[1].pos.X, GameManager.y + info.children[1].pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info.children[1]);
                SoundManager.playSE("power_tame", true);
            }
            // The two lasers are added after the four satellites, so they become children 6 and 7.
            // Their beam effects go into oVal[0] and oVal[1].
            if (info.count == 783)
            {
                SoundManager.playSE("bullet1", true);
                info.children.Add(NewLazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y + 15f, 90f, 10f, 1f, 717, info.children[0], 0, 0, 255));
                info.children.Add(NewLazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y + 15f, 90f, 10f, 1f, 717, info.children[1], 0, 0, 255));
                info.oVal[0] = EffectManager.effect("golem_lazer2", GameManager.x + info.children[0].pos.X, GameManager.y + info.children[0].pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info.children[0]);
                info.oVal[1] = EffectManager.effect("golem_lazer2", GameManager.x + info.children[1].pos.X, GameManager.y + info.children[1].pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info.children[1]);
                // The laser uids are stored in iVal[8] and iVal[9]. The final routine compares
                // them with the uids at indices 6 and 7 before it kills anything there.
                info.iVal[8] = info.children[6].uid;
                info.iVal[9] = info.children[7].uid;
                // The boss is sent toward (240, 100) at the same moment the lasers start.
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, 240f, 100f), 8f, -0.185f, 0.5f, 2, Util.length(info.pos.X, info.pos.Y, 240f, 100f)), info);
                info.movingFlag = true;
            }
            // Every 20 calls from 783 to 1600, the boss fires 16 bullets across a 180-degree fan
            // centred on the player. The step is 180 / 15 = 12 degrees, so the shots run from
            // aim-90 to aim+90.
            if ((((info.count >= 783) && (info.count <= 1600)) && ((info.count % 20) == 0)))
            {
                float fanWidth = 180f;
                int fanCount = 16;
                float fanStart = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - (fanWidth / 2f);
                for (int j = 0; j < fanCount; j++)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(fanStart + ((fanWidth / ((float)(fanCount - 1))) * j), 2f, 0, 0f), "mb1_blue");
                }
                SoundManager.playSE("bullet2", true);
            }
            // Every 15 calls from 820 to 1600, one pair of satellites fires a single aimed red
            // bullet each.
            if ((((info.count >= 820) && (info.count <= 1600)) && ((info.count % 15) == 0)))
            {
                int firstOption;
                // The parity of count/15 alternates the pairs. For example, 840/15 = 56 is even,
                // so children 2 and 3 fire. At 855 the quotient is 57, so children 4 and 5 fire.
                if (((info.count / 15) % 2) == 0)
                {
                    firstOption = 2;
                }
                else
                {
                    firstOption = 4;
                }
                for (int k = firstOption; k < (firstOption + 2); k++)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[k].pos.X, info.children[k].pos.Y, BasicMover.create(Util.toDegrees(info.children[k].pos.X, info.children[k].pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 2.5f, 0, 0f), "mb1_red");
                }
            }
            // Removes the laser charge and beam effects stored at 683 and 783. Each slot is cast
            // to GameEffect[], and every element is deleted before the slot is cleared.
            if (info.count == 1500)
            {
                for (int slot = 0; slot < 4; slot++)
                {
                    foreach (GameEffect effect in (GameEffect[])info.oVal[slot])
                    {
                        EffectManager.deleteEffect(effect, true);
                    }
                    info.oVal[slot] = null;
                }
            }
            // Satellites are retired by setting hp to 0 and nulling their slot rather than
            // removing it. This keeps the lasers at indices 6 and 7 and lets the Final routine's
            // null checks skip satellites that are already gone.
            if (info.count == 1650)
            {
                for (int option = 2; option < 6; option++)
                {
                    EffectManager.effect("soldier_option_del", GameManager.x + info.children[option].pos.X, GameManager.y + info.children[option].pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), null);
                    info.children[option].hp = 0;
                    info.children[option] = null;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses iVal[10] as a countdown. The first call does all cleanup, hides the boss and
        /// returns false. Each later call only increments iVal[10]. Once it passes 60, which is the
        /// 61st call overall, both arms are killed and true is returned. This nonzero value is also
        /// what halts stage3MiddleBoss.
        /// </summary>
        private static bool stage3MiddleBossFinal(GameObjectInfo info)
        {
            // This branch is taken only on the first call. Later calls take the else branch and
            // never repeat the cleanup below.
            if (info.iVal[10] == 0)
            {
                info.iVal[10]++;
            }
            else
            {
                info.iVal[10]++;
                // The arms, already hidden by the first call, stay alive until the counter passes
                // 60. Only then are they killed.
                if (info.iVal[10] > 60)
                {
                    GameObjectManager.death(info.children[0]);
                    GameObjectManager.death(info.children[1]);
                    return true;
                }
                return false;
            }
            // Zeroing bounding.div and alpha removes the boss from view. Clearing middleBossFlag
            // ends the global mid-boss state set on the first attack call.
            info.bounding.div = 0;
            info.image.alpha(0);
            ShootingInfo.middleBossFlag = false;
            // The lasers exist only if count reached 783. Each one is killed only if its uid still
            // matches the one recorded then and it is still live.
            if (info.children.Count > 6)
            {
                if ((info.children[6].uid == info.iVal[8]) && info.children[6].liveFlag)
                {
                    GameObjectManager.death(info.children[6]);
                }
                if ((info.children[7].uid == info.iVal[9]) && info.children[7].liveFlag)
                {
                    GameObjectManager.death(info.children[7]);
                }
            }
            // Any effect slot not already cleared at count 1500 is released here. The null check
            // covers both effects that were never created and effects that were already removed.
            for (int i = 0; i < 4; i++)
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
            // The four satellites are appended together, so a count above 2 means indices 2 to 5
            // exist. Satellites already nulled at 1650 are skipped.
            if (info.children.Count > 2)
            {
                for (int num3 = 2; num3 < 6; num3++)
                {
                    if (info.children[num3] != null)
                    {
                        EffectManager.effect("soldier_option_del", GameManager.x + info.children[num3].pos.X, GameManager.y + info.children[num3].pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), null);
                        info.children[num3].hp = 0;
                        info.children[num3] = null;
                    }
                }
            }
            // The arms are hidden now but not killed. They are killed when the countdown ends.
            info.children[0].image.alpha(0);
            info.children[1].image.alpha(0);
            // The death sequence runs only when hp is at or below zero. Either way, hp is forced
            // to 0 at the end of this call.
            if (info.hp <= 0)
            {
                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
                SoundManager.playSE("zako_death", true);
                SoundManager.playSE("element_field_end2", true);
                ShootingInfo.stoneChangeTime = 800;
                deathScore(info);
                BombItemEffect.create(info.pos.X, info.pos.Y);
                ShootingInfo.middleBossBusterInterval = 120;
                // The loop runs once for each entry present at the start. index advances only past
                // bullets that are kept. After a death it stays put, so the next check reads
                // whatever entry now occupies that index.
                int count = GameObjectManager.enemyBList.Count;
                int index = 0;
                for (int k = 0; k < count; k++)
                {
                    // Each converted bullet is worth half the combined crystal combo counts,
                    // truncated, with a minimum of 1. For example, 7 + 4 gives 5.5, which becomes
                    // 5, and 0 + 0 gives 1.
                    long num7 = Math.Max(1L, (long)((int)(((ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.5f))));
                    if (GameObjectManager.enemyBList[index].bombClearFlag)
                    {
                        ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, num7, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, num7);
                        GameObjectManager.death(GameObjectManager.enemyBList[index]);
                    }
                    else
                    {
                        index++;
                    }
                }
                ShootingInfo.shockBlurPow = 0.1f;
                ShootingInfo.shockBlurCtrl = 1;
                ShootingInfo.shockBlurPosX = GameManager.x + info.pos.X;
                ShootingInfo.shockBlurPosY = GameManager.y + info.pos.Y;
                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
                GameManager.shake(6, 10f, 40f, 3);
            }
            // hp is forced to 0 on this first call whether or not the boss died from damage.
            info.hp = 0;
            return false;
        }

        /// <summary>
        /// Fires straight shots from two lower options and aimed 3-way shots from two upper
        /// options. A warm-up delay comes first. The routine always returns false.
        /// </summary>
        private static bool straightAnd3Way(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
                // Children 0 and 1 sit at (-80, 20) and (80, 20) and fire straight shots. Children
                // 2 and 3 sit at (-40, -40) and (40, -40) and fire the 3-way shots.
                GameObjectInfo item = create("option", "pBullet_ti", info.pos.X, info.pos.Y, -80f, 20f, 5f, info);
                info.children.Add(item);
                item = create("option", "pBullet_ti", info.pos.X, info.pos.Y, 80f, 20f, 5f, info);
                info.children.Add(item);
                item = create("option", "pBullet_ti", info.pos.X, info.pos.Y, -40f, -40f, 5f, info);
                info.children.Add(item);
                item = create("option", "pBullet_ti", info.pos.X, info.pos.Y, 40f, -40f, 5f, info);
                info.children.Add(item);
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                info.danmakuActionFirst = false;
            }
            // This is the warm-up. Entry values 0 to 50 increment and return early, which skips 51
            // calls. On the next call iVal[4] is set to -1, and from then on both branches are
            // passed over.
            if (info.iVal[4] > 50)
            {
                info.iVal[4] = -1;
            }
            else if (info.iVal[4] >= 0)
            {
                // Returning here keeps the firing timers frozen during the warm-up.
                info.iVal[4]++;
                return false;
            }
            GameObjectInfo info2;
            // The post-increment compares the old value, so the checks below see the new one. The
            // timer runs with a period of 62 calls, and four volleys fire downward at 90 degrees
            // when the new value is 10, 20, 30 and 40.
            if (info.iVal[5]++ > 60)
            {
                info.iVal[5] = 0;
            }
            else if (((info.iVal[5] == 10) || (info.iVal[5] == 20)) || ((info.iVal[5] == 30) || (info.iVal[5] == 40)))
            {
                SoundManager.playSE("bullet1_mini", true);
                info2 = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(90f, 4f, 0f, 0f), "vBullet_ti");
                info2 = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(90f, 4f, 0f, 0f), "vBullet_ti");
            }
            // This has the same post-increment pattern with a period of 222 calls. Six 3-way
            // volleys fire at new values 120 to 220, every 20 calls.
            if (info.iVal[6]++ > 220)
            {
                info.iVal[6] = 0;
            }
            else if (((info.iVal[6] == 120) || (info.iVal[6] == 140)) || ((info.iVal[6] == 160) || (info.iVal[6] == 180)) || ((info.iVal[6] == 200) || (info.iVal[6] == 220)))
            {
                SoundManager.playSE("bullet2", true);
                // Each upper option aims at the player from its own position and adds shots at
                // plus and minus 30 degrees.
                float num = Util.toDegrees(info.children[2].pos.X, info.children[2].pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                info2 = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[2].pos.X, info.children[2].pos.Y, BasicMover.create(num, 3f, 0f, 0f), "maruBullet");
                info2 = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[2].pos.X, info.children[2].pos.Y, BasicMover.create(num + 30f, 3f, 0f, 0f), "maruBullet");
                info2 = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[2].pos.X, info.children[2].pos.Y, BasicMover.create(num - 30f, 3f, 0f, 0f), "maruBullet");
                num = Util.toDegrees(info.children[3].pos.X, info.children[3].pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                info2 = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[3].pos.X, info.children[3].pos.Y, BasicMover.create(num, 3f, 0f, 0f), "maruBullet");
                info2 = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[3].pos.X, info.children[3].pos.Y, BasicMover.create(num + 30f, 3f, 0f, 0f), "maruBullet");
                info2 = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[3].pos.X, info.children[3].pos.Y, BasicMover.create(num - 30f, 3f, 0f, 0f), "maruBullet");
            }
            return false;
        }

        /// <summary>
        /// Kills every child. When hp is at or below zero, it also plays the blood particle and
        /// sound, adds score and bumps the buster count for script enemies. It always returns true.
        /// </summary>
        private static bool straightAnd3WayFinal(GameObjectInfo info)
        {
            foreach (GameObjectInfo info2 in info.children)
            {
                GameObjectManager.death(info2);
            }
            if (info.hp <= 0)
            {
                OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticleBlood").image, 255, 200, 200, GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 270f, 360f, 100f, 20f, 1f, 0.1f, 10f, 3f, 30, 1, 1);
                SoundManager.playSE("zako_death", true);
                deathScore(info);
                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
            }
            return true;
        }

        /// <summary>
        /// Fires mirrored spirals from two options in timed phases held in iVal[7]. The spiral
        /// angle in iVal[6] keeps advancing across phases. The routine always returns false.
        /// </summary>
        private static bool uzumaki(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
                GameObjectInfo item = create("option", "pBullet_mizu", info.pos.X, info.pos.Y, -30f, -10f, 5f, info);
                info.children.Add(item);
                item = create("option", "pBullet_mizu", info.pos.X, info.pos.Y, 30f, -10f, 5f, info);
                info.children.Add(item);
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                info.iVal[7] = 0;
                info.danmakuActionFirst = false;
            }
            if (info.iVal[4] > 50)
            {
                info.iVal[4] = -1;
            }
            else if (info.iVal[4] >= 0)
            {
                info.iVal[4]++;
                return false;
            }
            // Phases 0 to 3 and 5 to 8 fire. Phase 4 and every phase from 9 onward fall to the
            // rest branch, so firing stops for good after phase 8.
            if (((((info.iVal[7] == 0) || (info.iVal[7] == 1)) || (((info.iVal[7] == 2) || (info.iVal[7] == 3)) || (info.iVal[7] == 5))) || (info.iVal[7] == 6)) || ((info.iVal[7] == 7) || (info.iVal[7] == 8)))
            {
                // The first firing phase lasts 61 calls, since iVal[5] enters as 0, and later
                // firing phases last 60. Even values 10 to 26 fire 9 volleys per phase, each with
                // 8 bullets 45 degrees apart from each option, mirrored by the negated angle.
                if (((info.iVal[5] >= 10) && (info.iVal[5] <= 26)) && ((info.iVal[5] % 2) == 0))
                {
                    SoundManager.playSE("bullet1_mini", true);
                    for (int i = 0; i < 8; i++)
                    {
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create((float)(info.iVal[6] + (45 * i)), 2f, 0, 0f), "vBullet_mizu");
                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create((float)(-info.iVal[6] + (45 * i)), 2f, 0, 0f), "vBullet_mizu");
                    }
                    info.iVal[6]++;
                }
                // On reaching 60 the timer resets and the phase advances. The increment after this
                // line makes the next phase start at 1.
                if (info.iVal[5] == 60)
                {
                    info.iVal[5] = 0;
                    info.iVal[7]++;
                }
                info.iVal[5]++;
            }
            else if (info.iVal[5]++ == 150)
            {
                // A rest phase starts with iVal[5] at 1 and ends when the old value equals 150,
                // giving 150 calls without fire.
                info.iVal[5] = 0;
                info.iVal[7]++;
            }
            return false;
        }

        /// <summary>
        /// Same cleanup as straightAnd3WayFinal: all children are killed, and death effects and
        /// score apply only when hp is at or below zero. It always returns true.
        /// </summary>
        private static bool uzumakiFinal(GameObjectInfo info)
        {
            foreach (GameObjectInfo info2 in info.children)
            {
                GameObjectManager.death(info2);
            }
            if (info.hp <= 0)
            {
                OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticleBlood").image, 255, 200, 200, GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 270f, 360f, 100f, 20f, 1f, 0.1f, 10f, 3f, 30, 1, 1);
                SoundManager.playSE("zako_death", true);
                deathScore(info);
                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
            }
            return true;
        }
        /// <summary>
        /// Six "rotate" children circle the enemy and periodically fire outward. The fire interval
        /// is read from fVal[0], which this routine never sets. The routine always returns false.
        /// </summary>
        private static bool stage5kaitenBaramaki(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
                // The three pBullet_hi children start 120 degrees apart at 90, 210 and 330 with
                // the arguments 200 and 4.5. The three pBullet_mizu children sit at 270, 150 and
                // 30 with 100 and -3.5. Indices 0-2 and 3-5 are used by the firing loops.
                GameObjectInfo item = create("rotate", "pBullet_hi", info.pos.X, info.pos.Y, 90, 0, 200f, 0f, 0f, 4.5f, 0, 0, 0.08f, 6f, 0.1f, 100, "", "", 255, 255, 255, 0, 0, 0f, 0f, 0f, 1, "", 0, 0f, null, true, info, false);
                info.children.Add(item);
                item = create("rotate", "pBullet_hi", info.pos.X, info.pos.Y, 210, 0, 200f, 0f, 0f, 4.5f, 0, 0, 0.08f, 6f, 0.1f, 100, "", "", 255, 255, 255, 0, 0, 0f, 0f, 0f, 1, "", 0, 0f, null, true, info, false);
                info.children.Add(item);
                item = create("rotate", "pBullet_hi", info.pos.X, info.pos.Y, 330, 0, 200f, 0f, 0f, 4.5f, 0, 0, 0.08f, 6f, 0.1f, 100, "", "", 255, 255, 255, 0, 0, 0f, 0f, 0f, 1, "", 0, 0f, null, true, info, false);
                info.children.Add(item);
                item = create("rotate", "pBullet_mizu", info.pos.X, info.pos.Y, 270, 0, 100f, 0f, 0f, -3.5f, 0, 0, 0.08f, 6f, 0.1f, 100, "", "", 255, 255, 255, 0, 0, 0f, 0f, 0f, 1, "", 0, 0f, null, true, info, false);
                info.children.Add(item);
                item = create("rotate", "pBullet_mizu", info.pos.X, info.pos.Y, 150, 0, 100f, 0f, 0f, -3.5f, 0, 0, 0.08f, 6f, 0.1f, 100, "", "", 255, 255, 255, 0, 0, 0f, 0f, 0f, 1, "", 0, 0f, null, true, info, false);
                info.children.Add(item);
                item = create("rotate", "pBullet_mizu", info.pos.X, info.pos.Y, 30, 0, 100f, 0f, 0f, -3.5f, 0, 0, 0.08f, 6f, 0.1f, 100, "", "", 255, 255, 255, 0, 0, 0f, 0f, 0f, 1, "", 0, 0f, null, true, info, false);
                info.children.Add(item);
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                info.iVal[7] = 0;
                info.danmakuActionFirst = false;
            }
            // This is the same warm-up pattern as the other shooters, but the threshold is 30, so
            // 31 calls return early.
            if (info.iVal[4] > 30)
            {
                info.iVal[4] = -1;
            }
            else if (info.iVal[4] >= 0)
            {
                info.iVal[4]++;
                return false;
            }
            // Fires when iVal[5] is a multiple of fVal[0] and below 530. For example, an interval
            // of 10 gives volleys at 0, 10 and so on up to 520, for 53 in all. If fVal[0] is 0,
            // the float remainder is NaN, which never equals 0, so nothing fires.
            if (((info.iVal[5] % info.fVal[0]) == 0f) && (info.iVal[5] < 530))
            {
                SoundManager.playSE("bullet1_mini", true);
                for (int i = 0; i < 3; i++)
                {
                    // Each shot follows the line from the enemy's centre through the child, so
                    // bullets fly straight outward from wherever the child has rotated to.
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[i].pos.X, info.children[i].pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, info.children[i].pos.X, info.children[i].pos.Y), 3.5f, 0, 0f), "vBullet_hi");
                }
                for (int j = 3; j < 6; j++)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[j].pos.X, info.children[j].pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, info.children[j].pos.X, info.children[j].pos.Y), 3.5f, 0, 0f), "vBullet_mizu");
                }
            }
            info.iVal[5]++;
            return false;
        }

        /// <summary>
        /// Kills all six rotating children. Death effects and score follow only when hp is at or
        /// below zero. It always returns true.
        /// </summary>
        private static bool stage5kaitenBaramakiFinal(GameObjectInfo info)
        {
            foreach (GameObjectInfo info2 in info.children)
            {
                GameObjectManager.death(info2);
            }
            if (info.hp <= 0)
            {
                OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticleBlood").image, 255, 200, 200, GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 270f, 360f, 100f, 20f, 1f, 0.1f, 10f, 3f, 30, 1, 1);
                SoundManager.playSE("zako_death", true);
                deathScore(info);
                if (info.scriptEnemyFlag)
                {
                    ShootingInfo.enemyBusterCount++;
                }
            }
            return true;
        }
        /// <summary>
        /// Fires up to four bursts. Each burst has five 3-way shots that sweep toward the player
        /// with rising speed, and the side of the sweep is chosen by fVal[0]. The routine always
        /// returns false and creates no children.
        /// </summary>
        private static bool stage5Zurasi3way(GameObjectInfo info)
        {
            if (info.danmakuActionFirst)
            {
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.fVal[7] = 0f;
                info.fVal[8] = 0f;
                info.danmakuActionFirst = false;
            }
            // iVal[4] counts calls within a burst. It is incremented first, so the shots land on
            // 1, 5, 9, 13 and 17.
            info.iVal[4]++;
            if ((((info.iVal[4] == 1) || (info.iVal[4] == 5)) || ((info.iVal[4] == 9) || (info.iVal[4] == 13))) || (info.iVal[4] == 17))
            {
                // The aim is taken only on the first shot of a burst. It starts 10 degrees to one
                // side, using -10 when fVal[0] is 0 and +10 otherwise, and the speed starts at 2.
                if (info.iVal[4] == 1)
                {
                    SoundManager.playSE("bullet2", true);
                    info.fVal[7] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                    if (info.fVal[0] == 0f)
                    {
                        info.fVal[7] -= 10f;
                    }
                    else
                    {
                        info.fVal[7] += 10f;
                    }
                    info.fVal[8] = 2f;
                }
                else
                {
                    // Later shots step 2.5 degrees back toward the original aim while the speed
                    // rises by 1.5. With fVal[0] at 0 the angles go aim-10, -7.5, -5, -2.5, 0, and
                    // the speeds go 2, 3.5, 5, 6.5, 8.
                    if (info.fVal[0] == 0f)
                    {
                        info.fVal[7] += 2.5f;
                    }
                    else
                    {
                        info.fVal[7] -= 2.5f;
                    }
                    info.fVal[8] += 1.5f;
                }
                // Each shot is three bullets, 15 degrees apart, centred on fVal[7].
                for (int i = 0; i < 3; i++)
                {
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create((info.fVal[7] - 15f) + (i * 15), info.fVal[8], 0, 0f), "maruBullet");
                }
            }
            // At 70 a new burst starts while iVal[5] is below 3. This allows three restarts, so
            // four bursts in all. After that iVal[4] keeps climbing past 17 and no more shots
            // fire.
            if ((info.iVal[4] == 70) && (info.iVal[5] < 3))
            {
                info.iVal[4] = 0;
                info.iVal[5]++;
            }
            return false;
        }

        /// <summary>
        /// This enemy has no children to kill. Death effects, score and the buster count apply only
        /// when hp is at or below zero, and the routine always returns true.
        /// </summary>
        private static bool stage5Zurasi3wayFinal(GameObjectInfo info)
        {
            if (info.hp <= 0)
            {
                OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticleBlood").image, 255, 200, 200, GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 270f, 360f, 100f, 20f, 1f, 0.1f, 10f, 3f, 30, 1, 1);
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
