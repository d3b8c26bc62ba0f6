/*
 * Drives the final boss's hit-point-depletion handling, one call per update, with phase and
 * progress kept in the shared ShootingInfo statics and the info object's counters. While
 * bossHpStock is 2 or 1, a call ends the current phase: it clears bullets and effects, awards
 * score if the timer has not run out, then refills hit points, restarts the timer and sends the
 * boss back toward (240, 180). At stock 0 it plays the staged death instead: burst effects and
 * element stones counted by deathCount, an optional talk scene, then a clear countdown in
 * clearCount. Only the call that sees clearCount equal to 480 returns true.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.effect;
using drarira.manager;
using drarira.util;
using drarira.sound;
using drarira.shooting_info;

namespace drarira.game_object
{
	public partial class EnemyGameObject : GameObject
	{
        /// <summary>
        /// Returns false on every path except the one clearCount check, so a true result marks a
        /// single moment late in the clear countdown.
        /// </summary>
        private static Boolean chanterFinal(GameObjectInfo info)
        {
            // Stock 2 and stock 1 run the same phase change and differ only in the hit points,
            // elementPow and timer they set. Any other stock value falls through to the death
            // sequence.
            if (ShootingInfo.bossHpStock == 2)
            {
                // A positive bossTime means the phase was beaten in time, so bomb-clearable
                // bullets become element stones. When the timer has expired, every bullet is
                // removed with no reward.
                if (ShootingInfo.bossTime > 0)
                {
                    int size = GameObjectManager.enemyBList.Count;
                    // The index only moves past bullets that are kept. The loop relies on death
                    // removing the bullet from enemyBList, so the next bullet slides into the same
                    // slot. With three bullets flagged yes, no, yes, index reads slot 0, slot 0
                    // again, then slot 1.
                    int index = 0;

                    // The stone value is read once before the loop, so every stone from this sweep
                    // gets the same value.
                    long pow = GameManager.getBossBulletPow();
                    for (int i = 0; i < size; i++)
                    {
                        if (GameObjectManager.enemyBList[index].bombClearFlag)
                        {
                            ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, pow, true);
                            ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, pow);
                            GameObjectManager.death(GameObjectManager.enemyBList[index]);
                        }
                        else
                        {
                            index++;
                        }
                    }
                }
                else
                {
                    int cnt = GameObjectManager.enemyBList.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        // Always reads slot 0, counting on each death call to shift the list. The
                        // count is captured before the loop, so the loop does not follow the
                        // shrinking Count.
                        GameObjectManager.death(GameObjectManager.enemyBList[0]);
                    }
                }
                // Setting hp to 0 marks every object in effectList2 without removing it here, so
                // the indexed loop over the live Count stays valid.
                for (int i = 0; i < GameObjectManager.effectList2.Count; i++)
                {
                    GameObjectManager.effectList2[i].hp = 0;
                }
                // oVal[0] must already hold a GameEffect array; the cast throws if it holds
                // anything else.
                foreach (GameEffect effect in (GameEffect[])info.oVal[0])
                {
                    EffectManager.deleteEffect(effect, true);
                }

                // The timer is tested again after the sweep because the score reward also depends
                // on the phase being beaten in time.
                if (ShootingInfo.bossTime > 0)
                {
                    // The boss's own reward is placed at its current position, apart from the
                    // per-bullet stones above.
                    long score = GameManager.getBossPow(info);
                    ElementStoneEffect.create(info.pos.X, info.pos.Y, score, true);
                    ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, score);
                    GameManager.score(info.score);

                    // Ten is added per phase cleared in time. The end of the death sequence adds
                    // another ten.
                    ShootingInfo.enemyBusterCount += 10;
                }

                // These values set up the next phase. bossMaxHp is copied from hp afterward, so
                // the two must change together.
                info.hp = 4000;
                info.score = 5000;
                info.elementPow = 15f;
                // With danmakuActionFirst set and count zeroed, the next phase starts its attack
                // pattern fresh.
                info.danmakuActionFirst = true;
                info.count = 0;
                // The stock goes down only after the reset, so the next depletion of this phase's
                // hit points lands in the stock 1 branch.
                ShootingInfo.bossHpStock--;
                // The last phase before the death gets 2100 more timer ticks than the one set at
                // stock 1.
                ShootingInfo.bossTime = 3600 + 2100;

                ShootingInfo.bossMaxHp = info.hp;
                ShootingInfo.shieldFlag = false;

                // These reset slots of iVal and fVal are shared with the attack-pattern code. Any
                // state a new pattern reads from these slots must be cleared here or it carries
                // over from the last phase.
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                info.iVal[7] = 0;
                info.fVal[6] = 0f;

                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                SoundManager.playSE("zako_death", true);
                SoundManager.playSE("element_field_end2", true);

                // The old mover is disposed before it is replaced. The new mover heads along the
                // angle from the current position to (240, 180), with the straight-line distance
                // as its last argument. A boss already at that point gets a distance of zero.
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, 240f, 180f), 1f, 0f, 0f, 2, Util.length(info.pos.X, info.pos.Y, 240f, 180f)), info);

                // movingFlag is set so the boss travels on the new mover.
                info.movingFlag = true;

                // Returning here skips the death sequence completely for this call.
                return false;
            }
            else if (ShootingInfo.bossHpStock == 1)
            {
                if (ShootingInfo.bossTime > 0)
                {
                    int size = GameObjectManager.enemyBList.Count;
                    int index = 0;

                    long pow = GameManager.getBossBulletPow();
                    for (int i = 0; i < size; i++)
                    {

                        if (GameObjectManager.enemyBList[index].bombClearFlag)
                        {
                            ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, pow, true);
                            ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, pow);
                            GameObjectManager.death(GameObjectManager.enemyBList[index]);
                        }
                        else
                        {
                            index++;
                        }
                    }

                }
                else
                {
                    int cnt = GameObjectManager.enemyBList.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        GameObjectManager.death(GameObjectManager.enemyBList[0]);
                    }
                }
                for (int i = 0; i < GameObjectManager.effectList2.Count; i++)
                {
                    GameObjectManager.effectList2[i].hp = 0;
                }
                foreach (GameEffect effect in (GameEffect[])info.oVal[0])
                {
                    EffectManager.deleteEffect(effect, true);
                }

                if (ShootingInfo.bossTime > 0)
                {
                    long score = GameManager.getBossPow(info);
                    ElementStoneEffect.create(info.pos.X, info.pos.Y, score, true);
                    ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, score);
                    GameManager.score(info.score);

                    ShootingInfo.enemyBusterCount += 10;
                }

                info.hp = 3000;
                info.score = 5000;
                // elementPow drops to 1 here, while the stock 2 branch sets 15.
                info.elementPow = 1f;
                info.danmakuActionFirst = true;
                info.count = 0;
                ShootingInfo.bossHpStock--;
                // The timer is 3600 here, while the stock 2 branch sets 3600 plus 2100.
                ShootingInfo.bossTime = 3600;
                ShootingInfo.bossMaxHp = info.hp;
                ShootingInfo.shieldFlag = false;
 
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                info.iVal[7] = 0;
                info.fVal[6] = 0f;

                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                SoundManager.playSE("zako_death", true);
                SoundManager.playSE("element_field_end2", true);

                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, 240f, 180f), 1f, 0f, 0f, 2, Util.length(info.pos.X, info.pos.Y, 240f, 180f)), info);

                info.movingFlag = true;

                return false;
            }

            // Once the death has ended, clearCount is positive and every call stops here. No
            // further effects, stones or deathCount changes happen.
            if (ShootingInfo.clearCount > 0)
            {
                // The clear moment is handled only when clearCount is exactly 480. The end step
                // sets 650, so this fires only after clearCount has been lowered from that value.
                if (ShootingInfo.clearCount == 480)
                {
                    // The shock-blur center is in screen coordinates, the boss position offset by
                    // GameManager.x and y, like the effect spawns in this method.
                    ShootingInfo.shockBlurPow = 0.1f;
                    ShootingInfo.shockBlurCtrl = 1;
                    ShootingInfo.shockBlurPosX = GameManager.x + info.pos.X;
                    ShootingInfo.shockBlurPosY = GameManager.y + info.pos.Y;

                    SoundManager.playSE("boss_death_last", true);
                    GameManager.shake(6, 20, 60, 5);

                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Once clearCount is positive, the method has already returned before reaching this
            // point, so the first condition only repeats what that guard ensures. The sound
            // repeats whenever info.count is a multiple of 30.
            if ((ShootingInfo.clearCount <= 0) && (info.count % 30 == 0))
            {
                SoundManager.playSE("boss_death_bef", true);
            }

            Boolean endFlag = false;

            // A deathCount of 0 marks the first frame of the death: movement stops, the lead-in
            // effects start, and the score is paid once.
            if (info.deathCount == 0)
            {
                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = null;
                info.movingFlag = false;
                info.danmakuActionFirst = false;

                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                SoundManager.playSE("element_field_end2", true);
                // The second lead-in effect is stored in oVal[1] so the end step can delete it.
                // That step casts it to a GameEffect array, so EffectManager.effect must return
                // one.
                info.oVal[1] = EffectManager.effect("boss_death_bef2", GameManager.x + info.pos.X, GameManager.y + info.pos.Y + 40, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);

                // Unlike the phase change, this sweep has no kill-all branch for an expired timer,
                // so unflagged or unrewarded bullets are left in place.
                if (ShootingInfo.bossTime > 0) {
                    int size = GameObjectManager.enemyBList.Count;
                    int index = 0;

                    long pow = GameManager.getBossBulletPow();
                    for (int i = 0; i < size; i++)
                    {

                        if (GameObjectManager.enemyBList[index].bombClearFlag)
                        {
                            ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, pow, true);
                            ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, pow);
                            GameObjectManager.death(GameObjectManager.enemyBList[index]);
                        }
                        else
                        {
                            index++;
                        }
                    }
                }
                for (int i = 0; i < GameObjectManager.effectList2.Count; i++)
                {
                    GameObjectManager.effectList2[i].hp = 0;
                }
                GameManager.score(info.score);
                // The combo counter is frozen from the first death frame on.
                ShootingInfo.bossComboCounterStopFlag = true;
            }

            // oVal[0] effects are deleted on every death-sequence call, not only the first.
            foreach (GameEffect effect in (GameEffect[])info.oVal[0])
            {
                EffectManager.deleteEffect(effect, true);
            }

            // -1 means the talk scene is running. The death stays on hold until bossTalk returns
            // false, and then the end step runs.
            if (info.deathCount == -1)
            {
                if (!bossTalk())
                {
                    endFlag = true;
                }
            }
            else
            {
                // On even counts, a stone and possibly an explosion appear at a random point
                // around the boss.
                if (info.deathCount % 2 == 0)
                {
                    float x = info.pos.X;
                    float y = info.pos.Y;

                    int spaceX = 350;
                    int spaceY = 200;

                    // Each axis gets an offset of randInt(space) minus half the space: about ±175
                    // on x and ±100 on y.
                    x += Util.randInt(spaceX) - spaceX / 2;
                    y += Util.randInt(spaceY) - spaceY / 2;

                    // A point off the play area is pushed back by half the range, not clamped. For
                    // example, with pos.X 20 and an offset of -175, x becomes -155 and then 20.
                    // Points past the edge by more than half the range can still land off screen.
                    if (x < 10)
                    {
                        x += spaceX / 2;
                    }
                    if (x > 480)
                    {
                        x -= spaceX / 2;
                    }
                    if (y < 10)
                    {
                        y += spaceY / 2;
                    }
                    if (y > 580 - 20)
                    {
                        y -= spaceY / 2;
                    }

                    if (ShootingInfo.bossTime > 0)
                    {
                        long score = GameManager.getBossPow(info);
                        // The stone value is raised to at least 1, so each burst shows a nonzero
                        // stone even when getBossPow returns zero or less.
                        if (score <= 0)
                        {
                            score = 1;
                        }
                        ElementStoneEffect.create(x, y, score, true);
                        ElementStoneCounterEffect.create(x, y, score); 
                    }

                    // Every tenth count (0, 10, 20 and so on) also plays an explosion with its
                    // sound. Because these counts are even, they always fall inside the stone
                    // branch.
                    if (info.deathCount % 10 == 0)
                    {
                        EffectManager.effect("zako_death", GameManager.x + x, GameManager.y + y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                        SoundManager.playSE("zako_death", true);
                    }
                }

                // deathCount counts up by one from 0, so integer division first gives 18 when the
                // count reaches 180. No increment happens there, so the count stays at 180 unless
                // the talk branch sets it to -1.
                if (info.deathCount / 10 == 18)
                {
                    //会話イベントへ
                    if (ShootingInfo.bossTalk)
                    {
                        ShootingInfo.bossTalkingFlag = true;
                        // The post-battle script is swapped in, and every talk field is reset so
                        // no state from an earlier talk carries over.
                        ShootingInfo.bossTalkScripts = ShootingInfo.bossTalkScripts2;
                        // The talk starts after a start count of 40 and has no end count set,
                        // shown as -1.
                        ShootingInfo.bossTalkStartCount = 40;
                        ShootingInfo.bossTalkEndCount = -1;
                        ShootingInfo.bossTalkAnimeCount = 0;
                        ShootingInfo.bossTalkFlushCount = -1;

                        ShootingInfo.bossTalkMsg = "";
                        ShootingInfo.bossTalkChar1 = null;
                        ShootingInfo.bossTalkBeforeChar1 = null;
                        ShootingInfo.bossTalkChar2 = null;
                        ShootingInfo.bossTalkBeforeChar2 = null;
                        ShootingInfo.bossTalkChar1EffectFlag = false;
                        ShootingInfo.bossTalkChar2EffectFlag = false;
                        ShootingInfo.bossTalkNowChar = 1;
                        ShootingInfo.bossTalkBeforeChar = 1;
                        ShootingInfo.bossTalkScriptIndex = 0;

                        // Setting -1 sends later calls to the bossTalk branch instead of this
                        // counter.
                        info.deathCount = -1;
                    }
                    else
                    {
                        // With talk disabled, the end step runs in this same call.
                        endFlag = true;
                    }
                }
                else if (info.deathCount != -1)
                {
                    info.deathCount++;
                }
            }

            if (endFlag)
            {
                // This deletes the lead-in effect stored on the first death frame, so oVal[1] must
                // still hold that array.
                foreach (GameEffect effect1 in (GameEffect[])info.oVal[1])
                {
                    EffectManager.deleteEffect(effect1, true);
                }
                EffectManager.effect("boss_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                SoundManager.playSE("boss_death_power", true);

                ShootingInfo.bossTalkingFlag = false;
                // 650 is above the 480 checked at the top, so every later call returns early
                // through the clearCount branch. The end step therefore runs only once.
                ShootingInfo.clearCount = 650;
                // The final kill adds ten to enemyBusterCount, the same amount as each phase
                // cleared in time.
                ShootingInfo.enemyBusterCount += 10;
            }

            // The death-sequence path always returns false; true comes only from the clearCount
            // check near the top.
            return false;
        }
	}
}
