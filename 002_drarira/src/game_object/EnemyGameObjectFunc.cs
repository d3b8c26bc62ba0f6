/*
 * Per-frame attack routines for several enemy kinds, written as static methods of the partial
 * EnemyGameObject that each take the enemy's GameObjectInfo. On the first call a routine sees
 * danmakuActionFirst set. It then spawns option children, stores effect handles in oVal, seeds
 * counters in iVal and angles in fVal, and clears the flag, so later calls only advance a frame
 * counter and fire bullets when that counter reaches fixed values. The routines return false while
 * running, and some return true at a fixed end count. The Final routines release the children and
 * effects their routine made, and award score and the kill count only when hp is zero or below.
 */
using drarira.util;
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.input;
using drarira.game_object.mover.d2;
using drarira.script;
using drarira.effect;
using Microsoft.Xna.Framework.Graphics;
using drarira.game_object.danmaku;
using drarira.shooting_info;
using drarira.sound;
using drarira.image;

namespace drarira.game_object
{
	public partial class EnemyGameObject : GameObject
	{

		//5面中ボス
		private static bool stage5MiddleBoss(GameObjectInfo info)
		{
			//弾幕開始前のセットアップ
			if (info.danmakuActionFirst)
			{
				//中ボスフラグ
				ShootingInfo.middleBossFlag = true;
				//中ボス
				ShootingInfo.middleBoss = info;
				//中ボス最大HP
				ShootingInfo.middleBossMaxHp = info.hp;

				//子を生成
				info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, 30, 50, 5, info));
				// Together with the add above, this order fixes the child indices used below: 0
				// and 1 fire the aimed bursts, 2 and 3 fire the lasers, and 4 and 5 fire the
				// rings.
				info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, -30, 50, 5, info));
				info.children.Add(create("option", "pBullet_mizu", info.pos.X, info.pos.Y, 100, -20, 5, info));
				info.children.Add(create("option", "pBullet_mizu", info.pos.X, info.pos.Y, -100, -20, 5, info));
				info.children.Add(create("option", "pBullet_kaze", info.pos.X, info.pos.Y, 50, -80, 5, info));
				info.children.Add(create("option", "pBullet_kaze", info.pos.X, info.pos.Y, -50, -80, 5, info));

				//カウント
				info.iVal[4] = 0;
				//カウント３
				info.iVal[8] = 0;
				//カウント２
				info.iVal[5] = 70;
				//角度0
				info.fVal[0] = 0;
				//角度1
				info.fVal[1] = 0;
				//カウント３
				info.iVal[6] = 0;
				//角度2
				info.fVal[2] = 0;
				//カウント３
				info.iVal[7] = 0;
				//角度3
				info.fVal[3] = 0;

				//セット完了
				info.danmakuActionFirst = false;
			}

			//カウント進行
			if (info.iVal[4] > 30)
			{
				//進行しない
				info.iVal[4] = -1;
			}
			else if (info.iVal[4] >= 0)
			{
				//カウント進行
				info.iVal[4]++;

				//これより処理しない
				return false;
			}

			//カウント還流
			info.iVal[8]++;

			//弾幕終了判定
			if (info.iVal[8] > (44) * 50 + 45)
			{
				//中ボスフラグ
				ShootingInfo.middleBossFlag = false;
				// After iVal[8] passes 2245 (44*50+45), every call only clears the middle-boss
				// flag and returns, so no more bullets are made.
				return false;
			}

			//カウント進行
			info.iVal[5]++;

			//値セットアップ
			int intval = 80;
			// iVal[5] starts at 70 and is raised before this modulo, so the first step is 71. The
			// first burst comes on the 10th active frame (iVal[5] = 80), and then every 80 frames.
			int step = info.iVal[5] % intval;
			// Steps 0, 5, 10, 15 and 20 give a burst of five shots, one every 5 frames, from each
			// of children 0 and 1.
			switch (step)
			{
				case 0:
				case 5:
				case 10:
				case 15:
				case 20:
					//射撃音
					SoundManager.playSE("bullet1_mini");
					// The aim is taken only at step 0, so all five shots of a burst fly in the
					// same direction even if the player moves.
					if (step == 0)
					{
						//角度を取得
						info.fVal[0] = Util.toDegrees(info.children[0].pos.X, info.children[0].pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
						info.fVal[1] = Util.toDegrees(info.children[1].pos.X, info.children[1].pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
					}

					//弾生成
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[0], 5, 0, 0), "vBullet_hi");
					// The shot from child 1 uses its own angle (fVal[1]), measured from that
					// child's position to the player.
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[1], 5, 0, 0), "vBullet_hi");
					break;
			}

			//カウントセットアップ
			info.iVal[6]++;
			// iVal[6] counts every active frame, so a laser volley fires every 15 frames, but only
			// while iVal[8] is below 2200.
			intval = 15;
			if (info.iVal[6] % intval == 0 && info.iVal[8] < (44 * 50))
			{
				//射撃音
				SoundManager.playSE("bullet1");

				//ゴリゴリレーザー
				LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[2].pos.X, info.children[2].pos.Y, 110f + info.fVal[2], 2.5f, 0f, 0f, "nidle", 0.015f);
				// Each child fires a pair at 110 + fVal[2] and 70 - fVal[2], which are mirror
				// images about 90 degrees, so the pair opens and closes as fVal[2] grows.
				LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[2].pos.X, info.children[2].pos.Y, 70f - info.fVal[2], 2.5f, 0f, 0f, "nidle", 0.015f);
				LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[3].pos.X, info.children[3].pos.Y, 110f + info.fVal[2], 2.5f, 0f, 0f, "nidle", 0.015f);
				LazerBullet.create(GameObjectManager.createEnemyBInfo(), info.children[3].pos.X, info.children[3].pos.Y, 70f - info.fVal[2], 2.5f, 0f, 0f, "nidle", 0.015f);

				//角度を増やす
				info.fVal[2] += 360 / 16f;
			}

			//カウントセットアップ
			info.iVal[7]++;
			// A ring fires every 100 frames while iVal[8] is below 2000, so rings stop before the
			// lasers and before the 2245 end count.
			intval = 100;
			if (info.iVal[7] % intval == 0 && info.iVal[8] < (40 * 50))
			{
				//射撃音
				SoundManager.playSE("bullet2");

				// 16 bullets spaced 22 degrees apart cover 0 to 330 degrees of offset, so the ring
				// is not quite evenly closed.
				for (int i = 0; i < 16; i++)
				{
					// Child 4 adds fVal[2] and child 5 subtracts it, so the two rings turn in
					// opposite directions. fVal[2] is the same angle the lasers advance, so both
					// patterns shift each other.
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[4].pos.X, info.children[4].pos.Y, BasicMover.create(22f * i + info.fVal[2], 1f), "maruBullet");
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[5].pos.X, info.children[5].pos.Y, BasicMover.create(22f * i - info.fVal[2], 1f), "maruBullet");
				}

				//角度を増やす
				info.fVal[2] += 9.5f;
			}

			// This routine never returns true; its end is marked only by clearing
			// ShootingInfo.middleBossFlag.
			return false;
		}

		//5面中ボス終了処理
		private static bool stage5MiddleBossFinal(GameObjectInfo info)
		{
			//中ボスフラグ
			ShootingInfo.middleBossFlag = false;

			//子を削除
			foreach (GameObjectInfo childInfo in info.children) { GameObjectManager.death(childInfo); }

			//死亡モーション
			if (info.hp <= 0)
			{
				//エフェクト
				OldParticleEffect.setParticle(GameImageSourceMap.master.get("masterParticleBlood").image, 255, 200, 200, GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 270, 360, 100, 20, 1.0f, 0.1f, 10, 3, 30, 1, 1);
				//エフェクト音
				SoundManager.playSE("zako_death");

				//撃破得点
				deathScore(info);
				//雑魚撃破数
				if (info.scriptEnemyFlag) { ShootingInfo.enemyBusterCount++; }
			}

			// The flag is cleared and the children are killed whether or not hp reached zero.
			// Score, particles and the kill count need hp <= 0.
			return true;
		}

		//ひろしタイプ３
		private static bool stage1WayAndBaramaki(GameObjectInfo info)
		{
			//弾幕開始前のセットアップ
			if (info.danmakuActionFirst)
			{
				//最初に戻る
				info.iVal[4] = 0;

				//カウント進行
				info.iVal[5] = 0;
				//角度２
				info.fVal[7] = 0;
				//角度３
				info.fVal[8] = 0;

				//セット完了
				info.danmakuActionFirst = false;
			}

			//進行
			info.iVal[4]++;

			//１Way
			float maxSpeed = 60f; int wayNum = 6;
			// The scatter runs from count 90 to 90 + 10*8 = 170 and fires on counts 90, 100, …,
			// 170, which is nine shots.
			int baramakiStart = 90; int baramakiInterval = 10; int baramakiEnd = 8;//スキマ
			// Each scatter shot starts 15 degrees short of the aim captured at count 90 and adds
			// Util.randFloat(30), with a random speed from Util.randFloat(1.5f, 3.5f).
			float baramakiMaxSpeed = 30f;
			// At count 1 the six-way spread is 60 degrees wide with a step of 60/5 = 12 degrees.
			// The shots go at aim -30, -18, -6, +6, +18 and +30.
			if (info.iVal[4] == 1)
			{
				//角度を取得
				float lastDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - maxSpeed / 2;

				//弾生成
				for (int i = 0; i < wayNum; i++)
				{
					// The angle step is maxSpeed / (wayNum - 1), so wayNum must stay above 1 to
					// avoid a division by zero.
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(lastDegree + ((maxSpeed / (wayNum - 1)) * i), 3), "mb1_blue");
				}

				//射撃音
				SoundManager.playSE("bullet2");
			}
			else if (info.iVal[4] == 30)
			{
				//角度を取得
				float lastDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - maxSpeed / 2 + (maxSpeed / (wayNum - 1)) / 2;

				//弾生成
				for (int i = 0; i < wayNum - 1; i++)
				{
					// At count 30 the start is moved by half a step (6 degrees), so the five shots
					// at aim -24, -12, 0, +12 and +24 fall into the gaps of the first spread.
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(lastDegree + ((maxSpeed / (wayNum - 1)) * i), 3), "mb1_blue");
				}

				//射撃音
				SoundManager.playSE("bullet2");
			}
			else if (info.iVal[4] >= baramakiStart && info.iVal[4] <= baramakiStart + (baramakiInterval * baramakiEnd))
			{
				// The scatter aim is fixed once at count 90 and kept in fVal[5] for all nine
				// shots.
				if (info.iVal[4] == baramakiStart)
				{
					//角度を代入
					info.fVal[5] = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
				}

				// Subtracting baramakiStart lines the modulo up with the window, so shots fall on
				// 90, 100 and so on, not on multiples of 10 counted from 0.
				if ((info.iVal[4] - baramakiStart) % baramakiInterval == 0)
				{
					//射撃音
					SoundManager.playSE("bullet2");

					//弾生成
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(
						info.fVal[5] - baramakiMaxSpeed / 2 + Util.randFloat(baramakiMaxSpeed),
						Util.randFloat(1.5f, 3.5f)
					), "pinkBullet");
				}
			}
			else if (info.iVal[4] == baramakiStart + (baramakiInterval * baramakiEnd) + 130)
			{
				//ちくしょーです
				if (info.iVal[5] < 1) { info.iVal[4] = 0; }

				// At count 300 (90 + 80 + 130), the first pass resets iVal[4] to 0 and the whole
				// pattern plays again. On the second pass iVal[5] is already 1, so the counter
				// runs on past 300 and nothing more fires.
				info.iVal[5]++;
			}

			// The return value stays false even after the second pass, so this routine never
			// reports an end.
			return false;
		}

		//ひろしタイプ３終了処理
		private static bool stage1WayAndBaramakiFinal(GameObjectInfo info)
		{
			//死亡モーション
			if (info.hp <= 0)
			{
				//撃破エフェクト
				EffectManager.effect("zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3());
				//撃破音
				SoundManager.playSE("zako_death");

				//雑魚撃破数
				if (info.scriptEnemyFlag) { ShootingInfo.enemyBusterCount++; }
				//撃破得点
				deathScore(info);
			}

			return true;
		}

		//雑魚ゴーレム
		private static bool stage1ZakoGolem(GameObjectInfo info)
		{
			//弾幕開始前のセットアップ
			if (info.danmakuActionFirst)
			{
				//カウント進行
				info.iVal[4] = 0;
				info.iVal[5] = 0;

				//セット完了
				info.danmakuActionFirst = false;
			}

			//カウント進行
			info.iVal[4]++;

			//イメージ
			//↑←
			//↓→

			//値セットアップ
			if (info.iVal[4] == 1 || info.iVal[4] == 1 + 70)
			{
				//プレイヤの角度
				float playerDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
				//角度２
				info.fVal[7] = playerDegree + 40;
				//角度３
				info.fVal[8] = playerDegree - 40;
			}
			//初弾発射
			if (info.iVal[4] == 1 || info.iVal[4] == 1 + (60 * 2))
			{
				//弾
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[7], 1.5f), "mb2_blue");
				// The aim at count 1 is taken in the same call just above, so the first volley
				// already uses the player's current direction. The volley at count 121 uses the
				// aim taken at count 71.
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[8], 1.5f), "mb2_blue");
			}
			//射撃
			if (info.iVal[4] == 15 || info.iVal[4] == 15 + (60 * 2))
			{
				//弾
				SoundManager.playSE("bullet3");
				// Each of the two ±40 degree directions gets a pair 5 degrees to either side,
				// making four bullets that bracket the lines of the opening shots.
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[7] + 5, 1.5f), "mb2_blue");
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[7] - 5, 1.5f), "mb2_blue");
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[8] + 5, 1.5f), "mb2_blue");
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[8] - 5, 1.5f), "mb2_blue");
			}
			//２射目
			if (info.iVal[4] == 29 || info.iVal[4] == 29 + (60 * 2))
			{
				//弾
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[7], 1.5f), "mb2_blue");
				// This repeats the two center-line shots of count 1 (and 121), using the same
				// stored angles.
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(info.fVal[8], 1.5f), "mb2_blue");
			}
			//大玉発射
			if (info.iVal[4] == 80 || info.iVal[4] == 80 + (60 * 2))
			{
				//弾
				SoundManager.playSE("bullet2");
				// The large bullet is aimed fresh at fire time, not at the stored angles, and
				// fires at counts 80 and 200.
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 2), "pinkBullet");
			}

			//これで終わり
			if (info.iVal[4] == 80 + (60 * 2) + 5) { return true; }

			// The routine returns true at count 205, five frames after the last large bullet, and
			// returns false on every earlier count.
			return false;
		}

		//雑魚ゴーレム終了処理
		private static bool stage1ZakoGolemFinal(GameObjectInfo info)
		{
			//死亡モーション
			if (info.hp <= 0)
			{
				//撃破エフェクト
				EffectManager.effect("zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3());
				//撃破音
				SoundManager.playSE("zako_death");

				//雑魚撃破数
				if (info.scriptEnemyFlag) { ShootingInfo.enemyBusterCount++; }
				//撃破得点
				deathScore(info);
			}

			// The kill effect, sound, kill count and score all need hp <= 0, and true is returned
			// either way.
			return true;
		}

		//雑魚おさ
		private static bool stage1ZakoOsa(GameObjectInfo info)
		{
			//弾幕開始前のセットアップ
			if (info.danmakuActionFirst)
			{
				//白球１
				info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, -100, -10, 5, info));
				//白球２
				info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, 100, -10, 5, info));

				//エフェクト１
				info.oVal[0] = EffectManager.effect("zako_osa_effect_big", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3(), info);
				//エフェクト２
				info.oVal[1] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3(), info.children[0]);
				//エフェクト３
				info.oVal[2] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3(), info.children[1]);

				//カウント進行
				info.iVal[4] = 0;

				//セット完了
				info.danmakuActionFirst = false;
			}

			//カウント進行
			info.iVal[4]++;

			//値のセットアップ
			if (info.iVal[4] == 90 || info.iVal[4] == 90 + 200)
			{
				//角度を取得
				float playerDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
				//角度２
				info.fVal[7] = playerDegree;
			}

			//射撃タイプ１
			if (info.iVal[4] >= 90 && info.iVal[4] <= 120 && info.iVal[4] % 10 == 0)
			{
				//射撃音
				SoundManager.playSE("bullet2");

				//射撃
				float width = info.iVal[4] <= 100 ? 15f / 2 : 15f;//広がり
				// At counts 90 and 100 the spread is 7.5 degrees with 2 lanes. At counts 110 and
				// 120 it is 15 degrees with 4 lanes.
				int haba = info.iVal[4] <= 100 ? 2 : 4;//本数
				// The parity of count/10 alternates the layout. Count 90 is odd and fires one
				// bullet at the aim, 100 fires two at ±3.75, 110 fires three at -5, 0 and +5, and
				// 120 fires four at ±2.5 and ±7.5.
				if (((info.iVal[4] / 10) % 2) == 0)
				{
					//角度を取得
					float lastDegree = info.fVal[7] - width / 2;

					//弾生成
					for (int i = 0; i < haba; i++)
					{
						//向きの違う弾を生成
						BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 2), "mb2_red");
						// Both children fire the same angles, and those angles are measured from
						// the parent's position, not from each child.
						BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 2), "mb2_red");
					}
				}
				else
				{
					//角度を取得
					float lastDegree = info.fVal[7] - width / 2 + (width / (haba - 1)) / 2;

					//弾生成
					for (int i = 0; i < haba - 1; i++)
					{
						//向きの違う弾を生成
						BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 2), "mb2_red");
						// Here the start is moved by half a step and one fewer lane is fired, so
						// these shots fall between the lanes of the even-parity volleys.
						BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 2), "mb2_red");
					}
				}
			}

			//弾幕生成１
			if (info.iVal[4] == 160)
			{
				//弾の生成
				int angle = 15;
				// Only the angle (15 vs 20) and the sign of the fifth argument (4 vs -4) differ
				// between this call and the one at count 220.
				info.danmakuInfo = DanmakuNWay.create(info, 6, (float)angle, 360.0f, 4, false, 3, 6, 3.0f, 0.0f, 0.0f, "mb1_blue", 255, 255, 255);
			}

			//弾幕生成２
			if (info.iVal[4] == 220)
			{
				//直後弾幕を削除
				DanmakuInfo.dispose(info.danmakuInfo);

				//弾の生成
				int angle = 20;
				// The earlier DanmakuNWay is disposed just above before this one replaces it in
				// info.danmakuInfo.
				info.danmakuInfo = DanmakuNWay.create(info, 6, (float)angle, 360.0f, -4, false, 3, 6, 3.0f, 0.0f, 0.0f, "mb1_blue", 255, 255, 255);
				// danmakuFlag is set only for this second pattern, not for the one made at count
				// 160.
				info.danmakuFlag = true;
			}

			//射撃タイプ２
			if (info.iVal[4] >= 290 && info.iVal[4] <= 290 + 30 && info.iVal[4] % 10 == 0)
			{
				//射撃音
				SoundManager.playSE("bullet2");

				//射撃
				float width = info.iVal[4] <= 300 ? 15f / 2 : 15f;//広がり
				// This block repeats type 1 at 290 to 320, using the aim refreshed at count 290.
				// The parities of 29 to 32 again give 1, 2, 3 and then 4 bullets.
				int haba = info.iVal[4] <= 300 ? 2 : 4;//本数
				// Count 290 gives 29, which is odd, so the sequence starts with the single-bullet
				// layout as it did at 90.
				if (((info.iVal[4] / 10) % 2) == 0)
				{
					//角度を取得
					float lastDegree = info.fVal[7] - width / 2;

					//弾生成
					for (int i = 0; i < haba; i++)
					{
						//向きの違う弾を生成
						BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 2), "mb2_red");
						// As in type 1, both children share one set of angles.
						BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 2), "mb2_red");
					}
				}
				else
				{
					//角度を取得
					float lastDegree = info.fVal[7] - width / 2 + (width / (haba - 1)) / 2;

					//弾生成
					for (int i = 0; i < haba - 1; i++)
					{
						//向きの違う弾を生成
						BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 2), "mb2_red");
						// Along with the line above, this fills the gaps left by the even-parity
						// volley.
						BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 2), "mb2_red");
					}
				}
			}

			//これで終わり
			if (info.iVal[4] == 290 + 40) { return true; }

			// The routine returns true only at count 330, ten frames after the last type 2 volley.
			return false;
		}

		//雑魚おさ終了処理
		private static bool stage1ZakoOsaFinal(GameObjectInfo info)
		{
			//エフェクトを削除
			for (int i = 0; i < 3; i++) { foreach (GameEffect effect in ((GameEffect[])info.oVal[i])) { EffectManager.deleteEffect(effect, false); } }

			//子を削除
			foreach (GameObjectInfo childInfo in info.children) { GameObjectManager.death(childInfo); }

			//死亡モーション
			if (info.hp <= 0)
			{
				//撃破エフェクト
				EffectManager.effect("middle_zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3());
				//撃破音
				SoundManager.playSE("middle_zako_death");

				//雑魚撃破数
				if (info.scriptEnemyFlag) { ShootingInfo.enemyBusterCount++; }
				//撃破得点
				deathScore(info);
			}

			// The casts rely on the setup having stored GameEffect arrays in oVal[0] to oVal[2],
			// so this routine expects the setup to have run first.
			return true;
		}

		//雑魚ゴーレム
		private static bool stage3ZakoGolem(GameObjectInfo info)
		{
			//弾幕開始前のセットアップ
			if (info.danmakuActionFirst)
			{
				//白球１
				info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, -60, -10, 5, info));
				//白球２
				info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, 60, -10, 5, info));

				//エフェクト１
				info.oVal[0] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3(), info.children[0]);
				//エフェクト２
				info.oVal[1] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3(), info.children[1]);

				//カウント進行
				info.iVal[4] = 0;
				//間隔1
				info.fVal[1] = 120f;
				//間隔2
				info.fVal[2] = 60f;

				//セット完了
				info.danmakuActionFirst = false;
			}

			//カウント進行
			info.iVal[4]++;

			//射撃音
			if (info.iVal[4] == 55) { SoundManager.playSE("bullet1"); }
			//射撃
			if (info.iVal[4] >= 55 && info.iVal[4] <= 55 + 80 && info.iVal[4] % 3 == 0)
			{
				//射撃
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(info.fVal[1], 3), "vb2_orange");
				// fVal[1] starts at 120 and falls by 15.5 per shot, while fVal[2] starts at 60 and
				// rises by 15.5. Their sum stays 180, so the two streams sweep as mirror images
				// about 90 degrees. Shots fall on multiples of 3 from 57 to 135, which is 27 per
				// child.
				BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(info.fVal[2], 3), "vb2_orange");
				//間隔1
				info.fVal[1] -= 15.5f;
				//間隔2
				info.fVal[2] += 15.5f;
			}

			//射撃２
			if (info.iVal[4] == 55 + 80 + 40 || info.iVal[4] == 55 + 80 + 40 + 80 || info.iVal[4] == 55 + 80 + 40 + 80 * 2)
			{
				//広がり
				float width = 70f;
				//本数
				int haba = 10;
				//角度を取得
				float lastDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - width / 2;

				//弾生成
				for (int i = 0; i < haba; i++)
				{
					// Ten lanes over 70 degrees give a step of 70/9, about 7.78 degrees. The fan
					// is aimed fresh at counts 175, 255 and 335.
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 4.5f), "pinkBullet");
				}

				//射撃音
				SoundManager.playSE("bullet2");
			}
			//射撃３
			else if (info.iVal[4] == 55 + 80 + 40 + 40 || info.iVal[4] == 55 + 80 + 40 + 80 + 40)
			{
				//広がり
				float width = 70f;
				//本数
				int haba = 10;
				//角度を取得
				float lastDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - width / 2 + (width / (haba - 1)) / 2;

				//弾生成
				for (int i = 0; i < haba - 1; i++)
				{
					// At counts 215 and 295 the fan is moved by half a step and has nine lanes, so
					// these blue shots fall between the pink lanes fired 40 frames earlier.
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(lastDegree + ((width / (haba - 1)) * i), 4.5f), "mb1_blue");
				}

				//射撃音
				SoundManager.playSE("bullet2");
			}

			// The routine never returns true. After count 335 each call only advances the counter.
			return false;
		}
		
		//雑魚ゴーレム終了処理
		private static bool stage3ZakoGolemFinal(GameObjectInfo info)
		{
			//エフェクトを削除
			for (int i = 0; i < 2; i++) { foreach (GameEffect effect in ((GameEffect[])info.oVal[i])) { EffectManager.deleteEffect(effect, false); } }

			//子を削除
			foreach (GameObjectInfo childInfo in info.children) { GameObjectManager.death(childInfo); }

			//死亡モーション
			if (info.hp <= 0)
			{
				//撃破エフェクト
				EffectManager.effect("zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3());
				//撃破音
				SoundManager.playSE("zako_death");

				//雑魚撃破数
				if (info.scriptEnemyFlag) { ShootingInfo.enemyBusterCount++; }
				//撃破得点
				deathScore(info);
			}

			// Two arrays are released here because the setup stored only two effects, in oVal[0]
			// and oVal[1].
			return true;
		}

		//雑魚おさ
		private static bool stage3ZakoOsa(GameObjectInfo info)
		{
			//弾幕開始前のセットアップ
			if (info.danmakuActionFirst)
			{
				//白球１
				info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, -70, -10, 10, info));
				//白球２
				info.children.Add(create("option", "pBullet_hi", info.pos.X, info.pos.Y, 70, -10, 10, info));
				//子のuidを格納
				info.iVal[8] = info.children[0].uid;
				// The children are placed at ±70 and given a last argument of 10, where other
				// routines pass 5.
				info.iVal[9] = info.children[1].uid;

				//エフェクト１
				info.oVal[0] = EffectManager.effect("zako_osa_effect_big", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3(), info);
				//エフェクト２
				info.oVal[1] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3(), info.children[0]);
				//エフェクト３
				info.oVal[2] = EffectManager.effect("zako_osa_ball_effect", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3(), info.children[1]);

				//カウント進行
				info.iVal[4] = 0;
				//ずれ１
				info.fVal[1] = -5 * 2;
				//ずれ２
				info.fVal[2] = 27.0f;

				//セット完了
				info.danmakuActionFirst = false;
			}

			//カウント進行
			info.iVal[4]++;

			//射撃２
			int start = 45;
			// The sound plays once at 45, but the first volley waits until 48, the first multiple
			// of 6 in the window.
			if (info.iVal[4] == start)
			{
				//射撃音
				SoundManager.playSE("bullet1");
			}
			// Volleys fire on counts 48, 54, …, 120, which is 13 in all. Each child fires four
			// bullets offset by 0, 1, 2 and 3 times fVal[2] from the parent's aim at the player.
			if (info.iVal[4] >= start && info.iVal[4] <= start + 80 && info.iVal[4] % 6 == 0)
			{
				//角度を取得
				float playerDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);

				//弾生成
				for (int i = 0; i < 4; i++)
				{
					//左右の広がりを取得
					float width = i * info.fVal[2];
					//弾を生成
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(playerDegree + width - info.fVal[1], 4.5f), "vb2_red");
					// Child 1 mirrors child 0. With fVal[1] = -10, their first bullets go at aim
					// +10 and aim -10.
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(playerDegree - width + info.fVal[1], 4.5f), "vb2_red");
				}

				//ずれ
				info.fVal[1] += 1;
				// After 13 volleys fVal[1] has gone from -10 to 3 and fVal[2] from 27 to 17.25.
				// The two fans move across the aim and narrow.
				info.fVal[2] -= 0.75f;
			}
			
			//射撃１
			start = 45 + 80;
			// Shots fall on 150, 180, 210 and 240. Parities of 5 to 8 alternate between 5 groups
			// moved by half a step and 6 groups spaced 32 degrees across 160 degrees.
			if (info.iVal[4] >= start && info.iVal[4] <= start + 120 && info.iVal[4] % 30 == 0)
			{
				//射撃音
				SoundManager.playSE("bullet2");

				//射撃
				float width = 160f;//広がり
				// Each group is a tight cluster, described at the inner loop below.
				int haba = 6;//本数
				// 150/30 = 5 is odd, so the first volley takes the else branch with five groups.
				if (((info.iVal[4] / 30) % 2) == 0)
				{
					//角度を取得
					float lastDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - width / 2;

					//弾生成
					for (int i = 0; i < haba; i++)
					{
						//角度を取得
						float baseDegree = lastDegree + ((width / (haba - 1)) * i);

						//間隔
						float interval = 2;
						//本数
						int num = 5;
						// Because num / 2 is integer division and gives 2, the five bullets sit at
						// -4, -2, 0, +2 and +4 degrees around the group angle.
						for (int j = 0; j < num; j++)
						{
							//向きの違う弾を生成
							BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(baseDegree - interval * (num / 2) + (j * interval), 3f), "mb1_blue");
						}
					}
				}
				else
				{
					//角度を取得
					float lastDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y) - width / 2 + (width / (haba - 1)) / 2;

					//弾生成
					for (int i = 0; i < haba - 1; i++)
					{
						//角度を取得
						float baseDegree = lastDegree + ((width / (haba - 1)) * i);

						//間隔
						float interval = 2;
						//本数
						int num = 5;
						// This is the same five-bullet cluster, used with the shifted group
						// angles.
						for (int j = 0; j < num; j++)
						{
							//向きの違う弾を生成
							BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(baseDegree - interval * (num / 2) + (j * interval), 3f), "mb1_blue");
						}
					}
				}
			}

			//値のセットアップ
			start = 225;
			// Resetting fVal[1] and fVal[2] to their setup values makes the second red series
			// repeat the first series' narrowing fan.
			if (info.iVal[4] == start) { info.fVal[1] = -10; info.fVal[2] = 27.0f; }
			//射撃２
			if (info.iVal[4] == start){ SoundManager.playSE("bullet1"); }
			// This window overlaps the blue volley at 240, and its volleys fall on 228 to 300,
			// which is 13 again.
			if (info.iVal[4] >= start && info.iVal[4] <= start + 80 && info.iVal[4] % 6 == 0)
			{
				//角度を取得
				float playerDegree = Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);

				//弾生成
				for (int i = 0; i < 4; i++)
				{
					//左右の広がりを取得
					float width = i * info.fVal[2];
					//弾を生成
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[0].pos.X, info.children[0].pos.Y, BasicMover.create(playerDegree + width - info.fVal[1], 4.5f), "vb2_red");
					// This is the same mirror rule as in the first series.
					BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.children[1].pos.X, info.children[1].pos.Y, BasicMover.create(playerDegree - width + info.fVal[1], 4.5f), "vb2_red");
				}

				//ずれ
				info.fVal[1] += 1;
				// These updates have to stay after the loop, so every bullet in one volley uses
				// the same offsets.
				info.fVal[2] -= 0.75f;
			}

			// This routine has no end count and always returns false.
			return false;
		}
		
	}
}
