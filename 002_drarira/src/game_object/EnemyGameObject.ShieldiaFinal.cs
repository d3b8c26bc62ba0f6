/*
 * Runs the defeat logic of a boss whose remaining lives are counted by ShootingInfo.bossHpStock,
 * and relies on counters that change between calls with the same info. With two or one lives left,
 * a single call clears or converts enemy bullets and pays the reward if bossTime is still
 * positive. That call then refills hp, resets the phase timer and per-phase slots, and returns
 * false. With no lives left, successive calls play an explosion sequence driven by
 * info.deathCount, optionally hand over to the boss talk, then set ShootingInfo.clearCount. The
 * only true result comes on the call where clearCount equals 480.
 */
using Microsoft.Xna.Framework;
using drarira.sound;
using drarira.shooting_info;
using drarira.manager;
using drarira.effect;
using drarira.util;

namespace drarira.game_object {
    public partial class EnemyGameObject : GameObject {

        /// <summary>
        /// シールド解除（紫母艦）
        /// </summary>
        private static bool shieldiaFinal(GameObjectInfo info) {
            // Stock 2 is the first shield break; this branch moves the boss to its next form and
            // lowers the stock to 1.
            if (ShootingInfo.bossHpStock == 2) {//イジア
                // A positive bossTime means the phase timer had not run out, so bullets are turned
                // into stones as a reward instead of simply vanishing.
                if (ShootingInfo.bossTime > 0) {
                    //敵弾消去、星に変える
                    int n = GameObjectManager.enemyBList.Count;
                    // Every converted bullet uses the same power value, fetched once before the
                    // loop.
                    long pw = GameManager.getBossBulletPow();
                    // i only counts n passes while j is the slot read; j is not advanced after
                    // death, so the next bullet is expected at the same slot. Example: three
                    // bullets where only the middle one lacks bombClearFlag: slot 0 is killed,
                    // slot 0 then holds the middle one and is kept (j becomes 1), and slot 1 holds
                    // the last one and is killed.
                    for (int i = 0, j = 0; i < n; i++) {
                        if (GameObjectManager.enemyBList[j].bombClearFlag) {
                            ElementStoneEffect.create(GameObjectManager.enemyBList[j].pos.X, GameObjectManager.enemyBList[j].pos.Y, pw, true);
                            ElementStoneCounterEffect.create(GameObjectManager.enemyBList[j].pos.X, GameObjectManager.enemyBList[j].pos.Y, pw);
                            GameObjectManager.death(GameObjectManager.enemyBList[j]);
                        } else {
                            j++;
                        }
                    }
                } else {
                    // The timer has run out, so all n bullets are removed through slot 0 with no
                    // stones or score.
                    int n = GameObjectManager.enemyBList.Count;
                    for (int i = 0; i < n; i++) {
                        GameObjectManager.death(GameObjectManager.enemyBList[0]);
                    }
                }
                // oVal[2] is cast directly, so it must hold a GameEffect array whenever this runs.
                foreach (GameEffect ef in (GameEffect[])info.oVal[2]) {
                    EffectManager.deleteEffect(ef, true);
                }
                // Stones at the boss, its current score and ten buster points are granted only
                // while the timer is still positive.
                if (ShootingInfo.bossTime > 0) {
                    long pw = GameManager.getBossPow(info);
                    ElementStoneEffect.create(info.pos.X, info.pos.Y, pw, true);
                    ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pw);
                    GameManager.score(info.score);
                    ShootingInfo.enemyBusterCount += 10;
                }
                // These are the next form's stats; bossMaxHp copies hp below so the gauge starts
                // full at 1500.
                info.hp = 1500;
                info.score = 5000;
                info.elementPow = 15;
                info.danmakuActionFirst = true;
                info.count = 0;
                // Lowering the stock here sends the next shield break to the stock 1 branch.
                ShootingInfo.bossHpStock--;
                // 60 * 60 = 3600 units on the phase timer.
                ShootingInfo.bossTime = 60 * 60;
                ShootingInfo.bossMaxHp = info.hp;
                ShootingInfo.shieldFlag = false;
                // Clearing these slots lets the new form's patterns run their first-appearance
                // setup again.
                info.iVal[4] = 0;//弾幕初登場時判定
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                info.iVal[7] = 0;
                info.fVal[6] = 0;

                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                SoundManager.playSE("zako_death", true);
                SoundManager.playSE("element_field_end2", true);

                //遷移
                mover.MoverInfo.dispose(info.moverInfo);

                // The new mover heads from the current position toward (240, 180), with angle and
                // distance both computed against that point, so the boss recentres for the new
                // form.
                info.moverInfo = mover.MoverInfo.setMoverInfo(
                mover.d2.BasicMover.create((float)Util.toDegrees(info.pos.X, info.pos.Y, 240, 180), 1, 0, 0, 2, (float)Util.length(info.pos.X,info.pos.Y,240,180))
                , info);

                info.movingFlag = true;

                // Returning false keeps the boss alive.
                return false;
            } else if (ShootingInfo.bossHpStock == 1) {//カリル
                if (ShootingInfo.bossTime > 0) {
                    //敵弾消去、星に変える
                    int n = GameObjectManager.enemyBList.Count;
                    long pw = GameManager.getBossBulletPow();
                    for (int i = 0, j = 0; i < n; i++) {
                        if (GameObjectManager.enemyBList[j].bombClearFlag) {
                            ElementStoneEffect.create(GameObjectManager.enemyBList[j].pos.X, GameObjectManager.enemyBList[j].pos.Y, pw, true);
                            ElementStoneCounterEffect.create(GameObjectManager.enemyBList[j].pos.X, GameObjectManager.enemyBList[j].pos.Y, pw);
                            GameObjectManager.death(GameObjectManager.enemyBList[j]);
                        } else {
                            j++;
                        }
                    }
                } else {
                    int n = GameObjectManager.enemyBList.Count;
                    for (int i = 0; i < n; i++) {
                        GameObjectManager.death(GameObjectManager.enemyBList[0]);
                    }
                }
                foreach (GameEffect ef in (GameEffect[])info.oVal[2]) {
                    EffectManager.deleteEffect(ef, true);
                }
                if (ShootingInfo.bossTime > 0) {
                    long pw = GameManager.getBossPow(info);
                    ElementStoneEffect.create(info.pos.X, info.pos.Y, pw, true);
                    ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pw);
                    GameManager.score(info.score);
                    ShootingInfo.enemyBusterCount += 10;
                }
                info.hp = 800;
                info.score = 5000;
                info.elementPow = 1;
                info.danmakuActionFirst = true;
                info.count = 0;
                ShootingInfo.bossHpStock--;
                ShootingInfo.bossTime = 60 * 60;
                ShootingInfo.bossMaxHp = info.hp;
                ShootingInfo.shieldFlag = false;
                info.iVal[4] = 0;//弾幕初登場時判定
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                info.iVal[7] = 0;
                info.iVal[9] = 0;

                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                SoundManager.playSE("zako_death", true);
                SoundManager.playSE("element_field_end2", true);

                // The stock is now 0, so the next defeat falls through to the final death
                // sequence.
                return false;
            } 
            // With no lives left, nothing happens while the timer runs and hp is positive; the
            // sequence starts once hp reaches 0 or the timer runs out.
            if (ShootingInfo.bossTime > 0 && info.hp > 0) {
                return false;
            }
            // clearCount is set to 650 at the end of the sequence, so from then on each call
            // returns here without replaying any effects.
            if (ShootingInfo.clearCount > 0) {
                // Only the call where clearCount equals 480 fires the blur, final sound and shake
                // and returns true; other positive values return false.
                if (ShootingInfo.clearCount == 60 * 8) {
                    ShootingInfo.shockBlurPow = 0.1f;
                    ShootingInfo.shockBlurCtrl = 1;
                    ShootingInfo.shockBlurPosX = GameManager.x + info.pos.X;
                    ShootingInfo.shockBlurPosY = GameManager.y + info.pos.Y;
                    SoundManager.playSE("boss_death_last", true);
                    GameManager.shake(60 * 1 / 6, 20f, 60 * 1, 5);
                    return true;
                }
                return false;
            }
            // A death sound plays every 30 counts of info.count while the sequence runs.
            if (ShootingInfo.clearCount <= 0 && info.count % 30 == 0) {
                SoundManager.playSE("boss_death_bef", true);
            }
            bool end = false;

            // deathCount 0 is the first call of the sequence. Movement stops, the lingering effect
            // is stored in oVal[1] for later removal, and score is paid once.
            if (info.deathCount == 0) {
                mover.MoverInfo.dispose(info.moverInfo);
                info.moverInfo = null;
                info.movingFlag = false;

                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                SoundManager.playSE("element_field_end2", true);
                info.oVal[1] = EffectManager.effect("boss_death_bef2", GameManager.x + info.pos.X, GameManager.y + info.pos.Y + 40, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);

                // As in the earlier phases, bullets become stones only if the timer had not run
                // out.
                if (ShootingInfo.bossTime > 0) {
                    int n = GameObjectManager.enemyBList.Count;
                    long pw = GameManager.getBossBulletPow();
                    for (int i = 0, j = 0; i < n; i++) {
                        if (GameObjectManager.enemyBList[j].bombClearFlag) {
                            ElementStoneEffect.create(GameObjectManager.enemyBList[j].pos.X, GameObjectManager.enemyBList[j].pos.Y, pw, true);
                            ElementStoneCounterEffect.create(GameObjectManager.enemyBList[j].pos.X, GameObjectManager.enemyBList[j].pos.Y, pw);
                            GameObjectManager.death(GameObjectManager.enemyBList[j]);
                        } else {
                            j++;
                        }
                    }
                }
                GameManager.score(info.score);
                ShootingInfo.bossComboCounterStopFlag = true;
            }
            // Form effects in oVal[2] are deleted on every call; oVal[0] is checked for null
            // first.
            foreach (GameEffect ef in (GameEffect[])info.oVal[2]) {
                EffectManager.deleteEffect(ef, true);
            }
            if (info.oVal[0] != null) {
                foreach (GameEffect ef in (GameEffect[])info.oVal[0]) {
                    EffectManager.deleteEffect(ef, true);
                }
            }
            // deathCount -1 marks that the talk has been started below; the sequence ends on the
            // first call where bossTalk() returns false.
            if (info.deathCount == -1 && !bossTalk()) {
                end = true;
            }


            if (info.deathCount != -1) {
                // On even deathCount values a random point around the boss is picked for stones
                // and blasts.
                if (info.deathCount % 2 == 0) {
                    float x = info.pos.X, y = info.pos.Y;
                    int w = 350, h = 200;
                    // Each offset is Util.randInt of the box size minus half of that size, so the
                    // point lands in a box about 350 by 200 centred on the boss.
                    x += Util.randInt(w) - w / 2;
                    y += Util.randInt(h) - h / 2;
                    // Points off the field are pulled back by half the box. Example: a boss at x
                    // 20 with an offset of -150 gives -130, which is below 10, so x becomes 45.
                    if (x < 10) {
                        x += w / 2;
                    }
                    if (x > 480) {
                        x -= w / 2;
                    }
                    if (y < 10) {
                        y += h / 2;
                    }
                    if (y > 560) {
                        y -= h / 2;
                    }
                    if (ShootingInfo.bossTime > 0) {
                        long pw = GameManager.getBossPow(info);
                        // Stone power is raised to at least 1 so each stone carries some value.
                        if (pw <= 0)
                            pw = 1;
                        ElementStoneEffect.create(x, y, pw, true);
                        ElementStoneCounterEffect.create(x, y, pw);
                    }
                    // Every tenth count, which is also even, adds an explosion effect and sound at
                    // the same point.
                    if (info.deathCount % 10 == 0) {
                        EffectManager.effect("zako_death", GameManager.x + x, GameManager.y + y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                        SoundManager.playSE("zako_death", true);
                    }
                }
                // deathCount / 10 == 18 first holds at 180, so the explosions run for 181 calls (0
                // to 180) before this decision.
                if (info.deathCount / 10 == 18) {
                    // With talk enabled, the second script is loaded and the talk state is reset
                    // with a start delay of 40. deathCount is set to -1, so the explosion block
                    // stops and the end waits for bossTalk().
                    if (ShootingInfo.bossTalk) {
                        ShootingInfo.bossTalkingFlag = true;
                        ShootingInfo.bossTalkScripts = ShootingInfo.bossTalkScripts2;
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
                        //ボス会話は２回読み込まれない
                        ShootingInfo.bossTalkScriptIndex = 0;
                        info.deathCount = -1;
                    } else {
                        // Without talk the sequence ends at once; deathCount stays at 180, but the
                        // clearCount set below makes later calls return early.
                        end = true;
                    }
                } else if (info.deathCount != -1) {
                    info.deathCount++;
                }
            }
            if (end) {
                // oVal[1] holds the lingering effect created when deathCount was 0, cast to a
                // GameEffect array.
                foreach (GameEffect ef in (GameEffect[])info.oVal[1]) {
                    EffectManager.deleteEffect(ef, true);
                }
                EffectManager.effect("boss_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                SoundManager.playSE("boss_death_power", true);
                ShootingInfo.bossTalkingFlag = false;
                // 60 * 650 / 60 evaluates to 650, which starts the clearCount phase handled near
                // the top.
                ShootingInfo.clearCount = 60 * 650 / 60;
                ShootingInfo.enemyBusterCount += 10;
            }
            // The final sequence itself never returns true; that happens only in the clearCount
            // branch.
            return false;
        }

    }
}
