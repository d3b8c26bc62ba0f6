/*
 * Runs one frame of a scrolling shooter's object world and draws it, keeping every live object in
 * static, per-role lists of pooled GameObjectInfo instances. init builds the pool once and loads
 * the level script. action is the per-frame entry point: it replays script entries for the current
 * frame, lets each role group move unless a stop timer holds it, resolves bomb damage and
 * collisions, sweeps dead objects back into the pool, and steps the crystal and element-field
 * meters held in ShootingInfo. draw then paints the lists back to front, switching sprite batch
 * modes for addMode images. Objects are taken from the pool only through the create methods and go
 * back to it through the death sweeps, death(info) or disposeAll.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using drarira.bounding;
using drarira.effect;
using drarira.image;
using drarira.game_object.mover;
using drarira.game_object.danmaku;
using drarira.graphics;
using drarira.manager;
using drarira.script;
using drarira.shooting_info;
using drarira.sound;
using drarira.stage;
using drarira.util;
using System.Collections;

namespace drarira.game_object {

    /// <summary>
    /// All state is static, so there is a single shared world and every caller sees the same lists
    /// and counters.
    /// </summary>
    public class GameObjectManager {

        /// <summary>
        /// Number of objects built up front by the first init call; createGameObjectInfo allocates
        /// more only when this pool runs dry.
        /// </summary>
        private const int CHACE_SIZE = 20000;

        /// <summary>
        /// True until the first init has filled the pools, so later inits reuse the objects already
        /// built.
        /// </summary>
        private static bool chaceFirst = true;

        /// <summary>
        /// The one player object; it is re-initialised in place by createPlayerInfo and kept out of
        /// the cache by the death sweeps and the crystal releases.
        /// </summary>
        public static GameObjectInfo player = new GameObjectInfo();

        /// <summary>
        /// Per-role live lists; the role decides update order, which pairs are hit-tested in judge
        /// and draw depth in draw.
        /// </summary>
        public static List<GameObjectInfo> playerList = new List<GameObjectInfo>();
        public static List<GameObjectInfo> playerBList = new List<GameObjectInfo>();
        public static List<GameObjectInfo> playerMagicList = new List<GameObjectInfo>();
        public static List<GameObjectInfo> playerPunchList = new List<GameObjectInfo>();

        public static List<GameObjectInfo> enemyList = new List<GameObjectInfo>();
        public static List<GameObjectInfo> enemyBList = new List<GameObjectInfo>();

        /// <summary>
        /// Four effect layers: effectLowList is drawn first, effectMiddleList after enemies, and
        /// effectList and effectList2 after enemy bullets.
        /// </summary>
        public static List<GameObjectInfo> effectList = new List<GameObjectInfo>();
        public static List<GameObjectInfo> effectList2 = new List<GameObjectInfo>();
        public static List<GameObjectInfo> effectLowList = new List<GameObjectInfo>();
        public static List<GameObjectInfo> effectMiddleList = new List<GameObjectInfo>();

        /// <summary>
        /// Crystals are not swept by the per-frame death pass; they are released in bulk when the
        /// crystal meter runs out or a burst script entry fires.
        /// </summary>
        public static List<GameObjectInfo> elementCrystalList = new List<GameObjectInfo>();
        public static List<GameObjectInfo> elementStoneList = new List<GameObjectInfo>();

        /// <summary>
        /// Free objects ready for reuse; createGameObjectInfo pops from here.
        /// </summary>
        public static Stack<GameObjectInfo> cache = new Stack<GameObjectInfo>();
        /// <summary>
        /// Every pooled object ever allocated, so disposeAll can push all of them back onto the
        /// cache even after the pool grew past its first size.
        /// </summary>
        public static List<GameObjectInfo> instanceList = new List<GameObjectInfo>();

        /// <summary>
        /// Reset to 0 by init and disposeAll; nothing in this class increments it.
        /// </summary>
        public static int nextUID = 0;

        public static GameScript script;

        /// <summary>
        /// Script time; script.read is polled with this value, and it advances once per action call
        /// except while hartomanFlag is set.
        /// </summary>
        public static int frame;
        /// <summary>
        /// Target frame for a fast-forward: when above 0, the next action discards every script
        /// entry before it; -1 means no skip is pending.
        /// </summary>
        public static int skipFrame;

        /// <summary>
        /// Length of each group's freeze in frames; 0 means the group runs normally.
        /// </summary>
        private static int stopPlayerFrame = 0;
        private static int stopPlayerBFrame = 0;
        private static int stopPlayerMagicFrame = 0;
        private static int stopEnemyFrame = 0;
        private static int stopEnemyBFrame = 0;
        private static int stopEffectFrame = 0;
        /// <summary>
        /// Frames elapsed since the matching stop call; the group resumes once this reaches its
        /// stop length. Example: after stopEnemy(30) enemies skip update and death sweeps while
        /// this counts 0 to 29, and run again from 30.
        /// </summary>
        private static int nowStopPlayerFrame;
        private static int nowStopPlayerBFrame;
        private static int nowStopPlayerMagicFrame;
        private static int nowStopEnemyFrame;
        private static int nowStopEnemyBFrame;
        private static int nowStopEffectFrame;

        public static StageManager stageManager;

        /// <summary>
        /// Must be called before action so that script exists; it rewinds frame and skip state and
        /// stores the boss dialogue text for ShootingInfo.
        /// </summary>
        public static void init(string[] scriptTextData, string[] bossTalkTextData1, string[] bossTalkTextData2) {
            script = new GameScript(scriptTextData);
            frame = 0;
            skipFrame = -1;
            nextUID = 0;
            ShootingInfo.bossTalkScripts1 = bossTalkTextData1;
            ShootingInfo.bossTalkScripts2 = bossTalkTextData2;
            // The 20000-object pool and the mover, image and danmaku caches are created only on
            // the first call; each pooled object is recorded in instanceList and pushed onto the
            // cache.
            if (chaceFirst) {
                for (int i = 0; i < CHACE_SIZE; i++) {
                    GameObjectInfo info = new GameObjectInfo();
                    info.init();
                    instanceList.Add(info);
                    cache.Push(info);
                }
                MoverInfo.createCache();
                GameImage.createCache();
                DanmakuInfo.createCache();
                chaceFirst = false;
            }
            // Forces a collection right after the bulk allocation and reset, before play begins.
            System.GC.Collect();
        }

        /// <summary>
        /// Applies the same freeze length to all six groups and restarts every freeze counter.
        /// </summary>
        public static void stopAll(int stopFrame) {
            stopPlayer(stopFrame);
            stopPlayerB(stopFrame);
            stopPlayerMagic(stopFrame);
            stopEnemy(stopFrame);
            stopEnemyB(stopFrame);
            stopEffect(stopFrame);
        }

        /// <summary>
        /// Reuses the single static player object instead of the pool, so calling this twice adds
        /// the same instance to playerList twice.
        /// </summary>
        public static GameObjectInfo createPlayerInfo() {
            player.init();
            player.liveFlag = true;
            playerList.Add(player);
            return player;
        }

        /// <summary>
        /// A negative stopFrame fails both checks in action, so the group stays frozen until
        /// another stop call sets 0 or a positive length.
        /// </summary>
        public static void stopPlayer(int stopFrame) {
            stopPlayerFrame = stopFrame;
            nowStopPlayerFrame = 0;
        }

        public static GameObjectInfo createPlayerBInfo() {
            return createGameObjectInfo(playerBList);
        }

        public static void stopPlayerB(int stopFrame) {
            stopPlayerBFrame = stopFrame;
            nowStopPlayerBFrame = 0;
        }

        public static GameObjectInfo createPlayerMagicInfo() {
            return createGameObjectInfo(playerMagicList);
        }

        public static GameObjectInfo createPlayerPunchInfo() {
            return createGameObjectInfo(playerPunchList);
        }

        public static void stopPlayerMagic(int stopFrame) {
            stopPlayerMagicFrame = stopFrame;
            nowStopPlayerMagicFrame = 0;
        }

        public static GameObjectInfo createEnemyInfo() {
            return createGameObjectInfo(enemyList);
        }

        public static void stopEnemy(int stopFrame) {
            stopEnemyFrame = stopFrame;
            nowStopEnemyFrame = 0;
        }

        /// <summary>
        /// Counts every enemy bullet ever created and marks it with screenDeathFlag before
        /// returning it.
        /// </summary>
        public static GameObjectInfo createEnemyBInfo() {
            ShootingInfo.enemyBulletTotal++;
            GameObjectInfo result = createGameObjectInfo(enemyBList);
            result.screenDeathFlag = true;
            return result;
        }

        public static void stopEnemyB(int stopFrame) {
            stopEnemyBFrame = stopFrame;
            nowStopEnemyBFrame = 0;
        }

        public static GameObjectInfo createEffectInfo() {
            return createGameObjectInfo(effectList);
        }

        public static GameObjectInfo createEffect2Info() {
            return createGameObjectInfo(effectList2);
        }

        public static GameObjectInfo createEffectLowInfo() {
            return createGameObjectInfo(effectLowList);
        }

        public static GameObjectInfo createEffectMiddleInfo() {
            return createGameObjectInfo(effectMiddleList);
        }

        public static void stopEffect(int stopFrame) {
            stopEffectFrame = stopFrame;
            nowStopEffectFrame = 0;
        }

        public static GameObjectInfo createElementCrystalInfo() {
            return createGameObjectInfo(elementCrystalList);
        }

        public static GameObjectInfo createElementStoneEffect() {
            return createGameObjectInfo(elementStoneList);
        }

        /// <summary>
        /// Rate limiter for the hit sound in judge: it rises once per frame and the sound plays
        /// only when it is at least 5, so at most once every five frames; starting at 5 lets the
        /// first hit play.
        /// </summary>
        private static int utikomiCounter = 5;

        /// <summary>
        /// Order within a frame matters: script entries spawn objects first, then objects move,
        /// bombs and collisions change hp, and only afterwards do the death sweeps recycle
        /// anything, so an object hit this frame still gets its death handler in the same frame.
        /// </summary>
        public static void action() {
            utikomiCounter++;

            // Fast-forward: each earlier frame's entries are read until read returns null and
            // thrown away without running, then frame lands on skipFrame.
            if (skipFrame > 0) {
                while (frame < skipFrame) {
                    while(script.read(frame) != null) {}
                    frame++;
                }
                skipFrame = -1;
            }
            // Several entries can share a frame; read is polled until it returns null and each
            // entry is applied through runScript.
            ScriptInfo si = null;
            while ((si = script.read(frame)) != null) {
                runScript(si);
            }
            // Snapshot of the enemy bullet count taken before this frame's updates.
            ShootingInfo.enemyBulletNow = enemyBList.Count;
            // A group updates when it has no freeze, or when its counter has caught up with its
            // freeze length.
            if (stopPlayerFrame == 0 || (stopPlayerFrame > 0 && stopPlayerFrame <= nowStopPlayerFrame)) {
                action(playerList);
            }
            if (stopPlayerBFrame == 0 || (stopPlayerBFrame > 0 && stopPlayerBFrame <= nowStopPlayerBFrame)) {
                action(playerBList);
                action(playerPunchList);
            }
            if (stopPlayerMagicFrame == 0 || (stopPlayerMagicFrame > 0 && stopPlayerMagicFrame <= nowStopPlayerMagicFrame)) {
                action(playerMagicList);
            }
            if (stopEnemyFrame == 0 || (stopEnemyFrame > 0 && stopEnemyFrame <= nowStopEnemyFrame)) {
                action(enemyList);
            }
            // magicStopFlag and elementFieldSlowFlag are set only around the enemy bullet update,
            // so only enemy bullet handlers see them true; they are cleared again right after.
            if (ShootingInfo.magicStopCount > 0) { ShootingInfo.magicStopFlag = true; }
            if (ShootingInfo.elementFieldFlag) { ShootingInfo.elementFieldSlowFlag = true; }
            if (stopEnemyBFrame == 0 || (stopEnemyBFrame > 0 && stopEnemyBFrame <= nowStopEnemyBFrame)) {
                action(enemyBList);
            }
            if (ShootingInfo.magicStopCount > 0) { ShootingInfo.magicStopFlag = false; }
            if (ShootingInfo.elementFieldFlag) { ShootingInfo.elementFieldSlowFlag = false; }
            // Crystal and stone objects share the effect freeze with the four effect layers.
            if (stopEffectFrame == 0 || (stopEffectFrame > 0 && stopEffectFrame <= nowStopEffectFrame)) {
                action(elementStoneList);
                action(elementCrystalList);
                action(effectList);
                action(effectList2);
                action(effectLowList);
                action(effectMiddleList);
            }

            #region 爆弾クリア

            // While a bomb is active, every enemy bullet flagged bombClearFlag is removed with a
            // particle burst each frame.
            if (ShootingInfo.bombingCount != 0) {
                int size = enemyBList.Count;
                {
                    int i = 0;
                    // death(enemyBList[i]) removes the bullet from the list, shifting the next one
                    // into slot i, so i only advances when a bullet stays; count bounds the loop
                    // to the starting size.
                    for (int count = 0; count < size; count++) {
                        if (enemyBList[i].bombClearFlag) {
                            OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticle").image,
                                255, 255, 80, GameManager.x + enemyBList[i].pos.X, GameManager.y + enemyBList[i].pos.Y,
                                0, 360, 50f, 2, 5f, 1, 10, 5, 10, 1, 1);
                            death(enemyBList[i]);
                        } else {
                            i++;
                        }
                    }
                }
                // Bomb contact damage applies only while bombingCount is below 120, and only to
                // enemies whose bounding div is not NONE.
                if (ShootingInfo.bombingCount < 120) {
                    // Damage per frame is chosen by nowContinueCount, which must stay within 0 to
                    // 3 to index this array.
                    int[] bd = { 1, 1, 1, 1 };
                    // With the shield boss active, enemies whose fVal[8] is negative take no bomb
                    // damage while the shield is up; each such frame counts toward shieldCount
                    // instead.
                    if (ShootingInfo.isShieldiaFlag) {
                        foreach (GameObjectInfo info in enemyList) {
                            if (info.bounding.div != Bounding.NONE) {
                                if (info.fVal[8] < 0) {
                                    if (ShootingInfo.shieldFlag) {
                                        ShootingInfo.shieldingFlag = true;
                                        ShootingInfo.shieldCount++;
                                    } else {
                                        info.hp -= bd[ShootingInfo.nowContinueCount];
                                    }
                                } else {
                                    info.hp -= bd[ShootingInfo.nowContinueCount];
                                }
                            }
                        }
                    } else {
                        foreach (GameObjectInfo info in enemyList) {
                            if (info.bounding.div != Bounding.NONE) {
                                if (ShootingInfo.sandyBossFlag) {
                                    // Sandy boss damage grows as boss stock falls. Example:
                                    // bossHpStock 3 gives (int)(2 * 1.5f) = 3 plus bd - 1 = 0, so
                                    // 3 hp per frame; stock 4 gives (int)1.5f = 1.
                                    info.hp -= (int)((5 - ShootingInfo.bossHpStock) * 1.5f) + (bd[ShootingInfo.nowContinueCount] - 1);
                                } else {
                                    info.hp -= bd[ShootingInfo.nowContinueCount];
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            // Cleared before collision tests; any judge call with playerBFlag true raises it to 7
            // on a hit, so it ends up nonzero only if such a hit happened this frame.
            ShootingInfo.turnBulletElementPow = 0;

            // Enemy bullets are tested against player magic and punches first, so bullets
            // destroyed here have hp 0 and can no longer trade damage with the player in the graze
            // test below.
            judge(enemyBList, playerMagicList, true, false, false);
            judge(enemyBList, playerPunchList, true, false, false);
            judge(playerList, enemyList, false, false, false);
            // The player against enemy bullets uses graze mode: grazing gives magic and score, and
            // damage needs a real hit inside the graze.
            judge(playerList, enemyBList, false, true, false);
            // Player bullets and punches against enemies pass shieldFlag, so the shield rules in
            // judge apply only to these two pairs.
            judge(playerBList, enemyList, true, false, true);
            judge(playerPunchList, enemyList, true, false, true);
            // During a boss, middle boss or playable hartoman phase, hits feed a combo instead of
            // the crystal meter.
            if (ShootingInfo.bossModeFlag || ShootingInfo.middleBossFlag || (ShootingInfo.hartomanFlag && !ShootingInfo.hartomanDemoFlag)) {

                // boss_mode script entries set this stop flag, freezing the combo until something
                // else clears it.
                if (!ShootingInfo.bossComboCounterStopFlag) {
                    if (ShootingInfo.turnBulletElementPow != 0) {
                        // While a combo is running, each 30 frames of continued hits add one to
                        // nowCrystalComobCount; the first hit after the combo lapsed sets a
                        // 90-frame wait before the first increment.
                        if (ShootingInfo.bossComboCounter > 0) {
                            ShootingInfo.bossComboHitInterval--;
                            if (ShootingInfo.bossComboHitInterval <= 0) {
                                ShootingInfo.nowCrystalComobCount++;
                                ShootingInfo.bossComboHitInterval = 30;
                            }
                        } else {
                            ShootingInfo.bossComboHitInterval = 90;
                        }
                        // Any hit frame refreshes a 60-frame window.
                        ShootingInfo.bossComboCounter = 60;
                    } else {
                        ShootingInfo.bossComboCounter--;
                        ShootingInfo.bossComboHitInterval--;
                        // Without hits the window runs below zero, and the combo loses one at -30,
                        // -60 and so on. Example: 90 frames after the last hit the counter is -30
                        // and the count drops by one.
                        if (ShootingInfo.bossComboCounter < 0 && ShootingInfo.bossComboCounter % 30 == 0 && ShootingInfo.nowCrystalComobCount > 0) {
                            ShootingInfo.nowCrystalComobCount--;
                        }
                    }
                }
            } else {
                // Outside boss phases hits fill stoneChangeTime, but only while it is under 80,
                // capped at 100. Example: 79 plus 7 gives 86; it can also start from -1 after a
                // crystallisation, giving 6.
                if (ShootingInfo.stoneChangeTime < 80) {
                    ShootingInfo.stoneChangeTime += ShootingInfo.turnBulletElementPow;
                    if (ShootingInfo.stoneChangeTime > 100) {
                        ShootingInfo.stoneChangeTime = 100;
                    }
                }
            }
            // The death sweeps use the same freeze checks as the updates, so frozen objects are
            // neither moved nor removed.
            if (stopPlayerFrame == 0 || (stopPlayerFrame > 0 && stopPlayerFrame <= nowStopPlayerFrame)) {
                death(playerList);
            }
            if (stopPlayerBFrame == 0 || (stopPlayerBFrame > 0 && stopPlayerBFrame <= nowStopPlayerBFrame)) {
                death(playerBList);
                death(playerPunchList);
            }
            if (stopPlayerMagicFrame == 0 || (stopPlayerMagicFrame > 0 && stopPlayerMagicFrame <= nowStopPlayerMagicFrame)) {
                death(playerMagicList);
            }
            if (stopEnemyFrame == 0 || (stopEnemyFrame > 0 && stopEnemyFrame <= nowStopEnemyFrame)) {
                death(enemyList);
            }
            if (stopEnemyBFrame == 0 || (stopEnemyBFrame > 0 && stopEnemyBFrame <= nowStopEnemyBFrame)) {
                death(enemyBList);
            }
            if (stopEffectFrame == 0 || (stopEffectFrame > 0 && stopEffectFrame <= nowStopEffectFrame)) {
                death(elementStoneList);
                death(effectList);
                death(effectList2);
                death(effectLowList);
                death(effectMiddleList);
            }

            // Freeze counters advance only after updates and sweeps, so a stop of N frames skips
            // exactly N frames.
            if (stopPlayerFrame != 0) nowStopPlayerFrame++;
            if (stopPlayerBFrame != 0) nowStopPlayerBFrame++;
            if (stopPlayerMagicFrame != 0) nowStopPlayerMagicFrame++;
            if (stopEnemyFrame != 0) nowStopEnemyFrame++;
            if (stopEnemyBFrame != 0) nowStopEnemyBFrame++;
            if (stopEffectFrame != 0) nowStopEffectFrame++;

            // Counts the combo display down to 0 and holds it there.
            if (ShootingInfo.crystalComboViewTime > 0) { ShootingInfo.crystalComboViewTime--; } else { ShootingInfo.crystalComboViewTime = 0; }

            #region 水晶化

            // The meter drains only outside boss mode, during a middle boss or hartoman phase only
            // when no combo is pending, and only while no middle boss buster wait is running.
            if (ShootingInfo.stoneChangeTime > 0 && !ShootingInfo.bossModeFlag &&
                    (!ShootingInfo.middleBossFlag || ShootingInfo.nowCrystalComobCount <= 0) &&
                    (!ShootingInfo.hartomanFlag || ShootingInfo.nowCrystalComobCount <= 0) &&
                    ShootingInfo.middleBossBusterInterval == 0) {

                // y is derived from the bullet count, but every branch below picks a drain of 2
                // per frame.
                float div = 1;
                float a = ShootingInfo.enemyBulletNow * div;
                float y = 262 * a / 100 - 147;
                if (y > 115) { y = 115; }
                int decTime;
                if (y > 90) {
                    decTime = 2;
                } else if (y > -50) {
                    decTime = 2;
                } else if (y > -127) {
                    decTime = 2;
                } else {
                    decTime = 2;
                }
                // A magic stop halves the drain to 1 per frame; the result is clamped at 0, which
                // is the value the blocks below react to.
                if (ShootingInfo.magicStopCount > 0) {
                    decTime = 1;
                }
                ShootingInfo.stoneChangeTime -= decTime;
                if (ShootingInfo.stoneChangeTime < 0) { ShootingInfo.stoneChangeTime = 0; }
            }

            #endregion

            // Counts the middle boss buster wait down to 0; enemy spawns and meter drain wait for
            // it.
            if (ShootingInfo.middleBossBusterInterval != 0) {
                ShootingInfo.middleBossBusterInterval--;
            }

            if (ShootingInfo.elementFieldFlag) {

                #region エレメントモードの処理
                // The element field ends when its meter reaches 0: crystals are released with the
                // current crystal count and bomb-clearable enemy bullets become stone pickups.
                if (ShootingInfo.stoneChangeTime == 0) {
                    ShootingInfo.elementFieldFlag = false;
                    // Each crystal's death handler receives the crystal count in lVal; only
                    // crystals whose handler returns true are reset and pooled, and the list is
                    // emptied either way.
                    foreach (GameObjectInfo info in elementCrystalList) {
                        info.lVal = ShootingInfo.crystalCount;
                        if (info.handler.death(info)) {
                            info.init();
                            if (player != info) {
                                cache.Push(info);
                            }
                        }
                    }
                    elementCrystalList.Clear();
                    #region
                    {
                        int size = enemyBList.Count;
                        {
                            int i = 0;
                            for (int count = 0; count < size; count++) {
                                // Stone value is one per thousand crystals, at least 1. Example:
                                // 25000 crystals give 25; 500 give (int)0.5 = 0, raised to 1.
                                long score = Math.Max(1, (int)(ShootingInfo.crystalCount * 0.001f));
                                if (enemyBList[i].bombClearFlag) {
                                    ElementStoneEffect.create(enemyBList[i].pos.X, enemyBList[i].pos.Y, score);
                                    ElementStoneCounterEffect.create(enemyBList[i].pos.X, enemyBList[i].pos.Y, score);
                                    death(enemyBList[i]);
                                } else {
                                    i++;
                                }
                            }
                        }
                    }
                    #endregion
                    ShootingInfo.crystalCount = 0;
                    // After the field, the meter restarts at 800 and drains through the normal
                    // path.
                    ShootingInfo.stoneChangeTime = 800;
                    ElementFieldEndEffect.create();
                }
                // Counts frames spent inside the field, including the frame it ends.
                ShootingInfo.elementFieldCounter++;
                #endregion

            } else {
                // Outside the field, an emptied meter crystallises: the combo is banked and
                // crystals are released.
                if (ShootingInfo.stoneChangeTime == 0) {
                    #region 水晶化

                    // The combo display is captured only when no earlier display is still showing.
                    if (ShootingInfo.crystalComboViewTime == 0 && ShootingInfo.nowCrystalComobCount > 0) {
                        ShootingInfo.crystalComboCount = ShootingInfo.nowCrystalComobCount;
                        ShootingInfo.crystalCountStopView = ShootingInfo.crystalCount;
                        ShootingInfo.crystalComboViewTime = 90;
                    } 

                    foreach (GameObjectInfo info in elementCrystalList) {
                        info.lVal = ShootingInfo.crystalCount;
                        if (info.handler.death(info)) {
                            info.init();
                            if (player != info) {
                                cache.Push(info);
                            }
                        }
                    }
                    elementCrystalList.Clear();

                    // Banks a share of the combo that grows with its size, capped at 80 percent.
                    // Example: 30 gives 70/300*30 + 10 = 17 percent of 30 = 5.1, truncated to 5;
                    // 300 gives the full 80 percent, 240.
                    ShootingInfo.subCrystalComobCount += (int)(Math.Min(80, 70f / 300f * ShootingInfo.nowCrystalComobCount + 10) / 100 * ShootingInfo.nowCrystalComobCount);
                    ShootingInfo.nowCrystalComobCount = 0;
                    ShootingInfo.crystalCount = 0;
                    // -1 keeps both the drain (needs above 0) and this branch (needs 0) idle until
                    // hits refill the meter.
                    ShootingInfo.stoneChangeTime = -1;
                    #endregion

                } else if (ShootingInfo.crystalCount > 9999) {

                    #region エレメントモード

                    // Collecting more than 9999 crystals opens the element field with a 240-frame
                    // meter and resets its fade and frame counters.
                    ShootingInfo.elementFieldFlag = true;
                    ShootingInfo.stoneChangeTime = 240;
                    ElementFieldStartEffect.create();
                    ShootingInfo.elementFieldAlpha = 0;
                    ShootingInfo.elementFieldCounter = 0;
                    #endregion
                }
            }

            // Script time halts during the hartoman phase, so no new entries are read until the
            // flag clears.
            if (!ShootingInfo.hartomanFlag) {
                frame++;
            }
        }

        /// <summary>
        /// Indexes by Count on each pass, so objects a handler appends to the same list are also
        /// updated this frame.
        /// </summary>
        private static void action(List<GameObjectInfo> list) {
            for (int i = 0; i < list.Count; i++) {
                list[i].handler.action(list[i]);
            }
        }

        /// <summary>
        /// An object is removed only when isDeath is true and its death handler also returns true;
        /// otherwise it stays listed and is asked again next frame.
        /// </summary>
        private static void death(List<GameObjectInfo> list) {
            for (int i = 0; i < list.Count; i++) {
                GameObjectInfo target = list[i];
                if (target.handler.isDeath(target)) {
                    if (target.handler.death(target)) {
                        target.init();
                        // Removal shifts the next element into slot i; for recycled objects i
                        // steps back so that element is examined next.
                        list.RemoveAt(i);
                        if (player != target) {
                            cache.Push(target);
                            i--;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Recycles one object at once, whatever its state; the death handler's return value is
        /// ignored here.
        /// </summary>
        public static void death(GameObjectInfo info) {
            if (info.handler != null) {
                info.handler.death(info);
                
                info.init();
                // Removal is tried on every role list except playerList and the crystal and stone
                // lists, so the caller need not know which list holds the object.
                playerBList.Remove(info);
                playerPunchList.Remove(info);
                playerMagicList.Remove(info);
                enemyList.Remove(info);
                enemyBList.Remove(info);
                effectList.Remove(info);
                effectList2.Remove(info);
                effectLowList.Remove(info);
                effectMiddleList.Remove(info);
                
                cache.Push(info);
            }
        }

        /// <summary>
        /// Tests every pair between two lists and trades damage on a hit: each side loses the
        /// other's attack, with exceptions for shields and graze mode.
        /// </summary>
        private static void judge(List<GameObjectInfo> list1, List<GameObjectInfo> list2, bool playerBFlag, bool kasuriFlag, bool shieldFlag) {
            // Returns at once if either list is empty.
            if (list1.Count == 0 || list2.Count == 0) {
                return;
            }
            // foreach throws if either list changes during the loops, so hit handling here only
            // adjusts hp and spawns effects.
            foreach (GameObjectInfo p1 in list1) {
                foreach (GameObjectInfo p2 in list2) {
                    // In graze mode the hit test runs only for pairs that already graze.
                    if (kasuriFlag) {
                        if (Bounding.kasuriJudge(p1, p2)) {
                            float rot = Util.toDegrees(p1.pos.X, p1.pos.Y, p2.pos.X, p2.pos.Y);
                            float len = Util.length(p1.pos.X, p1.pos.Y, p2.pos.X, p2.pos.Y);
                            float max = 100;
                            // The spark sits along the line from p1 toward p2, pushed out by the
                            // distance times half the image size over 100. Example: distance 100
                            // and width 32 place it 16 units from p1 on x before the cosine.
                            float nx = p1.pos.X + (len) * (p1.image.width / 2f) / max * (float)Math.Cos(MathHelper.ToRadians(rot));
                            float ny = p1.pos.Y + (len) * (p1.image.height / 2f) / max * (float)Math.Sin(MathHelper.ToRadians(rot));

                            OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticle").image,
                                255, 255, 80, GameManager.x + nx, GameManager.y + ny, 90, 40, 50f, 2, 1f, .5f, 10, 4, 10, 1, 1);
                            // Each grazing pair adds 0.005 magic per frame, capped at 100; the
                            // previous value lets the charge effect and sound fire only on the
                            // frame magic first reaches 100.
                            float beforMagic = ShootingInfo.magic;
                            if (ShootingInfo.magicStopCount > 0) {
                                ShootingInfo.magic += 0.005f;
                            } else {
                                ShootingInfo.magic += 0.005f;
                            }
                            if (ShootingInfo.magic > 100) {
                                ShootingInfo.magic = 100;
                            }
                            if (ShootingInfo.magic >= 100 && beforMagic < 100) {
                                EffectManager.effect("magic_charge", GameManager.x + player.pos.X, GameManager.y + player.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), player);
                                SoundManager.playSE("magic_charge", false);
                            }
                            ShootingInfo.score += 10;
                            SoundManager.playSE("kasuri", true);
                            // A real hit needs both sides still alive, so an object at 0 hp cannot
                            // deal or take more damage in this pass.
                            if (Bounding.judge(p1, p2) &&
                                    p1.hp > 0 && p2.hp > 0) {
                                if (playerBFlag) {
                                    OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticle").image,
                                            255, 255, 80, GameManager.x + p1.pos.X, GameManager.y + p1.pos.Y, 270, 40, 100f, 3, 1f, .5f, 10, 4, 30, 1, 1);
                                }
                                p1.hp -= p2.attack;
                                p2.hp -= p1.attack;
                            }
                        }
                    } else if (Bounding.judge(p1, p2) &&
                                p1.hp > 0 && p2.hp > 0) {
                        // Shield rules for player attacks on enemies while ShootingInfo.shieldFlag
                        // is set.
                        if (shieldFlag && ShootingInfo.shieldFlag) {
                            // On stage 1 a shielded enemy loses only 1 hp per hit unless a bomb is
                            // active, in which case damage is traded normally.
                            if (ShootingInfo.stage == 1) {
                                if (ShootingInfo.bombingCount == 0) {
                                    p1.hp -= p2.attack;
                                    p2.hp--;
                                    if (!ShootingInfo.shieldingFlag) {
                                        EffectManager.effect("shieldia_shielded_particle", GameManager.x + p2.pos.X, GameManager.y + p2.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                                    }
                                    ShootingInfo.shieldingFlag = true;
                                    ShootingInfo.shieldCount++;
                                } else {
                                    p1.hp -= p2.attack;
                                    p2.hp -= p1.attack;
                                }
                            } else if (p2.fVal[8] < 50) {
                                p1.hp -= p2.attack;
                                // The shield particle is shown only while shieldingFlag is still
                                // false, so repeated hits in a row don't stack it.
                                if (!ShootingInfo.shieldingFlag) {
                                    EffectManager.effect("shieldia_shielded_particle", GameManager.x + p2.pos.X, GameManager.y + p2.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                                }
                                ShootingInfo.shieldingFlag = true;
                                ShootingInfo.shieldCount++;
                            } else {
                                p1.hp -= p2.attack;
                                p2.hp -= p1.attack;
                            }
                        } else {

                            p1.hp -= p2.attack;
                            p2.hp -= p1.attack;
                        }

                        // Hit effects are shown only when the target survives; killed targets rely
                        // on their own death handling.
                        if (playerBFlag) {
                            if (p2.hp > 0) {
                                if (p1.image.id == "playerBullet3") {
                                    EffectManager.effect("player_hit_dai", GameManager.x + p1.pos.X, GameManager.y + p1.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                                    // playerBullet3 hits use the large effect; the rate-limited
                                    // hit sound plays for playerBullet3 and playerBullet only.
                                    if (utikomiCounter >= 5) {
                                        SoundManager.playSE("utikomi", true);
                                        utikomiCounter = 0;
                                    }
                                } else {
                                    EffectManager.effect("player_hit", GameManager.x + p1.pos.X, GameManager.y + p1.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                                    if (utikomiCounter >= 5) {
                                        if (p1.image.id == "playerBullet") {
                                            SoundManager.playSE("utikomi", true);
                                            utikomiCounter = 0;
                                        }
                                    }
                                }
                            }
                            // Each hit raises the element power for this frame to at least 7.
                            int e = 7;
                            if (e > ShootingInfo.turnBulletElementPow) {
                                ShootingInfo.turnBulletElementPow = e;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes a free object from the cache, or allocates one when the cache is empty, then adds
        /// it to the given list marked live.
        /// </summary>
        private static GameObjectInfo createGameObjectInfo(List<GameObjectInfo> list) {
            GameObjectInfo result;
            if (cache.Count != 0) {
                result = cache.Pop();
            } else {
                result = new GameObjectInfo();
                result.init();
                instanceList.Add(result);
                System.Console.WriteLine("WARNING!! : [" + instanceList.Count + "]");
            }
            list.Add(result);
            result.liveFlag = true;
            return result;
        }

        /// <summary>
        /// Resets the world between plays: every list is emptied and every pooled object ever
        /// allocated is reset and pushed back onto a cleared cache.
        /// </summary>
        public static void disposeAll() {
            cache.Clear();
            playerList.Clear();
            playerBList.Clear();
            playerMagicList.Clear();
            playerPunchList.Clear();
            enemyList.Clear();
            enemyBList.Clear();
            effectList.Clear();
            effectList2.Clear();
            effectLowList.Clear();
            effectMiddleList.Clear();
            elementCrystalList.Clear();
            elementStoneList.Clear();
            player.init();
            nextUID = 0;
            // The player is not in instanceList, so it never enters the cache here.
            foreach (GameObjectInfo info in instanceList) {
                info.init();
                cache.Push(info);
            }
        }

        /// <summary>
        /// Draw order from back to front is low effects, stones, player, player bullets, magic and
        /// punches, enemies, middle effects, enemy bullets, then effectList and effectList2.
        /// </summary>
        public static void draw() {
            bool flag1 = false;
            bool flag2 = false;

            // Restarts the sprite batch in mode 1; the method ends with mode 1 open again for the
            // caller.
            Sprite2D.end();
            Sprite2D.begin(1);

            foreach (GameObjectInfo p in effectLowList) { drawGameObject(p); }
            foreach (GameObjectInfo p in elementStoneList) { drawGameObject(p); }
            foreach (GameObjectInfo p in playerList) { drawGameObject(p); }
            foreach (GameObjectInfo p in playerBList) { drawGameObject(p); }
            foreach (GameObjectInfo p in playerMagicList) { drawGameObject(p); }
            foreach (GameObjectInfo p in playerPunchList) { drawGameObject(p); }
            foreach (GameObjectInfo p in enemyList) { drawGameObject(p); }
            flag1 = false;
            // Non-addMode middle effects are drawn now; flag1 records whether any addMode ones
            // need a second pass in batch mode 2.
            foreach (GameObjectInfo p in effectMiddleList) {
                if (!p.image.addMode) {
                    drawGameObject(p);
                } else {
                    flag1 = true;
                }
            }
            // The mode 2 pass for middle effects runs before enemy bullets, keeping them under the
            // bullets.
            if (flag1) {
                Sprite2D.end();
                Sprite2D.begin(2);
                foreach (GameObjectInfo p in effectMiddleList) {
                    if (p.image.addMode) {
                        drawGameObject(p);
                    }
                }
                Sprite2D.end();
                Sprite2D.begin(1);
            }
            
            // magicStopFlag is raised only while enemy bullets are drawn, so their images can read
            // it during a magic stop or the element field.
            if (ShootingInfo.magicStopCount > 0 || ShootingInfo.elementFieldFlag) { ShootingInfo.magicStopFlag = true; }
            flag1 = false;
            foreach (GameObjectInfo p in enemyBList) {
                if (!p.image.addMode) {
                    drawGameObject(p);
                } else {
                    flag1 = true;
                }
            }
            if (ShootingInfo.magicStopCount > 0 || ShootingInfo.elementFieldFlag) { ShootingInfo.magicStopFlag = false; }
            foreach (GameObjectInfo p in effectList) { drawGameObject(p); }
            flag2 = false;
            foreach (GameObjectInfo p in effectList2) {
                if (!p.image.addMode) {
                    drawGameObject(p);
                } else {
                    flag2 = true;
                }
            }
            // addMode enemy bullets and addMode effectList2 objects are drawn in one mode 2 pass
            // after all normal effects, so they appear on top of them.
            if (flag1 || flag2) {
                Sprite2D.end();
                Sprite2D.begin(2);
                if (flag1) {
                    foreach (GameObjectInfo p in enemyBList) {
                        if (p.image.addMode) {
                            drawGameObject(p);
                        }
                    }
                }
                if (flag2) {
                    foreach (GameObjectInfo p in effectList2) {
                        if (p.image.addMode) {
                            drawGameObject(p);
                        }
                    }
                }
                Sprite2D.end();
                Sprite2D.begin(1);
            }
        }

        /// <summary>
        /// Draws the main image and each non-null child image at the object's position, offset by
        /// GameManager.x and GameManager.y.
        /// </summary>
        private static void drawGameObject(GameObjectInfo o) {
            o.image.draw(o.pos, GameManager.x, GameManager.y);
            if (o.childImageFlag) {
                for (int i = 0; i < o.childImage.Length; i++) {
                    if (o.childImage[i] != null) {
                        o.childImage[i].draw(o.pos, GameManager.x, GameManager.y);
                    }
                }
            }
        }

        /// <summary>
        /// Applies one script entry according to si.div; unknown values and mboss do nothing.
        /// </summary>
        private static void runScript(ScriptInfo si) {
            if (si.div == "enemy") {
                ShootingInfo.enemyCount++;
                // enemyCount rises for every enemy entry, but the enemy is spawned only when no
                // middle boss is active and no buster wait is running.
                if (!ShootingInfo.middleBossFlag && ShootingInfo.middleBossBusterInterval == 0) {
                    EnemyGameObject.create(si.id, si.imageId, si.x, si.y, si.d, si.turnD, si.curvePow, si.a, si.aLimit, si.speed, si.stopTime, si.stopingTime, si.turnA, si.turnALimit, si.turnSpeed, si.bulletTime, si.danmakuDiv, si.bulletDiv, si.bulletColorR, si.bulletColorG, si.bulletColorB, si.bulletWait, si.bulletCount, si.bulletS, si.bulletA, si.bulletLimit, si.hp, si.itemDiv, si.score, si.elementPow, si.val, false, null, true);
                }
            } else if (si.div == "mboss") {
            } else if (si.div == "boss") {
                // A boss entry resets the boss gauge and sets bossFlag before spawning the boss.
                ShootingInfo.bossGageIn = 0;
                ShootingInfo.bossFlag = true;
                EnemyGameObject.create(si.id, si.imageId);
            } else if (si.div == "effect") {
                if (si.id == "object") {
                    LogoEffect.create(si.imageId, si.x, si.y, si.stopTime, si.stopingTime);
                }
            } else if (si.div == "sound") {
                // Any soundMode other than start stops the current sound.
                if (si.soundMode == "start") {
                    SoundManager.playSound(si.id, si.soundLoop, true);
                } else {
                    SoundManager.stopSound();
                }
            } else if (si.div == "burstMiddle") {
                // The sound plays only if there is something to destroy.
                if (enemyBList.Count != 0 || enemyList.Count != 0) {
                    SoundManager.playSE("zako_death", true);
                }
                int size = enemyBList.Count;
                // death removes the head of the list each time, so index 0 always holds the next
                // object; size is captured first so the loop runs once per object present at the
                // start.
                for (int i = 0; i < size; i++) {
                    OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticle").image,
                        255, 255, 80, GameManager.x + enemyBList[0].pos.X, GameManager.y + enemyBList[0].pos.Y,
                        0, 360, 50f, 2, 5f, 1, 10, 5, 10, 1, 1);
                    death(enemyBList[0]);
                }
                size = enemyList.Count;
                for (int i = 0; i < size; i++) {
                    OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticle").image,
                        255, 255, 80, GameManager.x + enemyList[0].pos.X, GameManager.y + enemyList[0].pos.Y,
                        0, 360, 50f, 2, 5f, 1, 10, 5, 10, 1, 1);
                    death(enemyList[0]);
                }
            } else if (si.div == "burst") {
                // During the element field, a burst ends the field the same way a drained meter
                // does, but leaves stoneChangeTime unchanged, spawns no particles and returns
                // before enemies are destroyed.
                if (ShootingInfo.elementFieldFlag) {

                    if (enemyBList.Count != 0 || enemyList.Count != 0) {
                        SoundManager.playSE("zako_death", true);
                    }

                    ShootingInfo.elementFieldFlag = false;
                    foreach (GameObjectInfo info in elementCrystalList) {
                        info.lVal = ShootingInfo.crystalCount;
                        if (info.handler.death(info)) {
                            info.init();
                            if (player != info) {
                                cache.Push(info);
                            }
                        }
                    }
                    elementCrystalList.Clear();
                    #region
                    {
                        int bulletSize = enemyBList.Count;
                        {
                            int i = 0;
                            for (int count = 0; count < bulletSize; count++) {
                                long score = Math.Max(1, (int)(ShootingInfo.crystalCount * 0.001f));
                                if (enemyBList[i].bombClearFlag) {
                                    ElementStoneEffect.create(enemyBList[i].pos.X, enemyBList[i].pos.Y, score);
                                    ElementStoneCounterEffect.create(enemyBList[i].pos.X, enemyBList[i].pos.Y, score);
                                    death(enemyBList[i]);
                                } else {
                                    i++;
                                }
                            }
                        }
                    }
                    #endregion
                    ShootingInfo.crystalCount = 0;
                    ElementFieldEndEffect.create();
                    return;
                }

                // Outside the field, a burst destroys every enemy bullet and enemy, then releases
                // all crystals and zeroes the crystal count.
                if (enemyBList.Count != 0 || enemyList.Count != 0) {
                    SoundManager.playSE("zako_death", true);
                }

                int size = enemyBList.Count;
                for (int i = 0; i < size; i++) {
                    OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticle").image,
                        255, 255, 80, GameManager.x + enemyBList[0].pos.X, GameManager.y + enemyBList[0].pos.Y,
                        0, 360, 50f, 2, 5f, 1, 10, 5, 10, 1, 1);
                    death(enemyBList[0]);
                }
                size = enemyList.Count;
                for (int i = 0; i < size; i++) {
                    OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticle").image,
                        255, 255, 80, GameManager.x + enemyList[0].pos.X, GameManager.y + enemyList[0].pos.Y,
                        0, 360, 50f, 2, 5f, 1, 10, 5, 10, 1, 1);
                    death(enemyList[0]);
                }
                foreach (GameObjectInfo info in elementCrystalList) {
                    info.lVal = ShootingInfo.crystalCount;
                    if (info.handler.death(info)) {
                        info.init();
                        if (player != info) {
                            cache.Push(info);
                        }
                    }
                }
                elementCrystalList.Clear();
                ShootingInfo.crystalCount = 0;
            } else if (si.div == "boss_mode") {
                // Boss mode halts the crystal meter drain and freezes the boss combo with both
                // counters at 0.
                ShootingInfo.bossModeFlag = true;
                ShootingInfo.bossComboCounter = 0;
                ShootingInfo.bossComboHitInterval = 0;
                ShootingInfo.bossComboCounterStopFlag = true;
            } else if (si.div == "background") {
                // stageManager must be assigned before a background entry is read.
                stageManager.hook(si.id);
            } else if (si.div == "hartoman") {
                // The hartoman phase halts script time in action and, while the demo flag stays
                // set, keeps hits from feeding either the combo or the crystal meter.
                ShootingInfo.hartomanFlag = true;
                ShootingInfo.hartomanDemoFlag = true;
                HartomanEffect.create();
            }
        }
    }
}
