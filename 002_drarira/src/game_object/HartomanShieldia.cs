/*
 * Drives a shield-themed boss whose attacks are scheduled by info.count within a state held in
 * iVal[0]. The states are an entry flight, a repeating attack cycle and a final laser phase. One
 * static handler object is shared by every instance, so all per-boss state lives in the
 * GameObjectInfo slots (iVal, fVal, oVal) rather than in fields. Each call reads and writes the
 * static ShootingInfo values: shieldFlag is raised and lowered at phase boundaries, shieldCount is
 * banked and spent to size later attacks, and shieldingFlag is taken as a one-call signal. After
 * the state logic, every call also updates the charge gauge ring and the sprite frame.
 */
namespace drarira.game_object
{
	using System;
	using drarira.image;
	using Microsoft.Xna.Framework;
	using drarira.effect;
	using Microsoft.Xna.Framework.Graphics;
	using drarira.sound;
	using drarira.game_object.mover.d2;
	using drarira.manager;
	using drarira.util;
	using drarira.shooting_info;
	using drarira.game_object.mover;
	
	public class HartomanShieldia : GameObject
	{
		public const int HPMAX = 100000;
		public const int STATE_APPEAR = 0;
		public const int STATE_STOP = 1;
		public const int STATE_END = 2;
		
		/// <summary>
		/// Single handler that every info built by create points at; it holds no per-boss data.
		/// </summary>
		private static HartomanShieldia handler;
		static HartomanShieldia()
		{
			{
				handler = new HartomanShieldia();
			}
		}
		
		/// <summary>
		/// Places the boss off-screen at (-20,-20) and gives it a decelerating BasicMover aimed at
		/// (340,180), limited to exactly the distance between the two points. It also resets the
		/// shared ShootingInfo values, so shieldCount starts at 0 and shieldFlag stays raised until
		/// move sees the entry flight end.
		/// </summary>
		public static GameObjectInfo create()
		{
			GameObjectInfo info = GameObjectManager.createEnemyInfo();
			info.handler = HartomanShieldia.handler;
			info.pos.X = - 20.0f;
			info.pos.Y = - 20.0f;
			info.bounding.div = 0;
			info.bounding.w = 35;
			info.bounding.h = 80;
			info.hp = HartomanShieldia.HPMAX;
			info.imageId = "bossShieldia";
			info.attack = 1;
			info.image = GameImage.create(info.imageId);
			
			
			// Zeroes the slots move relies on. iVal[0] is the state, iVal[10] and iVal[11] track
			// the shielded effect, iVal[7] hides the gauge when non-zero, and iVal[8] is the last
			// seen shieldCount. fVal[1] banks charge for the END phase, fVal[6] is the gauge angle
			// and oVal[1] holds the shielded effects.
			info.iVal[0] = 0;
			info.iVal[10] = 0;
			info.iVal[11] = 0;
			info.iVal[7] = 0;
			info.iVal[8] = 0;
			info.fVal[1] = 0.0f;
			info.fVal[6] = 0.0f;
			info.oVal[1] = null;
			info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(- 20.0f, - 20.0f, 340.0f, 180.0f), 8.2f, - 0.08f, 1.0f, 2, Util.length(- 20.0f, - 20.0f, 340.0f, 180.0f)), info);
			
			ShootingInfo.isShieldiaFlag = false;
			ShootingInfo.shieldCount = 0;
			ShootingInfo.shieldFlag = true;
			
			info.fVal[8] = 0.0f;
			
			
			return info;
		}
		
		/// <summary>
		/// Within STOP, neighbouring count ranges share their endpoints, but the else-if order
		/// sends a shared value to the earlier branch. Count 240 still fires a volley and 800 stays
		/// in the dash phase, so the setup guarded by count &lt;= 801 runs only at 801.
		/// </summary>
		protected override void  move(GameObjectInfo info)
		{
			if (info.iVal[0] == HartomanShieldia.STATE_APPEAR)
			{
				// Entry ends once the mover stops. Lowering shieldFlag here and clearing fVal[9]
				// lets the first STOP pass at count 1 create boss_field.
				if (info.movingFlag == false)
				{
					ShootingInfo.shieldFlag = false;
					info.fVal[9] = 0.0f;
				}
			}
			else if (info.iVal[0] == HartomanShieldia.STATE_STOP)
			{
				// Count 1 starts a cycle. boss_field is stored in oVal[0] only while fVal[9] is
				// under 50, which holds on the first cycle only; later cycles run with fVal[9] at
				// 100 and skip it. iVal[2] = 120 is the bullet hold time, iVal[5] the spin toggle
				// and fVal[2] the ring's base angle.
				if (info.count == 1)
				{
					ShootingInfo.isShieldiaFlag = true;
					info.bounding.div = 2;
					EffectManager.effect("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(), new Vector3(), info);
					if (info.fVal[9] < 50.0f)
					{
						info.fVal[6] = 0.0f;
						info.oVal[0] = EffectManager.effect("boss_field", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(), new Vector3(), info);
					}
					info.iVal[2] = 120;
					info.iVal[5] = 0;
					info.fVal[2] = 0.0f;
				}
				else if (120 <= info.count && info.count <= 240)
				{
					// Every 10 counts from 120 to 240, 13 volleys in all, fires a ring of 24
					// bullets spaced about 15.65 degrees apart. iVal[5] alternates the RotateMover
					// spin sign between volleys. Each bullet then holds for iVal[2] calls via
					// StopMover and leaves straight out at speed 4 along its ring angle, while
					// fVal[2] turns the next ring by 2.5 degrees.
					if (info.count % 10 == 0)
					{
						info.iVal[5] = (info.iVal[5] + 1) % 2;
						int bulletNumber = info.iVal[2];
						float min = info.fVal[2];
						for (int i = 0; i < 24; ++i)
						{
							// 弾のサウンド
							SoundManager.playSE("bullet2", true);
							
							MoverInfo moveInfo = Mover.create();
							if (info.iVal[5] == 0)
							{
								moveInfo.handler.add(moveInfo, RotateMover.create(info.pos.X, info.pos.Y, min + 15.652173913043478260869565217391f * i, 6.0f, -0.2f, 1.0f, 6.0f, -0.2f, 1.0f, 1, 30.0f));
							}
							else
							{
								moveInfo.handler.add(moveInfo, RotateMover.create(info.pos.X, info.pos.Y, min + 15.652173913043478260869565217391f * i, -6.0f, 0.2f, -1.0f, 6.0f, -0.2f, 1.0f, 1, 30.0f));
							}
							moveInfo.handler.add(moveInfo, StopMover.create(bulletNumber));
							moveInfo.handler.add(moveInfo, BasicMover.create(min + 15.652173913043478260869565217391f * i, 4.0f));
							BasicBullet.createAddChange(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, moveInfo, "mb1_blue", 255, 255, 255, 30 + info.iVal[2]);
						}
						info.fVal[2] += 2.5f;
					}
				}
				else if (240 <= info.count && info.count <= 480)
				{
					ShootingInfo.shieldFlag = true;
				}
				else if (480 <= info.count && info.count <= 800)
				{
					// Sub-state iVal[4] sequences the dash: 1 aims, 2 smashes, 3 falls while
					// firing, 4 re-enters, and 5 idles until count 800.
					if (info.count == 481)
					{
						info.iVal[4] = 1;
					}
					if (info.iVal[4] == 1)
					{
						MoverInfo.dispose(info.moverInfo);
						// Flies toward a point at the player's x, 40 units above the boss's
						// current y.
						info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, info.pos.Y - 40.0f), 8.0f, - 0.08f, 3.0f, 2, Util.length(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, info.pos.Y - 40.0f)), info);
						info.movingFlag = true;
						++info.iVal[4];
					}
					else if (info.iVal[4] == 2)
					{
						// After arriving, the boss rises 100 units along 270 degrees, then falls
						// at speed 18 along 90 degrees. Its x is saved in fVal[2] for re-entry,
						// and iVal[5] = 4 fixes the fan width used in sub-state 3.
						if (info.movingFlag == false)
						{
							EffectManager.effect("shieldia_guidline", GameManager.x + info.pos.X, 300.0f, 0.0f, new Vector3(), new Vector3(), null);
							SoundManager.playSE("shield_smash", true);
							
							MoverInfo.dispose(info.moverInfo);
							
							MoverInfo mi = Mover.create();
							mi.handler.add(mi, BasicMover.create(270.0f, 8.0f, - 0.4f, 1.0f, 2, 100.0f));
							mi.handler.add(mi, BasicMover.create(90.0f, 18.0f));
							info.moverInfo = MoverInfo.setMoverInfo(mi, info);
							info.movingFlag = true;
							
							info.iVal[5] = 4;
							info.fVal[2] = info.pos.X;
							++info.iVal[4];
						}
					}
					else if (info.iVal[4] == 3)
					{
						if (info.count % 3 == 0)
						{
							// 弾のサウンド
							SoundManager.playSE("bullet2", true);
							
							// With iVal[5] = 4 each fan spans angleDisp = 80 degrees with num = 8,
							// so it fires 7 bullets about 11.43 degrees apart. The left fan starts
							// near 205 + vari - 40 + 5.71 ≈ 170.7 + vari, and oyaAngle2 subtracts
							// vari so the two fans jitter as mirror images.
							float vari = - 5.0f + Util.randFloat(10.0f);
							float angleDisp = 60.0f + info.iVal[5] * 5;
							int num = 4 + (info.iVal[5] / 2 * 2);
							float oyaAngle1 = 180 + 25 + vari;
							float oyaSpeed1 = 3;
							float min1 = oyaAngle1 - angleDisp / 2.0f + angleDisp / ((float) (num - 1)) / 2.0f;
							for (int i = 0; i < num - 1; ++i)
							{
								BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X + 30.0f, info.pos.Y, BasicMover.create(min1  + angleDisp / ((float) (num - 1)) * i, oyaSpeed1, 0, 0.0f), "mb1_blue"); 
							}
							
							float oyaAngle2 = 360 - 25 - vari;
							float oyaSpeed2 = 3;
							float min2 = oyaAngle2 - angleDisp / 2.0f + angleDisp / ((float) (num - 1)) / 2.0f;
							for (int i = 0; i < num - 1; ++i)
							{
								BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X - 30.0f, info.pos.Y, BasicMover.create(min2 + angleDisp / ((float) (num - 1)) * i, oyaSpeed2, 0, 0.0f), "mb1_blue"); 
							}
							
							// Five red bullets also leave in a random 45-degree cone starting at
							// 247.5 degrees.
							float min3 = 270.0f - 15.0f - 7.5f;
							for (int i = 0; i < 5; ++i)
							{
								GameObjectInfo go = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(min3 + Util.randFloat(45.0f), 2.0f, 0.001f + Util.randFloat(0.1f), 7.0f), "vb1_red", 255, 255, 255);
								go.image.addMode = true;
							}
						}
						// Past y 620 the boss reappears above the screen at the saved x, waits 120
						// via StopMover and descends 250 units. bounding.div returns to 0 as at
						// spawn, and iVal[7] = 1 hides the gauge ring until sub-state 4 restores
						// both.
						if (info.pos.Y >= 620)
						{
							info.pos.X = info.fVal[2];
							info.pos.Y = - 70.0f;
							MoverInfo.dispose(info.moverInfo);
							MoverInfo mi = Mover.create();
							mi.handler.add(mi, StopMover.create(120));
							mi.handler.add(mi, BasicMover.create(90.0f, 8.0f, - 0.15f, 1.0f, 2, 250.0f));
							mi.handler.setLoop(mi, 1);
							
							info.moverInfo = MoverInfo.setMoverInfo(mi, info);
							info.movingFlag = true;
							++info.iVal[4];
							info.iVal[5] = 0;
							info.bounding.div = 0;
							info.iVal[7] = 1;
						}
					}
					else if (info.iVal[4] == 4)
					{
						// iVal[5] was reset to 0, so div 2 and the gauge return after 120 calls.
						// The sub-state advances once the descent finishes.
						++info.iVal[5];
						if (info.iVal[5] == 120)
						{
							info.bounding.div = 2;
							info.iVal[7] = 0;
						}
						if (info.movingFlag == false)
						{
							++info.iVal[4];
						}
					}
				}
				else if (800 <= info.count && info.count <= 1100)
				{
					// Takes four aim angles relative to the player direction (±110 and ±80) and
					// resets the sweep counters.
					if (info.count <= 801)
					{
						info.fVal[2] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 110.0f;
						info.fVal[3] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 110.0f;
						info.fVal[4] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - 80.0f;
						info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) + 80.0f;
						info.iVal[5] = 0;
						info.iVal[4] = 0;
						info.iVal[2] = 0;
						info.iVal[9] = 0;
						ShootingInfo.shieldFlag = false;
						// 弾のサウンド
						SoundManager.playSE("bullet1", true);
					}
					else if (info.count % 1 == 0)
					{
						// count % 1 is always 0, so four bullets fire every call. iVal[4] walks
						// from 0 to 105 and back by 1, so the ±110 pair closes to 5 degrees from
						// the player line. iVal[9] walks from 0 to 70 and back by 2, so the ±80
						// pair closes to 10 degrees from that line.
						GameObjectInfo go = null;
						go = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[2] + info.iVal[4], 10.0f), "vb1_blue");
						go.image.addMode = true;
						go = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[3] - info.iVal[4], 10.0f), "vb1_blue");
						go.image.addMode = true;
						
						go = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[4] + info.iVal[9], 10.0f), "vb1_blue");
						go.image.addMode = true;
						go = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[5] - info.iVal[9], 10.0f), "vb1_blue");
						go.image.addMode = true;
						
						
						
						
						if (info.iVal[5] == 0)
						{
							++info.iVal[4];
							if (info.iVal[4] >= 105)
							{
								info.iVal[4] = 105;
								info.iVal[5] = 1;
							}
						}
						else
						{
							--info.iVal[4];
							if (info.iVal[4] <= 0)
							{
								info.iVal[4] = 0;
								info.iVal[5] = 0;
							}
						}
						if (info.iVal[2] == 0)
						{
							info.iVal[9] += 2;
							if (info.iVal[9] >= 70)
							{
								info.iVal[9] = 70;
								info.iVal[2] = 1;
							}
						}
						else
						{
							info.iVal[9] -= 2;
							if (info.iVal[9] <= 0)
							{
								info.iVal[9] = 0;
								info.iVal[2] = 0;
							}
						}
					}
				}
				else if (1100 <= info.count && info.count <= 1400)
				{
					if (info.count <= 1101)
					{
						// Charge above 300 unlocks a laser burst, with iVal[5] = shieldCount × 1.2
						// capped at 500: 400 gives 480, and 600 gives 500. The charge is banked
						// into fVal[1] for the END phase and shieldCount resets to 0. At 300 or
						// less the shield is simply raised again.
						if (ShootingInfo.shieldCount > 300)
						{
							info.iVal[6] = 1;
							info.iVal[5] = (int) (ShootingInfo.shieldCount * 1.2);
							if (info.iVal[5] < 300)
							{
								info.iVal[5] = 300;
							}
							else if (info.iVal[5] > 500)
							{
								info.iVal[5] = 500;
							}
							info.iVal[2] = 0;
							EffectManager.effect("shield_parge", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(), new Vector3(), info);
							EffectManager.effect("small_tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(), new Vector3(), info);
							SoundManager.playSE("power_tame", true);
							info.fVal[6] = 0.0f;
							info.fVal[1] += ShootingInfo.shieldCount;
							ShootingInfo.shieldCount = 0;
						}
						else
						{
							info.iVal[6] = 0;
							ShootingInfo.shieldFlag = true;
						}
					}
					else if (info.iVal[6] == 1)
					{
						// iVal[2] counts calls from 1102, so lasers start at count 1222 (1222 % 3
						// == 1) and repeat every third count through 1399. The random spread is 10
						// + iVal[5] × 0.025 degrees, centred on the player: 22 degrees for iVal[5]
						// = 480.
						if (info.iVal[2]++ >= 120)
						{
							if (info.count % 3 == 1)
							{
								float tempAngle = 10.0f + info.iVal[5] * 0.025f;
								if (tempAngle > 360.0f)
								{
									tempAngle = 360.0f;
								}
								float angle = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - tempAngle / 2.0f + Util.randFloat(tempAngle);
								GameObjectInfo goo = LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, angle, Util.randFloat(5.0f) + 4.0f, 0.08f, 24.0f, "vb1_red", 0.15f);
								goo.screenDeathFlag = false;
								goo.image.addMode = true;
								
								SoundManager.playSE("bullet1", true);
							}
						}
					}
				}
				else if (1400 <= info.count && info.count <= 1450)
				{
				}
				else if (1450 <= info.count)
				{
					// Restarts the cycle at count 0 while fVal[9] is below 50. Setting it to 100
					// also makes count 1 of the next cycle skip creating boss_field.
					if (info.fVal[9] < 50.0f)
					{
						ShootingInfo.shieldFlag = false;
						info.fVal[9] = 100.0f;
						info.count = 0;
					}
				}
				
				
				// iVal[14] counts every call; the shield sound plays once it exceeds 3, then the
				// count restarts from 0.
				++info.iVal[14];
				// shieldingFlag is cleared after handling, so a set flag counts for one call only.
				// The first shielded call creates shieldia_shielded in oVal[1]. If the previous
				// effect is still inside its 30-call release window (iVal[11] > 1), that effect is
				// first deleted with false.
				if (ShootingInfo.shieldingFlag == true)
				{
					if (info.iVal[10] == 0)
					{
						if (info.iVal[11] > 1)
						{
							GameEffect[] ge = (GameEffect[]) info.oVal[1];
							foreach (GameEffect g in ge)
							{
								EffectManager.deleteEffect(g, false);
							}
							info.iVal[11] = 0;
						}
						info.oVal[1] = EffectManager.effect("shieldia_shielded", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(), new Vector3(), info);
						info.iVal[10] = 1;
					}
					if (info.iVal[14] > 3)
					{
						SoundManager.playSE("shield", true);
						info.iVal[14] = 0;
					}
					ShootingInfo.shieldingFlag = false;
				}
				else
				{
					// When shielding stops, the effects are deleted with true and iVal[11] starts
					// the 30-call window that this line counts down.
					--info.iVal[11];
					if (info.iVal[10] == 1)
					{
						GameEffect[] ge = (GameEffect[])info.oVal[1];
						foreach (GameEffect g in ge)
						{
							EffectManager.deleteEffect(g, true);
						}
						info.iVal[10] = 0;
						info.iVal[11] = 30;
					}
				}
			}
			else if (info.iVal[0] == HartomanShieldia.STATE_END)
			{
				// At count 1 the boss flies to (240,150) with the shield raised. Once count passes
				// 40 and the flight ends, iVal[4] runs a charge-up step and then the laser
				// pinwheel.
				if (info.count == 1)
				{
					MoverInfo.dispose(info.moverInfo);
					info.bounding.div = 2;
					info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, 160.0f + 80.0f, 150.0f), 8.0f, - 0.08f, 3.0f, 2, Util.length(info.pos.X, info.pos.Y, 160.0f + 80.0f, 150.0f)), info);
					info.movingFlag = true;
					ShootingInfo.shieldFlag = true;
					info.iVal[4] = 0;
				}
				else if (info.count > 40 && info.movingFlag == false)
				{
					if (info.iVal[4] == 0)
					{
						ShootingInfo.shieldFlag = false;
						EffectManager.effect("tame", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(), new Vector3(), info);
						SoundManager.playSE("power_tame", true);
						// Returns the charge banked in fVal[1] across STOP cycles to shieldCount,
						// which sizes every shieldVal below; the lasers start at 300 and 240
						// degrees.
						ShootingInfo.shieldCount += (int) info.fVal[1];
						info.fVal[2] = 300.0f;
						info.fVal[3] = 240.0f;
						++info.iVal[4];
					}
					else
					{
						++info.iVal[4];
						if (info.iVal[4] > 120)
						{
							// Rate rises with charge: bair 0 fires every 8 frames, 7 or 8 every
							// frame; shieldVal reaches 8 only when shieldCount is at least 2000.
							int bair = (int) shieldVal(0, 8, ShootingInfo.shieldCount);	
							float speed = shieldVal(5.0f, 15, ShootingInfo.shieldCount);
							float added = shieldVal(0.01f, 0.05f, ShootingInfo.shieldCount);
							float len = shieldVal(15, 22, ShootingInfo.shieldCount);
							float width = shieldVal(0.05f, 0.1f, ShootingInfo.shieldCount);
							float senkaku = shieldVal(4.25f, 12.5f, ShootingInfo.shieldCount);
							
							// Each volley fires both angles and their opposites, then turns the
							// pair apart by 16.75 - senkaku degrees. At shieldCount 1000 that is a
							// volley every 4 calls at speed 10, turning 8.375 degrees.
							if (info.iVal[4] % System.Math.Max(8 - bair, 1) == 0)
							{
								GameObjectInfo go = null;
								go = LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, info.fVal[2], speed, added, len, "vb1_red", width);
								go.screenDeathFlag = false;
								
								go = LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, info.fVal[3], speed, added, len, "vb1_red", width);
								go.screenDeathFlag = false;
								
								go = LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, info.fVal[2] + 180.0f, speed, added, len, "vb1_red", width);
								go.screenDeathFlag = false;
								
								go = LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, info.fVal[3] + 180.0f, speed, added, len, "vb1_red", width);
								go.screenDeathFlag = false;
								
								// 弾のサウンド
								SoundManager.playSE("bullet1", true);
								
								info.fVal[2] -= 16.75f - senkaku;
								info.fVal[3] += 16.75f - senkaku;
							}
						}
					}
				}
			}
			// iVal[8] holds the previous call's shieldCount, so the charge effect and sound fire
			// only on the call where shieldCount first reaches 300. fVal[6] jumps to 360 to fill
			// the ring at once.
			if (info.iVal[8] < 300 && ShootingInfo.shieldCount >= 300)
			{
				EffectManager.effect("shield_charge", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0.0f, new Vector3(), new Vector3(), info);
				SoundManager.playSE("shield_charge", true);
				info.fVal[6] = 360.0f;
			}
			info.iVal[8] = ShootingInfo.shieldCount;
			{
				{
					{
						{
							{
								{
									
									// per is shieldCount as a percent of 300, capped at 100, and
									// fVal[6] eases 5% of the way toward 3.6 × per each call. At
									// shieldCount 150 the target is 180, and from 0 the first step
									// is 9 degrees.
									if (info.iVal[7] == 0)
									{
										float max = 300;
										float per = (ShootingInfo.shieldCount > max)?100: ShootingInfo.shieldCount * 100 / max;
										float per2 = 200;
										
										float startAngle = (360 * per / 100);
										float penAlpha = (1 * per / 100);
										
										float pA = 1;
										
										info.fVal[6] = MathHelper.Lerp(info.fVal[6], startAngle, 0.05f);
										if (info.fVal[6] >= 359.9)
										{
											// At full charge the ring uses the max image with a
											// tint whose green and blue pulse between 0 and 0.8
											// over 90 counts.
											pA = (float)(((float)System.Math.Sin(info.count % 90 * 360f / 90 * Math.PI / 180) + 1) * 0.8f / 2);
											GameManager.easyVertexEffectManager.add(GameManager.lowVertexEffectManager, OldRingEffect.create(60, MathHelper.ToRadians(270.0f), (float) MathHelper.ToRadians(info.fVal[6]), StateMover.create(85, 0, 1, 2), StateMover.create(70, 0, 1), StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), new Color(1, pA, pA), new Color(1, pA, pA), StateMover.create(per2, 0, 0, 0, 1), StateMover.create(per2, 0, 0, 0, 1), penAlpha, 1, StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), new Vector3(GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0), GameImageSourceMap.sub.get("shield_gage_max")));
										}
										else
										{
											GameManager.easyVertexEffectManager.add(GameManager.lowVertexEffectManager, OldRingEffect.create(60, MathHelper.ToRadians(270.0f), (float) MathHelper.ToRadians(info.fVal[6]), StateMover.create(85, 0, 1, 2), StateMover.create(70, 0, 1), StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), Color.White, Color.White, StateMover.create(per2, 0, 0, 0, 1), StateMover.create(per2, 0, 0, 0, 1), penAlpha, 1, StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), StateMover.create(0, 0, 1), new Vector3(GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0), GameImageSourceMap.sub.get("shield_gage")));
										}

										
									}
									
									// iVal[1] cycles from 0 to 59. Unshielded, frame 0 shows for 0
									// to 30 and frame 1 for 31 to 59; a raised shield always shows
									// frame 2.
									++info.iVal[1];
									if (info.iVal[1] >= 60)
									{
										info.iVal[1] = 0;
									}
									if (ShootingInfo.shieldFlag)
									{
										info.image.animate(2);
									}
									else if (info.iVal[1] <= 30)
										info.image.animate(0);
									else
										info.image.animate(1);
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Scales linearly from min at shieldCount 0 to max at 2000, clamped at max; for example,
		/// (15, 22) at 1000 gives 18.5.
		/// </summary>
		private float shieldVal(float min, float max, float shieldCount)
		{
			float MAX = 2000;
			return System.Math.Min((max - min) * shieldCount / MAX + min, max);
		}
		protected override void  paint(GameObjectInfo info)
		{
		}
		/// <summary>
		/// Lowers the shield and deletes the boss_field effects stored in oVal[0] at STOP count 1.
		/// </summary>
		public override bool death(GameObjectInfo info)
		{
			ShootingInfo.shieldFlag = false;
			GameEffect[] ge = (GameEffect[]) info.oVal[0];
			foreach (GameEffect g in ge)
			{
				EffectManager.deleteEffect(g, true);
			}
			
			return true;
		}
		/// <summary>
		/// Dead once hp, which starts at HPMAX, reaches zero or below.
		/// </summary>
		public override bool isDeath(GameObjectInfo info)
		{
			if (info.hp <= 0)
			{
				return true;
			}
			return false;
		}
	}
}
