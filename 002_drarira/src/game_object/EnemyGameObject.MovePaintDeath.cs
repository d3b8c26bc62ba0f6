/*
 * Runs the per-frame logic of an enemy object and the shared boss dialogue. move advances a
 * stop-and-resume timer, starts a bullet pattern once when a counter reaches bulletTime, runs any
 * pattern delegate and steps animation counters selected by imageId. paint then reads those same
 * counters (iVal, dVal) to choose frames and rotations, so move must update them before paint
 * draws. death hands control to the pattern's final delegate if one is installed; otherwise, once
 * hp is zero or less, it plays the death effect and calls deathScore, which updates the crystal
 * and combo state in the static ShootingInfo. bossTalk steps a tab-separated dialogue script
 * stored in ShootingInfo and returns false once the talk has finished.
 */
using Microsoft.Xna.Framework;
using System;
using drarira.effect;
using drarira.game_object.danmaku;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.input;
using drarira.manager;
using drarira.shooting_info;
using drarira.sound;
using drarira.util;

namespace drarira.game_object
{

    /**
     * ゲームオブジェクトクラス(敵)
     */
    public partial class EnemyGameObject : GameObject
    {

        /**
         * 移動します。
         * 
         * info 自分の情報
         */
        protected override void move(GameObjectInfo info)
        {
            /* 停止時間があるかチェック */
            if (info.stopTime >= 0)
            {
                // The stop timer is a small state machine: a value of 0 or more counts down, 0
                // means stop now, -2 means stopped and -3 means already resumed. For example,
                // stopTime 3 counts 3→2→1→0, and on the next frame it becomes -2.
                if (info.stopTime == 0)
                {
                    info.movingFlag = false;
                    // -2 is tested just below in the same call, so the pause countdown starts on
                    // the same frame that the object stops.
                    info.stopTime = -2;
                }
                else
                {
                    info.stopTime--;
                }
            }
            /* 停止中の場合 */
            if (info.stopTime == -2)
            {
                if (info.stopingTime <= 0)
                {
                    // Only "straight_turn" gets a new mover on resume. The old MoverInfo is
                    // disposed first, then a BasicMover is built from the turn parameters, so the
                    // object leaves the pause with a new heading and speed.
                    if (info.id == "straight_turn")
                    {
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create((float)info.turnD, info.turnSpeed, info.turnA, info.turnALimit), info);
                    }
                    info.movingFlag = true;
                    // -3 matches neither the "0 or more" test nor the -2 test, so the stop and
                    // resume happens only once. Any other negative start value skips stopping
                    // entirely.
                    info.stopTime = -3;
                }
                else
                {
                    // Example: stopingTime 2 becomes 1 on the stopping frame, 0 on the next frame,
                    // and movement resumes on the frame after that.
                    info.stopingTime--;
                }
            }
            /* 弾幕アクション */
            if (info.iVal[3]++ == info.bulletTime)
            {
                // The test above post-increments, so it compares the counter's old value. With
                // iVal[3] at 0 and bulletTime at 0, the pattern starts on the first call. After
                // that the counter keeps rising past bulletTime, so this branch does not match
                // again unless iVal[3] is reset. An unmatched danmakuDiv starts nothing.
                if (info.danmakuDiv == "Nway")
                {
                    // Built-in patterns such as N-way, player-targeted and random spread are
                    // created as a danmakuInfo object, with their settings taken from fVal slots
                    // and bullet fields, and are marked active through danmakuFlag. The named
                    // patterns below install a delegate pair instead.
                    info.danmakuInfo = DanmakuNWay.create(info, (int)info.fVal[0], info.fVal[1], info.fVal[2], info.fVal[3], info.fVal[4] != 0, info.bulletWait, info.bulletCount, info.bulletS, info.bulletA, info.bulletLimit, info.bulletDiv, info.bulletColorR, info.bulletColorG, info.bulletColorB);
                    info.danmakuFlag = true;
                }
                else if (info.danmakuDiv == "playerTarget")
                {
                    info.danmakuInfo = DanmakuPlayerTarget.create(info, info.bulletWait, info.bulletCount, info.bulletS, info.bulletA, info.bulletLimit, info.bulletDiv, info.bulletColorR, info.bulletColorG, info.bulletColorB);
                    info.danmakuFlag = true;
                }
                else if (info.danmakuDiv == "reverseBullet")
                {
                    // Each delegate pair has two parts: danmakuAction runs every frame while it is
                    // set, and danmakuFinal is called later from death.
                    info.danmakuAction = reverseBullet;
                    info.danmakuFinal = reverseBulletFinal;
                }
                else if (info.danmakuDiv == "stage1MiddleBoss")
                {
                    info.danmakuAction = stage1MiddleBoss;
                    info.danmakuFinal = stage1MiddleBossFinal;
                }
                else if (info.danmakuDiv == "stage2MiddleBoss")
                {
                    info.danmakuAction = stage2MiddleBoss;
                    info.danmakuFinal = stage2MiddleBossFinal;
                }
                else if (info.danmakuDiv == "stage3MiddleBoss")
                {
                    info.danmakuAction = stage3MiddleBoss;
                    info.danmakuFinal = stage3MiddleBossFinal;
                }
                else if (info.danmakuDiv == "straightAnd3Way")
                {
                    info.danmakuAction = straightAnd3Way;
                    info.danmakuFinal = straightAnd3WayFinal;
                }
                else if (info.danmakuDiv == "uzumaki")
                {
                    info.danmakuAction = uzumaki;
                    info.danmakuFinal = uzumakiFinal;
                }
                else if (info.danmakuDiv == "randomBaramaki")
                {
                    info.danmakuInfo = DanmakuRandomBaramaki.create(info, info.fVal[0], info.fVal[1], info.fVal[2], (int)info.fVal[3], info.fVal[4] != 0, info.bulletWait, info.bulletCount, (int)info.fVal[5], (int)info.fVal[6], info.bulletS, info.bulletA, info.bulletLimit, info.bulletDiv, info.bulletColorR, info.bulletColorG, info.bulletColorB);
                    info.danmakuFlag = true;
                }
                else if (info.danmakuDiv == "stage5KaitenBaramaki")
                {
                    info.danmakuAction = stage5kaitenBaramaki;
                    info.danmakuFinal = stage5kaitenBaramakiFinal;
                }
                else if (info.danmakuDiv == "stage5MiddleBoss")
                {
                    info.danmakuAction = stage5MiddleBoss;
                    info.danmakuFinal = stage5MiddleBossFinal;
                }
                else if (info.danmakuDiv == "stage5Zurasi3way")
                {
                    info.danmakuAction = stage5Zurasi3way;
                    info.danmakuFinal = stage5Zurasi3wayFinal;
                }
                else if (info.danmakuDiv == "stage1WayAndBaramaki")
                {
                    info.danmakuAction = stage1WayAndBaramaki;
                    info.danmakuFinal = stage1WayAndBaramakiFinal;
                }
                else if (info.danmakuDiv == "stage1ZurasiAndWay")
                {
                    info.danmakuAction = stage1ZurasiAndWay;
                    info.danmakuFinal = stage1ZurasiAndWayFinal;
                }
                else if (info.danmakuDiv == "stage2NwayAndNway")
                {
                    info.danmakuAction = stage2NwayAndNway;
                    info.danmakuFinal = stage2NwayAndNwayFinal;
                }
                else if (info.danmakuDiv == "stage2Train")
                {
                    info.danmakuAction = stage2Train;
                    info.danmakuFinal = stage2TrainFinal;
                }
                else if (info.danmakuDiv == "stage2LazerAndNway")
                {
                    info.danmakuAction = stage2LazerAndNway;
                    info.danmakuFinal = stage2LazerAndNwayFinal;
                }
                else if (info.danmakuDiv == "stage2Phantom")
                {
                    info.danmakuAction = stage2Phantom;
                    info.danmakuFinal = stage2PhantomFinal;
                }
                else if (info.danmakuDiv == "stage1ZakoGolem")
                {
                    info.danmakuAction = stage1ZakoGolem;
                    info.danmakuFinal = stage1ZakoGolemFinal;
                }
                else if (info.danmakuDiv == "stage1ZakoOsa")
                {
                    info.danmakuAction = stage1ZakoOsa;
                    info.danmakuFinal = stage1ZakoOsaFinal;
                }
                else if (info.danmakuDiv == "stage3ZakoGolem")
                {
                    info.danmakuAction = stage3ZakoGolem;
                    info.danmakuFinal = stage3ZakoGolemFinal;
                }
                else if (info.danmakuDiv == "stage3ZakoGolemBlack")
                {
                    // The black variant shares the regular golem's delegates.
                    info.danmakuAction = stage3ZakoGolem;
                    info.danmakuFinal = stage3ZakoGolemFinal;
                }
                else if (info.danmakuDiv == "stage3ZakoOsa")
                {
                    info.danmakuAction = stage3ZakoOsa;
                    info.danmakuFinal = stage3ZakoOsaFinal;
                }
                else if (info.danmakuDiv == "stage3TamaZako")
                {
                    info.danmakuAction = stage3TamaZako;
                    info.danmakuFinal = stage3TamaZakoFinal;
                }
                else if (info.danmakuDiv == "sandyZako")
                {
                    info.danmakuAction = sandyZako;
                    info.danmakuFinal = sandyZakoFinal;
                }
                else if (info.danmakuDiv == "stage5YamiZako")
                {
                    info.danmakuAction = stage5YamiZako;
                    info.danmakuFinal = stage5YamiZakoFinal;
                }
                else if (info.danmakuDiv == "stage5SoldZako")
                {
                    info.danmakuAction = stage5SoldZako;
                    info.danmakuFinal = stage5SoldZakoFinal;
                }
                else if (info.danmakuDiv == "stage5YamiZakoPow")
                {
                    info.danmakuAction = stage5YamiZakoPow;
                    info.danmakuFinal = stage5YamiZakoPowFinal;
                }
                else if (info.danmakuDiv == "stage5YamiOsa")
                {
                    info.danmakuAction = stage5YamiOsa;
                    info.danmakuFinal = stage5YamiOsaFinal;
                }
                else if (info.danmakuDiv == "stage5Dekamaru")
                {
                    info.danmakuAction = stage5Dekamaru;
                    info.danmakuFinal = stage5DekamaruFinal;
                }
                else if (info.danmakuDiv == "stage5TamaZako")
                {
                    info.danmakuAction = stage5TamaZako;
                    info.danmakuFinal = stage5TamaZakoFinal;
                }
                else if (info.danmakuDiv == "stage5TankZako")
                {
                    info.danmakuAction = stage5TankZako;
                    info.danmakuFinal = stage5TankZakoFinal;
                }
                else if (info.danmakuDiv == "stage5ZakoOsa")
                {
                    info.danmakuAction = stage5ZakoOsa;
                    info.danmakuFinal = stage5ZakoOsaFinal;
                }
            }
            // danmakuAction returns true when its pattern is finished. Clearing it stops the
            // per-frame calls, but danmakuFinal stays installed for death.
            if (info.danmakuAction != null && info.danmakuAction(info)) {
                info.danmakuAction = null;
            }

            /* モーションカウント */
            if (info.imageId == "zakoFire")
            {
                // paint also lowers this counter by 20 after rotating.
                info.iVal[0] -= 20;
            }
            else if (info.imageId == "zakoSoldier")
            {
                // Cycles through 0–19, and paint uses the two halves of this cycle as walk frames.
                if (++info.iVal[0] >= 20)
                {
                    info.iVal[0] = 0;
                }
            }
            else if (info.imageId == "tama_zako")
            {
                // Left to rise without a cap; paint divides it by 2 to pick the frame.
                info.iVal[0]++;
            }
            else if (info.imageId == "dekamaru")
            {
                info.iVal[0]++;
            }
            else if (info.imageId == "tank_zako")
            {
                // iVal[1] turns the two wheel child images in paint.
                info.iVal[1] += 10;
                // C# % keeps the sign of its left operand, so this angle can be negative.
                float degree = (Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 90) % 360;
                // When the turret angle and the target differ by 180 or more, the target is
                // shifted by 360 so the lerp takes the shorter way around. In the first branch,
                // (360 − degree) × −1 equals degree − 360.
                if (Math.Abs(degree - info.dVal[0]) >= 180f)
                {
                    if (degree > info.dVal[0])
                    {
                        degree = (360f - degree) * -1f;
                    }
                    else
                    {
                        degree += 360f;
                    }
                }
                // Moves 4% of the way toward the target each frame. Example: dVal[0] 10 and degree
                // 350 differ by 340, so degree becomes −10 and the result is 10 + (−20 × 0.04) =
                // 9.2, a small turn through 0 rather than a long turn the other way.
                info.dVal[0] = (float)MathHelper.Lerp((float)info.dVal[0], degree, 0.04f) % 360;
            }
            else if (info.imageId == "zakoGolem" || info.imageId == "zakoGolemBlack")
            {
                if (++info.iVal[0] >= 20)
                {
                    info.iVal[0] = 0;
                }
                float degree = Util.toDegrees(new Vector2(info.d.X, info.d.Y));
                // When the golem is stopped, or its id is "option" or "wall", it sways. Otherwise
                // its lean is set from its heading.
                if (info.stopTime == -2 || info.id == "option" || info.id == "wall")
                {
                    if (info.iVal[2] == 0)
                    {
                        // iVal[2] holds the sway direction. Steps of 2 take 15 frames to go from 0
                        // to 30, then the direction flips and iVal[1] falls to −30.
                        if ((info.iVal[1] += 2) >= 30)
                        {
                            info.iVal[2] = 1;
                        }
                    }
                    else
                    {
                        if ((info.iVal[1] -= 2) <= -30)
                        {
                            info.iVal[2] = 0;
                        }
                    }
                }
                else
                {
                    // Headings from 315 through 45 give a lean of 30, headings from 135 through
                    // 225 give −30, and all others give 0. The lean is applied immediately, with
                    // no easing.
                    if (degree >= 315 || degree <= 45)
                    {
                        info.iVal[1] = 30;
                    }
                    else if (degree >= 135 && degree <= 225)
                    {
                        info.iVal[1] = -30;
                    }
                    else
                    {
                        info.iVal[1] = 0;
                    }
                }
            }
            else if (info.imageId == "zakoOsa" || info.imageId == "zakoOsaBlack")
            {
                info.iVal[0]++;
            }
            else if (info.imageId == "bossShieldia")
            {
                // This 60-frame cycle lets paint switch frames every 30 counts.
                if (++info.iVal[0] >= 60)
                {
                    info.iVal[0] = 0;
                }
            }
            else if (info.imageId == "bossSoldia")
            {
                // bossSoldia uses iVal[2] as its cycle counter because paint reads iVal[15] as
                // this boss's phase.
                if (++info.iVal[2] >= 20)
                {
                    info.iVal[2] = 0;
                }
            }
            else if (info.imageId == "bossChanter")
            {
                if (++info.iVal[0] >= 60)
                {
                    info.iVal[0] = 0;
                }
            }
            else if (info.imageId == "bossKaede")
            {
                if (++info.iVal[0] >= 20)
                {
                    info.iVal[0] = 0;
                }
            }
            else if (info.imageId == "bossZero")
            {
                if (++info.iVal[0] >= 20)
                {
                    info.iVal[0] = 0;
                }
            }
            else if (info.imageId == "yami_cross")
            {
                info.iVal[0]++;
            }
        }

        /**
         * 描画します。
         * 
         * @param 自分の情報
         */
        protected override void paint(GameObjectInfo info)
        {
            // Each branch here mirrors a branch in move and only reads the counters move set,
            // except for zakoFire, which also changes its counter.
            if (info.imageId == "zakoFire")
            {
                info.image.rotate(info.iVal[0]);
                info.iVal[0] -= 20;
            }
            else if (info.imageId == "zakoSoldier")
            {
                // When stopped, the soldier uses frames 0/1. When moving, it uses 4/5, 2/3 or 0/1,
                // depending on the same heading ranges the golem uses.
                if (info.stopTime == -2)
                {
                    // Counts 0–10 show the first frame (11 counts) and 11–19 the second (9
                    // counts).
                    info.image.animate(info.iVal[0] <= 10 ? 0 : 1);
                }
                else
                {
                    float degree = Util.toDegrees(new Vector2(info.d.X, info.d.Y));
                    if (degree >= 315 || degree <= 45)
                    {
                        info.image.animate(info.iVal[0] <= 10 ? 4 : 5);
                    }
                    else if (degree >= 135 && degree <= 225)
                    {
                        info.image.animate(info.iVal[0] <= 10 ? 2 : 3);
                    }
                    else
                    {
                        info.image.animate(info.iVal[0] <= 10 ? 0 : 1);
                    }
                }
            }
            else if (info.imageId == "tama_zako")
            {
                // The frame advances once every two counts, and the body faces the player through
                // the same position-to-angle helper the tank turret uses.
                info.image.animate(info.iVal[0] / 2);
                info.image.rotate(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y));
            }
            else if (info.imageId == "dekamaru")
            {
                info.image.animate(info.iVal[0] / 2);
            }
            else if (info.imageId == "tank_zako")
            {
                // Four images are turned separately: the body by iVal[0] − 90, the turret child
                // [2] by the eased dVal[0], and wheel children [0] and [1] by iVal[1] in opposite
                // directions.
                info.image.rotate(info.iVal[0] - 90);
                info.childImage[2].rotate(((float)info.dVal[0]));
                info.childImage[0].rotate(info.iVal[1]);
                info.childImage[1].rotate(-info.iVal[1]);
            }
            else if (info.imageId == "zakoGolem" || info.imageId == "zakoGolemBlack")
            {
                // The lean angle computed in move becomes the body rotation, and the walk cycle
                // picks frame 0 or 1.
                info.image.rotate(info.iVal[1]);
                info.image.animate(info.iVal[0] <= 10 ? 0 : 1);
            }
            else if (info.imageId == "zakoOsa" || info.imageId == "zakoOsaBlack")
            {
                // The frame changes every 6 counts.
                info.image.animate(info.iVal[0] / 6);
            }
            else if (info.imageId == "bossShieldia")
            {
                // While the global shield flag is set, frame 2 replaces the two-frame idle loop.
                if (ShootingInfo.shieldFlag)
                {
                    info.image.animate(2);
                }
                else
                {
                    info.image.animate(info.iVal[0] <= 30 ? 0 : 1);
                }
            }
            else if (info.imageId == "bossSoldia")
            {
                // iVal[15] selects the phase. Phases 1 and 2 hold still frames, and phases 0 and 3
                // alternate every half of the 20-count cycle. Any other value makes no animate
                // call, so the last frame shown remains.
                if (info.iVal[15] == 0)
                {
                    info.image.animate(info.iVal[2] <= 10 ? 0 : 1);
                }
                else if (info.iVal[15] == 1)
                {
                    info.image.animate(2);
                }
                else if (info.iVal[15] == 2)
                {
                    info.image.animate(3);
                }
                else if (info.iVal[15] == 3)
                {
                    info.image.animate(info.iVal[2] <= 10 ? 4 : 5);
                }
            }
            else if (info.imageId == "bossChanter")
            {
                info.image.animate(info.iVal[0] <= 30 ? 0 : 1);
            }
            else if (info.imageId == "bossKaede")
            {
                info.image.animate(info.iVal[0] <= 10 ? 0 : 1);
            }
            else if (info.imageId == "bossZero")
            {
                // Phases 1–4 each use their own pair of frames (0/1 up to 6/7). Phase 0 or any
                // other value leaves the frame unchanged.
                if (info.iVal[15] == 1)
                {
                    info.image.animate(info.iVal[0] <= 10 ? 0 : 1);
                }
                else if (info.iVal[15] == 2)
                {
                    info.image.animate(info.iVal[0] <= 10 ? 2 : 3);
                }
                else if (info.iVal[15] == 3)
                {
                    info.image.animate(info.iVal[0] <= 10 ? 4 : 5);
                }
                else if (info.iVal[15] == 4)
                {
                    info.image.animate(info.iVal[0] <= 10 ? 6 : 7);
                }
            }
            else if (info.imageId == "yami_cross")
            {
                // Turns 6 degrees per count, so 60 counts make one full turn.
                info.image.rotate(info.iVal[0] * 6);
            }
            else if (info.imageId == "soldia_option")
            {
                info.image.rotate(info.iVal[0] * 6);
            }
        }

        /**
         * 破壊した際の処理を行います。
         * 
         * info 自分の情報
         * @return 死んでいる場合はfalse、死んでいない場合はtrue
         */
        public override bool death(GameObjectInfo info)
        {
            // When a pattern has installed a final delegate, the default effect, sound and score
            // below are skipped, and the delegate decides what happens at death.
            if (info.danmakuFinal != null) {
                if (!info.danmakuFinal(info)) {
                    // Returns false only when the final delegate returns false. Every other path,
                    // including the default hp-at-or-below-zero handling, ends at the return true
                    // below.
                    return false;
                }
            }
            else if (info.hp <= 0)
            {
                // GameManager.x and y are added to the object's position, while the crystal
                // effects in deathScore use info.pos directly.
                EffectManager.effect("zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                SoundManager.playSE("zako_death", true);
                if (info.scriptEnemyFlag)
                {
                    // Only enemies flagged as script enemies count toward enemyBusterCount.
                    ShootingInfo.enemyBusterCount++;
                }
                deathScore(info);
                if (info.itemDiv == "bomb")
                {
                    BombItemEffect.create(info.pos.X, info.pos.Y);
                }
            }
            return true;
        }

        /**
         * やられた際のスコアの加算処理
         * 
         * info 自分の情報
         */
        private static void deathScore(GameObjectInfo info)
        {
            GameManager.score(info.score);
            // bonus = elementPow × (max(1, bullets × 0.0003) + max(1, combos × 0.02)). Example:
            // elementPow 10, 5000 bullets (1.5) and 100 combos (2.0) give 35. With few bullets and
            // combos, both terms are 1 and bonus is 2 × elementPow. The cast to long truncates.
            long bonus = (long)(info.elementPow * (Math.Max(1f, ShootingInfo.enemyBulletTotal * 0.0003f) + Math.Max(1f, (ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.02f)));
            if (bonus <= 0)
            {
                // The floor of 1 makes sure even a zero or negative elementPow still yields some
                // crystals.
                bonus = 1;
            }
            // The bullet level multiplies the crystals added to crystalCount.
            int addLevel = GameManager.getBulletLevel();
            if (ShootingInfo.elementFieldFlag)
            {
                foreach (GameObjectInfo crystalInfo in GameObjectManager.elementCrystalList)
                {
                    // This is computed from crystalCount before this kill is added below. Example:
                    // crystalCount 2000, bonus 35 and level 2 give 2070 × 0.001 → 2. It is never
                    // less than 1.
                    long stonePow = Math.Max(1, (long)((ShootingInfo.crystalCount + bonus * addLevel) * 0.001f));
                    ElementStoneEffect.create(crystalInfo.pos.X, crystalInfo.pos.Y, stonePow);
                    ElementStoneCounterEffect.create(crystalInfo.pos.X, crystalInfo.pos.Y, stonePow);
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    // Six particles start at the enemy, and only the first one is flagged through
                    // i == 0.
                    ElementStoneParticleEffect.create(info.pos.X, info.pos.Y, i == 0, bonus);
                }
                ElementStoneRateEffect.create(info.pos.X, info.pos.Y, addLevel);
            }
            ElementCrystalEffect.create(info.pos.X, info.pos.Y, bonus, ShootingInfo.bossFlag);
            ShootingInfo.nowCrystalComobCount++;
            // The combo count rises before the next kill's bonus is computed, so chained kills
            // raise the combo term. The crystal total is capped at 99999.
            ShootingInfo.crystalCount += bonus * addLevel;
            if (ShootingInfo.crystalCount > 99999)
            {
                ShootingInfo.crystalCount = 99999;
            }
            // -1 means the timer is idle and starts it at 100. Each later kill adds 60, capped at
            // 150. Example: 100 becomes 160, then is capped at 150. Values of 150 or more are left
            // unchanged.
            if (ShootingInfo.stoneChangeTime == -1)
            {
                ShootingInfo.stoneChangeTime = 100;
            }
            else if (ShootingInfo.stoneChangeTime < 150)
            {
                ShootingInfo.stoneChangeTime += 60;
                if (ShootingInfo.stoneChangeTime > 150)
                {
                    ShootingInfo.stoneChangeTime = 150;
                }
            }
        }

        /**
         * ボスの会話処理。
         * 
         * @return 会話中はtrueを返す
         */
        private static bool bossTalk()
        {
            // The states are tested in this order: an end countdown, a finished talk, the talk
            // being turned off, a start delay, advancing the script, and finally the idle
            // animation. A negative bossTalkEndCount means no end has been scheduled.
            if (ShootingInfo.bossTalkEndCount > 0)
            {
                ShootingInfo.bossTalkEndCount--;
            }
            else if (ShootingInfo.bossTalkEndCount == 0)
            {
                // This is the only false return. The caller sees true for every frame of the talk,
                // including the 50-frame end countdown.
                return false;
            }
            else if (!ShootingInfo.bossTalk)
            {
                // The boss music starts only when the active script is the first script. It starts
                // here, and also at "end" below.
                if (ShootingInfo.bossTalkScripts == ShootingInfo.bossTalkScripts1)
                {
                    SoundManager.playSound("stage" + ShootingInfo.stage + "_boss", 0, true);
                }
                // Skipping the talk still goes through the same 50-frame end countdown.
                ShootingInfo.bossTalkEndCount = 50;
            }
            else if (ShootingInfo.bossTalkStartCount > 0)
            {
                ShootingInfo.bossTalkStartCount--;
            }
            else if (InputManager.inputInfo.b1Type || InputManager.inputInfo.b3Press || ShootingInfo.bossTalkScriptIndex == 0)
            {

                // The animation and flash are reset for every new message. The current characters
                // are saved before the script can change them, so the view can fade between the
                // old and new characters.
                ShootingInfo.bossTalkAnimeCount = 0;
                ShootingInfo.bossTalkFlushCount = -1;
                ShootingInfo.bossTalkBeforeChar1 = ShootingInfo.bossTalkChar1;
                ShootingInfo.bossTalkBeforeChar2 = ShootingInfo.bossTalkChar2;
                ShootingInfo.bossTalkBeforeChar = ShootingInfo.bossTalkNowChar;
                ShootingInfo.bossTalkShakeToken = null;
                // loopFlag turns false when any character command runs in this step. A pending
                // shake is applied only when a message follows with no such command in between;
                // otherwise the token is dropped at the next step.
                bool loopFlag = true;
                GameManager.stopShake();
                // Lines are read until a message or "end" stops the loop, so one press can apply
                // many commands. Each line is split on tabs, and the required token counts keep
                // the indexes used below in range.
                while (ShootingInfo.bossTalkScriptIndex < ShootingInfo.bossTalkScripts.Length)
                {
                    String[] token = ShootingInfo.bossTalkScripts[ShootingInfo.bossTalkScriptIndex++].Split('\t');
                    if (token.Length <= 0)
                    {
                        continue;
                    }
                    /* メッセージ */
                    else if (token[0] == "m" && token.Length == 2)
                    {
                        ShootingInfo.bossTalkMsg = token[1];
                        if (ShootingInfo.bossTalkShakeToken != null && loopFlag)
                        {
                            // The shake fields are parsed as int, float, float and int. A
                            // malformed script line makes Parse throw.
                            GameManager.shake(Int32.Parse(ShootingInfo.bossTalkShakeToken[1]), float.Parse(ShootingInfo.bossTalkShakeToken[2]), float.Parse(ShootingInfo.bossTalkShakeToken[3]), Int32.Parse(ShootingInfo.bossTalkShakeToken[4]));
                            ShootingInfo.bossTalkShakeToken = null;
                        }
                        break;
                    }
                    /* キャラクタをフェードアウトさせて画面から消す */
                    else if (token[0] == "out1")
                    {
                        loopFlag = false;
                        ShootingInfo.bossTalkChar1 = null;
                        ShootingInfo.bossTalkChar1EffectFlag = true;
                    }
                    else if (token[0] == "out2")
                    {
                        loopFlag = false;
                        ShootingInfo.bossTalkChar2 = null;
                        ShootingInfo.bossTalkChar2EffectFlag = true;
                    }
                    /* キャラクタを入替え、グレースケールで表示する */
                    else if (token[0] == "cc1" && token.Length == 2)
                    {
                        loopFlag = false;
                        ShootingInfo.bossTalkChar1 = token[1];
                        ShootingInfo.bossTalkChar1EffectFlag = false;
                    }
                    else if (token[0] == "cc2" && token.Length == 2)
                    {
                        loopFlag = false;
                        ShootingInfo.bossTalkChar2 = token[1];
                        ShootingInfo.bossTalkChar2EffectFlag = false;
                    }
                    /* キャラクタを入替え、元画像にフェードインする */
                    else if (token[0] == "ce1" && token.Length == 2)
                    {
                        loopFlag = false;
                        ShootingInfo.bossTalkChar1 = token[1];
                        ShootingInfo.bossTalkChar1EffectFlag = true;
                    }
                    else if (token[0] == "ce2" && token.Length == 2)
                    {
                        loopFlag = false;
                        ShootingInfo.bossTalkChar2 = token[1];
                        ShootingInfo.bossTalkChar2EffectFlag = true;
                    }
                    /* 前面にくるキャラクタを変更する */
                    else if (token[0] == "main" && token.Length == 2)
                    {
                        loopFlag = false;
                        // Selects by number which character is drawn in front.
                        ShootingInfo.bossTalkNowChar = Int32.Parse(token[1]);
                    }
                    else if (token[0] == "sound" && token.Length == 2)
                    {
                        SoundManager.playSound(token[1], 0, true);
                    }
                    /* SE */
                    else if (token[0] == "se" && token.Length == 2)
                    {
                        SoundManager.playSE(token[1], true);
                    }
                    /* フラッシュ(白) */
                    else if (token[0] == "wf" && token.Length == 3)
                    {
                        // The flash counter restarts at 0, and the frame branch at the end runs it
                        // for fade-in + fade-out frames.
                        ShootingInfo.bossTalkFlushCount = 0;
                        ShootingInfo.bossTalkFlushFadeInTime = Int32.Parse(token[1]);
                        ShootingInfo.bossTalkFlushFadeOutTime = Int32.Parse(token[2]);
                        ShootingInfo.bossTalkFlushImage = "white";
                    }
                    /* フラッシュ(赤) */
                    else if (token[0] == "rf" && token.Length == 3)
                    {
                        ShootingInfo.bossTalkFlushCount = 0;
                        ShootingInfo.bossTalkFlushFadeInTime = Int32.Parse(token[1]);
                        ShootingInfo.bossTalkFlushFadeOutTime = Int32.Parse(token[2]);
                        ShootingInfo.bossTalkFlushImage = "red";
                    }
                    /* 揺れ */
                    else if (token[0] == "shake" && token.Length == 5)
                    {
                        // The shake is only stored here and is started by the next message line.
                        ShootingInfo.bossTalkShakeToken = token;
                    }
                    /* 会話終了 */
                    else if (token[0] == "end")
                    {
                        ShootingInfo.bossTalkEndCount = 50;
                        /* 最初にいきなり終了していたら */
                        if (ShootingInfo.bossTalkScripts == ShootingInfo.bossTalkScripts1)
                        {
                            SoundManager.playSound("stage" + ShootingInfo.stage + "_boss", 0, true);
                        }
                        // Moving the index to the end means later presses find nothing left to
                        // read, so the 50-frame countdown simply runs out.
                        ShootingInfo.bossTalkScriptIndex = ShootingInfo.bossTalkScripts.Length;
                        break;
                    }
                }
            }
            else
            {
                // Runs on frames where nothing advances the script: it counts up the animation and
                // any active flash.
                ShootingInfo.bossTalkAnimeCount++;
                if (ShootingInfo.bossTalkFlushCount != -1)
                {
                    ShootingInfo.bossTalkFlushCount++;
                    // Example: fade-in 10 and fade-out 20 end the flash after 30 frames and set
                    // the counter back to -1 (inactive).
                    if (ShootingInfo.bossTalkFlushCount >= ShootingInfo.bossTalkFlushFadeInTime + ShootingInfo.bossTalkFlushFadeOutTime)
                    {
                        ShootingInfo.bossTalkFlushCount = -1;
                    }
                }
            }
            return true;
        }
    }
}
