/*
 * Runs one boss enemy as a timed script. create builds its GameObjectInfo with an entry mover, and
 * move advances it one tick at a time. move branches on the mode in iVal[0], and in mode 1 it also
 * branches on info.count ranges that act as a timeline of attack phases. The class has no
 * per-enemy fields: every counter, sub-step, pose and effect handle lives in info.iVal, info.fVal
 * and info.oVal, so the one static handler can serve any info. Phase steps raise moveFlag,
 * fastMove, dashMove and turnFlag, and a shared block at the end of mode 1 turns them into a new
 * mover; death deletes the stored effects and option children.
 */
using Microsoft.Xna.Framework;
using drarira.util;
using drarira.effect;
using drarira.game_object.mover;
using drarira.image;
using System;
using drarira.game_object.mover.d2;
using drarira.sound;
using drarira.manager;

namespace drarira.game_object {
	public class HartomanSoldia : GameObject {

		/// <summary>
		/// Shared instance that create assigns as info.handler; everything it works on arrives
		/// through the info argument.
		/// </summary>
		private static HartomanSoldia handler = new HartomanSoldia ();

		/// <summary>
		/// Builds the boss at (500, -20) with 100000 hp and a mover toward (140, 180), whose angle
		/// and distance are both computed from those two points.
		/// </summary>
		public static GameObjectInfo create () {
			GameObjectInfo info = GameObjectManager.createEnemyInfo ();
			info.handler = handler;
			info.pos.X = 500;
			info.pos.Y = -20;
			info.bounding.div = 0;
			info.bounding.w = 35;
			info.bounding.h = 80;
			info.hp = 100000;
			info.imageId = "bossSoldia";
			info.attack = 1;
			info.image = GameImage.create (info.imageId);
			// Mode selector read by move. move never writes it, so modes 1 and 2 are only reached
			// when it is set elsewhere.
			info.iVal [0] = 0;

			info.moverInfo = MoverInfo.setMoverInfo (
				BasicMover.create (Util.toDegrees (
					500, -20, 140, 180),
					8.2f,
					-0.08f,
					1.0f,
					2,
					Util.length (500, -20, 140, 180)
				),
				info);

			// Pose 2 (image frame 3) during the entry move; mode 0 switches it to the idle pose
			// once the mover stops.
			info.iVal [15] = 2;
			info.fVal [8] = 100;

			// Start as null because death checks these two slots before deleting the effects that
			// the final mode stores in them.
			info.oVal [1] = null;
			info.oVal [2] = null;

			return info;
		}

		/// <summary>
		/// Advances the boss by one tick. Mode 0 waits for the entry mover to stop, then sets the
		/// idle pose and clears fVal[9], which lets mode 1 create its field effect and rewind its
		/// timeline once. The animation clock and pose-to-frame mapping at the end run on every
		/// call, whatever the mode.
		/// </summary>
		protected override void move (GameObjectInfo info) {
			if (info.iVal [0] == 0) { // 戦闘開始
				if (info.movingFlag == false) {
					info.iVal [15] = 0;
					info.fVal [9] = 0;
				}
			} else if (info.iVal[0] == 1) { // 通常時
				// Requests from this tick's phase step, read by the move block at the end of mode
				// 1; they start false on every call.
				bool moveFlag = false;
				bool fastMove = false;
				bool dashMove = false;
				bool turnFlag = false;
				
				// First timeline tick: sets bounding.div, starts the charge effect, and clears the
				// pose and the step counter iVal[10]. The field effect goes into oVal[0] only
				// while fVal[9] is below 50, so it is made on the first pass and skipped after the
				// rewind at 1450 sets fVal[9] to 100.
				if (info.count == 1) {
					info.bounding.div = 2;
					EffectManager.effect ("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
					SoundManager.playSE ("power_tame", true);
					if (info.fVal [9] < 50) {
						info.oVal [0] = EffectManager.effect ("boss_field", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
					}
					info.iVal [15] = 0;
					info.iVal [10] = 0;
				}else if (info.count>=120 && info.count<=240) {
					if (info.iVal [10] == 1) {
						SoldierTargetEffect.create (info.pos.X, info.pos.Y);
						SoundManager.playSE ("soldia_slash_target_fire", true);
						EffectManager.effect ("soldia_dash_tame2", GameManager.x + info.pos.X, GameManager.y + info.pos.Y+40.0f, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
						info.iVal [15] = 3;
					}
					if (info.iVal [10] == 10 || info.iVal [10] == 40 || info.iVal[10] == 70) {
						SoundManager.playSE ("soldia_slash_charge", true);
						EffectManager.effect ("soldia_slash_charge", GameManager.x + info.pos.X+8.0f, GameManager.y + info.pos.Y-38.0f, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
					}
					if (info.iVal [10] % 30 == 0) {
						SoundManager.playSE ("soldia_slash_tame", true);
					}
					info.iVal [10] += 1;
				} else if (info.count >= 240 && info.count <=1000) {
					// Phase setup: three dashes in iVal[14], step iVal[10], slash-played flag
					// iVal[11], sword effect index iVal[12] and sub-phase iVal[9].
					if (info.count == 241) {
						info.iVal [14] = 3; // 連射数
						info.iVal [10] = 0;
						info.iVal [11] = 0;
						info.iVal [12] = 0;
						info.iVal [9] = 0;
					}

					if (info.iVal [9] == 0) { // 瞬間移動攻撃
						// Dash start: aims at the player and picks pose 1 for angles up to 90 or
						// above 270, otherwise pose 2. It replaces the mover with one that stops
						// 40 short of the player's current distance. The dash effect sits 100
						// units ahead on that line; for example, dir 0 puts it at (pos.X + 100,
						// pos.Y).
						if (info.iVal [10] == 0) {
							float dir = Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
							if (dir <= 90 || dir > 270) {
								info.iVal [15] = 1;
							} else {
								info.iVal [15] = 2;
							}
							MoverInfo.dispose(info.moverInfo);
							info.moverInfo = MoverInfo.setMoverInfo (
								BasicMover.create (dir,
									6f,
									0.3f,
									16f,
									2,
									Util.length (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y)-40
								),
								info);
							info.movingFlag = true;
							float nx = 100 * (float)Math.Cos (MathHelper.ToRadians (dir)) + info.pos.X;
							float ny = 100 * (float)Math.Sin (MathHelper.ToRadians (dir)) + info.pos.Y;
							EffectManager.effect ("soldia_dash", GameManager.x + nx, GameManager.y + ny, 0, new Vector3(0, 0, 0), new Vector3(0, dir+270, 0), null);
							SoundManager.playSE ("mikado_out", true);
							info.iVal [10] += 1;
						} else if (info.iVal [10] == 1) {
							// Slashes once per dash, when stopLimit minus stopLen falls below 100.
							// iVal[11] blocks repeats, and iVal[12] cycles sword1, sword2, sword3
							// across dashes (index 2 + 1 wraps to 0).
							if (info.moverInfo.stopLimit - info.moverInfo.stopLen < 100 && info.iVal[11]==0) {
								SoundManager.playSE ("katana", true);
								if (info.iVal [12] == 0) {
									EffectManager.effect ("sword1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
								} else if (info.iVal [12] == 1) {
									EffectManager.effect ("sword2", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
								} else if (info.iVal [12] == 2) {
									EffectManager.effect ("sword3", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
								}
								info.iVal [12] = (info.iVal [12] + 1) % 3;
								info.iVal [11] = 1;
							}

							// Dash over: resets the tick counter iVal[13] that step 2 uses.
							if (info.movingFlag == false) {
								info.iVal [13] = 0;
								info.iVal [10] += 1;
							}
						} else if (info.iVal [10] == 2) {
							// Six ticks after stopping, fires one SwordBullet2 together with its
							// sword effect and spends a dash. When the third dash is spent, the
							// sub-phase moves to side-steps with the step and iVal[11] reset.
							// Otherwise tick 15 clears the step, so the next dash aims at the
							// player's new position.
							info.iVal [13]++;
							if (info.iVal [13] == 6) {
								object eff=EffectManager.effect ("sword", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3 (0, 0, 0), new Vector3 (0, 0, 0), null);
								SwordBullet2.create (info.pos.X, info.pos.Y,  eff);
								info.iVal [14]--;
								if (info.iVal [14] == 0) {
									info.iVal [9] ++;
									info.iVal [10] = 0;
									info.iVal [11] = 0;
								}
							}
							if (info.iVal [13] == 15) {
								info.iVal [11] = 0;
								info.iVal [10] = 0;
							}
						}
					}else if (info.iVal [9] == 1) { // ブレ移動
						// Side-step loop, repeated until the phase ends at count 1000. Step 0
						// requests a move, step 1 waits for the mover to stop, and step 2 throws
						// knives and returns to step 0.
						if (info.iVal [10] == 0) {
							SoundManager.playSE ("soldia_step", true);
							moveFlag = true;
							// The first side-step (iVal[11]==0) uses the faster dashMove speed; later
							// ones use fastMove.
							if (info.iVal [11] == 0) {
								dashMove = true;
							} else {
								fastMove = true;
							}
							info.iVal [10]++;
							turnFlag = true;

						} else if (info.iVal [10] == 1) {
							if (info.movingFlag == false) {
								info.iVal [10]+=1;
							}
						} else if (info.iVal[10]==2) {
							SoundManager.playSE ("soldia_dagar", true);
							// Volleys alternate by iVal[11] parity. Even counts throw five knives:
							// at the player angle, at ±25 and at ±50. Odd counts throw four at
							// ±12.5 and ±37.5, which fill the gaps of the previous fan.
							if (info.iVal [11] % 2 == 0) {
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y),
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 25.0f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 25.0f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 50.0f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 50.0f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
							} else {
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 12.5f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 37.5f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 12.5f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 37.5f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
							}
							info.iVal [11]++;
							info.iVal [10] = 0;
						}
					}
				} else if (info.count >= 1000 && info.count <=1400) { // 第二段階
					// Stage setup on 1001. Because the later tests are else-branches, sub-phase 0
					// first runs on 1002. iVal[8] becomes a tick counter and iVal[9] the
					// sub-phase.
					if (info.count == 1001) {
						info.iVal [8] = 0;
						info.iVal [9] = 0;
					} else if (info.iVal [9] == 0) {
						// Waits for any mover left from the side-step loop to stop before
						// charging.
						if (info.movingFlag == false) {
							EffectManager.effect ("small_tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
							SoundManager.playSE ("power_tame", true);
							info.iVal [15] = 0;
							info.iVal [9]++;
						}
					} else if (info.iVal[9]==1) {
						// After a 120-tick charge, count is the number of ticks past it. Tick 1
						// sets the ring angle fVal[0] to 40, clears the ring counter iVal[7],
						// starts a turning move and plays the first slash; ticks 7 and 15 play the
						// other two slashes.
						info.iVal [8]++;
						if (info.iVal [8] >= 120) {
							int count = info.iVal [8] - 120;
							if (count == 1) {
								info.fVal [0] = 40;
								info.iVal [7] = 0;
								EffectManager.effect ("sword1", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
								moveFlag = true;
								turnFlag = true;
								SoundManager.playSE ("katana_dai", true);
							}
							if (count == 7) {
								EffectManager.effect ("sword2", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
								SoundManager.playSE ("katana_dai", true);
							}
							if (count == 15) {
								EffectManager.effect ("sword3", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
								SoundManager.playSE ("katana_dai", true);
							}
							// count % 1 is zero for any integer, so a six-bullet ring fires every
							// tick. Relative to fVal[0], offsets 0 and -80 move at speed 4.5, -240
							// and -320 at 3.0, and -120 and -200 at 1.5. fVal[0] grows by 20 per
							// ring, so from tick 1 the base runs 40, 60 and on up to 340. The
							// sixteenth ring, counted by iVal[7], clears iVal[8] and moves to
							// sub-phase 2.
							if (count % 1 == 0) {
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (info.fVal [0], 4.5f),
									"mb1_blue");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (info.fVal [0] - 80, 4.5f),
									"mb1_blue");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (info.fVal [0] - 240, 3.0f),
									"mb1_blue");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (info.fVal [0] - 320, 3.0f),
									"mb1_blue");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (info.fVal [0] - 120, 1.5f),
									"mb1_blue");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (info.fVal [0] - 200, 1.5f),
									"mb1_blue");
								info.fVal [0] += 20f;
								info.iVal [7]++;
								if (info.iVal [7] == 16) {
									info.iVal [9]++;
									info.iVal [8] = 0;
								}
							}
						}
					} else if (info.iVal [9] == 2) {
						// iVal[8] serves as a one-time init flag here: it is 0 on entry from the
						// barrage, so the step iVal[7] is reset once.
						if (info.iVal [8] == 0) {
							info.iVal [8] = 1;
							info.iVal [7] = 0;
						}

						if (info.iVal [7] == 0) {
							moveFlag = true;
							fastMove = true;
							turnFlag = true;
							info.iVal [7]++;
							SoundManager.playSE ("soldia_step", true);
						} else if (info.iVal [7] == 1) {
							if (info.movingFlag == false) {
								info.iVal [7]++;
							}
						} else if (info.iVal [7] == 2) {
							// Same alternating knife fans as the side-step loop. iVal[11] is not
							// reset between the two loops, so the parity continues from the last
							// volley there.
							if (info.iVal [11] % 2 == 0) {
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y),
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 25.0f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 25.0f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 50.0f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 50.0f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
							} else {
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 12.5f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 37.5f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 12.5f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
								BasicBullet.create (
									GameObjectManager.createEnemyBInfo (),
									info.pos.X,
									info.pos.Y,
									BasicMover.create (
										Util.toDegrees (info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 37.5f,
										0.1f, 0.3f, 18f),
									"soldia_knife");
							}

							info.iVal [11]++;
							info.iVal [7]=0;
							SoundManager.playSE ("soldia_dagar", true);
						}
					}
				} else if (info.count >=1400 && info.count<=1450) {
					// Settling window from 1401 to 1450: returns to the idle pose once the last
					// move ends.
					if (info.movingFlag == false) {
						info.iVal [15] = 0;
					}
				}else if (info.count >=1450 && info.fVal[9]<50) { // 攻撃1に戻る
					info.fVal [9] = 100;
					info.count = 0;
				}
				// Movement is applied after the phase logic, so any step that sets moveFlag in this
				// tick gets a new mover. The target depends on the boss's current screen region:
				// left of 150, right of 350, or the middle.
				if (moveFlag) {
					MoverInfo.dispose (info.moverInfo);
					info.movingFlag = true;
					float tx = 0;
					float ty = 0;
					float spd = 0;
					// Left region: the move goes to (400, 120) at base speed 7 or to (230, 160) at
					// 5, and Util.randInt(1) returning 0 picks the first target. For example, a
					// boss at X 100 with fastMove heads to (400, 120) at 9 or to (230, 160) at 7.
					if (info.pos.X < 150) {
						if (Util.randInt (1) == 0) {
							tx = 400;
							ty = 120;
							spd = 7;
						} else {
							tx = 230;
							ty = 160;
							spd = 5;
						}
						// Facing changes only when a step asks for it through turnFlag. A move without
						// turnFlag keeps the current frame.
						if (turnFlag) {
							info.iVal [15] = 1;
						}
					}else if (info.pos.X > 350) {
						if (Util.randInt (1) == 0) {
							tx = 220;
							ty = 180;
							spd = 5;
						} else {
							tx = 110;
							ty = 200;
							spd = 7;
						}
						if (turnFlag) {
							info.iVal [15] = 2;
						}
					} else {
						if (Util.randInt (1) == 0) {
							tx = 370;
							ty = 190;
							spd = 5;
							if (turnFlag) {
								info.iVal [15] = 1;
							}
						} else {
							tx = 80;
							ty = 100;
							spd = 5;
							if (turnFlag) {
								info.iVal [15] = 2;
							}
						}
					}
					// Speed variants: fastMove adds 2 and dashMove adds 6 to the base speed, both with a
					// speed cap of 3. The plain move keeps the base speed with a cap of 1.
					if (fastMove) {
						info.moverInfo = MoverInfo.setMoverInfo (
							BasicMover.create (Util.toDegrees (
								info.pos.X, info.pos.Y, tx, ty),
								spd+2f,
								-0.08f,
								3f,
								2,
								Util.length (info.pos.X, info.pos.Y, tx, ty)
							),
							info);
					} else if (dashMove){
						info.moverInfo = MoverInfo.setMoverInfo (
							BasicMover.create (Util.toDegrees (
								info.pos.X, info.pos.Y, tx, ty),
								spd+6f,
								-0.08f,
								3f,
								2,
								Util.length (info.pos.X, info.pos.Y, tx, ty)
							),
							info);
					} else {
						info.moverInfo = MoverInfo.setMoverInfo (
							BasicMover.create (Util.toDegrees (
								info.pos.X, info.pos.Y, tx, ty),
								spd,
								-0.08f,
								1f,
								2,
								Util.length (info.pos.X, info.pos.Y, tx, ty)
							),
							info);
					}
				}
			} else if (info.iVal [0] == 2) { // ラスト
				// Final mode, first tick: moves to (240, 100) but picks the pose from the angle
				// toward (240, 180), using the same rule as the dash, then resets the stage clock
				// iVal[4].
				if (info.count == 1) {
					MoverInfo.dispose (info.moverInfo);
					info.moverInfo = MoverInfo.setMoverInfo (
						BasicMover.create (Util.toDegrees (
							info.pos.X, info.pos.Y, 240, 100),
							8f,
							-0.08f,
							3f,
							2,
							Util.length (info.pos.X, info.pos.Y, 240, 100)
						),
						info);
					info.movingFlag = true;
					float dir = Util.toDegrees (info.pos.X, info.pos.Y, 240, 180);
					if (dir <= 90 || dir > 270) {
						info.iVal [15] = 1;
					} else {
						info.iVal [15] = 2;
					}
					info.iVal [4] = 0;
					
				} else if (info.movingFlag==false && info.count > 40) {
					// iVal[4] jumps from 0 to 2 on the charge tick because the increment after
					// this chain also runs. It then waits through 120, spawns the options at 121,
					// plays slash sounds up to 200 and fires after that.
					if (info.iVal [4] == 0) {
						EffectManager.effect ("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), info);
						SoundManager.playSE ("power_tame", true);
						info.iVal [15] = 3;
						info.iVal [4]+=1;
					}else if (info.iVal [4] > 120) {
						if (info.iVal [4] == 121) {
							// Adds eight options 39 above pos.Y. The indexed assignments below
							// treat indices 0 to 7 as these new options, which holds only if
							// children was empty. Each option gets a RotateMover around that
							// point, with start angles from 45 to 360 in steps of 45.
							info.children.Add (SoldierOptionEffect.create (info.pos.X, info.pos.Y-39.0f));
							info.children.Add (SoldierOptionEffect.create (info.pos.X, info.pos.Y-39.0f));
							info.children.Add (SoldierOptionEffect.create (info.pos.X, info.pos.Y-39.0f));
							info.children.Add (SoldierOptionEffect.create (info.pos.X, info.pos.Y-39.0f));
							info.children.Add (SoldierOptionEffect.create (info.pos.X, info.pos.Y-39.0f));
							info.children.Add (SoldierOptionEffect.create (info.pos.X, info.pos.Y-39.0f));
							info.children.Add (SoldierOptionEffect.create (info.pos.X, info.pos.Y-39.0f));
							info.children.Add (SoldierOptionEffect.create (info.pos.X, info.pos.Y-39.0f));

							info.children [0].moverInfo = MoverInfo.setMoverInfo (RotateMover.create (info.pos.X, info.pos.Y-39.0f, 45.0f, 1.0f, 0.1f, 6.6f, 6.0f, -0.1f, 0.1f, 0.55f, 0.25f, 0, 0f), info.children [0]);
							info.children [1].moverInfo = MoverInfo.setMoverInfo (RotateMover.create (info.pos.X, info.pos.Y-39.0f, 90.0f, 1.0f, 0.1f, 6.6f, 6.0f, -0.1f, 0.1f, 0.55f, 0.25f, 0, 0f), info.children [1]);
							info.children [2].moverInfo = MoverInfo.setMoverInfo (RotateMover.create (info.pos.X, info.pos.Y-39.0f, 135.0f, 1.0f, 0.1f, 6.6f, 6.0f, -0.1f, 0.1f, 0.55f, 0.25f, 0, 0f), info.children [2]);
							info.children [3].moverInfo = MoverInfo.setMoverInfo (RotateMover.create (info.pos.X, info.pos.Y-39.0f, 180.0f, 1.0f, 0.1f, 6.6f, 6.0f, -0.1f, 0.1f, 0.55f, 0.25f, 0, 0f), info.children [3]);
							info.children [4].moverInfo = MoverInfo.setMoverInfo (RotateMover.create (info.pos.X, info.pos.Y-39.0f, 225.0f, 1.0f, 0.1f, 6.6f, 6.0f, -0.1f, 0.1f, 0.55f, 0.25f, 0, 0f), info.children [4]);
							info.children [5].moverInfo = MoverInfo.setMoverInfo (RotateMover.create (info.pos.X, info.pos.Y-39.0f, 270.0f, 1.0f, 0.1f, 6.6f, 6.0f, -0.1f, 0.1f, 0.55f, 0.25f, 0, 0f), info.children [5]);
							info.children [6].moverInfo = MoverInfo.setMoverInfo (RotateMover.create (info.pos.X, info.pos.Y-39.0f, 315.0f, 1.0f, 0.1f, 6.6f, 6.0f, -0.1f, 0.1f, 0.55f, 0.25f, 0, 0f), info.children [6]);
							info.children [7].moverInfo = MoverInfo.setMoverInfo (RotateMover.create (info.pos.X, info.pos.Y-39.0f, 360.0f, 1.0f, 0.1f, 6.6f, 6.0f, -0.1f, 0.1f, 0.55f, 0.25f, 0, 0f), info.children [7]);
							// Stored in oVal[1] and oVal[2] so that death can delete both charge
							// effects.
							info.oVal [1]=EffectManager.effect ("soldia_last_tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y + 40.0f, 0, new Vector3 (0, 0, 0), new Vector3 (0, 0, 0), info);
							info.oVal [2]=EffectManager.effect ("soldia_slash_final", GameManager.x + info.pos.X+8.0f, GameManager.y + info.pos.Y-38.0f, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
						} else if (info.iVal [4] <= 200) {
							if (info.count % 30 == 0) {
								SoundManager.playSE ("soldia_slash_tame", true);
							}
						} else {
							// On every even count, each of the 8 options fires three bullets along
							// the line from the center outward through the option, at speeds 3.5,
							// 2.5 and 2.0, which makes 24 bullets per volley. No test here ends
							// this, so it lasts as long as mode 2 does.
							if (info.count % 2 == 0) {
								float cx = info.pos.X;
								float cy = info.pos.Y - 39.0f;
								SoundManager.playSE ("bullet2", true);
								for (int i = 0; i < 8; i++) {
									BasicBullet.create (
										GameObjectManager.createEnemyBInfo (),
										info.children [i].pos.X,
										info.children [i].pos.Y,
										BasicMover.create (
											Util.toDegrees (cx, cy, info.children [i].pos.X, info.children [i].pos.Y),
											3.5f),
										"mb2_blue");
									BasicBullet.create (
										GameObjectManager.createEnemyBInfo (),
										info.children [i].pos.X,
										info.children [i].pos.Y,
										BasicMover.create (
											Util.toDegrees (cx, cy, info.children [i].pos.X, info.children [i].pos.Y),
											2.5f),
										"vb1_red");
									BasicBullet.create (
										GameObjectManager.createEnemyBInfo (),
										info.children [i].pos.X,
										info.children [i].pos.Y,
										BasicMover.create (
											Util.toDegrees (cx, cy, info.children [i].pos.X, info.children [i].pos.Y),
											2.0f),
										"vb2_purple");
								}
							}
							if (info.count % 30 == 0) {
								SoundManager.playSE ("soldia_slash_tame", true);
							}
						}
					}
					info.iVal [4]+=1;

				} else if (info.movingFlag == false) {
					info.iVal [15] = 0;
				}
			}


			// Animation clock iVal[2] cycles 1, 2, ..., 19, 0. Values 0 to 10 show the first frame
			// of a pair for 11 ticks, and 11 to 19 show the second for 9 ticks.
			info.iVal [2]++;
			if (info.iVal [2] >= 20) {
				info.iVal [2] = 0;
			}

			// Pose map: 0 alternates frames 0 and 1, 1 holds frame 2, 2 holds frame 3, and 3
			// alternates frames 4 and 5. Any other value makes no animate call.
			if (info.iVal [15] == 0) { // アニメ更新
				info.image.animate (info.iVal [2] <= 10 ? 0 : 1);
			} else if (info.iVal [15] == 1) {
				info.image.animate (2);
			} else if (info.iVal [15] == 2) {
				info.image.animate (3);
			} else if (info.iVal [15] == 3) {
				info.image.animate (info.iVal [2] <= 10 ? 4 : 5);
			}
		}

		/// <summary>
		/// Empty: the class draws nothing itself, and move only selects frames on info.image.
		/// </summary>
		protected override void paint (GameObjectInfo info) {
		}

		/// <summary>
		/// Deletes the field effects in oVal[0], then the two final-mode effects if present. Then
		/// it shows a removal effect at each option child and passes the child to
		/// GameObjectManager.death before clearing the list. oVal[0] is cast without a null check,
		/// so this expects count 1 of mode 1 to have stored the field effect.
		/// </summary>
		public override bool death (GameObjectInfo info) {
			for (int i = 0; i < ((GameEffect[])info.oVal [0]).Length; i++) {
				EffectManager.deleteEffect (((GameEffect[])info.oVal [0]) [i],true);
			}
			if (info.oVal [1] != null) {
				for(int i=0;i<((GameEffect[])info.oVal[1]).Length;i++){
					EffectManager.deleteEffect(((GameEffect[])info.oVal[1])[i],true);
				}
			}
			if (info.oVal [2] != null) {
				for(int i=0;i<((GameEffect[])info.oVal[2]).Length;i++){
					EffectManager.deleteEffect(((GameEffect[])info.oVal[2])[i],true);
				}
			}
			foreach (GameObjectInfo g in info.children) {
				EffectManager.effect ("soldier_option_del", GameManager.x + g.pos.X, GameManager.y + g.pos.Y, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
				GameObjectManager.death (g);
			}
			info.children.Clear ();
			return true;
		}

		/// <summary>
		/// hp starts at 100000 from create; any value at or below zero counts as dead.
		/// </summary>
		public override bool isDeath (GameObjectInfo info) {
			if (info.hp <= 0) {
				return true;
			}
			return false;
		}

	}
}
