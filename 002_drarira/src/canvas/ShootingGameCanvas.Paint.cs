/*
 * Draws one frame of the shooting stage, then the pause and game-over menus. `paint` works in
 * fixed layers, each drawn over the last: the background through bloom, the element-field or dark
 * overlay, the low vertex effects (plain, then bloomed), game objects, high vertex effects, boss
 * gauges, clear results, boss-talk portraits and text, the flash, particles and shock blur, and
 * the HUD. `paintMenu` goes last so menus cover everything. All five vertex effect managers are
 * begun at the top and closed at their own layers, and every `Sprite2D.begin` is ended before the
 * next pass. Painting also moves some state forward: the gauge slide-in counter, the bullet-meter
 * smoothing fields, the demo blink phase and talk shakes.
 */
using System;
using drarira.effect;
using drarira.game_object;
using drarira.graphics;
using drarira.image;
using drarira.manager;
using drarira.posteffect;
using drarira.shooting_info;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace drarira.canvas
{
	public partial class ShootingGameCanvas : GameCanvas
	{
		/// <summary>
		/// Draw order is the layer order, so moving a block moves its content above or below its
		/// neighbours. Canvas fields such as the bullet-meter ones carry values from one call to
		/// the next, so this expects one call per frame.
		/// </summary>
		override public void paint() {
			// All five managers are begun before `EffectManager.paint` and any drawing, so this
			// frame's vertices can be queued into them. Each is closed later, at the point where
			// its layer belongs.
			GameManager.lowVertexEffectManager.begin();
			GameManager.lowBloomVertexEffectManager.begin();
			GameManager.highVertexEffectManager.begin();
			GameManager.outsideEffectManager.begin();
			GameManager.backgroundEffectManager.begin();
			EffectManager.paint();
			// Without the background flag there is no clear here, and the stage manager is not
			// painted. With it, the device is cleared to white and the stage's own bloom setting
			// is bound to the off-screen target. The stage then paints through the background
			// effect manager, and `BloomPostEffect.draw` composites the bloomed result.
			if (GameManager.useBackGround) {
				GameManager.graphicsDevice.Clear(Color.White);
				BloomPostEffect.setRenderTarget(GameObjectManager.stageManager.bloomSetting, GameManager.offScreen);
				GameObjectManager.stageManager.paint(GameManager.graphicsDevice, GameManager.backgroundEffectManager);
				BloomPostEffect.draw();
			}

			Sprite2D.begin(1);
			// Offset of the play field on screen. Everything inside the field (element field,
			// gauges, results, talk) is placed relative to `sp`, while the HUD further down uses
			// plain screen coordinates.
			Vector2 sp = new Vector2(GameManager.x, GameManager.y);

			//エレメントカウンター表示
			if (ShootingInfo.elementFieldFlag){
				//量によって加算合成の画像を変える
				if(ShootingInfo.elementFieldCounter > 20){
					// The element field is drawn only once the counter passes 20, at ten times its
					// size, with alpha forced to 50 every frame. Two copies sit side by side, one
					// scaled width apart, both shifted by `bgPosF`. For an image width w, one copy
					// is centred at `bgPosF.X + 5w` and the other at `bgPosF.X - 5w`.
					float scale = 10.0f;
					ShootingInfo.elementFieldAlpha = 50;
					// The right-hand copy is skipped once `bgPosF.Y` reaches `GameManager.width *
					// scale`, but the left-hand copy is always drawn.
					if(bgPosF.Y < GameManager.width*scale){
						Sprite2D.drawImage(GameImageSourceMap.sub.get("element_field").image,sp.X +bgPosF.X + GameImageSourceMap.sub.get("element_field").width*scale/2, sp.Y + bgPosF.Y, ShootingInfo.elementFieldAlpha,0,scale,scale);
					}
					Sprite2D.drawImage(GameImageSourceMap.sub.get("element_field").image,sp.X +bgPosF.X + GameImageSourceMap.sub.get("element_field").width*scale/2 - GameImageSourceMap.sub.get("element_field").width*scale, sp.Y + bgPosF.Y, ShootingInfo.elementFieldAlpha,0,scale,scale);
				}
			}else {
				//フィールドのキラキラが消えた後の白くキラキラしたもの
				if(ShootingInfo.whiteAlphaCounter >= 0){
					// The overlay alpha ramps up over `whiteAlphaOutCount` frames, holds for
					// `whiteAlphaStopCount`, then ramps down over `whiteAlphaInCount`, using
					// integer division. With base 0, val 100, out 20, stop 10 and in 20: counter
					// 10 gives 50, counter 25 gives 100, counter 40 gives 100 - 100*10/20 = 50.
					// From 50 on no branch matches and alpha stays at its initial 0, not at the
					// base.
					int alpha=0;
					if(ShootingInfo.whiteAlphaCounter < ShootingInfo.whiteAlphaOutCount) {
						alpha = ShootingInfo.whiteAlphaBaseVal + ((ShootingInfo.whiteAlphaVal*ShootingInfo.whiteAlphaCounter)/ShootingInfo.whiteAlphaOutCount);
					} else if (ShootingInfo.whiteAlphaCounter < ShootingInfo.whiteAlphaOutCount + ShootingInfo.whiteAlphaStopCount) {
						alpha = ShootingInfo.whiteAlphaBaseVal + ShootingInfo.whiteAlphaVal;
					} else if (ShootingInfo.whiteAlphaCounter < ShootingInfo.whiteAlphaOutCount + ShootingInfo.whiteAlphaStopCount + ShootingInfo.whiteAlphaInCount) {
						alpha = ShootingInfo.whiteAlphaBaseVal + (ShootingInfo.whiteAlphaVal - (ShootingInfo.whiteAlphaVal*(ShootingInfo.whiteAlphaCounter - ShootingInfo.whiteAlphaOutCount - ShootingInfo.whiteAlphaStopCount))/ShootingInfo.whiteAlphaInCount);
					}
					// The full-screen texture is stretched to screen size and drawn with colour
					// 0,0,0 at the computed alpha. The byte cast keeps only the low eight bits.
					Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth/2, GameManager.screenHeight/2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, (byte)alpha, 0, 0, 0, 1, 1);
				}else{
					// A negative counter means no animation is running, so the overlay stays at
					// the constant base alpha.
					Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth/2,  GameManager.screenHeight/2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0,0,0, (byte)ShootingInfo.whiteAlphaBaseVal, 0, 0, 0, 1, 1);
				}
			}


			Sprite2D.end();
			// Low vertex effects are rendered right after this sprite pass, so they sit above the
			// element field and below game objects.
			GameManager.lowVertexEffectManager.end();


				// The easy vertex manager draws the low manager's queued vertices straight to the
				// current target. The low-bloom manager's vertices go into the off-screen target
				// under the "Subtle" bloom setting and are composited by `BloomPostEffect.draw`,
				// so only that second group gets bloom.
				GameManager.easyVertexEffectManager.draw(GameManager.lowVertexEffectManager);
				GameManager.lowVertexEffectManager.end();

				BloomPostEffect.setRenderTarget(BloomSettings.settings["Subtle"], GameManager.offScreen);
				GameManager.easyVertexEffectManager.draw(GameManager.lowBloomVertexEffectManager);
				GameManager.lowBloomVertexEffectManager.end();
				BloomPostEffect.draw();

			// Game objects are drawn in their own sprite pass between the low and high vertex
			// layers.
			Sprite2D.begin(1);
			//ゲーム情報の描画
			GameObjectManager.draw();

			Sprite2D.end();

			// High vertex effects go above game objects but under the gauges, talk scene and HUD
			// drawn next.
			GameManager.easyVertexEffectManager.draw(GameManager.highVertexEffectManager);
			GameManager.highVertexEffectManager.end();
			Sprite2D.begin(1);

			//ボスゲージの描画
			if (ShootingInfo.bossFlag){
				// The boss gauge slides in while `bossGageIn` runs from 0 to 29, advancing one
				// step per paint. `table` goes from -10 toward 15 and alpha from 0 toward 1; at 15
				// frames, table = -10 + 12.5 = 2.5 and alpha = 0.5. At 30 the counter is set to
				// -1, and the defaults (15 and 1) apply from then on. The mid-boss block below
				// advances the same counter, so if both of its conditions hold it moves two steps
				// per frame.
				float table = 15.0f;
				float alpha = 1;
				if (ShootingInfo.bossGageIn >= 0) {
					table = -10 + 25.0f / 30 * ShootingInfo.bossGageIn;
					alpha = 1.0f / 30 * ShootingInfo.bossGageIn;
					ShootingInfo.bossGageIn ++;
					if (ShootingInfo.bossGageIn >= 30) {
						ShootingInfo.bossGageIn = -1;
					}
				}
				//ボス戦ゲージの描画
				for(int i=0; i<ShootingInfo.bossHpStock; i++){
					// Stock icons are laid out right to left, 11 px apart: i = 0 at offset 99, i =
					// 1 at 88, and so on. They use alpha 200 scaled by the slide-in alpha.
					Sprite2D.drawImage(GameImageSourceMap.sub.get("bossHpStock").image, sp.X + 11 + 11*(8-i), sp.Y + table, (byte)(200*alpha), 0, 1, 1);
				}

				// The 287 x 10 under-bar is centred at 261, so its left edge is at about 117,
				// where the fill bar below is anchored.
				Sprite2D.drawImage(GameImageSourceMap.sub.get("boss_gage_bar_under").image, sp.X + 261, sp.Y + table, 0, 0, 287, 10, 255, 255, 255, (byte)(255*alpha), 0, 0, 0, 1, 1);

				// The fill is hidden once HP reaches 0 or once a clear is under way (`clearCount`
				// not -1).
				if (ShootingInfo.boss.hp > 0 && ShootingInfo.clearCount == -1) {
					// The fill width is 287 times the HP ratio, computed in float to avoid integer
					// division. Its centre is 117 plus half that width, so the bar shrinks toward
					// a fixed left edge. At half HP the width is 143.5 and the centre is 188.75.
					Sprite2D.drawImage(GameImageSourceMap.sub.get("boss_gage_bar").image, sp.X + 117 + 287 * ((float)ShootingInfo.boss.hp / ShootingInfo.bossMaxHp) / 2, sp.Y + table, 0, 0, 287*((float)ShootingInfo.boss.hp / ShootingInfo.bossMaxHp), 10, 255, 255, 255, (byte)(255*alpha), 0, 0, 0, 1, 1);
				}

				// The 303 x 16 frame is drawn after the bars so it covers their edges.
				Sprite2D.drawImage(GameImageSourceMap.sub.get("boss_gage").image, sp.X + 258, sp.Y + table, 0, 0, 303, 16, 255, 255, 255, (byte)(255*alpha), 0, 0, 0, 1, 1);
				//タイムプレート
				if (ShootingInfo.bossTime > 0) {
					// The timer shows `bossTime` divided by 60 with integer division, in three
					// digits. For example, 1799 shows 29. Zero or negative time shows 0.
					GameManager.drawFixNumber(ShootingInfo.bossTime / 60, 3, sp.X+420, sp.Y + table, 0);
				} else {
					GameManager.drawFixNumber(0, 3, sp.X+420, sp.Y + table, 0);
				}
			}
			// Hard or Extraの中ボスのゲージの描画
			if(ShootingInfo.middleBossFlag || ShootingInfo.sandyFlag || ( ShootingInfo.hartomanFlag && !ShootingInfo.hartomanDemoFlag ) ){
				// This repeats the boss gauge for the other boss flags, without stock icons, using
				// the same slide-in counter. The timer plate is drawn only in the `hartomanFlag`
				// case.
				float table = 15.0f;
				float alpha = 1;
				if (ShootingInfo.bossGageIn >= 0) {
					table = -10 + 25.0f / 30 * ShootingInfo.bossGageIn;
					alpha = 1.0f / 30 * ShootingInfo.bossGageIn;
					ShootingInfo.bossGageIn ++;
					if (ShootingInfo.bossGageIn >= 30) {
						ShootingInfo.bossGageIn = -1;
					}
				}
				//ボス戦ゲージの描画
				Sprite2D.drawImage(GameImageSourceMap.sub.get("boss_gage_bar_under").image, sp.X + 261, sp.Y + table, 0, 0, 287, 10, 255, 255, 255, (byte)(255*alpha), 0, 0, 0, 1, 1);
				// Same fill rule as the boss bar, using `middleBoss.hp` over `middleBossMaxHp`.
				if (ShootingInfo.middleBoss.hp > 0 && ShootingInfo.clearCount == -1) {
					Sprite2D.drawImage(GameImageSourceMap.sub.get("boss_gage_bar").image, sp.X + 117 + 287 * ((float)ShootingInfo.middleBoss.hp / ShootingInfo.middleBossMaxHp) / 2, sp.Y + table, 0, 0, 287*((float)ShootingInfo.middleBoss.hp / ShootingInfo.middleBossMaxHp), 10, 255, 255, 255, (byte)(255*alpha), 0, 0, 0, 1, 1);
				}
				Sprite2D.drawImage(GameImageSourceMap.sub.get("boss_gage").image, sp.X + 258, sp.Y + table, 0, 0, 303, 16, 255, 255, 255, (byte)(255*alpha), 0, 0, 0, 1, 1);
				//タイムプレート
				if(ShootingInfo.hartomanFlag && !ShootingInfo.hartomanDemoFlag){
					if (ShootingInfo.bossTime > 0) {
						GameManager.drawFixNumber(ShootingInfo.bossTime / 60, 3, sp.X+420, sp.Y + table, 0);
					} else {
						GameManager.drawFixNumber(0, 2, sp.X+420, sp.Y + table, 0);
					}
				}
			}

			//戦果表示
			if(ShootingInfo.clearCount > 0){
				// Each result row sits 430 px off to the left while `clearCount` is at or above
				// its own time. It slides in over the 40 counts below that time and sits at 0
				// further down. The Enemy row uses 300, Element 280 and Nomiss 260.
				int etime = 300;
				int btime = 280;
				int ctime = 260;
				int chtime = 40;

				float x = -430;
				if(ShootingInfo.clearCount < etime - chtime) {
					x = 0;
				}else if(ShootingInfo.clearCount < etime) {
					// `430 / chtime` is integer division and gives 10, not 10.75. At `clearCount`
					// 280 the Enemy row is at -430 + 10*20 = -230. At 261 it is at -430 + 390 =
					// -40. At 260 the first branch sets it to 0.
					x += ((430 / chtime) * System.Math.Abs(ShootingInfo.clearCount - etime));
				}

				float x2 = -430;
				if(ShootingInfo.clearCount < btime - chtime) {
					x2 = 0;
				}else if(ShootingInfo.clearCount < btime) {
					x2 += ((430 / chtime) * System.Math.Abs(ShootingInfo.clearCount - btime));
				}

				float x3 = -430;
				if(ShootingInfo.clearCount < ctime - chtime) {
					x3 = 0;
				}else if(ShootingInfo.clearCount < ctime) {
					x3 += ((430 / chtime) * System.Math.Abs(ShootingInfo.clearCount - ctime));
				}

				GameManager.drawString("Enemy   Bonus", sp.X + x + 50, sp.Y + 100, 255, 255, 255, 255, 1, 0);
				// Kill rate as a whole percent, using integer division. For example, 37 kills out
				// of 50 enemies gives 74.
				GameManager.drawString("" + ((ShootingInfo.enemyBusterCount*100)/ShootingInfo.enemyCount) + "%", sp.X + x + 283, sp.Y + 100, 255, 255, 255, 255, 1, 2);
				// A full 100% shows a fixed 1,000,000,000. Any other rate shows 100000 per
				// percent, so 74% gives 7,400,000.
				if(((ShootingInfo.enemyBusterCount*100)/ShootingInfo.enemyCount)==100){
					GameManager.drawString("" + (long)1000000000, sp.X + x + 430, sp.Y + 100, 255, 255, 255, 255, 1, 2);
				}else{
					GameManager.drawString("" + (100000*((ShootingInfo.enemyBusterCount*100)/ShootingInfo.enemyCount)), sp.X + x + 430, sp.Y + 100, 255, 255, 255, 255, 1, 2);
				}

				GameManager.drawString("Element Bonus", sp.X + x2 + 50, sp.Y + 150, 255, 255, 255, 255, 1, 0);
				// Casting 1000 to long makes the multiplication run in long, so a large
				// `stageElementPow` is not multiplied in int.
				GameManager.drawString("" + ((long)1000*ShootingInfo.stageElementPow), sp.X + x2 + 430, sp.Y + 150, 255, 255, 255, 255, 1, 2);

				GameManager.drawString("Nomiss  Bonus", sp.X + x3 + 50, sp.Y + 200, 255, 255, 255, 255, 1, 0);
				// The no-miss row shows 100,000,000 when `nomissFlag` is set and 0 otherwise.
				GameManager.drawString("" + (ShootingInfo.nomissFlag ? 100000000 : 0), sp.X + x3 + 430, sp.Y + 200, 255, 255, 255, 255, 1, 2);

				// "Stage Clear !!" is shown at scale 2 below 170. From 170 to 199 it grows by 2/15
				// per count (185 gives 4, 199 gives about 5.87), and it is not drawn from 200 on.
				if(ShootingInfo.clearCount < 170) {
					GameManager.drawString("Stage Clear !!", sp.X + 240, sp.Y + 300, 255, 255, 255, 255, 2, 1);
				} else if(ShootingInfo.clearCount < 200) {
					GameManager.drawString("Stage Clear !!", sp.X + 240, sp.Y + 300, 255, 255, 255, 255, 2 + (ShootingInfo.clearCount - 170)*(2.0f/15), 1);
				}
			}

			//ボスの会話
			if(ShootingInfo.bossTalkingFlag && ShootingInfo.bossTalk) {


				// The window closing: y = height + 75 - 3 * `bossTalkEndCount`, alpha 4 *
				// `bossTalkEndCount`. At an end count of 40 that is height - 45 and alpha 160.
				if(ShootingInfo.bossTalkEndCount >= 0) {
					Sprite2D.drawImage(GameImageSourceMap.sub.get("msgWindow").image, sp.X + GameManager.width/2, sp.Y + GameManager.height+75  - 3.0f*ShootingInfo.bossTalkEndCount, (byte)(4*ShootingInfo.bossTalkEndCount), 0, 1, 1);
				}else if(ShootingInfo.bossTalkStartCount > 0) {
					// The window opening, as `bossTalkStartCount` falls toward 0: at a start count
					// of 1, y = height + 75 - 146.25 and alpha 195. This approaches the resting
					// window drawn later at height - 75 with alpha 200. Portraits appear only once
					// both counts are idle.
					Sprite2D.drawImage(GameImageSourceMap.sub.get("msgWindow").image, sp.X + GameManager.width/2, sp.Y + GameManager.height+75  - 3.75f*(40-ShootingInfo.bossTalkStartCount), (byte)(5*(40-ShootingInfo.bossTalkStartCount)), 0, 1, 1);
				}else {
					//キャラ絵の描画
					for(int i1 = 0; i1 < 2; i1++) {
						// The two passes pick the drawing order so the current speaker lands on
						// top. With `bossTalkNowChar` 1, pass 0 draws slot 2 and pass 1 draws slot
						// 1. With `bossTalkNowChar` 2, slot 1 comes first and slot 2 last.
						if(ShootingInfo.bossTalkNowChar == 1 && i1 == 1 || ShootingInfo.bossTalkNowChar == 2 && i1 == 0){
						//1番の描画
						if(ShootingInfo.bossTalkChar1 != null || ShootingInfo.bossTalkBeforeChar1 != null){
							// `c1Alpha` is for the current image and `c1BAlpha` for the previous
							// one. The current image fades in when the slot's image changed and
							// its effect flag is set, or when there was no previous image: 255/30
							// per count, so count 15 gives 127. Otherwise a current image is shown
							// at full alpha.
							byte c1Alpha = 0;
							byte c1BAlpha = 0;

							//フェードイン
							if((ShootingInfo.bossTalkChar1 != null && ShootingInfo.bossTalkBeforeChar1 != null && ShootingInfo.bossTalkChar1 != ShootingInfo.bossTalkBeforeChar1
								&& ShootingInfo.bossTalkChar1EffectFlag) || ShootingInfo.bossTalkBeforeChar1 == null) {
								if(ShootingInfo.bossTalkAnimeCount >= 30) {
									// The shake fires only on the frame where `bossTalkAnimeCount`
									// is exactly 30. It parses tokens 1 to 4 as int, float, float,
									// int; token 0 is not read here. Every branch in both slots
									// repeats this check, so one frame can call `shake` more than
									// once.
									if(ShootingInfo.bossTalkAnimeCount == 30 && ShootingInfo.bossTalkShakeToken != null) GameManager.shake(int.Parse(ShootingInfo.bossTalkShakeToken[1]), float.Parse(ShootingInfo.bossTalkShakeToken[2]), float.Parse(ShootingInfo.bossTalkShakeToken[3]), int.Parse(ShootingInfo.bossTalkShakeToken[4]));	//震え
									c1Alpha = 255;
								}else {
									c1Alpha = (byte)((255.0f / 30) * ShootingInfo.bossTalkAnimeCount);
								}
							//そのまま表示
							} else if(ShootingInfo.bossTalkChar1 != null) {
								c1Alpha = 255;
							}
							//フェードアウト
							if((ShootingInfo.bossTalkChar1 != null && ShootingInfo.bossTalkBeforeChar1 != null && ShootingInfo.bossTalkChar1 != ShootingInfo.bossTalkBeforeChar1
								&& ShootingInfo.bossTalkChar1EffectFlag) || ShootingInfo.bossTalkChar1 == null) {
								// The previous image fades out under the same change condition, or
								// when the slot is now empty: 255 minus 255/30 per count, reaching
								// 0 from 30 on.
								if(ShootingInfo.bossTalkAnimeCount >= 30) {
									if(ShootingInfo.bossTalkAnimeCount == 30 && ShootingInfo.bossTalkShakeToken != null) GameManager.shake(int.Parse(ShootingInfo.bossTalkShakeToken[1]), float.Parse(ShootingInfo.bossTalkShakeToken[2]), float.Parse(ShootingInfo.bossTalkShakeToken[3]), int.Parse(ShootingInfo.bossTalkShakeToken[4]));	//震え
									c1BAlpha = 0;
								}else {
									c1BAlpha = (byte)(255 - ((255.0f / 30) * ShootingInfo.bossTalkAnimeCount));
								}
							}

							float x = 0;
							float y = 0;

							//キャラクター移動関連
							byte c1Color = 0;
							float c1Scale = 0;

							// No movement happens when the speaker did not change or either image
							// of this slot is missing. The speaker then stands at the field centre
							// (y 330) in full colour at scale 1, and the listener stands at x 100,
							// y 370, tinted 100, at scale 0.8.
							if(ShootingInfo.bossTalkNowChar == ShootingInfo.bossTalkBeforeChar || ShootingInfo.bossTalkChar1 == null || ShootingInfo.bossTalkBeforeChar1 == null) {
								if(ShootingInfo.bossTalkNowChar == 1){
									x = sp.X + GameManager.width / 2;
									y = sp.Y + 330;
									c1Color = 255;
									c1Scale = 1.0f;
								} else {
									x = sp.X + 100;
									y = sp.Y + 370;
									c1Color = 100;
									c1Scale = 1.0f - 0.2f;
								}
							//入れ替わり時の移動
							} else if(ShootingInfo.bossTalkNowChar == 2) {
								// Slot 1 stepping back as slot 2 starts speaking, over 30 counts:
								// x from 240 down by 140, y from 330 up by 40, tint 255 to 100,
								// scale 1 to 0.8. At count 15 that gives x 170, y 350, tint about
								// 177, scale 0.9.
								if(ShootingInfo.bossTalkAnimeCount >= 30) {
									if(ShootingInfo.bossTalkAnimeCount == 30 && ShootingInfo.bossTalkShakeToken != null) GameManager.shake(int.Parse(ShootingInfo.bossTalkShakeToken[1]), float.Parse(ShootingInfo.bossTalkShakeToken[2]), float.Parse(ShootingInfo.bossTalkShakeToken[3]), int.Parse(ShootingInfo.bossTalkShakeToken[4]));	//震え
									x = sp.X + 100;
									y = sp.Y + 370;
									c1Color = 100;
									c1Scale = 1.0f - 0.2f;
								}else {
									x = sp.X + 240 - (140.0f/30.0f) * ShootingInfo.bossTalkAnimeCount;
									y = sp.Y + 330 + (40.0f/30.0f) * ShootingInfo.bossTalkAnimeCount;
									c1Color = (byte)(255 - (((255-100)/30.0f) * ShootingInfo.bossTalkAnimeCount));
									c1Scale = 1.0f - ((0.2f/30.0f) * ShootingInfo.bossTalkAnimeCount);
								}
							} else {
								// Slot 1 coming forward as it becomes the speaker: the reverse
								// path, from x 100, y 370, tint 100 and scale 0.8 toward x 240, y
								// 330, tint 255 and scale 1. From count 30 on it snaps to the
								// centre position.
								if(ShootingInfo.bossTalkAnimeCount >= 30) {
									if(ShootingInfo.bossTalkAnimeCount == 30 && ShootingInfo.bossTalkShakeToken != null) GameManager.shake(int.Parse(ShootingInfo.bossTalkShakeToken[1]), float.Parse(ShootingInfo.bossTalkShakeToken[2]), float.Parse(ShootingInfo.bossTalkShakeToken[3]), int.Parse(ShootingInfo.bossTalkShakeToken[4]));	//震え
									x = sp.X + GameManager.width / 2;
									y = sp.Y + 330;
									c1Color = 255;
									c1Scale = 1.0f;
								}else {
									x = sp.X + 100 + (140.0f/30.0f) * ShootingInfo.bossTalkAnimeCount;
									y = sp.Y + 370 - (40.0f/30.0f) * ShootingInfo.bossTalkAnimeCount;
									c1Color = (byte)(100 + (((255-100)/30.0f) * ShootingInfo.bossTalkAnimeCount));
									c1Scale = (1.0f - 0.2f) + ((0.2f/30.0f) * ShootingInfo.bossTalkAnimeCount);
								}
							}

							//一番のキャラクターの描画
							if(c1Alpha != 0) {
								// Images are looked up by the name string held in `ShootingInfo`.
								// The new and old images share one position, tint and scale, so a
								// change cross-fades in place.
								GameImageSource imgMgr = GameImageSourceMap.sub.get(ShootingInfo.bossTalkChar1);
								Sprite2D.drawImage(imgMgr.image, x, y, 0, 0, imgMgr.width, imgMgr.height, c1Color, c1Color, c1Color, c1Alpha, 0, 0, 0, c1Scale, c1Scale);
							}
							if(c1BAlpha != 0) {
								//一つ前のキャラの一番キャラクターの描画
								GameImageSource imgMgr = GameImageSourceMap.sub.get(ShootingInfo.bossTalkBeforeChar1);
								Sprite2D.drawImage(imgMgr.image, x, y, 0, 0, imgMgr.width, imgMgr.height, c1Color, c1Color, c1Color, c1BAlpha, 0, 0, 0, c1Scale, c1Scale);
							}
						}
						} else {
						//二番のキャラクターの描画
						if(ShootingInfo.bossTalkChar2 != null || ShootingInfo.bossTalkBeforeChar2 != null){
							// Slot 2 mirrors slot 1: its listener spot is x 380, y 370, and its
							// transition paths run between 240 and 380. `c1Scale` holds slot 2's
							// scale here.
							byte c2Alpha = 0;
							byte c2BAlpha = 0;
							//フェードイン
							if((ShootingInfo.bossTalkChar2 != null && ShootingInfo.bossTalkBeforeChar2 != null && ShootingInfo.bossTalkChar2 != ShootingInfo.bossTalkBeforeChar2
								&& ShootingInfo.bossTalkChar2EffectFlag) || ShootingInfo.bossTalkBeforeChar2 == null) {
								if(ShootingInfo.bossTalkAnimeCount >= 30) {
									if(ShootingInfo.bossTalkAnimeCount == 30 && ShootingInfo.bossTalkShakeToken != null) GameManager.shake(int.Parse(ShootingInfo.bossTalkShakeToken[1]), float.Parse(ShootingInfo.bossTalkShakeToken[2]), float.Parse(ShootingInfo.bossTalkShakeToken[3]), int.Parse(ShootingInfo.bossTalkShakeToken[4]));	//震え
									c2Alpha = 255;
								}else {
									c2Alpha = (byte)((255.0f / 30) * ShootingInfo.bossTalkAnimeCount);
								}
							//そのまま表示
							} else if(ShootingInfo.bossTalkChar2 != null) {
								c2Alpha = 255;
							}

							//フェードアウト
							if((ShootingInfo.bossTalkChar2 != null && ShootingInfo.bossTalkBeforeChar2 != null && ShootingInfo.bossTalkChar2 != ShootingInfo.bossTalkBeforeChar2
								&& ShootingInfo.bossTalkChar2EffectFlag) || ShootingInfo.bossTalkChar2 == null) {
								if(ShootingInfo.bossTalkAnimeCount >= 30) {
									if(ShootingInfo.bossTalkAnimeCount == 30 && ShootingInfo.bossTalkShakeToken != null) GameManager.shake(int.Parse(ShootingInfo.bossTalkShakeToken[1]), float.Parse(ShootingInfo.bossTalkShakeToken[2]), float.Parse(ShootingInfo.bossTalkShakeToken[3]), int.Parse(ShootingInfo.bossTalkShakeToken[4]));	//震え
									c2BAlpha = 0;
								}else {
									c2BAlpha = (byte)(255 - ((255.0f / 30) * ShootingInfo.bossTalkAnimeCount));
								}
							}

							float x = 0;
							float y = 0;

							//キャラクター移動関連
							byte c2Color = 0;
							float c1Scale = 0;
							if(ShootingInfo.bossTalkNowChar == ShootingInfo.bossTalkBeforeChar || ShootingInfo.bossTalkChar2 == null || ShootingInfo.bossTalkBeforeChar2 == null) {
								if(ShootingInfo.bossTalkNowChar == 2){
									x = sp.X + GameManager.width / 2;
									y = sp.Y + 330;
									c2Color = 255;
									c1Scale = 1.0f;
								} else {
									x = sp.X + 380;
									y = sp.Y + 370;
									c2Color = 100;
									c1Scale = 1.0f - 0.2f;
								}
							//入れ替わり時の移動
							} else if(ShootingInfo.bossTalkNowChar == 1) {
								if(ShootingInfo.bossTalkAnimeCount >= 30) {
									if(ShootingInfo.bossTalkAnimeCount == 30 && ShootingInfo.bossTalkShakeToken != null) GameManager.shake(int.Parse(ShootingInfo.bossTalkShakeToken[1]), float.Parse(ShootingInfo.bossTalkShakeToken[2]), float.Parse(ShootingInfo.bossTalkShakeToken[3]), int.Parse(ShootingInfo.bossTalkShakeToken[4]));	//震え
									x = sp.X + 380;
									y = sp.Y + 370;
									c2Color = 100;
									c1Scale = 1.0f - 0.2f;
								}else {
									x = sp.X + 240 + (140.0f/30.0f) * ShootingInfo.bossTalkAnimeCount;
									y = sp.Y + 330 + (40.0f/30.0f) * ShootingInfo.bossTalkAnimeCount;
									c2Color = (byte)(255 - (((255-100)/30.0f) * ShootingInfo.bossTalkAnimeCount));
									c1Scale = 1.0f - ((0.2f/30.0f) * ShootingInfo.bossTalkAnimeCount);
								}
							} else {
								if(ShootingInfo.bossTalkAnimeCount >= 30) {
									if(ShootingInfo.bossTalkAnimeCount == 30 && ShootingInfo.bossTalkShakeToken != null) GameManager.shake(int.Parse(ShootingInfo.bossTalkShakeToken[1]), float.Parse(ShootingInfo.bossTalkShakeToken[2]), float.Parse(ShootingInfo.bossTalkShakeToken[3]), int.Parse(ShootingInfo.bossTalkShakeToken[4]));	//震え
									x = sp.X + GameManager.width / 2;
									y = sp.Y + 330;
									c2Color = 255;
									c1Scale = 1.0f;
								}else {
									x = sp.X + 380 - (140.0f/30.0f) * ShootingInfo.bossTalkAnimeCount;
									y = sp.Y + 370 - (40.0f/30.0f) * ShootingInfo.bossTalkAnimeCount;
									c2Color = (byte)(100 + (((255-100)/30.0f) * ShootingInfo.bossTalkAnimeCount));
									c1Scale = (1.0f - 0.2f) + ((0.2f/30.0f) * ShootingInfo.bossTalkAnimeCount);
								}
							}

							//二番のキャラクターの描画
							if(ShootingInfo.bossTalkChar2 == "hermesStand2"||ShootingInfo.bossTalkChar2 == "hermesStand") {
								// For the two named images ("hermesStand2" and "hermesStand"),
								// slot 2 is raised 25 px. C# string `==` compares contents.
								y -= 25.0f;
							}
							if(c2Alpha != 0) {
								GameImageSource imgMgr2 = GameImageSourceMap.sub.get(ShootingInfo.bossTalkChar2);
								Sprite2D.drawImage(imgMgr2.image, x, y,
									0, 0, imgMgr2.width, imgMgr2.height, c2Color, c2Color, c2Color, c2Alpha,
									0, 0, 0, c1Scale, c1Scale);
							}
							if(c2BAlpha != 0) {
								//一つ前のキャラの二番キャラクターの描画
								GameImageSource imgMgr2 = GameImageSourceMap.sub.get(ShootingInfo.bossTalkBeforeChar2);
								Sprite2D.drawImage(imgMgr2.image, x, y,
									0, 0, imgMgr2.width, imgMgr2.height, c2Color, c2Color, c2Color, c2BAlpha,
									0, 0, 0, c1Scale, c1Scale);
							}
						}
						}
					}
					//会話ウィンドウの描画
					Sprite2D.drawImage(GameImageSourceMap.sub.get("msgWindow").image, sp.X + GameManager.width/2, sp.Y + GameManager.height-75, (byte)200, 0, 1, 1);
				}
			}

			// The resting talk window is drawn at height - 75 with alpha 200 just before this end,
			// after both portraits, so it covers their lower part. The text that follows uses the
			// raw SpriteBatch, so the `Sprite2D` pass is closed first.
			Sprite2D.end();

			//ここから話者テキスト表示編
			if(ShootingInfo.bossTalkingFlag && ShootingInfo.bossTalk && ShootingInfo.bossTalkEndCount < 0 && ShootingInfo.bossTalkStartCount <= 0 && ShootingInfo.bossTalkMsg != null) {
				// Text appears only when the window is fully open, meaning the end count is
				// negative and the start count is at or below 0, and a message is set. It is drawn
				// with non-premultiplied blending.
				GameManager.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

				float x2 = sp.X + 15;
				float y2 = sp.Y + 427;

				// Each '/' in the message starts a new row. A piece too long for one row carries
				// into the next one through `addMsg`. At most four rows are drawn, and any text
				// left after that is not shown.
				string[] msgData = ShootingInfo.bossTalkMsg.Split('/');

				//文章全体ループ（４回まで）
				int msgDataIndex = 0;
				string addMsg = null;
				// Row width is measured in units: a char below 255 counts 1, any other counts 2.
				// With 15 two-unit chars, the 15th brings the total to exactly 30, so the row ends
				// after it and the rest carries over. At 29 units, a two-unit char would make 31,
				// so the row ends before that char.
				int ONE_LINE = 30;
				for(int i = 0; i < 4; i++) {
					string msg;
					if(addMsg != null) {
						msg = addMsg;
					} else {
						if(msgDataIndex >= msgData.Length) break;
						msg = msgData[msgDataIndex++];
					}
					int byteCount = 0;
					addMsg = null;
					//１文字づつループ
					for(int i2 = 0; i2 < msg.Length; i2++) {
						int charByteCount = 0;
						char c = msg[i2];
						//バイト数を把握
						if(c < 255) {
							charByteCount = 1;
						} else {
							charByteCount = 2;
						}
						//１行がONE_LINEバイトと丁度になったら
						if(byteCount + charByteCount == ONE_LINE && i2 + 1 < msg.Length) {
							//文の残りを退避し、今の行で終わらせる
							addMsg = msg.Substring(i2 + 1);
							// The "exactly 30" cut needs more chars to follow. A row that is
							// exactly 30 and ends there is kept whole, with no empty row carried
							// over.
							msg = msg.Substring(0, i2 + 1);
							break;
						//１行がONE_LINEバイトを超えた場合
						} else if(byteCount + charByteCount > ONE_LINE) {
							//文の残りを退避し、今の行で終わらせる
							addMsg = msg.Substring(i2);
							// On overflow the current char moves to the next row. If the first
							// char of a row alone would exceed 30, the row would be empty; that
							// cannot happen with units of 1 or 2.
							msg = msg.Substring(0, i2);
							break;
						}
						//加算
						byteCount += charByteCount;
					}
					//フェードイン関連変数
					int FADE_IN_LENGTH = 30;
					// Rows fade in one after another, 30 counts each: row i starts at i*30 and is
					// fully shown at (i+1)*30. At an anime count of 75, row 2 has alpha 8.5 * 15,
					// about 127.
					byte alpha;
					//フェードイン中
					if(ShootingInfo.bossTalkAnimeCount >= (i+1) * FADE_IN_LENGTH) {
						alpha = 255;
					}else if(ShootingInfo.bossTalkAnimeCount <= i * FADE_IN_LENGTH) {
						alpha = 0;
					}else {
						alpha = (byte)(255.0f/FADE_IN_LENGTH * (ShootingInfo.bossTalkAnimeCount - i*FADE_IN_LENGTH));
					}
					//影を重ねる
					GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, msg, new Vector2(x2+1, y2+1), new Color((byte)20, (byte)20, (byte)20, (byte)(alpha)), 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
					// Four dark copies, offset 1 to 3 px, draw a soft shadow under the white text.
					// `Math.Max` stops the reduced alphas from going below 0 before the byte cast.
					// Rows are 29 px apart from y 427, so they sit at 427, 456, 485 and 514.
					GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, msg, new Vector2(x2+2, y2+1), new Color((byte)20, (byte)20, (byte)20, (byte)Math.Max(0, alpha-20)), 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
					GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, msg, new Vector2(x2+2, y2+2), new Color((byte)20, (byte)20, (byte)20, (byte)Math.Max(0, alpha-20)), 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
					GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, msg, new Vector2(x2+3, y2+2), new Color((byte)20, (byte)20, (byte)20, (byte)Math.Max(0, alpha-50)), 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
					GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, msg, new Vector2(x2  , y2  ), new Color((byte)255, (byte)255, (byte)255,  (byte)(alpha)), 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
					//改行
					y2 += 29;
				}

				// Right-aligns the sub name at x 470. It is measured at the same 0.4 scale it is
				// drawn at, so a string 200 px wide unscaled is 80 px and starts at `sp.X + 390`.
				float mmLength = GameManager.mcNormalFont.MeasureString(ShootingInfo.bossTalkEnemySubName).X * 0.4f;
				x2 = sp.X + 470 - mmLength;	//mmLengthは全体の文字列の長さ
				y2 = sp.Y + 350;
				GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, ShootingInfo.bossTalkEnemySubName, new Vector2(x2+1, y2+1), new Color((byte)20, (byte)20, (byte)20, (byte)(255)), 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
				GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, ShootingInfo.bossTalkEnemySubName, new Vector2(x2+2, y2+2), new Color((byte)20, (byte)20, (byte)20, (byte)(235)), 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
				GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, ShootingInfo.bossTalkEnemySubName, new Vector2(x2  , y2  ), new Color((byte)255, (byte)255, (byte)0,  (byte)(255)), 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);

				// The boss name is right-aligned the same way at scale 0.5, one row lower. Its top
				// layer uses the colour held in `bossTalkEnemyNameColor`.
				mmLength = GameManager.mcNormalFont.MeasureString(ShootingInfo.bossTalkEnemyName).X * 0.5f;
				x2 = sp.X + 470 - mmLength;	//mmLengthは全体の文字列の長さ
				y2 = sp.Y + 375;
				GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, ShootingInfo.bossTalkEnemyName, new Vector2(x2+1, y2+1), new Color((byte)20, (byte)20, (byte)20, (byte)(255)), 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
				GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, ShootingInfo.bossTalkEnemyName, new Vector2(x2+2, y2+1), new Color((byte)20, (byte)20, (byte)20, (byte)(235)), 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
				GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, ShootingInfo.bossTalkEnemyName, new Vector2(x2+2, y2+2), new Color((byte)20, (byte)20, (byte)20, (byte)(235)), 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
				GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, ShootingInfo.bossTalkEnemyName, new Vector2(x2+3, y2+2), new Color((byte)20, (byte)20, (byte)20, (byte)(205)), 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
				GameManager.spriteBatch.DrawString(GameManager.mcNormalFont, ShootingInfo.bossTalkEnemyName, new Vector2(x2  , y2  ), ShootingInfo.bossTalkEnemyNameColor, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

				GameManager.spriteBatch.End();
			}
			//ここからフラッシュ描画編（会話中画面いっぱいに写るもの）
			if(ShootingInfo.bossTalkingFlag && ShootingInfo.bossTalk && ShootingInfo.bossTalkFlushCount != -1) {
				// The full-screen flash is drawn while `bossTalkFlushCount` is not -1. The names
				// "white" and "red" pick the colour, and any other name leaves it at 0,0,0.
				Sprite2D.begin(1);


				byte r = 0;
				byte g = 0;
				byte b = 0;
				//色相指定
				if(ShootingInfo.bossTalkFlushImage == "white") {
					r = 255;
					g = 255;
					b = 255;
				}
				if(ShootingInfo.bossTalkFlushImage == "red") {
					r = 255;
					g = 0;
					b = 0;
				}
				//透明度設定
				byte alpha = 0;
				// Alpha ramps up over the fade-in time, then down over the fade-out time, then
				// stays at 0. With fade-in 10 and fade-out 20: count 5 gives 127, and count 20
				// gives 255 - 12.75 * 10, about 127.
				if(ShootingInfo.bossTalkFlushCount < ShootingInfo.bossTalkFlushFadeInTime) {
					alpha = (byte)((float)(255) / (float)(ShootingInfo.bossTalkFlushFadeInTime) * (float)(ShootingInfo.bossTalkFlushCount));
				}else if(ShootingInfo.bossTalkFlushCount < (ShootingInfo.bossTalkFlushFadeInTime+ShootingInfo.bossTalkFlushFadeOutTime)) {
					alpha = (byte)((float)(255) - (float)(255) / (float)(ShootingInfo.bossTalkFlushFadeOutTime) * (float)(ShootingInfo.bossTalkFlushCount - ShootingInfo.bossTalkFlushFadeInTime));
				}else {
					alpha = 0;
				}
				Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth/2, GameManager.screenHeight/2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, r, g, b, alpha, 0, 0, 0, 1, 1);

				Sprite2D.end();
			}

			//エフェクト関連の描画
			OldParticleEffect.paint();

			//衝撃波
			if(ShootingInfo.shockBlurCtrl != 0){
				// The shock blur runs after the talk and flash layers and before the HUD pass
				// below, with the same power and centre on each of the four calls.
				ShockBlurEffect.paint(GameManager.offScreen, ShootingInfo.shockBlurPow, ShootingInfo.shockBlurPosX, ShootingInfo.shockBlurPosY);
				ShockBlurEffect.paint(GameManager.offScreen, ShootingInfo.shockBlurPow, ShootingInfo.shockBlurPosX, ShootingInfo.shockBlurPosY);
				ShockBlurEffect.paint(GameManager.offScreen, ShootingInfo.shockBlurPow, ShootingInfo.shockBlurPosX, ShootingInfo.shockBlurPosY);
				ShockBlurEffect.paint(GameManager.offScreen, ShootingInfo.shockBlurPow, ShootingInfo.shockBlurPosX, ShootingInfo.shockBlurPosY);
			}


			// This HUD pass uses fixed screen coordinates rather than `sp`. The frame image is
			// drawn first, so everything after it sits on top.
			Sprite2D.begin(1);

			//UI枠の描画
			Sprite2D.drawImage(GameImageSourceMap.sub.get("waku").image, GameManager.screenWidth/2,  GameManager.screenHeight/2);


			//コンボ表示
			if(ShootingInfo.crystalComboViewTime != 0) {
				// While `crystalComboViewTime` is nonzero, the stored `crystalComboCount` is shown
				// with the last flag false. Otherwise the running `nowCrystalComobCount` is shown
				// with the flag true. Nothing is drawn when both are 0.
				GameManager.drawStringForCombo("" + ShootingInfo.crystalComboCount, 108, 130, 255, 255, 255, 255, 1, 2, false);
				Sprite2D.drawImage(GameImageSourceMap.master.get("hit").image, 128, 165, (byte)255, 0,1,1);
			}else if(ShootingInfo.nowCrystalComobCount != 0) {
				GameManager.drawStringForCombo("" + ShootingInfo.nowCrystalComobCount, 108, 130, 255, 255, 255, 255, 1, 2, true);
				Sprite2D.drawImage(GameImageSourceMap.master.get("hit").image, 128, 165, (byte)255, 0,1,1);
			}

			//ボム数表示
			GameManager.drawString("x", 733, 60, 255, 255, 255, 255, 1, 0);
			// Draws the value from `GameManager.getBulletLevel` as one digit after the "x" label.
			GameManager.drawFixNumberScore(GameManager.getBulletLevel(), 1, 745, 56, 255, 255, 255, 255, 0.75f, 0);

			//エレメントゲージ
			int STONE_COUNT = 150;
			// `stoneChangeTime` is clamped to 0..150 and mapped onto a gauge 75 px tall. For
			// example, 90 gives 45 px.
			int STONE_TIME = ShootingInfo.stoneChangeTime < 0 ? 0 : (ShootingInfo.stoneChangeTime > STONE_COUNT ? STONE_COUNT : ShootingInfo.stoneChangeTime);
			float elemRate = (75.0f * STONE_TIME) / STONE_COUNT;
			// The source rectangle starts at 75 - `elemRate`, and the centre is 141 -
			// `elemRate`/2. So the visible part is the bottom of the image, growing upward from a
			// fixed bottom edge at y 141.
			Sprite2D.drawImage(GameImageSourceMap.sub.get("element_gage").image, 148, 141 - (elemRate/2), 0, 75 - elemRate, 37, elemRate, 255, 255, 255, 255, 0, 0, 0, 1, 1);

			//エレメントストーン数ゲージ
			int ELEMENTSTONE_LVUP = 10000;
			int ELEMENTSTONE_PITCH = 200;
			// `crystalCount` maps to 0..200 against 10000 and caps at 200 above it. The red and
			// blue tint drop by that amount, so the gauge turns greener: 5000 crystals give 100
			// and a tint of (155, 255, 155).
			int elmRate = ShootingInfo.crystalCount > ELEMENTSTONE_LVUP ? ELEMENTSTONE_PITCH : (int)(((float)ShootingInfo.crystalCount * (float)ELEMENTSTONE_PITCH) / (float)ELEMENTSTONE_LVUP);
			Sprite2D.drawImage(GameImageSourceMap.sub.get("element_stone_gage").image, 143, 36, 0, 0, 56, 54, (byte)(255-elmRate), 255, (byte)(255-elmRate), 255, 0, 0, 0, 1, 1);
			//エレメントストーン数とカウント
			if(ShootingInfo.crystalComboViewTime != 0) {
				// During the combo view the frozen `crystalCountStopView` is shown, capped at
				// 99999 and tinted reddish. Otherwise the live count is shown with the green tint
				// from above.
				GameManager.drawFixNumberScore((long)System.Math.Min(ShootingInfo.crystalCountStopView, 99999), 1, 78, 58, 255, 128, 128, 255, 0.65f, 2);
			} else if(ShootingInfo.crystalCount > 9999) {
				GameManager.drawFixNumberScore(ShootingInfo.crystalCount, 1, 78, 58, (byte)(255 - elmRate), 255, (byte)(255-elmRate), 255, 0.65f, 2);
			} else {
				GameManager.drawFixNumberScore(ShootingInfo.crystalCount, 1, 78, 58, (byte)(255-elmRate), 255, (byte)(255-elmRate), 255, 0.65f, 2);
			}

			//第一エレメントレベル
			GameManager.drawStringForElementStone("" + ShootingInfo.level, 123, 557, 255, 255, 255, 255, 1, 0);

			//スコア描画
			GameManager.drawFixNumberScore(ShootingInfo.score, 13, 590, 18, 255, 255, 255, 255, 1, 2);

			//現在のエレメントストーン数
			GameManager.drawFixNumberScore(ShootingInfo.elementPow, 11, 153, 448, 255, 255, 255, 255, 0.7f, 2);
			//エレメント増加量
			if(ShootingInfo.level < 5 && Player.levelupElement[ShootingInfo.nowContinueCount][ShootingInfo.level - 1] - ShootingInfo.elementPow >= 0) {
				// This is the element still needed for the next level: the `levelupElement` entry
				// for the current continue count and level, minus `elementPow`, in green. At level
				// 5 or above, or once the target is passed, a red 0 is shown instead. The index
				// `level - 1` takes `level` to be at least 1.
				GameManager.drawFixNumberScore(Player.levelupElement[ShootingInfo.nowContinueCount][ShootingInfo.level - 1] - ShootingInfo.elementPow, 1, 153, 510, 150, 255, 150, 255, 0.7f, 2);
			} else {
				GameManager.drawFixNumberScore(0, 1, 153, 510, 255, 150, 150, 255, 0.7f, 2);
			}


			//マジックゲージ
			//上限では色を変える
			if(ShootingInfo.magic == 100){
				// The bar width is 108 * `magic` / 100, centred at 670 + width/2, so it grows
				// right from a fixed left edge at 670. For example, `magic` 50 gives width 54,
				// centred at 697. At exactly 100, red and green take `magicGageColor` and blue is
				// 0.
				Sprite2D.drawImage(GameImageSourceMap.sub.get("magic_gage").image, 724 - (108 - 108.0f * ShootingInfo.magic / 100) / 2, 360, 0, 0, 108.0f * ShootingInfo.magic / 100, 22, (byte)magicGageColor, (byte) magicGageColor, (byte)0, 255, 0, 0, 0, 1, 1);
			}else{
				Sprite2D.drawImage(GameImageSourceMap.sub.get("magic_gage").image, 724 - (108 - 108.0f * ShootingInfo.magic / 100) / 2, 360, 0, 0, 108.0f * ShootingInfo.magic / 100, 22, 255, 255, 255, 255, 0, 0, 0, 1,1);
			}




			//ウサミミリストの描画
			int usagiDisX = 677;
			// Icons go four per row, 30 px apart, and indices above 3 drop one row. For example,
			// life 5 sits at (707, 173). Indices 8 and up land on the same spots as 4 to 7.
			int usagiDisY = 138;
			int usagiShakeX = 30;
			int usagiShakeY = 35;
			for(int i = 0; i < ShootingInfo.player; i++) {
				Sprite2D.drawImage(GameImageSourceMap.sub.get("hikaru_chip").image, usagiDisX + usagiShakeX*(i%4), usagiDisY + (i > 3 ? usagiShakeY : 0));
			}
			//ボム数の描画
			int bombDisX = 677;
			// Bomb icons follow the same four-per-row layout from y 253, with a 28 px row gap.
			int bombDisY = 253;
			int bombShakeX = 30;
			int bombShakeY = 28;
			for(int i = 0; i < ShootingInfo.bomb; i++) {
				Sprite2D.drawImage(GameImageSourceMap.sub.get("bomb_chip").image, bombDisX + bombShakeX*(i%4), bombDisY + (i > 3 ? bombShakeY : 0));
			}
			//バレットメーター


			float bbRate = ShootingInfo.enemyBulletNow;
			float bRate = (bbRate);

			// Turns `enemyBulletNow` into a needle angle in degrees: 0 gives -147, 50 gives -16,
			// and anything giving more than 115 is capped at 115.
			float meterTable = ((262 * bRate)/100) - 147;
			if(meterTable > 115)meterTable = 115;

			float bColor = 255;

			// Above 90 degrees, the green and blue of the meter pulse between about 130 and 200.
			// Between 23 and 90 they pulse more gently between 200 and 240. At 23 or below they
			// ease back to 255. Each zone's flag restarts its pulse direction on entry.
			if(meterTable > 90) {
				//前回がLでなかったら、揺れ初期化
				if(!bulletMeterAretLFlag) {
					bulletMeterVector = true;
					bulletMeterAretLFlag = true;
				}
				if(bulletMeterVector) {
					byte _color = 130;
					// Each step moves 7% of the way toward the target, measured from last frame's
					// colour. Starting at 255 that gives 246.25. The direction flips once the
					// colour gets within 5 of the target.
					bColor = MathHelper.Lerp(bulletMeterBeforeAretGB, _color, 0.07f);
					if(bColor < 135)bulletMeterVector = false;
				}else {
					byte _color = 200;
					bColor = MathHelper.Lerp(bulletMeterBeforeAretGB, _color, 0.05f);
					if(bColor > 195)bulletMeterVector = true;
				}
			}else if(meterTable > 23) {
				//前回がSでなかったら、揺れ初期化
				if(!bulletMeterAretSFlag) {
					bulletMeterAretGB = 255;
					bulletMeterVector = true;

					bulletMeterAretSFlag = true;
				}
				if(bulletMeterVector) {
					byte _color = 200;
					bColor = MathHelper.Lerp(bulletMeterBeforeAretGB, _color, 0.05f);
					if(bColor < 205)bulletMeterVector = false;
				}else {
					byte _color = 240;
					bColor = MathHelper.Lerp(bulletMeterBeforeAretGB, _color, 0.03f);
					if(bColor > 235)bulletMeterVector = true;
				}
			}else {
				//ここにくるとフラグのリセット
				bulletMeterAretSFlag = false;
				// Leaving both zones clears their entry flags, so coming back restarts the pulse
				// heading down.
				bulletMeterAretLFlag = false;

				if(bulletMeterBeforeAretGB != 255){
					bColor = MathHelper.Lerp(bulletMeterBeforeAretGB, 255, 0.05f);
				}
			}
			// The colour is stored for the next frame's lerp, so the pulse is smooth across frames
			// rather than recomputed from scratch.
			bulletMeterBeforeAretGB = bColor;


			// Above 100 degrees the needle wobbles by 2 per frame, bouncing between -6 and 6.
			// `bulletMeterYureFlag` restarts the wobble from 0 each time the needle goes past 100
			// again.
			if(meterTable > 100) {
				if(!bulletMeterYureFlag) {
					bulletMeterYure = 0;
					bulletMeterYureVector = true;
					bulletMeterYureFlag = true;
				}
				if(bulletMeterYureVector) {
					bulletMeterYure += 2;
					if(bulletMeterYure > 5)bulletMeterYureVector = false;
				}else {
					bulletMeterYure -= 2;
					if(bulletMeterYure < -5)bulletMeterYureVector = true;
				}
				meterTable += bulletMeterYure;
			}else {
				bulletMeterYureFlag = false;
			}

			// The needle moves 10% of the way toward its target each frame. For example, from 0
			// toward 100 it reaches 10. The stored value is what the next frame starts from.
			meterTable = MathHelper.Lerp(bulletMeterBefore, meterTable, 0.1f);
			bulletMeterBefore = meterTable;

			// The back and front plates are tinted (255, c, c), so a low `bColor` reddens them.
			// The needle is rotated by the smoothed angle converted to radians.
			Sprite2D.drawImage(GameImageSourceMap.sub.get("bullet_meter_back").image, 664, 37, 0, 0, 56, 59, 255, (byte)bColor, (byte)bColor, 255, 0, 0, 0, 1, 1);
			Sprite2D.drawImage(GameImageSourceMap.sub.get("bullet_meter_hari").image, 665, 36, 0, 0, 14, 54, 255, 255, 255, 255, 0, 0, MathHelper.ToRadians(meterTable), 1, 1);
			Sprite2D.drawImage(GameImageSourceMap.sub.get("bullet_meter").image, 688, 43, 0, 0, 119, 86, 255, (byte)(bColor), (byte)bColor, 255, 0, 0, 0, 1, 1);

			//簡易デモ
			if(ShootingInfo.gameMode == 1) {
				//リプレイ再生デモ中なら点滅表示に
				if(GameManager.demoMode) {
					// The blink alpha is 125 * (sin + 1), ranging 0 to 250. The phase advances
					// 0.03 per paint, so one blink takes about 209 paints.
					byte demoStringAlpha = (byte)(125 * (System.Math.Sin((double)demoStringCounter) + 1));
					demoStringCounter += 0.03f;
					GameManager.drawString("D E M O N S T R A T I O N", 400, 300, 200, 230, 250, demoStringAlpha, 1.5f, 1);
					GameManager.drawString("PUSH ANY BUTTON", 400, 350, 200, 230, 250, demoStringAlpha, 0.8f, 1);
				} else {
					GameManager.drawString("REPLAY", 650, 419, 0);
					// Replay playback draws one ">" for each step of `replayPlaySpeed`.
					for(int i = 0; i < ShootingInfo.replayPlaySpeed; i++) {
						GameManager.drawString(">", 680 + (i * 20), 449, 0);
					}

				}
			}

			//FPS描画
			GameManager.drawString("FPS: " + String.Format("{0:F1}", GameManager.fps), 790, 590, 255, 255, 255, 255, 0.5f, 2);



			Sprite2D.end();


			//
			//画面外エフェクト描画
			GameManager.outsideEffectManager.end();

			// Menus are drawn last, over the HUD and all effects.
			paintMenu();
		}

		/// <summary>
		/// The pause and game-over menus, drawn over the field; the ending draws them over its own screen.
		/// </summary>
		protected void paintMenu() {
			//
			//メニューの描画
			//
			if(pauseFlag) {
				// Leaving a menu draws only the dark veil at `pauseAlpha`, and nothing once both
				// alphas reach 0.
				if(resumeFlag) {
					if(pauseAlpha2 > 0) {
						Sprite2D.begin(1);
						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);
						Sprite2D.end();
					} else if(pauseAlpha > 0) {
						Sprite2D.begin(1);
						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);
						Sprite2D.end();
					}
				} else {
					// Switching between the main list and the Yes/No list cross-fades them with
					// `pauseYesNoAlpha`. `menuYesNoFlag` sets the direction. At 100 heading to
					// Yes/No, the main list shows at 155 and Yes/No at 100.
					if(menuYesNoChangeFlag) {
						byte offAlpha = 0;
						byte onAlpha = 0;

						if(menuYesNoFlag) {
							offAlpha = (byte)(255 - pauseYesNoAlpha);
							onAlpha = pauseYesNoAlpha;
						} else {
							offAlpha = pauseYesNoAlpha;
							onAlpha = (byte)(255 - pauseYesNoAlpha);
						}
						Sprite2D.begin(1);
						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);

						//メニューリストの描画
						GameManager.drawString("Resume", 400, 240, 255, 255, 255, offAlpha, 1.5f, 1);
						GameManager.drawString("Title", 400, 280, 255, 255, 255, offAlpha, 1.5f, 1);
						GameManager.drawString("Exit", 400, 320, 255, 255, 255, offAlpha, 1.5f, 1);

						//メニューリストの描画
						GameManager.drawString("Yes", 400, 260, 255, 255, 255, onAlpha, 1.5f, 1);
						GameManager.drawString("No", 400, 300, 255, 255, 255, onAlpha, 1.5f, 1);

						Sprite2D.end();

					} else if(menuYesNoFlag) {
						Sprite2D.begin(1);
						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);
						// The red 38 px highlight bar follows `menuYesNoIndex`: 0 at y 260 (Yes),
						// 1 at y 300 (No).
						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, 260 + 40 * menuYesNoIndex, 0, 0, GameManager.screenWidth, 38, 255, 0, 0, 150, 0, 0, 0, 1, 1);

						//メニューリストの描画
						GameManager.drawString("Yes", 400, 260, 255, 255, 255, 255, 1.5f, 1);
						GameManager.drawString("No", 400, 300, 255, 255, 255, 255, 1.5f, 1);
						Sprite2D.end();
					} else {
						//ポーズメニュー描画始まり
						if(pauseAlpha < 180) {
							// Pause opening runs in stages. The veil alone darkens until
							// `pauseAlpha` reaches 180, then the list fades in with `pauseAlpha2`.
							// Once that reaches 255, the list is drawn solid with the cursor bar.
							Sprite2D.begin(1);

							Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);

							Sprite2D.end();
						} else if(pauseAlpha2 < 255) {
							Sprite2D.begin(1);

							Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);

							//メニューリストの描画
							GameManager.drawString("Resume", 400, 240, 255, 255, 255, pauseAlpha2, 1.5f, 1);
							GameManager.drawString("Title", 400, 280, 255, 255, 255, pauseAlpha2, 1.5f, 1);
							GameManager.drawString("Exit", 400, 320, 255, 255, 255, pauseAlpha2, 1.5f, 1);

							Sprite2D.end();
						} else {
							Sprite2D.begin(1);

							Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);
							// The cursor is at 240 + 40 * `menuSelectIndex`, matching the rows: 0
							// Resume, 1 Title, 2 Exit.
							Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, 240 + 40 * menuSelectIndex, 0, 0, GameManager.screenWidth, 38, 255, 0, 0, 150, 0, 0, 0, 1, 1);

							//メニューリストの描画
							GameManager.drawString("Resume", 400, 240, 255, 255, 255, 255, 1.5f, 1);
							GameManager.drawString("Title", 400, 280, 255, 255, 255, 255, 1.5f, 1);
							GameManager.drawString("Exit", 400, 320, 255, 255, 255, 255, 1.5f, 1);

							Sprite2D.end();
						}
						//ポーズメニュー描画終わり
					}
				}
			} else if(gameOverCount == 1) {
				//ゲームオーバー出現中
				if(resumeFlag) {
					// The game-over screen closes the same way the pause menu does, leaving only
					// the veil at `pauseAlpha`.
					if(pauseAlpha2 > 0) {
						//透明度アップ中
						Sprite2D.begin(1);

						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);



						Sprite2D.end();
					} else if(pauseAlpha > 0) {
						//フェードアウト
						Sprite2D.begin(1);

						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);



						Sprite2D.end();
					}
				} else {
					//ゲームオーバー表示
					if(pauseAlpha < 180) {
						// The game-over screen uses the same stages as pause. This first branch is
						// the fade-in stage: the text uses `pauseAlpha2` and there is no cursor
						// yet.
						Sprite2D.begin(1);

						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);

						Sprite2D.end();
					} else if(pauseAlpha2 < 255) {
						Sprite2D.begin(1);

						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);

						if(gameOverMode == 0) {
							// `gameMode` 2 offers only Save Replay and Game Over. In other modes,
							// Continue shows the remaining count and is greyed at 0. Save Replay
							// is greyed unless `saveInfo.continueCount` still equals
							// `nowContinueCount`.
							if(ShootingInfo.gameMode == 2) {
								GameManager.drawString("Save Replay", 400, 260, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								GameManager.drawString("Game Over", 400, 300, 255, 255, 255, pauseAlpha2, 1.5f, 1);
							} else {
								//コンティニューの可否判定
								if(ShootingInfo.nowContinueCount > 0)GameManager.drawString("Continue  " + ShootingInfo.nowContinueCount, 400, 220, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								else GameManager.drawString("Continue  " + ShootingInfo.nowContinueCount, 400, 220, 80, 80, 80, pauseAlpha2, 1.5f, 1);
								//リプレイの保存判定
								if(ShootingInfo.saveInfo.continueCount == ShootingInfo.nowContinueCount)GameManager.drawString("Save Replay", 400, 260, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								else GameManager.drawString("Save Replay", 400, 260, 80, 80, 80, pauseAlpha2, 1.5f, 1);
								GameManager.drawString("Game Over", 400, 300, 255, 255, 255, pauseAlpha2, 1.5f, 1);
							}
						} else {
							if(gameOverMode == 1) {
								// `gameOverMode` 1 lists ten save slots per page, with slot p = i
								// + `replayPage` * 10, so page index 2 shows 20 to 29.
								GameManager.drawString("Save Replay", 400, 50, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								GameManager.drawString("No         Name            Timestamp      Type Stage", 400, 100, 255, 255, 255, pauseAlpha2, 1.0f, 1);

								//リプレイ情報の描画１０件
								for(int i = 0; i < 10; i++) {
									int p = i + replayPage * 10;
									if(ShootingInfo.replayIndexData[p].use) {
										// Player type 0 maps to A, 1 to B and anything else to C.
										// Practice entries show "Pr" with the stage, stage 6 shows
										// " ALL", and other stages show "St" with the number.
										string pType = ShootingInfo.replayIndexData[p].playerType == 0 ? "A" : ShootingInfo.replayIndexData[p].playerType == 1 ? "B" : "C";
										string plLine;
										if(ShootingInfo.replayIndexData[p].placticeFlag) {
											plLine = "Pr " + ShootingInfo.replayIndexData[p].stage;
										} else {
											plLine = ShootingInfo.replayIndexData[p].stage == 6 ? " ALL" : "St " + ShootingInfo.replayIndexData[p].stage;
										}
										GameManager.drawString(String.Format("{0:D2}", p) + "   " + ShootingInfo.replayIndexData[p].name + " " + ShootingInfo.replayIndexData[p].timestamp + "   " + pType + "   " + plLine, 400, 130 + (40 * i), 255, 255, 255, pauseAlpha2, 1.0f, 1);

									} else {
										GameManager.drawString(String.Format("{0:D2}", p) + "   NO DATA          ----/--/-- --:--:--           ", 400, 130 + (40 * i), 255, 255, 255, pauseAlpha2, 1.0f, 1);
									}
								}
								//ページリストの描画
								GameManager.drawString("BACK                                                ", 400, 530, 255, 255, 255, pauseAlpha2, 1.0f, 1);
								GameManager.drawString("                                        < Page " + String.Format("{0:D2}", replayPage + 1) + " >", 400, 570, 255, 255, 255, pauseAlpha2, 1.0f, 1);
							} else if(gameOverMode == 2) {
								// `gameOverMode` 2 is replay name entry: a summary row for the
								// replay being saved, then the character grid.
								GameManager.drawString("Save Replay", 400, 220, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								GameManager.drawString("No         Name            Timestamp      Type Stage", 400, 260, 255, 255, 255, pauseAlpha2, 1.0f, 1);


								//リプレイ保存画面
								string pType = ShootingInfo.playerType == 0 ? "A" : ShootingInfo.playerType == 1 ? "B" : "C";
								if(ShootingInfo.gameMode == 2) {
									GameManager.drawString(String.Format("{0:D2}", replayNo) + "   " + replayName + " " + replayTimestamp + "   " + pType + "   Pr " + ShootingInfo.stage, 400, 290, 255, 255, 255, pauseAlpha2, 1.0f, 1);
								} else {
									GameManager.drawString(String.Format("{0:D2}", replayNo) + "   " + replayName + " " + replayTimestamp + "   " + pType + "   St " + ShootingInfo.stage, 400, 290, 255, 255, 255, pauseAlpha2, 1.0f, 1);
								}

								//リプレイ入力UI
								int x_ = 205;
								int y_ = 340;
								for(int i = 0; i < ENTRY_NAME.Length; i++) {
									// The grid has 13 chars per row, 30 px apart from x 205. The
									// first char already bumps y to 370, so index 14 is at (235,
									// 400). BS follows the last char as index `ENTRY_NAME.Length`,
									// and END as `Length + 1`.
									if(i % 13 == 0) {
										x_ = 205;
										y_ += 30;
									}
									if(replaySelectIndex == i) {
										GameManager.drawString(ENTRY_NAME[i], x_, y_, 255, 0, 0, pauseAlpha2, 1.0f, 1);
									} else {
										GameManager.drawString(ENTRY_NAME[i], x_, y_, 255, 255, 255, pauseAlpha2, 1.0f, 1);
									}
									x_ += 30;
								}
								if(replaySelectIndex == ENTRY_NAME.Length) {
									GameManager.drawString("BS", x_, y_, 255, 0, 0, pauseAlpha2, 0.8f, 1);
								} else {
									GameManager.drawString("BS", x_, y_, 255, 255, 255, pauseAlpha2, 0.8f, 1);
								}
								x_ += 30;
								if(replaySelectIndex == ENTRY_NAME.Length + 1) {
									GameManager.drawString("END", x_, y_, 255, 0, 0, pauseAlpha2, 0.5f, 1);
								} else {
									GameManager.drawString("END", x_, y_, 255, 255, 255, pauseAlpha2, 0.5f, 1);
								}


							} else if(gameOverMode == 3) {
								// `gameOverMode` 3 is hi-score name entry. The rank shows in two
								// digits, and score and element in thirteen digits each.
								GameManager.drawString("HI SCORE!", 400, 220, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								GameManager.drawString("Rank   Name       Score        Element    Stage", 400, 260, 255, 255, 255, pauseAlpha2, 1.0f, 1);

								GameManager.drawString(" " + String.Format("{0:D2}", ShootingInfo.getHiscoreRanking()) + "  " + entryName + " " + String.Format("{0:D13}", ShootingInfo.score) + " " + String.Format("{0:D13}", ShootingInfo.elementPow) + "   " + ShootingInfo.stage + "  ", 400, 290, 255, 255, 255, pauseAlpha2, 1.0f, 1);

								//スコアネーム入力UI
								int x_ = 205;
								int y_ = 340;
								for(int i = 0; i < ENTRY_NAME.Length; i++) {
									if(i % 13 == 0) {
										x_ = 205;
										y_ += 30;
									}
									GameManager.drawString(ENTRY_NAME[i], x_, y_, 255, 255, 255, pauseAlpha2, 1.0f, 1);
									x_ += 30;
								}
								GameManager.drawString("BS", x_, y_, 255, 255, 255, pauseAlpha2, 0.8f, 1);
								x_ += 30;
								GameManager.drawString("END", x_, y_, 255, 255, 255, pauseAlpha2, 0.5f, 1);
							}
						}

						Sprite2D.end();
					} else {
						// The fully shown stage. It adds red cursor bars over the same layouts as
						// the fade-in stage.
						Sprite2D.begin(1);
						Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, GameManager.screenHeight / 2, 0, 0, GameManager.screenWidth, GameManager.screenHeight, 0, 0, 0, pauseAlpha, 0, 0, 0, 1, 1);

						//カーソル表示
						if(gameOverMode == 0) {
							if(ShootingInfo.gameMode == 2) {
								// The cursor y is 260 + 40 * index in `gameMode` 2, where the list
								// starts at Save Replay, and 220 + 40 * index otherwise, where it
								// starts at Continue.
								Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, 260 + 40 * menuSelectIndex, 0, 0, GameManager.screenWidth, 38, 255, 0, 0, 150, 0, 0, 0, 1, 1);

								//メニューリストの描画
								GameManager.drawString("Save Replay", 400, 260, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								GameManager.drawString("Game Over", 400, 300, 255, 255, 255, pauseAlpha2, 1.5f, 1);
							} else {
								Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, 220 + 40 * menuSelectIndex, 0, 0, GameManager.screenWidth, 38, 255, 0, 0, 150, 0, 0, 0, 1, 1);

								//メニューリストの描画
								if(ShootingInfo.nowContinueCount > 0)GameManager.drawString("Continue  " + ShootingInfo.nowContinueCount, 400, 220, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								else GameManager.drawString("Continue  " + ShootingInfo.nowContinueCount, 400, 220, 80, 80, 80, pauseAlpha2, 1.5f, 1);
								//リプレイの保存判定
								if(ShootingInfo.saveInfo.continueCount == ShootingInfo.nowContinueCount)GameManager.drawString("Save Replay", 400, 260, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								else GameManager.drawString("Save Replay", 400, 260, 80, 80, 80, pauseAlpha2, 1.5f, 1);
								GameManager.drawString("Game Over", 400, 300, 255, 255, 255, pauseAlpha2, 1.5f, 1);
							}
						} else {
							// The slot-list cursor sits at 130 + 40 * `menuSelectIndex`, the same
							// spacing as the rows below.
							if(gameOverMode == 1) {
								//リプレイ一覧
								Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, GameManager.screenWidth / 2, 130 + 40 * menuSelectIndex, 0, 0, GameManager.screenWidth, 38, 255, 0, 0, 150, 0, 0, 0, 1, 1);

								GameManager.drawString("Save Replay", 400, 50, 255, 255, 255, 255, 1.5f, 1);
								GameManager.drawString("No         Name            Timestamp      Type Stage", 400, 100, 255, 255, 255, 255, 1.0f, 1);

								//リプレイ情報の描画１０件
								for(int i = 0; i < 10; i++) {
									int p = i + replayPage * 10;
									if(ShootingInfo.replayIndexData[p].use) {
										string pType = ShootingInfo.replayIndexData[p].playerType == 0 ? "A" : ShootingInfo.replayIndexData[p].playerType == 1 ? "B" : "C";
										string plLine;
										if(ShootingInfo.replayIndexData[p].placticeFlag) {
											plLine = "Pr " + ShootingInfo.replayIndexData[p].stage;
										} else {
											plLine = ShootingInfo.replayIndexData[p].stage == 6 ? " ALL" : "St " + ShootingInfo.replayIndexData[p].stage;
										}
										GameManager.drawString(String.Format("{0:D2}", p) + "   " + ShootingInfo.replayIndexData[p].name + " " + ShootingInfo.replayIndexData[p].timestamp + "   " + pType + "   " + plLine, 400, 130 + (40 * i), 255, 255, 255, 255, 1.0f, 1);

									} else {
										GameManager.drawString(String.Format("{0:D2}", p) + "   NO DATA          ----/--/-- --:--:--           ", 400, 130 + (40 * i), 255, 255, 255, 255, 1.0f, 1);
									}
								}

								//ページリストの描画
								GameManager.drawString("BACK                                                ", 400, 530, 255, 255, 255, 255, 1.0f, 1);
								GameManager.drawString("                                        < Page " + String.Format("{0:D2}", replayPage + 1) + " >", 400, 570, 255, 255, 255, 255, 1.0f, 1);
							} else if(gameOverMode == 2) {
								//リプレイ保存画面
								GameManager.drawString("Save Replay", 400, 220, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								GameManager.drawString("No         Name            Timestamp      Type Stage", 400, 260, 255, 255, 255, pauseAlpha2, 1.0f, 1);

								string pType = ShootingInfo.playerType == 0 ? "A" : ShootingInfo.playerType == 1 ? "B" : "C";
								if(ShootingInfo.gameMode == 2) {
									GameManager.drawString(String.Format("{0:D2}", replayNo) + "   " + replayName + " " + replayTimestamp + "   " + pType + "   Pr " + ShootingInfo.stage, 400, 290, 255, 255, 255, pauseAlpha2, 1.0f, 1);
								} else {
									GameManager.drawString(String.Format("{0:D2}", replayNo) + "   " + replayName + " " + replayTimestamp + "   " + pType + "   St " + ShootingInfo.stage, 400, 290, 255, 255, 255, pauseAlpha2, 1.0f, 1);
								}

								//カーソル位置の表示
								Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, 175 + (11 * replayIndex), 290, 0, 0, 13, 28, 255, 0, 0, 150, 0, 0, 0, 1, 1);

								//リプレイ入力UI
								int x_ = 205;
								// Above the grid, a 13 x 28 red box marks the name character being
								// edited, moving 11 px per position from x 175.
								int y_ = 340;
								for(int i = 0; i < ENTRY_NAME.Length; i++) {
									if(i % 13 == 0) {
										x_ = 205;
										y_ += 30;
									}
									if(replaySelectIndex == i) {
										GameManager.drawString(ENTRY_NAME[i], x_, y_, 255, 0, 0, pauseAlpha2, 1.0f, 1);
									} else {
										GameManager.drawString(ENTRY_NAME[i], x_, y_, 255, 255, 255, pauseAlpha2, 1.0f, 1);
									}
									x_ += 30;
								}
								if(replaySelectIndex == ENTRY_NAME.Length) {
									GameManager.drawString("BS", x_, y_, 255, 0, 0, pauseAlpha2, 0.8f, 1);
								} else {
									GameManager.drawString("BS", x_, y_, 255, 255, 255, pauseAlpha2, 0.8f, 1);
								}
								x_ += 30;
								if(replaySelectIndex == ENTRY_NAME.Length + 1) {
									GameManager.drawString("END", x_, y_, 255, 0, 0, pauseAlpha2, 0.5f, 1);
								} else {
									GameManager.drawString("END", x_, y_, 255, 255, 255, pauseAlpha2, 0.5f, 1);
								}
							} else if(gameOverMode == 3) {
								GameManager.drawString("HI SCORE!", 400, 220, 255, 255, 255, pauseAlpha2, 1.5f, 1);
								GameManager.drawString("Rank   Name       Score        Element    Stage", 400, 260, 255, 255, 255, pauseAlpha2, 1.0f, 1);
								// The name cursor here starts at x 202 and uses the same 11 px
								// step, driven by `entryIndex`. The grid highlight follows
								// `entrySelectIndex`.
								GameManager.drawString(" " + String.Format("{0:D2}", ShootingInfo.getHiscoreRanking()) + "  " + entryName + " " + String.Format("{0:D13}", ShootingInfo.score) + " " + String.Format("{0:D13}", ShootingInfo.elementPow) + "   " + ShootingInfo.stage + "  ", 400, 290, 255, 255, 255, pauseAlpha2, 1.0f, 1);

								//カーソル位置の表示
								Sprite2D.drawImage(GameImageSourceMap.master.get("masterWhite").image, 202 + (11 * entryIndex), 290, 0, 0, 13, 28, 255, 0, 0, 150, 0, 0, 0, 1, 1);

								//スコアネーム入力UI
								int x_ = 205;
								int y_ = 340;
								for(int i = 0; i < ENTRY_NAME.Length; i++) {
									if(i % 13 == 0) {
										x_ = 205;
										y_ += 30;
									}
									if(entrySelectIndex == i) {
										GameManager.drawString(ENTRY_NAME[i], x_, y_, 255, 0, 0, pauseAlpha2, 1.0f, 1);
									} else {
										GameManager.drawString(ENTRY_NAME[i], x_, y_, 255, 255, 255, pauseAlpha2, 1.0f, 1);
									}
									x_ += 30;
								}
								if(entrySelectIndex == ENTRY_NAME.Length) {
									GameManager.drawString("BS", x_, y_, 255, 0, 0, pauseAlpha2, 0.8f, 1);
								} else {
									GameManager.drawString("BS", x_, y_, 255, 255, 255, pauseAlpha2, 0.8f, 1);
								}
								x_ += 30;
								if(entrySelectIndex == ENTRY_NAME.Length + 1) {
									GameManager.drawString("END", x_, y_, 255, 0, 0, pauseAlpha2, 0.5f, 1);
								} else {
									GameManager.drawString("END", x_, y_, 255, 255, 255, pauseAlpha2, 0.5f, 1);
								}
							}
						}

						Sprite2D.end();
					}
				}
			} else if(gameOverDemoCount != 0) {
				//ゲームオーバー消去中
				Sprite2D.begin(1);

				// While the game-over text is clearing, a large "Game Over" is drawn centred on
				// screen without any veil.
				GameManager.drawString("Game Over", GameManager.screenWidth/2,  GameManager.screenHeight/2, 255, 255, 255, 255, 2, 1);

				Sprite2D.end();

			}
		}
	}

}
