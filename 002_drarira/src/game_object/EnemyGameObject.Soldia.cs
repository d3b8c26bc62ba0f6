/*
 * Runs one boss enemy's behaviour each time soldia is called with its GameObjectInfo. It first
 * passes an opening dialogue gate and a shared countdown, then runs one of three attack cycles
 * chosen by ShootingInfo.bossHpStock (2, 1 or 0). Each cycle is a state machine kept in the info's
 * slots: iVal[6] picks the phase, iVal[7] to iVal[14] hold sub-steps and counters, and info.count
 * and iVal[8] time the steps, so progress carries over between calls. Phases create bullets,
 * effects, sounds and helper objects in info.children, start moves by replacing info.moverInfo and
 * setting movingFlag, then wait for movingFlag to clear. Every return path yields false.
 */
using System;
using drarira.manager;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using drarira.shooting_info;
using drarira.effect;
using drarira.sound;

namespace drarira.game_object
{
    /// <summary>
    /// 敵キャラクタ
    /// </summary>
    public partial class EnemyGameObject : GameObject
    {

        /// <summary>
        /// Returns false on every path, so a caller cannot tell phases apart from the result.
        /// Before any attack logic it runs the dialogue gate and the boss timer. Either of them can
        /// end the call early, so the attack branches only run on calls that get past both.
        /// </summary>
        private static bool soldia(GameObjectInfo info)
        {
            //ボス初開始
            if (ShootingInfo.bossFirstFlag
             || ShootingInfo.bossTalkingFlag)
            {
                // The whole dialogue gate is skipped when deathCount is -1. In that case the timer
                // and attack code below run even while bossFirstFlag or bossTalkingFlag is still
                // set.
                if (info.deathCount != -1)
                {
                    // First stage of the gate: wait until the entry move has finished, then hand
                    // over to the dialogue. Every call in this stage returns false, so the timer
                    // does not tick and no attack runs before the talk begins.
                    if (info.danmakuActionFirst)
                    {
                        if (!info.movingFlag)
                        {
                            // Clearing danmakuActionFirst sends the next calls to the else branch
                            // that runs bossTalk. bossFirstFlag is cleared but bossTalkingFlag is
                            // set, so the outer condition stays true for as long as the dialogue
                            // lasts.
                            info.danmakuActionFirst = false;
                            info.count = 0;
                            ShootingInfo.bossTalkingFlag = true;
                            // Picks the first script set and the name strings and colour for the
                            // dialogue. None of these static fields is read inside this method.
                            ShootingInfo.bossTalkScripts = ShootingInfo.bossTalkScripts1;
                            ShootingInfo.bossFirstFlag = false;
                            ShootingInfo.bossTalkEnemySubName = "剣の守護者";
                            ShootingInfo.bossTalkEnemyName = "ソルディア ハルトマン";
                            ShootingInfo.bossTalkEnemyNameColor = new Color(255, 255, 255, 255);
                            // Zeroes the slots used by the stock-2 pattern: iVal[6] is the phase
                            // index, iVal[7] and iVal[8] are per-phase counters, and iVal[15] is
                            // the direction flag written by the move blocks. The first attack
                            // therefore starts at phase 0.
                            info.iVal[4] = 0;
                            info.iVal[5] = 0;
                            info.iVal[6] = 0;
                            info.iVal[7] = 0;
                            info.iVal[8] = 0;
                            info.iVal[15] = 0;
                        }
                        // Returns on every setup call, including the calls spent waiting for
                        // movingFlag to clear.
                        return false;
                    }
                    else
                    {
                        // bossTalk is called once per call of this method while the gate is open.
                        // While it returns true the method returns and nothing else runs. Its
                        // first false return ends the dialogue: the talking flag is cleared so the
                        // gate is no longer entered, count is reset, and the boss_field effect is
                        // created and kept in oVal[0].
                        if (!bossTalk())
                        {
                            ShootingInfo.bossTalkingFlag = false;
                            info.bounding.div = 2;
                            info.count = 0;
                            // Effect positions are given as GameManager.x and GameManager.y plus
                            // the object's position. Every effect in this method follows the same
                            // pattern, with zero vectors except for the dash effect.
                            info.oVal[0] = EffectManager.effect("boss_field", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            // After this the call falls through to the timer and to the branch for
                            // the current stock in the same call. danmakuActionFirst is already
                            // false, so on stock 2 phase 0 starts immediately.
                            ShootingInfo.bossComboCounterStopFlag = false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            //ここまで
            if (ShootingInfo.bossHpStock == 0)
            {
                // On the last stock, once the timer has run out or hp is at or below zero, the
                // method returns before bossTime is touched again. Repeated calls after defeat
                // therefore neither decrement the timer further nor reach the hp reset below.
                if (ShootingInfo.bossTime <= 0 || info.hp <= 0)
                {
                    return false;
                }
            }
            // bossTime drops by one on every call that gets this far. When it reaches zero, hp is
            // forced to -1 and the call ends, so the pattern never runs on the call where the
            // timer expires. Example: bossTime 1 on entry becomes 0 and hp becomes -1; on stock 0
            // the check above then returns early on every later call.
            ShootingInfo.bossTime--;
            if (ShootingInfo.bossTime <= 0)
            {
                info.hp = -1;
                return false;
            }
            //操り人形
            if (ShootingInfo.bossHpStock == 2)
            {
                // Stock-2 setup only waits for the current move to finish. Unlike stocks 1 and 0
                // it does not wait 60 counts, does not recreate boss_field, and leaves iVal[6] as
                // it is.
                if (info.danmakuActionFirst)
                {
                    if (!info.movingFlag)
                    {
                        info.danmakuActionFirst = false;
                        info.count = 0;
                    }
                }
                else
                {
                    // Per-call requests that the phases fill in and the move block at the end of
                    // this branch uses. moveStart asks for a new move, isRndMove picks the variant
                    // with the higher speed argument, and isChangeFace lets the move write
                    // iVal[15]. They are reset on each call, so a move starts only on the call
                    // that asks for it.
                    Boolean moveStart = false;
                    Boolean isRndMove = false;
                    Boolean isChangeFace = false;
                    // Phase 0 is a charge pause: the effect and sound fire at count 1 and the
                    // phase ends at count 120. Nothing in this method increments info.count, so
                    // this and the other count-timed steps depend on it advancing between calls.
                    if (info.iVal[6] == 0)
                    {
                        if (info.count == 1)
                        {
                            EffectManager.effect("tame", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            SoundManager.playSE("power_tame", true);
                            // The direction flag is cleared while charging, so no leftover value
                            // from the previous cycle's moves stays set.
                            info.iVal[15] = 0;
                        }
                        else if (info.count == 120)
                        {
                            info.count = 0;
                            info.iVal[6] += 1;
                        }
                    }
                    else if (info.iVal[6] == 1)
                    {//剣攻撃Ａ
                        // Phase 1 fans bullets out in a turning spiral. At count 1 it sets the
                        // base angle in fVal[0] and the volley counter in iVal[7], and asks for a
                        // plain move that also writes the direction flag.
                        if (info.count == 1)
                        {
                            info.fVal[0] = 40.0f;
                            info.iVal[7] = 0;
                            EffectManager.effect("sword1", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            SoundManager.playSE("katana_dai", true);
                            isChangeFace = true;
                            moveStart = true;
                            info.iVal[15] = 0;
                        }
                        // count % 1 is always 0, so a volley fires on every call of this phase.
                        // Each call sends a pair of bullets 160 degrees apart and then turns the
                        // base angle by 20. After 16 calls the phase advances. Example: the first
                        // pair is at 40 and -120, the 16th at 340 and 180.
                        if (info.count % 1 == 0)
                        {
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0], 3.0f), "mb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0] - 160.0f, 3.0f), "mb1_blue");
                            info.fVal[0] += 20.0f;

                            info.iVal[7] += 1;
                            if (info.iVal[7] == 16)
                            {
                                info.count = 0;
                                info.iVal[6] += 1;
                            }
                        }
                    }else if(info.iVal[6]==2 || info.iVal[6]==4){//攻撃Ｂ
                        if(info.count==1){
                            info.iVal[7] = 0;
                            info.iVal[8] = 0;
                        }
                        if (info.iVal[8] == 0) {
                            moveStart = true;
                            isRndMove = true;
                            isChangeFace = true;
                            info.iVal[8]++;
                            SoundManager.playSE("soldia_step", true);
                        }else if(info.iVal[8]==1){
                            // The exit is only tested after a move has ended. With fewer than 3
                            // throws the loop goes on. From 3 to 5 throws it stops when
                            // Util.randInt(1) returns 0, and at 6 it always stops. Each visit
                            // therefore throws between 3 and 6 knives.
                            if (!info.movingFlag) {
                                if (info.iVal[7] >= 3) {
                                    if (info.iVal[7] >= 6 || Util.randInt(1) == 0) {
                                        info.count = 0;
                                        if (info.iVal[6] == 4) {
                                            info.iVal[6] = 5;
                                        } else {
                                            info.iVal[6]++;
                                        }
                                        info.iVal[15] = 0;
                                    }
                                }
                                // iVal[8] advances even on the call that changes phase. The next
                                // phase does not read it, and phases 2 and 4 reset it at count 1.
                                info.iVal[8]++;
                            }
                        }else if(info.iVal[8]==2){
                            // One knife is aimed from the boss at the player's current position.
                            // The loop then goes back to step 0 for another move.
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 0.1f, 0.2f, 18), "soldia_knife");
                            info.iVal[8] = 0;
                            info.iVal[7]++;
                            SoundManager.playSE("soldia_dagar", true);
                        }
                    }else if(info.iVal[6]==3){//兵士の突撃
                        // Phase 3 creates one SoldierOptionEffect child. Its own mover is disposed
                        // and replaced with a chain built on dt: a BasicMover heading at 270
                        // degrees, a StopMover of 10, then a MugenMover set from the point 100
                        // less in Y than the boss.
                        if(info.count==1){
                            EffectManager.effect("small_tame", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            SoundManager.playSE("power_tame", true);
                            info.children.Add(SoldierOptionEffect.create(info.pos.X, info.pos.Y));
                            // Index 0 is the child just added only because the list is empty here.
                            // The clear at count 480 keeps that true for the next cycle.
                            MoverInfo.dispose(info.children[0].moverInfo);
                            MoverInfo dt = Mover.create();
                            dt.handler.add(dt, MoverInfo.setMoverInfo(BasicMover.create(270, 8.0f, -0.3f, 1.0f, 2, 100), info.children[0]));
                            dt.handler.add(dt, StopMover.create(10));
                            dt.handler.add(dt, MoverInfo.setMoverInfo(MugenMover.create(info.pos.X, info.pos.Y - 100, 250, 80.0f, 100), info.children[0]));
                            info.children[0].moverInfo = dt;
                            info.children[0].movingFlag = true;
                        }else if(info.count>=120 && info.count<=420){
                            if(info.count%6==0){
                                SoundManager.playSE("bullet2", true);
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), Util.randFloat(1,4)), "mb1_blue");
                            }
                        }else if(info.count==480){
                            // The child gets its removal effect and a death call, and the list is
                            // cleared. This leaves children empty for the next spawn at index 0.
                            EffectManager.effect("soldier_option_del", ((float)GameManager.x + info.children[0].pos.X), ((float)GameManager.y + info.children[0].pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                            GameObjectManager.death(info.children[0]);
                            info.children.Clear();
                            info.count = 0;
                            info.iVal[6]++;
                            SoundManager.playSE("soldia_option_death", true);
                        }
                    }else if(info.iVal[6]==5){//陽動
                        // Phase 5 is a 30-count pause before returning to phase 0, which closes
                        // the cycle 0, 1, 2, 3, 4, 5.
                        if (info.count == 30)
                        {
                            info.count = 0;
                            info.iVal[6] = 0;
                        }
                    }
                    // Move block. The target depends on which band of X the boss is in. Below 150
                    // it picks a point with larger X, above 350 one with smaller X, and in between
                    // Util.randInt(1) chooses. The previous mover is disposed before the new one
                    // is stored.
                    if(moveStart){
                        MoverInfo.dispose(info.moverInfo);
                        info.movingFlag = true;
                        float px=0;
                        float py=0;
                        float spd=0;
                        if(info.pos.X<150){
                            //左行き
                            if(Util.randInt(1)==0){
                                px=400;
                                py=120;
                                spd=7;
                            }else{
                                px=230;
                                py=160;
                                spd=5;
                            }
                            // With isChangeFace, iVal[15] is 1 when the target has larger X and 2
                            // when it has smaller X. Every target here lies on the far side of the
                            // current band, so the flag always matches the direction of travel
                            // along X.
                            if (isChangeFace)
                            {
                                info.iVal[15] = 1;
                            }
                        }else if(info.pos.X>350){
                            //右行き
                            if(Util.randInt(1)==0){
                                px=220;
                                py=180;
                                spd=5;
                            }else{
                                px=110;
                                py=200;
                                spd=7;
                            }
                            if (isChangeFace)
                            {
                                info.iVal[15] = 2;
                            }
                        }else{
                            if(Util.randInt(1)==0){
                                px=370;
                                py=190;
                                spd=5;
                                if (isChangeFace)
                                {
                                    info.iVal[15] = 1;
                                }
                            }else{
                                //右行き
                                px=80;
                                py=100;
                                spd=5;
                                if (isChangeFace)
                                {
                                    info.iVal[15] = 2;
                                }
                            }
                        }
                        // The last argument is the distance from the current position to the
                        // target, computed by Util.length. The random variant passes spd + 2 and
                        // 3.0 where the plain one passes spd and 1.0. Example: from X 100, if
                        // randInt returns 0 the target is (400,120), and the speed argument is 9
                        // in the random variant or 7 otherwise.
                        if(isRndMove){
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, px, py), spd+2, -0.08f, 3.0f, 2, Util.length(info.pos.X, info.pos.Y, px, py)), info);
                        }else{
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X,info.pos.Y,px,py),spd,-0.08f,1.0f,2,Util.length(info.pos.X,info.pos.Y,px,py)),info);
                        }
                    }
                }
            }//操り人形一
            else if (ShootingInfo.bossHpStock == 1)
            {
                // Stock-1 setup: once the boss has stopped and count reaches 60, the pattern
                // restarts from phase 0 with iVal[7] and iVal[8] preset. A new boss_field effect
                // is stored in oVal[0], replacing the earlier reference. iVal[15] is zeroed on
                // every waiting call.
                if (info.danmakuActionFirst)
                {
                    if (!info.movingFlag)
                    {
                        info.iVal[15] = 0;
                        if (info.count >= 60)
                        {
                            info.danmakuActionFirst = false;
                            info.count = 0;
                            info.iVal[6] = 0;
                            info.iVal[7] = 5;
                            info.iVal[8] = 0;
                            info.oVal[0]=EffectManager.effect("boss_field", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f),info);
                        }
                    }
                }
                else
                {
                    Boolean moveStart = false;
                    Boolean isRndMove = false;
                    Boolean isChangeFace = false;
                    // Phase 0 is the same 120-count charge as in stock 2.
                    if (info.iVal[6] == 0)
                    {
                        if (info.count == 1)
                        {
                            EffectManager.effect("tame", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            SoundManager.playSE("power_tame", true);
                            info.iVal[15] = 0;
                        }
                        else if (info.count == 120)
                        {
                            info.count = 0;
                            info.iVal[6] += 1;
                        }
                    }
                    else if (info.iVal[6]==1)
                    {//剣攻撃Ａ
                        // Sword A here adds a second effect and sound at count 15 and fires four
                        // bullets per call instead of two.
                        if (info.count == 1)
                        {
                            info.fVal[0] = 40.0f;
                            info.iVal[7] = 0;
                            EffectManager.effect("sword1", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            isChangeFace = true;
                            moveStart = true;
                            SoundManager.playSE("katana_dai", true);
                            info.iVal[15] = 0;
                        }
                        if (info.count == 15)
                        {
                            EffectManager.effect("sword3", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            SoundManager.playSE("katana_dai", true);
                        }
                        // Offsets 0 and -80 move at 3.5, and -240 and -320 at 2.0. The base angle
                        // still turns 20 per call for 16 calls. Example: on the first call the
                        // angles are 40, -40, -200 and -280.
                        if (info.count % 1 == 0)
                        {
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0], 3.5f), "mb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0] - 80.0f, 3.5f), "mb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0] - 240.0f, 2.0f), "mb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0] - 320.0f, 2.0f), "mb1_blue");
                            info.fVal[0] += 20.0f;

                            info.iVal[7] += 1;
                            if (info.iVal[7] == 16)
                            {
                                info.count = 0;
                                info.iVal[6] += 1;
                            }
                        }
                    }
                    else if (info.iVal[6]==2)
                    {//攻撃Ｂ
                        // Attack B works as in stock 2, but each throw is a three-knife spread at
                        // the player's angle and at plus and minus 30. Its exit always goes on to
                        // phase 3.
                        if (info.count == 1)
                        {
                            info.iVal[7] = 0;
                            info.iVal[8] = 0;
                        }
                        if (info.iVal[8] == 0)
                        {
                            moveStart = true;
                            isRndMove = true;
                            isChangeFace = true;
                            info.iVal[8]++;
                            SoundManager.playSE("soldia_step", true);
                        }
                        else if (info.iVal[8] == 1)
                        {
                            if (!info.movingFlag)
                            {
                                if (info.iVal[7] >= 3)
                                {
                                    if (info.iVal[7] >= 6 || Util.randInt(1) == 0)
                                    {
                                        info.iVal[15] = 0;
                                        info.count = 0;
                                        info.iVal[6] += 1;
                                    }
                                }
                                info.iVal[8]++;
                            }
                        }
                        else if (info.iVal[8] == 2)
                        {
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 0.1f, 0.3f, 18), "soldia_knife");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y)+30, 0.1f, 0.3f, 18), "soldia_knife");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y)-30, 0.1f, 0.3f, 18), "soldia_knife");
                            info.iVal[8] = 0;
                            info.iVal[7]++;
                            SoundManager.playSE("soldia_dagar", true);
                        }
                    }
                    else if (info.iVal[6] == 3)
                    {//攻撃Ｃ
                        // Attack C. At count 1 the boss is sent toward (240,180) and the direction
                        // flag is set from the angle of that move. iVal[7] then steps through: 0
                        // wait for arrival and launch two helpers, 1 a 120-tick hold, 2 the firing
                        // stage. iVal[8] is this phase's own tick counter, advanced in steps 1 and
                        // 2.
                        if (info.count == 1)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.movingFlag = true;
                            float px = 240;
                            float py = 180;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, px, py), 7, -0.08f, 3.0f, 2, Util.length(info.pos.X, info.pos.Y, px, py)), info);
                            // The flag is 1 when the angle is at most 90 or above 270 and 2
                            // otherwise. Util.toDegrees is called twice with the same arguments.
                            if (Util.toDegrees(info.pos.X, info.pos.Y, px, py) <= 90 || Util.toDegrees(info.pos.X, info.pos.Y, px, py) > 270)
                            {
                                //左行き
                                info.iVal[15] = 1;
                            }
                            else
                            {
                                //右行き
                                info.iVal[15] = 2;
                            }
                            info.iVal[7] = 0;
                        }
                        else if (info.iVal[7] == 0)
                        {
                            if (!info.movingFlag)
                            {
                                info.iVal[15] = 0;
                                EffectManager.effect("small_tame", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                                SoundManager.playSE("power_tame", true);
                                // Both helpers start at the boss and are sent toward (60,60) and
                                // (420,60). Indexes 0 and 1 assume the list was empty before these
                                // adds, and the firing stage empties it again.
                                info.children.Add(SoldierOptionEffect.create(info.pos.X, info.pos.Y));
                                info.children.Add(SoldierOptionEffect.create(info.pos.X, info.pos.Y));

                                float px = 60, py = 60;
                                info.children[0].moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.children[0].pos.X, info.children[0].pos.Y, px, py), 6, -0.02f, 2, 2, Util.length(info.children[0].pos.X, info.children[0].pos.Y, px, py)), info.children[0]);
                                info.children[0].movingFlag = true;
                                px = 420; py = 60;
                                info.children[1].moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.children[1].pos.X, info.children[1].pos.Y, px, py), 6, -0.02f, 2, 2, Util.length(info.children[1].pos.X, info.children[1].pos.Y, px, py)), info.children[1]);
                                info.children[1].movingFlag = true;
                                info.iVal[7]++;
                                info.iVal[8] = 0;
                            }
                        }
                        else if (info.iVal[7] == 1)
                        {
                            // The check runs before the increment, so with iVal[8] starting at 0
                            // the stage advances on the call where it reads 120. fVal[0] and
                            // fVal[1] seed the two helpers' firing angles, and iVal[9] resets the
                            // boss's own move-and-throw loop.
                            if (info.iVal[8] >= 120)
                            {
                                info.iVal[7]++;
                                info.iVal[8] = 0;
                                info.fVal[0] = 200.0f;
                                info.fVal[1] = 340.0f;
                                info.iVal[9] = 0;
                            }
                            info.iVal[8]++;
                        }
                        else if (info.iVal[7] == 2)
                        {
                            // Every 8 ticks each helper fires one bullet and the two angles turn
                            // in opposite directions by 10.5. Example: at tick 0 the angles are
                            // 200 and 340, at tick 8 they are 189.5 and 350.5.
                            if (info.iVal[8] % 8 == 0)
                            {
                                SoundManager.playSE("bullet3", true);
                                if (info.children.Count == 2)
                                {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[0], 3), "vb1_blue");
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1], 3), "vb1_blue");
                                }
                                else if (info.children.Count == 1)
                                {
                                    // After the first helper is removed at tick 390, the one left
                                    // moves to index 0 but keeps firing with fVal[1], the angle it
                                    // used before.
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1], 3), "vb1_blue");
                                }
                                info.fVal[0] -= 10.5f;
                                info.fVal[1] += 10.5f;
                            }
                            // Exit timeline in iVal[8]: helper 0 gets a SplineMover at 300, helper
                            // 1 at 360, the first is removed at 390, and at 450 the remaining one,
                            // now at index 0 after RemoveAt, is removed and the list cleared. The
                            // checks are not in time order, but each tests a distinct value, so
                            // each fires once.
                            if (info.iVal[8] == 300)
                            {
                                MoverInfo.dispose(info.children[0].moverInfo);
                                float px = 320;
                                float py = 450;
                                float spd = 1, acc = 0.1f, accD = 6, mu = 90, v = 200;
                                info.children[0].moverInfo = MoverInfo.setMoverInfo(SplineMover.create(px, py, spd, acc, accD, mu, v), info.children[0]);
                                info.children[0].movingFlag = true;
                            }
                            if (info.iVal[8] == 390)
                            {
                                EffectManager.effect("soldier_option_del", ((float)GameManager.x + info.children[0].pos.X), ((float)GameManager.y + info.children[0].pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                GameObjectManager.death(info.children[0]);
                                info.children.RemoveAt(0);
                                SoundManager.playSE("soldia_option_death", true);
                            }
                            if (info.iVal[8] == 360)
                            {
                                MoverInfo.dispose(info.children[1].moverInfo);
                                float px = 160;
                                float py = 450;
                                float spd = 1, acc = 0.1f, accD = 6, mu = 90, v = 200;
                                info.children[1].moverInfo = MoverInfo.setMoverInfo(SplineMover.create(px, py, spd, acc, accD, mu, v), info.children[1]);
                                info.children[1].movingFlag = true;
                            }
                            if (info.iVal[8] == 450)
                            {
                                EffectManager.effect("soldier_option_del", ((float)GameManager.x + info.children[0].pos.X), ((float)GameManager.y + info.children[0].pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                GameObjectManager.death(info.children[0]);
                                info.children.Clear();
                                SoundManager.playSE("soldia_option_death", true);
                            }
                            // The tick is advanced before the 500 check below. The phase ends on
                            // the call where the incremented value reaches 500, after both helpers
                            // are gone.
                            info.iVal[8]++;
                            // While the helpers fire, the boss runs its own loop in iVal[9]: 0
                            // start a random move, 1 wait for it to end, 2 throw three knives and
                            // go back to 0. It continues until the phase ends.
                            if (info.iVal[9] == 0)
                            {
                                moveStart = true;
                                isRndMove = true;
                                isChangeFace = true;
                                info.iVal[9]++;
                                SoundManager.playSE("soldia_step", true);
                            }
                            else if (info.iVal[9] == 1)
                            {
                                if (!info.movingFlag)
                                {
                                    info.iVal[9]++;
                                }
                            }
                            else if (info.iVal[9] == 2)
                            {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 0.1f, 0.3f, 18), "soldia_knife");
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 30, 0.1f, 0.3f, 18), "soldia_knife");
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 30, 0.1f, 0.3f, 18), "soldia_knife");
                                info.iVal[9] = 0;
                                SoundManager.playSE("soldia_dagar", true);
                            }
                            if (info.iVal[8] == 500)
                            {
                                info.iVal[6]+=1;
                                info.count = 0;
                            }
                        }
                    }
                    else if (info.iVal[6] == 4)
                    {//陽動
                        // Phase 4 clears the direction flag once the boss has stopped and returns
                        // to phase 0 after 30 counts.
                        if (!info.movingFlag)
                        {
                            info.iVal[15] = 0;
                        }
                        if (info.count == 30)
                        {
                            info.count = 0;
                            info.iVal[6] = 0;
                        }
                    }
                    if (moveStart)
                    {
                        MoverInfo.dispose(info.moverInfo);
                        info.movingFlag = true;
                        float px = 0;
                        float py = 0;
                        float spd = 0;
                        if (info.pos.X < 150)
                        {
                            //左行き
                            if (Util.randInt(1) == 0)
                            {
                                px = 400;
                                py = 120;
                                spd = 7;
                            }
                            else
                            {
                                px = 230;
                                py = 160;
                                spd = 5;
                            }
                            if (isChangeFace)
                            {
                                info.iVal[15] = 1;
                            }
                        }
                        else if (info.pos.X > 350)
                        {
                            //右行き
                            if (Util.randInt(1) == 0)
                            {
                                px = 220;
                                py = 180;
                                spd = 5;
                            }
                            else
                            {
                                px = 110;
                                py = 200;
                                spd = 7;
                            }
                            if (isChangeFace)
                            {
                                info.iVal[15] = 2;
                            }
                        }
                        else
                        {
                            if (Util.randInt(1) == 0)
                            {
                                px = 370;
                                py = 190;
                                spd = 5;
                                if (isChangeFace)
                                {
                                    info.iVal[15] = 1;
                                }
                            }
                            else
                            {
                                //右行き
                                px = 80;
                                py = 100;
                                spd = 5;
                                if (isChangeFace)
                                {
                                    info.iVal[15] = 2;
                                }
                            }
                        }
                        if (isRndMove)
                        {
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, px, py), spd + 2, -0.08f, 3.0f, 2, Util.length(info.pos.X, info.pos.Y, px, py)), info);
                        }
                        else
                        {
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, px, py), spd, -0.08f, 1.0f, 2, Util.length(info.pos.X, info.pos.Y, px, py)), info);
                        }
                    }
                }
            }//操り人形二
            else if (ShootingInfo.bossHpStock == 0)
            {
                // Stock-0 setup matches stock 1: wait for the boss to stop and for count 60,
                // restart from phase 0, and store a fresh boss_field in oVal[0].
                if (info.danmakuActionFirst)
                {
                    if (!info.movingFlag)
                    {
                        info.iVal[15] = 0;
                        if (info.count >= 60)
                        {
                            info.danmakuActionFirst = false;
                            info.count = 0;
                            info.iVal[6] = 0;
                            info.iVal[7] = 5;
                            info.iVal[8] = 0;
                            info.oVal[0]=EffectManager.effect("boss_field", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                        }
                    }
                }
                else
                {
                    Boolean moveStart = false;
                    Boolean isRndMove = false;
                    Boolean isChangeFace = false;
                    // isFastMove adds a third move variant, requested only at the start of the
                    // step-and-throw stage after the slashes in attack C.
                    Boolean isFastMove = false;
                    if (info.iVal[6] == 0)
                    {
                        if (info.count == 1)
                        {
                            EffectManager.effect("tame", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            SoundManager.playSE("power_tame", true);
                            info.iVal[15] = 0;
                        }
                        else if (info.count == 120)
                        {
                            info.count = 0;
                            info.iVal[6] += 1;
                        }
                    }
                    else if (info.iVal[6]==1)
                    {//剣攻撃Ａ
                        if (info.count == 1)
                        {
                            info.fVal[0] = 40.0f;
                            info.iVal[7] = 0;
                            EffectManager.effect("sword1", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            isChangeFace = true;
                            moveStart = true;
                            info.iVal[15] = 0;
                            SoundManager.playSE("katana_dai", true);
                        }
                        if (info.count == 7)
                        {
                            EffectManager.effect("sword2", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            SoundManager.playSE("katana_dai", true);
                        }
                        if (info.count == 15)
                        {
                            EffectManager.effect("sword3", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                            SoundManager.playSE("katana_dai", true);
                        }
                        // Each call fires six bullets: offsets 0 and -80 at 4.5, -240 and -320 at
                        // 3.0, and -120 and -200 at 1.5. Effects and sounds mark counts 1, 7 and
                        // 15, and the base angle turns 20 per call for 16 calls.
                        if (info.count % 1 == 0)
                        {
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0], 4.5f), "mb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0] - 80.0f, 4.5f), "mb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0] - 240.0f, 3.0f), "mb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0] - 320.0f, 3.0f), "mb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0] - 120.0f, 1.5f), "mb1_blue");
                            BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[0] - 200.0f, 1.5f), "mb1_blue");
                            info.fVal[0] += 20.0f;

                            info.iVal[7] += 1;
                            if (info.iVal[7] == 16)
                            {
                                info.count = 0;
                                info.iVal[6] += 1;
                            }
                        }
                    }
                    else if (info.iVal[6]==2)
                    {//攻撃Ｂ
                        if (info.count == 1)
                        {
                            info.iVal[7] = 0;
                            info.iVal[8] = 0;
                        }
                        if (info.iVal[8] == 0)
                        {
                            moveStart = true;
                            isRndMove = true;
                            isChangeFace = true;
                            info.iVal[8]++;
                            SoundManager.playSE("soldia_step", true);
                        }
                        else if (info.iVal[8] == 1)
                        {
                            if (!info.movingFlag)
                            {
                                if (info.iVal[7] >= 3)
                                {
                                    if (info.iVal[7] >= 6 || Util.randInt(1) == 0)
                                    {
                                        info.iVal[15] = 0;
                                        info.count = 0;
                                        info.iVal[6] += 1;
                                    }
                                }
                                info.iVal[8]++;
                            }
                        }
                        else if (info.iVal[8] == 2)
                        {
                            // Throws alternate between a five-knife spread at 0, plus and minus 25
                            // and plus and minus 50 on even counts, and a four-knife spread at
                            // plus and minus 12.5 and 37.5 on odd counts. Each odd volley falls in
                            // the gaps of the even one.
                            if (info.iVal[7] % 2 == 0)
                            {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 0.1f, 0.3f, 18), "soldia_knife");
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 25.0f, 0.1f, 0.3f, 18), "soldia_knife");
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 25.0f, 0.1f, 0.3f, 18), "soldia_knife");
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 50.0f, 0.1f, 0.3f, 18), "soldia_knife");
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 50.0f, 0.1f, 0.3f, 18), "soldia_knife");
                            }
                            else
                            {
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 12.5f, 0.1f, 0.3f, 18), "soldia_knife");
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 37.5f, 0.1f, 0.3f, 18), "soldia_knife");
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 12.5f, 0.1f, 0.3f, 18), "soldia_knife");
                                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 37.5f, 0.1f, 0.3f, 18), "soldia_knife");
                            }
                            info.iVal[8] = 0;
                            info.iVal[7]++;
                            SoundManager.playSE("soldia_dagar", true);
                        }
                    }
                    else if (info.iVal[6] == 3)
                    {//攻撃Ｃ
                        // bx, by is both the point the boss moves to at count 1 and the centre
                        // from which the four helpers' bullets are aimed outward.
                        float bx = 240;
                        float by = 120;
                        if (info.count == 1)
                        {
                            MoverInfo.dispose(info.moverInfo);
                            info.movingFlag = true;
                            float px = bx;
                            float py = by;
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, px, py), 7, -0.08f, 3.0f, 2, Util.length(info.pos.X, info.pos.Y, px, py)), info);
                            info.iVal[7] = 0;
                            if (Util.toDegrees(info.pos.X, info.pos.Y, px, py) <= 90 || Util.toDegrees(info.pos.X, info.pos.Y, px, py) > 270)
                            {
                                //左行き
                                info.iVal[15] = 1;
                            }
                            else
                            {
                                //右行き
                                info.iVal[15] = 2;
                            }
                        }
                        else if (info.iVal[7] == 0)
                        {
                            if (!info.movingFlag)
                            {
                                EffectManager.effect("small_tame", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                                SoundManager.playSE("power_tame", true);
                                info.children.Add(SoldierOptionEffect.create(info.pos.X, info.pos.Y));
                                info.children.Add(SoldierOptionEffect.create(info.pos.X, info.pos.Y));
                                info.children.Add(SoldierOptionEffect.create(info.pos.X, info.pos.Y));
                                info.children.Add(SoldierOptionEffect.create(info.pos.X, info.pos.Y));

                                // The four helpers get RotateMovers created around the boss's
                                // position, with start angles 45, 135, 225 and 315, a quarter turn
                                // apart. iVal[15] is set to 3, a value the move block never
                                // writes, and iVal[13] is zeroed for the slash timer.
                                info.children[0].moverInfo = MoverInfo.setMoverInfo(RotateMover.create(info.pos.X, info.pos.Y, 45.0f, 1.0f, 0.1f, 6, 6, -0.1f, 0.0f, 0.8f, 0.4f, 0, 0), info.children[0]);
                                info.children[1].moverInfo = MoverInfo.setMoverInfo(RotateMover.create(info.pos.X, info.pos.Y, 135.0f, 1.0f, 0.1f, 6, 6, -0.1f, 0.0f, 0.8f, 0.4f, 0, 0), info.children[1]);
                                info.children[2].moverInfo = MoverInfo.setMoverInfo(RotateMover.create(info.pos.X, info.pos.Y, 225.0f, 1.0f, 0.1f, 6, 6, -0.1f, 0.0f, 0.8f, 0.4f, 0, 0), info.children[2]);
                                info.children[3].moverInfo = MoverInfo.setMoverInfo(RotateMover.create(info.pos.X, info.pos.Y, 315.0f, 1.0f, 0.1f, 6, 6, -0.1f, 0.0f, 0.8f, 0.4f, 0, 0), info.children[3]);
                                info.children[0].movingFlag = true;
                                info.children[1].movingFlag = true;
                                info.iVal[7]++;
                                info.iVal[8] = 0;
                                info.iVal[13] = 0;
                                info.iVal[15] = 3;
                            }
                        }
                        else if (info.iVal[7] == 1)
                        {
                            if (info.iVal[8] >= 120)
                            {
                                info.iVal[7]++;
                                info.iVal[8] = 0;
                                info.iVal[9] = 0;
                                info.iVal[10] = 0;
                            }
                            info.iVal[8]++;
                        }
                        else if (info.iVal[7] == 2)
                        {
                            // Every 8 ticks each helper fires along the line from (bx, by) through
                            // its own position. The loop reads indexes 0 to 3. In this method the
                            // four are added together and removed together at tick 520, so Count
                            // is 4 whenever it is not 0.
                            if (info.iVal[8] % 8 == 0 && info.children.Count != 0)
                            {
                                SoundManager.playSE("bullet2", true);
                                for (int i = 0; i < 4; i++)
                                {
                                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[i].pos.X, info.children[i].pos.Y, BasicMover.create(Util.toDegrees(bx, by, info.children[i].pos.X, info.children[i].pos.Y), 3), "mb1_blue");
                                }
                            }
                            if (info.iVal[8] == 520)
                            {
                                // At tick 520 each helper gets a removal effect and a death call.
                                // The list is cleared after the loop rather than inside it.
                                foreach (var obj in info.children)
                                {
                                    EffectManager.effect("soldier_option_del", ((float)GameManager.x + obj.pos.X), ((float)GameManager.y + obj.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                    GameObjectManager.death(obj);
                                }
                                SoundManager.playSE("soldia_option_death", true);
                                info.children.Clear();
                            }
                            info.iVal[8]++;
                            // The boss's own loop in iVal[9]: 0 is a 120-tick charge that picks
                            // the number of slashes, 1 runs that many dash-and-slash rounds, and 2
                            // is a step-and-throw loop until the phase ends at tick 600.
                            if (info.iVal[9] == 0)
                            {
                                // The target effect and slash count are set at iVal[10] == 1, not
                                // 0, because iVal[10] is 0 on entry and only increments after
                                // these checks. A Util.randFloat(10) value below 2 gives 2
                                // slashes, below 7 gives 3, and otherwise 4, each with its own
                                // charge effect.
                                if (info.iVal[10] == 1)
                                {
                                    SoldierTargetEffect.create(info.pos.X, info.pos.Y);
                                    SoundManager.playSE("soldia_slash_target_fire", true);
                                    float rnd = Util.randFloat(10);
                                    if (rnd < 2)
                                    {
                                        info.iVal[14] = 2;
                                        EffectManager.effect("soldia_dash_tame1", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y + 40), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                    }
                                    else if (rnd < 7)
                                    {
                                        info.iVal[14] = 3;
                                        EffectManager.effect("soldia_dash_tame2", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y + 40), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                    }
                                    else
                                    {
                                        info.iVal[14] = 4;
                                        EffectManager.effect("soldia_dash_tame3", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y + 40), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                    }
                                }
                                // One charge cue is given per slash: ticks 10 and 45 for 2, ticks
                                // 10, 40 and 70 for 3, and ticks 10, 35, 60 and 85 for 4. All of
                                // them fall before the stage ends at 120.
                                if (info.iVal[14] == 2)
                                {
                                    if (info.iVal[10] == 10 || info.iVal[10] == 45)
                                    {
                                        SoundManager.playSE("soldia_slash_charge", true);
                                        EffectManager.effect("soldia_slash_charge", ((float)GameManager.x + info.pos.X + 8), ((float)GameManager.y + info.pos.Y - 38), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                    }
                                }
                                else if (info.iVal[14] == 3)
                                {
                                    if (info.iVal[10] == 10 || info.iVal[10] == 40 || info.iVal[10] == 70)
                                    {
                                        SoundManager.playSE("soldia_slash_charge", true);
                                        EffectManager.effect("soldia_slash_charge", ((float)GameManager.x + info.pos.X + 8), ((float)GameManager.y + info.pos.Y - 38), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                    }
                                }
                                else if (info.iVal[14] == 4)
                                {
                                    if (info.iVal[10] == 10 || info.iVal[10] == 35 || info.iVal[10] == 60 || info.iVal[10] == 85)
                                    {
                                        SoundManager.playSE("soldia_slash_charge", true);
                                        EffectManager.effect("soldia_slash_charge", ((float)GameManager.x + info.pos.X + 8), ((float)GameManager.y + info.pos.Y - 38), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                    }
                                }
                                // A charge sound plays every 30 ticks, at 0, 30, 60 and 90.
                                if (info.iVal[10] % 30 == 0)
                                {
                                    SoundManager.playSE("soldia_slash_tame", true);
                                }
                                info.iVal[10]++;
                                if (info.iVal[10] == 120)
                                {
                                    info.iVal[9]++;
                                    info.iVal[10] = 0;
                                    info.iVal[11] = 0;
                                    info.iVal[12] = 0;
                                }
                            }
                            else if (info.iVal[9] == 1)
                            {
                                if (info.iVal[10] == 0)
                                {
                                    // Each round begins with a dash toward the player's current
                                    // position. The direction flag uses the same angle ranges as
                                    // the move to the centre, and the mover is given the distance
                                    // to the player less 40.
                                    float deg = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                                    if (deg <= 90 || deg > 270)
                                    {
                                        //左行き
                                        info.iVal[15] = 1;
                                    }
                                    else
                                    {
                                        //右行き
                                        info.iVal[15] = 2;
                                    }
                                    MoverInfo.dispose(info.moverInfo);
                                    info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(deg, 6, 0.3f, 16, 2, Util.length(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 40), info);
                                    info.movingFlag = true;
                                    // The dash effect is placed 100 units along the dash angle
                                    // from the boss and turned by deg + 270. Example: for deg 0 it
                                    // sits at pos.X + 100, pos.Y with a turn of 270. For deg 90 it
                                    // sits at pos.X, pos.Y + 100.
                                    float x = 100.0f * (float)Math.Cos(MathHelper.ToRadians(deg)) + info.pos.X;
                                    float y = 100.0f * (float)Math.Sin(MathHelper.ToRadians(deg)) + info.pos.Y;
                                    EffectManager.effect("soldia_dash", ((float)GameManager.x + x), ((float)GameManager.y + y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, (float)deg + 270, 0.0f),null);
                                    SoundManager.playSE("mikado_out", true);
                                    info.iVal[10]++;
                                }
                                else if (info.iVal[10] == 1)
                                {
                                    // Once stopLimit minus stopLen falls below 100, a slash sound
                                    // and effect play once per dash, guarded by iVal[11]. iVal[12]
                                    // cycles the effect through sword1, sword2 and sword3 across
                                    // rounds.
                                    if (info.moverInfo.stopLimit - info.moverInfo.stopLen < 100)
                                    {
                                        if (info.iVal[11] == 0)
                                        {
                                            SoundManager.playSE("katana", true);
                                            if (info.iVal[12] == 0)
                                            {
                                                EffectManager.effect("sword1", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                                            }
                                            else if (info.iVal[12] == 1)
                                            {
                                                EffectManager.effect("sword2", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                                            }
                                            else if (info.iVal[12] == 2)
                                            {
                                                EffectManager.effect("sword3", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), info);
                                            }
                                            info.iVal[12] = ((info.iVal[12] + 1) % 3);
                                            info.iVal[11] = 1;
                                        }
                                    }
                                    // When the dash ends, iVal[13] restarts as the post-dash timer
                                    // for step 2.
                                    if (!info.movingFlag)
                                    {
                                        info.iVal[13] = 0;
                                        info.iVal[10]++;
                                    }
                                }
                                else if (info.iVal[10] == 2)
                                {
                                    // Six ticks after the dash stops, a SwordBullet2 is created
                                    // with the sword effect object passed in, and one slash is
                                    // taken off iVal[14]. If none remain the loop moves to stage
                                    // 2. Otherwise, at tick 15 iVal[10] returns to 0 and the next
                                    // dash begins. Example: with 3 slashes, three dashes run, each
                                    // followed by a cut 6 ticks after arrival.
                                    info.iVal[13]++;
                                    if (info.iVal[13] == 6)
                                    {
                                        object obj = EffectManager.effect("sword", ((float)GameManager.x + info.pos.X), ((float)GameManager.y + info.pos.Y), 0.0f, new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), new Microsoft.Xna.Framework.Vector3(0.0f, 0.0f, 0.0f), null);
                                        SwordBullet2.create(info.pos.X, info.pos.Y, obj);
                                        info.iVal[14]--;
                                        if (info.iVal[14] == 0)
                                        {
                                            info.iVal[9]++;
                                            info.iVal[10] = 0;
                                            info.iVal[11] = 0;
                                        }
                                    }
                                    if (info.iVal[13] == 15)
                                    {
                                        info.iVal[11] = 0;
                                        info.iVal[10] = 0;
                                    }
                                }
                            }
                            else if (info.iVal[9] == 2)
                            {
                                // Stage 2 repeats step, wait, throw. The first step after the
                                // slashes (iVal[11] 0) uses the fast move and later ones the
                                // random move. Throws alternate the five-way and four-way spreads
                                // by the parity of iVal[11].
                                if (info.iVal[10] == 0)
                                {
                                    SoundManager.playSE("soldia_step", true);
                                    moveStart = true;
                                    if (info.iVal[11] == 0)
                                    {
                                        isFastMove = true;
                                    }
                                    else
                                    {
                                        isRndMove = true;
                                    }
                                    info.iVal[10]++;
                                    isChangeFace = true;
                                }
                                else if (info.iVal[10] == 1)
                                {
                                    if (!info.movingFlag)
                                    {
                                        info.iVal[10]++;
                                    }
                                }
                                else if (info.iVal[10] == 2)
                                {
                                    SoundManager.playSE("soldia_dagar", true);
                                    if (info.iVal[11] % 2 == 0)
                                    {
                                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 0.1f, 0.3f, 18), "soldia_knife");
                                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 25.0f, 0.1f, 0.3f, 18), "soldia_knife");
                                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 25.0f, 0.1f, 0.3f, 18), "soldia_knife");
                                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 50.0f, 0.1f, 0.3f, 18), "soldia_knife");
                                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 50.0f, 0.1f, 0.3f, 18), "soldia_knife");
                                    }
                                    else
                                    {
                                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 12.5f, 0.1f, 0.3f, 18), "soldia_knife");
                                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 37.5f, 0.1f, 0.3f, 18), "soldia_knife");
                                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 12.5f, 0.1f, 0.3f, 18), "soldia_knife");
                                        BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 37.5f, 0.1f, 0.3f, 18), "soldia_knife");
                                    }
                                    info.iVal[11]++;
                                    info.iVal[10] = 0;
                                }
                            }
                            // The phase ends at tick 600 whatever stage the boss loop is in. On
                            // the next visit, the count-1 step and the hold step set the first
                            // counters the loop reads again.
                            if (info.iVal[8] == 600)
                            {
                                info.iVal[6] += 1;
                                info.count = 0;
                            }
                        }
                    }
                    else if (info.iVal[6] == 4)
                    {//陽動
                        // Phase 4 clears the direction flag once the boss has stopped and returns
                        // to phase 0 after 30 counts.
                        if (!info.movingFlag)
                        {
                            info.iVal[15] = 0;
                        }
                        if (info.count == 30)
                        {
                            info.count = 0;
                            info.iVal[6] = 0;
                        }
                    }
                    if (moveStart)
                    {
                        MoverInfo.dispose(info.moverInfo);
                        info.movingFlag = true;
                        float px = 0;
                        float py = 0;
                        float spd = 0;
                        if (info.pos.X < 150)
                        {
                            //左行き
                            if (Util.randInt(1) == 0)
                            {
                                px = 400;
                                py = 120;
                                spd = 7;
                            }
                            else
                            {
                                px = 230;
                                py = 160;
                                spd = 5;
                            }
                            if (isChangeFace)
                            {
                                info.iVal[15] = 1;
                            }
                        }
                        else if (info.pos.X > 350)
                        {
                            //右行き
                            if (Util.randInt(1) == 0)
                            {
                                px = 220;
                                py = 180;
                                spd = 5;
                            }
                            else
                            {
                                px = 110;
                                py = 200;
                                spd = 7;
                            }
                            if (isChangeFace)
                            {
                                info.iVal[15] = 2;
                            }
                        }
                        else
                        {
                            if (Util.randInt(1) == 0)
                            {
                                px = 370;
                                py = 190;
                                spd = 5;
                                if (isChangeFace)
                                {
                                    info.iVal[15] = 1;
                                }
                            }
                            else
                            {
                                //右行き
                                px = 80;
                                py = 100;
                                spd = 5;
                                if (isChangeFace)
                                {
                                    info.iVal[15] = 2;
                                }
                            }
                        }
                        // Same target choice as the other stocks, with three speed arguments:
                        // isRndMove passes spd + 2, isFastMove spd + 6 and the plain move spd. The
                        // first two pass 3.0 and the last 1.0. isRndMove is checked first, but
                        // stage 2 sets only one of the two. Example: from X 400, if randInt does
                        // not return 0 the target is (110,200) and a fast step passes 13.
                        if (isRndMove)
                        {
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, px, py), spd + 2, -0.08f, 3.0f, 2, Util.length(info.pos.X, info.pos.Y, px, py)), info);
                        }
                        else if (isFastMove)
                        {
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, px, py), spd + 6, -0.08f, 3.0f, 2, Util.length(info.pos.X, info.pos.Y, px, py)), info);
                        }
                        else
                        {
                            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, px, py), spd, -0.08f, 1.0f, 2, Util.length(info.pos.X, info.pos.Y, px, py)), info);
                        }
                    }
                }
            }
            // Also reached when bossHpStock is something other than 0, 1 or 2, in which case only
            // the gate and the timer have run.
            return false;
        }

    }
}
