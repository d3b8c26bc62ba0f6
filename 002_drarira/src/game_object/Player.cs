/*
 * Runs the player ship of a shooting game one frame at a time. create fills a GameObjectInfo with
 * starting values. move reads the shared input to steer, fire, bomb, use magic and end element
 * fields, and also ticks the run-wide timers and draws the gauge rings. paint picks the scale,
 * tint and sprite frame, and death decides whether a hit counts. Per-ship state lives in the
 * info's iVal and fVal slots, while level, bomb, magic, crystalCount and the bomb and magic timers
 * are static ShootingInfo fields that all three methods read. The same four invulnerability tests
 * appear in move, paint and death.
 */
using System;
using System.Linq;
using drarira.manager;
using drarira.image;
using drarira.shooting_info;
using drarira.sound;
using drarira.input;
using drarira.effect;


namespace drarira.game_object
{
    /// <summary>
    /// Keeps no per-ship fields: every override takes the GameObjectInfo to act on, so one handler
    /// instance serves every info whose handler points at it.
    /// </summary>
    public class Player : GameObject
    {
        /// <summary>
        /// Shared instance that create assigns to each player info; because it holds no ship data,
        /// sharing it is what lets each info carry its own state.
        /// </summary>
        private static Player handler = new Player();

        /// <summary>
        /// Element power thresholds for levelling up. The row is chosen by
        /// ShootingInfo.nowContinueCount and the column by level - 1, so both indices must stay
        /// within 0..3. Example: with nowContinueCount 1 and level 2, the player reaches level 3
        /// once elementPow is at least 500000. Each row is larger than the one above it, so later
        /// rows ask more element power for the same level.
        /// </summary>
        public static long[][] levelupElement = new long[][]{
            new long[]{ 20000, 250000, 1000000, 2000000 },
            new long[]{ 30000, 500000, 3000000, 5000000 },
            new long[]{ 40000, 750000, 4000000, 8000000 },
            new long[]{ 50000, 1000000, 5000000, 9999999 }
        };

        /// <summary>
        /// Builds a fresh player info from GameObjectManager's player slot and sets every counter
        /// that move and paint depend on. startFlag true marks the first spawn, which gets the
        /// start sound. False marks a respawn, which gets the restart sound and a bomb top-up.
        /// </summary>
        public static GameObjectInfo create(bool startFlag)
        {
            GameObjectInfo info = GameObjectManager.createPlayerInfo();
            info.handler = Player.handler;
            
            // death writes 1 back here each time it refuses a hit, so on those paths the value
            // stays at 1.
            info.hp = 1; // 処理用
            info.attack = 0; // 送られる
            // Volley countdown: a volley fires when this is at or below zero, after which it is
            // set to 3. While a fire button is held, that gives one volley every fourth frame.
            info.iVal[0] = 0; // Count
            info.iVal[1] = 0; // 予備
            // paint flips this between 0 and 1 to alternate two sprite frames, and uses the next
            // slot as its tick counter.
            info.iVal[2] = 0; // eye
            info.iVal[3] = 0; // eyeCount
            // TYPE_B side-shot throttle on the b1 button. It is decremented each volley; side
            // bullets fire when it is at or below zero and it is then reset to 1, so they come on
            // every second volley, starting with the first.
            info.iVal[4] = 0; // laser1Count
            
            // Spawns at horizontal centre. The entry phase in move then lifts the ship 3 pixels a
            // frame for 50 frames, so it ends at Y 400.
            info.pos.X = GameManager.width / 2;
            info.pos.Y = 550;
            
            // The hit circle has radius 2, far smaller than the radius 25 kasuriBounding set
            // below; both use div 1.
            info.bounding.div = 1;
            info.bounding.r = 2;
            // Starting speed only; move overwrites s every frame based on the player type and
            // whether b2 is held.
            info.s = 5;
                        
            info.kasuriBounding.div = 1;
            info.kasuriBounding.r = 25;

            info.image = GameImage.create("hikaru");

            // Spawn timer in frames. Above 130 the ship flies in and all other move logic is
            // skipped. From 130 down to 1 it counts down while the ship is invulnerable and drawn
            // faded. Below 90 the gauge rings start to fade in.
            info.iVal[5] = 180;         // 処理用
            // move reads this only once, when the spawn timer reaches 150, to choose between the
            // start sound and the restart sound.
            info.iVal[6] = (startFlag)? 1 : 0;   // 開始時フラグ  1のみ

            // fVal[4] and fVal[5] hold the drawn sweep of the red and blue gauge rings, eased
            // toward their targets each frame. fVal[6] is the pulse phase of the magic ring, and
            // fVal[7] is the TYPE_B homing spread offset.
            info.fVal[4] = 0;   // 照準の角度処理用
            info.fVal[5] = 0;   // 弾丸ゲージ用
            info.fVal[6] = 0;
            info.fVal[7] = 0;
            info.fVal[8] = 0;

            // Fire-button state: 0 means nothing has fired yet, 1 means the single tap shot has
            // gone out, and 2 means auto-fire has started. It returns to 0 only when both b1 and
            // b2 are released.
            info.iVal[7] = 0;   // 長押し初期化用
            // TYPE_C punch timer. Starting far above the 30-frame threshold lets the first punch
            // go out on the first frame b1 is held.
            info.iVal[8] = 9999;

            if (!startFlag)
            {
                // On a respawn the bomb stock is raised to at least 2: a stock of 0 or 1 becomes
                // 2, while 3 stays 3.
                ShootingInfo.bomb = ShootingInfo.bomb > 2 ? ShootingInfo.bomb : 2;
            }
            
            return info;
        }

        /// <summary>
        /// Runs one frame of player logic. First comes the entry animation. Next is a gated block
        /// of steering, firing, bomb, magic and magic recharge. Last come the timers, the attack
        /// flag, level-up and the gauge rings, which run even while the gate is shut.
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
            // Entry phase: rise 3 pixels and tick the spawn timer. Returning early here also skips
            // the bomb, magic-stop and level-up code further down, so those freeze during the
            // fly-in.
            if (info.iVal[5] > 130)
            {
                info.pos.Y -= 3;
                info.iVal[5]--;
                // The timer is decremented before this test, so the sound plays on the 30th entry
                // frame (180 down to 150).
                if (info.iVal[5] == 150)
                {
                    if (info.iVal[6] == 1)
                    {
                        drarira.sound.SoundManager.playSE("player_start", true);
                    }
                    else
                    {
                        SoundManager.playSE("player_restart", true);
                    }
                }

                return;
            }

            // Post-entry invulnerability countdown from 130 to 0. It stops at 0, which death,
            // paint and the attack flag all read as vulnerable.
            if (info.iVal[5] > 0)
            {
                info.iVal[5]--;
            }

            // The same InputManager snapshot is read again by paint to choose the facing frame.
            InputInfo inputInfo = drarira.input.InputManager.inputInfo;

            // Input gate: everything up to the magic recharge is skipped only while
            // bossTalkingFlag and bossTalk are both set and bossTalkEndCount is -1. In that state
            // the ship cannot move, shoot, bomb or use magic, and the magic gauge does not refill.
            if (!ShootingInfo.bossTalkingFlag || !ShootingInfo.bossTalk || ShootingInfo.bossTalkEndCount != -1)
            {
            // Holding b2 selects the slow speed for the chosen type; otherwise the fast one is
            // used. A playerType outside A, B and C leaves s at its previous value.
            if (inputInfo.b2Press)
            {
                if (ShootingInfo.playerType == ShootingInfo.TYPE_A)
                {
                    info.s = 2;
                }
                else if (ShootingInfo.playerType == ShootingInfo.TYPE_B)
                {
                    info.s = 1.5f;
                }
                else if (ShootingInfo.playerType == ShootingInfo.TYPE_C)
                {
                    info.s = 2.5f;
                }
            }
            else
            {
                if (ShootingInfo.playerType == ShootingInfo.TYPE_A)
                {
                    info.s = 6.5f;
                }
                else if (ShootingInfo.playerType == ShootingInfo.TYPE_B)
                {
                    info.s = 5;
                }
                else if (ShootingInfo.playerType == ShootingInfo.TYPE_C)
                {
                    info.s = 8;
                }
            }

            // Diagonal pairs are checked first, and each axis is scaled by about 1/√2 so diagonal
            // speed matches straight speed: with s 5, each axis moves about 3.54 pixels. If up,
            // left and right are all held, the first matching pair wins.
            if (inputInfo.uPress && inputInfo.lPress)
            {
                info.pos.X -= info.s * 0.707056f;
                info.pos.Y -= info.s * 0.707056f;
            }
            else if (inputInfo.uPress && inputInfo.rPress)
            {
                info.pos.X += info.s * 0.707056f;
                info.pos.Y -= info.s * 0.707056f;
            }
            else if (inputInfo.dPress && inputInfo.lPress)
            {
                info.pos.X -= info.s * 0.707056f;
                info.pos.Y += info.s * 0.707056f;
            }
            else if (inputInfo.dPress && inputInfo.rPress)
            {
                info.pos.X += info.s * 0.707056f;
                info.pos.Y += info.s * 0.707056f;
            }
            else
            {
                // Single-axis moves. Opposite keys held together cancel out; for example, up and
                // down subtract and then add s to Y.
                if (inputInfo.uPress)
                {
                    info.pos.Y -= info.s;
                }
                if (inputInfo.dPress)
                {
                    info.pos.Y += info.s;
                }
                if (inputInfo.lPress)
                {
                    info.pos.X -= info.s;
                }
                if (inputInfo.rPress)
                {
                    info.pos.X += info.s;
                }
            }

            // Keeps the sprite's image rectangle inside GameManager width and height. The p*
            // values shift each edge, and pb 5 lets the sprite hang 5 pixels past the bottom.
            // Example: with an image height of 40 and a screen height of 600, Y is held at or
            // below 585.
            int pt = 0;
            int pb = 5;
            int pl = 0;
            int pr = 0;
            if (info.pos.X - info.image.width / 2 + pl < 0)
            {
                info.pos.X = info.image.width / 2 - pl;
            }
            if (info.pos.X + info.image.width / 2 - pr > GameManager.width)
            {
                info.pos.X = GameManager.width - info.image.width / 2 + pr;
            }
            if (info.pos.Y - info.image.height / 2 + pt < 0)
            {
                info.pos.Y = info.image.height / 2 - pt;
            }
            if (info.pos.Y + info.image.height / 2 - pb > GameManager.height)
            {
                info.pos.Y = GameManager.height - info.image.height / 2 + pb;
            }

            // b2 has priority over b1: when both are held only this branch fires. So TYPE_C can
            // punch only with b1 held alone.
            if (inputInfo.b2Press)
            {
                // First frame of a press: one shot whose damage is level * 5, e.g. 15 at level 3.
                // TYPE_A passes 30 to its BasicMover, the other types 15.
                if (info.iVal[7] == 0)
                {
                    info.iVal[7] = 1;
                    int damage = ShootingInfo.level * 5;
                    if (ShootingInfo.playerType == ShootingInfo.TYPE_A)
                    {
                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 30), damage, 1, "playerBullet", 255, 255, 255);
                    }
                    else
                    {
                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 15), damage, 1, "playerBullet", 255, 255, 255);
                    }
                }

                // Auto-fire starts once the b2 value exceeds 8. Because iVal[7] then becomes 2, it
                // keeps going on later frames even if that test would fail.
                if (info.iVal[7] == 2 || inputInfo.b2 > 8)
                {
                    info.iVal[7] = 2;
                    // Post-decrement: the test sees the old value. After the reset to 3, the
                    // volley frames see 3, 2, 1 and 0, and the fourth one fires.
                    if (info.iVal[0]-- <= 0)
                    {
                        SoundManager.playSE("player_bullet", true);
                        // TYPE_A b2 volleys grow with level: two close bullets at level 1, and
                        // three at level 2. Levels 3 and 4 use a playerBullet3 centre shot plus
                        // two, with level 4 adding an outer pair. Level 5 fires a single
                        // playerBullet3.
                        if (ShootingInfo.playerType == ShootingInfo.TYPE_A)
                        {
                            if (ShootingInfo.level == 1)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 5, info.pos.Y - 10, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 5, info.pos.Y - 10, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                            }
                            else if (ShootingInfo.level == 2)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 7, info.pos.Y - 10, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 7, info.pos.Y - 10, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                            }
                            else if (ShootingInfo.level == 3)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 40), 1, 999999, "playerBullet3", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 7, info.pos.Y - 10, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 7, info.pos.Y - 10, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                            }
                            else if (ShootingInfo.level == 4)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 40), 1, 999999, "playerBullet3", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 7, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 7, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 14, info.pos.Y + 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 14, info.pos.Y + 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);  
                            }
                            else if (ShootingInfo.level == 5)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 30), 3, 999999, "playerBullet3", 255, 255, 255);
                            }
                        }
                        else if (ShootingInfo.playerType == ShootingInfo.TYPE_B)
                        {
                            float add = 0;

                            // Finds the first enemy in enemyList whose bounding.div is not 0. id
                            // stays -1 when the list is empty or every entry has div 0, which
                            // selects the non-homing fallback below.
                            int id = -1;
                            for (int i = 0; i < GameObjectManager.enemyList.Count; i++)
                            {
                                GameObjectInfo instanceTarget = GameObjectManager.enemyList[i];
                                if (instanceTarget.bounding.div == 0)
                                {
                                    continue;
                                }
                                id = i;
                                break;
                            }

                            // Each level sets add, the per-volley step of the spread offset
                            // fVal[7], and fires a centre shot plus mirrored pairs. The left angle
                            // is base + fVal[7] and the right is (180 - base) - fVal[7], e.g. 140
                            // + x and 40 - x, so each pair stays symmetric about 90.
                            if (ShootingInfo.level == 1)
                            {
                                add = 5;

                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);

                                // With a target, every side bullet gets a SearchMover aimed at
                                // that enemy, with the last flag differing between left and right.
                                // Without one, the side bullets use a BasicMover with the same
                                // starting angles.
                                if (id >= 0)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 140 + info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, false), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 40 - info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, true), 1, 1, "playerBullet2", 255, 255, 255);
                                }
                                else
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.BasicMover.create(140 + info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.BasicMover.create(40 - info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                }
                            }
                            else if (ShootingInfo.level == 2)
                            {
                                add = 6;

                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);

                                if (id >= 0)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 120 + info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, false), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 60 - info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, true), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 140 + info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, false), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 40 - info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, true), 1, 1, "playerBullet2", 255, 255, 255);
                                }
                                else
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.BasicMover.create(120 + info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.BasicMover.create(60 - info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 5, mover.d2.BasicMover.create(140 + info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 5, mover.d2.BasicMover.create(40 - info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                }

                            }
                            else if (ShootingInfo.level == 3)
                            {
                                add = 7;

                                // From level 3 onward, the centre shot becomes a playerBullet3
                                // passing 20 to its BasicMover.
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 20), 1, 999999, "playerBullet3", 255, 255, 255);

                                if (id >= 0)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 120 + info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, false), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 60 - info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, true), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 140 + info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, false), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 40 - info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, true), 1, 1, "playerBullet2", 255, 255, 255);
                                }
                                else
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.BasicMover.create(120 + info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.BasicMover.create(60 - info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 5, mover.d2.BasicMover.create(140 + info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 5, mover.d2.BasicMover.create(40 - info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                }
                            }
                            else if (ShootingInfo.level == 4)
                            {
                                add = 8;

                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 20), 1, 999999, "playerBullet3", 255, 255, 255);

                                if (id >= 0)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 100 + info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, false), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 80 - info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, true), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 120 + info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, false), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 60 - info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, true), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 60, info.pos.Y + 15, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 140 + info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, false), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 60, info.pos.Y + 15, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 40 - info.fVal[7], 10, 1, 30, 2.0f, 0.25f, 15, true, true), 1, 1, "playerBullet2", 255, 255, 255);
                                }
                                else
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.BasicMover.create(100 + info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.BasicMover.create(80 - info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 5, mover.d2.BasicMover.create(145 + info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 5, mover.d2.BasicMover.create(60 - info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 60, info.pos.Y + 15, mover.d2.BasicMover.create(120 + info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 60, info.pos.Y + 15, mover.d2.BasicMover.create(40 - info.fVal[7], 5), 1, 1, "playerBullet2", 255, 255, 255);
                                }

                            }
                            else if (ShootingInfo.level == 5)
                            {
                                add = 8;

                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 20), 1, 999999, "playerBullet3", 255, 255, 255);
                                if (id >= 0)
                                {
                                    // Level 5 switches to ten laser_y2 bullets in five mirrored
                                    // pairs, 10 to 50 pixels out. These use their own SearchMover
                                    // arguments, with base angles 95 to 175 stepping by 20.
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 10, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 95 + info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, false), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 10, info.pos.Y - 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 85 - info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, true), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y + 0, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 115 + info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, false), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y + 0, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 65 - info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, true), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 30, info.pos.Y + 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 135 + info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, false), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 30, info.pos.Y + 5, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 45 - info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, true), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 10, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 155 + info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, false), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 10, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 25 - info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, true), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 50, info.pos.Y + 15, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 175 + info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, false), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 50, info.pos.Y + 15, mover.d2.SearchMover.create(GameObjectManager.enemyList[id], 5 - info.fVal[7], 10, 1, 25, 2.0f, 0.3f, 20, true, true), 1, 1, "laser_y2", 255, 255, 255);
                                }
                                else
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 10, info.pos.Y - 5, mover.d2.BasicMover.create(95 + info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 10, info.pos.Y - 5, mover.d2.BasicMover.create(85 - info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y + 0, mover.d2.BasicMover.create(115 + info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y + 0, mover.d2.BasicMover.create(65 - info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 30, info.pos.Y + 5, mover.d2.BasicMover.create(135 + info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 30, info.pos.Y + 5, mover.d2.BasicMover.create(45 - info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 10, mover.d2.BasicMover.create(155 + info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 10, mover.d2.BasicMover.create(25 - info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 50, info.pos.Y + 15, mover.d2.BasicMover.create(175 + info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 50, info.pos.Y + 15, mover.d2.BasicMover.create(5 - info.fVal[7], 10), 1, 1, "laser_y2", 255, 255, 255);
                                }
                            }

                            // Sweeps the spread: fVal[7] steps by add and returns to 0 once it
                            // exceeds add * 8. At level 1 (add 5) it runs 0, 5 and so on up to 40,
                            // and wraps when it reaches 45, so the left bullet's angle sweeps from
                            // 140 to 180.
                            info.fVal[7] += add;
                            if (info.fVal[7] > add * 8)
                            {
                                info.fVal[7] = 0;
                            }
                        }
                        else if (ShootingInfo.playerType == ShootingInfo.TYPE_C)
                        {
                            // TYPE_C uses the same bullet layouts as TYPE_A on b2. It passes 15 to
                            // BasicMover for ordinary shots and 20 for playerBullet3, where TYPE_A
                            // passes 30 and 30 or 40.
                            if (ShootingInfo.level == 1)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 5, info.pos.Y - 10, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 5, info.pos.Y - 10, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                            }
                            else if (ShootingInfo.level == 2)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 7, info.pos.Y - 10, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 7, info.pos.Y - 10, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                            }
                            else if (ShootingInfo.level == 3)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 20), 1, 999999, "playerBullet3", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 7, info.pos.Y - 10, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 7, info.pos.Y - 10, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                            }
                            else if (ShootingInfo.level == 4)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 20), 1, 999999, "playerBullet3", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 7, info.pos.Y - 5, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 7, info.pos.Y - 5, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 14, info.pos.Y + 5, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 14, info.pos.Y + 5, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);  
                            }
                            else if (ShootingInfo.level == 5)
                            {
                                BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 20), 3, 999999, "playerBullet3", 255, 255, 255);
                            }
                        }

                        // Restarts the countdown for every type. The volley sound has already
                        // played at this point, even if playerType or level matches no branch.
                        info.iVal[0] = 3;
                    }
                }
            }
            else if (inputInfo.b1Press)
            {
                // TYPE_C's b1 fires alternating punches instead of bullets. The sign of iVal[8]
                // says which kind comes next, and its size counts frames since the last punch. The
                // PunchMover-60 kind sets it to -1, the PunchMover-120 kind sets it to 1, and the
                // counter after this block pushes it away from zero each frame.
                if (ShootingInfo.playerType == ShootingInfo.TYPE_C)
                {
                    if (ShootingInfo.level == 1)
                    {
                        // Level 1 needs 30 on either side. After a punch sets -1, the same frame's
                        // counter makes it -2, so the next check that sees -30 comes 29 frames
                        // later. Levels 2 to 5 repeat the same punch calls with a 15 threshold,
                        // which is 14 frames later.
                        if (info.iVal[8] >= 30)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 60.0f, 10.0f, 10.0f, 2.5f, false, 180.0f), 1, ShootingInfo.level, true);
                            // Only level 1 also starts a punch effect at the ship, offset by
                            // GameManager.x and y like the other ship effects.
                            EffectManager.effect("homura_punch_r_1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
                            info.iVal[8] = -1;
                        }
                        else if (info.iVal[8] <= -30)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 120.0f, 10.0f, 10.0f, 2.5f, true, 180.0f), 1, ShootingInfo.level, false);
                            EffectManager.effect("homura_punch_l_1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
                            info.iVal[8] = 1;
                        }
                    }
                    else if (ShootingInfo.level == 2)
                    {
                        if (info.iVal[8] >= 15)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 60.0f, 10.0f, 10.0f, 2.5f, false, 180.0f), 1, ShootingInfo.level, true);
                            info.iVal[8] = -1;
                        }
                        else if (info.iVal[8] <= -15)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 120.0f, 10.0f, 10.0f, 2.5f, true, 180.0f), 1, ShootingInfo.level, false);
                            info.iVal[8] = 1;
                        }
                    }
                    else if (ShootingInfo.level == 3)
                    {
                        if (info.iVal[8] >= 15)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 60.0f, 10.0f, 10.0f, 2.5f, false, 180.0f), 1, ShootingInfo.level, true);
                            info.iVal[8] = -1;
                        }
                        else if (info.iVal[8] <= -15)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 120.0f, 10.0f, 10.0f, 2.5f, true, 180.0f), 1, ShootingInfo.level, false);
                            info.iVal[8] = 1;
                        }
                    }
                    else if (ShootingInfo.level == 4)
                    {
                        if (info.iVal[8] >= 15)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 60.0f, 10.0f, 10.0f, 2.5f, false, 180.0f), 1, ShootingInfo.level, true);
                            info.iVal[8] = -1;
                        }
                        else if (info.iVal[8] <= -15)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 120.0f, 10.0f, 10.0f, 2.5f, true, 180.0f), 1, ShootingInfo.level, false);
                            info.iVal[8] = 1;
                        }
                    }
                    else if (ShootingInfo.level == 5)
                    {
                        if (info.iVal[8] >= 15)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 60.0f, 10.0f, 10.0f, 2.5f, false, 180.0f), 1, ShootingInfo.level, true);
                            info.iVal[8] = -1;
                        }
                        else if (info.iVal[8] <= -15)
                        {
                            PunchBullet.create(GameObjectManager.createPlayerPunchInfo(), info.pos.X - 50, info.pos.Y - 30, mover.d2.PunchMover.create(info, 120.0f, 10.0f, 10.0f, 2.5f, true, 180.0f), 1, ShootingInfo.level, false);
                            info.iVal[8] = 1;
                        }
                    }
                }
                else
                {
                    // TYPE_A and TYPE_B on b1 use the same tap-then-auto-fire scheme as b2. They
                    // share iVal[7] and iVal[0], but test the b1 value and use wider layouts.
                    if (info.iVal[7] == 0)
                    {
                        info.iVal[7] = 1;
                        int damage = ShootingInfo.level * 5;
                        if (ShootingInfo.playerType == ShootingInfo.TYPE_A)
                        {
                            BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 30), damage, 1, "playerBullet", 255, 255, 255);
                        }
                        else
                        {
                            BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 15), damage, 1, "playerBullet", 255, 255, 255);
                        }
                    }

                    if (info.iVal[7] == 2 || inputInfo.b1 > 8)
                    {
                        info.iVal[7] = 2;
                        if (info.iVal[0]-- <= 0)
                        {
                            SoundManager.playSE("player_bullet", true);
                            // TYPE_A's b1 layouts place the outer bullets 20, 40 and 80 pixels
                            // out, where the b2 layouts use 5, 7 and 14. At level 5, all five
                            // bullets are playerBullet3.
                            if (ShootingInfo.playerType == ShootingInfo.TYPE_A)
                            {
                                if (ShootingInfo.level == 1)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                }
                                else if (ShootingInfo.level == 2)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                }
                                else if (ShootingInfo.level == 3)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 40), 1, 999999, "playerBullet3", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                }
                                else if (ShootingInfo.level == 4)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 40), 1, 999999, "playerBullet3", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 80, info.pos.Y + 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 80, info.pos.Y + 5, mover.d2.BasicMover.create(270, 30), 3, 1, "playerBullet", 255, 255, 255);  
                                }
                                else if (ShootingInfo.level == 5)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 30), 1, 999999, "playerBullet3", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 1, 999999, "playerBullet3", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y - 5, mover.d2.BasicMover.create(270, 30), 1, 999999, "playerBullet3", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 80, info.pos.Y + 5, mover.d2.BasicMover.create(270, 30), 1, 999999, "playerBullet3", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 80, info.pos.Y + 5, mover.d2.BasicMover.create(270, 30), 1, 999999, "playerBullet3", 255, 255, 255); 
                                }
                            }
                            else if (ShootingInfo.playerType == ShootingInfo.TYPE_B)
                            {
                                // TYPE_B on b1 fires a straight centre shot every volley and a
                                // fixed fan every second volley through iVal[4]. Fans widen with
                                // level, from 260/280 at level 1 to 244..296 in 4-degree steps at
                                // level 5, always symmetric about 270. Fan damage is 1 at levels 1
                                // and 2 and 2 from level 3.
                                if (ShootingInfo.level == 1)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                                if (info.iVal[4]-- <= 0)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.BasicMover.create(260, 15), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.BasicMover.create(280, 15), 1, 1, "playerBullet2", 255, 255, 255);
                                    info.iVal[4] = 1;
                                }
                                }
                                else if (ShootingInfo.level == 2)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 15), 3, 1, "playerBullet", 255, 255, 255);
                                 if (info.iVal[4]-- <= 0)
                                 {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.BasicMover.create(260, 15), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.BasicMover.create(280, 15), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 5, mover.d2.BasicMover.create(250, 15), 1, 1, "playerBullet2", 255, 255, 255);
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 5, mover.d2.BasicMover.create(290, 15), 1, 1, "playerBullet2", 255, 255, 255);
                                    info.iVal[4] = 1;
                                 }
                                }
                                else if (ShootingInfo.level == 3)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 20), 1, 999999, "playerBullet3", 255, 255, 255);
                                    if (info.iVal[4]-- <= 0)
                                    {
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.BasicMover.create(260, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.BasicMover.create(280, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 5, mover.d2.BasicMover.create(250, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 5, mover.d2.BasicMover.create(290, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        info.iVal[4] = 1;
                                    }
                                }
                                else if (ShootingInfo.level == 4)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 20), 1, 999999, "playerBullet3", 255, 255, 255);
                                    if (info.iVal[4]-- <= 0)
                                    {
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 20, info.pos.Y - 5, mover.d2.BasicMover.create(260, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 20, info.pos.Y - 5, mover.d2.BasicMover.create(280, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 40, info.pos.Y + 5, mover.d2.BasicMover.create(255, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 40, info.pos.Y + 5, mover.d2.BasicMover.create(285, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 60, info.pos.Y + 15, mover.d2.BasicMover.create(250, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 60, info.pos.Y + 15, mover.d2.BasicMover.create(290, 15), 2, 1, "playerBullet2", 255, 255, 255);
                                        info.iVal[4] = 1;
                                    }
                                }
                                else if (ShootingInfo.level == 5)
                                {
                                    BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X, info.pos.Y - 15, mover.d2.BasicMover.create(270, 20), 1, 999999, "playerBullet3", 255, 255, 255);
                                    if (info.iVal[4]-- <= 0)
                                    {
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 15, info.pos.Y - 5, mover.d2.BasicMover.create(260, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 15, info.pos.Y - 5, mover.d2.BasicMover.create(280, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 30, info.pos.Y + 0, mover.d2.BasicMover.create(256, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 30, info.pos.Y + 0, mover.d2.BasicMover.create(284, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 45, info.pos.Y + 5, mover.d2.BasicMover.create(252, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 45, info.pos.Y + 5, mover.d2.BasicMover.create(288, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 60, info.pos.Y + 10, mover.d2.BasicMover.create(248, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 60, info.pos.Y + 10, mover.d2.BasicMover.create(292, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X - 75, info.pos.Y + 15, mover.d2.BasicMover.create(244, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        BasicBullet.create(GameObjectManager.createPlayerBInfo(), info.pos.X + 75, info.pos.Y + 15, mover.d2.BasicMover.create(296, 20), 2, 1, "laser_y2", 255, 255, 255);
                                        info.iVal[4] = 1;
                                    }
                                }
                            }

                            info.iVal[0] = 3;
                        }
                    }
                }
            }

            // Runs on every gated frame for TYPE_C, whether a button is pressed or not, pushing
            // positive values up and negative values down. So holding b1 after a long pause
            // punches at once.
            if (ShootingInfo.playerType == ShootingInfo.TYPE_C)
            {
                if (info.iVal[8] >= 0)
                {
                    info.iVal[8]++;
                }
                else if (info.iVal[8] < 0)
                {
                    info.iVal[8]--;
                }
            }

            // Releasing both fire buttons (both values at or below 0) re-arms the tap shot and
            // clears the cadence, so the next press fires immediately.
            if (inputInfo.b1 <= 0 && inputInfo.b2 <= 0)
            {
                info.iVal[0] = 0;
                info.iVal[7] = 0;
            }

            // b4 does one of two things. If an element field is active, it ends the field and
            // cashes in the crystals. Otherwise it starts a bomb when stock remains and none is
            // running.
            if (inputInfo.b4Type)
            {
                if (ShootingInfo.elementFieldFlag)
                {
                    ShootingInfo.elementFieldFlag = false;

                    // Each crystal gets the current crystalCount in lVal before its handler's
                    // death runs, so this must come before crystalCount is zeroed below. Crystals
                    // whose death returns true are re-initialised and pushed back to the cache,
                    // except the player info itself.
                    foreach (GameObjectInfo info2 in GameObjectManager.elementCrystalList)
                    {
                        info2.lVal = ShootingInfo.crystalCount;
                        if (info2.handler.death(info2))
                        {
                            info2.init();
                            if (GameObjectManager.player != info2)
                            {
                                GameObjectManager.cache.Push(info2);
                            }
                        }
                    }

                    GameObjectManager.elementCrystalList.Clear();

                    // Starts the combo timer that the white combo ring below displays; the ring
                    // stays at full sweep until the timer falls under 150.
                    ShootingInfo.stoneChangeTime = 800;

                    // Removes every enemyBList entry flagged bombClearFlag, leaving a stone effect
                    // and a counter effect that carry subval. The loop runs exactly the starting
                    // Count times and reads enemyBList[index]. index advances only when an entry
                    // is kept, so after a death call the same index is read again.
                    int size = GameObjectManager.enemyBList.Count;
                    int index = 0;
                    for (int i = 0; i < size; i++)
                    {
                        // subval is one thousandth of crystalCount, with a minimum of 1: 4500
                        // gives 4, and 500 gives 0, which becomes 1. It is read before
                        // crystalCount is cleared.
                        long subval = Math.Max(1, (int)(ShootingInfo.crystalCount * 0.001f));
                        if (GameObjectManager.enemyBList[index].bombClearFlag)
                        {
                            ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, subval);
                            ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, subval);
                            GameObjectManager.death(GameObjectManager.enemyBList[index]);
                        }
                        else
                        {
                            index++;
                        }
                    }

                    ShootingInfo.crystalCount = 0;
                    ElementFieldEndEffect.create();
                }
                else if (ShootingInfo.bomb > 0)
                {
                    // A new bomb starts only after the previous one has fully counted down.
                    // Otherwise the press is ignored and the stock is kept.
                    if (ShootingInfo.bombingCount == 0)
                    {
                        // Starts the 310-frame bomb timeline played out further down. While it
                        // runs, attack stays 0 and death refuses hits.
                        ShootingInfo.bombingCount = 310;

                        ShootingInfo.bomb--;

                        ShootingInfo.totalUseBomb++;

                        ShootingInfo.nobombFlag = false;

                        // This effect is placed at the fixed position 400, 300, not at the ship.
                        EffectManager.effect("hikaru_bomb", 400, 300, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), null);

                        SoundManager.playSE("player_bomb_voice_start", false);
                        SoundManager.playSE("player_bomb_prev", false);

                        // Screen flash settings in ShootingInfo: 30 frames in, 300 held and 10
                        // out. whiteAlphaVal and whiteAlphaBaseVal sum to 200.
                        ShootingInfo.whiteAlphaInCount = 30;
                        ShootingInfo.whiteAlphaOutCount = 10;
                        ShootingInfo.whiteAlphaStopCount = 300;
                        ShootingInfo.whiteAlphaVal = 200 - ShootingInfo.whiteAlphaBaseVal;
                        ShootingInfo.whiteAlphaCounter = 0;
                    }
                }
            }

            // b3 uses magic, which needs a full gauge; the comparison is with exactly 100, which
            // the recharge clamp below produces.
            if (inputInfo.b3Type)
            {
                if (ShootingInfo.playerType == ShootingInfo.TYPE_A || ShootingInfo.playerType == ShootingInfo.TYPE_C)
                {
                    // TYPE_A and TYPE_C start a 300-frame magic stop. This is allowed only when no
                    // stop is running (magicStopCount negative) and the gauge is full.
                    if (ShootingInfo.magicStopCount < 0 && ShootingInfo.magic == 100)
                    {
                        ShootingInfo.magicStopCount = 300;
                        ShootingInfo.magic = 0;
                        SoundManager.playSE("magic_stop", false);
                        SoundManager.playSE("player_magic_voice_a", false);
                    }
                }
                else if (ShootingInfo.playerType == ShootingInfo.TYPE_B)
                {
                    // TYPE_B spends a full gauge on a MagicBEffect at the ship's position; nothing
                    // but the gauge guards it.
                    if (ShootingInfo.magic == 100)
                    {
                        ShootingInfo.magic = 0;
                        MagicBEffect.create(info.pos.X, info.pos.Y);
                        SoundManager.playSE("magic_baria_shoot", true);
                    }
                }
            }

            // Gauge value before recharge, kept to detect the frame on which it first becomes
            // full.
            float nMagic = ShootingInfo.magic;
            if (ShootingInfo.playerType == ShootingInfo.TYPE_A || ShootingInfo.playerType == ShootingInfo.TYPE_C)
            {
                // TYPE_A and TYPE_C refill by 0.05 a frame, which takes 2000 frames from empty to
                // full; TYPE_B refills by 0.01, which takes 10000. Overshoot is clamped to exactly
                // 100 so the == 100 tests can match.
                ShootingInfo.magic += 0.05f;
                if (ShootingInfo.magic > 100)
                {
                    ShootingInfo.magic = 100;
                }
            }
            else if (ShootingInfo.playerType == ShootingInfo.TYPE_B)
            {
                ShootingInfo.magic += 0.01f;
                if (ShootingInfo.magic > 100)
                {
                    ShootingInfo.magic = 100;
                }
            }

            // The charge effect and sound play once, on the frame the gauge crosses into full.
            if (ShootingInfo.magic >= 100 && nMagic < 100)
            {
                EffectManager.effect("magic_charge", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
                SoundManager.playSE("magic_charge", false);
            }
            }

            // Runs outside the input gate, so a magic stop keeps counting during boss talk. When
            // it reaches 0 it is parked at -1, which re-enables b3, and 60 frames of further
            // invulnerability begin.
            if (ShootingInfo.magicStopCount > 0)
            {
                ShootingInfo.magicStopCount--;
                if (ShootingInfo.magicStopCount == 0)
                {
                    ShootingInfo.magicStopCount = -1;
                    ShootingInfo.magicStopMutekiCount = 60;
                }
            }

            if (ShootingInfo.magicStopMutekiCount > 0)
            {
                ShootingInfo.magicStopMutekiCount--;
            }

            // Bomb timeline counting down from 310, also outside the gate. bomb_1 sounds every 4
            // frames from 228 to 172. At 170 come the masterWhite BombEffect and bomb_2, at 140
            // the fire voice, and at 120 a screen shake. bomb_fire sounds every 10 frames from 110
            // down to 0.
            if (ShootingInfo.bombingCount > 0)
            {
                ShootingInfo.bombingCount--;
                if (ShootingInfo.bombingCount < 120 && ShootingInfo.bombingCount % 10 == 0)
                {
                    SoundManager.playSE("player_bomb_fire", true);
                }

                if (ShootingInfo.bombingCount == 120)
                {
                    GameManager.shake(33, 5, 10, 3);
                }

                if (ShootingInfo.bombingCount == 170)
                {
                    BombEffect.create("masterWhite", 0, 0, 0, 0);
                    SoundManager.playSE("player_bomb_2", true);
                }

                if (ShootingInfo.bombingCount == 140)
                {
                    SoundManager.playSE("player_bomb_voice_fire", true);
                }

                if (ShootingInfo.bombingCount < 230 && ShootingInfo.bombingCount > 170 && ShootingInfo.bombingCount % 4 == 0)
                {
                    SoundManager.playSE("player_bomb_1", true);
                }
            }
            // attack is 0 while any invulnerability source is active: the spawn timer, a bomb, the
            // first 30 frames of a 300-frame magic stop, or the 60 frames after it. Otherwise it
            // is 30.
            if (ShootingInfo.bombingCount > 0 || info.iVal[5] > 0 || ShootingInfo.magicStopCount > 270 || ShootingInfo.magicStopMutekiCount > 0)
            {
                info.attack = 0;
            }
            else
            {
                info.attack = 30;
            }

            // Allows at most one level per frame. With level below 5, the threshold at row
            // nowContinueCount and column level - 1 is compared with elementPow. Example:
            // nowContinueCount 0, level 1 and elementPow 25000 meet the 20000 threshold, so level
            // becomes 2; the next check then needs 250000.
            if (ShootingInfo.level < 5 && levelupElement[ShootingInfo.nowContinueCount][ShootingInfo.level - 1] <= ShootingInfo.elementPow)
            {
                ShootingInfo.level++;
                StringEffect.create("Level UP", info.pos.X, info.pos.Y, 60, 1, 255, 0, 0, 180, mover.d2.BasicMover.create(270, 0.5f));
                EffectManager.effect("levelup", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
                SoundManager.playSE("player_levelup", false);
                SoundManager.playSE("player_levelup_effect", false);
            }

            // Gauge rings around the ship, drawn once the spawn timer is below 90 and added to
            // easyVertexEffectManager again on every frame.
            if (info.iVal[5] < 90)
            {
                float baseVal = 10000;
                // Red ring: crystalCount as a share of 10000, capped at 100 percent and mapped to
                // 0..180 degrees. For example, 2500 crystals gives val 25 and a target angle of
                // 45.
                float val = ShootingInfo.crystalCount > baseVal ? 100 : ((ShootingInfo.crystalCount * 100) / baseVal);
                float angle = 180 * val / 100.0f;
                // Grows linearly from 0 at timer 90 to 255 at timer 0, e.g. 127.5 at timer 45. It
                // is passed to each ring below.
                float thickness = info.iVal[5] == 0 ? 255 : ((255 / 90.0f) * (90 - info.iVal[5]));
                // Eases the drawn sweep by 5 percent of the remaining gap each frame. Going from 0
                // toward 90, it shows 4.5, then about 8.8.
                info.fVal[4] = Microsoft.Xna.Framework.MathHelper.Lerp(info.fVal[4], angle, 0.05f);
                GameManager.easyVertexEffectManager.add(GameManager.lowVertexEffectManager, drarira.effect.OldRingEffect.create(36, Microsoft.Xna.Framework.MathHelper.ToRadians(90), Microsoft.Xna.Framework.MathHelper.ToRadians(info.fVal[4]), drarira.effect.StateMover.create(60, 0, 1, 2), drarira.effect.StateMover.create(54, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), Microsoft.Xna.Framework.Color.Red, Microsoft.Xna.Framework.Color.Red, drarira.effect.StateMover.create(thickness, 0, 0, 0, 1, 0), drarira.effect.StateMover.create(thickness, 0, 0, 0, 1, 0), 1.0f, 1.0f, drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), new Microsoft.Xna.Framework.Vector3(GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0), GameImageSourceMap.master.get("masterWhite")));

                float baseVal2 = 1;
                // Blue ring: enemyBulletNow times baseVal2 (1), at 1.8 degrees each, capped at 180
                // from 100 upward. It is drawn with a negative sweep so it mirrors the red ring.
                float val2 = ShootingInfo.enemyBulletNow * baseVal2;
                float angle2 = 180 * val2 / 100.0f > 180 ? 180 : 180 * val2 / 100.0f;
                info.fVal[5] = Microsoft.Xna.Framework.MathHelper.Lerp(info.fVal[5], angle2, 0.05f);
                GameManager.easyVertexEffectManager.add(GameManager.lowVertexEffectManager, drarira.effect.OldRingEffect.create(36, Microsoft.Xna.Framework.MathHelper.ToRadians(90), Microsoft.Xna.Framework.MathHelper.ToRadians(-info.fVal[5]), drarira.effect.StateMover.create(60, 0, 1, 2), drarira.effect.StateMover.create(54, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), Microsoft.Xna.Framework.Color.Blue, Microsoft.Xna.Framework.Color.Blue, drarira.effect.StateMover.create(thickness, 0, 0, 0, 1, 0), drarira.effect.StateMover.create(thickness, 0, 0, 0, 1, 0), 1.0f, 1.0f, drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), new Microsoft.Xna.Framework.Vector3(GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0), GameImageSourceMap.master.get("masterWhite")));

                // Magic ring: a full circle whose red channel stays 255 until the gauge is full.
                // It then pulses between 30 and 170, with fVal[6] as the phase.
                info.fVal[6] += 0.03f;
                byte gb = (byte)255;
                if(ShootingInfo.magic == 100)
                {
                    gb = (byte)(100 + (70 * Math.Sin(info.fVal[6])));
                }
                // fVal[3] grows by 0.002 on each gauge frame and is fed to the magic ring's
                // StateMover.
                info.fVal[3] += 0.002f;
                GameManager.easyVertexEffectManager.add(GameManager.lowVertexEffectManager, drarira.effect.OldRingEffect.create(36, Microsoft.Xna.Framework.MathHelper.ToRadians(0), Microsoft.Xna.Framework.MathHelper.ToRadians(360), drarira.effect.StateMover.create(62, 0, 1, 2), drarira.effect.StateMover.create(52, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), new Microsoft.Xna.Framework.Color(gb, 255, 255), new Microsoft.Xna.Framework.Color(gb, 255, 255), drarira.effect.StateMover.create(thickness, 0, 0, 0, 1, 0), drarira.effect.StateMover.create(thickness, 0, 0, 0, 1, 0), 4.0f, 1.0f, drarira.effect.StateMover.create(info.fVal[3], 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), new Microsoft.Xna.Framework.Vector3(GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0), GameImageSourceMap.master.get("magic_tex")));

                int comboTime = 150;
                // Combo ring: stoneChangeTime is clamped into 0..150, and nothing is drawn when it
                // is 0 or below, e.g. after death sets it to -1.
                int baseTime = ShootingInfo.stoneChangeTime < 0 ? 0 : ShootingInfo.stoneChangeTime > comboTime ? comboTime : ShootingInfo.stoneChangeTime;
                if (baseTime != 0)
                {
                    float thicknessB = info.iVal[5] == 0 ? 80 : ((80 / 90.0f) * (90 - info.iVal[5]));
                    // 180 * baseTime / comboTime is integer division done before the float
                    // conversion, so baseTime 100 gives 120 and baseTime 1 gives 1. percent keeps
                    // the exact fraction.
                    float angle3 = 180 * baseTime / comboTime;
                    float percent = (float)baseTime / (float)comboTime;
                    GameManager.easyVertexEffectManager.add(GameManager.lowVertexEffectManager, drarira.effect.OldRingEffect.create(36, Microsoft.Xna.Framework.MathHelper.ToRadians(90), Microsoft.Xna.Framework.MathHelper.ToRadians(angle3), drarira.effect.StateMover.create(50, 0, 1, 2), drarira.effect.StateMover.create(45, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.White, drarira.effect.StateMover.create(thicknessB, 0, 0, 0, 1, 0), drarira.effect.StateMover.create(thicknessB, 0, 0, 0, 1, 0), 1.0f, percent, drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(1.0f - percent, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), new Microsoft.Xna.Framework.Vector3(GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0), GameImageSourceMap.master.get("combo_gage")));

                    // A second ring with the opposite sweep, so the combo gauge opens evenly to
                    // both sides.
                    GameManager.easyVertexEffectManager.add(GameManager.lowVertexEffectManager, drarira.effect.OldRingEffect.create(36, Microsoft.Xna.Framework.MathHelper.ToRadians(90), Microsoft.Xna.Framework.MathHelper.ToRadians(-angle3), drarira.effect.StateMover.create(50, 0, 1, 2), drarira.effect.StateMover.create(45, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.White, drarira.effect.StateMover.create(thicknessB, 0, 0, 0, 1, 0), drarira.effect.StateMover.create(thicknessB, 0, 0, 0, 1, 0), 1.0f, percent, drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(1.0f - percent, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), drarira.effect.StateMover.create(0, 0, 1, 0), new Microsoft.Xna.Framework.Vector3(GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0), GameImageSourceMap.master.get("combo_gage")));
                }
            }
        }

        /// <summary>
        /// Chooses scale, tint and sprite frame from the same spawn timer and invulnerability
        /// sources that move uses.
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
            // Fly-in zoom: the scale shrinks from 1 + 0.1 * 50 = 6 at timer 180 to 1.1 at timer
            // 131, always on frame 0.
            if (info.iVal[5] > 130)
            {
                info.image.scale(1 + 0.1f * (info.iVal[5] - 130));
                info.image.animate(0);
                return;
            }
            info.image.scale(1);

            // While invulnerable, the ship is drawn at alpha 100 with colour 150, 150, 0; these
            // are the same four tests as the attack flag in move.
            if (info.iVal[5] > 0 || ShootingInfo.bombingCount > 0 || ShootingInfo.magicStopCount > 270 || ShootingInfo.magicStopMutekiCount > 0)
            {
                info.image.alpha(100);
                info.image.color(150, 150, 0);
            }
            else
            {
                info.image.alpha(255);
                info.image.color(255, 255, 255);
            }

            // Frame pairs are 0/1 when idle, 2/3 when holding left and 4/5 when holding right,
            // with iVal[2] choosing within the pair. Left wins when both are held.
            InputInfo inputInfo = drarira.input.InputManager.inputInfo;
            if (inputInfo.lPress)
            {
                info.image.animate(info.iVal[2] == 0 ? 2 : 3);
            }
            else if (inputInfo.rPress)
            {
                info.image.animate(info.iVal[2] == 0 ? 4 : 5);
            }
            else
            {
                info.image.animate(info.iVal[2]);
            }
            // iVal[3] is post-incremented, so the frame flips after 12 calls (values 0 through
            // 11).
            if (info.iVal[3]++ > 10)
            {
                info.iVal[2] = info.iVal[2] == 0 ? 1 : 0;
                info.iVal[3] = 0;
            }
        }

        /// <summary>
        /// Called on a hit. It returns false to ignore the hit, or runs the miss handling and
        /// returns true.
        /// </summary>
        public override bool death(GameObjectInfo info)
        {
            // Hits are refused while invulnerable, once a boss with no hp stock left is at 0 hp,
            // or while clearCount is anything other than -1. The info is kept at hp 1 in those
            // cases.
            if (info.iVal[5] > 0 || ShootingInfo.bombingCount > 0 || ShootingInfo.magicStopCount > 270 || ShootingInfo.magicStopMutekiCount > 0 || (ShootingInfo.boss != null && ShootingInfo.boss.hp <= 0 && ShootingInfo.bossHpStock == 0) || ShootingInfo.clearCount != -1)
            {
                info.hp = 1;
                return false;
            }
            SoundManager.playSE("player_miss", true);
            EffectManager.effect("player_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), null);
            // Stops the combo ring at once.
            ShootingInfo.stoneChangeTime = -1;

            // If no combo display is running and a combo is in progress, this snapshots the combo
            // count and crystal total for 90 frames of display. It must read crystalCount before
            // the value is cleared below.
            if (ShootingInfo.crystalComboViewTime == 0 && ShootingInfo.nowCrystalComobCount > 0)
            {
                ShootingInfo.crystalComboCount = ShootingInfo.nowCrystalComobCount;
                ShootingInfo.crystalCountStopView = ShootingInfo.crystalCount;
                ShootingInfo.crystalComboViewTime = 90;
            }

            // Cashes in crystals as the b4 field end does, passing crystalCount through lVal
            // before the reset below.
            foreach (GameObjectInfo info2 in GameObjectManager.elementCrystalList)
            {
                info2.lVal = ShootingInfo.crystalCount;
                if (info2.handler.death(info2))
                {
                    info2.init();
                    GameObjectManager.cache.Push(info2);
                }
            }

            ShootingInfo.crystalCount = 0;
            GameObjectManager.elementCrystalList.Clear();

            // A share of the broken combo is added to subCrystalComobCount. The percentage is
            // 35/150 of the combo plus 10, capped at 80, and the result is truncated. Example:
            // combo 150 gives 45 percent and adds 67; combo 300 reaches the 80 cap and adds 240.
            ShootingInfo.subCrystalComobCount += (int)(Math.Min(80, 35 / 150.0f * ShootingInfo.nowCrystalComobCount + 10) / (100.0f) * ShootingInfo.nowCrystalComobCount);
            ShootingInfo.nowCrystalComobCount = 0;

            // A miss also ends an active element field, but without the stone conversion of
            // enemyBList that b4 performs.
            if (ShootingInfo.elementFieldFlag)
            {
                ShootingInfo.elementFieldFlag = false;
                ShootingInfo.stoneChangeTime = -1;
                ElementFieldEndEffect.create();
            }

            return true;
        }
    }
}
