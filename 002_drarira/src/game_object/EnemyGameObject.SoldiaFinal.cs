/*
 * Handles what happens each time the soldia boss runs out of health. With two or one HP stocks
 * left, it refills the boss for the next phase; with none left, it runs the final death sequence.
 * Each phase change does several things: it clears the enemy bullets (turning bomb-clearable ones
 * into element stones during the timed fight), force-deletes the radial effects in info.oVal[0]
 * and awards score. It also kills the child options, resets HP, score, element power and the
 * danmaku counter, and decrements ShootingInfo.bossHpStock. The final branch is driven by
 * info.deathCount: 0 starts it, positive values step an explosion show up to 180, -1 marks the
 * talk scene, and the end sets ShootingInfo.clearCount. The method returns false to keep the boss
 * and true only when it may be removed; the state it writes is shared through ShootingInfo and
 * GameManager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using drarira.manager;
using drarira.effect;
using drarira.shooting_info;
using drarira.game_object.mover;
using drarira.util;
using drarira.sound;

namespace drarira.game_object
{
	/// <summary>
	/// 敵を管理します。移動可能、複数の弾をバラ撒き可能。
	/// 
	/// ゲームオブジェクトは、敵・自機・弾の3種類あり、その敵担当クラスです。
	/// </summary>
	public partial class EnemyGameObject : GameObject
	{
		// iVal/fVal slots of soldiaFinal's damage bookkeeping, which is only ever zeroed. Slots the
		// soldia boss does not read: iVal 0-2 (3 is the bullet timer), 4 and 5, fVal past 1.
		enum EnemyGameObjectInfoI { DAMAGE_POW = 0, SE_PLAY_COUNT = 1, REMEMBER_DAMAGE_POW_COUNT = 2, REMEMBER_DAMAGE_END_COUNT = 4, REVIVAL_WAIT_COUNTER = 5 }
		/// <summary>
		/// Only slot 2 of fVal is named; it is zeroed together with the iVal slots at every phase
		/// change.
		/// </summary>
		enum EnemyGameObjectInfoF { REMEMBER_DAMAGE_POW = 2 }

		//ソルジア終了
		private static bool soldiaFinal(GameObjectInfo info)
		{
			//残機が2の時
			if (ShootingInfo.bossHpStock == 2)
			{
				//ボス戦時
                if (ShootingInfo.bossTime > 0)
				{
                    //弾をエレメントに変換
                    int bCount = GameObjectManager.enemyBList.Count;
                    // bInd advances only past bullets that are kept. A converted bullet's index is
                    // read again on the next pass, so the loop expects death to remove it from
                    // enemyBList and shift later bullets down.
                    int bInd = 0;
                    // Read once before the loop, so every bullet converted in this pass yields the
                    // same stone power.
                    long bPow = GameManager.getBossBulletPow();
                    // Runs bCount times, the count taken before any removal, so each bullet
                    // present at entry is checked once.
                    for (int i = 0; i < bCount; i++)
                    {
                        //Shootingシーンでは、bombClearFlagはfalseになっている
                        if (GameObjectManager.enemyBList[bInd].bombClearFlag)
                        {
                            //エレメントストーン
                            ElementStoneEffect.create(GameObjectManager.enemyBList[bInd].pos.X, GameObjectManager.enemyBList[bInd].pos.Y, bPow, true);

							//エレメントストーンカウンタ（エレメントストーン取得のカウント演出、ストーンカウンターをインクリメントする）
							ElementStoneCounterEffect.create(GameObjectManager.enemyBList[bInd].pos.X, GameObjectManager.enemyBList[bInd].pos.Y, bPow);
                            
                            //弾を削除
                            GameObjectManager.death(GameObjectManager.enemyBList[bInd]);
                        }
                        else
                        { 
                            //消す弾がなかったら、削除できないので次のインデックスへ
                            bInd++;
                        }
                    }
				}
				//ボス戦ではないときは、弾を全部消す
				else
				{
					//弾を全部消す
					int bCount = GameObjectManager.enemyBList.Count;
					// Always removes index 0, bCount times, which empties the list only if each
					// death call shifts the next bullet into slot 0.
					for (int i = 0; i < bCount; i++)
					{
						//弾を削除
						GameObjectManager.death(GameObjectManager.enemyBList[0]);
					}
				}

				//放射型のエフェクト破棄
				foreach (GameEffect effect in (GameEffect[])info.oVal[0])
				{
					//念のため、強制削除
					EffectManager.deleteEffect(effect, true);
				}

                //ボス戦時
                if (ShootingInfo.bossTime > 0)
                {
                    //スコア加算
                    long sPow = GameManager.getBossPow(info);
                    // The defeat reward drops a stone at the boss position, using power from
                    // getBossPow.
                    ElementStoneEffect.create(info.pos.X, info.pos.Y, sPow, true);
                    ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, sPow);
                    // Adds the score of the phase just cleared, before info.score is reset to 5000
                    // below.
                    GameManager.score(info.score);

                    // Only a defeat inside the time limit counts toward enemyBusterCount.
                    ShootingInfo.enemyBusterCount += 10;
                }


				//ボスのHP
				info.hp = 1500;

				//得点
				info.score = 5000;


				//エレメントパワー
				info.elementPow = 15.0f;


				//弾幕の設定
				info.danmakuActionFirst = true;
				// Together with danmakuActionFirst, zeroing count restarts the next phase's bullet
				// pattern from its first frame.
				info.count = 0;

				//ボスのHPストックを-1に
				ShootingInfo.bossHpStock--;

				//ボスの残り時間
				ShootingInfo.bossTime = 3600 + 600;

				//ボスのHP
				ShootingInfo.bossMaxHp = info.hp;

				//ボスのシールドフラグ
				ShootingInfo.shieldFlag = false;

				//ダメージ量
				info.iVal[(int)EnemyGameObjectInfoI.DAMAGE_POW] = 0;

				//SE再生カウンタ
				info.iVal[(int)EnemyGameObjectInfoI.SE_PLAY_COUNT] = 0;

				//前回のダメージ格納カウンタ
				info.iVal[(int)EnemyGameObjectInfoI.REMEMBER_DAMAGE_POW_COUNT] = 0;

				//前回のダメージ終了までのカウンタ
				info.iVal[(int)EnemyGameObjectInfoI.REMEMBER_DAMAGE_END_COUNT] = 0;

				//前回のダメージ量
				info.fVal[(int)EnemyGameObjectInfoF.REMEMBER_DAMAGE_POW] = 0;


				//爆破エフェクト
				EffectManager.effect(
					"boss_death_bef1",
					GameManager.x + info.pos.X, GameManager.y + info.pos.Y,
					0, new Vector3(0, 0, 0), new Vector3(0, 0F, 0), info
				);

				//SEを鳴らす
				SoundManager.playSE("zako_death", true);
				// Two sounds are started on the same frame; both pass true as the second argument.
				SoundManager.playSE("element_field_end2", true);

				
				// Each child option gets a removal effect at its screen position, with no owner
				// object, before it is killed.
				foreach (GameObjectInfo childInfo in info.children)
                {
                    EffectManager.effect("soldier_option_del", GameManager.x + childInfo.pos.X, GameManager.y + childInfo.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
                    GameObjectManager.death(childInfo);
                }
                // Clearing the list keeps later phases from killing the same children again.
                info.children.Clear();


				// Returning false keeps the boss alive. The stock is now 1, so the next defeat
				// takes the branch below with 3600 frames on the clock; this phase got 3600 + 600
				// = 4200.
				return false;
			}



			//残機が1の時
			if (ShootingInfo.bossHpStock == 1)
			{
				//ボス戦時
                if (ShootingInfo.bossTime > 0)
				{
                    //弾をエレメントに変換
                    int bCount = GameObjectManager.enemyBList.Count;
                    // Same in-place removal scheme as in the first phase: the index moves only
                    // past bullets that survive.
                    int bInd = 0;
                    // One power value for all bullets converted in this pass.
                    long bPow = GameManager.getBossBulletPow();
                    for (int i = 0; i < bCount; i++)
                    {
                        //Shootingシーンでは、bombClearFlagはfalseになっている
                        if (GameObjectManager.enemyBList[bInd].bombClearFlag)
                        {
                            //エレメントストーン
                            ElementStoneEffect.create(GameObjectManager.enemyBList[bInd].pos.X, GameObjectManager.enemyBList[bInd].pos.Y, bPow, true);

							//エレメントストーンカウンタ（エレメントストーン取得のカウント演出、ストーンカウンターをインクリメントする）
							ElementStoneCounterEffect.create(GameObjectManager.enemyBList[bInd].pos.X, GameObjectManager.enemyBList[bInd].pos.Y, bPow);
                            
                            //弾を削除
                            GameObjectManager.death(GameObjectManager.enemyBList[bInd]);
                        }
                        else
                        { 
                            //消す弾がなかったら、削除できないので次のインデックスへ
                            bInd++;
                        }
                    }
				}
				//ボス戦ではないときは、弾を全部消す
				else
				{
					//弾を全部消す
					int bCount = GameObjectManager.enemyBList.Count;
					// Empties the list from the front, one death call per bullet counted at entry.
					for (int i = 0; i < bCount; i++)
					{
						//弾を削除
						GameObjectManager.death(GameObjectManager.enemyBList[0]);
					}
				}


				//放射型のエフェクト破棄
				foreach (GameEffect effect in (GameEffect[])info.oVal[0])
				{
					//念のため、強制削除
					EffectManager.deleteEffect(effect, true);
				}


				//ボス戦時
				if (ShootingInfo.bossTime > 0)
				{
					//スコア加算
					long sPow = GameManager.getBossPow(info);
					// Stone and counter are spawned at the same point with the same power so the
					// pickup show matches the reward.
					ElementStoneEffect.create(info.pos.X, info.pos.Y, sPow, true);
					ElementStoneCounterEffect.create(info.pos.X, info.pos.Y, sPow);
					// Score uses the value set by the previous phase change (5000).
					GameManager.score(info.score);

					// Again, only counted while bossTime is still positive.
					ShootingInfo.enemyBusterCount += 10;
				}


				//ボスのHP
				info.hp = 1800;

				//得点
				info.score = 5000;


				//エレメントパワー
				info.elementPow = 1.0f;


				//弾幕の設定
				info.danmakuActionFirst = true;
				// Restarts the pattern counter for this last phase, which has 1800 HP and element
				// power 1.0 instead of 1500 and 15.0.
				info.count = 0;

				//ボスのHPストックを-1に
				ShootingInfo.bossHpStock--;

				//ボスの残り時間
				ShootingInfo.bossTime = 3600;

				//ボスのHP
				ShootingInfo.bossMaxHp = info.hp;

				//ボスのシールドフラグ
				ShootingInfo.shieldFlag = false;

				//ダメージ量
				info.iVal[(int)EnemyGameObjectInfoI.DAMAGE_POW] = 0;

				//SE再生カウンタ
				info.iVal[(int)EnemyGameObjectInfoI.SE_PLAY_COUNT] = 0;

				//前回のダメージ格納カウンタ
				info.iVal[(int)EnemyGameObjectInfoI.REMEMBER_DAMAGE_POW_COUNT] = 0;

				//前回のダメージ終了までのカウンタ
				info.iVal[(int)EnemyGameObjectInfoI.REMEMBER_DAMAGE_END_COUNT] = 0;

				//前回のダメージ量
				info.fVal[(int)EnemyGameObjectInfoF.REMEMBER_DAMAGE_POW] = 0;


				//爆破エフェクト
				EffectManager.effect(
					"boss_death_bef1",
					GameManager.x + info.pos.X, GameManager.y + info.pos.Y,
					0, new Vector3(0, 0, 0), new Vector3(0, 0F, 0), info
				);


				//SEを鳴らす
				SoundManager.playSE("zako_death", true);
				// Same two sounds as the first phase change.
				SoundManager.playSE("element_field_end2", true);


				// Options are killed after the boss's own effects are started, mirroring the first
				// phase.
				foreach (GameObjectInfo childInfo in info.children)
				{
					EffectManager.effect("soldier_option_del", GameManager.x + childInfo.pos.X, GameManager.y + childInfo.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
					GameObjectManager.death(childInfo);
				}
				// Empties the child list so the final branch finds no stale options.
				info.children.Clear();


				// The stock has dropped to 0, so the next call for this boss enters the final
				// branch.
				return false;

			}
			//終わりの時
			else
			{
				//クリア演出中
				if (ShootingInfo.clearCount > 0)
				{
					//カウントが8.0秒だったら
					if (ShootingInfo.clearCount == 60 * 8)
					{
						//最終爆発の衝撃ブラー
						ShootingInfo.shockBlurPow = 0.1f;
						// A nonzero control value with a 0.1 power starts the shock blur, centered
						// on the boss.
						ShootingInfo.shockBlurCtrl = 1;
						// The blur center is in screen space: the GameManager offset is added to
						// the boss position.
						ShootingInfo.shockBlurPosX = GameManager.x + info.pos.X;
						ShootingInfo.shockBlurPosY = GameManager.y + info.pos.Y;

						//SEを鳴らす
						SoundManager.playSE("boss_death_last", true);

						//画面を揺らす
						GameManager.shake(6, 20f, 60f, 5);

						//消えていい
						return true;
					}

					// While the clear countdown runs, every value other than 480 leaves the boss
					// in place and skips the whole death sequence below.
					return false;
				}



				//最後のエフェクト
				if (ShootingInfo.clearCount <= 0 && info.count % 30 == 0)
				{
					//SE
					SoundManager.playSE("boss_death_bef", true);
				}



				// Set either when the talk scene ends or when the explosion show ends without a
				// talk scene; it is checked once at the end of this call.
				bool finalBlast = false;
				//死亡時のエフェクト
				if (info.deathCount == 0)
				{
					// Done only on the first call of the death sequence, while deathCount is still
					// 0.
					info.iVal[(int)EnemyGameObjectInfoI.REVIVAL_WAIT_COUNTER] = 0;

					//移動タイプだったら動かないようにして停止させる
					MoverInfo.dispose(info.moverInfo);
					// The mover is disposed and dropped so the boss stays where it was defeated.
					info.moverInfo = null;
					// Together with the null mover, this stops any movement for the rest of the
					// sequence.
					info.movingFlag = false;

					//弾幕終了
					info.danmakuActionFirst = false;


					//敵を爆破エフェクト（外に広がっていくエフェクト）
					EffectManager.effect("boss_death_bef1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0F, 0), info);

					//SEを鳴らす
					SoundManager.playSE("element_field_end2", true);

					//放射型エフェクト
					info.oVal[1] = EffectManager.effect("boss_death_bef2", GameManager.x + info.pos.X, GameManager.y + info.pos.Y + 40, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);




					//ボス戦時
					if (ShootingInfo.bossTime > 0)
					{
                        //弾をエレメントに変換
                        int bCount = GameObjectManager.enemyBList.Count;
                        int bInd = 0;
                        long bPow = GameManager.getBossBulletPow();
                        for (int i = 0; i < bCount; i++)
                        {
                            //Shootingシーンでは、bombClearFlagはfalseになっている
                            if (GameObjectManager.enemyBList[bInd].bombClearFlag)
                            {
                                //エレメントストーン
								ElementStoneEffect.create(GameObjectManager.enemyBList[bInd].pos.X, GameObjectManager.enemyBList[bInd].pos.Y, bPow, true);

								//エレメントストーンカウンタ（エレメントストーン取得のカウント演出、ストーンカウンターをインクリメントする）
								ElementStoneCounterEffect.create(GameObjectManager.enemyBList[bInd].pos.X, GameObjectManager.enemyBList[bInd].pos.Y, bPow);
                                
                                //弾を削除
                                GameObjectManager.death(GameObjectManager.enemyBList[bInd]);
                            }
                            else
                            { 
                                //消す弾がなかったら、削除できないので次のインデックスへ
                                bInd++;
                            }
                        }
					}



					//スコア加算
					GameManager.score(info.score);


					//もう、敵の作成は行わない
					ShootingInfo.bossComboCounterStopFlag = true;

					
					//子供のオプションも死亡させる
					foreach (GameObjectInfo childInfo in info.children)
					{
						// Same removal effect as in the phase changes, one per option.
						EffectManager.effect("soldier_option_del", GameManager.x + childInfo.pos.X, GameManager.y + childInfo.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
						GameObjectManager.death(childInfo);
					}
					// Emptied so later calls with deathCount 0 would find no options to kill
					// twice.
					info.children.Clear();
				}



				//放射型のエフェクト破棄
				foreach (GameEffect effect in (GameEffect[])info.oVal[0])
				{
					//念のため、強制削除
					EffectManager.deleteEffect(effect, true);
				}



				//おしゃべり
				if (info.deathCount == -1)
				{
					// During the talk scene, bossTalk is called every time; its false result ends
					// the talk and triggers the final blast on this same call.
					if (!bossTalk())
					{
						finalBlast = true;
					}
				}



				//爆発演出
				if (info.deathCount != -1 && info.deathCount % 2 == 0)
				{
					// Each explosion point starts at the boss and is offset by randInt(350) - 175
					// horizontally and randInt(200) - 100 vertically. For example, a draw of 50
					// moves it 125 to the left.
					float x = info.pos.X, y = info.pos.Y;
					int baseX = 350, baseY = 200;


					x += Util.randInt(baseX) - baseX / 2;
					y += Util.randInt(baseY) - baseY / 2;



					//左端
					if (x < 480F / 48F)
					{
						// A point left of 10 (480 / 48) is pushed right by 175. This is a single
						// shift, not a clamp, so the result is not bounded.
						x += baseX / 2;
					}
					//右端
					if (x > 480F)
					{
						// A point past 480 is pulled left by 175.
						x -= baseX / 2;
					}
					//上端
					if (y < 480F / 48F)
					{
						// A point above 10 is pushed down by 100.
						y += baseY / 2;
					}
					//下端
					if (y > 560F)
					{
						// A point below 560 is pulled up by 100.
						y -= baseY / 2;
					}



					//エレメントストーン
					if (ShootingInfo.bossTime > 0)
					{
						// Only during the timed fight does each explosion also drop a stone.
						long pow = GameManager.getBossPow(info);
						if (pow <= 0)
						{
							// Raised to 1 so every stone carries some power even when getBossPow
							// returns zero or less.
							pow = 1;
						}
						ElementStoneEffect.create(x, y, pow, true);
						ElementStoneCounterEffect.create(x, y, pow);
					}


					//大爆発
					if ((info.deathCount) % 10 == 0)
					{
						//大爆発エフェクト
						EffectManager.effect("zako_death", GameManager.x + x, GameManager.y + y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);

						//SEを鳴らす
						SoundManager.playSE("zako_death", true);
					}
				}


				//演出が終了していたら
				if (info.deathCount != -1 && (info.deathCount) / 10 == 18)
				{
					//トークシーン
					if (ShootingInfo.bossTalk)
					{
						//おしゃべり
						ShootingInfo.bossTalkingFlag = true;
						// The talk after death uses the second script set and starts from script
						// index 0 with both characters cleared.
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

						ShootingInfo.bossTalkScriptIndex = 0;


						// -1 stops the deathCount increment and the explosion show; only the talk
						// branch above runs until bossTalk returns false.
						info.deathCount = -1;
					}
					else
					{
						// With no talk scene, the blast follows directly on the same call.
						// Counting calls, deathCount 0 through 180 give 91 explosion points and 19
						// large explosions (every tenth count).
						finalBlast = true;
					}
				}
				else if(info.deathCount != -1)
				{
					// Advances one step per call until deathCount / 10 reaches 18, i.e. deathCount
					// 180.
					info.deathCount++;
				}



				// The final blast removes the radial effect that was stored in oVal[1] when the
				// sequence began, then plays the big boss explosion.
				if (finalBlast)
				{
					//放射型エフェクト破棄
					foreach (GameEffect effect in (GameEffect[])info.oVal[1])
					{
						//念のため、強制削除
						EffectManager.deleteEffect(effect, true);
					}



					//大爆発
					EffectManager.effect("boss_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);

					//SEを鳴らす
					SoundManager.playSE("boss_death_power", true);


					//おしゃべり終了
					ShootingInfo.bossTalkingFlag = false;


					//クリア演出の時間
					ShootingInfo.clearCount = 60 * 10 + 50;


					// A second +10 to enemyBusterCount; in this branch it is granted here whether
					// or not bossTime is still positive.
					ShootingInfo.enemyBusterCount += 10;

					

					// clearCount is now 650, so the next call goes to the clear-countdown branch.
					// The boss is removed only when that count equals 480.
					return false;
				}






				// Keeps the boss during the explosion show or talk scene; only the clear-countdown
				// branch ever returns true.
				return false;
			}
		}
	}
}
