/*
 * Runs one frame of the shooting stage as a state machine keyed on pauseFlag, gameOverCount,
 * gameOverDemoCount, resumeFlag and gameOverMode. While paused, it fades an overlay in through
 * pauseAlpha and then pauseAlpha2, reads a three-item pause menu with a yes/no confirmation, and
 * fades back out before resuming sound. When gameOverCount is 1, the same fade drives the continue
 * menu, the replay slot picker, replay name entry and ranking name entry. Otherwise it runs the
 * simulation once per frame, or replayPlaySpeed times in replay mode, with logged input bytes
 * swapped in for live input. Each pass covers stage-clear bonuses, the object and effect managers,
 * death and respawn, and 1UP thresholds.
 */
using System;
using System.Linq;


using drarira.image;
using drarira.graphics;
using drarira.game_object;
using drarira.manager;
using drarira.input;
using drarira.effect;
using drarira.shooting_info;
using drarira.sound;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using drarira.game_object.mover.d2;


namespace drarira.canvas
{
	// シューティングゲームキャンバス
	public partial class ShootingGameCanvas : GameCanvas
	{
		// アクション
		public override void action()
		{
			// ポーズ時処理
			if ( this.pauseFlag == true )
			{
				// 復帰時
				if ( this.resumeFlag == true )
				{
					// キャンバスクリア解除
					if ( this.pauseAlpha2 > 0 )
					{
						// 低速ゾーン
						if ( this.pauseAlpha2 <= 25 )
							this.pauseAlpha2 = 0;
						else
							this.pauseAlpha2 -= 15;
					}
					else if ( this.pauseAlpha > 0 )
					{
						// 低速ゾーン
						if ( this.pauseAlpha < 20 )
							this.pauseAlpha = 0;
						else
							this.pauseAlpha -= 15;
					}
					else
					{
						// ポーズ終了
						this.pauseFlag = false;
						
						// サウンドを復帰させる
						SoundManager.resumeSound();
					}
				}
				else
				{
					// キャンバスクリア
					if ( this.pauseAlpha < 180 )
						this.pauseAlpha += 15;
					else if ( this.pauseAlpha2 < 255 )
					{
						// 高速ゾーン
						if ( this.pauseAlpha2 >= 230 )
							this.pauseAlpha2 = 255;
						else
							this.pauseAlpha2 += 15;
					}
					else if ( this.menuYesNoChangeFlag == true )
					{
						// メニューチェンジアルファ値更新
						if ( this.pauseYesNoAlpha >= 230 )
							this.menuYesNoChangeFlag = false;
						else
							this.pauseYesNoAlpha += 10;
					}
					else if ( this.menuYesNoFlag == true )
					{
						// ボタン5が押された場合
						if ( InputManager.inputInfo.b5Type == true )
						{
							// While the yes/no box is open, button 5 still cancels the whole
							// pause; on later frames the resume branch above fades pauseAlpha2 and
							// then pauseAlpha to 0 before pauseFlag clears.
							this.resumeFlag = true;
							SoundManager.playSE( "pauseEnd", true );
						}
						else if ( InputManager.inputInfo.uType == true ||
						          InputManager.inputInfo.uRepeat == true ||
						          InputManager.inputInfo.dType == true ||
						          InputManager.inputInfo.dRepeat == true )
						{
							// カーソルアップダウンが押下された場合
							SoundManager.playSE( "cursorSelect", true );
							// Two-choice toggle: index 0 is the choice that acts (return to title
							// or exit) and 1 backs out. The box opens with index 1 selected.
							this.menuYesNoIndex = ( this.menuYesNoIndex == 0 ) ? 1 : 0;
						}
						else if ( InputManager.inputInfo.b1Type == true )
						{
							// YesNoメニュー
							if ( this.menuYesNoIndex == 0 )
							{
								// YESが選択された場合
								if ( this.menuSelectIndex == 1 )
								{
									// サウンド
									SoundManager.playSE( "cursorSelectExe", true );
									
									// リプレイモード時
									if ( ShootingInfo.gameMode == 1 )
									{
										// リプレイ終了
										GameManager.next( new TitleGameCanvas(), "" );
									}
									// プラクティス選択時
									else if ( ShootingInfo.gameMode == 2 )
									{
										// タイトルに戻る
										GameManager.next( new TitleGameCanvas(), "" );
									}
									// リトライ選択時
									else
									{
										// タイトルに戻る
										GameManager.next( new TitleGameCanvas(), "" );
									}
								}
								// EXITが選択された場合
								else if ( this.menuSelectIndex == 2 )
								{
									// サウンド
									SoundManager.playSE( "cursorSelectExe", true );
									
									// ゲーム終了
									ShootingProto.Game1.instance.Exit();
								}
							}
							else
							{
								// NOサウンド
								SoundManager.playSE( "cursorSelectExe", true );
								
								// アルファ値初期化
								this.pauseYesNoAlpha = 0;
								
								// フラグ操作
								this.menuYesNoChangeFlag = true;
								// Clearing menuYesNoFlag while setting menuYesNoChangeFlag sends
								// control back to the main pause menu. The alpha branch is tested
								// first, so no input is read until pauseYesNoAlpha reaches 230 or
								// more, which takes 23 frames at 10 per frame from 0.
								this.menuYesNoFlag = false;
							}
						}
					}
					else if ( InputManager.inputInfo.b5Type == true )
					{
						// ボタン5が押された場合
						this.resumeFlag = true;
						// Resuming only sets resumeFlag; the overlay fade-out and
						// SoundManager.resumeSound happen over the following frames.
						SoundManager.playSE( "pauseEnd", true );
					}
					else if ( InputManager.inputInfo.uType == true ||
					          InputManager.inputInfo.uRepeat == true )
					{
						// カーソル押下された場合
						SoundManager.playSE( "cursorSelect", true );
						// Three items, 0 to 2, wrapping upward: 0 becomes 2, any other value goes
						// down by one.
						this.menuSelectIndex = ( this.menuSelectIndex == 0 ) ? 2 : this.menuSelectIndex - 1;
					}
					else if ( InputManager.inputInfo.dType == true ||
					          InputManager.inputInfo.dRepeat == true )
					{
						// カーソル押下された場合
						SoundManager.playSE( "cursorSelect", true );
						// Wraps downward: 2 becomes 0, any other value goes up by one.
						this.menuSelectIndex = ( this.menuSelectIndex == 2 ) ? 0 : this.menuSelectIndex + 1;
					}
					else if ( InputManager.inputInfo.b1Type == true )
					{
						// Item 0 behaves exactly like button 5 and resumes play.
						if ( this.menuSelectIndex == 0 )
						{
							// ヘルプが選択された場合
							// ヘルプ機能はない
							this.resumeFlag = true;
							SoundManager.playSE( "pauseEnd", true );
						}
						else if ( this.menuSelectIndex == 1 )
						{
							// フラグ操作
							this.menuYesNoChangeFlag = true;
							// Items 1 and 2 open the same confirmation box; which action YES takes
							// is decided later from menuSelectIndex, so that value must not change
							// while the box is open.
							this.menuYesNoFlag = true;
							this.pauseYesNoAlpha = 0;
							// The cursor starts on index 1, the backing-out choice, so a single
							// extra press of button 1 does not leave the game.
							this.menuYesNoIndex = 1;
							
							// サウンド
							SoundManager.playSE( "cursorSelectExe", true );
						}
						else if ( this.menuSelectIndex == 2 )
						{
							// フラグ操作
							this.menuYesNoChangeFlag = true;
							this.menuYesNoFlag = true;
							this.pauseYesNoAlpha = 0;
							this.menuYesNoIndex = 1;
							
							// サウンド
							SoundManager.playSE( "cursorSelectExe", true );
						}
					}
				}
			}
			else
			{
				// ゲームオーバーカウントが1の場合（ゲームオーバー後の復帰かをチェックする）
				if ( this.gameOverCount == 1 )
				{
					// 復帰時
					if ( this.resumeFlag == true )
					{
						// キャンバスクリア解除
						if ( this.pauseAlpha2 > 0 )
						{
							// 低速ゾーン
							if ( this.pauseAlpha2 <= 25 )
								this.pauseAlpha2 = 0;
							else
								this.pauseAlpha2 -= 15;
						}
						else if ( this.pauseAlpha > 0 )
						{
							// 低速ゾーン
							if ( this.pauseAlpha < 20 )
								this.pauseAlpha = 0;
							else
								this.pauseAlpha -= 15;
						}
						else
						{
							// ゲームオーバー終了
							this.gameOverCount = 0;
							
							// デモモードの場合は復帰できない
							if ( this.gameOverDemoCount == 0 )
							{
								// サウンドを復帰させる
								SoundManager.resumeSound();
							}
						}
					}
					else
					{
						// キャンバスクリア
						if ( this.pauseAlpha < 180 )
							this.pauseAlpha += 15;
						else if ( this.pauseAlpha2 < 255 )
						{
							// 高速ゾーン
							if ( this.pauseAlpha2 >= 230 )
								this.pauseAlpha2 = 255;
							else
								this.pauseAlpha2 += 15;
						}
						else
						{
							// ゲームオーバーモード（ReplaySave,DataSaveの場合はメニュー選択動作にする）
							if ( this.gameOverMode == 0 )
							{
								// Continue menu, entered when gameOverMode is 0: item 0 continues,
								// 1 saves a replay and 2 ends the game. Practice mode (gameMode 2)
								// has only two items.
								if ( InputManager.inputInfo.uType == true ||
								     InputManager.inputInfo.uRepeat == true ||
								     InputManager.inputInfo.dType == true ||
								     InputManager.inputInfo.dRepeat == true )
								{
									// In practice mode the cursor toggles between 0 (replay save)
									// and 1.
									if ( ShootingInfo.gameMode == 2 )
									{
										// カーソルアップダウンが押下された場合
										SoundManager.playSE( "cursorSelect", true );
										this.menuSelectIndex = ( this.menuSelectIndex == 0 ) ? 1 : 0;
									}
									else
									{
										// All three items are reachable only while
										// nowContinueCount still equals the saved continueCount.
										// Once a continue has been spent and some remain, the
										// cursor jumps between 0 and 2, skipping replay save. With
										// none left, the cursor does not move.
										if ( ShootingInfo.saveInfo.continueCount == ShootingInfo.nowContinueCount )
										{
											// カーソルアップダウンが押下された場合
											SoundManager.playSE( "cursorSelect", true );
											
											// Down moves forward and up moves back, each wrapping
											// within 0 to 2.
											if ( InputManager.inputInfo.dType == true || InputManager.inputInfo.dRepeat == true )
											{
												this.menuSelectIndex++;
												
												if ( this.menuSelectIndex >= 3 )
													this.menuSelectIndex = 0;
											}
											else
											{
												this.menuSelectIndex--;
												
												if ( this.menuSelectIndex < 0 )
													this.menuSelectIndex = 2;
											}
										}
										else if ( ShootingInfo.nowContinueCount > 0 )
										{
											// カーソルアップダウンが押下された場合
											SoundManager.playSE( "cursorSelect", true );
											// Toggles between CONTINUE (0) and the end item (2).
											this.menuSelectIndex = ( this.menuSelectIndex == 0 ) ? 2 : 0;
										}
									}
								}
								else if ( InputManager.inputInfo.b1Type == true )
								{
									// モード
									if ( ShootingInfo.gameMode == 2 )
									{
										// Practice-mode choices: 0 opens the replay slot picker; 1
										// leaves.
										if ( this.menuSelectIndex == 0 )
										{
											// サウンド
											SoundManager.playSE( "cursorSelectExe", true );
											
											// ゲームオーバーリプレイ保存モードにする
											this.gameOverMode = 1;
											// The slot picker starts at page 0, slot 0. Zeroing
											// pauseAlpha2 replays the fade-in branch, so no input
											// is read in the new mode until pauseAlpha2 is back at
											// 255.
											this.replayPage = 0;
											this.pauseAlpha2 = 0;
											this.menuSelectIndex = 0;
										}
										else
										{
											// サウンド
											SoundManager.playSE( "cursorSelectExe", true );
											
											// The stage-clear countdown stops at clearCount 0 and
											// then puts practice mode here, so a cleared practice
											// run goes straight to the title. Any other value
											// plays the game-over track and starts the 800-frame
											// countdown.
											if ( ShootingInfo.clearCount == 0 )
											{
												GameManager.next( new TitleGameCanvas(), "" );
											}
											else
											{
												// With gameOverDemoCount nonzero, the fade-out below
												// ends with gameOverCount 0 and skips resumeSound.
												// The else branch further down then counts down to
												// the title.
												SoundManager.playSound( "gameOver", 1, true, 1.0f );
												this.gameOverDemoCount = 800;
												
												this.resumeFlag = true;
											}
										}
									}
									else
									{
										// CONTINUE
										if ( this.menuSelectIndex == 0 )
										{
											// 復帰時
											this.resumeFlag = true;
											// Continuing sets resumeFlag so the overlay fades out.
											// It resets lives and bombs to 2 each rather than
											// adding to them.
											SoundManager.playSE( "cursorSelectExe", true );
											
											// 残機を２個プレゼントする
											ShootingInfo.player = 2;
											
											// ボム数を設定
											ShootingInfo.bomb = 2;
											// Each continue raises the score by exactly 1.
											ShootingInfo.score++;
											
											// コンティニュー回数を減らす
											ShootingInfo.nowContinueCount--;
											
											// 復活時間を設定
											this.playerLiveCount = 60;
										}
										else if ( this.menuSelectIndex == 1 )
										{
											// サウンド
											SoundManager.playSE( "cursorSelectExe", true );
											
											// ゲームオーバーリプレイ保存モードにする
											this.gameOverMode = 1;
											// Same entry into the slot picker as in practice mode.
											this.replayPage = 0;
											this.pauseAlpha2 = 0;
											this.menuSelectIndex = 0;
										}
										else
										{
											// サウンド
											SoundManager.playSE( "cursorSelectExe", true );
											
											// Ending the game hands off to gameOver(), which picks
											// ranking name entry or the final countdown.
											this.gameOver();
										}
									}
								}
							}
							else if ( this.gameOverMode == 1 )
							{
								// Slot picker (gameOverMode 1): up and down move menuSelectIndex
								// over 0 to 10, where 10 is the back item. Left and right page
								// replayPage over 0 to 9.
								if ( InputManager.inputInfo.uType == true ||
								     InputManager.inputInfo.uRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									// Up from slot 0 wraps to the back item, 10.
									this.menuSelectIndex--;
									
									// インデックスが超えてた場合の対処
									if ( this.menuSelectIndex < 0 )
										this.menuSelectIndex = 10;
								}
								else if ( InputManager.inputInfo.dType == true ||
								          InputManager.inputInfo.dRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									this.menuSelectIndex++;
									
									// インデックスが超えてた場合の対処
									if ( this.menuSelectIndex > 10 )
										this.menuSelectIndex = 0;
								}
								else if ( InputManager.inputInfo.lType == true ||
								          InputManager.inputInfo.lRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									// Left from page 0 wraps to page 9.
									this.replayPage--;
									
									// インデックスが超えてた場合の対処
									if ( this.replayPage < 0 )
										this.replayPage = 9;
								}
								else if ( InputManager.inputInfo.rType == true ||
								          InputManager.inputInfo.rRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									this.replayPage++;
									
									// インデックスが超えてた場合の対処
									if ( this.replayPage > 9 )
										this.replayPage = 0;
								}
								else if ( InputManager.inputInfo.b1Type == true )
								{
									// 戻るが選択された場合
									if ( this.menuSelectIndex == 10 )
									{
										// リプレイ保存メニュー終了サウンド
										SoundManager.playSE( "cursorSelectNone", true );
										
										// モードを戻す
										this.pauseAlpha2 = 0;
										
										// モードを戻す
										if ( ShootingInfo.gameMode == 2 )
											this.menuSelectIndex = 0;
										else
											this.menuSelectIndex = 1;
										
										// ゲームオーバーメニューに戻す
										this.gameOverMode = 0;
									}
									else
									{
										// リプレイ保存サウンド
										SoundManager.playSE( "cursorSelectExe", true );
										
										// ゲームオーバーリプレイ名入力モードにする
										this.gameOverMode = 2;
										// The fade-in is replayed for the name-entry screen.
										this.pauseAlpha2 = 0;
										// Slot number is page times 10 plus row, giving 0 to 99;
										// for example page 3, row 7 gives slot 37.
										this.replayNo = this.replayPage * 10 + this.menuSelectIndex;
										// The name is a fixed 16-character buffer of spaces that
										// edits overwrite in place; replayIndex is the write
										// position.
										this.replayName = "                ";
										// The timestamp is taken when the slot is chosen, not when
										// the replay is finally saved.
										this.replayTimestamp = DateTime.Now.ToString( @"yyyy/MM/dd HH:mm:ss" );
										this.replaySelectIndex = 0;
										this.replayIndex = 0;
									}
								}
								else if ( InputManager.inputInfo.b2Type == true )
								{
									// リプレイ保存メニュー終了サウンド
									SoundManager.playSE( "cursorSelectNone", true );
									
									// モードを戻す
									this.pauseAlpha2 = 0;
									
									// モードを戻す
									if ( ShootingInfo.gameMode == 2 )
										this.menuSelectIndex = 0;
									else
										this.menuSelectIndex = 1;
									
									// ゲームオーバーメニューに戻す
									this.gameOverMode = 0;
								}
							}
							else if ( this.gameOverMode == 2 )
							{
								// Name grid (gameOverMode 2): 65 cells, 13 per row. Cells below
								// ENTRY_NAME.Length are characters, ENTRY_NAME.Length is delete
								// and ENTRY_NAME.Length + 1 is finish.
								if ( InputManager.inputInfo.uType == true ||
								     InputManager.inputInfo.uRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									// Up moves one row and wraps within 65 cells; for example 5 -
									// 13 = -8, then -8 + 65 = 57, the same column on the last row.
									this.replaySelectIndex -= 13;
									
									// インデックスが超えてた場合の対処
									if ( this.replaySelectIndex < 0 )
										this.replaySelectIndex += 65;
								}
								else if ( InputManager.inputInfo.dType == true ||
								          InputManager.inputInfo.dRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									// Down wraps the same way; for example 60 + 13 = 73, then 73 -
									// 65 = 8.
									this.replaySelectIndex += 13;
									
									// インデックスが超えてた場合の対処
									if ( this.replaySelectIndex > 64 )
										this.replaySelectIndex -= 65;
								}
								else if ( InputManager.inputInfo.lType == true ||
								          InputManager.inputInfo.lRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									// Left and right step one cell and wrap across the ends, 0 and
									// 64.
									this.replaySelectIndex--;
									
									// インデックスが超えてた場合の対処
									if ( this.replaySelectIndex < 0 )
										this.replaySelectIndex = 64;
								}
								else if ( InputManager.inputInfo.rType == true ||
								          InputManager.inputInfo.rRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									this.replaySelectIndex++;
									
									// インデックスが超えてた場合の対処
									if ( this.replaySelectIndex > 64 )
										this.replaySelectIndex = 0;
								}
								else if ( InputManager.inputInfo.b1Type == true || InputManager.inputInfo.b1Repeat == true )
								{
									// 文字が選択された場合はリプレイ名を入力する
									if ( this.replaySelectIndex < ENTRY_NAME.Length )
									{
										// リプレイ入力サウンド
										SoundManager.playSE( "cursorSelectExe", true );
										
										// indexが超えてた場合の対処
										if ( this.replayIndex == this.replayName.Length - 1 )
										{
											// At the last position nothing follows the cursor, so
											// the name is just the kept prefix plus the new
											// character.
											this.replayName = this.replayName.Substring( 0, this.replayIndex ) + ENTRY_NAME[ this.replaySelectIndex ];
										}
										else
										{
											// Replaces the character at replayIndex and keeps the
											// tail, so the length stays 16. For example, "AB" plus
											// 14 spaces with index 2 and "C" gives "ABC" plus 13
											// spaces.
											this.replayName = this.replayName.Substring( 0, this.replayIndex ) + ENTRY_NAME[ this.replaySelectIndex ] + this.replayName.Substring( this.replayIndex + 1, this.replayName.Length - ( this.replayIndex + 1 ) );
										}
										
										// インデックスが超えてた場合の対処
										if ( this.replayIndex == this.replayName.Length - 1 )
										{
											// この場合は終了ボタンを選択するようにする
											this.replaySelectIndex = ENTRY_NAME.Length + 1;
											// After the 16th character, replayIndex stays at 15
											// and the cursor jumps to the finish cell instead of
											// moving past the buffer.
											return;
										}
										
										this.replayIndex++;
									}
									else if ( this.replaySelectIndex == ENTRY_NAME.Length )
									{
										// リプレイ続行サウンド
										SoundManager.playSE( "cursorSelectNone", true );
										// Delete keeps the first replayIndex - 1 characters, then
										// pads with 16 - (replayIndex - 1) spaces back to 16. For
										// example, index 3 keeps 2 characters and adds 14 spaces.
										// At index 0 it leaves to the slot picker instead.
										if ( this.replayIndex != 0 )
										{
											this.replayName = this.replayName.Substring( 0, this.replayIndex - 1 );
											
											for ( int i = 0; i < ( 16 - ( this.replayIndex - 1 ) ); i++ )
												this.replayName += " ";
											
											this.replayIndex--;
										}
										else
										{
											// ゲームオーバーリプレイ保存モードにする
											this.gameOverMode = 1;
											// Going back to the slot picker keeps replayPage and
											// menuSelectIndex, so the previously chosen slot stays
											// selected.
											this.pauseAlpha2 = 0;
										}
									}
									else if ( this.replaySelectIndex == ENTRY_NAME.Length + 1 )
									{
										// Finishing needs a fresh press, so a held button 1
										// repeating onto this cell after the last character does
										// not save by accident.
										if ( InputManager.inputInfo.b1Type == true )
										{
											// リプレイ保存サウンド
											SoundManager.playSE( "cursorSelectExe", true );
											
											// プラクティスモードの場合
											if ( ShootingInfo.gameMode == 2 )
											{
												// The shared replayData record is labelled with
												// name, timestamp, player type, practice flag and
												// reached stage before saveReplayData writes it to
												// the chosen slot.
												ShootingInfo.replayData.name = this.replayName;
												ShootingInfo.replayData.timestamp = this.replayTimestamp;
												ShootingInfo.replayData.playerType = ShootingInfo.playerType;
												ShootingInfo.replayData.placticeFlag = true;
												ShootingInfo.replayData.reachStage = ShootingInfo.stage;
												ShootingInfo.saveReplayData( this.replayNo );
												
												// In practice mode the cursor goes back to the
												// replay-save item, 0.
												this.menuSelectIndex = 0;
											}
											else
											{
												ShootingInfo.replayData.name = this.replayName;
												ShootingInfo.replayData.timestamp = this.replayTimestamp;
												ShootingInfo.replayData.playerType = ShootingInfo.playerType;
												ShootingInfo.replayData.placticeFlag = false;
												ShootingInfo.replayData.reachStage = ShootingInfo.stage;
												ShootingInfo.saveReplayData( this.replayNo );
												
												// In normal play the replay-save item is 1.
												this.menuSelectIndex = 1;
											}
											
											// After saving, control returns to the continue menu
											// with a fresh fade-in.
											this.pauseAlpha2 = 0;
											this.gameOverMode = 0;
										}
									}
								}
								else if ( InputManager.inputInfo.b2Type == true || InputManager.inputInfo.b2Repeat == true )
								{
									// リプレイ続行サウンド
									SoundManager.playSE( "cursorSelectNone", true );
									// Button 2 is a shortcut for the delete cell, with the same
									// padding arithmetic and the same exit at index 0.
									if ( this.replayIndex != 0 )
									{
										this.replayName = this.replayName.Substring( 0, this.replayIndex - 1 );
										
										for ( int i = 0; i < ( 16 - ( this.replayIndex - 1 ) ); i++ )
											this.replayName += " ";
										
										this.replayIndex--;
									}
									else
									{
										// ゲームオーバーリプレイ保存モードにする
										this.gameOverMode = 1;
										this.pauseAlpha2 = 0;
									}
								}
								else if ( InputManager.inputInfo.b5Type == true )
								{
									// リプレイ保存サウンド
									SoundManager.playSE( "cursorSelectExe", true );
										
									// プラクティスモードの場合
									if ( ShootingInfo.gameMode == 2 )
									{
										// Button 5 saves straight away from anywhere on the grid,
										// with the same fields as the finish cell.
										ShootingInfo.replayData.name = this.replayName;
										ShootingInfo.replayData.timestamp = this.replayTimestamp;
										ShootingInfo.replayData.playerType = ShootingInfo.playerType;
										ShootingInfo.replayData.placticeFlag = true;
										ShootingInfo.replayData.reachStage = ShootingInfo.stage;
										ShootingInfo.saveReplayData( this.replayNo );
										
										this.menuSelectIndex = 0;
									}
									else
									{
										ShootingInfo.replayData.name = this.replayName;
										ShootingInfo.replayData.timestamp = this.replayTimestamp;
										ShootingInfo.replayData.playerType = ShootingInfo.playerType;
										ShootingInfo.replayData.placticeFlag = false;
										ShootingInfo.replayData.reachStage = ShootingInfo.stage;
										ShootingInfo.saveReplayData( this.replayNo );
										
										this.menuSelectIndex = 1;
									}
									
									this.pauseAlpha2 = 0;
									this.gameOverMode = 0;
								}
							}
							else if ( this.gameOverMode == 3 )
							{
								// Ranking name grid (gameOverMode 3): same 65-cell layout and
								// wrapping as the replay grid, but it writes into the 8-character
								// entryName.
								if ( InputManager.inputInfo.uType == true ||
								     InputManager.inputInfo.uRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									this.entrySelectIndex -= 13;
									
									// インデックスが超えてた場合の対処
									if ( this.entrySelectIndex < 0 )
										this.entrySelectIndex += 65;
								}
								else if ( InputManager.inputInfo.dType == true ||
								          InputManager.inputInfo.dRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									// Down moves one row, wrapping past cell 64.
									this.entrySelectIndex += 13;
									
									// インデックスが超えてた場合の対処
									if ( this.entrySelectIndex > 64 )
										this.entrySelectIndex -= 65;
								}
								else if ( InputManager.inputInfo.lType == true ||
								          InputManager.inputInfo.lRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									this.entrySelectIndex--;
									
									// インデックスが超えてた場合の対処
									if ( this.entrySelectIndex < 0 )
										this.entrySelectIndex = 64;
								}
								else if ( InputManager.inputInfo.rType == true ||
								          InputManager.inputInfo.rRepeat == true )
								{
									// カーソルアップダウンが押下された場合
									SoundManager.playSE( "cursorSelect", true );
									this.entrySelectIndex++;
									
									// インデックスが超えてた場合の対処
									if ( this.entrySelectIndex > 64 )
										this.entrySelectIndex = 0;
								}
								else if ( InputManager.inputInfo.b1Type == true || InputManager.inputInfo.b1Repeat == true )
								{
									// 文字が選択された場合は名前を入力する
									if ( this.entrySelectIndex < ENTRY_NAME.Length )
									{
										// 名前入力サウンド
										SoundManager.playSE( "cursorSelectExe", true );
										
										// indexが超えてた場合の対処
										if ( this.entryIndex == this.entryName.Length - 1 )
										{
											// Writing at the last of the 8 positions drops the
											// tail.
											this.entryName = this.entryName.Substring( 0, this.entryIndex ) + ENTRY_NAME[ this.entrySelectIndex ];
										}
										else
										{
											// Replaces one character in place and keeps entryName
											// at 8 characters.
											this.entryName = this.entryName.Substring( 0, this.entryIndex ) + ENTRY_NAME[ this.entrySelectIndex ] + this.entryName.Substring( this.entryIndex + 1, this.entryName.Length - ( this.entryIndex + 1 ) );
										}
										
										// インデックスが超えてた場合の対処
										if ( this.entryIndex == this.entryName.Length - 1 )
										{
											// この場合は終了ボタンを選択するようにする
											this.entrySelectIndex = ENTRY_NAME.Length + 1;
											// After the 8th character, entryIndex stays at 7 and
											// the cursor jumps to the register cell.
											return;
										}
										
										this.entryIndex++;
									}
									else if ( this.entrySelectIndex == ENTRY_NAME.Length )
									{
										// 削除サウンド
										SoundManager.playSE( "cursorSelectNone", true );
										// Delete pads with 8 - (entryIndex - 1) spaces to keep 8
										// characters. Unlike replay entry, it does nothing at
										// index 0, because there is no earlier screen to go back
										// to.
										if ( this.entryIndex != 0 )
										{
											this.entryName = this.entryName.Substring( 0, this.entryIndex - 1 );
											
											for ( int i = 0; i < ( 8 - ( this.entryIndex - 1 ) ); i++ )
												this.entryName += " ";
											
											this.entryIndex--;
										}
									}
									else if ( this.entrySelectIndex == ENTRY_NAME.Length + 1 )
									{
										// Registration needs a fresh press for the same reason as
										// the replay finish cell.
										if ( InputManager.inputInfo.b1Type == true )
										{
											// 登録サウンド
											SoundManager.playSE( "cursorSelectExe", true );
											
											// ランキング登録
											ShootingInfo.registHiscoreRanking( this.entryName );
											
											// ゲームオーバーサウンド
											SoundManager.playSound( "gameOver", 1, true, 1.0f );
											// After registering, the 800-frame countdown starts
											// and resumeFlag fades the overlay out.
											this.gameOverDemoCount = 800;
											
											this.resumeFlag = true;
										}
									}
								}
								else if ( InputManager.inputInfo.b2Type == true || InputManager.inputInfo.b2Repeat == true )
								{
									// 削除サウンド
									SoundManager.playSE( "cursorSelectNone", true );
									// Button 2 deletes the same way as the delete cell.
									if ( this.entryIndex != 0 )
									{
										this.entryName = this.entryName.Substring( 0, this.entryIndex - 1 );
										
										for ( int i = 0; i < ( 8 - ( this.entryIndex - 1 ) ); i++ )
											this.entryName += " ";
										
										this.entryIndex--;
									}
								}
								else if ( InputManager.inputInfo.b5Type == true )
								{
									// 登録サウンド
									SoundManager.playSE( "cursorSelectExe", true );
									
									// ランキング登録
									ShootingInfo.registHiscoreRanking( this.entryName );
									
									// ゲームオーバーサウンド
									SoundManager.playSound( "gameOver", 1, true, 1.0f );
									this.gameOverDemoCount = 800;
									
									// Button 5 registers straight away, like the register cell.
									this.resumeFlag = true;
								}
							}
						}
					}
				}
				else
				{
					// ゲームオーバーデモカウント
					if ( this.gameOverDemoCount == 0 )
					{
						// ゲームオーバーカウント
						if ( this.gameOverCount > 1 )
						{
							// ゲームオーバーカウントダウン
							this.gameOverCount--;
							
							// gameOverCount is set to 120 when the last life is lost and counts
							// down here. At 1 it picks one path: replay returns to the title,
							// remaining continues or practice open the continue menu, a ranking
							// score opens name entry, and otherwise the final countdown starts.
							if ( this.gameOverCount == 1 )
							{
								if ( ShootingInfo.gameMode == 1 )
								{
									// リプレイ終了
									GameManager.next( new TitleGameCanvas(), "" );
								}
								else if ( ShootingInfo.nowContinueCount > 0 || ShootingInfo.gameMode == 2 )
								{
									// サウンドの一時停止
									SoundManager.pauseSound();
									
									// ポーズメニュー項目
									this.pauseAlpha = 0;
									// Zeroing both alphas makes the overlay fade in from nothing.
									this.pauseAlpha2 = 0;
									
									// プラクティスモードの場合はRETRYだけ
									if ( ShootingInfo.gameMode == 2 )
										this.menuSelectIndex = 0;
                                    else
                                        // ポーズメニューインデックス
                                        this.menuSelectIndex = ( ShootingInfo.nowContinueCount > 0 ) ? 0 : 2;
									
									// 基本は復帰状態
									this.resumeFlag = false;
									
									// ゲームオーバーモードを初期設定にする
									this.gameOverMode = 0;
								}
								else if ( ShootingInfo.getHiscoreRanking() != -1 )
								{
									// サウンドの一時停止
									SoundManager.pauseSound();
									
									// 基本は復帰状態
									this.resumeFlag = false;
									
									// ゲームオーバーモードを初期設定にする
									this.gameOverMode = 3;
									// Eight spaces hold the ranking name; entryIndex and
									// entrySelectIndex start at the first position and first cell.
									this.entryName = "        ";
									this.entryIndex = 0;
									this.entrySelectIndex = 0;
									this.pauseAlpha2 = 0;
								}
								else
								{
									// ミュージック
									SoundManager.playSound( "gameOver", 1, true, 1.0f );
									// No menu in this case, just the game-over track and the
									// 800-frame countdown to the title.
									this.gameOverDemoCount = 800;
								}
							}
						}
						else
						{
							// ポーズ機能
							if ( GameManager.demoMode == false )
							{
								// キー入力処理
								if ( GameManager.changeEffectFlag == 0 && InputManager.inputInfo.b5Type == true )
								{
									// ポーズフラグON
									this.pauseFlag = true;
									this.resumeFlag = false;
									
									// サウンドの一時停止
									SoundManager.pauseSound();
									
									// サウンド
									SoundManager.playSE( "pauseStart", true );

									// ポーズメニュー項目
									this.pauseAlpha = 0;
									// Menu state is reset on each pause, so a new pause always
									// opens on item 0 with no confirmation box.
									this.pauseAlpha2 = 0;
									this.menuSelectIndex = 0;

									this.menuYesNoIndex = 0;
									this.pauseYesNoAlpha = 0;

									// メニューYesNo処理フラグ
									this.menuYesNoFlag = false;
									
									// メニューYesNoチェンジ処理
									this.menuYesNoChangeFlag = false;
									// The frame that starts a pause returns before the simulation
									// step, so objects do not move on that frame.
									return;
								}
							}
							else
							{
								// スキップ入力
								if ( GameManager.changeEffectFlag == 0 &&
								     ( InputManager.inputInfo.b1Type == true ||
								       InputManager.inputInfo.b2Type == true ||
								       InputManager.inputInfo.b3Type == true ||
								       InputManager.inputInfo.b4Type == true ||
								       InputManager.inputInfo.b5Type == true ) )
								{
									// In demo mode there is no pause; any of buttons 1 to 5
									// returns to the title.
									GameManager.next( new TitleGameCanvas(), "" );
								}
							}
						}
					}
					else
					{
						// ゲームオーバーデモカウント終了
						this.gameOverDemoCount--;
						
						// The countdown ends at 1 rather than 0, or earlier on button 1 or 5. It
						// is set to 0 before the scene switch.
						if ( this.gameOverDemoCount == 1 || InputManager.inputInfo.b1Type == true || InputManager.inputInfo.b5Type == true )
						{
							this.gameOverDemoCount = 0;
							GameManager.next( new TitleGameCanvas(), "" );
							return;
						}
					}
					
					// スピードアップ処理
					int speedMax = 1;
					
					// リプレイモードの場合
					if ( ShootingInfo.gameMode == 1 && GameManager.demoMode == false )
					{
						// スピードコントロール
						if ( InputManager.buff.l == true )
						{
							// flameSpeed操作
							if ( ShootingInfo.replayL < 0 )
								ShootingInfo.replayL = 1;
							
							// replayL counts consecutive frames that L is held; it reads 1 on the
							// first frame.
							ShootingInfo.replayL++;
						}
						else
						{
							// Releasing L sets replayL to 0 whatever its previous value was.
							if ( ShootingInfo.replayL > 0 )
								ShootingInfo.replayL = -1;
							
							ShootingInfo.replayL = 0;
						}
						
						// スピードコントロール
						if ( InputManager.buff.r == true )
						{
							// flameSpeed操作
							if ( ShootingInfo.replayR < 0 )
								ShootingInfo.replayR = 1;
							
							ShootingInfo.replayR++;
						}
						else
						{
							if ( ShootingInfo.replayR > 0 )
								ShootingInfo.replayR = -1;
							
							// Releasing R sets replayR to 0 in the same way.
							ShootingInfo.replayR = 0;
						}

						// スピードダウン
						if ( ShootingInfo.replayL == 1 || ( ShootingInfo.replayL > 40 && ( ShootingInfo.replayL - 40 ) % 4 == 0 ) )
						{
							// Speed steps once on the first held frame and then every 4 frames
							// once past 40, that is at counts 1, 44, 48 and so on. The speed never
							// drops below 1.
							if ( ShootingInfo.replayPlaySpeed > 1 )
								ShootingInfo.replayPlaySpeed--;
						}

						// スピードアップ
						else if ( ShootingInfo.replayR == 1 || ( ShootingInfo.replayR > 40 && ( ShootingInfo.replayR - 40 ) % 4 == 0 ) )
						{
							// L takes priority over R because of the else, and speed never goes
							// above 5.
							if ( ShootingInfo.replayPlaySpeed < 5 )
								ShootingInfo.replayPlaySpeed++;
						}

						// speedMax sets how many simulation steps run this frame; it stays 1
						// outside replay playback.
						speedMax = ShootingInfo.replayPlaySpeed;
					}
					
					// Holds the live input while the replayed input stands in for it, so it can be
					// put back at the end of each step.
					drarira.input.InputInfo saveInputInfo = null;
					
					// Replay playback runs the whole simulation speedMax times per drawn frame, so
					// at speed 3 three logged frames are consumed per call, until a scene change starts.
					for ( int index = 0; index < speedMax && GameManager.changeEffectFlag != GameManager.CHANGE_EFFECT_OUT; index++ )
					{
						// リプレイモード
						if ( ShootingInfo.gameMode == 1 )
						{
							// inputLog holds one list per stage, indexed by stage - 1.
							// ShootingInfo.replayIndex is the read position within the current
							// stage's list.
							if ( ShootingInfo.replayIndex < ShootingInfo.replayData.inputLog[ ShootingInfo.stage - 1 ].Count )
							{
								// One byte per frame packs eight inputs as bits: 0x01 up, 0x02
								// down, 0x04 left, 0x08 right, then 0x10 to 0x80 for buttons 1 to
								// 4. For example, 0x11 is up plus button 1. Button 5 is not in the
								// log.
								byte buff = ShootingInfo.replayData.inputLog[ ShootingInfo.stage - 1 ][ ShootingInfo.replayIndex ];
								
								ShootingInfo.replayIndex++;
	
								// getInputInfo receives each bit as the pressed flag together with
								// the previous state of that input.
								InputManager.replayInputInfo.u = InputManager.getInputInfo( ( buff & 0x01 ) != 0, InputManager.replayInputInfo.u );
								InputManager.replayInputInfo.d = InputManager.getInputInfo( ( buff & 0x02 ) != 0, InputManager.replayInputInfo.d );
								InputManager.replayInputInfo.l = InputManager.getInputInfo( ( buff & 0x04 ) != 0, InputManager.replayInputInfo.l );
								InputManager.replayInputInfo.r = InputManager.getInputInfo( ( buff & 0x08 ) != 0, InputManager.replayInputInfo.r );
								InputManager.replayInputInfo.b1 = InputManager.getInputInfo( ( buff & 0x10 ) != 0, InputManager.replayInputInfo.b1 );
								InputManager.replayInputInfo.b2 = InputManager.getInputInfo( ( buff & 0x20 ) != 0, InputManager.replayInputInfo.b2 );
								InputManager.replayInputInfo.b3 = InputManager.getInputInfo( ( buff & 0x40 ) != 0, InputManager.replayInputInfo.b3 );
								InputManager.replayInputInfo.b4 = InputManager.getInputInfo( ( buff & 0x80 ) != 0, InputManager.replayInputInfo.b4 );
							}
							else
							{
								// When the log runs out, every replayed input is released and the
								// method returns. No further simulation steps run and live input
								// is not swapped in.
								InputManager.replayInputInfo.u = InputManager.getInputInfo( false, InputManager.replayInputInfo.u );
								InputManager.replayInputInfo.d = InputManager.getInputInfo( false, InputManager.replayInputInfo.d );
								InputManager.replayInputInfo.l = InputManager.getInputInfo( false, InputManager.replayInputInfo.l );
								InputManager.replayInputInfo.r = InputManager.getInputInfo( false, InputManager.replayInputInfo.r );
								InputManager.replayInputInfo.b1 = InputManager.getInputInfo( false, InputManager.replayInputInfo.b1 );
								InputManager.replayInputInfo.b2 = InputManager.getInputInfo( false, InputManager.replayInputInfo.b2 );
								InputManager.replayInputInfo.b3 = InputManager.getInputInfo( false, InputManager.replayInputInfo.b3 );
								InputManager.replayInputInfo.b4 = InputManager.getInputInfo( false, InputManager.replayInputInfo.b4 );
								return;
							}
								
							saveInputInfo = InputManager.inputInfo;
							// From here to the end of the step, all code that reads
							// InputManager.inputInfo sees the replayed input.
							InputManager.inputInfo = InputManager.replayInputInfo;
						}
						else
						{
							// インプット処理
							ShootingInfo.input();
						}
						
						// クリアカウント処理
						if ( ShootingInfo.clearCount > 0 )
						{
							// クリアカウントダウン
							ShootingInfo.clearCount--;
							
							// clearCount counts down from a value set outside this method. Bonuses
							// are added at 260, 240 and 220, the clear jingle plays at 190, and
							// sound stops at 60.
							if ( ShootingInfo.clearCount == 260 )
							{
								// 敵撃破率
								SoundManager.playSE( "cursorSelectExe", true );
								
								// The kill rate is an integer percentage. Exactly 100% pays a flat
								// 10,000,000,000; otherwise each percent pays 100,000, so 45 of 60
								// enemies gives 75% and 7,500,000.
								if ( ( ( ShootingInfo.enemyBusterCount * 100 ) / ShootingInfo.enemyCount ) == 100 )
									ShootingInfo.score += 10000000000L;
								else
									ShootingInfo.score += 100000 * ( ( ShootingInfo.enemyBusterCount * 100 ) / ShootingInfo.enemyCount );
							}
							
							if ( ShootingInfo.clearCount == 240 )
							{
								// エレメント連鎖レベル得点
								ShootingInfo.score += 1000L * ShootingInfo.stageElementPow;
								
								// Each bonus tick plays the same confirm sound.
								SoundManager.playSE( "cursorSelectExe", true );
							}
							
							if ( ShootingInfo.clearCount == 220 )
							{
								// 奇跡の一機の得点
								ShootingInfo.score += ( ShootingInfo.nomissFlag == true ) ? 100000000 : 0;
								
								// The no-miss bonus is 100,000,000; nomissFlag is cleared when a
								// death is detected below.
								SoundManager.playSE( "cursorSelectExe", true );
							}
							
							if ( ShootingInfo.clearCount == 190 )
							{
								// クリアサウンド
								SoundManager.playSE( "stage_clear", true );
							}
							
							if ( ShootingInfo.clearCount == 60 )
							{
								// Sound stops 60 frames before the countdown reaches 0 and the
								// next scene starts.
								SoundManager.stopSound();
							}
						}
						else if ( ShootingInfo.clearCount == 0 )
						{
							// リプレイ続行
							if ( ShootingInfo.gameMode == 1 )
							{
								// リプレイ終了
								GameManager.next( new TitleGameCanvas(), "" );
							}
							else if ( ShootingInfo.gameMode == 2 )
							{
								// ゲームオーバー処理を起動させておわせる
								this.gameOverCount = 1;
								
								// Practice mode reuses the game-over menu path by setting
								// gameOverCount to 1 directly, without the 120-frame countdown.
								SoundManager.pauseSound();
								
								// ポーズメニュー項目
								this.pauseAlpha = 0;
								this.pauseAlpha2 = 0;
								// The menu opens on item 0, the replay-save item in practice mode.
								this.menuSelectIndex = 0;
								
								// 基本は復帰状態
								this.resumeFlag = false;
								
								// ゲームオーバーモードを初期設定にする
								this.gameOverMode = 0;
							}
							else
							{
								// Stage 5 leads to the ending; earlier stages reset clear state
								// and load a fresh ShootingGameCanvas for the next stage.
								if ( ShootingInfo.stage == 5 )
								{
									// ゲーム終了
									GameManager.next( new EndingGameCanvas(), "" );
								}
								else
								{
									// ステージクリア初期化
									ShootingInfo.initStageClear();
									GameManager.next( new ShootingGameCanvas(), "" );
								}
							}
						}
						
						// ステージマネージャ
						if ( GameManager.useBackGround == true )
						{
							// The stage script advances with the manager's frame counter, and only
							// when the background is in use.
							GameObjectManager.stageManager.update( GameObjectManager.frame );
						}
	
						// ゲームオブジェクトマネージャ更新
						GameObjectManager.action();
						
						// 簡易振動エフェクトマネージャ更新
						GameManager.easyVertexEffectManager.update();
						
						// 画面ブレ制御
						if ( ShootingInfo.shockBlurCtrl == 1 )
						{
							// Blur rises by 0.8 per step until it passes 12, which takes 16 steps
							// to reach 12.8. It then falls by 0.2 per step and resets to 0 after
							// 65 more steps.
							ShootingInfo.shockBlurPow += 0.8f;
							if ( ShootingInfo.shockBlurPow > 12.0f )
								ShootingInfo.shockBlurCtrl = 2;
						}
						else if ( ShootingInfo.shockBlurCtrl == 2 )
						{
							ShootingInfo.shockBlurPow -= 0.2f;
							if ( ShootingInfo.shockBlurPow < 0f )
							{
								ShootingInfo.shockBlurCtrl = 0;
								ShootingInfo.shockBlurPow = 0;
							}
						}
						
						// エフェクト制御
						if ( ShootingInfo.whiteAlphaCounter >= 0 )
						{
							// whiteAlphaCounter is -1 when idle. Once started, it runs through the
							// out, stop and in phases and then returns to -1.
							ShootingInfo.whiteAlphaCounter++;
							
							if ( ShootingInfo.whiteAlphaCounter >= ShootingInfo.whiteAlphaOutCount + ShootingInfo.whiteAlphaStopCount + ShootingInfo.whiteAlphaInCount )
							{
								ShootingInfo.whiteAlphaCounter = -1;
							}
						}
						
						// エレメントフィールドがあった場合の処理
						if ( ShootingInfo.elementFieldFlag == true )
						{
							// The element field background scrolls 0.25 per step and wraps at 10
							// times the image width.
							float bgSp = 10f;
							
							this.bgPosF.X += 0.25f;
							
							this.bgPosF.X %= ( GameImageSourceMap.sub.get( "element_field" ).width * bgSp );
						}
						
						// エンチャントゲージ色制御
						if ( this.magicGageColorFlag == true )
						{
							// The gauge colour moves by 3 per step between 100 and 255, reversing
							// at each end.
							this.magicGageColor += 3;
							
							if ( this.magicGageColor >= 255 )
							{
								this.magicGageColor = 255;
								this.magicGageColorFlag = false;
							}
						}
						else
						{
							this.magicGageColor -= 3;
							
							if ( this.magicGageColor <= 100 )
							{
								this.magicGageColor = 100;
								this.magicGageColorFlag = true;
							}
						}
						
						// エフェクト制御
						OldParticleEffect.action();
	
						// エフェクトマネージャ更新
						EffectManager.action();
						
						// An empty player list means the player is dead. Nothing here runs while
						// game over or the final countdown is in progress.
						if ( GameObjectManager.playerList.Count == 0 && this.gameOverCount == 0 && this.gameOverDemoCount == 0 )
						{
							// playerLiveCount is the respawn delay: the first step sets it to 60
							// and takes a life, then it counts down once per step and respawns the
							// player at 0.
							if ( this.playerLiveCount > 0 )
							{
								// ノーミス制御
								ShootingInfo.nomissFlag = false;
								
								// playerLiveCount操作（やられなのでリストには残ってる状態とする）
								this.playerLiveCount--;
								
								// Before respawning, every enemy bullet flagged bombClearFlag is
								// removed with a particle burst.
								if ( this.playerLiveCount == 0 )
								{
									// デス
									SoundManager.playSE( "zako_death", true );
									
									// 爆発するかもしれない弾を爆発させておく
									int size = GameObjectManager.enemyBList.Count;
									// The loop runs size times, but bulletIndex only advances past
									// bullets that are kept, so each removed bullet's index is
									// read again on the next pass.
									int bulletIndex = 0;
									for ( int i = 0; i < size; i++ )
									{
										// Particle position adds the screen offset GameManager.x/y
										// to the bullet position.
										if ( GameObjectManager.enemyBList[ bulletIndex ].bombClearFlag == true )
										{
											// とりあえずパーティクル
											OldParticleEffect.setParticle( GameImageSourceMap.master.get( "masterParticle" ).image,
											                            255, 255, 80,
											                            GameManager.x + GameObjectManager.enemyBList[ bulletIndex ].pos.X, GameManager.y + GameObjectManager.enemyBList[ bulletIndex ].pos.Y,
											                            0, 360, 50,
											                            2, 5, 1,
											                            10, 5, 10, 1, 1 );
											
											GameObjectManager.death( GameObjectManager.enemyBList[ bulletIndex ] );
										}
										else
										{
											bulletIndex++;
										}
									}
									
									// プレイヤを再生成する
									Player.create( false );
								}
							}
							else if ( ShootingInfo.player > 0 )
							{
								// A death with lives left starts the 60-step respawn delay and
								// records the miss.
								this.playerLiveCount = 60;
								ShootingInfo.player--;
								ShootingInfo.totalMiss++;
							}
							else
							{
								// With no lives left, the 120-step game-over countdown starts.
								this.gameOverCount = 120;
							}
						}
						
						// ハイスコア更新処理
						if ( ShootingInfo.viewHiscore < ShootingInfo.score )
						{
							// The displayed high score follows the score live during play.
							ShootingInfo.viewHiscore = ShootingInfo.score;
						}
						
						// 1UPストック進行
						for ( int i = 0; i < ShootingInfo.oneUpScoreList.Length; i++ )
						{
							// Each threshold grants a life once: it must be above the last
							// threshold granted and reached by the score. beforeOne1UpScore then
							// records it, so later steps skip it.
							if ( ShootingInfo.beforeOne1UpScore < ShootingInfo.oneUpScoreList[ i ] && ShootingInfo.score >= ShootingInfo.oneUpScoreList[ i ] )
							{
								// 最終得点を更新
								ShootingInfo.beforeOne1UpScore = ShootingInfo.oneUpScoreList[ i ];
								
								// １機追加
								ShootingInfo.player++;
								
								// 1UP表示
								StringEffect.create( "1 UP!!", GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y, 60, 1f, 0, 200, 0, 180, BasicMover.create(270f, 0.5f) );
								// The 1UP text starts at the player's position and rises.
								SoundManager.playSE( "bomb_get", false );
							}
						}
						
						// 入力情報を復帰させる
						if ( ShootingInfo.gameMode == 1 )
							InputManager.inputInfo = saveInputInfo;
					}
				}
			}
		}

		/// <summary>
		/// The menu's "Game Over": the ranking name entry when the score ranks, else the
		/// game-over screen; the ending uses it too.
		/// </summary>
		protected void gameOver()
		{
			// ハイスコア処理を行っておく
			if ( ShootingInfo.getHiscoreRanking() != -1 )
			{
				// ゲームオーバーランキング登録モードにする
				this.gameOverMode = 3;
				// Ranking name entry uses an 8-space buffer with cursor and grid cell both at 0.
				// The zeroed pauseAlpha2 replays the fade-in before input is read.
				this.entryName = "        ";
				this.entryIndex = 0;
				this.entrySelectIndex = 0;
				this.pauseAlpha2 = 0;
			}
			else
			{
				// When the score does not rank, the game-over track plays and the 800-frame
				// countdown to the title starts.
				SoundManager.playSound( "gameOver", 1, true, 1.0f );
				this.gameOverDemoCount = 800;
				
				// resumeFlag fades the overlay out; at its end gameOverCount becomes 0 and the
				// nonzero countdown keeps sound from resuming.
				this.resumeFlag = true;
			}
		}
	}
}
