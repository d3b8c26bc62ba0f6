/*
 * Runs a frame-by-frame script for a two-character mid-boss fight, keyed on info.count. It stops
 * the music, creates the soldier and shielder objects into oVal[0] and oVal[1], and optionally
 * plays a talk sequence before starting the fight. iVal[1] holds the phase: 0 for the intro, 1
 * while both fight, and 2 once one remains. In each fight phase, this object's own hp is computed
 * from damage its partners took against a 100000 baseline. When a pool empties or the timer runs
 * out, a partner dies and bullets are cleared. After the second one, iVal[10] lets isDeath remove
 * this object.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using drarira.effect;
using drarira.image;
using drarira.manager;
using drarira.shooting_info;
using drarira.sound;
using drarira.util;

namespace drarira.game_object{
	/// <summary>
	/// とあるキャラ2
	/// </summary>
	public class HartomanEffect : GameObject{
		/// <summary>
		/// One shared handler serves every info that create returns, so all per-fight state must
		/// live in the info, not in this class.
		/// </summary>
		private static HartomanEffect handler = new HartomanEffect();



		/// <summary>
		/// 初期化
		/// </summary>
		public static GameObjectInfo create() {
			// The image is fully transparent because this object only drives the script. iVal[1]
			// is the phase, iVal[10] is the removal flag read by isDeath, and iVal[4] records
			// whether the first kill came from damage.
			GameObjectInfo info = GameObjectManager.createEffect2Info ();
			info.handler = handler;
			info.bounding.div = 0;
			info.hp = 1;
			info.imageId = "white_ball";
			info.pos.X = 0;
			info.pos.Y = 0;
			info.image = GameImage.create (info.imageId);
			info.image.alpha (0);
			info.iVal [1] = 0;
			info.iVal [10] = 0;
			info.iVal [4] = 0;
			return info;
		}

		/// <summary>
		/// 動く時の処理
		/// </summary>
		/// <param name="info"></param>
		protected override void move(GameObjectInfo info){
			// info.count drives every timed event: music stops at 100, and the two fighters appear
			// at 150.
			if (info.count == 100) {
				//ここで音楽を止める
				SoundManager.stopSound ();
			}
			if (info.count == 150) {
				//ここで二人を生成する
				GameObjectInfo shielda = HartomanShieldia.create ();
				GameObjectInfo soldia = HartomanSoldia.create ();
				// Later code uses index 0 for the soldier and index 1 for the shielder, both for
				// hp and for positions.
				info.oVal [0] = soldia;
				info.oVal [1] = shielda;
			}

			// Without the talk sequence the fight begins at frame 280; with it, at 585, which is
			// 50 frames after the last talk event at 535.
			int outCount = 280;
			if (ShootingInfo.bossTalk) {
				if (info.count == 230) {
					HartomanImageEffect.create ("shieldiaStand", 0, 80, 330, 12, -0.25f, 0.25f, 1.5f, 8, 20, 80, 10);
				} else if (info.count == 250) {
					HartomanImageEffect.create ("hartoman_talk1", 270, 140, 250, 0.5f, 0, 0.5f, 0, 0.5f,15, 60, 15);
				} else if (info.count==325) {
					HartomanImageEffect.create ("soldiaStand", 180, 420, 330, 12, -0.25f, 0.25f, 1.5f, 8, 20, 80, 10);
				} else if (info.count == 345) {
					HartomanImageEffect.create ("hartoman_talk2", 270, 340, 250, 0.5f, 0, 0.5f, 0, 0.5f, 15, 60, 15);
				} else if (info.count == 450) {
					HartomanImageEffect.create ("shieldiaStand", 0, 120, 330, 12, -0.25f, 0.25f, 0.8f, 8, 20, 60, 10);
					HartomanImageEffect.create ("soldiaStand", 180, 400, 330, 12, -0.25f, 0.25f, 0.8f, 8, 20, 60, 10);
				} else if (info.count == 470) {
					HartomanImageEffect.create ("hartoman_talk3", 270, 240, 250, 0.5f, 0, 0.5f, 0, 0.5f, 15, 40, 15);
				} else if (info.count == 525) {
					HartomanImageEffect.create ("hartoman_talk4", 270, 240, 250, 0.25f, 0, 0.25f, 0, 0.25f, 10, 80, 15);
				} else if (info.count == 535) {
					GameManager.shake (3, 30, 60, 4);
					SoundManager.playSE ("title_bom", true);
				}
				outCount = 585;
			}
			//おわり

			if (info.count == outCount) {
				// The fight timer is 60*48+20 = 2900 frames. Setting iVal[0] = 1 and resetting
				// count on both partners starts their own fight behaviour from frame zero.
				ShootingInfo.hartomanDemoFlag = false;
				//ここから中ボス戦！
				info.hp = 2500;
				ShootingInfo.bossTime = 60 * 48 + 20;
				ShootingInfo.bossGageIn = 0;
				ShootingInfo.middleBoss = info;
				ShootingInfo.middleBossMaxHp = info.hp;
				((GameObjectInfo)info.oVal [0]).iVal [0] = 1;
				((GameObjectInfo)info.oVal [1]).iVal [0] = 1;
				((GameObjectInfo)info.oVal [0]).count = 0;
				((GameObjectInfo)info.oVal [1]).count = 0;
				// Entering phase 1 is what enables the shared-hp block below on later frames.
				info.iVal [1] = 1;
				//音楽を鳴らす！
				SoundManager.playSound ("stage2_boss", 0, true, 1.0f);
			}
			//処理がややこしい・・・
			//一人目が死んだ場合、そしてその場合ハートマンの心情表示（ここが難しい）
			//それが終わったら二人目が残っていれば再開
			if (info.iVal [1] == 1) {
				ShootingInfo.bossTime--;
				// The pool is 2500 minus the total damage taken by both partners. For example, hp
				// of 99000 and 98500 means 1000 + 1500 damage, which gives 0 and ends phase 1.
				info.hp = 2500 - (100000 - ((GameObjectInfo)info.oVal [0]).hp + (100000 - ((GameObjectInfo)info.oVal [1]).hp));
				if (info.hp <= 0 || ShootingInfo.bossTime <= 0) {
					//ここの時点で残弾消す
					if (((GameObjectInfo)info.oVal [1]).oVal [1] != null) {
						foreach (GameEffect effect in (GameEffect[])((GameObjectInfo)info.oVal [1]).oVal [1]) {
							EffectManager.deleteEffect (effect, false);
						}
					}

					//ここで誰が死んだのか確認し
					int index = 1;
					if (info.hp <= 0) {
						// The partner with the lower hp has taken more damage and is the one that
						// dies; a tie picks index 1. A timeout always picks index 1.
						if (((GameObjectInfo)info.oVal [0]).hp < ((GameObjectInfo)info.oVal [1]).hp) {
							index = 0;
						} else {
							index = 1;
						}
						//ここに爆発
						info.pos.X = ((GameObjectInfo)info.oVal [index]).pos.X;
						info.pos.Y = ((GameObjectInfo)info.oVal [index]).pos.Y;
						info.score = 5000;
						info.elementPow = 20;

						GameManager.score (info.score);
						int bulletLv = GameManager.getBulletLevel ();
						// Each Max term is at least 1. For example, elementPow 20 with
						// enemyBulletTotal 5000 (1.5) and a combo of 100 (2.0) gives 20*3.5 = 70,
						// and bullet level 2 makes that 140.
						long elementNum = (long)(info.elementPow * (Math.Max (1.0f, ShootingInfo.enemyBulletTotal * 0.0003f) + Math.Max (1.0f, (ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.02f)));
						elementNum *= bulletLv;
						ElementStoneEffect.create (info.pos.X, info.pos.Y, elementNum, true);

						ElementStoneCounterEffect.create (info.pos.X, info.pos.Y, elementNum);

						info.iVal [4] = 1;
					} else {
						index = 1;
					}

					//弾を消すだけ
					int len = GameObjectManager.enemyBList.Count;
					// Each pass either kills the bullet at position count or steps past it, so
					// count moves only over bullets that are kept. Stones drop only when the phase
					// ended through damage.
					int count = 0;
					for (int i = 0; i < len; i++) {
						// The stone count is half the combo, with a minimum of 1; for example, a
						// combo of 30 gives 15.
						long num = Math.Max (1, (int)((ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.5f));
						if (GameObjectManager.enemyBList [count].bombClearFlag) {
							if (info.hp <= 0) {
								ElementStoneEffect.create (GameObjectManager.enemyBList [count].pos.X, GameObjectManager.enemyBList [count].pos.Y, num, true);
								ElementStoneCounterEffect.create (GameObjectManager.enemyBList [count].pos.X, GameObjectManager.enemyBList [count].pos.Y, num);
							}
							GameObjectManager.death (GameObjectManager.enemyBList [count]);
						} else {
							count++;
						}
					}
					EffectManager.effect ("boss_death_bef1", GameManager.x + ((GameObjectInfo)info.oVal [index]).pos.X, GameManager.y + ((GameObjectInfo)info.oVal [index]).pos.Y, 0, new Vector3 (), new Vector3 (), info);
					SoundManager.playSE ("zako_death", true);
					SoundManager.playSE ("element_field_end2", true);

					//死亡フラグを立てる
					((GameObjectInfo)info.oVal [index]).hp = -1;
					// iVal[2] is the survivor's index. The survivor switches to iVal[0] = 2,
					// restarts its count, and gets a fresh 100000 baseline for the phase-2 pool.
					info.iVal [2] = index == 0 ? 1 : 0;
					info.iVal [1] = 2;
					((GameObjectInfo)info.oVal [info.iVal [2]]).iVal [0] = 2;
					((GameObjectInfo)info.oVal [info.iVal [2]]).count = 0;

					//back up re hp
					((GameObjectInfo)info.oVal [info.iVal [2]]).hp = 100000;
					if (index == 1) {
						// If the shielder died, the soldier remains with a 4000 pool; otherwise
						// the shielder remains with 3000. The timer becomes 1800 frames.
						info.hp = 4000;
					} else {
						info.hp = 3000;
					}
					ShootingInfo.bossTime = 60 * 30;
					ShootingInfo.middleBossMaxHp = info.hp;
					ShootingInfo.isShieldiaFlag = false;
					// Returning here stops the phase-2 block from running on the same frame that
					// phase 2 starts.
					return;
				}

			} else if (info.iVal [1] == 2) {
				ShootingInfo.bossTime--;
				if (info.iVal [2] == 0) {
					// The pool size matches the one chosen at the switch; for example, a soldier
					// survivor at 98800 hp leaves 4000 - 1200 = 2800.
					info.hp = 4000 - (100000 - ((GameObjectInfo)info.oVal [info.iVal [2]]).hp);
				} else {
					info.hp = 3000 - (100000 - ((GameObjectInfo)info.oVal [info.iVal [2]]).hp);
				}
				if (info.hp <= 0 || ShootingInfo.bossTime <= 0) {
					//死亡
					//消えるのまで待つ
					GameObjectInfo m = (GameObjectInfo)info.oVal [info.iVal [2]];
					ShootingInfo.middleBossBusterInterval = 60 * 2;
					EffectManager.effect ("boss_death_bef1", GameManager.x + m.pos.X, GameManager.y + m.pos.Y, 0, new Vector3 (), new Vector3 (), m);
					SoundManager.playSE ("zako_death", true);
					SoundManager.playSE ("element_field_end2", true);

					//一時停止
					ShootingInfo.stoneChangeTime = 800;



					// The score and stone reward happen only when the pool is emptied by damage,
					// not when the timer runs out.
					if (info.hp <= 0) {
						info.pos.X = m.pos.X;
						info.pos.Y = m.pos.Y;
						info.score = 8000;
						info.elementPow = 20;

						GameManager.score (info.score);
						int bulletLv = GameManager.getBulletLevel ();
						long elementNum = (long)(info.elementPow * (Math.Max (1.0f, ShootingInfo.enemyBulletTotal * 0.0003f) + Math.Max (1.0f, (ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.02f)));
						elementNum *= bulletLv;
						ElementStoneEffect.create (info.pos.X, info.pos.Y, elementNum, true);
						ElementStoneCounterEffect.create (info.pos.X, info.pos.Y, elementNum);

						// The bomb item appears only if the first partner was also defeated by
						// damage.
						if (info.iVal [4] == 1) {
							//アイテムを追加（焦らせるなら
							BombItemEffect.create (info.pos.X, info.pos.Y);
						}

					}

					//担当している石を回収
					int len = GameObjectManager.enemyBList.Count;
					int count2 = 0;
					for (int k = 0; k < len; k++) {
						long num = Math.Max (1, (int)((ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.5f));
						if (GameObjectManager.enemyBList [count2].bombClearFlag) {
							if (info.hp <= 0) {
								ElementStoneEffect.create (GameObjectManager.enemyBList [count2].pos.X, GameObjectManager.enemyBList [count2].pos.Y, num, true);
								ElementStoneCounterEffect.create (GameObjectManager.enemyBList [count2].pos.X, GameObjectManager.enemyBList [count2].pos.Y, num);
							}
							GameObjectManager.death (GameObjectManager.enemyBList [count2]);
						} else {
							count2++;
						}
					}


					ShootingInfo.shockBlurPow = 0.1f;
					ShootingInfo.shockBlurCtrl = 1;
					ShootingInfo.shockBlurPosX = GameManager.x + m.pos.X;
					ShootingInfo.shockBlurPosY = GameManager.y + m.pos.Y;
					GameManager.shake (6, 10, 40, 3);

					m.hp = -1;
					// Setting iVal[10] makes isDeath return true, which ends this controller.
					info.iVal [10] = 1;
					ShootingInfo.hartomanFlag = false;

					SoundManager.playSound ("stage5", 0, true, 1.0f);
				}
			}
		}

		/// <summary>
		/// 描かれる時の処理

		/// </summary>
		/// <param name="info"></param>
		protected override void paint(GameObjectInfo info){
		}

		/// <summary>
		/// 死亡時の処理
		/// </summary>
		/// 
		public override bool death(GameObjectInfo info){
			return true;
		}

		/// <summary>
		/// 削除する時のフラグ
		/// </summary>
		/// <param name="info"></param>
		public override bool isDeath(GameObjectInfo info){
			// iVal[10] is only set when phase 2 finishes, so the controller stays alive through
			// the intro and both fights.
			if (info.iVal [10] == 1) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// スコア加算処理
		/// </summary>
		/// <param name="info"></param>
		/// 
		private static void deathScore(GameObjectInfo info){
			GameManager.score (info.score);
			// This uses the same reward formula as the fight kills, but then forces the result to
			// be at least 1.
			long num = (long)(info.elementPow * (Math.Max (1.0f, ShootingInfo.enemyBulletTotal * 0.0003f) + Math.Max (1.0f, (ShootingInfo.nowCrystalComobCount + ShootingInfo.subCrystalComobCount) * 0.02f)));
			if (num <= 0) {
				num = 1;
			}
			int bulletLv = GameManager.getBulletLevel ();

			//結晶
			if (ShootingInfo.elementFieldFlag) {
				//石が光の結晶
				foreach(GameObjectInfo stoneInfo in GameObjectManager.elementCrystalList){
					// Each crystal yields 0.1% of the crystal total after this kill's gain, with a
					// minimum of 1. For example, a total of 20000 plus 70*2 gives 20.
					long num2 = Math.Max (1L, (long)((ShootingInfo.crystalCount + num * bulletLv) * 0.001f));
					ElementStoneEffect.create (stoneInfo.pos.X, stoneInfo.pos.Y, num2);
					ElementStoneCounterEffect.create (stoneInfo.pos.X, stoneInfo.pos.Y, num2);
				}
			} else {
				for (int  i = 0;  i < 6;  i++){
					ElementStoneParticleEffect.create(info.pos.X,info.pos.Y,i == 0,num);
				}
				ElementStoneRateEffect.create(info.pos.X,info.pos.Y,bulletLv);
			}

			//エフェクト
			ElementCrystalEffect.create(info.pos.X,info.pos.Y,num,ShootingInfo.bossFlag);

			//元素の石
			ShootingInfo.nowCrystalComobCount++;
			ShootingInfo.crystalCount += num * bulletLv;
			// The crystal total is capped at 99999.
			if (ShootingInfo.crystalCount > 99999) {
				ShootingInfo.crystalCount = 99999;
			}


			// A value of -1 starts the timer at 100. Any value below 150 gains 60 and is capped at
			// 150, so 120 becomes 150. Values of 150 or more stay unchanged.
			if (ShootingInfo.stoneChangeTime == -1) {
				ShootingInfo.stoneChangeTime = 100;
			} else if (ShootingInfo.stoneChangeTime < 150){
				ShootingInfo.stoneChangeTime += 60;
				if (ShootingInfo.stoneChangeTime > 150) {
					ShootingInfo.stoneChangeTime = 150;
				}
			}
		}
	}
}
