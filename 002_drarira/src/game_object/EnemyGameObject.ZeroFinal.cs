/*
 * Handles a boss whose hp has reached zero. ShootingInfo.bossHpStock decides whether the boss
 * moves to its next phase or runs its final death sequence. Stock values 4 to 1 each run once per
 * defeat: they clear enemy bullets (turning flagged ones into element stones while bossTime is
 * still above zero), pay the phase reward, refill hp, score and element power, decrement
 * bossHpStock, restart bossTime, reset or replace the mover, and return false. Any other stock
 * value runs the death sequence, which moves one step per call through info.deathCount and then
 * ShootingInfo.clearCount, so it must be called repeatedly. Only that last path can return true.
 */
using Microsoft.Xna.Framework;
using drarira.sound;

namespace drarira.game_object
{
	public partial class EnemyGameObject : GameObject
	{
		// ((以下はお試し))
		// この敵を場から消滅させる。
		// 戻り値は「敵敗北演出に任せろ」状態かのフラグ。
		// このメソッドを呼ぶ時、あなたはinfo.hpを0以下にすること。
		private static bool zeroFinal(GameObjectInfo info)
		{
			// 一戦目
			if (shooting_info.ShootingInfo.bossHpStock == 4)
			{
				// 二戦目に移行する特殊演出

				// 特殊演出時は敵打撃判定コールバック処理が一度しか行われないと予想されるため、bomb_clearを行う
				if (shooting_info.ShootingInfo.bossTime > 0)
				{
					// size is read before the loop because the list shrinks as bullets die. cnt
					// moves on only past bullets that are kept, so the loop is written for death
					// to take a bullet out of enemyBList at once and let the next one slide into
					// the same slot. Example: flags [true, false, true] kill index 0, then read
					// the false one at index 0 and move cnt to 1, then kill the last one, leaving
					// one bullet.
					int size = GameObjectManager.enemyBList.Count;
					// bulletPow is fetched once and used for every cleared bullet in this pass.
					long bulletPow = manager.GameManager.getBossBulletPow();
					for (int i = 0, cnt = 0; i < size; ++i)
					{
						if (GameObjectManager.enemyBList[cnt].bombClearFlag)
						{
							// Only bullets with bombClearFlag set turn into element stones, and
							// only while bossTime is still positive.
							ElementStoneEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow, true);
							ElementStoneCounterEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow);
							GameObjectManager.death(GameObjectManager.enemyBList[cnt]);
						}
						else
						{
							++cnt;
						}
					}
				}
				else
				{
					// 性能向上
					int size = GameObjectManager.enemyBList.Count;
					// With no time left, every bullet is removed and no stones are given: index 0
					// is killed size times, which again depends on each death shifting the list
					// down.
					for (int i = 0; i < size; ++i)
					{
						GameObjectManager.death(GameObjectManager.enemyBList[0]);
					}
				}

				// 光素を直接与える
				if (shooting_info.ShootingInfo.bossTime > 0)
				{
					// The reward reads info.score before the refill below overwrites it, so this
					// block must stay ahead of that refill. It is skipped when bossTime has
					// reached zero, so a phase that timed out gives no stones, no score and no
					// buster count.
					long pow = manager.GameManager.getBossPow(info);
					ElementStoneEffect.create(info.pos.X, info.pos.Y, pow, true);
					ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pow);
					manager.GameManager.score(info.score);
					shooting_info.ShootingInfo.enemyBusterCount += 10;
				}

				// Refill for the next phase. bossMaxHp is copied from info.hp further down, so
				// both start the phase equal (4000 here).
				info.hp = 4000;
				info.score = 5000;
				info.elementPow = 15;
				info.danmakuActionFirst = true;
				info.count = 0;

				// The decrement makes the next zero-hp call take the next branch down (4 to 3).
				shooting_info.ShootingInfo.bossHpStock--;
				// bossTime restarts at 5400 for the phase that follows.
				shooting_info.ShootingInfo.bossTime = 5400;
				shooting_info.ShootingInfo.bossMaxHp = info.hp;

				// Effects are placed at info.pos shifted by GameManager.x/y, while the element
				// stones above use the unshifted info.pos; every effect call in this method
				// follows the same rule.
				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X, manager.GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);

				SoundManager.playSE("zako_death", true);
				SoundManager.playSE("element_field_end2", true);

				// The old mover is disposed and not replaced, so the boss stays where it is for
				// the start of this phase.
				game_object.mover.MoverInfo.dispose(info.moverInfo);
				info.movingFlag = false;
				info.moverInfo = null;

				return false;
			}
			// 二戦目
			else if (shooting_info.ShootingInfo.bossHpStock == 3)
			{
				// 三戦目に移行する特殊演出

				// 特殊演出時は敵打撃判定コールバック処理が一度しか行われないと予想されるため、bomb_clearを行う
				if (shooting_info.ShootingInfo.bossTime > 0)
				{
					int size = GameObjectManager.enemyBList.Count;
					long bulletPow = manager.GameManager.getBossBulletPow();
					for (int i = 0, cnt = 0; i < size; ++i)
					{
						if (GameObjectManager.enemyBList[cnt].bombClearFlag)
						{
							ElementStoneEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow, true);
							ElementStoneCounterEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow);
							GameObjectManager.death(GameObjectManager.enemyBList[cnt]);
						}
						else
						{
							++cnt;
						}
					}

					// This transition also kills every other enemy in enemyList. cnt skips only
					// the boss itself (info), and while time remains each killed enemy drops a
					// stone worth bulletPow.
					size = GameObjectManager.enemyList.Count;
					for (int i = 0, cnt = 0; i < size; ++i)
					{
						if(GameObjectManager.enemyList[cnt] != info) {
							ElementStoneEffect.create(GameObjectManager.enemyList[cnt].pos.X, GameObjectManager.enemyList[cnt].pos.Y, bulletPow, true);
							ElementStoneCounterEffect.create(GameObjectManager.enemyList[cnt].pos.X, GameObjectManager.enemyList[cnt].pos.Y, bulletPow);
							GameObjectManager.death(GameObjectManager.enemyList[cnt]);
						}
						else
						{
							++cnt;
						}
					}
				}
				else
				{
					// 性能向上
					int size = GameObjectManager.enemyBList.Count;
					for (int i = 0; i < size; ++i)
					{
						GameObjectManager.death(GameObjectManager.enemyBList[0]);
					}

					size = GameObjectManager.enemyList.Count;
					for (int i = 0, cnt = 0; i < size; ++i)
					{
						if(GameObjectManager.enemyList[cnt] != info) {
							GameObjectManager.death(GameObjectManager.enemyList[cnt]);
						}
						else
						{
							++cnt;
						}
					}
				}

				// Here effectList2 objects only get hp 0 and are not passed to death, unlike the
				// final transition below.
				for (int i = 0; i < GameObjectManager.effectList2.Count; ++i)
				{
					GameObjectManager.effectList2[i].hp = 0;
				}

				// 光素を直接与える
				if (shooting_info.ShootingInfo.bossTime > 0)
				{
					long pow = manager.GameManager.getBossPow(info);
					ElementStoneEffect.create(info.pos.X, info.pos.Y, pow, true);
					ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pow);
					manager.GameManager.score(info.score);
					shooting_info.ShootingInfo.enemyBusterCount += 10;
				}

				// Second refill: 7000 hp, with a shorter bossTime of 3600 set below.
				info.hp = 7000;
				info.score = 5000;
				info.elementPow = 15;
				info.danmakuActionFirst = true;
				info.count = 0;

				shooting_info.ShootingInfo.bossHpStock--;
				shooting_info.ShootingInfo.bossTime = 3600;
				shooting_info.ShootingInfo.bossMaxHp = info.hp;

				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X, manager.GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);

				SoundManager.playSE("zako_death", true);
				SoundManager.playSE("element_field_end2", true);

				game_object.mover.MoverInfo.dispose(info.moverInfo);
				// A BasicMover sends the boss toward (240, 180). Its angle and distance come from
				// util.Util.toDegrees and util.Util.length between the current position and that
				// point, so the boss travels there from wherever it was beaten.
				info.moverInfo = game_object.mover.MoverInfo.setMoverInfo(mover.d2.BasicMover.create(util.Util.toDegrees(info.pos.X, info.pos.Y, 240, 180), 6.0f, -0.06f, 2.5f, 2, util.Util.length(info.pos.X, info.pos.Y, 240, 180)), info);
				info.movingFlag = true;

				return false;
			}
			// 三戦目
			else if (shooting_info.ShootingInfo.bossHpStock == 2)
			{
				// 特殊演出時は敵打撃判定コールバック処理が一度しか行われないと予想されるため、bomb_clearを行う
				if (shooting_info.ShootingInfo.bossTime > 0)
				{
					int size = GameObjectManager.enemyBList.Count;
					long bulletPow = manager.GameManager.getBossBulletPow();
					for (int i = 0, cnt = 0; i < size; ++i)
					{
						if (GameObjectManager.enemyBList[cnt].bombClearFlag)
						{
							ElementStoneEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow, true);
							ElementStoneCounterEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow);
							GameObjectManager.death(GameObjectManager.enemyBList[cnt]);
						}
						else
						{
							++cnt;
						}
					}
				}
				else
				{
					// 性能向上
					int size = GameObjectManager.enemyBList.Count;
					for (int i = 0; i < size; ++i)
					{
						GameObjectManager.death(GameObjectManager.enemyBList[0]);
					}
				}

				// 光素を直接与える
				if (shooting_info.ShootingInfo.bossTime > 0)
				{
					long pow = manager.GameManager.getBossPow(info);
					ElementStoneEffect.create(info.pos.X, info.pos.Y, pow, true);
					ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pow);
					manager.GameManager.score(info.score);
					shooting_info.ShootingInfo.enemyBusterCount += 10;
				}

				// Third refill: 9999 hp, with bossTime back at 5400.
				info.hp = 9999;
				info.score = 5000;
				info.elementPow = 15;
				info.danmakuActionFirst = true;
				info.count = 0;

				shooting_info.ShootingInfo.bossHpStock--;
				shooting_info.ShootingInfo.bossTime = 5400;
				shooting_info.ShootingInfo.bossMaxHp = info.hp;

				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X, manager.GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);

				SoundManager.playSE("zako_death", true);
				SoundManager.playSE("element_field_end2", true);

				game_object.mover.MoverInfo.dispose(info.moverInfo);
				info.movingFlag = false;
				info.moverInfo = null;

				return false;
			}
			// ラスト
			else if (shooting_info.ShootingInfo.bossHpStock == 1)
			{
				// 特殊演出時は敵打撃判定コールバック処理が一度しか行われないと予想されるため、bomb_clearを行う
				if (shooting_info.ShootingInfo.bossTime > 0)
				{
					int size = GameObjectManager.enemyBList.Count;
					long bulletPow = manager.GameManager.getBossBulletPow();
					for (int i = 0, cnt = 0; i < size; ++i)
					{
						if (GameObjectManager.enemyBList[cnt].bombClearFlag)
						{
							ElementStoneEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow, true);
							ElementStoneCounterEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow);
							GameObjectManager.death(GameObjectManager.enemyBList[cnt]);
						}
						else
						{
							++cnt;
						}
					}
				}
				else
				{
					// 性能向上
					int size = GameObjectManager.enemyBList.Count;
					for (int i = 0; i < size; ++i)
					{
						GameObjectManager.death(GameObjectManager.enemyBList[0]);
					}
				}


				// 子エフェクトも消しておく（性能向上）
				int size2 = GameObjectManager.effectList2.Count;
				// Every effectList2 object is removed by calling death on index 0, size2 times.
				for (int i = 0; i < size2; ++i)
				{
					GameObjectManager.death(GameObjectManager.effectList2[0]);
				}

				// 光素を直接与える
				if (shooting_info.ShootingInfo.bossTime > 0)
				{
					long pow = manager.GameManager.getBossPow(info);
					ElementStoneEffect.create(info.pos.X, info.pos.Y, pow, true);
					ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, pow);
					manager.GameManager.score(info.score);
					shooting_info.ShootingInfo.enemyBusterCount += 10;
				}

				// The last phase uses elementPow 1 instead of 15 and sets bossTime to 5940.
				info.hp = 5000;
				info.score = 5000;
				info.elementPow = 1f;
				info.danmakuActionFirst = true;
				info.count = 0;
				shooting_info.ShootingInfo.bossHpStock--;
				shooting_info.ShootingInfo.bossTime = 5940;
				shooting_info.ShootingInfo.bossMaxHp = info.hp;

				// 爆発！
				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X, manager.GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
				// Seven boss_death_bef1 bursts in all: one at the boss and pairs mirrored at X
				// offsets of ±160, ±45 and ±100.
				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X + 160, manager.GameManager.y + info.pos.Y - 40, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X - 160, manager.GameManager.y + info.pos.Y - 40, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X + 45, manager.GameManager.y + info.pos.Y + 10, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X - 45, manager.GameManager.y + info.pos.Y + 10, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X + 100, manager.GameManager.y + info.pos.Y + 35, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
				effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X - 100, manager.GameManager.y + info.pos.Y + 35, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);

				SoundManager.playSE("zako_death", true);
				SoundManager.playSE("element_field_end2", true);


				// oVal[1] and oVal[2] are read as GameEffect arrays. Their effects are deleted and
				// the slots set to null. The death sequence later stores a new effect in oVal[1]
				// on its first step.
				if(info.oVal[1] != null)
				{
					foreach(effect.GameEffect ge in (effect.GameEffect[])info.oVal[1])
					{
						effect.EffectManager.deleteEffect(ge, true);
					}
					info.oVal[1] = null;
				}

				if(info.oVal[2] != null)
				{
					foreach(effect.GameEffect ge in (effect.GameEffect[])info.oVal[2])
					{
						effect.EffectManager.deleteEffect(ge, true);
					}
					info.oVal[2] = null;
				}

				// 敵キャラの登場位置へ移動して戻ってきてから破壊されるようにする
				int size3 = GameObjectManager.enemyList.Count;
				// Every enemy except the boss is killed, using the same cnt skip as the earlier
				// enemy sweep.
				for (int i = 0, cnt = 0; i < size3; ++i)
				{
					if(GameObjectManager.enemyList[cnt] != info) {
						GameObjectManager.death(GameObjectManager.enemyList[cnt]);
					}
					else
					{
						++cnt;
					}
				}

				game_object.mover.MoverInfo.dispose(info.moverInfo);
				// Same kind of move as the second transition, but toward (240, 260) with different
				// speed arguments.
				info.moverInfo = game_object.mover.MoverInfo.setMoverInfo(mover.d2.BasicMover.create(util.Util.toDegrees(info.pos.X, info.pos.Y, 240, 260), 4.0f, -0.14f, 1.5f, 2, util.Util.length(info.pos.X, info.pos.Y, 240, 260)), info);
				info.movingFlag = true;
				return false;
			}
			// 恒例の死亡演出
			else
			{
				// 入り口カウント
				if (shooting_info.ShootingInfo.clearCount > 0)
				{
					// Once clearCount is positive, the death sequence is over and every call
					// returns here. Only the call that sees exactly 480 fires the shock blur,
					// shake and sound and returns true; any other value returns false. This method
					// itself only ever sets clearCount to 650.
					if (shooting_info.ShootingInfo.clearCount == 480)
					{
						shooting_info.ShootingInfo.shockBlurPow = 0.1f;
						shooting_info.ShootingInfo.shockBlurCtrl = 1;
						// The blur centre uses the same GameManager-shifted coordinates as the
						// effects.
						shooting_info.ShootingInfo.shockBlurPosX = manager.GameManager.x + info.pos.X;
						shooting_info.ShootingInfo.shockBlurPosY = manager.GameManager.y + info.pos.Y;

						SoundManager.playSE("boss_death_last", true);
						manager.GameManager.shake(6, 20.0f, 60.0f, 5);

						return true;
					}

					return false;
				}

				// 爆発音楽
				if (shooting_info.ShootingInfo.clearCount <= 0 && info.count % 30 == 0)
				{
					// clearCount is already known to be at or below 0 here, so the sound plays on
					// each call where info.count is a multiple of 30.
					SoundManager.playSE("boss_death_bef", true);
				}

				// 出口カウント

				bool finalBlast = false;

				// deathCount 0 is the first step of the sequence. It stops the boss, starts the
				// boss_death_bef2 effect kept in oVal[1] for the final blast to delete, turns
				// flagged bullets into stones while time remains, and pays the score once.
				if (info.deathCount == 0)
				{
					// リミッターを解除する
					game_object.mover.MoverInfo.dispose(info.moverInfo);
					info.movingFlag = false;
					info.moverInfo = null;
					info.danmakuActionFirst = false;

					// 登場演出
					effect.EffectManager.effect("boss_death_bef1", manager.GameManager.x + info.pos.X, manager.GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
					SoundManager.playSE("element_field_end2", true);

					// 敵キャラ演出
					info.oVal[1] = effect.EffectManager.effect("boss_death_bef2", manager.GameManager.x + info.pos.X, manager.GameManager.y + info.pos.Y + 40, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);

					// 爆発を起こす（演出中なので基本敵弾は斬れない）
					if (shooting_info.ShootingInfo.bossTime > 0)
					{
						// There is no else branch here: once bossTime has run out, the bullets are
						// left alone.
						int size = GameObjectManager.enemyBList.Count;
						long bulletPow = manager.GameManager.getBossBulletPow();
						for (int i = 0, cnt = 0; i < size; ++i)
						{
							if (GameObjectManager.enemyBList[cnt].bombClearFlag)
							{
								ElementStoneEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow, true);
								ElementStoneCounterEffect.create(GameObjectManager.enemyBList[cnt].pos.X, GameObjectManager.enemyBList[cnt].pos.Y, bulletPow);
								GameObjectManager.death(GameObjectManager.enemyBList[cnt]);
							}
							else
							{
								++cnt;
							}
						}
					}

					manager.GameManager.score(info.score);
					shooting_info.ShootingInfo.bossComboCounterStopFlag = true;
				}

				// 登場演出終了削除
				if (info.oVal[0] != null)
				{
					// The oVal[0] effects are deleted on every call while the slot is non-null,
					// because the slot is not cleared afterwards.
					foreach(effect.GameEffect ge in (effect.GameEffect[])info.oVal[0])
					{
						effect.EffectManager.deleteEffect(ge, true);
					}
				}

				// A deathCount of -1 skips the explosion steps below; the final blast then waits
				// until bossTalk() returns false.
				if (info.deathCount == -1 && !bossTalk())
				{
					finalBlast = true;
				}

				// 敵キャラ演出
				if (info.deathCount != -1 && info.deathCount % 2 == 0)
				{
					// A random explosion point is made on each even deathCount: the boss position
					// plus randInt(350) - 175 and randInt(200) - 100. An out-of-range result is
					// pushed back by half the box once, not clamped. Example: pos.X 0 with an
					// offset of -150 gives -150, then adding 175 gives 25.
					float fx = info.pos.X;
					float fy = info.pos.Y;
					int w = 350;
					int h = 200;
					fx += util.Util.randInt(w) - w / 2;
					fy += util.Util.randInt(h) - h / 2;
					if (fx < 10)
					{
						fx += w / 2;
					}
					if (fx > 480)
					{
						fx -= w / 2;
					}
					if (fy < 10)
					{
						fy += h / 2;
					}
					if (fy > 560)
					{
						fy -= h / 2;
					}

					if (shooting_info.ShootingInfo.bossTime > 0)
					{
						long pow = manager.GameManager.getBossPow(info);
						// pow is raised to at least 1 so that each step still drops a stone.
						if (pow <= 0)
						{
							pow = 1;
						}
						ElementStoneEffect.create(fx, fy, pow, true);
						ElementStoneCounterEffect.create(fx, fy, pow);
					}

					// Every 10th step (0, 10, ..., 180) adds a zako_death effect and sound, 19 in
					// all.
					if (info.deathCount % 10 == 0)
					{
						effect.EffectManager.effect("zako_death", manager.GameManager.x + fx, manager.GameManager.y + fy, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), null);
						SoundManager.playSE("zako_death", true);
					}
				}
				// deathCount / 10 == 18 first holds at 180, and the counter stops growing there.
				// By then every even step from 0 to 180 has produced an explosion point, 91 in
				// all.
				if (info.deathCount != -1 && info.deathCount / 10 == 18)
				{
					finalBlast = true;
				}
				else if(info.deathCount != -1)
				{
					++info.deathCount;
				}

				if (finalBlast)
				{
					// This removes the boss_death_bef2 effect stored at deathCount 0; the cast
					// expects oVal[1] to hold a GameEffect array.
					foreach(effect.GameEffect ge in (effect.GameEffect[])info.oVal[1])
					{
						effect.EffectManager.deleteEffect(ge, true);
					}

					effect.EffectManager.effect("boss_death", manager.GameManager.x + info.pos.X, manager.GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), null);
					SoundManager.playSE("boss_death_power", true);

					shooting_info.ShootingInfo.bossTalkingFlag = false;
					// Setting clearCount to 650 sends every later call into the entry-count branch
					// at the top, so the final blast runs only once.
					shooting_info.ShootingInfo.clearCount = 650;
					shooting_info.ShootingInfo.enemyBusterCount += 10;
				}

				return false;
			}
		}
		// テスト
		private static EnemyGameObject handler = new EnemyGameObject();

		public EnemyGameObject()
		{
		}
	}
}
