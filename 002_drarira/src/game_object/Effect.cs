/*
 * Builds short-lived visual objects and bullet-spawning note objects for a shoot-'em-up, each as a
 * GameObject subclass. In every class, a static create fills a GameObjectInfo obtained from a
 * GameObjectManager factory, points its handler at one shared static instance, and keeps all
 * per-object state in the info's generic slots (iVal, fVal, lVal, oVal, target, children). The
 * overridden move, paint, isDeath and death hooks read and advance those slots. Because the
 * handler instance is shared, no class stores per-object data in its own fields. Some effects are
 * linked: a stone creates its trace, and an option object owns its children and releases them in
 * death.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

using drarira.util;
using drarira.manager;
using drarira.image;
using drarira.stage;
using drarira.game_object.mover.d2;
using drarira.game_object.mover;
using drarira.effect;
using drarira.sound;

namespace drarira.game_object
{
	/// <summary>
	/// 火の玉発生エフェクト
	/// </summary>
	public class ElementStoneParticleEffect : GameObject
	{
		/// <summary>
		/// 火の玉発生エフェクト
		/// </summary>
		/// <param name="x">発射位置x</param>
		/// <param name="y">発射位置y</param>
		/// <param name="seFlag">SEフラグ</param>
		/// <param name="nowElementPow">現在の火の玉威力</param>
		/// <returns></returns>
		public static GameObjectInfo create(float x, float y, bool seFlag, long nowElementPow)
		{
			// Takes its info from the middle effect layer. The particle first scatters in a random
			// direction, then flies to the field origin, and ends there by firing the charge
			// effect.
			GameObjectInfo info = GameObjectManager.createEffectMiddleInfo();
			info.handler = ElementStoneParticleEffect.handler;
			info.hp = 1;
			info.imageId = "element_particle";
			info.pos.X = x;
			info.pos.Y = y;
			info.image = GameImage.create(info.imageId);
			info.image.addMode = true;
			info.image.scale(0.5f);
			// The first leg heads in a random direction from Util.randFloat(360) at speed 5 with
			// the other fixed mover parameters. Once movingFlag drops, move replaces this mover.
			info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.randFloat(360), 5, -0.06f, 0.1f, 1, 30f), info);

			// iVal[2] is the phase. 0 is scattering, 1 is flying to the origin, and 2 means
			// finished, which isDeath reports. iVal[3] starts low so the particle fades in.
			info.iVal[2] = 0;
			info.iVal[3] = 15;//アルファ値
			info.iVal[4] = seFlag ? 1 : 0;//SE有効フラグ。0:SE無効、1:SE有効
			info.lVal = nowElementPow;//現在のエレメント威力
			return info;
		}

		override protected void move(GameObjectInfo info)
		{
			// When movingFlag is false in phase 0, the scatter mover is disposed before a new one
			// is attached, so the info never keeps both. The new mover aims from the current
			// position at (0,0) and gets the current distance to the origin as its last argument.
			// For example, from (30,40) it receives length 50.
			if ( !info.movingFlag  &&  info.iVal[2] == 0 )
			{//開始位置に到着した際の処理
				MoverInfo.dispose( info.moverInfo );
				// movingFlag is set back to true here. Without that, the phase-1 check below would
				// run in the same call and end the particle before the second leg starts.
				info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, 0, 0), 9f, 0.08f, 20f, 2, Util.length(info.pos.X, info.pos.Y, 0, 0)), info);
				info.movingFlag = true;
				info.iVal[2] = 1;
			}
			// Runs once the second mover has cleared movingFlag. It fires the charge effect at the
			// fixed point (143,36), plays the sound only when the create flag was set, and then
			// moves to phase 2.
			if ( !info.movingFlag  &&  info.iVal[2] == 1 )
			{
				if (info.iVal[4] == 1)
				{
					SoundManager.playSE("element_stone_particle");
				}
				EffectManager.effect("element_charge", 143, 36, 0, new Vector3(0, 0, 0), new Vector3(0, 0, 0));

				info.iVal[2] = 2;
			}
			// Alpha climbs 15, 35, …, 175, 195 and stops at 195, because 175 is the last value
			// below 180. 195 still fits the byte cast in paint.
			if ( info.iVal[3] < 180 )
			{//アルファ値を最大値まで上昇させる
				info.iVal[3] += 20;
			}
		}

		override protected void paint(GameObjectInfo info)
		{
			info.image.alpha((byte)info.iVal[3]);
		}

		public override bool isDeath(GameObjectInfo info)
		{
			return info.iVal[2] == 2;
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

		/// <summary>
		/// This is the single handler shared by every particle created through create. It has no
		/// per-particle state.
		/// </summary>
		private static ElementStoneParticleEffect handler = new ElementStoneParticleEffect();
	}

	/// <summary>
	/// 魔法エフェクト
	/// </summary>
	public class MagicBEffect : GameObject
	{
		/// <summary>
		/// 魔法エフェクト
		/// </summary>
		/// <param name="x">弾発生位置x</param>
		/// <param name="y">弾発生位置y</param>
		/// <returns></returns>
		public static GameObjectInfo create(float x, float y)
		{
			// Uses the plain effect layer and a mover heading 270 degrees with negative
			// acceleration, so the effect slows while its image shrinks.
			GameObjectInfo info = GameObjectManager.createEffectInfo();
			info.handler = MagicBEffect.handler;
			info.hp = 1;
			info.imageId = "pBullet_hikari";
			info.pos.X = x;
			info.pos.Y = y;
			info.image = GameImage.create(info.imageId);
			info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(270, 5, -0.1f, 1), info);
			
			info.iVal[0] = 0;
			return info;
		}

		override protected void move(GameObjectInfo info)
		{
			// iVal[0] counts move calls. With the shrink below, count 10 gives scale 0.7 and count
			// 30 gives 0.1.
			info.iVal[0]++;
			info.image.scale(1-0.03f*info.iVal[0]);
			// At exactly count 40, this spawns a player-magic bullet held in place by
			// StopMover(300) with the magic-circle image, and plays its sound. isDeath uses the
			// same equality, so the spawn happens once, on the call where the effect is retired.
			if ( info.iVal[0]==40 )
			{
				BasicBullet.create(GameObjectManager.createPlayerMagicInfo(), info.pos.X, info.pos.Y, StopMover.create(300), 9999999, 9999999, "hikaruMagicCircle", 255, 255, 255);
				SoundManager.playSE("magic_baria");
			}
		}

		override protected void paint(GameObjectInfo info){/*paintは行なわない*/}

		public override bool isDeath(GameObjectInfo info)
		{
			return info.iVal[0] == 40;
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

		private static MagicBEffect handler = new MagicBEffect();
	}

	/// <summary>
	/// 文字列エフェクト
	/// </summary>
	public class StringEffect : GameObject
	{
		/// <summary>
		/// 文字列エフェクト
		/// </summary>
		/// <param name="msg">文字列</param>
		/// <param name="x">発射位置x</param>
		/// <param name="y">発射位置y</param>
		/// <param name="count">何カウント後に消えるか</param>
		/// <param name="moverInfo">GameObjectの移動モード</param>
		/// <param name="scale">拡大縮小値</param>
		/// <param name="r">Red成分(0〜255)</param>
		/// <param name="g">Green成分(0〜255)</param>
		/// <param name="b">Blue成分(0〜255)</param>
		/// <param name="a">透明度(0〜255)</param>
		/// <returns></returns>
		public static GameObjectInfo create(string msg, float x, float y, int count, float scale, byte r, byte g, byte b, byte a, MoverInfo moverInfo)
		{
			// Sits on the low effect layer. The image is rendered from the message text itself,
			// not from an image id.
			GameObjectInfo info = GameObjectManager.createEffectLowInfo();
			info.handler = StringEffect.handler;
			info.hp = 1;
			info.image = GameImage.createMsg(msg);
			info.pos.X = x;
			info.pos.Y = y;
			// With a null moverInfo, no mover is attached and the text stays at (x,y) for its
			// whole life.
			if (moverInfo != null )
			{
				info.moverInfo = MoverInfo.setMoverInfo(moverInfo, info);
			}
			info.image.color(r, g, b);
			info.image.alpha(a);
			info.image.scale(scale);

			// iVal[0] is the remaining lifetime. A count of 0 or below makes isDeath true on the
			// first check.
			info.iVal[0] = count;

			return info;
		}

		override protected void move( GameObjectInfo info )
		{
			info.iVal[0]--;
		}

		override protected void paint(GameObjectInfo info){/*paintは行なわない*/}

		public override bool isDeath(GameObjectInfo info)
		{
			// Uses <= rather than ==, so a negative starting count also ends the effect.
			return info.iVal[0] <= 0;
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

		private static StringEffect handler = new StringEffect();
	}

	/// <summary>
	/// ロゴエフェクト
	/// </summary>
	public class LogoEffect : GameObject
	{
		/// <summary>
		/// ロゴエフェクト
		/// </summary>
		/// <param name="imageId">画像ID</param>
		/// <param name="x">x座標</param>
		/// <param name="y">y座標</param>
		/// <param name="alphaTime">アルファ値を最大にするまでのカウント</param>
		/// <param name="viewTime">画像を表示し続ける時間</param>
		/// <returns></returns>
		public static GameObjectInfo create(string imageId, float x, float y, int alphaTime, int viewTime)
		{
			// Runs in three phases over iVal[2]: fade and stretch in for alphaTime counts, hold
			// for viewTime counts, then fade and stretch out for another alphaTime counts.
			// alphaTime must be greater than zero, because paint divides by it.
			GameObjectInfo info = GameObjectManager.createEffectInfo();
			info.handler = LogoEffect.handler;
			info.hp = 1;
			info.imageId = imageId;
			info.pos.X = x;
			info.pos.Y = y;
			info.image = GameImage.create(imageId);

			info.iVal[0] = alphaTime;
			info.iVal[1] = viewTime;
			info.iVal[2] = 0;//count
			return info;
		}

		override protected void move(GameObjectInfo info)
		{
			info.iVal[2]++;
		}

		override protected void paint(GameObjectInfo info)
		{
			// Fade-in phase. Horizontal scale grows from 0 toward 1 while vertical scale shrinks
			// from 2 toward 1, so the logo opens out sideways.
			if (info.iVal[2] < info.iVal[0])
			{
				// 255 / alphaTime is integer division. With alphaTime 30 the step is 8, so count
				// 15 gives alpha 120 and count 29 gives 232, with scale (0.5, 1.5) at count 15.
				info.image.alpha((byte)(255 / info.iVal[0] * info.iVal[2]));
				info.image.scale(1f / info.iVal[0] * info.iVal[2], 2 - 1f / info.iVal[0] * info.iVal[2]);
			}
			else if ( info.iVal[2] < info.iVal[0] + info.iVal[1] )
			{
				info.image.alpha(255);
				info.image.scale(1, 1);
			}
			else
			{
				// Fade-out phase, measured from the end of the hold. With alphaTime 30 and
				// viewTime 60, the hold covers counts 30 to 89. Count 90 gives alpha 8 × 30 = 240
				// and scale (1, 1). Count 120 gives alpha 0 and scale (2.5, 0), so the logo widens
				// and flattens as it vanishes.
				info.image.alpha((byte)(255 / info.iVal[0] * (info.iVal[0] * 2 + info.iVal[1] - info.iVal[2])));
				info.image.scale(1.5f / info.iVal[0] * (info.iVal[2] - (info.iVal[0] + info.iVal[1]))+1, 1 - 1f / info.iVal[0] * (info.iVal[2] - ( info.iVal[0] + info.iVal[1] )));
			}

		}

		public override bool isDeath(GameObjectInfo info)
		{
			// Ends the effect on the first count past 2 × alphaTime + viewTime, which is 121 in
			// the example above. That is after alpha has reached 0.
			return info.iVal[2] > info.iVal[0]*2+info.iVal[1];
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

		private static LogoEffect handler = new LogoEffect();
	}

	/// <summary>
	/// 御門のザンゾウエフェクト
	/// </summary>
	public class MikadoZanzoEffect : GameObject
	{
		/// <summary>
		/// 御門のザンゾウエフェクト
		/// </summary>
		/// <param name="x">発射位置x</param>
		/// <param name="y">発射位置y</param>
		/// <param name="d">角度</param>
		/// <returns></returns>
		public static GameObjectInfo create(float x, float y, float d, bool kakusanFlag)
		{
			return create(x, y, d, kakusanFlag, "bossChanter");
		}

		/// <summary>
		/// 御門のザンゾウエフェクト
		/// </summary>
		/// <param name="x">発射位置x</param>
		/// <param name="y">発射位置y</param>
		/// <param name="d">角度</param>
		/// <param name="imageId">画像ID</param>
		/// <returns></returns>
		public static GameObjectInfo create(float x, float y, float d, bool kakusanFlag, string imageId)
		{
			// fVal[0] = 140 sets both the spread distance and the lifetime. The effect lives 140 /
			// 4 = 35 counts, and its alpha runs between 0 and 150 over those counts.
			GameObjectInfo info = GameObjectManager.createEffectInfo();
			info.handler = MikadoZanzoEffect.handler;
			info.hp = 1;
			info.imageId = imageId;
			info.image = GameImage.create(info.imageId);

			info.fVal[0] = 140;
			// With kakusanFlag set, the image starts at (x,y) and moves outward along d.
			if (kakusanFlag)
			{
				info.pos.X = x;
				info.pos.Y = y;
				info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(d, 4, 0, 0), info);
			}
			else
			{//収縮
				// Otherwise the image starts 140 units from (x,y) along angle d, converted to
				// radians for Math.Cos/Sin. Its mover points at d + 180, back toward (x,y).
				info.pos.X = info.fVal[0] * (float)Math.Cos(MathHelper.ToRadians(d)) + x;
				info.pos.Y = info.fVal[0] * (float)Math.Sin(MathHelper.ToRadians(d)) + y;
				info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(d + 180, 4, 0, 0), info);
			}

			// iVal[0] records which branch was taken so move can pick the matching alpha ramp.
			info.iVal[0] = kakusanFlag ? 1 : 0;
			info.iVal[1] = 0;//count
			return info;
		}

		override protected void move(GameObjectInfo info)
		{
			info.iVal[1]++;
			if ( info.iVal[0]==1 )
			{
				// Fades out. The step is 150 / 35 ≈ 4.29, so count 7 gives about 120 and count 35
				// reaches 0, at which point isDeath ends the effect.
				info.image.alpha((byte)(150f - (150f / (info.fVal[0] / 4f)) * info.iVal[1]));
			}
			else
			{
				// Fades in with the same step and reaches 150 at count 35.
				info.image.alpha((byte)(0 + (150f / ( info.fVal[0] / 4f )) * info.iVal[1]));
			}
		}

		override protected void paint(GameObjectInfo info) {/*paintは行なわない*/}

		public override bool isDeath(GameObjectInfo info)
		{
			return info.iVal[1] >= info.fVal[0]/4;
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

		private static MikadoZanzoEffect handler = new MikadoZanzoEffect();
	}


	/// <summary>
	/// ヘルメスの加速エフェクトのトレースエフェクト
	/// </summary>
	public class HermesTraceEffect : GameObject
	{
		/// <summary>
		/// ヘルメスの加速エフェクトのトレースエフェクト
		/// </summary>
		/// <param name="target">参照する先</param>
		/// <returns></returns>
		public static GameObjectInfo create( GameObjectInfo target )
		{
			// Follows its target every count and pulses its alpha. It does not override isDeath,
			// so removing it is left to the base GameObject behaviour.
			GameObjectInfo info = GameObjectManager.createEffect2Info();
			info.handler = HermesTraceEffect.handler;
			info.hp = 1;
			info.imageId = "hermesAura";
			info.target = target;
			info.pos.X = target.pos.X;
			info.pos.Y = target.pos.Y;
			info.image = GameImage.create(info.imageId);
			info.iVal[1] = 30;
			info.iVal[2] = 0;
			return info;
		}

		override protected void move(GameObjectInfo info)
		{
			// The position is copied from the target before anything else, so the aura stays on
			// the target even though it has no mover.
			info.pos.X = info.target.pos.X;
			info.pos.Y = info.target.pos.Y;
			// Alpha ping-pongs in steps of 5 between 30 and 240. Rising from 30 takes 42 steps to
			// reach 240, then the direction flips until it is back at 30. Both ends fit the byte
			// cast in paint.
			if ( info.iVal[2] == 0 )
			{
				info.iVal[1] += 5;
				if ( info.iVal[1] >= 240 )
				{
					info.iVal[2] = 1;
				}
			}
			else
			{
				info.iVal[1] -= 5;
				if (info.iVal[1] <= 30)
				{
					info.iVal[2] = 0;
				}
			}
		}

		override protected void paint(GameObjectInfo info)
		{
			info.image.alpha( (byte)info.iVal[1] );
			// Picks frame 0 while the target's iVal[0] is 15 or less and frame 1 otherwise, so the
			// target's own counter drives the animation.
			info.image.animate(info.target.iVal[0] <= 15 ? 0 : 1);
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

		private static HermesTraceEffect handler = new HermesTraceEffect();
	}

	/// <summary>
	/// ヘルメスのストーンエフェクト
	/// </summary>
	public class HermesStoneEffect : GameObject
	{
		/// <summary>
		/// ヘルメスのストーンエフェクト
		/// </summary>
		/// <param name="target">参照する先</param>
		/// <param name="imageId">画像ID</param>
		/// <returns></returns>
		public static GameObjectInfo create(GameObjectInfo target, string imageId)
		{
			// Four image ids each get a mover. The direction points at one offset, and the last
			// BasicMover argument is measured to a separate offset, so changing one offset does
			// not change the other. Any other image id gets no mover and the stone stays where its
			// target was.
			GameObjectInfo info = GameObjectManager.createEffect2Info();
			info.handler = HermesStoneEffect.handler;
			info.hp = 1;
			info.imageId = imageId;
			info.target = target;
			info.pos.X = target.pos.X;
			info.pos.Y = target.pos.Y;
			info.image = GameImage.create(info.imageId);
			info.iVal[1] = 30;
			info.iVal[2] = 0;

			// This compares string values with C# == on strings, so it is a content match, not a
			// reference match.
			if (imageId == "hermesStoneMizu")
			{//1stフォームの水
				info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, info.pos.X - 220, info.pos.Y - 70), 6, -0.02f, 2, 2, Util.length(info.pos.X, info.pos.Y, info.pos.X - 180, info.pos.Y - 70)), info);
			}
			if (imageId == "hermesStoneKaze")
			{//1stフォームの風
				info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, info.pos.X + 220, info.pos.Y - 70), 6, -0.02f, 2, 2, Util.length(info.pos.X, info.pos.Y, info.pos.X + 180, info.pos.Y - 70)), info);
			}
			if (imageId == "hermesStoneTi")
			{//2ndフォームの地
				info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, info.pos.X - 100, info.pos.Y + 50), 4, -0.02f, 2, 2, Util.length(info.pos.X, info.pos.Y, info.pos.X - 100, info.pos.Y + 30)), info);
			}
			if (imageId == "hermesStoneHi")
			{//2ndフォームの火
				info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, info.pos.X + 100, info.pos.Y + 50), 4, -0.02f, 2, 2, Util.length(info.pos.X, info.pos.Y, info.pos.X + 100, info.pos.Y + 30)), info);
			}

			// Creates the companion aura aimed at this stone and keeps it in target2, so death can
			// reach it.
			info.target2 = HermesStoneTraceEffect.create(info);

			return info;
		}

		override protected void move(GameObjectInfo info)
		{
		}

		override protected void paint(GameObjectInfo info)
		{
		}

		public override bool death(GameObjectInfo info)
		{
			// Setting the aura's hp to -1 passes its removal to whatever the aura's base isDeath
			// checks. The stone itself ends only when its own hp drops to 0 or below.
			info.target2.hp = -1;
			return true;
		}
		public override bool isDeath(GameObjectInfo info)
		{
			if (info.hp <= 0)
			{
				return true;
			}
			return false;
		}

		private static HermesStoneEffect handler = new HermesStoneEffect();
	}

	/// <summary>
	/// ヘルメスのストーンエフェクトのトレースエフェクト
	/// </summary>
	public class HermesStoneTraceEffect : GameObject
	{
		/// <summary>
		/// ヘルメスのストーンエフェクトのトレースエフェクト
		/// </summary>
		/// <param name="target">参照する先</param>
		/// <returns></returns>
		public static GameObjectInfo create(GameObjectInfo target)
		{
			// This is the aura paired with a stone. It behaves like the Hermes trace but uses the
			// stone aura image and follows the stone, not the boss.
			GameObjectInfo info = GameObjectManager.createEffect2Info();
			info.handler = HermesStoneTraceEffect.handler;
			info.hp = 1;
			info.imageId = "hermesStoneAura";
			info.target = target;
			info.pos.X = target.pos.X;
			info.pos.Y = target.pos.Y;
			info.image = GameImage.create(info.imageId);
			info.iVal[1] = 30;
			info.iVal[2] = 0;
			return info;
		}

		override protected void move(GameObjectInfo info)
		{
			// Copies the stone's position each count and runs the same 30-to-240 alpha ping-pong
			// in steps of 5.
			info.pos.X = info.target.pos.X;
			info.pos.Y = info.target.pos.Y;
			if (info.iVal[2] == 0)
			{
				info.iVal[1] += 5;
				if (info.iVal[1] >= 240)
				{
					info.iVal[2] = 1;
				}
			}
			else
			{
				info.iVal[1] -= 5;
				if (info.iVal[1] <= 30)
				{
					info.iVal[2] = 0;
				}
			}
		}

		override protected void paint(GameObjectInfo info)
		{
			info.image.alpha((byte)info.iVal[1]);
			// Animation frame selection reads the followed stone's iVal[0], with the same 15
			// threshold as the Hermes trace.
			info.image.animate(info.target.iVal[0] <= 15 ? 0 : 1);
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

		private static HermesStoneTraceEffect handler = new HermesStoneTraceEffect();
	}

	/// <summary>
	/// ゴーレムのオプションエフェクト
	/// </summary>
	public class GolemOptionEffect : GameObject
	{
		/// <summary>
		/// ゴーレムのオプションエフェクト
		/// </summary>
		/// <param name="x">発射位置x</param>
		/// <param name="y">発射位置y</param>
		/// <returns></returns>
		public static GameObjectInfo create(float x, float y)
		{
			GameObjectInfo info = GameObjectManager.createEffect2Info();
			info.handler = GolemOptionEffect.handler;
			info.oVal[0] = EffectManager.effect("zako_osa_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
			info.hp = 1;
			info.imageId = "pBullet_hi";
			info.pos.X = x;
			info.pos.Y = y;
			info.image = GameImage.create(info.imageId);

			return info;
		}

		override protected void move(GameObjectInfo info)
		{
		}

		override protected void paint(GameObjectInfo info)
		{
		}

		public override bool death(GameObjectInfo info)
		{
			// oVal[0] must hold the GameEffect array returned by the EffectManager.effect call in
			// create. Each entry is deleted before the object reports death, so the particle
			// effect does not outlive it.
			foreach ( GameEffect effect in (GameEffect[])info.oVal[0] )
			{
				EffectManager.deleteEffect(effect);
			}
			return true;
		}

		public override bool isDeath(GameObjectInfo info)
		{
			if (info.hp <= 0)
			{
				return true;
			}
			return false;
		}

		private static GolemOptionEffect handler = new GolemOptionEffect();
	}

	/// <summary>
	/// ソルジャーのオプションエフェクト
	/// </summary>
	public class SoldierOptionEffect : GameObject
	{
		/// <summary>
		/// ソルジャーのオプションエフェクト
		/// </summary>
		/// <param name="x">発射位置x</param>
		/// <param name="y">発射位置y</param>
		/// <returns></returns>
		public static GameObjectInfo create(float x, float y)
		{
			// The three extra infos, mae, naka and ushiro, come from the same factory and are
			// passed to the three children below.
			GameObjectInfo mae = GameObjectManager.createEffect2Info();
			GameObjectInfo naka = GameObjectManager.createEffect2Info();
			GameObjectInfo ushiro = GameObjectManager.createEffect2Info();

			GameObjectInfo info = GameObjectManager.createEffect2Info();
			info.handler = SoldierOptionEffect.handler;
			info.hp = 1;
			info.imageId = "soldia_option";
			info.pos.X = x;
			info.pos.Y = y;
			info.image = GameImage.create(info.imageId);
			info.iVal[1] = 30;
			info.iVal[2] = 0;

			info.fVal[0] = 0f;

			// Each child is built with the parent and its own spare info, with the values 2/180,
			// 4/100 and 6/50. Children are added in the order ushiro, naka, mae, which death
			// relies on by index.
			info.children.Add(SoldierOptionZanzoEffect.create(info, 2, 180, 180, 0, 180, ushiro));
			info.children.Add(SoldierOptionZanzoEffect.create(info, 4, 100, 100, 0, 100, naka));
			info.children.Add(SoldierOptionZanzoEffect.create(info, 6, 50, 50, 0, 50, mae));
			return info;
		}

		override protected void move(GameObjectInfo info)
		{
			// Spins 8 per count, which is one full turn every 45 counts if rotate takes degrees.
			info.fVal[0] += 8f;
		}

		override protected void paint(GameObjectInfo info)
		{
			info.image.rotate(info.fVal[0]);
		}

		public override bool death(GameObjectInfo info)
		{
			// Ends exactly the first three children through GameObjectManager.death. Anything
			// added to children beyond those three is not ended here.
			for ( int i=0;i<3;i++ )
			{
				GameObjectManager.death(info.children[i]);
			}
			return true;
		}

		public override bool isDeath(GameObjectInfo info)
		{
			if (info.hp <= 0)
			{
				return true;
			}
			return false;
		}

		private static SoldierOptionEffect handler = new SoldierOptionEffect();
	}

	/// <summary>
	/// 四方八方音符バレット
	/// </summary>
	public class CrossOnpuBullet : GameObject
	{
		/// <summary>
		/// 四方八方音符バレット
		/// </summary>
		/// <param name="x">発射位置x</param>
		/// <param name="y">発射位置y</param>
		/// <param name="d">進行方向</param>
		/// <param name="s">速度</param>
		/// <param name="boss">boss</param>
		/// <returns></returns>
		public static GameObjectInfo create(float x, float y, float d, float s, GameObjectInfo boss)
		{
			// The mover is attached before the other fields are set. The boss info is kept in
			// oVal[0] because the firing rhythm follows the boss's count, not the note's own.
			GameObjectInfo info = GameObjectManager.createEffect2Info();
			info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(d, s), info);
			info.handler = CrossOnpuBullet.handler;
			info.hp = 1;
			info.imageId = "chanter_onpu";
			info.pos.X = x;
			info.pos.Y = y;
			info.image = GameImage.create(info.imageId);
			info.image.alpha(255);
			info.image.scale(0.5f);
			info.image.addMode = true;
			info.iVal[1] = 200;
			info.iVal[2] = 0;
			info.iVal[3] = 32;
			info.iVal[4] = 1;
			info.iVal[5] = 32;
			info.iVal[6] = 1;
			info.fVal[1] = 0;
			info.iVal[7] = 0;//回転方向切り替え用

			// This is a plain reference. move casts it back to GameObjectInfo on every call, so it
			// must stay a GameObjectInfo.
			info.oVal[0] = (GameObjectInfo)boss;//参照先

			return info;
		}

		override protected void move(GameObjectInfo info)
		{
			int v;
			v = 2;
			// Red bounces between below 5 and above 250 in steps of 2, starting at 200 and
			// falling. Green (step 3) and blue (step 5) start at 32 and rise. The channels move at
			// different rates, so the colour keeps cycling, and every value stays within 0 to 255
			// for the byte casts.
			if (info.iVal[2] == 0)
			{
				info.iVal[1] -= v;
				if (info.iVal[1] < 5)
				{
					info.iVal[2] = 1;
				}
			}
			else
			{
				info.iVal[1] += v;
				if (info.iVal[1] > 250)
				{
					info.iVal[2] = 0;
				}
			}

			v = 3;
			if (info.iVal[4] == 0)
			{
				info.iVal[3] -= v;
				if (info.iVal[3] < 5)
				{
					info.iVal[4] = 1;
				}
			}
			else
			{
				info.iVal[3] += v;
				if (info.iVal[3] > 250)
				{
					info.iVal[4] = 0;
				}
			}

			v = 5;
			if (info.iVal[6] == 0)
			{
				info.iVal[5] -= v;
				if (info.iVal[5] < 5)
				{
					info.iVal[6] = 1;
				}
			}
			else
			{
				info.iVal[5] += v;
				if (info.iVal[5] > 250)
				{
					info.iVal[6] = 0;
				}
			}

			// The rotation sways: it is pulled 7% of the way toward 30 each count until it passes
			// 27, then toward -30 until it passes -27, so it eases at both ends.
			if (info.iVal[7] == 0)
			{
				info.fVal[1] = MathHelper.Lerp(info.fVal[1], 30, 0.07f);
				if (info.fVal[1] > 27)
				{
					info.iVal[7] = 1;
				}
			}
			else
			{
				info.fVal[1] = MathHelper.Lerp(info.fVal[1], -30, 0.07f);
				if (info.fVal[1] < -27)
				{
					info.iVal[7] = 0;
				}
			}

			// viewMargin keeps firing and particles to notes well inside the field. The bullet
			// check uses 5 instead of the margin on the bottom edge.
			int viewMargin = 15;
			// Fires once every 100 boss counts, so every note on screen shoots on the same count.
			if (((GameObjectInfo)info.oVal[0]).count % 100 == 0
				&& info.pos.X - viewMargin > 0 && info.pos.X + viewMargin < GameManager.width && info.pos.Y - viewMargin > 0 && info.pos.Y + 5 < GameManager.height)
			{
				SoundManager.playSE("bullet3");
				float d;

				//X軸切替処理
				d = 0;
				// Fires right (0) when the note is at x 240 or left of it, and left (180) when it
				// is right of 240.
				if ( info.pos.X > 240 )
				{
					d = 180;
				}

				//Y軸からの加速処理
				float s;
				s = 1.5f;
				// Below y 460 the bullet slows linearly: y 460 gives 1.2, y 507.5 gives 0.7, and y
				// 555 gives 0.2. Notes at 460 or above fire at 1.5.
				if ( info.pos.Y > 460 )
				{
					s = 0.2f + 1f/95f * (95-(info.pos.Y-460));
				}

				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(d, s), "vb2_orange");

			}
			// Particles are emitted every 3 of the note's own counts, with their position
			// converted by adding GameManager.x and GameManager.y.
			if ( info.count % 3 == 0 &&
				 info.pos.X - viewMargin > 0 && info.pos.X + viewMargin < GameManager.width && info.pos.Y - viewMargin > 0 && info.pos.Y + viewMargin < GameManager.height)
			{
				EffectManager.effect("chanter_onpu_particle", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f));
			}
			if ( info.count % 55 == 0 && 
				 info.pos.X - viewMargin > 0 && info.pos.X + viewMargin < GameManager.width && info.pos.Y - viewMargin > 0 && info.pos.Y + viewMargin < GameManager.height)
			{
				// Unlike the particle call, this light effect is passed the note's info as well.
				EffectManager.effect("chanter_onpu_light", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
			}
		}

		override protected void paint(GameObjectInfo info)
		{
			info.image.color((byte)info.iVal[1], (byte)info.iVal[3], (byte)info.iVal[5]);
			info.image.rotate(info.fVal[1]);
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

		private static CrossOnpuBullet handler = new CrossOnpuBullet();
	}

	/// <summary>
	/// 発射音符バレット
	/// </summary>
	public class CanonOnpuBullet : GameObject
	{
		/// <summary>
		/// 発射音符バレット
		/// </summary>
		/// <param name="x">発射位置x</param>
		/// <param name="y">発射位置y</param>
		/// <param name="d">進行方向</param>
		/// <param name="daiFlag">大弾Flag</param>
		/// <returns></returns>
		public static GameObjectInfo create(float x, float y, float d, bool daiFlag)
		{
			GameObjectInfo info = GameObjectManager.createEffect2Info();
			// The mover starts at speed 1 and adds 0.05 per count, with a final parameter of 6.
			// fVal[2] keeps the launch angle so every volley is aimed relative to it.
			info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(d, 1f, 0.05f, 6), info);
			info.handler = CanonOnpuBullet.handler;
			info.hp = 1;
			info.imageId = "chanter_onpu";
			info.pos.X = x;
			info.pos.Y = y;
			info.image = GameImage.create(info.imageId);
			info.image.alpha(255);
			info.image.scale(0.5f);
			info.image.addMode = true;
			info.iVal[1] = 200;
			info.iVal[2] = 0;
			info.iVal[3] = 32;
			info.iVal[4] = 1;
			info.iVal[5] = 32;
			info.iVal[6] = 1;
			info.fVal[1] = 0;
			info.iVal[7] = 0;//回転方向切り替え用

			info.iVal[8] = 0;//発射回数
			info.fVal[2] = d;//1発目の角度
			info.iVal[9] = daiFlag ? 1 : 0;//大弾Flag

			return info;
		}

		override protected void move(GameObjectInfo info)
		{
			int v;
			v = 2;
			if (info.iVal[2] == 0)
			{
				info.iVal[1] -= v;
				if (info.iVal[1] < 5)
				{
					info.iVal[2] = 1;
				}
			}
			else
			{
				info.iVal[1] += v;
				if (info.iVal[1] > 250)
				{
					info.iVal[2] = 0;
				}
			}

			v = 3;
			if (info.iVal[4] == 0)
			{
				info.iVal[3] -= v;
				if (info.iVal[3] < 5)
				{
					info.iVal[4] = 1;
				}
			}
			else
			{
				info.iVal[3] += v;
				if (info.iVal[3] > 250)
				{
					info.iVal[4] = 0;
				}
			}

			v = 5;
			if (info.iVal[6] == 0)
			{
				info.iVal[5] -= v;
				if (info.iVal[5] < 5)
				{
					info.iVal[6] = 1;
				}
			}
			else
			{
				info.iVal[5] += v;
				if (info.iVal[5] > 250)
				{
					info.iVal[6] = 0;
				}
			}

			if (info.iVal[7] == 0)
			{
				info.fVal[1] = MathHelper.Lerp(info.fVal[1], 30, 0.07f);
				if (info.fVal[1] > 27)
				{
					info.iVal[7] = 1;
				}
			}
			else
			{
				info.fVal[1] = MathHelper.Lerp(info.fVal[1], -30, 0.07f);
				if (info.fVal[1] < -27)
				{
					info.iVal[7] = 0;
				}
			}

			int viewMargin = 15;
			// iVal[9] chooses between the large cannon pattern and the machine-gun pattern. Both
			// read the note's own count.
			if (info.iVal[9] == 1)
			{//大砲
				info.iVal[8]++;
				// Every 10 counts the cannon fires a full ring of 16 blue bullets, 22.5 degrees
				// apart, starting at the launch angle.
				if (info.count % 10 == 0
					&& info.pos.X - viewMargin > 0 && info.pos.X + viewMargin < GameManager.width && info.pos.Y - viewMargin > 0 && info.pos.Y + viewMargin < GameManager.height)
				{
					SoundManager.playSE("bullet2");
					float d2 = info.fVal[2];

					for (int i = 0; i < 16; i++)
					{
						float dd = d2 + 22.5f * i;
						// Speed and the third mover argument both grow with count. At count 40 the
						// speed is 0.5 and the third argument is 0.05. MathHelper.Max keeps the
						// third argument at least 0.001.
						BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(dd, 0.01f*(info.count+10f), MathHelper.Max(0.001f * (info.count + 10f),0.001f), 3), "vb2_blue");
					}
				}

				// Every 2 counts, 8 red additive bullets leave backward. Their headings start 22.5
				// degrees short of the reverse of the launch angle and are offset by
				// Util.randFloat(45), which centres them on the reverse heading if that offset
				// spans 0 to 45.
				if ( info.count % 2 == 0 &&
					 info.pos.X - viewMargin > 0 && info.pos.X + viewMargin < GameManager.width && info.pos.Y - viewMargin > 0 && info.pos.Y < GameManager.height )
				{
					float d3 = info.fVal[2] + 180 - 22.5f;
					for ( int i=0;i<8;i++ )
					{
						GameObjectInfo g = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(d3+Util.randFloat(45), 2f, 0.001f+Util.randFloat(0.1f), 7), "vb1_red", 255, 255, 255);
						g.image.addMode = true;
					}
				}
			}
			else
			{//機銃
				info.iVal[8]++;
				if (info.count % 3 == 0 &&
					info.pos.X - viewMargin > 0 && info.pos.X + viewMargin < GameManager.width && info.pos.Y - viewMargin > 0 && info.pos.Y < GameManager.height)
				{
					// Every 3 counts the machine gun fires 6 red additive bullets fanned 12
					// degrees apart behind the note. With a launch angle of 0, the headings are
					// 150, 162, 174, 186, 198 and 210.
					float d3 = info.fVal[2] + 180 - 30;
					for (int i = 0; i < 6; i++)
					{
						// Speed is 0.01 × count with a floor of 0.4, so count 20 gives 0.4 and
						// count 100 gives 1.0. The third argument is 0.001 × count with a floor of
						// 0.001.
						GameObjectInfo g = BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(d3 + 12 * i, MathHelper.Max(0.4f, 0.01f * (info.count)), MathHelper.Max(0.001f * (info.count), 0.001f), 8), "vb1_red", 255, 255, 255);
						g.image.addMode = true;
					}
				}
			}
			

			// The particle and light emission below matches CrossOnpuBullet. It is gated on the
			// note's own count and uses the same margins.
			if (info.count % 3 == 0 &&
				info.pos.X - viewMargin > 0 && info.pos.X + viewMargin < GameManager.width && info.pos.Y - viewMargin > 0 && info.pos.Y + viewMargin < GameManager.height)
			{
				EffectManager.effect("chanter_onpu_particle", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f));
			}
			if (info.count % 55 == 0 &&
				info.pos.X - viewMargin > 0 && info.pos.X + viewMargin < GameManager.width && info.pos.Y - viewMargin > 0 && info.pos.Y + viewMargin < GameManager.height)
			{
				EffectManager.effect("chanter_onpu_light", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), info);
			}
		}

		override protected void paint(GameObjectInfo info)
		{
			info.image.color((byte)info.iVal[1], (byte)info.iVal[3], (byte)info.iVal[5]);
			info.image.rotate(info.fVal[1]);
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

		private static CanonOnpuBullet handler = new CanonOnpuBullet();
	}
}
