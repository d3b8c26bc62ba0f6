/*
 * Runs one tick of a boss enemy's behaviour and returns false on every path. Each call first
 * applies a small vertical bob. While the shared talk flags in ShootingInfo are set, it holds the
 * fight for a talk scene. It then spends the shared boss timer and runs one bullet pattern set
 * chosen by ShootingInfo.bossHpStock (0 to 4). All progress is kept in the GameObjectInfo slots:
 * iVal[6] is the sub-phase, info.count is reset here and compared with fixed thresholds, and the
 * other iVal, fVal and oVal entries are scratch values that each stock reuses with its own
 * meaning. Sub-phase changes always reset count to 0, because the next sub-phase keys its timeline
 * off count values starting at 1.
 */
using System;

namespace drarira.game_object
{
    public partial class EnemyGameObject : GameObject
	{
        /// <summary>
        /// Static per-tick handler for this boss. The info object carries all of its state between
        /// calls, and ShootingInfo carries the state shared with the talk and stage code. It
        /// returns false on every path.
        /// </summary>
        private static bool zero(GameObjectInfo info)
        {
			//特殊処理

			float swing = 0.03f;
			// fVal[6] is the bob phase, advanced 0.03 radians per call.
			info.fVal[6] += swing;
			// Y moves by the difference between 10*sin(phase) and 10*sin(previous phase), so the
			// summed offset stays within ±10 and never drifts. For example, the first step from
			// phase 0 to 0.03 adds about 0.30.
			info.pos.Y += (float)(10.0 * (Math.Sin(info.fVal[6]) - Math.Sin(info.fVal[6] - swing)));

			// The talk gate is only entered before the first talk has started (bossFirstFlag) or
			// while a talk is running (bossTalkingFlag). Once both flags are false, this whole
			// block is skipped on later ticks.
			if (drarira.shooting_info.ShootingInfo.bossFirstFlag || drarira.shooting_info.ShootingInfo.bossTalkingFlag)
			{
				// A deathCount of -1 bypasses the talk handling entirely and lets the boss go
				// straight to the timer and pattern code.
				if (info.deathCount != -1)
				{
					if (info.danmakuActionFirst)
					{
						// Waits until the entry movement has finished before the talk starts.
						// Until then the method returns early, so no pattern fires during the
						// approach.
						if (!info.movingFlag)
						{
							info.danmakuActionFirst = false;
							info.count = 0;
							// Switches from the first-time flag to the talking flag, so later
							// ticks go to the else branch that polls bossTalk.
							drarira.shooting_info.ShootingInfo.bossTalkingFlag = true;
							drarira.shooting_info.ShootingInfo.bossTalkScripts = drarira.shooting_info.ShootingInfo.bossTalkScripts1;
							drarira.shooting_info.ShootingInfo.bossFirstFlag = false;
							drarira.shooting_info.ShootingInfo.bossTalkEnemySubName = "闇の守護者";
							drarira.shooting_info.ShootingInfo.bossTalkEnemyName = "ゼーロ ルッキーニ";
							drarira.shooting_info.ShootingInfo.bossTalkEnemyNameColor = new Microsoft.Xna.Framework.Color(255, 255, 255, 255);
							// Clears the sub-phase and the three effect slots. Later stocks store
							// wing effects in oVal[0..2], so they start from null here.
							info.iVal[6] = 0;
							info.oVal[0] = null;
							info.oVal[1] = null;
							info.oVal[2] = null;

						}
						return false;
					}
					else
					{
						// bossTalk returning true means the talk is still running, and the method
						// returns early. Once it returns false, the talk state is torn down and
						// execution falls through into the timer and pattern code on the same
						// tick.
						if (!bossTalk())
						{
							drarira.shooting_info.ShootingInfo.bossTalkingFlag = false;
							// bounding.div is set to 2 only when the talk ends, and count restarts
							// so the first stock's pattern timeline begins fresh.
							info.bounding.div = 2;
							info.count = 0;
							drarira.shooting_info.ShootingInfo.bossComboCounterStopFlag = false;

						}
						else
						{
							return false;
                        }
                    }
				}
			}

			// In stock 0, a boss that has already timed out or lost all hp just idles here, and
			// bossTime is not spent further.
			if (drarira.shooting_info.ShootingInfo.bossHpStock == 0)
			{
                if (drarira.shooting_info.ShootingInfo.bossTime <= 0 || info.hp <= 0)
				{
					return false;
				}
			}

			// The shared timer loses one unit per call. When it reaches 0 or below, hp is forced
			// to -1, and that tick returns without firing.
			drarira.shooting_info.ShootingInfo.bossTime--;
			if (drarira.shooting_info.ShootingInfo.bossTime <= 0)
			{
				info.hp = -1;
				return false;
			}



            // Stock 4 pattern set. Unlike the other stocks, it starts as soon as movement stops,
            // with no wait for count to reach 60.
            if (drarira.shooting_info.ShootingInfo.bossHpStock == 4)
			{
				//第5形態(ラスト)
				if (info.danmakuActionFirst)
				{
					if (!info.movingFlag)
					{
						info.danmakuActionFirst = false;
						info.count = 0;
						info.iVal[6] = 0;
					}
				}
				else
				{
					// Sub-phase 0 is a charge-up. At count 1 it plays the charge effect and sound
					// and sets iVal[15]; at 80 a flash; at 100 a wing effect kept in oVal[0] and a
					// stage hook call; at 140 it moves to sub-phase 1.
					if (info.iVal[6] == 0)
					{
						if (info.count == 1)
						{
							drarira.effect.EffectManager.effect("tame", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
							drarira.sound.SoundManager.playSE("power_tame");

							info.iVal[15] = 1;
						}else if (info.count == 140)
						{
							info.count = 0;
							info.iVal[6]++;
							// Zeroes fVal[1] before sub-phase 1; the count-1 setup in sub-phase 1
							// then overwrites it.
							info.fVal[1] = 0;
						}

						if (info.count == 80)
						{
							drarira.effect.EffectManager.effect("zero_wing_flash", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0));
						}
						if (info.count == 100)
						{
							info.oVal[0] = drarira.effect.EffectManager.effect("zero_wing2", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);

							GameObjectManager.stageManager.hook("zeroBackChange");
						}

					}else if (info.iVal[6] == 1)
					{
						if (info.count == 1)
						{
							// fVal[1] and fVal[2] are the centre angles of two counter-rotating
							// rings. iVal[9] times the aimed spiral. fVal[3] is the spiral's
							// starting speed and fVal[4] its emitter angle. fVal[5]/iVal[5] hold
							// the ring firing interval, starting at 20.
							info.fVal[1] = 1.62f;
							info.fVal[2] = -1.62f;
							info.iVal[9] = 0;

							info.fVal[3] = 1.50f;
							info.fVal[4] = 0;
							info.fVal[5] = 20;
							info.iVal[5] = 20;
						}

						// The fractional interval shrinks by 0.0043103 per call, so its integer
						// copy drops by one roughly every 232 calls and the rings fire faster over
						// time.
						info.fVal[5] -= 0.0043103f;
						if (info.count % info.iVal[5] == 0)
						{
							// The new interval is read only when a ring fires, so any change takes
							// effect from the next volley.
							info.iVal[5] = (int)info.fVal[5];
							float angleRange = 360;
							int angleNum = 8;
							// Each volley turns the two rings 6.8 degrees in opposite directions.
							info.fVal[1] -= 6.8f;
							info.fVal[2] += 6.8f;

							drarira.sound.SoundManager.playSE("bullet3");

							// The ring runs from centre-180 to centre+180 in 8 steps of 360/7
							// (about 51.4 degrees). Its first and last bullets therefore point the
							// same way. For example, with centre -5.18 the angles run -185.18,
							// -133.75 and so on up to 174.82.
							float a = info.fVal[1] - angleRange / 2;
							for (int i = 0; i < angleNum; i++)
							{
								float angle = a + angleRange / (angleNum - 1) * i;
								// Each bullet spawns 40 units out from the boss along its own
								// direction of travel, so the ring appears as a circle around the
								// body.
								float x = 40.0f * (float)Math.Cos(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.X;
								float y = 40.0f * (float)Math.Sin(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.Y;

								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									x, y,
									drarira.game_object.mover.d2.BasicMover.create(angle, 1.8f),
									"vb2_purple");
							}

							// The second ring uses the mirrored centre fVal[2], so the two rings
							// spin against each other.
							a = info.fVal[2] - angleRange / 2;
							for (int i = 0; i < angleNum; i++)
							{
								float angle = a + angleRange / (angleNum - 1) * i;
								float x = 40.0f * (float)Math.Cos(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.X;
								float y = 40.0f * (float)Math.Sin(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.Y;

								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									x, y,
									drarira.game_object.mover.d2.BasicMover.create(angle, 1.8f),
									"vb2_red");
							}
						}

						// iVal[9] runs a 555-call cycle: a small charge at 400, a spiral from 490
						// to 550, and a reset at 555.
						info.iVal[9]++;
						if (info.iVal[9] == 400)
						{
							drarira.effect.EffectManager.effect("small_tame", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
							drarira.sound.SoundManager.playSE("power_tame");
						}else if (info.iVal[9] >= 490 && info.iVal[9] <= 550)
						{
							if (info.iVal[9] % 2 == 0)
							{
								drarira.sound.SoundManager.playSE("bullet2");
							}
							// The emitter sits on a 100-unit circle around the boss and advances
							// 12.3 degrees per call. Each bullet is aimed at the player from that
							// emitter point. Over the 61 calls from 490 to 550, the start speed
							// rises from 1.50 to about 7.8.
							float r = 100.0f;
							float angle = info.fVal[4];
							float x = r * (float)Math.Cos(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.X;
							float y = r * (float)Math.Sin(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.Y;
							BasicBullet.create(
								GameObjectManager.createEnemyBInfo(),
								x, y,
								drarira.game_object.mover.d2.BasicMover.create(drarira.util.Util.toDegrees(x, y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), info.fVal[3], 0.05f, info.fVal[3] + 2), "mb1_blue");
							info.fVal[4] += 12.3f;
							info.fVal[3] += 0.105f;
						}else if (info.iVal[9] == 555)
						{
							// Only the speed is reset here. fVal[4] keeps its angle, so the next
							// spiral starts where the last one stopped.
							info.iVal[9] = 0;
							info.fVal[3] = 1.50f;
						}
					}
				}
			}
			else if (drarira.shooting_info.ShootingInfo.bossHpStock == 3)
			{
				//第4形態
				if (info.danmakuActionFirst)
				{
					// Stocks 3, 2, 1 and 0 wait for both the end of movement and count 60 before
					// starting.
					if (!info.movingFlag && info.count >= 60)
					{
						info.danmakuActionFirst = false;
						info.count = 0;
						info.iVal[6] = 0;
						// An iVal[7] of -1 means no burst pattern is selected, so none of the
						// sub-phase 1 pattern branches match.
						info.iVal[7] = -1;
					}
				}
				else
				{
                    // Charge-up lasting 120 count values, then sub-phase 1.
                    if (info.iVal[6] == 0)
					{
						if (info.count == 1)
						{
							drarira.effect.EffectManager.effect("tame", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
							drarira.sound.SoundManager.playSE("power_tame");
						}else if (info.count == 120)
						{
							info.count = 0;
							info.iVal[6]++;
							info.iVal[7] = -1;
							info.iVal[8] = 0;
						}
					}else if (info.iVal[6] == 1)
					{
						// nextBullet, when set, makes the boss move to a new spot at the end of
						// this tick. It is set for the first burst and for each repeat.
						bool nextBullet = false;

						// At count 1 the burst pattern and the repeat count are drawn once. Count
						// is not reset between repeats, so every repeat uses the same pattern.
						if (info.count == 1)//タイミングごとにパターン決まる
						{
							nextBullet = true;
							info.iVal[7] = drarira.util.Util.randInt(2);
							info.iVal[8] = drarira.util.Util.randInt(3) + 2;
							info.iVal[9] = 0;
						}
						
						if(info.iVal[7] == 0)
						{
							// Pattern 0 fires a volley every 10 ticks while iVal[9] is 0 to 60,
							// for 7 volleys. Each volley is 20 bullets aimed at the player, with
							// speeds falling from 14 by 0.7 steps to 0.7, so they spread out along
							// a line.
							if (info.iVal[9] >= 0 && info.iVal[9] <= 60)
							{
								if (info.iVal[9] % 10 == 0)
								{
									drarira.sound.SoundManager.playSE("bullet2");

									float tmpAngle = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
									float speed = 14.0f;
									
									for (int i = 0; i < 20; i++)
									{
										BasicBullet.create(
											GameObjectManager.createEnemyBInfo(),
											info.pos.X, info.pos.Y,
											drarira.game_object.mover.d2.BasicMover.create(tmpAngle, speed, 0.01f, speed + 2), "mb1_blue");

										speed -= 0.7f;
									}
								}
							}
							info.iVal[9] += 1;
						}
						else if (info.iVal[7] == 1)//散弾
						{
							// Pattern 1 resets the two ring centres at its first tick. It then
							// fires 7 volleys of two 12-bullet rings, stepped 360/11 degrees
							// apart.
							if (info.iVal[9] == 0)
							{
								info.fVal[1] = 1.62f;
								info.fVal[2] = -1.62f;
							}
							if (info.iVal[9] >= 0 && info.iVal[9] <= 60)
							{
								if (info.iVal[9] % 10 == 0)
								{
									float angleRange = 360;
									int angleNum = 12;

									// iVal[15] holds the side chosen by the last move (1 or 2). It
									// decides which way both ring centres turn, 1.8 degrees per
									// volley.
									if (info.iVal[15] == 1)
									{
										info.fVal[1] += 1.80f;
										info.fVal[2] -= 1.80f;
									}
									else
                                    {
										info.fVal[1] -= 1.80f;
										info.fVal[2] += 1.80f;
                                    }

									drarira.sound.SoundManager.playSE("bullet2");

									float a = info.fVal[1] - angleRange / 2;
									for (int i = 0; i < angleNum; i++)
									{
										BasicBullet.create(
											GameObjectManager.createEnemyBInfo(),
											info.pos.X, info.pos.Y,
											drarira.game_object.mover.d2.BasicMover.create(a + angleRange / (angleNum - 1) * i, 6), "mb2_orange");
									}

									a = info.fVal[2] - angleRange / 2;
									for (int i = 0; i < angleNum; i++)
									{
										BasicBullet.create(
											GameObjectManager.createEnemyBInfo(),
											info.pos.X, info.pos.Y,
											drarira.game_object.mover.d2.BasicMover.create(a + angleRange / (angleNum - 1) * i, 6), "mb2_purple");
									}
								}
							}
							info.iVal[9] += 1;
						}
						else if (info.iVal[7] == 2)//波形
						{
							// Pattern 2 aims at the player at its second tick. From 5 to 25 it
							// fires a 6-bullet fan every tick, spread over 120 degrees in
							// 24-degree steps.
							if (info.iVal[9] == 1)
							{

								info.fVal[1] = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
								info.fVal[2] = 2.50f;
							}
							if (info.iVal[9] >= 5 && info.iVal[9] <= 25)
							{
								drarira.sound.SoundManager.playSE("bullet2");
								float angleRange = 120;
								int angleNum = 6;

								float a = info.fVal[1] - angleRange / 2;
								float speed = info.fVal[2];
								for (int i = 0; i < angleNum; i++)
								{
									BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										info.pos.X, info.pos.Y,
										drarira.game_object.mover.d2.BasicMover.create(a + angleRange / (angleNum - 1) * i, speed, 0.01f, speed + 2.50f), "mb1_blue");
								}

								// The fan centre sweeps 2 degrees per tick in the direction set by
								// iVal[15], and the speed grows by 0.2 per fan.
								if (info.iVal[15] == 1)
								{
									info.fVal[1] += 2.0f;
								}
								else
								{
									info.fVal[1] -= 2.0f;
								}
								info.fVal[2] += 0.2f;
							}
							info.iVal[9] += 1;
						}

						// Bursts normally end at iVal[9] 80, and the last remaining one ends at
						// 60. For example, with iVal[8] = 3: at 80 it drops to 2 and repeats, at
						// 80 it drops to 1 and repeats, then at 60 it drops to 0 and the stock
						// moves to sub-phase 2.
						if ((info.iVal[9] == 80 && info.iVal[8] > 1) || (info.iVal[9] == 60 && info.iVal[8] == 1))//タイミングごとの弾幕繰り返し
						{
							info.iVal[8]--;
							if (info.iVal[8] > 0)
							{
								info.iVal[9] = 0;
								nextBullet = true;
							}
							else
							{
								//Ⅱ形態移行
								info.iVal[6] = 2;
								// Count restarts so sub-phase 2 can time its charge and its
								// pattern pick.
								info.count = 0;
								info.iVal[7] = -1;
							}
						}


						if (nextBullet)
						{
							// The current mover is disposed before a new one is assigned, and
							// movingFlag is raised for the trip.
							drarira.game_object.mover.MoverInfo.dispose(info.moverInfo);
							info.movingFlag = true;
							float x = 0;
							float y = 0;
							float speed = 0.0f;
							// The target depends on where the boss is. Left of 150 it picks a
							// point to the right and sets iVal[15] to 1; right of 350 it picks a
							// point to the left and sets 2; in the middle one of two targets is
							// drawn. This side value later steers the sweeps in patterns 1 and 2.
							if (info.pos.X < 150f)
							{
								if (drarira.util.Util.randInt(1) == 0)
								{
									x = 380f;
									y = 250f;
									speed = 7;
                                }
                                else
                                {
									x = 230f;
									y = 150f;
									speed = 5;
                                }


								info.iVal[15] = 1;
							}else if (info.pos.X > 350f)
                            {
								if (drarira.util.Util.randInt(1) == 0)
								{
									x = 220f;
									y = 200f;
									speed = 5;
                                }
                                else
                                {
									x = 140f;
									y = 130f;
									speed = 7;
                                }

								info.iVal[15] = 2;
							}else
                            {
								if (drarira.util.Util.randInt(1) == 0)
								{
									x = 360f;
									y = 190f;
									speed = 5;

									info.iVal[15] = 1;
								}
								else
								{
									x = 100f;
									y = 270f;
									speed = 5;

									info.iVal[15] = 2;
								}
							}

							// The mover heads from the current position toward the target, at the
							// angle from Util.toDegrees. Its last argument is the straight-line
							// distance to the target.
							info.moverInfo = drarira.game_object.mover.MoverInfo.setMoverInfo(
								 drarira.game_object.mover.d2.BasicMover.create(
									 drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, x, y),
									 speed,
									 -0.08f,
									 2,
									 2,
									 drarira.util.Util.length(info.pos.X, info.pos.Y, x, y)),
								 info);
						}
					}else if (info.iVal[6] == 2)
					{
						// Sub-phase 2 charges at count 1 and clears the pattern. At count 80 it
						// draws a new pattern and restarts iVal[9].
						if (info.count == 1)
						{
							drarira.effect.EffectManager.effect("small_tame", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
							drarira.sound.SoundManager.playSE("power_tame");


							info.iVal[7] = -1;
						}

						if (info.count == 80)
						{
							info.iVal[7] = drarira.util.Util.randInt(3);

							info.iVal[9] = 0;
						}

						// Pattern 0 fires only at its first tick: 10 pairs of YamiRotBullet at 72
						// + 36*i degrees, so every 36-degree direction is used once per pair
						// member.
						if (info.iVal[7] == 0)
						{
							if (info.iVal[9] == 0)
							{
								drarira.sound.SoundManager.playSE("mikado_freese");

								float angleRange = 360.0f / 5;
								for (int i = 0; i < 10; i++)
								{
									//生成部分
									YamiRotBullet.create(info.pos.X, info.pos.Y, angleRange + 36 * i, true, 0);
									YamiRotBullet.create(info.pos.X, info.pos.Y, angleRange + 36 * i, false, 1);
								}
							}
						}else if (info.iVal[7] == 1)
						{
							if (info.iVal[9] == 0)
							{
								// Pattern 1 takes its start angle and step from the boss's side of
								// x = 240: 220 degrees stepping -15 on the left, 320 stepping +15
								// on the right.
								if (info.pos.X < 240)
								{
									info.fVal[1] = 220;
									info.fVal[2] = -15;
								}
                                else
                                {
									info.fVal[1] = 320;
									info.fVal[2] = 15;
								}

								info.fVal[3] = 5;
							}

							if (info.iVal[9] >= 0 && info.iVal[9] <= 40)
							{
								if (info.iVal[9] % 2 == 0)
								{
									drarira.sound.SoundManager.playSE("bullet2");

									// The spawn radius starts at 5 and grows 5 per shot, over 21
									// shots every second tick, so the chain spirals outward to a
									// radius of 105. Each bullet is given its spawn angle plus
									// 180.
									float r = info.fVal[3];
									float angle = info.fVal[1];
									float x = r * (float)Math.Cos(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.X;
									float y = r * (float)Math.Sin(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.Y;

									YamiRotBullet.create(x, y, info.fVal[1] + 180, !(info.pos.X < 240), 2);

									info.fVal[1] += info.fVal[2];
									info.fVal[3] += 5;
								}
							}
						}else if (info.iVal[7] == 2)
						{
							if (info.iVal[9] >= 0 && info.iVal[9] <= 15)
							{
								if (info.iVal[9] % 5 == 0)
								{
									// Pattern 2 spawns every 5 ticks from 0 to 15, so n runs 0 to
									// 3. Each spawn places six summons, in three rows mirrored
									// about x 240, that move 50 outward per step. At n = 3 the
									// left column sits at x 70, 60 and 50 and the right at 410,
									// 420 and 430.
									int n = info.iVal[9] / 5;

									ZeroSamonZako.create(220 - 50 * n, 220, 1);
									ZeroSamonZako.create(210 - 50 * n, 170, 1);
									ZeroSamonZako.create(200 - 50 * n, 120, 1);

									ZeroSamonZako.create(260 + 50 * n, 220, 1);
									ZeroSamonZako.create(270 + 50 * n, 170, 1);
									ZeroSamonZako.create(280 + 50 * n, 120, 1);
								}
							}
						}else if (info.iVal[7] == 3)
						{
							if (info.iVal[9] >= 0 && info.iVal[9] <= 180)
							{
								if (info.iVal[9] % 8 == 0)
								{
									// Pattern 3 places one summon every 8 ticks, from 0 to 176, at
									// a random point with x between 50 and 430 and y between 50
									// and 100.
									ZeroSamonZako.create(drarira.util.Util.randFloat(50, 430), drarira.util.Util.randFloat(50, 100), 2);
								}
							}
						}

						// This tick counter never stops. It is zeroed when the pattern is picked
						// at count 80, so sub-phase 1 (with a new move and bursts) resumes about
						// 180 ticks later.
						info.iVal[9]++;
						if (info.iVal[9] == 180)
						{
							info.iVal[6] = 1;
							info.count = 0;
						}
					}
				}
			}
			else if (drarira.shooting_info.ShootingInfo.bossHpStock == 2)
			{
				//第3形態
				if (info.danmakuActionFirst)
				{
					// Stock 2 pattern set.
					if (!info.movingFlag && info.count >= 60)
					{
						info.danmakuActionFirst = false;
						info.count = 0;
						info.iVal[6] = 0;
						info.iVal[7] = -1;
					}
				}
				else
				{
					if (info.iVal[6] == 0)
					{
						if (info.count == 1)
						{
							drarira.effect.EffectManager.effect("tame", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
							drarira.sound.SoundManager.playSE("power_tame");
						}else if (info.count == 140)
						{
							// At count 140, five countdown timers are loaded with staggered first
							// delays, and the sweep, sine and spiral angles are seeded.
							info.count = 0;
							info.iVal[6]++;
							info.fVal[1] = 220;
							info.fVal[2] = 320;

							info.fVal[5] = 0.4f;

							info.iVal[7] = 30;
							info.iVal[8] = 60;
							info.iVal[9] = 200;
							info.iVal[10] = 150;
							info.iVal[11] = 800;

							info.fVal[8] = 0;
						}

						if (info.count == 80)
						{
							drarira.effect.EffectManager.effect("zero_wing_flash", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0));
						}
						if (info.count == 100)
						{
							info.iVal[15] = 1;

							// Two wing effects are kept in oVal[1] and oVal[2], and three mirrored
							// pairs of ZeroWing objects are created at fixed offsets from the
							// boss, passing info as the last argument.
							info.oVal[1] = drarira.effect.EffectManager.effect("zero_wing", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
							info.oVal[2] = drarira.effect.EffectManager.effect("zero_wing", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);

							ZeroWing.create(-160, -60, 70, info);
							ZeroWing.create(160, -60, 70, info);

							ZeroWing.create(-50, -10, 25, info);
							ZeroWing.create(50, -10, 25, info);

							ZeroWing.create(-100, 30, 40, info);
							ZeroWing.create(100, 30, 40, info);
						}

					}else if (info.iVal[6] == 1)
					{

						//特殊な展開
						info.iVal[9]--;
						// Each timer below counts down once per tick and acts when it reaches 0 or
						// less. iVal[9] drives a twin red stream fired from points 45 units either
						// side of the boss.
						if (info.iVal[9] <= 0)
						{
							float x1 = info.pos.X - 45;
							float y1 = info.pos.Y + 10;
							float x2 = info.pos.X + 45;
							float y2 = info.pos.Y + 10;

							// The aim is fixed once, at 0. Bullets fire on even values down to
							// -16, which is 9 pairs.
							if (info.iVal[9] == 0)
							{
								drarira.sound.SoundManager.playSE("bullet1");
								info.fVal[3] = drarira.util.Util.toDegrees(x1, y1, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
								info.fVal[4] = drarira.util.Util.toDegrees(x2, y2, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
							}

							if (info.iVal[9] % 2 == 0)
							{
								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									x1, y1,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[3], 6.0f), "vb1_red"
									);

								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									x2, y2,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[4], 6.0f), "vb1_red"
									);
							}

							if (info.iVal[9] == -16)
							{
								// The reload shrinks as count grows, and count is never reset in
								// this sub-phase. At count 1000 it is 180 - 31.79, truncated to
								// 148.
								info.iVal[9] = (int)(180 - 0.031791907f * info.count);
							}
						}


						info.iVal[7]--;
						if (info.iVal[7] <= 0)
						{
							drarira.sound.SoundManager.playSE("bullet3");
							// Two orange bullets from 100 units either side and 35 below, each
							// aimed at the player with up to 30 degrees of random error.
							float x = info.pos.X - 100f;
							float y = info.pos.Y + 35;
							BasicBullet.create(
								GameObjectManager.createEnemyBInfo(),
								x, y,
								drarira.game_object.mover.d2.BasicMover.create(drarira.util.Util.toDegrees(x, y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + drarira.util.Util.randFloat(-30f, 30f), 1.50f), "vb2_orange"
								);

							x = info.pos.X + 100f;
							y = info.pos.Y + 35;
							BasicBullet.create(
								GameObjectManager.createEnemyBInfo(),
								x, y,
								drarira.game_object.mover.d2.BasicMover.create(drarira.util.Util.toDegrees(x, y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + drarira.util.Util.randFloat(-30f, 30f), 1.50f), "vb2_orange"
								);

							// The reload is 15 - 0.00318*count, truncated: 11 at count 1000. Once
							// count passes about 4718 the reload is 0 or less, and this pair fires
							// every tick.
							info.iVal[7] = (int)(15 - 0.0031791907f * info.count);
						}

						info.iVal[8]--;
						if (info.iVal[8] <= 0)
						{
							// Two blue bullets from emitters 160 units out and 40 above. Their
							// angles start at 220 and 320 and move apart by 16.35 degrees per
							// shot.
							float x = info.pos.X - 160f;
							float y = info.pos.Y - 40f;
							BasicBullet.create(
								GameObjectManager.createEnemyBInfo(),
								x, y,
								drarira.game_object.mover.d2.BasicMover.create(info.fVal[1], 2.5f), "mb2_blue"
								);

							x = info.pos.X + 160f;
							y = info.pos.Y - 40f;
							BasicBullet.create(
								GameObjectManager.createEnemyBInfo(),
								x, y,
								drarira.game_object.mover.d2.BasicMover.create(info.fVal[2], 2.5f), "mb2_blue"
								);

							info.fVal[1] -= 16.35f;
							info.fVal[2] += 16.35f;

							// The reload is 20 - 0.0052*count, truncated: 14 at count 1000.
							info.iVal[8] = (int)(20 - 0.005202312f * info.count);
						}

						info.iVal[10]--;
						if (info.iVal[10] <= 0)
						{
							drarira.sound.SoundManager.playSE("bullet2");
							float areaAngle = 45;
							int n = 8;
							// The fan centre swings between 50 and 130 degrees as 90 +
							// 40*sin(fVal[5]). The phase moves 0.1 per fan, so a full swing takes
							// about 63 fans, each 20 ticks apart.
							float sinFunctionForAngle = (float)(40 * Math.Sin(info.fVal[5])) + 90;
							float angleMin = sinFunctionForAngle - areaAngle / 2 + (areaAngle / (n - 1) / 2); //今回は2本あわせて1発なので半分に

							// Seven bullets spaced 45/7 (about 6.43) degrees apart, starting half
							// a step in from the edge, so they sit symmetrically within ±19.3
							// degrees of the centre.
							for (int i = 0; i < n - 1; i++)
							{
								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X, info.pos.Y,
									drarira.game_object.mover.d2.BasicMover.create(angleMin + (areaAngle / (n - 1) * i), 2.50f), "vb1_blue"
									);
							}

							info.fVal[5] += 0.1f;

							info.iVal[10] = 20;
						}

						info.iVal[11]--;
						if (info.iVal[11] <= 0)
						{

							// The spiral timer charges at 0 and resets the spiral speed to 1.50.
							// From -90 to -150 it fires the same aimed spiral as stock 4, from a
							// 100-unit circle. At -150 it reloads to 400, and fVal[8] keeps its
							// angle between spirals.
							if (info.iVal[11] == 0)
							{
								drarira.effect.EffectManager.effect("small_tame", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
								drarira.sound.SoundManager.playSE("power_tame");

								info.fVal[7] = 1.50f;
							}

							if(info.iVal[11] <= -90 && info.iVal[11] >= -150)
                            {
								if (info.iVal[11] % 2 == 0)
								{
									drarira.sound.SoundManager.playSE("bullet2");
								}
								float r = 100.0f;
								float angle = info.fVal[8];
								float x = r * (float)Math.Cos(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.X;
								float y = r * (float)Math.Sin(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.Y;
								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									x, y,
									drarira.game_object.mover.d2.BasicMover.create(drarira.util.Util.toDegrees(x, y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), info.fVal[7], 0.05f, info.fVal[7] + 2), "mb1_blue");
								info.fVal[8] += 12.3f;
								info.fVal[7] += 0.105f;
							}

							if (info.iVal[11] == -150)
                            {
								info.iVal[11] = 400;
                            }
						}
					}
				}
			}
			else if (drarira.shooting_info.ShootingInfo.bossHpStock == 1)
			{
				//第2形態
				if (info.danmakuActionFirst)
				{
					// Stock 1 pattern set.
					if (!info.movingFlag && info.count >= 60)
					{
						info.danmakuActionFirst = false;
						info.count = 0;
						info.iVal[6] = 0;
					}
				}
				else
				{

					// Charge-up lasting 120 count values, then sub-phase 1.
					if (info.iVal[6] == 0)
					{
						if (info.count == 1)
						{
							drarira.effect.EffectManager.effect("tame", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
							drarira.sound.SoundManager.playSE("power_tame");
						}else if (info.count == 120)
						{
							info.count = 0;
							info.iVal[6] += 1;
						}
					}
					else if (info.iVal[6] == 1)
					{
						if (info.count == 1)
						{
							// Base angles for the rapid-fire streams that run from count 500 to
							// 600.
							info.fVal[3] = 260;
							info.fVal[4] = 280;
						}

						//左から、左方向に向かって発射
						int start;
						int time;
						start = 10;
						time = 150;

						if (info.count >= start && info.count <= start + time)
						{
							if (info.count == start)
							{
								info.fVal[1] = 220;
								drarira.sound.SoundManager.playSE("bullet1");
							}
							// Every second count value, three streams fire at the sweep angle ±35.
							// The middle stream stops 25 values before the window ends and the
							// third stream 50 before, so the first stream's 160 ends at 160 while
							// its others stop at 135 and 110.
							if (info.count % 2 == 0)
							{
								GameObjectInfo ei = BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X - 160, info.pos.Y - 40,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[1] + 35, 2.0f), "mb1_red"
									);
								ei.image.addMode = true;
								if (info.count <= start + time - 25)
								{
									ei = BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										info.pos.X - 160, info.pos.Y - 40,
										drarira.game_object.mover.d2.BasicMover.create(info.fVal[1], 2.0f), "mb1_red"
										);
									ei.image.addMode = true;
								}
								if (info.count <= start + time - 50)
								{
									ei = BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										info.pos.X - 160, info.pos.Y - 40,
										drarira.game_object.mover.d2.BasicMover.create(info.fVal[1] - 35, 2.0f), "mb1_red"
										);
									ei.image.addMode = true;
								}
							}
							// The angle moves 190/150 (about 1.27) degrees per tick, or about 191
							// degrees over the 151-tick window.
							info.fVal[1] -= 190.0f / time;
						}

						//右から、右方向に発射
						start = 100;
						time = 150;

						if (info.count >= start && info.count <= start + time)
						{
							if (info.count == start)
							{
								info.fVal[2] = 320;
								drarira.sound.SoundManager.playSE("bullet1");
							}
							if (info.count % 2 == 0)
							{
								GameObjectInfo ei = BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X + 160, info.pos.Y - 40,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[2] - 35, 2.0f), "mb1_red"
									);
								ei.image.addMode = true;
								if (info.count <= start + time - 25)
								{
									ei = BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										info.pos.X + 160, info.pos.Y - 40,
										drarira.game_object.mover.d2.BasicMover.create(info.fVal[2], 2.0f), "mb1_red"
										);
									ei.image.addMode = true;
								}
								if (info.count <= start + time - 50)
								{
									ei = BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										info.pos.X + 160, info.pos.Y - 40,
										drarira.game_object.mover.d2.BasicMover.create(info.fVal[2] + 35, 2.0f), "mb1_red"
										);
									ei.image.addMode = true;
								}
							}
							// The right-hand sweep moves its angle the other way, so the two sides
							// mirror each other.
							info.fVal[2] += 190.0f / time;
						}


						//左から、右方向に発射
						start = 190;
						time = 150;

						if (info.count >= start && info.count <= start + time)
						{
							if (info.count == start)
							{
								info.fVal[1] = 220;
								drarira.sound.SoundManager.playSE("bullet1");
							}
							if (info.count % 2 == 0)
							{
								GameObjectInfo ei = BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X - 160, info.pos.Y - 40,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[1] + 35, 2.0f), "mb1_red"
									);
								ei.image.addMode = true;
								if (info.count <= start + time - 25)
								{
									ei = BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										info.pos.X - 160, info.pos.Y - 40,
										drarira.game_object.mover.d2.BasicMover.create(info.fVal[1], 2.0f), "mb1_red"
										);
									ei.image.addMode = true;
								}
								if (info.count <= start + time - 50)
								{
									ei = BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										info.pos.X - 160, info.pos.Y - 40,
										drarira.game_object.mover.d2.BasicMover.create(info.fVal[1] - 35, 2.0f), "mb1_red"
										);
									ei.image.addMode = true;
								}
							}
							info.fVal[1] -= 190.0f / time;
						}


						//右から、左方向に発射
						start = 280;
						time = 150;

						if (info.count >= start && info.count <= start + time)
						{
							if (info.count == start)
							{
								info.fVal[2] = 320;
								drarira.sound.SoundManager.playSE("bullet1");
							}
							if (info.count % 2 == 0)
							{
								GameObjectInfo ei = BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X + 160, info.pos.Y - 40,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[2] - 35, 2.0f), "mb1_red"
									);
								ei.image.addMode = true;
								if (info.count <= start + time - 25)
								{
									ei = BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										info.pos.X + 160, info.pos.Y - 40,
										drarira.game_object.mover.d2.BasicMover.create(info.fVal[2], 2.0f), "mb1_red"
										);
									ei.image.addMode = true;
								}
								if (info.count <= start + time - 50)
								{
									ei = BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										info.pos.X + 160, info.pos.Y - 40,
										drarira.game_object.mover.d2.BasicMover.create(info.fVal[2] + 35, 2.0f), "mb1_red"
										);
									ei.image.addMode = true;
								}
							}
							info.fVal[2] += 190.0f / time;
						}

						//全方向に拡散しつつ渦巻く弾幕
						if (info.count >= 1 && info.count <= 430)
						{
							// Volleys fire at count 40, 80 and so on up to 400. When count/40 is
							// even, 16 clusters sit every 24 degrees from -90 to 270. When it is
							// odd, 15 clusters are shifted by 12 degrees, so consecutive volleys
							// fill each other's gaps.
							if (info.count % 40 == 0)
							{
								drarira.sound.SoundManager.playSE("bullet2");
								float angleRange = 360;
								int angleNum = 16;

                                if (info.count / 40 % 2 == 0)
                                {
									float angleMin = 90 - angleRange / 2;


									for (int i = 0; i < angleNum; i++)
									{

										float tmpAngleMin = angleMin + angleRange / (angleNum - 1) * i;
										// Each cluster is 5 bullets at -4, -2, 0, +2 and +4
										// degrees around its direction.
										for (int j = 0; j < 5; j++)
										{
											BasicBullet.create(
												GameObjectManager.createEnemyBInfo(),
												info.pos.X, info.pos.Y,
												drarira.game_object.mover.d2.BasicMover.create(tmpAngleMin - 4 + (j*2), 2), "mb1_blue"
												);
										}
									}
								}
                                else
                                {
									float angleMin = 90 - angleRange / 2 + (angleRange / (angleNum - 1) / 2);

									for (int i = 0; i < angleNum - 1; i++)
									{
										float tmpAngleMin = angleMin + angleRange / (angleNum - 1) * i;
										for (int j = 0; j < 5; j++)
										{
											BasicBullet.create(
												GameObjectManager.createEnemyBInfo(),
												info.pos.X, info.pos.Y,
												drarira.game_object.mover.d2.BasicMover.create(tmpAngleMin - 4 + (j * 2), 2), "mb1_blue"
												);
										}
									}
								}
							}
						}


						//曲がる赤とピンク弾
						if (info.count >= 1 && info.count <= 530)
						{
							if (info.count % 60 == 0)
							{
								drarira.sound.SoundManager.playSE("bullet3");

								// Every 60 count values (60 to 480), two KakuKakuBullets spawn
								// mirrored at a random 90 to 190 units either side of the boss.
								float x = drarira.util.Util.randFloat(90, 190);
								float y = info.pos.Y;
								// Angle 90 points toward larger Y under the cos/sin convention
								// used throughout. It is chosen when the player is below the boss;
								// otherwise 270 is used.
								int playerY = (info.pos.Y < GameObjectManager.player.pos.Y) ? 90 : 270;
								KakuKakuBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X + x, y, playerY, 1, 0.03f, 3, true, 1);
								KakuKakuBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X - x, y, playerY, 1, 0.03f, 3, true, 1);
							}
						}


						//連射系弾
						if(info.count >= 500 && info.count <= 600)
						{
							// From 500 to 600 both emitters fire three streams every 5 ticks, 21
							// volleys. The base angles start at 260 and 280 and cross each other,
							// moving 2.1 degrees per tick.
							if (info.count % 5 == 0)
							{
								drarira.sound.SoundManager.playSE("bullet2");
								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X - 100, info.pos.Y + 35,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[3], 1, 0.05f, 6), "mb1_blue"
									);
								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X - 100, info.pos.Y + 35,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[3] + 35, 1, 0.05f, 6), "mb1_blue"
									);
								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X - 100, info.pos.Y + 35,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[3] - 35, 1, 0.05f, 6), "mb1_blue"
									);

								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X + 100, info.pos.Y + 35,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[4], 1, 0.05f, 6), "mb1_blue"
									);
								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X + 100, info.pos.Y + 35,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[4] + 35, 1, 0.05f, 6), "mb1_blue"
									);
								BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X + 100, info.pos.Y + 35,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[4] - 35, 1, 0.05f, 6), "mb1_blue"
									);
							}
							info.fVal[3] += 2.1f;
							info.fVal[4] -= 2.1f;

						}

						// At count 620 the stock moves to sub-phase 2, which later loops back to
						// sub-phase 0.
						if (info.count == 620)
						{
							info.iVal[6]++;
							info.count = 0;
						}
					}
					else if (info.iVal[6] == 2)
					{
						if (info.count == 1)
						{
							// iVal[7] and iVal[8] remember the last laser slot used on the left
							// and right sides. iVal[9] times the double rings, and fVal[3] is the
							// ring base angle.
							info.iVal[7] = 0;
							info.iVal[8] = 0;
							info.iVal[9] = 0;

							info.fVal[3] = 85;
						}

						// The KakuKakuBullet pairs speed up in three stages: every 40 count values
						// up to 1100 (27 pairs), every 20 up to 1300 (10), and every 10 up to 1520
						// (22).
						if (info.count >= 1 && info.count <= 1100)
						{
							if (info.count % 40 == 0)
							{
								drarira.sound.SoundManager.playSE("bullet3");

								float x = drarira.util.Util.randFloat(90, 190);
								float y = info.pos.Y;
								int playerY = (info.pos.Y < GameObjectManager.player.pos.Y) ? 90 : 270;
								KakuKakuBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X + x, y, playerY, 1, 0.05f, 4, true, 1);
								KakuKakuBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X - x, y, playerY, 1, 0.05f, 4, true, 1);
							}
						}else if (info.count >= 1101 && info.count <= 1300)
						{
							if (info.count % 20 == 0)
							{
								drarira.sound.SoundManager.playSE("bullet3");

								float x = drarira.util.Util.randFloat(90, 190);
								float y = info.pos.Y;
								int playerY = (info.pos.Y < GameObjectManager.player.pos.Y) ? 90 : 270;
								KakuKakuBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X + x, y, playerY, 1, 0.05f, 4, true, 1);
								KakuKakuBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X - x, y, playerY, 1, 0.05f, 4, true, 1);
							}
						} else if (info.count >= 1301 && info.count <= 1520)
						{
							if (info.count % 10 == 0)
							{
								drarira.sound.SoundManager.playSE("bullet3");

								float x = drarira.util.Util.randFloat(90, 190);
								float y = info.pos.Y;
								int playerY = (info.pos.Y < GameObjectManager.player.pos.Y) ? 90 : 270;
								KakuKakuBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X + x, y, playerY, 1, 0.05f, 4, true, 1);
								KakuKakuBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X - x, y, playerY, 1, 0.05f, 4, true, 1);
							}
						}

						// The double ring cycle lasts 53 ticks. At 35 the second ring is set 9
						// degrees past the first, and from 35 to 52 both fire 8 bullets 45 degrees
						// apart every tick, turning 1 degree per tick in opposite directions.
						info.iVal[9]++;
						if (info.iVal[9] == 35)
						{
							drarira.sound.SoundManager.playSE("bullet2");
							info.fVal[4] = info.fVal[3] + 9;
						}

						if (info.iVal[9] >= 35 && info.iVal[9] <= 52)
						{
							GameObjectInfo ei = null;
							for (int i = 0; i < 8; i++)
							{
								ei = BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X, info.pos.Y,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[3] + i * 45, 2.0f), "vb1_blue"
									);
								ei.image.addMode = true;

								ei = BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X, info.pos.Y,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[4] + i * 45, 2.0f), "vb1_blue"
									);
								ei.image.addMode = true;

							}
							info.fVal[3] += 1;
							info.fVal[4] -= 1;
						}
						// The cycle only restarts while count is 800 or less plus 50. After that
						// iVal[9] counts past 53 and the rings stop. Each restart turns the base
						// by 5.625 degrees, one eighth of the ring spacing.
						if (info.iVal[9] == 53 && info.count <= 850)
						{
							info.fVal[3] += 5.625f;
							info.iVal[9] = 0;
						}

						// Up to count 800, a laser is placed every 100 count values, on the left
						// at even hundreds and on the right at odd ones.
						if (info.count <= 800)
						{
							if (info.count % 100 == 0)
							{
								if (((info.count / 100) % 2) == 0)
								{
									int n = (int)drarira.util.Util.randInt(3);
									// If the draw matches that side's previous slot, it is
									// replaced by slot 4, the default case. So a side does not
									// repeat the same drawn slot twice in a row.
									if (info.iVal[7] == n)
									{
										n = 4;
									}
									info.iVal[7] = n;

									switch (n)
									{
										case 0:
											YamiLaserEffect.create(info.pos.X - 40, info.pos.Y + 10, 220, info, true);
											break;
										case 1:
											YamiLaserEffect.create(info.pos.X - 90, info.pos.Y + 50, 220, info, true);
											break;
										case 2:
											YamiLaserEffect.create(info.pos.X - 140, info.pos.Y + 10, 220, info, true);
											break;
										case 3:
											YamiLaserEffect.create(info.pos.X - 190, info.pos.Y + 10, 220, info, true);
											break;
										default:
											YamiLaserEffect.create(info.pos.X - 210, info.pos.Y - 5, 220, info, true);
											break;
									}
								}
								else
								{
									int n = (int)drarira.util.Util.randInt(3);
									if (info.iVal[8] == n)
									{
										n = 4;
									}
									info.iVal[8] = n;

									switch (n)
									{
										case 0:
											YamiLaserEffect.create(info.pos.X + 40, info.pos.Y + 10, 220, info, true);
											break;
										case 1:
											YamiLaserEffect.create(info.pos.X + 90, info.pos.Y + 50, 220, info, true);
											break;
										case 2:
											YamiLaserEffect.create(info.pos.X + 140, info.pos.Y + 10, 220, info, true);
											break;
										case 3:
											YamiLaserEffect.create(info.pos.X + 190, info.pos.Y + 10, 220, info, true);
											break;
										default:
											YamiLaserEffect.create(info.pos.X + 210, info.pos.Y - 5, 220, info, true);
											break;
									}
								}
							}
						}



						if(info.count == 1000)
                        {
							drarira.sound.SoundManager.playSE("yami_laser_big");
                        }
						// At count 1050, all ten slots fire together with 550 in place of 220 and
						// false as the last argument, 50 count values after the sound cue at 1000.
						if (info.count == 1050)
						{
							drarira.effect.EffectManager.effect("tame", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
							drarira.sound.SoundManager.playSE("power_tame");

							YamiLaserEffect.create(info.pos.X - 40, info.pos.Y + 10, 550, info, false);

							YamiLaserEffect.create(info.pos.X - 90, info.pos.Y + 50, 550, info, false);

							YamiLaserEffect.create(info.pos.X - 140, info.pos.Y + 10, 550, info, false);

							YamiLaserEffect.create(info.pos.X - 190, info.pos.Y + 10, 550, info, false);

							YamiLaserEffect.create(info.pos.X - 210, info.pos.Y - 5, 550, info, false);

							YamiLaserEffect.create(info.pos.X + 40, info.pos.Y + 10, 550, info, false);

							YamiLaserEffect.create(info.pos.X + 90, info.pos.Y + 50, 550, info, false);

							YamiLaserEffect.create(info.pos.X + 140, info.pos.Y + 10, 550, info, false);

							YamiLaserEffect.create(info.pos.X + 190, info.pos.Y + 10, 550, info, false);

							YamiLaserEffect.create(info.pos.X + 210, info.pos.Y - 5, 550, info, false);
						}
						// At count 1600 this stock goes back to its charge sub-phase, so the whole
						// cycle repeats.
						if (info.count == 1600)
						{
							info.iVal[6] = 0;
							info.count = 0;
						}
					}

				}
			}else if(drarira.shooting_info.ShootingInfo.bossHpStock == 0)
			{
				//第1形態

				if (info.danmakuActionFirst)
				{
					// Stock 0 pattern set.
					if (!info.movingFlag && info.count >= 60)
					{
						info.danmakuActionFirst = false;
						info.count = 0;
						info.iVal[6] = 0;
					}
				}else
                {
					if (info.iVal[6] == 0)
					{
						if (info.count == 1)
						{
							drarira.effect.EffectManager.effect("tame", drarira.manager.GameManager.x + info.pos.X, drarira.manager.GameManager.y + info.pos.Y, 0, new Microsoft.Xna.Framework.Vector3(0, 0, 0), new Microsoft.Xna.Framework.Vector3(0, 0, 0), info);
							drarira.sound.SoundManager.playSE("power_tame");
						}
						else if (info.count == 120)
						{
							info.count = 0;
							info.iVal[6] += 1;
						}
					}else if (info.iVal[6] == 1)
                    {
						if (info.count == 1)
						{
							// In this stock fVal[3] is the angle of the rotating 8-way ring, not a
							// speed, and fVal[5] (85) is the double ring base. iVal[7] is the ring
							// timer and iVal[9] its spin direction.
							info.fVal[1] = 1.62f;
							info.fVal[2] = -1.62f;
							info.iVal[9] = 0;

							info.fVal[3] = 1.50f;
							info.fVal[4] = 0;
							info.fVal[5] = 85;
							info.iVal[10] = 0;

							info.iVal[7] = 0;
							info.iVal[8] = 0;
                        }

						// Every 15 count values, two 8-bullet rings fire as in stock 4. Colours
						// alternate by index within each ring.
						if (info.count % 15 == 0)
						{
							float angleRange = 360;
							int angleNum = 8;
							info.fVal[1] -= 6.8f;
							info.fVal[2] += 6.8f;
							
							
							drarira.sound.SoundManager.playSE("bullet3");

							//散弾
							float a = info.fVal[1] - angleRange / 2;
							for (int i = 0; i < angleNum; i++)
							{
								float angle = a + angleRange / (angleNum - 1) * i;
								float x = 40.0f * (float)Math.Cos(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.X;
								float y = 40.0f * (float)Math.Sin(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.Y;

								if (i % 2 == 0)
								{
									BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										x, y,
										drarira.game_object.mover.d2.BasicMover.create(angle, 1.8f), "vb2_orange");
								}
								else
								{
									BasicBullet.create(
										GameObjectManager.createEnemyBInfo(),
										x, y,
										drarira.game_object.mover.d2.BasicMover.create(angle, 1.8f), "vb2_blue");
								}
							}

							a = info.fVal[2] - angleRange / 2;
							for (int i = 0; i < angleNum; i++)
							{
								float angle = a + angleRange / (angleNum - 1) * i;
								float x = 40.0f * (float)Math.Cos(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.X;
								float y = 40.0f * (float)Math.Sin(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.Y;

								if (i % 2 == 0)
								{
									BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									x, y,
									drarira.game_object.mover.d2.BasicMover.create(angle, 1.8f), "vb2_red");
								}else
                                {
									BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									x, y,
									drarira.game_object.mover.d2.BasicMover.create(angle, 1.8f), "vb2_purple");
								}
								
							}
						}




						// Uses the same 53-tick double ring cycle as stock 1, sub-phase 2, but
						// based on fVal[5] and with no count limit, so it repeats for as long as
						// this sub-phase lasts.
						info.iVal[10]++;
						if (info.iVal[10] == 35)
						{
							drarira.sound.SoundManager.playSE("bullet2");
							info.fVal[4] = info.fVal[5] + 9;
						}

						if (info.iVal[10] >= 35 && info.iVal[10] <= 52)
						{
							GameObjectInfo ei = null;
							for (int i = 0; i < 8; i++)
							{
								ei = BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X, info.pos.Y,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[5] + i * 45, 2.0f), "vb1_blue"
									);
								ei.image.addMode = true;

								ei = BasicBullet.create(
									GameObjectManager.createEnemyBInfo(),
									info.pos.X, info.pos.Y,
									drarira.game_object.mover.d2.BasicMover.create(info.fVal[4] + i * 45, 2.0f), "vb1_blue"
									);
								ei.image.addMode = true;
							}
							info.fVal[5] += 1;
							info.fVal[4] -= 1;
						}
						if (info.iVal[10] == 53)
						{
							info.fVal[5] += 5.625f;
							info.iVal[10] = 0;
						}


						//パターン分け
						if(info.iVal[7] == 700)
                        {
							info.iVal[9] = info.iVal[9] == 0 ? 1 : 0;//左後ろ右前
							info.iVal[7] = 0;
						}

						if(info.iVal[7] == 0)
                        {
							drarira.sound.SoundManager.playSE("bullet1");
						}

						// Every 5 ticks up to 600 (121 volleys), 8 bullets leave a 40-unit circle
						// at 45-degree spacing, alternating blue and red.
						if (info.iVal[7] % 5 == 0)
						{
							if(info.iVal[7] <= 600)
                            {
								int n = 8;
								for (int i = 0; i < n; i++)
								{
									float r = 40;
									float angle = info.fVal[3] + (360.0f / n) * i;
									float x = r * (float)Math.Cos(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.X;
									float y = r * (float)Math.Sin(Microsoft.Xna.Framework.MathHelper.ToRadians(angle)) + info.pos.Y;
									if (i % 2 == 0)
									{
										GameObjectInfo ei = BasicBullet.create(
											GameObjectManager.createEnemyBInfo(),
											x, y,
											drarira.game_object.mover.d2.BasicMover.create(angle, 3.50f), "mb1_blue");
										ei.image.addMode = true;
									}
									else
									{
										GameObjectInfo ei = BasicBullet.create(
											GameObjectManager.createEnemyBInfo(),
											x, y,
											drarira.game_object.mover.d2.BasicMover.create(angle, 3.50f), "mb1_red");
										ei.image.addMode = true;
									}
								}
							}

							// The ring angle keeps turning 1 degree every 5 ticks even during the
							// quiet stretch from 601 to 700, so each new cycle starts from the
							// angle reached at the end of the last one.
							if (info.iVal[9] == 0)
                            {
								info.fVal[3] += 1;
							}
                            else
                            {
								info.fVal[3] -= 1;
							}
						}

						info.iVal[7]++;

					}
				}
			}
			// The handler reports false on every path, including after a full pattern tick.
			return false;
        }
    }
}
