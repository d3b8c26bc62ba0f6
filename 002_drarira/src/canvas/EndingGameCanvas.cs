using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using drarira.graphics;
using drarira.image;
using drarira.input;
using drarira.manager;
using drarira.shooting_info;
using drarira.sound;

namespace drarira.canvas
{
	/// <summary>
	/// The end of a full run, after stage 5. The ending screen stays until a button; then the
	/// game-over menus of ShootingGameCanvas save the replay and enter a ranking name, and the
	/// game goes back to the title.
	/// </summary>
	public class EndingGameCanvas : ShootingGameCanvas
	{
		/// <summary>True while the ending screen is shown.</summary>
		private bool endingFlag;

		public override void init( ContentManager content )
		{
			// A full clear counts as stage 6, which the ranking and the replay list show as "ALL".
			ShootingInfo.stage++;

			GameImageSourceMap.sub.add( "ending",
								 new GameImageSource( content.Load<Texture2D>( "ending" ) ,
													 0 , 0 , 800 , 600 )
			);

			this.endingFlag = true;
			this.pauseFlag = false;
			this.resumeFlag = false;
			this.gameOverCount = 0;
			this.gameOverDemoCount = 0;
		}

		public override void initSound()
		{
			SoundManager.init( "Ending" );
		}

		public override void action()
		{
			if ( this.endingFlag == true )
			{
				if ( InputManager.inputInfo.b1Type == true || InputManager.inputInfo.b5Type == true )
				{
					SoundManager.playSE( "cursorSelectExe", true );
					tweet();

					// The game-over menu opens at the replay slot list.
					this.endingFlag = false;
					this.gameOverCount = 1;
					this.gameOverMode = 1;
					this.replayPage = 0;
					this.pauseAlpha = 0;
					this.pauseAlpha2 = 0;
					this.menuSelectIndex = 0;
				}
				return;
			}

			if ( this.gameOverDemoCount != 0 )
			{
				// "Game Over" is shown until the count ends or button 1 or 5, then the title.
				this.gameOverCount = 0;
				this.gameOverDemoCount--;
				if ( this.gameOverDemoCount == 1 || InputManager.inputInfo.b1Type == true || InputManager.inputInfo.b5Type == true )
				{
					this.gameOverDemoCount = 0;
					GameManager.next( new TitleGameCanvas(), "" );
				}
				return;
			}

			// Back from the replay slot list (saved or not): the ranking name entry when the score
			// ranks, else the end of the game, as the menu's "Game Over" item does.
			if ( this.gameOverMode == 0 && this.resumeFlag == false )
				gameOver();

			base.action();
		}

		/// <summary>
		/// Posts the clear result when "tweet clear results" is on and a token is stored. A failed
		/// post does not stop the game.
		/// </summary>
		private void tweet()
		{
			if ( GameManager.useTweet == false || GameManager.twetterAccessToken == "" )
				return;
			try
			{
				twetter.Auth auth = new twetter.Auth( "YOUR_CONSUMER_KEY", "YOUR_CONSUMER_SECRET",
							GameManager.twetterAccessToken, GameManager.twetterAccessTokenSecret, "", "" );
				Dictionary<string, string> body = new Dictionary<string, string>();
				body.Add( "status", auth.UrlEncode( "ALL CLEAR  SCORE : " + ShootingInfo.score + "  ELEMENT : " + ShootingInfo.elementPow ) );
				auth.Post( "https://api.twitter.com/1.1/statuses/update.json", body );
			}
			catch ( Exception )
			{
			}
		}

		public override void paint()
		{
			Sprite2D.begin( 1 );
			Sprite2D.drawImage( GameImageSourceMap.sub.get( "ending" ).image ,
				GameManager.screenWidth / 2 , GameManager.screenHeight / 2 ,
				0 , 0 , GameManager.screenWidth , GameManager.screenHeight ,
				255 , 255 , 255 , 255 );
			if ( this.endingFlag == true )
			{
				GameManager.drawString( "ALL CLEAR", GameManager.screenWidth / 2, 200, 255, 255, 255, 255, 2, 1 );
				GameManager.drawString( "SCORE  " + ShootingInfo.score, GameManager.screenWidth / 2, 300, 255, 255, 255, 255, 1.5f, 1 );
				GameManager.drawString( "ELEMENT  " + ShootingInfo.elementPow, GameManager.screenWidth / 2, 340, 255, 255, 255, 255, 1.5f, 1 );
				GameManager.drawString( "PUSH BUTTON", GameManager.screenWidth / 2, 460, 255, 255, 255, 255, 1, 1 );
			}
			Sprite2D.end();

			paintMenu();
		}

		public override void destroy()
		{
			GameImageSourceMap.sub.clear();
		}
	}
}
