/*
 * Runs the final boss's stage changes and its closing death sequence, and is called repeatedly
 * with the boss's own GameObjectInfo. While the shared bossHpStock is 4, 3, 2 or 1, one call ends
 * the current stage. It clears bullets and the other enemies, turning them into element stones if
 * the stage timer still had time, and pays the stage bonus. It then reloads hp, score and timer
 * for the next stage, decrements the stock and returns false. Any other stock value drives a
 * multi-call sequence keyed on info.deathCount that scatters stones, may start a closing
 * conversation and sets clearCount; only the call that finds clearCount at 480 returns true.
 */
using Microsoft.Xna.Framework;

using drarira.util;
using drarira.manager;
using drarira.effect;

namespace drarira.game_object
{
    public partial class EnemyGameObject : GameObject
    {
        #region ボス死亡共通処理 ----------------------------------------------

        /// <summary>
        /// 共通処理でボスの残機があれば、残機減らして登場演出処理を入れたりする
        /// </summary>
        /// <returns>最終形態であればfalse返して死亡処理を進める</returns>
        private static bool sandyFinal(GameObjectInfo info)
        {
            // Each of the four stage blocks tests one exact stock value, decrements it and
            // returns, so a single call moves down at most one stage. The next block is reached
            // only on a later call, and a stock outside 1 to 4, including 0, falls through to the
            // death sequence.
            if (shooting_info.ShootingInfo.bossHpStock == 4) {

            // HPストック減らす処理
            if (shooting_info.ShootingInfo.bossTime > 0) {

                { // 弾を全部消す
                // size is captured before the loop because deaths shrink the list. index advances
                // only for bullets that stay, so after a death the same slot is read again, which
                // relies on death taking that bullet out of enemyBList. Example: with [A
                // clearable, B kept, C clearable], A is read at slot 0, B at slot 0 and skipped,
                // then C at slot 1.
                int size = GameObjectManager.enemyBList.Count;
                int index = 0;
                // Each converted bullet or enemy is worth getBossBulletPow(). It is doubled here
                // when both nobombFlag and nomissFlag are set, and later stages raise this
                // multiplier.
                long plus = GameManager.getBossBulletPow();
                if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) plus *= 2;

                for (int i = 0; i < size; i++)
                {
                    // Only bullets with bombClearFlag set become stones and are removed; any other
                    // bullet survives the stage change.
                    if (GameObjectManager.enemyBList[index].bombClearFlag)
                    {
                        // エレメントストーン効果出して死亡処理
                        ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus, true);
                        // Both effects read the position before death is called, because after
                        // death enemyBList[index] would already refer to the next bullet.
                        ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus);
                        GameObjectManager.death(GameObjectManager.enemyBList[index]);
                    }
                    else
                    {
                        // でなければ飛ばす
                        index++;
                    }
                }

                // Same remove-in-place walk over enemyList, except that the entry skipped is the
                // boss itself (info), so every other enemy becomes stones at the same plus value.
                size = GameObjectManager.enemyList.Count;
                index = 0;
                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyList[index] != info)
                    {
                        ElementStoneEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus);
                        GameObjectManager.death(GameObjectManager.enemyList[index]);
                    }
                    else
                    {
                        // Only the boss entry moves index forward, so every enemy behind it is
                        // read from the slot after the boss.
                        index++;
                    }

                }
                }
            } else {
                // Stage timer ran out, so bullets and other enemies are removed with no stones and
                // no bonus. Deleting enemyBList[0] size times empties the list regardless of
                // bombClearFlag, again relying on death removing the head entry.
                int size = GameObjectManager.enemyBList.Count;
                for (int i = 0; i < size; i++)
                {
                    GameObjectManager.death(GameObjectManager.enemyBList[0]);
                }

                size = GameObjectManager.enemyList.Count;
                int index = 0;
                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyList[index] != info)
                    {
                        GameObjectManager.death(GameObjectManager.enemyList[index]);
                    }
                    else
                    {
                        index++;
                    }

                }
            }

            { // エフェクトリストも消す
            // Effects in effectList2 are not removed but get hp 0, so Count stays fixed and this
            // plain index loop visits each entry once.
            for (int i = 0; i < GameObjectManager.effectList2.Count; i++)
            {
                GameObjectManager.effectList2[i].hp = 0;
            }
            }

            // oVal[0] holds an array of GameEffect tied to the boss. All of them are deleted at
            // every stage change, and again on every call of the death sequence.
            foreach (GameEffect effect in (GameEffect[])info.oVal[0])
            {
                EffectManager.deleteEffect(effect, true);
            }

            // ボーナス（エレメンス）
            // 残機で1がなくなったらボーナスなし
            if (shooting_info.ShootingInfo.bossTime > 0){
                // The stage bonus is paid only when the timer had time left: stones worth
                // getBossPow(info) at the boss position, the stage's score, and ten added to
                // enemyBusterCount.
                long pow = GameManager.getBossPow(info);
                if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) pow *= 2;
                ElementStoneEffect.create(info.pos.X, info.pos.Y, pow, true);
                ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pow);
                // info.score is paid here before it is overwritten below, so the bonus uses the
                // value of the stage just finished.
                GameManager.score(info.score);
                shooting_info.ShootingInfo.enemyBusterCount += 10;
            }

            // HP
            info.hp = 2100;
            // Next stage: hp 2100 with a 3200 timer. bossMaxHp copies hp so the two match after
            // the refill, and count restarts at 0.
            info.score = 5000;
            info.elementPow = 15.0f;
            info.danmakuActionFirst = true;
            info.count = 0;
            // After this decrement, the next death call lands in the stock-3 block.
            shooting_info.ShootingInfo.bossHpStock--;
            shooting_info.ShootingInfo.bossTime = 3200;
            shooting_info.ShootingInfo.bossMaxHp = info.hp;

            // Effect positions add GameManager.x and GameManager.y to info.pos. The bounds test
            // below compares info.pos directly with GameManager.width and height.
            EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
            sound.SoundManager.playSE("zako_death", true);
            sound.SoundManager.playSE("element_field_end2", true);

            { // ボスを画面外にしておく
            // True only when the sprite box centred on pos lies wholly outside the screen.
            // Example: with width 64 at X = -40, -40 + 32 = -8 < 0. In that case the boss is
            // placed at (-20, -20) and given a mover; otherwise its mover is disposed and it stays
            // where it is.
            if (
                info.pos.X + info.image.width / 2.0f < 0 ||
                info.pos.X - info.image.width / 2.0f > GameManager.width ||
                info.pos.Y + info.image.height / 2.0f < 0 ||
                info.pos.Y - info.image.height / 2.0f > GameManager.height
            )
            {
                info.pos.X = -20;
                info.pos.Y = -20;

                mover.MoverInfo.dispose(info.moverInfo);
                // Angle and distance are both computed from (-20, -20) to (240, 150), so the new
                // BasicMover heads from the reset position toward that point.
                info.moverInfo = mover.MoverInfo.setMoverInfo(mover.d2.BasicMover.create(Util.toDegrees(-20, -20, 240, 150), 7, -0.06f, 1.0f, 2, Util.length(-20, -20, 240, 150)), info);
                info.movingFlag = true;
            }
            else
            {
                // moverInfo is set to null after dispose so the boss keeps no reference to the
                // disposed mover.
                mover.MoverInfo.dispose(info.moverInfo);
                info.movingFlag = false;
                info.moverInfo = null;
            }
            }

            // Only iVal[5] and iVal[7] are zeroed for the new stage; other iVal slots keep their
            // values.
            info.iVal[5] = 0;
            info.iVal[7] = 0;
            
            // false tells the caller the boss is not finished. Only the clearCount == 480 branch
            // further down returns true.
            return false;
            }

            // Stock-3 block: same steps as stock 4, except that the next stage gets hp 2300 and a
            // 3600 timer.
            if (shooting_info.ShootingInfo.bossHpStock == 3) {

            // HPストック減らす処理
            if (shooting_info.ShootingInfo.bossTime > 0) {

                { // 弾を全部消す
                int size = GameObjectManager.enemyBList.Count;
                int index = 0;
                long plus = GameManager.getBossBulletPow();
                if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) plus *= 2;

                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyBList[index].bombClearFlag)
                    {
                        // エレメントストーン効果出して死亡処理
                        ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus);
                        GameObjectManager.death(GameObjectManager.enemyBList[index]);
                    }
                    else
                    {
                        // でなければ飛ばす
                        index++;
                    }
                }

                size = GameObjectManager.enemyList.Count;
                index = 0;
                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyList[index] != info)
                    {
                        ElementStoneEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus);
                        GameObjectManager.death(GameObjectManager.enemyList[index]);
                    }
                    else
                    {
                        index++;
                    }

                }
                }
            } else {
                int size = GameObjectManager.enemyBList.Count;
                for (int i = 0; i < size; i++)
                {
                    GameObjectManager.death(GameObjectManager.enemyBList[0]);
                }

                size = GameObjectManager.enemyList.Count;
                int index = 0;
                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyList[index] != info)
                    {
                        GameObjectManager.death(GameObjectManager.enemyList[index]);
                    }
                    else
                    {
                        index++;
                    }

                }
            }

            { // エフェクトリストも消す
            for (int i = 0; i < GameObjectManager.effectList2.Count; i++)
            {
                GameObjectManager.effectList2[i].hp = 0;
            }
            }

            foreach (GameEffect effect in (GameEffect[])info.oVal[0])
            {
                EffectManager.deleteEffect(effect, true);
            }

            // ボーナス（エレメンス）
            // 残機で1がなくなったらボーナスなし
            if (shooting_info.ShootingInfo.bossTime > 0){
                long pow = GameManager.getBossPow(info);
                if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) pow *= 2;
                ElementStoneEffect.create(info.pos.X, info.pos.Y, pow, true);
                ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pow);
                GameManager.score(info.score);
                shooting_info.ShootingInfo.enemyBusterCount += 10;
            }

            // HP
            info.hp = 2300;
            info.score = 5000;
            info.elementPow = 15.0f;
            info.danmakuActionFirst = true;
            info.count = 0;
            shooting_info.ShootingInfo.bossHpStock--;
            shooting_info.ShootingInfo.bossTime = 3600;
            shooting_info.ShootingInfo.bossMaxHp = info.hp;

            EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
            sound.SoundManager.playSE("zako_death", true);
            sound.SoundManager.playSE("element_field_end2", true);

            { // ボスを画面外にしておく
            if (
                info.pos.X + info.image.width / 2.0f < 0 ||
                info.pos.X - info.image.width / 2.0f > GameManager.width ||
                info.pos.Y + info.image.height / 2.0f < 0 ||
                info.pos.Y - info.image.height / 2.0f > GameManager.height
            )
            {
                info.pos.X = -20;
                info.pos.Y = -20;

                mover.MoverInfo.dispose(info.moverInfo);
                info.moverInfo = mover.MoverInfo.setMoverInfo(mover.d2.BasicMover.create(Util.toDegrees(-20, -20, 240, 150), 7, -0.06f, 1.0f, 2, Util.length(-20, -20, 240, 150)), info);
                info.movingFlag = true;
            }
            else
            {
                mover.MoverInfo.dispose(info.moverInfo);
                info.movingFlag = false;
                info.moverInfo = null;
            }
            }

            info.iVal[5] = 0;
            info.iVal[7] = 0;
            
            return false;
            }

            // Stock-2 block: the no-bomb, no-miss multiplier rises to 3, and the next stage gets
            // hp 2500 and a 4200 timer.
            if (shooting_info.ShootingInfo.bossHpStock == 2) {

            // HPストック減らす処理
            if (shooting_info.ShootingInfo.bossTime > 0) {

                { // 弾を全部消す
                int size = GameObjectManager.enemyBList.Count;
                int index = 0;
                long plus = GameManager.getBossBulletPow();
                // Example: a bullet value of 8 becomes 24 per bullet when both flags hold, and
                // stays 8 otherwise.
                if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) plus *= 3;

                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyBList[index].bombClearFlag)
                    {
                        // エレメントストーン効果出して死亡処理
                        ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus);
                        GameObjectManager.death(GameObjectManager.enemyBList[index]);
                    }
                    else
                    {
                        // でなければ飛ばす
                        index++;
                    }
                }

                size = GameObjectManager.enemyList.Count;
                index = 0;
                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyList[index] != info)
                    {
                        ElementStoneEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus);
                        GameObjectManager.death(GameObjectManager.enemyList[index]);
                    }
                    else
                    {
                        index++;
                    }

                }
                }
            } else {
                int size = GameObjectManager.enemyBList.Count;
                for (int i = 0; i < size; i++)
                {
                    GameObjectManager.death(GameObjectManager.enemyBList[0]);
                }

                size = GameObjectManager.enemyList.Count;
                int index = 0;
                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyList[index] != info)
                    {
                        GameObjectManager.death(GameObjectManager.enemyList[index]);
                    }
                    else
                    {
                        index++;
                    }

                }
            }

            { // エフェクトリストも消す
            for (int i = 0; i < GameObjectManager.effectList2.Count; i++)
            {
                GameObjectManager.effectList2[i].hp = 0;
            }
            }

            foreach (GameEffect effect in (GameEffect[])info.oVal[0])
            {
                EffectManager.deleteEffect(effect, true);
            }

            // ボーナス（エレメンス）
            // 残機で1がなくなったらボーナスなし
            if (shooting_info.ShootingInfo.bossTime > 0){
                long pow = GameManager.getBossPow(info);
                if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) pow *= 3;
                ElementStoneEffect.create(info.pos.X, info.pos.Y, pow, true);
                ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pow);
                GameManager.score(info.score);
                shooting_info.ShootingInfo.enemyBusterCount += 10;
            }

            // HP
            info.hp = 2500;
            info.score = 5000;
            info.elementPow = 15.0f;
            info.danmakuActionFirst = true;
            info.count = 0;
            shooting_info.ShootingInfo.bossHpStock--;
            shooting_info.ShootingInfo.bossTime = 4200;
            shooting_info.ShootingInfo.bossMaxHp = info.hp;

            EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
            sound.SoundManager.playSE("zako_death", true);
            sound.SoundManager.playSE("element_field_end2", true);

            { // ボスを画面外にしておく
            if (
                info.pos.X + info.image.width / 2.0f < 0 ||
                info.pos.X - info.image.width / 2.0f > GameManager.width ||
                info.pos.Y + info.image.height / 2.0f < 0 ||
                info.pos.Y - info.image.height / 2.0f > GameManager.height
            )
            {
                info.pos.X = -20;
                info.pos.Y = -20;

                mover.MoverInfo.dispose(info.moverInfo);
                info.moverInfo = mover.MoverInfo.setMoverInfo(mover.d2.BasicMover.create(Util.toDegrees(-20, -20, 240, 150), 7, -0.06f, 1.0f, 2, Util.length(-20, -20, 240, 150)), info);
                info.movingFlag = true;
            }
            else
            {
                mover.MoverInfo.dispose(info.moverInfo);
                info.movingFlag = false;
                info.moverInfo = null;
            }
            }

            info.iVal[5] = 0;
            info.iVal[7] = 0;
            
            return false;
            }

            // Stock-1 block, leading into the last stage: a no-bomb run now earns a bonus even
            // with misses.
            if (shooting_info.ShootingInfo.bossHpStock == 1) {

            // HPストック減らす処理
            if (shooting_info.ShootingInfo.bossTime > 0) {

                { // 弾を全部消す
                int size = GameObjectManager.enemyBList.Count;
                int index = 0;
                long plus = GameManager.getBossBulletPow();
                // Example: a base of 5 gives 20 with both flags, 10 with nobombFlag alone and 5
                // otherwise; the boss bonus further down uses the same rule.
                if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) plus *= 4;
                else if (shooting_info.ShootingInfo.nobombFlag) plus *= 2;

                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyBList[index].bombClearFlag)
                    {
                        // エレメントストーン効果出して死亡処理
                        ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus);
                        GameObjectManager.death(GameObjectManager.enemyBList[index]);
                    }
                    else
                    {
                        // でなければ飛ばす
                        index++;
                    }
                }

                size = GameObjectManager.enemyList.Count;
                index = 0;
                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyList[index] != info)
                    {
                        ElementStoneEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus, true);
                        ElementStoneCounterEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus);
                        GameObjectManager.death(GameObjectManager.enemyList[index]);
                    }
                    else
                    {
                        index++;
                    }

                }
                }
            } else {
                int size = GameObjectManager.enemyBList.Count;
                for (int i = 0; i < size; i++)
                {
                    GameObjectManager.death(GameObjectManager.enemyBList[0]);
                }

                size = GameObjectManager.enemyList.Count;
                int index = 0;
                for (int i = 0; i < size; i++)
                {
                    if (GameObjectManager.enemyList[index] != info)
                    {
                        GameObjectManager.death(GameObjectManager.enemyList[index]);
                    }
                    else
                    {
                        index++;
                    }

                }
            }

            { // エフェクトリストも消す
            for (int i = 0; i < GameObjectManager.effectList2.Count; i++)
            {
                GameObjectManager.effectList2[i].hp = 0;
            }
            }

            foreach (GameEffect effect in (GameEffect[])info.oVal[0])
            {
                EffectManager.deleteEffect(effect, true);
            }

            // ボーナス（エレメンス）
            // 残機で1がなくなったらボーナスなし
            if (shooting_info.ShootingInfo.bossTime > 0){
                long pow = GameManager.getBossPow(info);
                if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) pow *= 4;
                else if (shooting_info.ShootingInfo.nobombFlag) pow *= 2;
                ElementStoneEffect.create(info.pos.X, info.pos.Y, pow, true);
                ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pow);
                GameManager.score(info.score);
                shooting_info.ShootingInfo.enemyBusterCount += 10;
            }

            // HP
            info.hp = 3000;
            info.score = 5000;
            // The last stage sets elementPow to 1.0 instead of 15.0 and gets the longest timer,
            // 5940, with hp 3000.
            info.elementPow = 1.0f;
            info.danmakuActionFirst = true;
            info.count = 0;
            shooting_info.ShootingInfo.bossHpStock--;
            shooting_info.ShootingInfo.bossTime = 5940;
            shooting_info.ShootingInfo.bossMaxHp = info.hp;

            EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
            sound.SoundManager.playSE("zako_death", true);
            sound.SoundManager.playSE("element_field_end2", true);

            { // ボスを画面外にしておく
            if (
                info.pos.X + info.image.width / 2.0f < 0 ||
                info.pos.X - info.image.width / 2.0f > GameManager.width ||
                info.pos.Y + info.image.height / 2.0f < 0 ||
                info.pos.Y - info.image.height / 2.0f > GameManager.height
            )
            {
                info.pos.X = -20;
                info.pos.Y = -20;

                mover.MoverInfo.dispose(info.moverInfo);
                info.moverInfo = mover.MoverInfo.setMoverInfo(mover.d2.BasicMover.create(Util.toDegrees(-20, -20, 240, 150), 7, -0.06f, 1.0f, 2, Util.length(-20, -20, 240, 150)), info);
                info.movingFlag = true;
            }
            else
            {
                mover.MoverInfo.dispose(info.moverInfo);
                info.movingFlag = false;
                info.moverInfo = null;
            }
            }

            info.iVal[5] = 0;
            info.iVal[7] = 0;
            
            return false;
            }

            // A positive clearCount means the death sequence is over, and each call only checks it
            // and returns. The call that sees exactly 480 fires the final blur, sound and shake
            // and returns true; any other positive value returns false.
            if (shooting_info.ShootingInfo.clearCount > 0) {
                if (shooting_info.ShootingInfo.clearCount == 480) {
                    // 最後の演出
                    shooting_info.ShootingInfo.shockBlurPow = 0.10f;
                    // The blur centre uses the same shifted coordinates as the effects, that is
                    // GameManager.x and y plus info.pos.
                    shooting_info.ShootingInfo.shockBlurCtrl = 1;
                    shooting_info.ShootingInfo.shockBlurPosX = GameManager.x + info.pos.X;
                    shooting_info.ShootingInfo.shockBlurPosY = GameManager.y + info.pos.Y;
                    sound.SoundManager.playSE("boss_death_last", true);
                    GameManager.shake(6, 20.0f, 60, 5);

                    return true;
                }

                return false;
            }

            // This point is reached only when clearCount is not positive, so the pre-death sound
            // plays whenever info.count is a multiple of 30, including 0.
            if (shooting_info.ShootingInfo.clearCount <= 0 && info.count % 30 == 0) {
                // 死亡エフェクトっぽいの
                sound.SoundManager.playSE("boss_death_bef", true);
            }

            // Set by either ending path below: the conversation finished, or no conversation at
            // count 180. When set, this call tears down the boss effects and starts clearCount.
            bool clearEnemyFlag = false;

            // sandyBossFlag is raised on every call of the death sequence, not just the first.
            shooting_info.ShootingInfo.sandyBossFlag = true;

            // deathCount 0 marks the first call of the sequence. The block runs once because the
            // count is incremented at the end of the call. It repositions the boss as the stage
            // blocks do, stops danmaku, spawns the two death effects, clears the field and pays
            // the score bonus.
            if (info.deathCount == 0) {

                if (
                    info.pos.X + info.image.width / 2.0f < 0 ||
                    info.pos.X - info.image.width / 2.0f > GameManager.width ||
                    info.pos.Y + info.image.height / 2.0f < 0 ||
                    info.pos.Y - info.image.height / 2.0f > GameManager.height
                )
                {
                    info.pos.X = -20;
                    info.pos.Y = -20;

                    mover.MoverInfo.dispose(info.moverInfo);
                    info.moverInfo = mover.MoverInfo.setMoverInfo(mover.d2.BasicMover.create(Util.toDegrees(-20, -20, 240, 150), 7, -0.06f, 1.0f, 2, Util.length(-20, -20, 240, 150)), info);
                    info.movingFlag = true;
                }
                else
                {
                    mover.MoverInfo.dispose(info.moverInfo);
                    info.movingFlag = false;
                    info.moverInfo = null;
                }

                // 弾ストップして弾も全部消す
                info.danmakuActionFirst = false;

                // 死亡エフェクト置いておく
                EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
                sound.SoundManager.playSE("element_field_end2", true);
                // The boss_death_bef2 result is kept in oVal[1]. It is deleted as a GameEffect
                // array once the sequence ends.
                info.oVal[1] = EffectManager.effect("boss_death_bef2", GameManager.x + info.pos.X, GameManager.y + info.pos.Y + 40, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);

                // Unlike the stage blocks, this has no timeout branch: if bossTime is not
                // positive, bullets and other enemies are left in place.
                if (shooting_info.ShootingInfo.bossTime > 0) {
                    { // 弾を全部消す
                    int size = GameObjectManager.enemyBList.Count;
                    int index = 0;
                    long plus = GameManager.getBossBulletPow();
                    // Multipliers peak here: ×10 with both flags and ×5 with nobombFlag alone.
                    if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) plus *= 10;
                    else if (shooting_info.ShootingInfo.nobombFlag) plus *= 5;

                    for (int i = 0; i < size; i++)
                    {
                        if (GameObjectManager.enemyBList[index].bombClearFlag)
                        {
                            // エレメントストーン効果出して死亡処理
                            ElementStoneEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus, true);
                            ElementStoneCounterEffect.create(GameObjectManager.enemyBList[index].pos.X, GameObjectManager.enemyBList[index].pos.Y, plus);
                            GameObjectManager.death(GameObjectManager.enemyBList[index]);
                        }
                        else
                        {
                            // でなければ飛ばす
                            index++;
                        }
                    }

                    size = GameObjectManager.enemyList.Count;
                    index = 0;
                    for (int i = 0; i < size; i++)
                    {
                        if (GameObjectManager.enemyList[index] != info)
                        {
                            ElementStoneEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus, true);
                            ElementStoneCounterEffect.create(GameObjectManager.enemyList[index].pos.X, GameObjectManager.enemyList[index].pos.Y, plus);
                            GameObjectManager.death(GameObjectManager.enemyList[index]);
                        }
                        else
                        {
                            index++;
                        }

                    }
                    }
                }

                { // エフェクトリストも消す
                for (int i = 0; i < GameObjectManager.effectList2.Count; i++)
                {
                    GameObjectManager.effectList2[i].hp = 0;
                }
                }

                // ボーナス（スコア）
                if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) {
                    // The score is ×100 with no bomb and no miss. If info.score is still the 5000
                    // set at the last stage change, that pays 500,000 instead of 5,000.
                    GameManager.score(info.score * 100);
                }
                else {
                    GameManager.score(info.score);
                }
                // Set on the first call of the sequence only, together with the score bonus.
                shooting_info.ShootingInfo.bossComboCounterStopFlag = true;

            }

            { // 終わったら全部削除
            // Runs on every call of the sequence, so the oVal[0] effects are deleted again each
            // time.
            foreach (GameEffect effect in (GameEffect[])info.oVal[0])
            {
                EffectManager.deleteEffect(effect, true);
            }
            }

            // deathCount -1 means the closing conversation is running. This check comes before the
            // count-180 test below, so it first applies on the call after the conversation starts.
            // bossTalk() is called on each such call, and the sequence ends once it returns false.
            if (info.deathCount == -1 && !bossTalk())
            {
                // 最後の会話が終わったらやめ
                clearEnemyFlag = true;
            }

            // Each even deathCount spawns one burst at a random point around the boss. Counting 0
            // through 180, that is up to 91 bursts, and the stones only appear while bossTime is
            // positive.
            if (info.deathCount != -1 && info.deathCount % 2 == 0)
            {
                float xpos = info.pos.X;
                float ypos = info.pos.Y;

                // ランダム要素入れるみたいよ
                int width = 350;
                int height = 200;
                // The offset is randInt of the range minus half the range, which centres the
                // spread on the boss: 350 wide and 200 tall.
                xpos += Util.randInt(width) - width / 2;
                ypos += Util.randInt(height) - height / 2;

                // Each bound gets a single shift of half the range. Example: boss X 100 and
                // randInt 20 give 100 + 20 - 175 = -55, which is below 10, so X becomes 120.
                if (xpos < 10)
                {
                    xpos += width / 2;
                }
                if (xpos > 480)
                {
                    xpos -= width / 2;
                }
                if (ypos < 10)
                {
                    ypos += height / 2;
                }
                if (ypos > 560)
                {
                    ypos -= height / 2;
                }

                // ボーナス（エレメンス）
                if (shooting_info.ShootingInfo.bossTime > 0)
                {
                    long pow = GameManager.getBossPow(info);
                    // A boss value of 0 or less is raised to 1, so each burst is worth at least 1,
                    // or 5 or 10 with the multipliers.
                    if (pow <= 0) pow = 1;
                    if (shooting_info.ShootingInfo.nobombFlag && shooting_info.ShootingInfo.nomissFlag) pow *= 10;
                    else if (shooting_info.ShootingInfo.nobombFlag) pow *= 5;
                    ElementStoneEffect.create(xpos, ypos, pow, true);
                    ElementStoneCounterEffect.create(xpos, ypos, pow);
                }

                // Every tenth count also adds a zako_death effect and sound at the burst point.
                // This effect gets null as its owner, where the boss effects pass info.
                if (info.deathCount % 10 == 0)
                {
                    // エフェクト
                    EffectManager.effect("zako_death", GameManager.x + xpos, GameManager.y + ypos, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                    sound.SoundManager.playSE("zako_death", true);
                }

            }

            // deathCount / 10 == 18 spans 180 to 189. The count rises by one per call, and at 180
            // it either becomes -1 or stops rising because clearCount is set, so 181 to 189 are
            // not reached.
            if (info.deathCount != -1 && info.deathCount / 10 == 18)
            {
                if(shooting_info.ShootingInfo.bossTalk){
                    // お話は現状一回想定
                    shooting_info.ShootingInfo.bossTalkingFlag = true;
                    // Starts the closing conversation from bossTalkScripts2 with a start count of
                    // 40. Every talk field is reset so no state carries over from any earlier use.
                    shooting_info.ShootingInfo.bossTalkScripts = shooting_info.ShootingInfo.bossTalkScripts2;
                    shooting_info.ShootingInfo.bossTalkStartCount = 40;
                    shooting_info.ShootingInfo.bossTalkEndCount = -1;
                    shooting_info.ShootingInfo.bossTalkAnimeCount = 0;
                    shooting_info.ShootingInfo.bossTalkFlushCount = -1;
                    shooting_info.ShootingInfo.bossTalkMsg = "";
                    shooting_info.ShootingInfo.bossTalkChar1 = null;
                    shooting_info.ShootingInfo.bossTalkBeforeChar1 = null;
                    shooting_info.ShootingInfo.bossTalkChar2 = null;
                    shooting_info.ShootingInfo.bossTalkBeforeChar2 = null;
                    shooting_info.ShootingInfo.bossTalkChar1EffectFlag = false;
                    shooting_info.ShootingInfo.bossTalkChar2EffectFlag = false;
                    shooting_info.ShootingInfo.bossTalkNowChar = 1;
                    shooting_info.ShootingInfo.bossTalkBeforeChar = 1;
                    shooting_info.ShootingInfo.bossTalkScriptIndex = 0;
                    // -1 stops the counter and switches the sequence to waiting on bossTalk().
                    info.deathCount = -1;
                }else{
                    // No conversation is configured, so the sequence ends on this same call.
                    clearEnemyFlag = true;
                }
            }
            else if (info.deathCount != -1)
            {
                // The count rises only while it is neither -1 nor at the count-180 branch.
                info.deathCount++;
            }

            if (clearEnemyFlag)
            {
                // ボスエフェクト消して
                foreach (GameEffect effect in (GameEffect[])info.oVal[1])
                {
                    // These are the boss_death_bef2 effects stored in oVal[1] on the first call.
                    EffectManager.deleteEffect(effect, true);
                }
                // ついでに最後大きく光る用かな
                EffectManager.effect("boss_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                // The closing boss_death effect, like the bursts, gets null as its owner, so it
                // does not depend on the boss object.
                sound.SoundManager.playSE("boss_death_power", true);

                // bossTalkingFlag is cleared on both ending paths, whether or not a conversation
                // was held.
                shooting_info.ShootingInfo.bossTalkingFlag = false;

                // クリアフラグ立てる
                shooting_info.ShootingInfo.clearCount = 650;
                // clearCount 650 makes every later call take the early return at the top of this
                // sequence, and ten is added to enemyBusterCount once.
                shooting_info.ShootingInfo.enemyBusterCount += 10;
            }

            // The sequence steps themselves always return false; true comes only from the
            // clearCount == 480 branch.
            return false;

        }

        #endregion ------------------------------------------------------------
    }
}
