/*
 * Runs the title screen of a shooting game as a frame-driven state machine. init registers the
 * textures, places the title pieces off screen with their movers and, after a replay or practice
 * run, reopens the matching submenu. action is called repeatedly: while animationCnt is below 310
 * it plays the intro, at 310 it snaps everything into place once, and after that it handles menu
 * input according to mode. paint draws from the same animationCnt, mode and fade fields. Leaving
 * the screen goes through ShootingInfo.initStageData and GameManager.next, and destroy releases
 * the shared managers and the sources that init added.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using drarira.image;
using drarira.input;
using drarira.util;
using drarira.effect;
using drarira.manager;
using drarira.sound;
using drarira.shooting_info;
using drarira.game_object;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.graphics;

namespace drarira.canvas
{
	/// <summary>
	/// Title screen canvas. action advances all state; paint only reads it, apart from setting
	/// scale, alpha and blur on the shared GameImage objects right before each draw.
	/// </summary>
	public class TitleGameCanvas : GameCanvas
	{
		/// <summary>
		/// Values for mode. TITLE is the main menu. REPLAY_STAGE is reached only from REPLAY, or
		/// from init when returning from a replay.
		/// </summary>
		private const int TITLE = 0;
		private const int START = 1;
		private const int PRACTICE = 2;
		private const int REPLAY = 3;
		private const int REPLAY_STAGE = 4;
		private const int RANKING = 5;
		private const int MANUAL = 6;
		private const int CONFIG = 7;

		/// <summary>
		/// Main menu row, 0 to 6, in the order Start, Practice, Replay, Ranking, Manual, Config,
		/// Exit. The highlight bar is drawn at y = 340 + 37 * selectIndex.
		/// </summary>
		private int selectIndex;
		/// <summary>
		/// Intro frame counter. Below 310 the intro runs. 310 is a one-shot settle step. Above 310
		/// the menu takes input. init sets it past 310 to skip the intro.
		/// </summary>
		private int animationCnt;
		/// <summary>
		/// Menu-phase frames without handled input. Once it passes 2300, a demo replay starts.
		/// </summary>
		private int waitCnt;

		/// <summary>
		/// Full 800x600 background, drawn centred at half its own width and height.
		/// </summary>
		private GameImage backImage;
		private GameObjectInfo titleKimiGO;
		private GameObjectInfo titleGaGO;
		private GameObjectInfo titleMiGO;
		private GameObjectInfo titleTaGO;
		private GameObjectInfo titleHikariGO;
		private GameObjectInfo title2GO;
		/// <summary>
		/// Carries no image. Its ShakeMover writes a jitter offset into pos, which paint adds to
		/// the title pieces while they shake.
		/// </summary>
		private GameObjectInfo shakeGO;
		/// <summary>
		/// Pool of 50 rising particles stored as parallel arrays indexed by slot. tama_isUse marks
		/// the live slots, and each slot's tama_oldPos holds five trail positions used for blur.
		/// </summary>
		private float[] tama_posX = new float[50];
		private float[] tama_posY = new float[50];
		private Microsoft.Xna.Framework.Vector3 [][] tama_oldPos = new Microsoft.Xna.Framework.Vector3 [50][];
		private float[] tama_speed = new float[50];
		private float[] tama_scale = new float[50];
		private int[] tama_alpha = new int[50];
		private bool[] tama_alphaFlag = new bool[50];
		private bool[] tama_isUse = new bool[50];
		private GameImage lightImage;
		private GameImage hilightImage;
		/// <summary>
		/// Counts left/right press and repeat events in PRACTICE to speed up the step. The first
		/// press moves by 1, events 2 to 45 move by 1000 each, and later events move by 100000.
		/// </summary>
		private int practiceKeyRepeatCount;

		/// <summary>
		/// Alpha of the menu text while the intro runs. It ramps from 0 to 255 over frames 251 to
		/// 310.
		/// </summary>
		private byte menuAlpha = 0;
		private bool tamaMode;
		/// <summary>
		/// Alpha of the centre glow. It starts at 255, falls by 255/60 per frame over frames 251 to
		/// 310, and then pulses between about 3 and 130 once whiteAlphaMode is set.
		/// </summary>
		private float whiteAlpha = 255;
		private bool whiteAlphaFlag = true;
		private bool whiteAlphaMode;
		/// <summary>
		/// Scale of the centre glow. It grows by 0.54 per frame over the 50 frames from 201 to 250,
		/// which gives 27. Code that skips the intro sets 27 directly.
		/// </summary>
		private float whiteScale;

		private int mode;
		/// <summary>
		/// Submenu fade counter, stepped by 15 up to 180. With changeInFlag true it darkens the
		/// screen on entry. With changeInFlag false it fades out and returns to TITLE once it
		/// passes 150.
		/// </summary>
		private int changeEffect;
		private bool changeInFlag;
		/// <summary>
		/// Cursor row shared by several submenus: START uses 0 to 2, CONFIG 0 to 8, PRACTICE 0 to 5
		/// and REPLAY 0 to 10. Each entry point resets or restores it.
		/// </summary>
		private int configSelectIndex;
		/// <summary>
		/// Replay list page, 0 to 9. The slot number is replayPage * 10 + row.
		/// </summary>
		private int replayPage;
		private int replayNo;
		/// <summary>
		/// Row in REPLAY_STAGE. 0 to 4 are stages 1 to 5 and 5 is Back.
		/// </summary>
		private int stageSelectIndex;

		/// <summary>
		/// Fade-in alpha of the practice, replay and replay-stage lists. Input there is ignored
		/// until it reaches 255.
		/// </summary>
		private byte alpha;
		/// <summary>
		/// Set when a practice stage is chosen. START then launches practice with practiceStage and
		/// practiceElementPow, and Back returns to the PRACTICE list instead of the title.
		/// </summary>
		private bool practiceStartFlag;
		private long practiceElementPow;
		private int practiceStage;

		/// <summary>
		/// Keys of the manual page sources registered in init. The array order is the paging order,
		/// and paging wraps at both ends.
		/// </summary>
		private String[] manualList = { "manual1", "manual2", "manual3", "manual4", };
		private int manualNowIndex;
		private int manualBefIndex;
		/// <summary>
		/// Frame count of the manual page slide, 0 to 19. -1 means idle, and page input is only
		/// read while idle.
		/// </summary>
		private int manualAnimeCount;
		/// <summary>
		/// Slide direction of the last page turn: true for next (right), false for back (left).
		/// </summary>
		private bool manualNext;

		/// <summary>
		/// Slide-in progress of the player type description, from 0 to 100. It resets to 0 on each
		/// cursor move and grows by 10 per idle frame.
		/// </summary>
		private float playerSelectPos;

		public override void init( Microsoft.Xna.Framework.Content.ContentManager content )
		{

			// One-time setup guarded by a global flag. It loads the shared font and applies the
			// saved five-button mapping to whichever pad device is active.
			if( !GameManager.masterContentInitFlag)
			{
				GameManager.mcNormalFont = GameManager.masterContent.Load<SpriteFont>( "FontNormal" );
				if( GameManager.useDirectInput)
				{
					GameManager.directXPadInputDevice.config(
						ShootingInfo.saveInfo.keyConfigB1 ,
						ShootingInfo.saveInfo.keyConfigB2 ,
						ShootingInfo.saveInfo.keyConfigB3 ,
						ShootingInfo.saveInfo.keyConfigB4 ,
						ShootingInfo.saveInfo.keyConfigB5 );
				}
				else
				{
					GameManager.winPadInputDevice.config(
						ShootingInfo.saveInfo.keyConfigB1 ,
						ShootingInfo.saveInfo.keyConfigB2 ,
						ShootingInfo.saveInfo.keyConfigB3 ,
						ShootingInfo.saveInfo.keyConfigB4 ,
						ShootingInfo.saveInfo.keyConfigB5 );
				}
				// Setting the flag makes later title inits skip the font load and device
				// configuration.
				GameManager.masterContentInitFlag = true;
			}

			// begin use content project
			// {{{ using
			GameImageSourceMap.sub.add( "background",
								 new GameImageSource( content.Load<Texture2D>( "title" ) ,
													 0 , 0 , 800 , 600 )
			);
			// "light" and "hilight" are two 55x55 regions of the same texture, cut at x 342 and x
			// 400.
			GameImageSourceMap.sub.add( "light" ,
								 new GameImageSource( content.Load<Texture2D>( "title_item" ) ,
													 342 , 294 , 55 , 55 )
			);
			GameImageSourceMap.sub.add( "hilight" ,
								 new GameImageSource( content.Load<Texture2D>( "title_item" ) ,
													 400 , 294 , 55 , 55 )
			);

			// Whole-texture sources for the title pieces, help messages, type descriptions and
			// manual pages. They go into the sub map, which destroy clears.
			GameImageSourceMap.sub.add( "title_kimi" ,
								 new GameImageSource( content.Load<Texture2D>( "title_kimi" ) )
			);
			GameImageSourceMap.sub.add( "title_ga" ,
								 new GameImageSource( content.Load<Texture2D>( "title_ga" ) )
			);
			GameImageSourceMap.sub.add( "title_mi" ,
								 new GameImageSource( content.Load<Texture2D>( "title_mi" ) )
			);
			GameImageSourceMap.sub.add( "title_ta" ,
								 new GameImageSource( content.Load<Texture2D>( "title_ta" ) )
			);
			GameImageSourceMap.sub.add( "title_hikari" ,
								 new GameImageSource( content.Load<Texture2D>( "title_hikari" ) )
			);
			GameImageSourceMap.sub.add( "title_2" ,
								 new GameImageSource( content.Load<Texture2D>( "title_2" ) )
			);
			GameImageSourceMap.sub.add( "configMsg1" ,
								 new GameImageSource( content.Load<Texture2D>( "config_msg1" ) )
			);
			GameImageSourceMap.sub.add( "configMsg2" ,
								 new GameImageSource( content.Load<Texture2D>( "config_msg2" ) )
			);
			GameImageSourceMap.sub.add( "configMsg3" ,
								 new GameImageSource( content.Load<Texture2D>( "config_msg3" ) )
			);
			GameImageSourceMap.sub.add( "configMsg4" ,
								 new GameImageSource( content.Load<Texture2D>( "config_msg4" ) )
			);
			GameImageSourceMap.sub.add( "type_select_msg_a" ,
								 new GameImageSource( content.Load<Texture2D>( "type_select_msg_a" ) )
			);
			GameImageSourceMap.sub.add( "type_select_msg_b" ,
								 new GameImageSource( content.Load<Texture2D>( "type_select_msg_b" ) )
			);
			GameImageSourceMap.sub.add( "manual1" ,
								 new GameImageSource( content.Load<Texture2D>( "manual1" ) )
			);
			GameImageSourceMap.sub.add( "manual2" ,
								 new GameImageSource( content.Load<Texture2D>( "manual2" ) )
			);
			GameImageSourceMap.sub.add( "manual3" ,
								 new GameImageSource( content.Load<Texture2D>( "manual3" ) )
			);
			GameImageSourceMap.sub.add( "manual4" ,
								 new GameImageSource( content.Load<Texture2D>( "manual4" ) )
			);
			// }}}
			// end use content project

			backImage = GameImage.create( "background" );
			// Seven holders. Six carry title images, and shakeGO only carries the shake offset.
			titleKimiGO = new GameObjectInfo();
			titleGaGO = new GameObjectInfo();
			titleMiGO = new GameObjectInfo();
			titleTaGO = new GameObjectInfo();
			titleHikariGO = new GameObjectInfo();
			title2GO = new GameObjectInfo();
			shakeGO = new GameObjectInfo();

			titleKimiGO.image = GameImage.create( "title_kimi" );
			titleGaGO.image = GameImage.create( "title_ga" );
			titleMiGO.image = GameImage.create( "title_mi" );
			titleTaGO.image = GameImage.create( "title_ta" );
			titleHikariGO.image = GameImage.create( "title_hikari" );
			title2GO.image = GameImage.create( "title_2" );

			// Starting positions lie outside the 800x600 screen, for example (-230, -230) and
			// (1000, 800), so each piece flies in toward its target.
			titleKimiGO.pos.X = -230;
			titleKimiGO.pos.Y = -230;

			titleGaGO.pos.X = -150;
			titleGaGO.pos.Y = 100;

			titleMiGO.pos.X = 1000;
			titleMiGO.pos.Y = 800;

			titleTaGO.pos.X = 1000;
			titleTaGO.pos.Y = 354;

			titleHikariGO.pos.X = 900;
			titleHikariGO.pos.Y = 600;

			title2GO.pos.X = 1800;
			title2GO.pos.Y = 1600;

			shakeGO.pos.X = 0;
			shakeGO.pos.Y = 0;

			{
				// Each block sets up one piece: target toX/toY, speed per frame, starting scale,
				// and frames to wait before moving.
				int toX = 370;
				int toY = 177;
				int speed = 25;
				int fromScale = 4;
				int wait = 0;

				GameObjectInfo go = this.titleMiGO;
				go.movingFlag = true;
				go.moverInfo = Mover.create();
				// A single BasicMover, given the heading from the start to the target and the
				// straight-line distance between them, plays once (setLoop 1).
				go.moverInfo.handler.setLoop( go.moverInfo , 1 );
				go.moverInfo.handler.add( go.moverInfo , MoverInfo.setMoverInfo( BasicMover.create( Util.toDegrees( go.pos.X , go.pos.Y , toX , toY ) , speed , 0 , 2 , 2 , Util.length( go.pos.X , go.pos.Y , toX , toY ) ) , go ) );

				// Slot layout used by action and paint: iVal[0] and iVal[1] are the target,
				// iVal[2] is the wait countdown, iVal[5] is 1 once the piece has arrived and may
				// shake, and iVal[6] is the impact frame. fVal[0] is the current scale and fVal[1]
				// is the shrink per frame.
				go.iVal[ 0 ] = toX;
				go.iVal[ 1 ] = toY;

				go.fVal[ 0 ] = fromScale;
				// Shrink chosen so the scale goes from 4 to 1 over the flight. Example: from
				// (1000, 800) to (370, 177) the distance is about 886, which is about 35.4 frames
				// at 25 per frame, so the step is 3 / 35.4, about 0.085.
				go.fVal[ 1 ] = ( go.fVal[ 0 ] - 1 ) / ( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed );
				go.image.scale( go.fVal[ 0 ] );

				go.iVal[ 2 ] = wait;
				go.iVal[ 5 ] = 0;
				// Impact frame compared with animationCnt in action. For this piece, (int)35.4 + 0
				// wait gives frame 35.
				go.iVal[ 6 ] = (int)( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed ) + wait;
			}

			{
				// Flies from (-150, 100) to (280, 279), a distance of about 465.8, or 18.6 frames.
				// With the wait of 25 its impact frame is 18 + 25 = 43.
				int toX = 280;
				int toY = 279;
				int speed = 25;
				int fromScale = 4;
				int wait = 25;

				GameObjectInfo go = this.titleGaGO;
				go.movingFlag = true;
				go.moverInfo = Mover.create();
				go.moverInfo.handler.setLoop( go.moverInfo , 1 );
				go.moverInfo.handler.add( go.moverInfo , MoverInfo.setMoverInfo( BasicMover.create( Util.toDegrees( go.pos.X , go.pos.Y , toX , toY ) , speed , 0 , 2 , 2 , Util.length( go.pos.X , go.pos.Y , toX , toY ) ) , go ) );

				go.iVal[ 0 ] = toX;
				go.iVal[ 1 ] = toY;

				go.fVal[ 0 ] = fromScale;
				go.fVal[ 1 ] = ( go.fVal[ 0 ] - 1 ) / ( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed );
				go.image.scale( go.fVal[ 0 ] );

				go.iVal[ 2 ] = wait;
				go.iVal[ 5 ] = 0;
				go.iVal[ 6 ] = (int)( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed ) + wait;
			}

			{
				// Flies from (1000, 354) to (487, 154), a distance of about 550.6, or 22.0 frames.
				// With the wait of 40 its impact frame is 62.
				int toX = 487;
				int toY = 154;
				int speed = 25;
				int fromScale = 4;
				int wait = 40;

				GameObjectInfo go = this.titleTaGO;
				go.movingFlag = true;
				go.moverInfo = Mover.create();
				go.moverInfo.handler.setLoop( go.moverInfo , 1 );
				go.moverInfo.handler.add( go.moverInfo , MoverInfo.setMoverInfo( BasicMover.create( Util.toDegrees( go.pos.X , go.pos.Y , toX , toY ) , speed , 0 , 2 , 2 , Util.length( go.pos.X , go.pos.Y , toX , toY ) ) , go ) );

				go.iVal[ 0 ] = toX;
				go.iVal[ 1 ] = toY;

				go.fVal[ 0 ] = fromScale;
				go.fVal[ 1 ] = ( go.fVal[ 0 ] - 1 ) / ( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed );
				go.image.scale( go.fVal[ 0 ] );

				go.iVal[ 2 ] = wait;
				go.iVal[ 5 ] = 0;
				go.iVal[ 6 ] = (int)( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed ) + wait;
			}

			{
				// Flies from (-230, -230) to (180, 212), a distance of about 602.9, or 24.1
				// frames. With the wait of 60 its impact frame is 84.
				int toX = 180;
				int toY = 212;
				int speed = 25;
				int fromScale = 4;
				int wait = 60;

				GameObjectInfo go = this.titleKimiGO;
				go.movingFlag = true;
				go.moverInfo = Mover.create();
				go.moverInfo.handler.setLoop( go.moverInfo , 1 );
				go.moverInfo.handler.add( go.moverInfo , MoverInfo.setMoverInfo( BasicMover.create( Util.toDegrees( go.pos.X , go.pos.Y , toX , toY ) , speed , 0 , 2 , 2 , Util.length( go.pos.X , go.pos.Y , toX , toY ) ) , go ) );

				go.iVal[ 0 ] = toX;
				go.iVal[ 1 ] = toY;

				go.fVal[ 0 ] = fromScale;
				go.fVal[ 1 ] = ( go.fVal[ 0 ] - 1 ) / ( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed );
				go.image.scale( go.fVal[ 0 ] );

				go.iVal[ 2 ] = wait;
				go.iVal[ 5 ] = 0;
				go.iVal[ 6 ] = (int)( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed ) + wait;
			}

			{
				// Flies from (900, 600) to (510, 278), a distance of about 505.8, or 20.2 frames.
				// With the wait of 80 its impact frame is 100, the last of the five.
				int toX = 510;
				int toY = 278;
				int speed = 25;
				int fromScale = 4;
				int wait = 80;

				GameObjectInfo go = this.titleHikariGO;
				go.movingFlag = true;
				go.moverInfo = Mover.create();
				go.moverInfo.handler.setLoop( go.moverInfo , 1 );
				go.moverInfo.handler.add( go.moverInfo , MoverInfo.setMoverInfo( BasicMover.create( Util.toDegrees( go.pos.X , go.pos.Y , toX , toY ) , speed , 0 , 2 , 2 , Util.length( go.pos.X , go.pos.Y , toX , toY ) ) , go ) );

				go.iVal[ 0 ] = toX;
				go.iVal[ 1 ] = toY;

				go.fVal[ 0 ] = fromScale;
				go.fVal[ 1 ] = ( go.fVal[ 0 ] - 1 ) / ( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed );
				go.image.scale( go.fVal[ 0 ] );

				go.iVal[ 2 ] = wait;
				go.iVal[ 5 ] = 0;
				go.iVal[ 6 ] = (int)( Util.length( go.pos.X , go.pos.Y , toX , toY ) / speed ) + wait;
			}

			{
				// title2GO has no mover. It appears at its target and spins in. iVal[2] (set from
				// speed) is a countdown of 110 frames, iVal[3] is the spin step and iVal[5] is the
				// shake flag.
				int toX = 400;
				int toY = 230;
				int fromScale = 7;
				int speed = 110;

				GameObjectInfo go = this.title2GO;
				go.iVal[ 0 ] = toX;
				go.iVal[ 1 ] = toY;
				go.image.scale( fromScale );
				go.iVal[ 2 ] = speed;
				go.iVal[ 3 ] = 0;// 90フレームで回転させる
				go.iVal[ 5 ] = 0;
			}
			// Initial shake parameters, reused by each piece impact through handler.reset.
			// ShakeMover.reinit replaces them with stronger values at frame 200.
			this.shakeGO.moverInfo = MoverInfo.setMoverInfo( ShakeMover.create( 0 , 0 , 1 , 20 , 30 , 8 ) , this.shakeGO );

			this.lightImage = GameImage.create( "light" );
			this.hilightImage = GameImage.create( "hilight" );
			this.menuAlpha = 0;
			// Default state plays the intro from frame 0 on the main menu.
			this.mode = TITLE;
			this.animationCnt = 0;
			this.waitCnt = 0;
			this.tamaMode = false;
			// Each slot gets its own array of five Vector3 values. They are structs, so action
			// edits the trail in place through tama_oldPos[i][j].
			for( int i = 0 ; i < this.tama_isUse.Length ; i++ )
			{
				this.tama_isUse[ i ] = false;
				this.tama_oldPos[ i ] = new []
										{
											new Microsoft.Xna.Framework.Vector3( 0 , 0 , 0 ) ,
											new Microsoft.Xna.Framework.Vector3( 0 , 0 , 0 ) ,
											new Microsoft.Xna.Framework.Vector3( 0 , 0 , 0 ) ,
											new Microsoft.Xna.Framework.Vector3( 0 , 0 , 0 ) ,
											new Microsoft.Xna.Framework.Vector3( 0 , 0 , 0 ) ,
										};
			}
			// Returning from a replay. The mode is reset to normal and, unless the replay was a
			// demo, the intro is skipped and REPLAY_STAGE reopens with the saved page, row and
			// stage.
			if( ShootingInfo.gameMode == ShootingInfo.MODE_REPLAY )
			{
				ShootingInfo.gameMode = ShootingInfo.MODE_NORMAL;

				if( !GameManager.demoMode )
				{
					// A value above 310 also bypasses action's settle branch at 310. The final
					// scales, menuAlpha, whiteScale and fade values it would set are assigned here
					// instead.
					this.animationCnt = 311;
					this.tamaMode = true;
					this.whiteAlphaMode = true;
					// Keeps the Replay row highlighted behind the submenu.
					this.selectIndex = 2;
					GameObjectInfo[] go =
									{
										this.title2GO ,
										this.titleKimiGO ,
										this.titleGaGO ,
										this.titleMiGO ,
										this.titleTaGO ,
										this.titleHikariGO ,
									};
					for( int i = 0 ; i < go.Length ; i++ )
					{
						GameObjectInfo go_ = go[ i ];
						go_.image.scale( 1 );
					}
					this.menuAlpha = 255;
					this.whiteScale = 27;
					// changeEffect 180 with changeInFlag true shows the submenu fully faded in at
					// once, without the 12-frame entry fade.
					this.changeEffect = 180;
					this.changeInFlag = true;
					this.configSelectIndex = ShootingInfo.replaySelectIndex;
					this.replayPage = ShootingInfo.replayPage;
					this.mode = REPLAY_STAGE;
					// alpha 0 makes the stage list fade in again.
					this.alpha = 0;
					this.stageSelectIndex = ShootingInfo.replayStageIndex;
				}
			}
			else if( ShootingInfo.gameMode == ShootingInfo.MODE_PRACTICE )
			{
				ShootingInfo.gameMode = ShootingInfo.MODE_NORMAL;

				// Returning from practice. Same skip as the replay case, but it opens the PRACTICE
				// list on the row saved in replaySelectIndex when the stage was chosen.
				this.animationCnt = 331;
				this.tamaMode = true;
				this.whiteAlphaMode = true;
				this.selectIndex = 1;
				GameObjectInfo[] go =
								{
									this.title2GO ,
									this.titleKimiGO ,
									this.titleGaGO ,
									this.titleMiGO ,
									this.titleTaGO ,
									this.titleHikariGO ,
								};
				for( int i = 0 ; i < go.Length ; i++ )
				{
					GameObjectInfo go_ = go[ i ];
					go_.image.scale( 1 );
				}
				this.menuAlpha = 255;
				this.whiteScale = 27;
				this.changeEffect = 180;
				this.changeInFlag = true;
				this.configSelectIndex = ShootingInfo.replaySelectIndex;
				this.mode = PRACTICE;
				this.alpha = 0;
			}
			// Cleared after the check above, so only the title init that directly follows a demo
			// sees it set.
			GameManager.demoMode = false;
		}

		/// <summary>
		/// Loads the "Title" sound set through SoundManager.
		/// </summary>
		public override void initSound()
		{
			SoundManager.init( "Title" );
		}

		/// <summary>
		/// Per-frame update in three phases chosen by animationCnt. After the phase logic,
		/// particles, the glow pulse and effects are updated.
		/// </summary>
		public override void action()
		{
			InputInfo ii = InputManager.inputInfo;
			// Intro phase. The counter is incremented first, so the timeline checks below see
			// values 1 to 310.
			if( this.animationCnt < 310 )
			{
				this.animationCnt++;

				GameObjectInfo[] gos =
								{
									this.titleKimiGO ,
									this.titleGaGO ,
									this.titleMiGO ,
									this.titleTaGO ,
									this.titleHikariGO ,
								};

				for( int i = 0 ; i < gos.Length ; i++ )
				{
					GameObjectInfo go = gos[ i ];
					// A piece waits while iVal[2] counts down. It then steps its mover until move
					// returns false, and from then on it is pinned to its target with the shake
					// flag set.
					if( go.iVal[ 2 ] <= 0 )
					{
						if( go.movingFlag == true )
						{
							go.movingFlag = go.moverInfo.handler.move( go.moverInfo );
						}
						else
						{
							go.pos.X = go.iVal[ 0 ];
							go.pos.Y = go.iVal[ 1 ];
							go.iVal[ 5 ] = 1;
						}
						// Scale shrinks by fVal[1] while above 1. The last subtraction can leave
						// it slightly under 1 for one frame before the else branch pins it to 1.
						if( go.fVal[ 0 ] > 1 )
						{
							go.fVal[ 0 ] -= go.fVal[ 1 ];
						}
						else
						{
							go.fVal[ 0 ] = 1;
						}
						go.image.scale( go.fVal[ 0 ] );
					}
					else
					{
						go.iVal[ 2 ]--;
					}
				}

				// Spin-in. iVal[2] reaches 0 on frame 111, so iVal[3] runs 0 to 90 over frames 111
				// to 201. Rotation is 16 * n mod 360 and scale is 7 - 15/225 * n; at n = 90 this
				// gives rotation 0 and scale 1.
				if( this.title2GO.iVal[ 2 ] <= 0 && this.title2GO.iVal[ 3 ] <= 90 )
				{
					GameObjectInfo go = this.title2GO;
					go.pos.X = go.iVal[ 0 ];
					go.pos.Y = go.iVal[ 1 ];
					go.image.rotate( 16 * go.iVal[ 3 ] % 360F );
					go.image.scale( 7 - 15f / 225f * go.iVal[ 3 ] );
					go.iVal[ 3 ]++;
				}
				else
				{
					// Also runs after the spin has finished, which only drives iVal[2] further
					// below 0 and has no other use.
					this.title2GO.iVal[ 2 ]--;
				}

				// On a piece's impact frame (35, 43, 62, 84 and 100 with the values from init),
				// the shake restarts, the impact sound plays and a "title_bomb" effect is spawned
				// at the piece.
				for( int i = 0 ; i < gos.Length ; i++ )
				{
					if( this.animationCnt == gos[ i ].iVal[ 6 ] )
					{
						this.shakeGO.movingFlag = true;
						this.shakeGO.moverInfo.handler.reset( this.shakeGO.moverInfo );
						SoundManager.playSE( "title_bom" , true );
						EffectManager.effect( "title_bomb" , gos[ i ].pos.X , gos[ i ].pos.Y , 0 , new Microsoft.Xna.Framework.Vector3(0,0,0) , new Microsoft.Xna.Framework.Vector3(0,0,0) , null );
					}
				}

				// move returns false when the shake ends, which also stops paint from adding the
				// offset.
				if( this.shakeGO.movingFlag == true )
				{
					this.shakeGO.movingFlag = this.shakeGO.moverInfo.handler.move( this.shakeGO.moverInfo );
				}

				// Timeline: frame 110 plays the logo-in sound; frame 200 is the title2GO impact
				// with a stronger shake; frames 201 to 250 grow the glow; frames 251 to 310 start
				// the particles, fade the glow and fade in the menu.
				if( this.animationCnt == 110 )
				{
					SoundManager.playSE( "titleLogoIn" , true );
				}
				else if( this.animationCnt == 200 )
				{
					SoundManager.playSE( "titleLogo" , true );
					EffectManager.effect( "title_bomb" , this.title2GO.pos.X , this.title2GO.pos.Y , 0 , new Microsoft.Xna.Framework.Vector3(0,0,0) , new Microsoft.Xna.Framework.Vector3(0,0,0) , null );
					ShakeMover.reinit( 0F , 0F , 3 , 30 , 55 , 5 , this.shakeGO.moverInfo );
					this.shakeGO.movingFlag = true;
					this.title2GO.iVal[ 5 ] = 1;
				}
				else if( this.animationCnt > 200 )
				{
					if( this.animationCnt <= 250 )
					{
						if( this.animationCnt == 201 )
						{
							SoundManager.playSE( "titleEffectLight" , true );
						}
						this.whiteScale += 54F / 100;
					}
					else if( this.animationCnt <= 310 )
					{
						this.tamaMode = true;
						this.whiteAlpha -= 255F / 60;
						// 255/60 * (cnt - 250) gives about 4 at frame 251 and 255 at frame 310.
						this.menuAlpha = (byte)( 255F / 60 * ( this.animationCnt - 250 ) );
					}
				}

				// Button 1 skips the rest of the intro. Setting 310 makes the next call run the
				// settle step, and any running effects are deleted.
				if( ii.b1Type )
				{
					this.animationCnt = 310;
					EffectManager.deleteEffectAll( true );
				}
			}
			else if( this.animationCnt == 310 )
			{
				// Runs once. It starts the looping title music, snaps every piece to its target at
				// scale 1 with no rotation, clears the shake flags and sets the final glow and
				// menu values, then moves on to 311.
				SoundManager.playSound( "title" , 1 , true , 1 );
				GameObjectInfo[] gos =
								{
									this.titleKimiGO ,
									this.titleGaGO ,
									this.titleMiGO ,
									this.titleTaGO ,
									this.titleHikariGO ,
								};
				for( int i = 0 ; i < gos.Length ; i++ )
				{
					GameObjectInfo go = gos[ i ];
					go.pos.X = go.iVal[ 0 ];
					go.pos.Y = go.iVal[ 1 ];
					go.iVal[ 5 ] = 0;
					go.image.scale( 1 );
				}
				GameObjectInfo go2 = this.title2GO;
				go2.pos.X = go2.iVal[ 0 ];
				go2.pos.Y = go2.iVal[ 1 ];
				go2.image.rotate( 0 );
				go2.image.scale( 1 );
				go2.iVal[ 5 ] = 0;

				this.tamaMode = true;
				this.whiteAlphaMode = true;
				this.menuAlpha = 255;
				this.whiteScale = 27;
				this.animationCnt++;
			}
			else
			{
				// Any handled input sets this flag, which resets the idle counter at the end of
				// the menu phase.
				bool anyInputFlag = false;
				if( this.mode == TITLE )
				{
					// Up/down wrap over seven rows. Example: up from row 0 gives -1, which becomes
					// 6 (Exit); down from 6 gives 7 % 7 = 0.
					if( ii.uType || ii.uRepeat )
					{
						SoundManager.playSE( "cursorSelect" , true );
						this.selectIndex--;
						if( this.selectIndex == -1 ) this.selectIndex = 6;
						anyInputFlag = true;
					}
					else if( ii.dType || ii.dRepeat )
					{
						SoundManager.playSE( "cursorSelect" , true );
						this.selectIndex = ( this.selectIndex + 1 ) % 7;
						anyInputFlag = true;
					}
					// Confirming a submenu row stops all sound and starts the entry fade with
					// changeEffect 0 and changeInFlag true. The submenu's fade-out branch restarts
					// the title music.
					if( ii.b1Type )
					{
						if( this.selectIndex == 0 )
						{
							SoundManager.playSE( "cursorSelectExe" , true );
							SoundManager.stopAll();
							this.mode = START;
							// Starts the type description fully in place, with no slide.
							this.playerSelectPos = 100;
							this.changeEffect = 0;
							this.changeInFlag = true;
							this.configSelectIndex = 0;
						}
						else if( this.selectIndex == 1 )
						{
							SoundManager.playSE( "cursorSelectExe" , true );
							SoundManager.stopAll();
							this.mode = PRACTICE;
							this.changeEffect = 0;
							this.changeInFlag = true;
							this.configSelectIndex = 0;
							this.replayPage = 0;
							this.alpha = 255;
							// Seeds the four adjustable practice values from the saved bests of
							// cleared stages and zeroes the rest. Entry i belongs to practice row
							// i + 1. Example: with maxClearStage 2, entries 0 and 1 are copied and
							// entries 2 and 3 become 0.
							for( int i = 0 ; i < 4 ; i++ )
							{
								if( ShootingInfo.saveInfo.maxClearStage > i )
								{
									ShootingInfo.practiceElementPow[ i ] = ShootingInfo.saveInfo.maxClearElementPow[ i ];
								}
								else
								{
									ShootingInfo.practiceElementPow[ i ] = 0;
								}
							}
						}
						else if( selectIndex == 2 )
						{
							SoundManager.playSE( "cursorSelectExe" , true );
							SoundManager.stopAll();
							this.mode = REPLAY;
							this.changeEffect = 0;
							this.changeInFlag = true;
							this.configSelectIndex = 0;
							this.replayPage = 0;
							this.alpha = 255;
						}
						else if( selectIndex == 3 )
						{
							SoundManager.playSE( "cursorSelectExe" , true );
							SoundManager.stopAll();
							this.mode = RANKING;
							this.changeEffect = 0;
							this.changeInFlag = true;
							this.configSelectIndex = 0;
						}
						else if( selectIndex == 4 )
						{
							SoundManager.playSE( "cursorSelectExe" , true );
							SoundManager.stopAll();
							this.mode = MANUAL;
							this.changeEffect = 0;
							this.changeInFlag = true;
							this.configSelectIndex = 0;
							this.manualNowIndex = 0;
							this.manualBefIndex = 0;
							this.manualAnimeCount = 0;
							this.manualNext = false;
						}
						else if( selectIndex == 5 )
						{
							SoundManager.playSE( "cursorSelectExe" , true );
							SoundManager.stopAll();
							this.mode = CONFIG;
							this.changeEffect = 0;
							this.changeInFlag = true;
							this.configSelectIndex = 0;
						}
						else if( selectIndex == 6 )
						{
							SoundManager.playSE( "cursorSelectExe" , true );
						    // Exit row closes the game through the Game1 instance.
						    ShootingProto.Game1.instance.Exit();
						}
						anyInputFlag = true;
					}
				}
				else if( this.mode == START )
				{
					// Common fade step: 15 per frame, so 12 frames reach 180. On a fade-out the
					// mode returns to TITLE at 165, the first value above 150, and the title music
					// restarts.
					if( this.changeEffect < 180 )
					{
						this.changeEffect += 15;
						if( this.changeInFlag == false )
						{
							if( this.changeEffect > 150 )
							{
								this.mode = TITLE;
								SoundManager.playSound( "title" , 1 , true , 1 );
							}
						}
					}
					else
					{
						// START rows are TYPE A, TYPE B and Back, wrapping over 3. Moving the
						// cursor restarts the description slide.
						if( ii.uType || ii.uRepeat )
						{
							SoundManager.playSE( "cursorSelect" , true );
							this.configSelectIndex--;
							if( this.configSelectIndex == -1 )
							{
								this.configSelectIndex = 2;
							}
							this.playerSelectPos = 0;
							anyInputFlag = true;
						}
						else if( ii.dType || ii.dRepeat )
						{
							SoundManager.playSE( "cursorSelect" , true );
							this.configSelectIndex = ( this.configSelectIndex + 1 ) % 3;
							this.playerSelectPos = 0;
							anyInputFlag = true;
						}
						else
						{
							// With no cursor move, the description slides in by 10 per frame and
							// reaches 100 after 10 frames.
							if( this.playerSelectPos != 100 )
							{
								this.playerSelectPos += 10;
								if( this.playerSelectPos >= 100 )
								{
									this.playerSelectPos = 100;
								}
							}
							// Confirming a type row starts the game. Practice uses the stage and
							// element value stored when the practice row was chosen; a normal game
							// passes stage 0 and value 0.
							if( ii.b1Type )
							{
								if( configSelectIndex == 0 || configSelectIndex == 1 )
								{
									SoundManager.playSE( "cursorSelectExe" , true );
									int playerType = 0;
									if( configSelectIndex == 0 )
									{
										playerType = ShootingInfo.TYPE_A;
									}
									else if( configSelectIndex == 1 )
									{
										playerType = ShootingInfo.TYPE_B;
									}
									if( this.practiceStartFlag )
									{
										ShootingInfo.initStageData( playerType , ShootingInfo.MODE_PRACTICE , this.practiceStage , this.practiceElementPow );
										GameManager.next( new ShootingGameCanvas() , "" );
									}
									else
									{
										ShootingInfo.initStageData( playerType , ShootingInfo.MODE_NORMAL , 0 , 0 );
										GameManager.next( new ShootingGameCanvas() , "" );
									}
								}
								else
								{
									anyInputFlag = true;
									SoundManager.playSE( "cursorSelectNone" , true );
									if( this.practiceStartFlag )
									{
										this.practiceStartFlag = false;
										this.mode = PRACTICE;
										this.alpha = 0;
										this.configSelectIndex = ShootingInfo.replaySelectIndex;
									}
									else
									{
										this.changeEffect = 0;
										this.changeInFlag = false;
									}
								}
							}
							else if( ii.b2Type )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelectNone" , true );
								if( this.practiceStartFlag )
								{
									this.practiceStartFlag = false;
									this.mode = PRACTICE;
									this.alpha = 0;
									this.configSelectIndex = ShootingInfo.replaySelectIndex;
								}
								else
								{
									this.changeEffect = 0;
									this.changeInFlag = false;
								}
							}
						}
					}
				}
				else if( this.mode == RANKING )
				{
					// Ranking is view-only. Any of the five buttons fades back to the title once
					// fully faded in.
					if( this.changeEffect < 180 )
					{
						this.changeEffect += 15;
						if( !this.changeInFlag )
						{
							if( this.changeEffect > 150 )
							{
								this.mode = TITLE;
								SoundManager.playSound( "title" , 1 , true , 1 );
							}
						}
					}
					else
					{
						if( ii.b1Type || ii.b2Type || ii.b3Type || ii.b4Type || ii.b5Type )
						{
							anyInputFlag = true;
							SoundManager.playSE( "cursorSelectExe" , true );
							this.changeEffect = 0;
							this.changeInFlag = false;
						}
					}
				}
				else if( this.mode == CONFIG )
				{
					// CONFIG rows: 0 screen mode, 1 boss talk, 2 to 6 the five button bindings, 7
					// reset and 8 exit, wrapping over 9. Only row 8 leaves this submenu.
					if( this.changeEffect < 180 )
					{
						this.changeEffect += 15;
						if( this.changeInFlag == false )
						{
							if( this.changeEffect > 150 )
							{
								this.mode = TITLE;
								SoundManager.playSound( "title" , 1 , true , 1 );
							}
						}
					}
					else
					{
						if( ii.uType || ii.uRepeat )
						{
							anyInputFlag = true;
							SoundManager.playSE( "cursorSelect" , true );
							this.configSelectIndex--;
							if( this.configSelectIndex == -1 )
							{
								this.configSelectIndex = 8;
							}
						}
						else if( ii.dType || ii.dRepeat )
						{
							anyInputFlag = true;
							SoundManager.playSE( "cursorSelect" , true );
							this.configSelectIndex = ( this.configSelectIndex + 1 ) % 9;
						}
						else if( this.configSelectIndex >= 2 && this.configSelectIndex <= 6 )
						{
							int pushKey = -1;
							if( GameManager.useDirectInput )
							{
								pushKey = GameManager.directXPadInputDevice.getPushButton();
							}
							else
							{
								pushKey = GameManager.winPadInputDevice.getPushButton();
							}

							if( pushKey != -1 )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelect" , false );
								// Rows 2 to 6 map to binding slots 0 to 4. setKeyConfig also moves
								// a clashing binding to a free button.
								this.setKeyConfig( this.configSelectIndex - 2 , pushKey );
								if( GameManager.useDirectInput )
								{
									GameManager.directXPadInputDevice.config(
										ShootingInfo.saveInfo.keyConfigB1 ,
										ShootingInfo.saveInfo.keyConfigB2 ,
										ShootingInfo.saveInfo.keyConfigB3 ,
										ShootingInfo.saveInfo.keyConfigB4 ,
										ShootingInfo.saveInfo.keyConfigB5 );
								}
								else
								{
									GameManager.winPadInputDevice.config(
										ShootingInfo.saveInfo.keyConfigB1 ,
										ShootingInfo.saveInfo.keyConfigB2 ,
										ShootingInfo.saveInfo.keyConfigB3 ,
										ShootingInfo.saveInfo.keyConfigB4 ,
										ShootingInfo.saveInfo.keyConfigB5 );
								}
							}
						}
						else if( this.configSelectIndex == 0 )
						{
							// Left or right toggles the flag. Window/fullscreen only takes effect
							// when row 8 is confirmed.
							if( ii.lType || ii.rType )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelect" , true );
								ShootingInfo.saveInfo.windowMode = !ShootingInfo.saveInfo.windowMode;
							}
						}
						else if( this.configSelectIndex == 1 )
						{
							if( ii.lType || ii.rType )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelect" , true );
								ShootingInfo.saveInfo.bossTalk = !ShootingInfo.saveInfo.bossTalk;
							}
						}
						else if( this.configSelectIndex == 7 )
						{
							// Resets the settings to defaults, with buttons 0 to 4 in order, in
							// saveInfo only. The pad device is reconfigured when row 8 is
							// confirmed.
							if( ii.b1Type )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelectExe" , true );
								ShootingInfo.saveInfo.windowMode = true;
								ShootingInfo.saveInfo.bossTalk = true;
								ShootingInfo.saveInfo.keyConfigB1 = 0;
								ShootingInfo.saveInfo.keyConfigB2 = 1;
								ShootingInfo.saveInfo.keyConfigB3 = 2;
								ShootingInfo.saveInfo.keyConfigB4 = 3;
								ShootingInfo.saveInfo.keyConfigB5 = 4;
							}
						}
						else if( this.configSelectIndex == 8 )
						{
							// Exit applies the mapping, saves the data, and toggles fullscreen
							// only when the current state disagrees with windowMode. Example:
							// fullscreen with windowMode true switches to a window.
							if( ii.b1Type )
							{
								anyInputFlag = true;
								if( GameManager.useDirectInput )
								{
									GameManager.directXPadInputDevice.config(
										ShootingInfo.saveInfo.keyConfigB1 ,
										ShootingInfo.saveInfo.keyConfigB2 ,
										ShootingInfo.saveInfo.keyConfigB3 ,
										ShootingInfo.saveInfo.keyConfigB4 ,
										ShootingInfo.saveInfo.keyConfigB5 );
								}
								else
								{
									GameManager.winPadInputDevice.config(
										ShootingInfo.saveInfo.keyConfigB1 ,
										ShootingInfo.saveInfo.keyConfigB2 ,
										ShootingInfo.saveInfo.keyConfigB3 ,
										ShootingInfo.saveInfo.keyConfigB4 ,
										ShootingInfo.saveInfo.keyConfigB5 );
								}
								ShootingInfo.saveGameData();
								SoundManager.playSE( "cursorSelectExe" , true );
								if( ( GameManager.graphicsDeviceManager.IsFullScreen && ShootingInfo.saveInfo.windowMode ) ||
									( !GameManager.graphicsDeviceManager.IsFullScreen && !ShootingInfo.saveInfo.windowMode ) )
								{
									GameManager.graphicsDeviceManager.ToggleFullScreen();
								}
								this.changeEffect = 0;
								this.changeInFlag = false;
							}
						}
					}
				}
				else if( this.mode == PRACTICE )
				{
					// PRACTICE: after the entry fade, alpha ramps by 15 per frame and input is
					// ignored until it is full. Rows 0 to 4 are stages 1 to 5 and row 5 is Back.
					if( this.changeEffect < 180 )
					{
						this.changeEffect += 15;
						if( !this.changeInFlag )
						{
							if( this.changeEffect > 150 )
							{
								this.mode = TITLE;
								SoundManager.playSound( "title" , 1 , true , 1 );
							}
						}
					}
					else
					{
						if( this.alpha < 255 )
						{
							// Clamping to 255 once alpha reaches 230 keeps the byte from passing
							// 255. The ramp 0, 15, ..., 225, 240, 255 takes 17 frames.
							if( this.alpha >= 255 - 25 )
							{
								this.alpha = 255;
							}
							else
							{
								this.alpha += 15;
							}
						}
						else
						{
							if( InputManager.inputInfo.uType || InputManager.inputInfo.uRepeat )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelect" , true );
								this.configSelectIndex--;
								if( this.configSelectIndex < 0 )
								{
									this.configSelectIndex = 5;
								}
							}
							else if( InputManager.inputInfo.dType || InputManager.inputInfo.dRepeat )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelect" , true );
								this.configSelectIndex++;
								if( this.configSelectIndex > 5 )
								{
									this.configSelectIndex = 0;
								}
							}
							else if( InputManager.inputInfo.lType || InputManager.inputInfo.lRepeat )
							{
								anyInputFlag = true;
								// A fresh press restarts the repeat count. Repeat events grow it,
								// which switches to the larger steps below.
								if( InputManager.inputInfo.lType )
								{
									this.practiceKeyRepeatCount = 1;
								}
								else
								{
									this.practiceKeyRepeatCount++;
								}
								if( this.configSelectIndex > 0 && this.configSelectIndex < 5 )
								{
									if( ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] == 0 )
									{
										SoundManager.playSE( "cursorSelectNone" , true );
									}
									else
									{
										SoundManager.playSE( "cursorSelect" , true );
										if( this.practiceKeyRepeatCount == 1 )
										{
											ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] -= 1;
										}
										else if( this.practiceKeyRepeatCount <= 45 )
										{
											ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] -= 1000;
										}
										else
										{
											ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] -= 100000;
										}
										if( ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] < 0 )
										{
											ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] = 0;
										}
									}
								}
								else if( this.configSelectIndex == 0 )
								{
									SoundManager.playSE( "cursorSelectNone" , true );
								}
							}
							else if( InputManager.inputInfo.rType || InputManager.inputInfo.rRepeat )
							{
								anyInputFlag = true;
								if( InputManager.inputInfo.rType )
								{
									this.practiceKeyRepeatCount = 1;
								}
								else
								{
									this.practiceKeyRepeatCount++;
								}
								// Right raises the value up to the saved best for that stage. At
								// the maximum it only plays the "none" sound, and larger steps are
								// cut back to the maximum.
								if( this.configSelectIndex > 0 && this.configSelectIndex < 5 )
								{
									if( ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] == ShootingInfo.saveInfo.maxClearElementPow[ this.configSelectIndex - 1 ] )
									{
										SoundManager.playSE( "cursorSelectNone" , true );
									}
									else
									{
										SoundManager.playSE( "cursorSelect" , true );
										if( this.practiceKeyRepeatCount == 1 )
										{
											ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] += 1;
										}
										else if( practiceKeyRepeatCount <= 45 )
										{
											ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] += 1000;
										}
										else
										{
											ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] += 100000;
										}
										if( ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] > ShootingInfo.saveInfo.maxClearElementPow[ this.configSelectIndex - 1 ] )
										{
											ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ] = ShootingInfo.saveInfo.maxClearElementPow[ this.configSelectIndex - 1 ];
										}
									}
								}
								else if( this.configSelectIndex == 0 )
								{
									SoundManager.playSE( "cursorSelectNone" , true );
								}
							}
							else if( ii.b1Type )
							{
								anyInputFlag = true;
								if( this.configSelectIndex == 5 )
								{
									SoundManager.playSE( "cursorSelectNone" , true );
									this.changeEffect = 0;
									this.changeInFlag = false;
								}
								else
								{
									// A stage row is allowed when maxClearStage > row - 1, so row
									// 0 is open when maxClearStage is at least 0. Example: row 3
									// needs maxClearStage of at least 3.
									if( ShootingInfo.saveInfo.maxClearStage > this.configSelectIndex - 1 )
									{
										SoundManager.playSE( "cursorSelectExe" , true );
										this.practiceStartFlag = true;
										// Stored globally so init can reopen PRACTICE on this row
										// after the run. practiceStage is the row + 1.
										ShootingInfo.replaySelectIndex = this.configSelectIndex;
										this.practiceElementPow = ( this.configSelectIndex == 0 ) ? 0 : ShootingInfo.practiceElementPow[ this.configSelectIndex - 1 ];
										this.practiceStage = this.configSelectIndex + 1;
										SoundManager.playSE( "cursorSelectExe" , true );
										// Goes straight to type selection with no fade, because
										// changeEffect is still 180 from the PRACTICE entry.
										this.mode = START;
										this.playerSelectPos = 100;
										this.alpha = 0;
										this.configSelectIndex = 0;
									}
									else
									{
										SoundManager.playSE( "cursorSelectNone" , true );
									}
								}
							}
							else if( ii.b2Type )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelectNone" , true );
								this.changeEffect = 0;
								this.changeInFlag = false;
							}
						}
					}
				}
				else if( this.mode == REPLAY )
				{
					// REPLAY: rows 0 to 9 are slots on the current page and row 10 is Back.
					// Left/right change pages, wrapping over 0 to 9.
					if( this.changeEffect < 180 )
					{
						this.changeEffect += 15;
						if( this.changeInFlag == false )
						{
							if( this.changeEffect > 150 )
							{
								this.mode = TITLE;
								SoundManager.playSound( "title" , 1 , true , 1 );
							}
						}
					}
					else
					{
						if( this.alpha < 255 )
						{
							if( this.alpha >= 255 - 25 )
							{
								this.alpha = 255;
							}
							else
							{
								this.alpha += 15;
							}
						}
						else
						{
							if( ii.uType || ii.uRepeat )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelect" , true );
								this.configSelectIndex--;
								if( this.configSelectIndex < 0 )
								{
									this.configSelectIndex = 10;
								}
							}
							else if( ii.dType || ii.dRepeat )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelect" , true );
								this.configSelectIndex++;
								if( this.configSelectIndex > 10 )
								{
									this.configSelectIndex = 0;
								}
							}
							else if( ii.lType || ii.lRepeat )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelect" , true );
								this.replayPage--;
								if( this.replayPage < 0 )
								{
									this.replayPage = 9;
								}
							}
							else if( ii.rType || ii.rRepeat )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelect" , true );
								this.replayPage++;
								if( this.replayPage > 9 )
								{
									this.replayPage = 0;
								}
							}
							else if( ii.b1Type )
							{
								anyInputFlag = true;
								if( this.configSelectIndex == 10 )
								{
									SoundManager.playSE( "cursorSelectNone" , true );
									this.changeEffect = 0;
									this.changeInFlag = false;
								}
								else
								{
									bool readSuccess = false;
									// Example: page 3, row 4 gives replay 34, read from
									// "replay/replay_34".
									this.replayNo = this.replayPage * 10 + this.configSelectIndex;
									// A missing file or any exception while reading or
									// deserialising leaves readSuccess false, so only the "none"
									// sound plays and replayData is not replaced.
									try
									{
										if( System.IO.File.Exists( "replay/replay_" + string.Format( "{0:D2}" , this.replayNo ) ) )
										{
											System.IO.FileStream stream = new System.IO.FileStream( "replay/replay_" + string.Format( "{0:D2}" , this.replayNo ) , System.IO.FileMode.Open , System.IO.FileAccess.Read );
											System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
											// Deserialisation goes through
											// ShootingInfo.SaveDataBinder, and the result is cast
											// to ReplayData.
											bf.Binder = new ShootingInfo.SaveDataBinder();
											ReplayData rd = (ReplayData)bf.Deserialize( stream );
											stream.Close();
											ShootingInfo.replayData = rd;
											readSuccess = true;
										}
									}
									catch( Exception )
									{
									}
									if( readSuccess )
									{
										SoundManager.playSE( "cursorSelectExe" , true );
										this.mode = REPLAY_STAGE;
										this.alpha = 0;
										this.stageSelectIndex = 0;
									}
									else
									{
										SoundManager.playSE( "cursorSelectNone" , true );
									}
								}
							}
							else if( ii.b2Type )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelectNone" , true );
								this.changeEffect = 0;
								this.changeInFlag = false;
							}
						}
					}
				}
				else if( mode == REPLAY_STAGE )
				{
					// REPLAY_STAGE does not step changeEffect, so its overlay keeps the value it
					// had on entry. Row 5 and button 2 return to the REPLAY list with its fade-in.
					if( this.alpha < 255 )
					{
						if( this.alpha >= 255 - 25 )
						{
							this.alpha = 255;
						}
						else
						{
							this.alpha += 15;
						}
					}
					else
					{
						if( ii.uType || ii.uRepeat )
						{
							anyInputFlag = true;
							SoundManager.playSE( "cursorSelect" , true );
							this.stageSelectIndex--;
							if( this.stageSelectIndex < 0 )
							{
								this.stageSelectIndex = 5;
							}
						}
						else if( ii.dType || ii.dRepeat )
						{
							anyInputFlag = true;
							SoundManager.playSE( "cursorSelect" , true );
							this.stageSelectIndex++;
							if( this.stageSelectIndex > 5 )
							{
								this.stageSelectIndex = 0;
							}
						}
						else if( ii.b1Type )
						{
							anyInputFlag = true;
							if( this.stageSelectIndex == 5 )
							{
								SoundManager.playSE( "cursorSelectNone" , true );
								this.alpha = 0;
								this.mode = REPLAY;
							}
							else
							{
								// Playable stages: a practice replay allows only its reachStage, a
								// normal replay allows every stage up to reachStage. Example: with
								// reachStage 3, a normal replay allows stages 1 to 3 and a
								// practice replay only stage 3.
								if( ( ShootingInfo.replayData.placticeFlag && this.stageSelectIndex + 1 == ShootingInfo.replayData.reachStage ) ||
									( !ShootingInfo.replayData.placticeFlag && this.stageSelectIndex + 1 <= ShootingInfo.replayData.reachStage )
								)
								{
									SoundManager.playSE( "cursorSelectExe" , true );
									// Page, row and stage are saved so init can reopen this screen
									// after the replay ends.
									ShootingInfo.replaySelectIndex = this.configSelectIndex;
									ShootingInfo.replayPage = this.replayPage;
									ShootingInfo.replayStageIndex = this.stageSelectIndex;
									ShootingInfo.initStageData( ShootingInfo.replayData.playerType , ShootingInfo.MODE_REPLAY , this.stageSelectIndex + 1 , 0 );
									GameManager.next( new ShootingGameCanvas() , "" );
								}
								else
								{
									SoundManager.playSE( "cursorSelectNone" , true );
								}
							}
						}
						else if( ii.b2Type )
						{
							anyInputFlag = true;
							SoundManager.playSE( "cursorSelectNone" , true );
							this.alpha = 0;
							this.mode = REPLAY;
						}
					}
				}
				else if( mode == MANUAL )
				{
					if( this.changeEffect < 180 )
					{
						this.changeEffect += 15;
						if( this.changeInFlag == false )
						{
							if( this.changeEffect > 150 )
							{
								this.mode = TITLE;
								SoundManager.playSound( "title" , 1 , true , 1 );
							}
						}
					}
					else
					{
						// A page slide runs while manualAnimeCount counts 0 to 19. At 20 it
						// becomes -1 and input is read again.
						if( manualAnimeCount >= 0 )
						{
							manualAnimeCount++;
							if( manualAnimeCount == 20 )
							{
								manualAnimeCount = -1;
							}
						}
						else
						{
							// Left wraps from the first page to the last, and right wraps with
							// modulo. Either one records the previous page and direction for
							// paint's slide.
							if( InputManager.inputInfo.lType || InputManager.inputInfo.lRepeat )
							{
								anyInputFlag = true;
								manualBefIndex = manualNowIndex;
								manualNowIndex--;
								if( this.manualNowIndex < 0 )
								{
									this.manualNowIndex = this.manualList.Length - 1;
								}
								manualNext = false;
								SoundManager.playSE( "manual_select" , true );
								manualAnimeCount =0;
							}
							else if( InputManager.inputInfo.rType || InputManager.inputInfo.rRepeat )
							{
								anyInputFlag = true;
								manualBefIndex = manualNowIndex;
								manualNowIndex = ( this.manualNowIndex + 1 ) % this.manualList.Length;
								manualNext = true;
								SoundManager.playSE( "manual_select" , true );
								manualAnimeCount =0;
							}
							// Not chained to the left/right check, so a button in the same frame
							// as a page turn still starts the fade-out.
							if( ii.b1Type || ii.b2Type || ii.b3Type || ii.b4Type || ii.b5Type )
							{
								anyInputFlag = true;
								SoundManager.playSE( "cursorSelectNone" , true );
								this.changeEffect = 0;
								this.changeInFlag = false;
							}
						}
					}
				}

				// Only menu-phase frames are counted. Submenu fades and list ramps count as idle
				// because they set no input flag.
				if( anyInputFlag == true )
				{
					this.waitCnt = 0;
				}
				else
				{
				    this.waitCnt++;
				}
				if( this.waitCnt > 2300 )
				{
					// demoStage cycles 0 to 3. The current value picks file "demo_0N" and stage N
					// + 1; for example demoStage 2 plays demo_02 from stage 3, and the next demo
					// uses 3.
					int lastDemoStage = GameManager.demoStage;
					GameManager.demoStage = ( GameManager.demoStage + 1 ) % 4;
					// Set so the next title init keeps the intro instead of reopening
					// REPLAY_STAGE.
					GameManager.demoMode = true;
					this.replayNo = lastDemoStage;
				    // If the file is missing or fails to load, ShootingInfo.replayData keeps
				    // whatever it held before, and initStageData below uses that.
				    try
					{
						if( System.IO.File.Exists( "replay/demo_" + string.Format( "{0:D2}" , this.replayNo ) ) )
						{
							System.IO.FileStream stream = new System.IO.FileStream( "replay/demo_" + string.Format( "{0:D2}" , this.replayNo ) , System.IO.FileMode.Open , System.IO.FileAccess.Read );
							System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
							bf.Binder = new ShootingInfo.SaveDataBinder();
							ReplayData rd = (ReplayData)bf.Deserialize( stream );
							stream.Close();
							ShootingInfo.replayData = rd;
						}
					}
					catch( Exception )
					{
					}
				    ShootingInfo.initStageData( ShootingInfo.replayData.playerType , ShootingInfo.MODE_REPLAY , lastDemoStage + 1 , 0 );
					GameManager.next( new ShootingGameCanvas() , "" );
				}
			}
			// Particle update for live slots. Each one rises by its speed, its trail is rebuilt 1
			// to 5 speed steps below it, its alpha bounces between 80 and 220 in steps of 3, and
			// its scale drops 0.01 per frame.
			if( this.tamaMode )
			{
				for( int i = 0 ; i < this.tama_isUse.Length ; i++ )
				{
					if( this.tama_isUse[ i ] )
					{
						this.tama_posY[ i ] -= this.tama_speed[ i ];
						for( int j = 0 ; j < 5 ; j++ )
						{
							tama_oldPos[ i ][ j ].Y = this.tama_posY[ i ] + tama_speed[ i ] * ( 1 + j );
							tama_oldPos[ i ][ j ].X = this.tama_posX[ i ];
						}
						if( this.tama_alphaFlag[ i ] )
						{
							this.tama_alpha[ i ] += 3;
							if( this.tama_alpha[ i ] > 220 )
							{
								this.tama_alphaFlag[ i ] = false;
							}
						}
						else
						{
							this.tama_alpha[ i ] -= 3;
							if( this.tama_alpha[ i ] < 80 )
							{
								this.tama_alphaFlag[ i ] = true;
							}
						}
						this.tama_scale[ i ] -= 0.01F;
						// A slot is freed when it rises above y = -30 or its scale goes negative.
						// Example: speed 3 would need 220 frames to rise from 630, but scale 2
						// goes negative after 201 frames, so the scale ends it first.
						if( tama_posY[ i ] < -30 || tama_scale[ i ] < 0 )
						{
							this.tama_isUse[ i ] = false;
						}
					}
				}
				// At most one particle spawns per frame, into the first free slot. Nothing spawns
				// when all 50 are live.
				if( Util.randInt( 100 ) > 90 )
				{
					for( int i = 0 ; i < this.tama_isUse.Length ; i++ )
					{
						if( !this.tama_isUse[ i ] )
						{
							this.tama_posX[ i ] = Util.randFloat( 20 , 780 );
							// Spawns at y 630, just below the 600-pixel-high background, with a
							// random x, speed and scale.
							this.tama_posY[ i ] = 630;
							this.tama_speed[ i ] = Util.randFloat( 3 , 20 );
							this.tama_scale[ i ] = Util.randFloat( 0.4F , 2 );
							this.tama_alpha[ i ] = 80;
							this.tama_alphaFlag[ i ] = true;
							this.tama_isUse[ i ] = true;
							for( int j = 0 ; j < 5 ; j++ )
							{
								tama_oldPos[ i ][ j ].Y = this.tama_posY[ i ] + tama_speed[ i ] * ( 1 + j );
								tama_oldPos[ i ][ j ].X = this.tama_posX[ i ];
							}
							break;
						}
					}
				}
			}
			// Glow pulse: whiteAlpha moves by 2 per frame, turning down after passing 130 and up
			// after dropping under 3.
			if( whiteAlphaMode )
			{
				if( this.whiteAlphaFlag )
				{
					this.whiteAlpha += 2;
					if( this.whiteAlpha > 130 )
					{
						this.whiteAlphaFlag = false;
					}
				}
				else
				{
					this.whiteAlpha -= 2;
					if( this.whiteAlpha < 3 )
					{
						this.whiteAlphaFlag = true;
					}
				}
			}
			// Effects are advanced every frame in every phase.
			EffectManager.action();
		}

		/// <summary>
		/// Draws in layers. Sprite2D is ended and EffectManager.paint runs before the low vertex
		/// effect manager is ended, then Sprite2D begins again, so effects sit between the backdrop
		/// and the title pieces.
		/// </summary>
		public override void paint()
		{
			GameManager.lowVertexEffectManager.begin();
			GameManager.lowBloomVertexEffectManager.begin();
			GameManager.highVertexEffectManager.begin();
			Sprite2D.begin( 1 );
			// Intro drawing follows action's timeline: black screen up to frame 200, the growing
			// glow to frame 250, then the full screen with fading menu text.
			if( this.animationCnt < 310 )
			{
				if( this.animationCnt <= 200 )
				{
					// The masterWhite image tinted 0,0,0 at alpha 255 fills the screen with black
					// behind the flying pieces.
					Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
						GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
						0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
						0 , 0 , 0 , 255 );
					Sprite2D.end();
					EffectManager.paint();
					GameManager.lowVertexEffectManager.end();
					Sprite2D.begin( 1 );
					GameObjectInfo[] go =
									{
										this.titleKimiGO , this.titleGaGO ,
										this.titleMiGO , this.titleTaGO ,
										this.titleHikariGO ,
									};
					for( int i = 0 ; i < go.Length ; i++ )
					{
						// The shake offset is added only to pieces that have arrived, and only
						// while the shake runs.
						if( go[ i ].iVal[ 5 ] == 1 && this.shakeGO.movingFlag == true )
						{
							go[ i ].image.draw( new Microsoft.Xna.Framework.Vector3(go[ i ].pos.X + this.shakeGO.pos.X,go[ i ].pos.Y + this.shakeGO.pos.Y,0) );
						}
						else
						{
							go[ i ].image.draw( new Microsoft.Xna.Framework.Vector3(go[ i ].pos.X,go[ i ].pos.Y,0) );
						}
					}
					if( this.title2GO.iVal[ 5 ] == 1 && this.shakeGO.movingFlag == true )
					{
						// title2GO subtracts the shake offset, so it jitters opposite to the other
						// pieces.
						this.title2GO.image.draw( new Microsoft.Xna.Framework.Vector3(this.title2GO.pos.X - this.shakeGO.pos.X,this.title2GO.pos.Y - this.shakeGO.pos.Y,0) );
					}
					else
					{
						this.title2GO.image.draw( new Microsoft.Xna.Framework.Vector3(this.title2GO.pos.X,this.title2GO.pos.Y,0) );
					}
				}
				else if( this.animationCnt <= 250 )
				{
					Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
						GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
						0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
						0 , 0 , 0 , 255 );
					// Glow over black, scaled by whiteScale and centred on the background's
					// midpoint.
					this.hilightImage.scale( this.whiteScale );
					this.hilightImage.draw( new Microsoft.Xna.Framework.Vector3(this.backImage.width / 2,this.backImage.height / 2,0) );
					Sprite2D.end();
					EffectManager.paint();
					GameManager.lowVertexEffectManager.end();
					Sprite2D.begin( 1 );
					if( this.title2GO.iVal[ 5 ] == 1 && this.shakeGO.movingFlag == true )
					{
						this.title2GO.image.draw( new Microsoft.Xna.Framework.Vector3(this.title2GO.pos.X - this.shakeGO.pos.X,this.title2GO.pos.Y - this.shakeGO.pos.Y,0) );
					}
					else
					{
						this.title2GO.image.draw( new Microsoft.Xna.Framework.Vector3(this.title2GO.pos.X,this.title2GO.pos.Y,0) );
					}
					GameObjectInfo[] go =
									{
										this.titleKimiGO , this.titleGaGO ,
										this.titleMiGO , this.titleTaGO ,
										this.titleHikariGO ,
									};
					for( int i = 0 ; i < go.Length ; i++ )
					{
						if( go[ i ].iVal[ 5 ] == 1 && this.shakeGO.movingFlag == true )
						{
							go[ i ].image.draw( new Microsoft.Xna.Framework.Vector3(go[ i ].pos.X + this.shakeGO.pos.X,go[ i ].pos.Y + this.shakeGO.pos.Y,0) );
						}
						else
						{
							go[ i ].image.draw( new Microsoft.Xna.Framework.Vector3(go[ i ].pos.X,go[ i ].pos.Y,0) );
						}
					}
				}
				else
				{
					// Frames 251 to 309: background, particles without trail blur, the fading
					// glow, the title pieces, and the menu text at menuAlpha.
					this.backImage.draw( new Microsoft.Xna.Framework.Vector3(this.backImage.width / 2,this.backImage.height / 2,0) );
					Sprite2D.end();
					EffectManager.paint();
					GameManager.lowVertexEffectManager.end();
					Sprite2D.begin( 1 );
					for( int i = 0 ; i < this.tama_isUse.Length ; i++ )
					{
						if( this.tama_isUse[ i ] )
						{
							this.lightImage.scale( this.tama_scale[ i ] );
							this.lightImage.draw( new Microsoft.Xna.Framework.Vector3(this.tama_posX[ i ],this.tama_posY[ i ],0) );
							this.hilightImage.scale( this.tama_scale[ i ] );
							this.hilightImage.alpha( (byte)this.tama_alpha[ i ] );
							this.hilightImage.draw( new Microsoft.Xna.Framework.Vector3(this.tama_posX[ i ],this.tama_posY[ i ],0) );
						}
					}
					this.hilightImage.scale( this.whiteScale );
					this.hilightImage.alpha( (byte)this.whiteAlpha );
					this.hilightImage.draw( new Microsoft.Xna.Framework.Vector3(this.backImage.width / 2,this.backImage.height / 2,0) );
					if( this.title2GO.iVal[ 5 ] == 1 && this.shakeGO.movingFlag == true )
					{
						this.title2GO.image.draw( new Microsoft.Xna.Framework.Vector3(this.title2GO.pos.X - this.shakeGO.pos.X,this.title2GO.pos.Y - this.shakeGO.pos.Y,0) );
					}
					else
					{
						this.title2GO.image.draw( new Microsoft.Xna.Framework.Vector3(this.title2GO.pos.X,this.title2GO.pos.Y,0) );
					}
					GameObjectInfo[] go =
									{
										this.titleKimiGO , this.titleGaGO ,
										this.titleMiGO , this.titleTaGO ,
										this.titleHikariGO ,
									};
					for( int i = 0 ; i < go.Length ; i++ )
					{
						if( go[ i ].iVal[ 5 ] == 1 && this.shakeGO.movingFlag == true )
						{
							go[ i ].image.draw( new Microsoft.Xna.Framework.Vector3(go[ i ].pos.X + this.shakeGO.pos.X,go[ i ].pos.Y + this.shakeGO.pos.Y,0) );
						}
						else
						{
							go[ i ].image.draw( new Microsoft.Xna.Framework.Vector3(go[ i ].pos.X,go[ i ].pos.Y,0) );
						}
					}
					// Menu rows sit 37 pixels apart from y 340, the same spacing as the highlight
					// bar in the menu phase.
					GameManager.drawString( "Start" ,
						GameManager.screenWidth / 2 , 340 , 255 , 255 , 255 , this.menuAlpha , 1.5F , GameManager.CENTER );
					GameManager.drawString( "Practice" ,
						GameManager.screenWidth / 2 , 340 + 37 , 255 , 255 , 255 , this.menuAlpha , 1.5F , GameManager.CENTER );
					GameManager.drawString( "Replay" ,
						GameManager.screenWidth / 2 , 340 + 37 * 2 , 255 , 255 , 255 , this.menuAlpha , 1.5F , GameManager.CENTER );
					GameManager.drawString( "Ranking" ,
						GameManager.screenWidth / 2 , 340 + 37 * 3 , 255 , 255 , 255 , this.menuAlpha , 1.5F , GameManager.CENTER );
					GameManager.drawString( "Manual" ,
						GameManager.screenWidth / 2 , 340 + 37 * 4 , 255 , 255 , 255 , this.menuAlpha , 1.5F , GameManager.CENTER );
					GameManager.drawString( "Config" ,
						GameManager.screenWidth / 2 , 340 + 37 * 5 , 255 , 255 , 255 , this.menuAlpha , 1.5F , GameManager.CENTER );
					GameManager.drawString( "Exit" ,
						GameManager.screenWidth / 2 , 340 + 37 * 6 , 255 , 255 , 255 , this.menuAlpha , 1.5F , GameManager.CENTER );
				}
			}
			else
			{
				// bgimage
				this.backImage.draw( new Microsoft.Xna.Framework.Vector3(this.backImage.width / 2,this.backImage.height / 2,0) );
				// Particles and glow are drawn only on the main menu. Submenus draw their overlay
				// above the title pieces and menu, which are always drawn.
				if( this.mode == TITLE )
				{
					// tama
					for( int i = 0 ; i < this.tama_isUse.Length ; i++ )
					{
						if( this.tama_isUse[ i ] )
						{
							// The five stored trail positions are passed to blur before each
							// particle draw.
							this.lightImage.blur( this.tama_oldPos[ i ] , 5 );
							this.lightImage.scale( this.tama_scale[ i ] );
							this.lightImage.draw( new Microsoft.Xna.Framework.Vector3(this.tama_posX[ i ],this.tama_posY[ i ],0) );
							this.hilightImage.blur( this.tama_oldPos[ i ] , 5 );
							this.hilightImage.scale( this.tama_scale[ i ] );
							this.hilightImage.alpha( (byte)this.tama_alpha[ i ] );
							this.hilightImage.draw( new Microsoft.Xna.Framework.Vector3(this.tama_posX[ i ],this.tama_posY[ i ],0) );
						}
					}
					// hilight
					this.hilightImage.blur( null , 0 );
					this.hilightImage.scale( this.whiteScale );
					this.hilightImage.alpha( (byte)this.whiteAlpha );
					this.hilightImage.draw( new Microsoft.Xna.Framework.Vector3(this.backImage.width / 2,this.backImage.height / 2,0) );
				}
				// title
				this.title2GO.image.draw( new Microsoft.Xna.Framework.Vector3(this.title2GO.iVal[ 0 ],this.title2GO.iVal[ 1 ],0) );
				this.titleKimiGO.image.draw( new Microsoft.Xna.Framework.Vector3(this.titleKimiGO.iVal[ 0 ],this.titleKimiGO.iVal[ 1 ],0) );
				this.titleGaGO.image.draw( new Microsoft.Xna.Framework.Vector3(this.titleGaGO.iVal[ 0 ],this.titleGaGO.iVal[ 1 ],0) );
				this.titleMiGO.image.draw( new Microsoft.Xna.Framework.Vector3(this.titleMiGO.iVal[ 0 ],this.titleMiGO.iVal[ 1 ],0) );
				this.titleTaGO.image.draw( new Microsoft.Xna.Framework.Vector3(this.titleTaGO.iVal[ 0 ],this.titleTaGO.iVal[ 1 ],0) );
				this.titleHikariGO.image.draw( new Microsoft.Xna.Framework.Vector3(this.titleHikariGO.iVal[ 0 ],this.titleHikariGO.iVal[ 1 ],0) );
				// select
				Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
									GameManager.screenWidth / 2 , 340 + 37 * this.selectIndex ,
									0 , 0 , GameManager.screenWidth , 37 ,
									255 , 0 , 0 , 150 );
				// menu
				GameManager.drawString( "Start" ,
					GameManager.screenWidth / 2 , 340 , 255 , 255 , 255 , 255 , 1.5F , GameManager.CENTER );
				GameManager.drawString( "Practice" ,
					GameManager.screenWidth / 2 , 340 + 37 , 255 , 255 , 255 , 255 , 1.5F , GameManager.CENTER );
				GameManager.drawString( "Replay" ,
					GameManager.screenWidth / 2 , 340 + 37 * 2 , 255 , 255 , 255 , 255 , 1.5F , GameManager.CENTER );
				GameManager.drawString( "Ranking" ,
					GameManager.screenWidth / 2 , 340 + 37 * 3 , 255 , 255 , 255 , 255 , 1.5F , GameManager.CENTER );
				GameManager.drawString( "Manual" ,
					GameManager.screenWidth / 2 , 340 + 37 * 4 , 255 , 255 , 255 , 255 , 1.5F , GameManager.CENTER );
				GameManager.drawString( "Config" ,
					GameManager.screenWidth / 2 , 340 + 37 * 5 , 255 , 255 , 255 , 255 , 1.5F , GameManager.CENTER );
				GameManager.drawString( "Exit" ,
					GameManager.screenWidth / 2 , 340 + 37 * 6 , 255 , 255 , 255 , 255 , 1.5F , GameManager.CENTER );
				// Version label, right-aligned in the bottom-right corner.
				GameManager.drawString( "Ver.1.0.4" ,
					790 , 590 , 255 , 255 , 255 , 255 , 1F , GameManager.RIGHT );

				// subMenu
				if( this.mode == CONFIG )
				{
					// Overlay alpha: on entry it is min(changeEffect, 180); on exit it is 180 -
					// changeEffect. Example: exiting at changeEffect 150 gives 30, and at 165
					// action has already switched back to TITLE.
					if( this.changeInFlag )
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( this.changeEffect > ( 180 - 0 ) ? 180 - 0 : this.changeEffect ) );
					}
					else
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( 180 - 0 - this.changeEffect ) );
					}

					// Contents appear only when fully faded in. Starting a fade-out sets
					// changeEffect to 0, which hides them at once.
					if( this.changeEffect >= ( 180 - 0 ) )
					{
						// Bar at y = 50 + 40 * row. Binding rows 2 to 6 land at 130 to 290, reset
						// (row 7) at 330 and exit (row 8) at 370, matching the labels below.
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , 50 + 40 * this.configSelectIndex ,
							0 , 0 , GameManager.screenWidth , 40 - 2 ,
							255 , 0 , 0 , 150 );

						GameManager.drawString( "Screen Mode" ,
							50 , 50 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						// The active choice of each toggle is drawn at 255 and the other at 80.
						byte r , g , b;
						if( ShootingInfo.saveInfo.windowMode )
						{
							r = g = b = 255;
						}
						else
						{
							r = g = b = 80;
						}
						GameManager.drawString( "Window" ,
							380 , 50 , r , g , b , 255 ,
							1.5F , GameManager.LEFT );
						if( !ShootingInfo.saveInfo.windowMode )
						{
							r = g = b = 255;
						}
						else
						{
							r = g = b = 80;
						}
						GameManager.drawString( "FullScreen" ,
							530 , 50 , r , g , b , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Boss Talk" ,
							50 , 90 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						if( ShootingInfo.saveInfo.bossTalk )
						{
							r = g = b = 255;
						}
						else
						{
							r = g = b = 80;
						}
						GameManager.drawString( "On" ,
							380 , 90 , r , g , b , 255 ,
							1.5F , GameManager.LEFT );
						if( !ShootingInfo.saveInfo.bossTalk )
						{
							r = g = b = 255;
						}
						else
						{
							r = g = b = 80;
						}
						GameManager.drawString( "Off" ,
							530 , 90 , r , g , b , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Key Config" ,
							50 , 130 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Shot1" ,
							380 , 130 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						// Buttons are stored zero-based and shown one-based; stored 0 is shown as
						// "Button_1".
						GameManager.drawString( "Button_" + ( ShootingInfo.saveInfo.keyConfigB1 + 1 ) ,
							530 , 130 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Shot2" ,
							380 , 130 + 40 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Button_" + ( ShootingInfo.saveInfo.keyConfigB2 + 1 ) ,
							530 , 130 + 40 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Magic" ,
							380 , 130 + 40 * 2 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Button_" + ( ShootingInfo.saveInfo.keyConfigB3 + 1 ) ,
							530 , 130 + 40 * 2 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Bomb" ,
							380 , 130 + 40 * 3 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Button_" + ( ShootingInfo.saveInfo.keyConfigB4 + 1 ) ,
							530 , 130 + 40 * 3 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Pause" ,
							380 , 130 + 40 * 4 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Button_" + ( ShootingInfo.saveInfo.keyConfigB5 + 1 ) ,
							530 , 130 + 40 * 4 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Setting Reset" ,
							50 , 130 + 40 * 5 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Exit" ,
							50 , 130 + 40 * 6 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						// Help image for the selected row. Row 8 (exit) shows none.
						if( this.configSelectIndex == 0 )
						{
							Sprite2D.drawImage( GameImageSourceMap.sub.get( "configMsg1" ).image ,
								780 - GameImageSourceMap.sub.get( "configMsg1" ).width / 2 , 580 );
						}
						else if( this.configSelectIndex == 1 )
						{
							Sprite2D.drawImage( GameImageSourceMap.sub.get( "configMsg2" ).image ,
								780 - GameImageSourceMap.sub.get( "configMsg2" ).width / 2 , 580 );
						}
						else if( this.configSelectIndex >= 2 && this.configSelectIndex <= 6 )
						{
							Sprite2D.drawImage( GameImageSourceMap.sub.get( "configMsg3" ).image ,
								780 - GameImageSourceMap.sub.get( "configMsg3" ).width / 2 , 580 );
						}
						else if( this.configSelectIndex == 7 )
						{
							Sprite2D.drawImage( GameImageSourceMap.sub.get( "configMsg4" ).image ,
								780 - GameImageSourceMap.sub.get( "configMsg4" ).width / 2 , 580 );
						}
					}
				}
				else if( this.mode == START )
				{
					if( this.changeInFlag )
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( this.changeEffect > ( 180 - 0 ) ? 180 - 0 : this.changeEffect ) );
					}
					else
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( 180 - 0 - this.changeEffect ) );
					}
					// Highlight rows are 40 apart from y 50, matching TYPE A, TYPE B and Back.
					if( this.changeEffect >= ( 180 - 0 ) )
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , 50 + 40 * this.configSelectIndex ,
							0 , 0 , GameManager.screenWidth , 40 - 2 ,
							255 , 0 , 0 , 150 );

						GameManager.drawString( "TYPE A" ,
							50 , 50 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "TYPE B" ,
							50 , 90 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );
						GameManager.drawString( "Back" ,
							50 , 130 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.LEFT );

						const float DEST = 450;
						// The description slides in from the right. Example: playerSelectPos 40
						// gives x = 450 + 60 * 2.5 = 600 and alpha 2.55 * 40 = 102; at 100 it
						// gives x = 450 and alpha 255.
						float x = DEST + ( 100 - (float)this.playerSelectPos ) * 2.5F;
						byte alpha = (byte)( this.playerSelectPos == 100 ? 255 : 2.55F * this.playerSelectPos );

						if( this.configSelectIndex == 0 )
						{
							// Adding half the width and height to the centre position puts the
							// image's top-left corner at (x, 160).
							Sprite2D.drawImage( GameImageSourceMap.sub.get( "type_select_msg_a" ).image ,
								x + GameImageSourceMap.sub.get( "type_select_msg_a" ).width / 2 ,
								160 + GameImageSourceMap.sub.get( "type_select_msg_a" ).height / 2 ,
								0 , 0 , GameImageSourceMap.sub.get( "type_select_msg_a" ).width , GameImageSourceMap.sub.get( "type_select_msg_a" ).height ,
								255 , 255 , 255 , alpha );
						}
						else if( this.configSelectIndex == 1 )
						{
							Sprite2D.drawImage( GameImageSourceMap.sub.get( "type_select_msg_b" ).image ,
								x + GameImageSourceMap.sub.get( "type_select_msg_b" ).width / 2 ,
								160 + GameImageSourceMap.sub.get( "type_select_msg_b" ).height / 2 ,
								0 , 0 , GameImageSourceMap.sub.get( "type_select_msg_b" ).width , GameImageSourceMap.sub.get( "type_select_msg_b" ).height ,
								255 , 255 , 255 , alpha );
						}
					}
				}
				else if( this.mode == RANKING )
				{
					if( this.changeInFlag )
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( this.changeEffect > ( 180 - 0 ) ? 180 - 0 : this.changeEffect ) );
					}
					else
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( 180 - 0 - this.changeEffect ) );
					}
					if( this.changeEffect >= ( 180 - 0 ) )
					{
						GameManager.drawString( "RANKING" ,
							400 , 50 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.CENTER );
						GameManager.drawString( "Rank   Name       Score        Element    Stage" ,
							400 , 100 , 255 , 255 , 255 , 255 ,
							1F , GameManager.CENTER );
						// One line per entry in hiScoreName. hiStage 6 is shown as "ALL";
						// otherwise the stage number is shown. Score and element value are
						// zero-padded to 13 digits.
						for( int i = 0 ; i < ShootingInfo.saveInfo.hiScoreName.Length ; i++ )
						{
							if( ShootingInfo.saveInfo.hiStage[ i ] == 6 )
							{
								GameManager.drawString( " " + string.Format( "{0:D2}" , i + 1 ) + "  " + ShootingInfo.saveInfo.hiScoreName[ i ] + " " + string.Format( "{0:D13}" , ShootingInfo.saveInfo.hiScore[ i ] ) + " " + string.Format( "{0:D13}" , ShootingInfo.saveInfo.hiElementPow[ i ] ) + "  ALL " ,
									400 , 130 + 40 * i , 255 , 255 , 255 , 255 ,
									1F , GameManager.CENTER );
							}
							else
							{
								GameManager.drawString( " " + string.Format( "{0:D2}" , i + 1 ) + "  " + ShootingInfo.saveInfo.hiScoreName[ i ] + " " + string.Format( "{0:D13}" , ShootingInfo.saveInfo.hiScore[ i ] ) + " " + string.Format( "{0:D13}" , ShootingInfo.saveInfo.hiElementPow[ i ] ) + "   " + ShootingInfo.saveInfo.hiStage[ i ] + "  " ,
									400 , 130 + 40 * i , 255 , 255 , 255 , 255 ,
									1F , GameManager.CENTER );
							}
						}
						GameManager.drawString( "PUSH BUTTON to TITLE" ,
							400 , 560 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.CENTER );
					}
				}
				else if( this.mode == PRACTICE )
				{
					if( this.changeInFlag )
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( this.changeEffect > ( 180 - 0 ) ? 180 - 0 : this.changeEffect ) );
					}
					else
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( 180 - 0 - this.changeEffect ) );
					}
					// The row highlight appears only once alpha is full, which is also when action
					// starts reading input.
					if( this.alpha == 255 )
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
						GameManager.screenWidth / 2 , 170 + 50 * this.configSelectIndex ,
						0 , 0 , GameManager.screenWidth , 50 - 12 ,
						255 , 0 , 0 , 150 );
					}
					GameManager.drawString( "Select Practice Stage" ,
						400 , 50 , 255 , 255 , 255 , this.alpha ,
						1.5F , GameManager.CENTER );
					GameManager.drawString( "Element" ,
						470 , 120 , 255 , 255 , 255 , this.alpha ,
						1.5F , GameManager.CENTER );
					GameManager.drawString( "Level" ,
						470 + 255 , 120 , 255 , 255 , 255 , this.alpha ,
						1.5F , GameManager.CENTER );
					for( int i = 0 ; i < 5 ; i++ )
					{
				        byte color;
						// Same unlock test as the stage selection in action: row i is bright when
						// maxClearStage > i - 1.
						if( ShootingInfo.saveInfo.maxClearStage > i - 1 )
						{
							color = 255;
						}
						else
						{
							color = 80;
						}
						GameManager.drawString( "Stage " + ( i + 1 ) ,
							50 , 170 + 50 * i , color , color , color , this.alpha ,
							1.5F , GameManager.LEFT );
						// Row 0 always shows 0. Rows 1 to 4 show practiceElementPow[i - 1].
						GameManager.drawString( string.Format( "{0:D13}" , ( i == 0 ) ? 0 : ShootingInfo.practiceElementPow[ i - 1 ] ) ,
							350 , 170 + 50 * i , color , color , color , this.alpha ,
							1.5F , GameManager.LEFT );
					    // Level is 1 plus the number of the first four thresholds in
					    // Player.levelupElement[3] that the value reaches, giving 1 to 5. Example:
					    // a value past exactly two thresholds shows 3. Row 0 is always 1.
					    int stage = 1;
						if( i != 0 )
						{
							for( int j = 0 ; j < 4 ; j++ )
							{
								if( Player.levelupElement[ 3 ][ j ] <= ShootingInfo.practiceElementPow[ i - 1 ] )
								{
									stage++;
								}
							}
						}
						GameManager.drawString( string.Format( "{0:D1}" , stage ) ,
							470 + 250 , 170 + 50 * i , color , color , color , this.alpha ,
							1.5F , GameManager.LEFT );
						// Arrows are dimmed at the limits: "<" at 0 and ">" at the saved best. Row
						// 0 has both dimmed because it cannot be adjusted.
						if( i != 0 )
						{
							if( ShootingInfo.practiceElementPow[ i - 1 ] == 0 )
							{
								color = 80;
							}
							else
							{
								color = 255;
							}
							GameManager.drawString( "<" ,
								300 , 170 + 50 * i , color , color , color , this.alpha ,
								1.5F , GameManager.LEFT );
							if( ShootingInfo.practiceElementPow[ i - 1 ] == ShootingInfo.saveInfo.maxClearElementPow[ i - 1 ] )
							{
								color = 80;
							}
							else
							{
								color = 255;
							}
							GameManager.drawString( ">" ,
								300 + 330 , 170 + 50 * i , color , color , color , this.alpha ,
								1.5F , GameManager.LEFT );
						}
						else
						{
							color = 80;
							GameManager.drawString( "<" ,
								300 , 170 + 50 * i , color , color , color , this.alpha ,
								1.5F , GameManager.LEFT );
							GameManager.drawString( ">" ,
								300 + 330 , 170 + 50 * i , color , color , color , this.alpha ,
								1.5F , GameManager.LEFT );
						}
					}
					GameManager.drawString( "Back" ,
						50 , 420 , 255 , 255 , 255 , this.alpha ,
						1.5F , GameManager.LEFT );
				}
				else if( this.mode == REPLAY )
				{
					if( this.changeInFlag )
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( this.changeEffect > ( 180 - 0 ) ? 180 - 0 : this.changeEffect ) );
					}
					else
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( 180 - 0 - this.changeEffect ) );
					}

					// Bar at y = 130 + 40 * row. Row 10 lines up with the BACK line at 130 + 40 *
					// 10.
					if( this.alpha == 255 )
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
						GameManager.screenWidth / 2 , 130 + 40 * this.configSelectIndex ,
						0 , 0 , GameManager.screenWidth , 40 - 2 ,
						255 , 0 , 0 , 150 );
					}
					GameManager.drawString( "Select Replay" ,
						400 , 50 , 255 , 255 , 255 , this.alpha ,
						1.5F , GameManager.CENTER );
					GameManager.drawString( "No         Name            Timestamp      Type Stage" ,
						400 , 100 , 255 , 255 , 255 , this.alpha ,
						1F , GameManager.CENTER );
					for( int i = 0 ; i < 10 ; i++ )
					{
						// Index data covers slots 0 to 99 through page * 10 + i. Its use flag
						// decides between the replay line and the NO DATA line.
						int replayIndex = i + replayPage * 10;
						if( ShootingInfo.replayIndexData[ replayIndex ].use )
						{
							// Player type letter: TYPE_A gives "A", TYPE_B gives "B", and anything
							// else gives "C".
							String p = ( ShootingInfo.replayIndexData[ replayIndex ].playerType == ShootingInfo.TYPE_A ) ? "A" : ( ShootingInfo.replayIndexData[ replayIndex ].playerType == ShootingInfo.TYPE_B ) ? "B" : "C";
							String s;
							if( ShootingInfo.replayIndexData[ replayIndex ].placticeFlag )
							{
								s = "Pr " + ShootingInfo.replayIndexData[ replayIndex ].stage;
							}
							else
							{
								// A normal run that reached stage 6 is shown as " ALL". Practice
								// runs show "Pr" and their stage.
								s = ( ShootingInfo.replayIndexData[ replayIndex ].stage == 6 ) ? " ALL" : "St " + ShootingInfo.replayIndexData[ replayIndex ].stage;
							}
							GameManager.drawString( string.Format( "{0:D2}" , replayIndex ) + "   " + ShootingInfo.replayIndexData[ replayIndex ].name + " " + ShootingInfo.replayIndexData[ replayIndex ].timestamp + "   " + p + "   " + s ,
								400 , 130 + 40 * i , 255 , 255 , 255 , this.alpha ,
								1F , GameManager.CENTER );
						}
						else
						{
							GameManager.drawString( string.Format( "{0:D2}" , replayIndex ) + "   NO DATA          ----/--/-- --:--:--           " ,
								400 , 130 + 40 * i , 255 , 255 , 255 , this.alpha ,
								1F , GameManager.CENTER );
						}
					}
					GameManager.drawString( "BACK                                                " ,
						400 , 130 + 40 * 10 , 255 , 255 , 255 , this.alpha ,
						1F , GameManager.CENTER );
					GameManager.drawString( "                                        < Page " + string.Format( "{0:D2}" , replayPage + 1 ) + " >" ,
						400 , 130 + 40 * 11 , 255 , 255 , 255 , this.alpha ,
						1F , GameManager.CENTER );
				}
				else if( mode == REPLAY_STAGE )
				{
					// Overlay alpha comes from changeEffect, capped at 180. This mode never
					// changes it.
					Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
						GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
						0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
						0 , 0 , 0 , (byte)( this.changeEffect > ( 180 - 0 ) ? 180 - 0 : this.changeEffect ) );

					GameManager.drawString( "Select Replay Stage" ,
						400 , 220 , 255 , 255 , 255 , this.alpha ,
						1.5F , GameManager.CENTER );
					GameManager.drawString( "No         Name            Timestamp      Type Stage" ,
						400 , 260 , 255 , 255 , 255 , this.alpha ,
						1F , GameManager.CENTER );
					String p = ( ShootingInfo.replayData.playerType == ShootingInfo.TYPE_A ) ? "A" : ( ShootingInfo.replayData.playerType == ShootingInfo.TYPE_B ) ? "B" : "C";
					String s;
					if( ShootingInfo.replayData.placticeFlag )
					{
						s = "Pr " + ShootingInfo.replayData.reachStage;
					}
					else
					{
						s = ( ShootingInfo.replayData.reachStage == 6 ) ? " ALL" : "St " + ShootingInfo.replayData.reachStage;
					}
					GameManager.drawString( string.Format( "{0:D2}" , this.replayNo ) + "   " + ShootingInfo.replayData.name + " " + ShootingInfo.replayData.timestamp + "   " + p + "   " + s ,
						400 , 290 , 255 , 255 , 255 , this.alpha ,
						1F , GameManager.CENTER );
					// Bar at y = 340 + 40 * stageSelectIndex. Back (row 5) lands at 540, the y
					// used for the Back label.
					Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
						GameManager.screenWidth / 2 , 340 + 40 * this.stageSelectIndex ,
						0 , 0 , GameManager.screenWidth , 40 - 2 ,
						255 , 0 , 0 , 150 );

					// Playable stages are drawn bright using the same test action uses to accept
					// them. Other stages are dimmed to 80.
					for( int i = 0 ; i < 5 ; i++ )
					{
							if( ( ShootingInfo.replayData.placticeFlag && i + 1 == ShootingInfo.replayData.reachStage ) ||
								( !ShootingInfo.replayData.placticeFlag && i + 1 <= ShootingInfo.replayData.reachStage )
							)
							{
								GameManager.drawString( "Stage " + ( i + 1 ) ,
									100 , 340 + 40 * i , 255 , 255 , 255 , this.alpha ,
									1.5F , GameManager.LEFT );
							}
							else
							{
								GameManager.drawString( "Stage " + ( i + 1 ) ,
									100 , 340 + 40 * i , 80 , 80 , 80 , this.alpha ,
									1.5F , GameManager.LEFT );
							}
					}
					GameManager.drawString( "Back" ,
						100 , 570 - 30 , 255 , 255 , 255 , this.alpha ,
						1.5F , GameManager.LEFT );
				}
				else if( this.mode == MANUAL )
				{
					if( this.changeInFlag )
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( this.changeEffect > ( 180 - 0 ) ? 180 - 0 : this.changeEffect ) );
					}
					else
					{
						Sprite2D.drawImage( GameImageSourceMap.master.get( "masterWhite" ).image ,
							GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
							0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
							0 , 0 , 0 , (byte)( 180 - 0 - this.changeEffect ) );
					}
					if( this.changeEffect >= ( 180 - 0 ) )
					{
						float nowPos = 0;
						byte nowAlpha = 0;
						float befPos = 0;
						byte befAlpha = 0;
						// While idle, only the current page is shown, centred at x 400 and fully
						// opaque.
						if( this.manualAnimeCount == -1 )
						{
							befAlpha = 0;
							nowAlpha = 255;
							nowPos = 400;
						}
						else
						{
							// Over 20 frames the new page fades in and slides 200 pixels to the
							// centre while the old one slides the same way and fades out. Example:
							// frame 10 of a "next" turn puts the new page at 500 and the old at
							// 300, each at alpha about 127.
							const float FREAM = 20;
							nowAlpha = (byte)System.Math.Min( 255 , manualAnimeCount * 255 / FREAM );
							befAlpha = (byte)( 255 - System.Math.Min( 255 , manualAnimeCount * 255 / FREAM ) );
							const float DEST = 200;
							float pos = DEST * manualAnimeCount / FREAM;
							if( manualNext )
							{
								nowPos = 400 + DEST - pos;
								befPos = 400 - pos;
							}
							else
							{
								nowPos = 400 - DEST + pos;
								befPos = 400 + pos;
							}
							// Same index happens on entry, where both are 0 and the count starts
							// at 0. The first page then just fades in at the centre, with no
							// second image.
							if( this.manualNowIndex == this.manualBefIndex )
							{
								befAlpha = 0;
								nowPos = 400;
							}
						}
						Sprite2D.drawImage( GameImageSourceMap.sub.get( this.manualList[ this.manualNowIndex ] ).image ,
							nowPos ,
							280 ,
							0 , 0 , 700 , 500 ,
							255 , 255 , 255 , nowAlpha );
						Sprite2D.drawImage( GameImageSourceMap.sub.get( this.manualList[ this.manualBefIndex ] ).image ,
							befPos ,
							280 ,
							0 , 0 , 700 , 500 ,
							255 , 255 , 255 , befAlpha );

						GameManager.drawString( "PUSH BUTTON to TITLE" ,
							400 , 590 - 20 , 255 , 255 , 255 , 255 ,
							1.5F , GameManager.CENTER );
						GameManager.drawString( "< Page Back" ,
							10 , 20 , 255 , 255 , 255 , 255 ,
							1F , GameManager.LEFT );
						GameManager.drawString( "Page Next >" ,
							800 - 10 , 20 , 255 , 255 , 255 , 255 ,
							1F , GameManager.RIGHT );
					}
				}
			}
			// Closes the sprite batch that was reopened after the effect pass.
			Sprite2D.end();
		}

		/// <summary>
		/// Releases images, movers, game objects, the sub image sources registered in init, sounds,
		/// and all six effect managers. init must run again before this canvas can be used.
		/// </summary>
		public override void destroy()
		{
			GameImage.disposeAll();
			MoverInfo.disposeAll();
			GameObjectManager.disposeAll();
			GameImageSourceMap.sub.clear();
			SoundManager.dispose();
		    GameManager.lowVertexEffectManager.dispose();
		    GameManager.lowBloomVertexEffectManager.dispose();
		    GameManager.outsideEffectManager.dispose();
		    GameManager.backgroundEffectManager.dispose();
		    GameManager.highVertexEffectManager.dispose();
		    GameManager.easyVertexEffectManager.dispose();
		}

		/// <summary>
		/// Binds a slot to a pad button and keeps the five bindings distinct. A slot that already
		/// used the button moves to the smallest button number in use by none. Example: [0,1,2,3,4]
		/// with slot 0 set to 2 gives [2,1,2,3,4], and slot 2 then gets 0, giving [2,1,0,3,4].
		/// </summary>
		private void setKeyConfig( int settingIndex , int key )
		{
			// Works on a local copy and writes all five values back at the end.
			int[] keyConfig =
							{
								ShootingInfo.saveInfo.keyConfigB1 ,
								ShootingInfo.saveInfo.keyConfigB2 ,
								ShootingInfo.saveInfo.keyConfigB3 ,
								ShootingInfo.saveInfo.keyConfigB4 ,
								ShootingInfo.saveInfo.keyConfigB5 ,
							};
			keyConfig[ settingIndex ] = key;
			// Only the first clash is resolved. If the bindings were distinct before the call, at
			// most one clash can exist.
			for( int i = 0 ; i < keyConfig.Length ; i++ )
			{
				if( keyConfig[ i ] == key && i != settingIndex )
				{
					int newKeyIndex = 0;
					// Counts up from 0 until a number is found that no slot uses. With five slots
					// this ends by 5 at the latest.
					while( true )
					{
						bool exist = false;
						for( int j = 0 ; j < keyConfig.Length ; j++ )
						{
							if( keyConfig[ j ] == newKeyIndex )
							{
								exist = true;
								break;
							}
						}
						if( exist )
						{
							newKeyIndex++;
						}
						else
						{
							break;
						}
					}
					keyConfig[ i ] = newKeyIndex;
					break;
				}
			}
			ShootingInfo.saveInfo.keyConfigB1 = keyConfig[ 0 ];
			ShootingInfo.saveInfo.keyConfigB2 = keyConfig[ 1 ];
			ShootingInfo.saveInfo.keyConfigB3 = keyConfig[ 2 ];
			ShootingInfo.saveInfo.keyConfigB4 = keyConfig[ 3 ];
			ShootingInfo.saveInfo.keyConfigB5 = keyConfig[ 4 ];
		}
	}
}
