/*
 * Handles the element-stone drop cycle: a hidden crystal holding a power value, the stone it
 * leaves that homes on the player, a counting-up number, and a multiplier label.
 * ElementCrystalEffect keeps the power in lVal and, on death, spawns an ElementStoneEffect and an
 * ElementStoneCounterEffect with it, then removes its particle effects. The stone swells, then
 * shrinks while homing, and adds lVal to ShootingInfo.elementPow and stageElementPow either on
 * contact or after going far off-screen. Once elementStoneList holds 1500 entries, no new stone or
 * counter is made, and the stone factory credits the power directly instead.
 */
using Microsoft.Xna.Framework;
using drarira.image;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.effect;
using drarira.util;
using drarira.shooting_info;
using drarira.sound;
using drarira.manager;

namespace drarira.game_object
{
    /// <summary>
    /// エレメント石エフェクトクラス
    /// </summary>
    public class ElementStoneEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static ElementStoneEffect handler = new ElementStoneEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create(float x, float y, long elementPow)
        {
            // Defaults bossFlag to false.
            return create(x, y, elementPow, false);
        }

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create(float x, float y, long elementPow, bool bossFlag)
        {
            // At the cap the power is still credited to both totals so no value is lost; callers
            // must accept a null return.
            if (GameObjectManager.elementStoneList.Count >= 1500)
            {
                ShootingInfo.elementPow += elementPow;
                ShootingInfo.stageElementPow += elementPow;

                return null;
            }

            GameObjectInfo info = GameObjectManager.createElementStoneEffect();

            info.handler = ElementStoneEffect.handler;
            int pow = 0;

            // The power tier picks the animation frame: e.g. 750 gives tier 2, 9999 and above
            // gives tier 4, and anything below 100 (including zero or negative) gives tier 0.
            if (9999 <= elementPow)
            {
                pow = 4;
            }
            else if (1000 <= elementPow)
            {
                pow = 3;
            }
            else if (500 <= elementPow)
            {
                pow = 2;
            }
            else if (100 <= elementPow)
            {
                pow = 1;
            }
            else
            {
                pow = 0;
            }

            info.hp = 1;
            info.imageId = "elementStone";
            info.pos.X = x;
            info.pos.Y = y;

            info.image = GameImage.create(info.imageId);

            // Growth duration in frames: 60 for a boss drop, 30 otherwise; move counts it down.
            info.iVal[6] = bossFlag == true ? 60 : 30;

            // Mover chain with loop setting 1: a launch at heading 270 whose last argument is the
            // growth duration, followed by a SearchMover toward the player at speed 11.
            info.moverInfo = Mover.create();
            info.moverInfo.handler.setLoop(info.moverInfo, 1);

            // Both branches build the same launch; boss drops differ only through the longer
            // duration in iVal[6] and the faster growth in move.
            if (bossFlag == true)
            {
                info.moverInfo.handler.add(info.moverInfo, MoverInfo.setMoverInfo(BasicMover.create(270, 1.5f, -0.02f, 0.50f, 1, info.iVal[6]), info));
            }
            else
            {
                info.moverInfo.handler.add(info.moverInfo, MoverInfo.setMoverInfo(BasicMover.create(270, 1.5f, -0.02f, 0.50f, 1, info.iVal[6]), info));
            }

            info.moverInfo.handler.add(info.moverInfo, MoverInfo.setMoverInfo(SearchMover.create(GameObjectManager.player, Util.toDegrees(x, y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), -1, 1, -1, 11f, 0, 0), info));

            info.image.rotate(Util.randFloat(360));
            info.image.alpha(180);
            info.image.animate(pow);

            // iVal[0] is the tier, iVal[2] is 1 while uncollected, iVal[4] is the boss flag, and
            // iVal[5] is the phase (0 grow, 1 shrink and collect). iVal[8] is set once the
            // straight mover has been swapped in, iVal[9] is the chain-mode flag, lVal is the
            // power and fVal[0] the current scale.
            info.iVal[0] = pow;
            info.lVal = elementPow;
            info.iVal[2] = 1;
            info.iVal[3] = 0;
            info.iVal[9] = 1;
            info.iVal[8] = 0;
            info.iVal[4] = bossFlag == true ? 1 : 0;
            info.iVal[5] = 0;

            info.fVal[0] = 1;

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            if (info.iVal[5] == 0)
            {
                if (info.iVal[4] == 1)
                {
                    info.fVal[0] += 0.03f;
                }
                else
                {
                    info.fVal[0] += 0.02f;
                }

                // The post-decrement compares the old value, so starting from 30 the phase
                // switches on the 30th call; scale reaches 1 + 30 × 0.02 = 1.6 (boss: 1 + 60 ×
                // 0.03 = 2.8).
                if (info.iVal[6]-- <= 1)
                {
                    info.iVal[5]++;
                }
            }
            else
            {
                // Shrinks by 0.04 per frame back to 1.0 and stays there: 15 frames from 1.6, 45
                // from 2.8.
                info.fVal[0] -= 0.04f;

                if (info.fVal[0] < 1.0f)
                {
                    info.fVal[0] = 1.0f;
                }

                //連鎖設定の場合
                if (info.iVal[9] == 1 && info.iVal[2] == 1)
                {
                    // Contact radius is 32; clearing iVal[2] before crediting ensures the power is
                    // added once, and isDeath then reports the stone dead.
                    if (Util.length(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) <= 32)
                    {
                        SoundManager.playSE("element_get", true);

                        info.iVal[2] = 0;
                        ShootingInfo.elementPow += info.lVal;
                        ShootingInfo.stageElementPow += info.lVal;
                    }
                }
                else
                {
                    // Outside chain mode, or once collected, the chained movers are disposed once
                    // and replaced by a straight flight at speed 11, aimed at the player's
                    // position at that moment.
                    if (info.iVal[8] == 0)
                    {
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 11.0f), info);
                        info.movingFlag = true;

                        info.iVal[8] = 1;
                    }
                }
            }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void paint(GameObjectInfo info)
        {
            info.image.animate(info.iVal[0]);
            info.image.scale(info.fVal[0]);
        }

        /// <summary>
        /// 死亡判定処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡判定フラグ</returns>
        public override bool isDeath(GameObjectInfo info)
        {
            // Never dies during the growth phase.
            if (info.iVal[5] == 0)
            {
                return false;
            }
            else
            {
                //通常設定の場合
                if (info.iVal[9] == 0)
                {
                    // Non-chain stones die once they are fully outside the field, judged by half
                    // the image size.
                    if (info.pos.X + info.image.width / 2 < 0 ||
                    info.pos.X - info.image.width / 2 > GameManager.width ||
                    info.pos.Y + info.image.height / 2 < 0 ||
                    info.pos.Y - info.image.height / 2 > GameManager.height)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    //連鎖設定の場合
                    if (info.iVal[2] == 1)
                    {
                        // Chain stones that pass 200 units beyond any edge without contact still
                        // credit their power before dying, so leaving the screen does not lose
                        // value.
                        if (info.pos.X + 200 < 0 ||
                        info.pos.X - 200 > GameManager.width ||
                        info.pos.Y + 200 < 0 ||
                        info.pos.Y - 200 > GameManager.height)
                        {
                            SoundManager.playSE("element_get", true);

                            info.iVal[2] = 0;
                            ShootingInfo.elementPow += info.lVal;
                            ShootingInfo.stageElementPow += info.lVal;

                            return true;
                        }
                    }

                    // Collected stones die; uncollected ones inside the margin live on.
                    return info.iVal[2] == 0 ? true : false;
                }

            }
        }

        /// <summary>
        /// 死亡時処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡確定フラグ</returns>
        public override bool death(GameObjectInfo info)
        {
            return true;
        }
    }

    /// <summary>
    /// エレメント石カウンターエフェクトクラス
    /// </summary>
    public class ElementStoneCounterEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static ElementStoneCounterEffect handler = new ElementStoneCounterEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create(float x, float y, long elementPow)
        {
            // Unlike the stone factory, this factory simply skips the counter at the cap, with
            // nothing credited.
            if (GameObjectManager.elementStoneList.Count >= 1500)
            {
                return null;
            }

            GameObjectInfo info = GameObjectManager.createEffectLowInfo();

            info.handler = ElementStoneCounterEffect.handler;

            info.hp = 1;
            info.imageId = "elementStone";
            info.pos.X = x;
            info.pos.Y = y;
            // Moves along the direction from top centre (width / 2, 0) to its spawn point, i.e.
            // away from the top centre.
            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(GameManager.width / 2, 0, x, y), 1f, -0.02f, 0.50f), info);

            info.lVal = elementPow;
            info.lVal2 = 0;

            int wait = 0;
            float scaleRate = 1.0f;

            // Larger amounts count up over more frames and show larger: 250 gives 20 frames at
            // scale 0.7, and 100000 or more gives 60 frames at 1.0.
            if (100000 <= elementPow)
            {
                wait = 60;
                scaleRate = 1.0f;
            }
            else if (10000 <= elementPow)
            {
                wait = 40;
                scaleRate = 0.9f;
            }
            else if (1000 <= elementPow)
            {
                wait = 30;
                scaleRate = 0.8f;
            }
            else if (100 <= elementPow)
            {
                wait = 20;
                scaleRate = 0.7f;
            }
            else
            {
                wait = 10;
                scaleRate = 0.6f;
            }

            info.image = GameImage.create(info.imageId);
            info.image.id = null;
            // msg starts empty; move rewrites it on every frame with the running total from lVal2.
            info.image.msg = "";
            info.image.msgDiv = 1;
            
            info.image.scale(scaleRate);
            info.image.alpha(200);

            info.iVal[0] = wait;
            info.iVal[1] = 0;
            // The step per frame lets the count finish within wait frames; integer division can
            // give 0 for small amounts, so it is raised to 1. E.g. 250 / 20 = 12, while 5 / 10 = 0
            // becomes 1.
            info.iVal[2] = (int)(elementPow / wait);

            if (info.iVal[2] <= 0)
            {
                info.iVal[2] = 1;
            }

            info.iVal[3] = 1;

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            // During the first wait frames the shown value climbs by the step, clamped at the
            // total: for 250 it shows 12, 24, … 240.
            if (info.iVal[1] < info.iVal[0])
            {
                info.lVal2 += info.iVal[2];

                if (info.lVal2 > info.lVal)
                {
                    info.lVal2 = info.lVal;
                }
            }
            else
            {
                // For the next 31 frames the exact total is shown (250 replaces the rounded 240);
                // then iVal[3] is cleared and isDeath reports the counter dead.
                if (info.iVal[1] - info.iVal[0] > 30)
                {
                    info.iVal[3] = 0;
                }
                else
                {
                    info.lVal2 = info.lVal;
                }
            }

            info.iVal[1]++;

            info.image.msg = "" + info.lVal2;
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void paint(GameObjectInfo info)
        {
        }

        /// <summary>
        /// 死亡判定処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡判定フラグ</returns>
        public override bool isDeath(GameObjectInfo info)
        {
            return info.iVal[3] == 0 ? true : false;
        }

        /// <summary>
        /// 死亡時処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡確定フラグ</returns>
        public override bool death(GameObjectInfo info)
        {
            return true;
        }
    }

    /// <summary>
    /// エレメント石倍率エフェクトクラス
    /// </summary>
    public class ElementStoneRateEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static ElementStoneRateEffect handler = new ElementStoneRateEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create(float x, float y, int rate)
        {
            GameObjectInfo info = GameObjectManager.createEffectLowInfo();

            info.handler = ElementStoneRateEffect.handler;

            info.hp = 1;
            info.imageId = "elementStone";
            info.pos.X = x;
            info.pos.Y = y;
            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(270, 0.2f), info);

            info.image = GameImage.create(info.imageId);
            info.image.id = null;

            // Label text is "x" followed by the rate; move and paint then tint and fade it.
            info.image.msg = "x" + rate;
            info.image.msgDiv = 0;

            float scaleRate = 1.0f;

            // Rates 1 and 2 show at scale 0.8, 4 at 1.0, 8 at 1.2, and any other value at 1.5.
            if (rate == 1)
            {
                scaleRate = 0.8f;
            }
            else if (rate == 2)
            {
                scaleRate = 0.8f;
            }
            else if (rate == 4)
            {
                scaleRate = 1.0f;
            }
            else if (rate == 8)
            {
                scaleRate = 1.2f;
            }
            else
            {
                scaleRate = 1.5f;
            }

            info.image.color(255, 0, 0);
            info.image.scale(scaleRate);
            info.image.alpha(200);

            // fVal[5..7] hold the red, green and blue values that paint applies, starting at (0,
            // 0, 200); iVal[1] is the frame counter, iVal[2] the alpha and iVal[3] the alive flag.
            info.fVal[5] = 0;
            info.fVal[6] = 0;
            info.fVal[7] = 200;

            info.iVal[2] = 220;
            info.iVal[1] = 0;
            info.iVal[3] = 1;

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            info.iVal[1]++;

            // Lives 90 frames; alpha stays at 220 until frame 80.
            if (info.iVal[1] >= 90)
            {
                info.iVal[3] = 0;
            }
            else
            {
                if (info.iVal[1] > 80)
                {
                    info.iVal[2] = 22 * (80 - info.iVal[1]);
                }
            }

            // The counter is incremented first, so frames 1–44 move the colour to about (244, 244,
            // 14); from frame 45, red falls by 4.44 and blue rises by 0.89 per frame, ending near
            // (44, 244, 54) at frame 89.
            if (info.iVal[1] < 45)
            {
                info.fVal[5] += 5.55555555555555555555555555555555f;
                info.fVal[6] += 5.55555555555555555555555555555555f;
                info.fVal[7] -= 4.22222222222222f;
            }
            else
            {
                info.fVal[5] -= 4.44444444444f;
                info.fVal[7] += 0.888888888888f;
            }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void paint(GameObjectInfo info)
        {
            info.image.alpha((byte)info.iVal[2]);
            // Float colour values are truncated to bytes; as traced in move, they stay within
            // 0–255 over the 90-frame life.
            info.image.color((byte)info.fVal[5], (byte)info.fVal[6], (byte)info.fVal[7]);
        }

        /// <summary>
        /// 死亡判定処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡判定フラグ</returns>
        public override bool isDeath(GameObjectInfo info)
        {
            return info.iVal[3] == 0 ? true : false;
        }

        /// <summary>
        /// 死亡時処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡確定フラグ</returns>
        public override bool death(GameObjectInfo info)
        {
            return true;
        }
    }

    /// <summary>
    /// エレメント石の結晶エフェクトクラス
    /// </summary>
    public class ElementCrystalEffect : GameObject
    {
        /// <summary>
        /// ハンドラインスタンスクラス
        /// </summary>
        private static ElementCrystalEffect handler = new ElementCrystalEffect();

        /// <summary>
        /// GameObjectInfo作成
        /// </summary>
        /// <returns>GameObjectInfoインスタンス</returns>
        public static GameObjectInfo create(float x, float y, long quality, bool boss)
        {
            GameObjectInfo info = GameObjectManager.createElementCrystalInfo();

            info.handler = ElementCrystalEffect.handler;

            info.hp = 1;
            info.imageId = "white_ball";
            info.pos.X = x;
            info.pos.Y = y;

            info.image = GameImage.create(info.imageId);

            // Launched with alpha 0 on a random heading between 225 and 315, with a random last
            // argument of 30–100; lVal keeps the power the stone will carry.
            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.randInt(225, 315), 4, -0.02f, 1.50f, 2, Util.randInt(30, 100)), info);
            info.image.rotate(Util.randFloat(360));
            info.image.alpha(0);

            info.lVal = quality;
            info.iVal[2] = 1;
            info.iVal[3] = 0;
            info.iVal[7] = 80;
            info.iVal[8] = 0;
            info.iVal[4] = 0;
            info.iVal[9] = 0;

            // Particle detail drops as crystals pile up. Below 100, the divisor 10 / (count / 10 +
            // 1) raises the share of the "easy" variant: count 0–9 uses it only at 0, 10–19 at 10
            // and 15, and 50 and up every time. Counts of 100–199 always use it; from 200, no
            // particles are made and oVal[0] is null.
            if (GameObjectManager.elementCrystalList.Count < 100)
            {
                if (GameObjectManager.elementCrystalList.Count % (10 / (GameObjectManager.elementCrystalList.Count / 10 + 1)) == 0)
                {
                    info.oVal[0] = EffectManager.effect("element_crystal_easy", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                }
                else
                {
                    info.oVal[0] = EffectManager.effect("element_crystal", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                }
            }
            else if (GameObjectManager.elementCrystalList.Count < 200)
            {
                info.oVal[0] = EffectManager.effect("element_crystal_easy", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
            }
            else
            {
                info.oVal[0] = null;
            }

            return info;
        }

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void move(GameObjectInfo info)
        {
            // Alpha is forced to 0 on every move.
            info.image.alpha(0);

            // Runs once, on the first move: disposes the launch mover and installs a chain with
            // loop setting -1. The chain has two steps at heading 90 followed by two at heading
            // 270, each with a last argument of 12.
            if (info.iVal[4] == 0)
            {
                int w = 70;

                if (info.pos.X < w || info.pos.X > GameManager.width - w || info.pos.Y < w)
                {
                    info.movingFlag = false;
                }

                MoverInfo.dispose(info.moverInfo);
                info.moverInfo = Mover.create();
                info.moverInfo.handler.setLoop(info.moverInfo, -1);
                info.moverInfo.handler.add(info.moverInfo, MoverInfo.setMoverInfo(BasicMover.create(90, 0.1f, 0.01f, 0.50f, 2, 12), info));
                info.moverInfo.handler.add(info.moverInfo, MoverInfo.setMoverInfo(BasicMover.create(90, 0.5f, -0.01f, 0.1f, 2, 12), info));

                info.moverInfo.handler.add(info.moverInfo, MoverInfo.setMoverInfo(BasicMover.create(270, 0.1f, 0.01f, 0.50f, 2, 12), info));
                info.moverInfo.handler.add(info.moverInfo, MoverInfo.setMoverInfo(BasicMover.create(270, 0.5f, -0.01f, 0.1f, 2, 12), info));

                info.movingFlag = true;

                info.iVal[4] = 1;
            }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        protected override void paint(GameObjectInfo info)
        {
        }

        /// <summary>
        /// 死亡判定処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡判定フラグ</returns>
        public override bool isDeath(GameObjectInfo info)
        {
            // Lives until iVal[2] is cleared; create sets it to 1.
            return info.iVal[2] == 0 ? true : false;
        }

        /// <summary>
        /// 死亡時処理
        /// </summary>
        /// <param name="info">自身オブジェクト</param>
        /// <returns>死亡確定フラグ</returns>
        public override bool death(GameObjectInfo info)
        {
            // Hands its power to a new stone and a counter at its position; either factory returns
            // null at the 1500 cap.
            ElementStoneEffect.create(info.pos.X, info.pos.Y, info.lVal);
            ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, info.lVal);

            // oVal[0] holds the GameEffect array returned by EffectManager.effect, or null when no
            // particles were made.
            if (info.oVal[0] != null)
            {
                GameEffect[] e = (GameEffect[])info.oVal[0];
                foreach (GameEffect p in e)
                {
                    EffectManager.deleteEffect(p, false);
                }
            }

            return true;
        }
    }
}
