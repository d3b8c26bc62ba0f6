/*
 * Sets up and tears down one stage of the bullet-hell canvas. init advances the shared stage
 * counter in ShootingInfo and uses the new number to pick the stage and boss scripts. It hands
 * them to GameObjectManager, builds a StageManager and resets the canvas's pause, game-over and
 * bullet-meter state. It then registers the image keys the stage draws into GameImageSourceMap.sub
 * and creates the player last. destroy releases what the static managers and effect managers hold
 * and clears the sub map, so the next init registers its keys afresh. The stage counter is not
 * touched by destroy, so each later init moves on to the following stage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using drarira.game_object;
using drarira.manager;
using drarira.image;
using drarira.shooting_info;
using drarira.stage;

namespace drarira.canvas {

    //--------------------------------------------------------------------------------------------------------------------
    //弾幕ゲームのキャンバスクラス
    //--------------------------------------------------------------------------------------------------------------------
    public partial class ShootingGameCanvas : GameCanvas {

        //============================================================
        //初期化(最初に１度だけ呼ばれる)
        //============================================================
        public override void init( ContentManager content ) {
            // Incremented before any asset name is built, so every name below uses the new value.
            // For example, a counter of 2 becomes 3; the loads then ask for stage3, boss3_1 and
            // boss3_2, and the stage branch further down takes its stage 3 case. Each call
            // advances the counter by exactly one, and nothing in this method sets it back.
            ShootingInfo.stage ++;

            // Both start as null so that a boss script which fails to load is passed on as null.
            // C# also requires them to be definitely assigned before they are used in the call
            // below.
            string[] boss1 = null;
            string[] boss2 = null;
            try {
                // The empty catch swallows any exception from this load, a missing asset included.
                // A stage with no first boss script therefore goes on with boss1 still null
                // instead of stopping init.
                boss1 = content.Load<string[]>( "boss" + ShootingInfo.stage + "_1" );
            } catch { }
            // The second boss script is loaded in its own try, separate from the first. Either one
            // can be missing without affecting the other, and a missing first script does not
            // prevent the second from loading.
            try {
                boss2 = content.Load<string[]>( "boss" + ShootingInfo.stage + "_2" );
            } catch { }

            // The stage script is loaded inline without a try, unlike the two boss scripts. A
            // missing stage asset therefore throws out of init before the StageManager is built or
            // any image is registered. The arguments go in the order stage script, first boss
            // script, second boss script.
            GameObjectManager.init(
                content.Load<string[]>( "stage" + ShootingInfo.stage ),
                boss1,
                boss2
            );

            // A new StageManager replaces whatever the static field held from an earlier stage. It
            // is stored in the field before its own init runs.
            GameObjectManager.stageManager = new StageManager();
            // It receives the same content manager and the already incremented stage number, so it
            // works on the same stage as the scripts loaded above.
            GameObjectManager.stageManager.init( ShootingInfo.stage, content );
            // This passes initFrame and list from GameObjectManager.script, so it has to stay
            // after the GameObjectManager.init call that received this stage's scripts. If it were
            // moved above that call, it would read whatever script the field held before.
            GameObjectManager.stageManager.debugSkip( GameObjectManager.script.initFrame, GameObjectManager.script.list );

            //ポーズをつける
            pauseFlag = false;
            //ポーズを解除する
            resumeFlag = false;
            //ポーズメニューではいかいいえがあるかどうか
            menuYesNoFlag = false;
            // Cleared along with the other pause-menu flags above. A new stage then starts with
            // none of them set, whatever state the previous stage ended in.
            menuYesNoChangeFlag = false;
            //ゲームオーバーの演出関係
            gameOverCount = 0;
            // Both game-over counters are zeroed here, so neither carries a count over from an
            // earlier stage.
            gameOverDemoCount = 0;

            // dot_master is one sprite sheet that is cut into many regions. In the bullet entries,
            // the first number steps 0, 20, 40, 60 for vBullet, mBullet, light and pBullet. The
            // second number steps 0, 20, 40, 60, 80 for the suffixes kaze, hi, ti, mizu and
            // hikari. Each region is 20 by 20. So vBullet_kaze is the cell at 0,0 and
            // pBullet_hikari is the cell at 60,80.
            GameImageSourceMap.sub.add( "vBullet_kaze",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    0, 0, 20, 20
                )
            );
            // ContentManager caches loaded assets by name. The repeated Load of dot_master in each
            // entry therefore returns the texture that was already loaded, instead of reading the
            // file again for every region.
            GameImageSourceMap.sub.add( "vBullet_hi",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    0, 20, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "vBullet_ti",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    0, 40, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "vBullet_mizu",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    0, 60, 20, 20
                )
            );
            // hikari is the fifth step down the first column, at 80. The column therefore runs
            // from 0 to 100 on the second coordinate.
            GameImageSourceMap.sub.add( "vBullet_hikari",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    0, 80, 20, 20
                )
            );
            // mBullet moves one cell over, to a first number of 20, and repeats the same five
            // second values. Keys that end in the same element therefore share a row across all
            // four bullet kinds.
            GameImageSourceMap.sub.add( "mBullet_kaze",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    20, 0, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "mBullet_hi",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    20, 20, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "mBullet_ti",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    20, 40, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "mBullet_mizu",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    20, 60, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "mBullet_hikari",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    20, 80, 20, 20
                )
            );
            // light is the third column, at 40, with the same element order down the column.
            GameImageSourceMap.sub.add( "light_kaze",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    40, 0, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "light_hi",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    40, 20, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "light_ti",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    40, 40, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "light_mizu",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    40, 60, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "light_hikari",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    40, 80, 20, 20
                )
            );
            // pBullet is the fourth column, at 60. This completes a four-by-five block of 20-pixel
            // cells that spans 0 to 80 on the first coordinate and 0 to 100 on the second.
            GameImageSourceMap.sub.add( "pBullet_kaze",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    60, 0, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "pBullet_hi",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    60, 20, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "pBullet_ti",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    60, 40, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "pBullet_mizu",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    60, 60, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "pBullet_hikari",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    60, 80, 20, 20
                )
            );
            // nidle lies inside the cell at 80,0 but is cut one pixel in on every side. It runs
            // from 81 to 99 on the first coordinate and from 1 to 19 on the second, which gives 18
            // by 18 instead of the usual 20 by 20.
            GameImageSourceMap.sub.add( "nidle",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    81, 1, 18, 18
                )
            );
            // bStone and sStone use the fifth column at 80 together with nidle, taking the cells
            // at 40 and 60. The cell at 80,20 is not cut by any entry here.
            GameImageSourceMap.sub.add( "bStone",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    80, 40, 20, 20
                )
            );
            GameImageSourceMap.sub.add( "sStone",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    80, 60, 20, 20
                )
            );
            // maruBullet is 25 by 25 and starts at 100,0. That is just past the end of the
            // 20-pixel columns (80 + 20 = 100), so it overlaps none of the cells above.
            GameImageSourceMap.sub.add( "maruBullet",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    100, 0, 25, 25
                )
            );
            // The enemy sprites sit lower on the sheet, starting at 270. zakoTukai and zakoHi are
            // each 40 by 40 and sit side by side at 0 and 40. The span from 80 to 120 on that row
            // is not cut by anything here.
            GameImageSourceMap.sub.add( "zakoTukai",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    0, 270, 40, 40
                )
            );
            GameImageSourceMap.sub.add( "zakoHi",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    40, 270, 40, 40
                )
            );
            // zakoSireikan is 80 by 80, twice the width of the two entries before it, and starts
            // at 120 on the same row.
            GameImageSourceMap.sub.add( "zakoSireikan",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    120, 270, 80, 80
                )
            );
            // The same key is registered again with the neighbouring 80-pixel region at 200, which
            // follows directly after the one at 120 (120 + 80 = 200). The key therefore receives
            // two regions, in left-to-right order.
            GameImageSourceMap.sub.add( "zakoSireikan",
                new GameImageSource(
                    content.Load<Texture2D>( "dot_master" ),
                    200, 270, 80, 80
                )
            );



            // From here on, each key is backed by a whole texture rather than a sheet region.
            // vb1_blue is given six textures in the order 1, 2, 3, 4, 3, 2. The sequence climbs to
            // 04 and comes back without repeating either end. Read in order and wrapped around,
            // the entries run 1-2-3-4-3-2-1-2 with no doubled texture at either turn.
            GameImageSourceMap.sub.add( "vb1_blue", new GameImageSource( content.Load<Texture2D>( "vb1_blue" ) ) );
            // The asset name without a number is the first texture of each set, and the numbered
            // names continue from 02.
            GameImageSourceMap.sub.add( "vb1_blue", new GameImageSource( content.Load<Texture2D>( "vb1_blue02" ) ) );
            GameImageSourceMap.sub.add( "vb1_blue", new GameImageSource( content.Load<Texture2D>( "vb1_blue03" ) ) );
            GameImageSourceMap.sub.add( "vb1_blue", new GameImageSource( content.Load<Texture2D>( "vb1_blue04" ) ) );
            GameImageSourceMap.sub.add( "vb1_blue", new GameImageSource( content.Load<Texture2D>( "vb1_blue03" ) ) );
            GameImageSourceMap.sub.add( "vb1_blue", new GameImageSource( content.Load<Texture2D>( "vb1_blue02" ) ) );

            // vb1_red, vb1_purple and vb1_orange follow the same six-call, up-and-back order as
            // vb1_blue. Every coloured vb1 key therefore receives six entries.
            GameImageSourceMap.sub.add( "vb1_red", new GameImageSource( content.Load<Texture2D>( "vb1_red" ) ) );
            GameImageSourceMap.sub.add( "vb1_red", new GameImageSource( content.Load<Texture2D>( "vb1_red02" ) ) );
            GameImageSourceMap.sub.add( "vb1_red", new GameImageSource( content.Load<Texture2D>( "vb1_red03" ) ) );
            GameImageSourceMap.sub.add( "vb1_red", new GameImageSource( content.Load<Texture2D>( "vb1_red04" ) ) );
            GameImageSourceMap.sub.add( "vb1_red", new GameImageSource( content.Load<Texture2D>( "vb1_red03" ) ) );
            GameImageSourceMap.sub.add( "vb1_red", new GameImageSource( content.Load<Texture2D>( "vb1_red02" ) ) );

            GameImageSourceMap.sub.add( "vb1_purple", new GameImageSource( content.Load<Texture2D>( "vb1_purple" ) ) );
            GameImageSourceMap.sub.add( "vb1_purple", new GameImageSource( content.Load<Texture2D>( "vb1_purple02" ) ) );
            GameImageSourceMap.sub.add( "vb1_purple", new GameImageSource( content.Load<Texture2D>( "vb1_purple03" ) ) );
            GameImageSourceMap.sub.add( "vb1_purple", new GameImageSource( content.Load<Texture2D>( "vb1_purple04" ) ) );
            GameImageSourceMap.sub.add( "vb1_purple", new GameImageSource( content.Load<Texture2D>( "vb1_purple03" ) ) );
            GameImageSourceMap.sub.add( "vb1_purple", new GameImageSource( content.Load<Texture2D>( "vb1_purple02" ) ) );

            GameImageSourceMap.sub.add( "vb1_orange", new GameImageSource( content.Load<Texture2D>( "vb1_orange" ) ) );
            GameImageSourceMap.sub.add( "vb1_orange", new GameImageSource( content.Load<Texture2D>( "vb1_orange02" ) ) );
            GameImageSourceMap.sub.add( "vb1_orange", new GameImageSource( content.Load<Texture2D>( "vb1_orange03" ) ) );
            GameImageSourceMap.sub.add( "vb1_orange", new GameImageSource( content.Load<Texture2D>( "vb1_orange04" ) ) );
            GameImageSourceMap.sub.add( "vb1_orange", new GameImageSource( content.Load<Texture2D>( "vb1_orange03" ) ) );
            GameImageSourceMap.sub.add( "vb1_orange", new GameImageSource( content.Load<Texture2D>( "vb1_orange02" ) ) );

            // vb1_mono gets a single texture, unlike the four coloured vb1 keys.
            GameImageSourceMap.sub.add( "vb1_mono", new GameImageSource( content.Load<Texture2D>( "vb1_mono" ) ) );


            // The vb2 sets peak at 03 instead of 04. Each one gets four calls in the order 1, 2,
            // 3, 2, with the same up-and-back pattern that leaves out both ends on the way back.
            GameImageSourceMap.sub.add( "vb2_blue", new GameImageSource( content.Load<Texture2D>( "vb2_blue" ) ) );
            GameImageSourceMap.sub.add( "vb2_blue", new GameImageSource( content.Load<Texture2D>( "vb2_blue02" ) ) );
            GameImageSourceMap.sub.add( "vb2_blue", new GameImageSource( content.Load<Texture2D>( "vb2_blue03" ) ) );
            GameImageSourceMap.sub.add( "vb2_blue", new GameImageSource( content.Load<Texture2D>( "vb2_blue02" ) ) );

            GameImageSourceMap.sub.add( "vb2_red", new GameImageSource( content.Load<Texture2D>( "vb2_red" ) ) );
            GameImageSourceMap.sub.add( "vb2_red", new GameImageSource( content.Load<Texture2D>( "vb2_red02" ) ) );
            GameImageSourceMap.sub.add( "vb2_red", new GameImageSource( content.Load<Texture2D>( "vb2_red03" ) ) );
            GameImageSourceMap.sub.add( "vb2_red", new GameImageSource( content.Load<Texture2D>( "vb2_red02" ) ) );

            GameImageSourceMap.sub.add( "vb2_purple", new GameImageSource( content.Load<Texture2D>( "vb2_purple" ) ) );
            GameImageSourceMap.sub.add( "vb2_purple", new GameImageSource( content.Load<Texture2D>( "vb2_purple02" ) ) );
            GameImageSourceMap.sub.add( "vb2_purple", new GameImageSource( content.Load<Texture2D>( "vb2_purple03" ) ) );
            GameImageSourceMap.sub.add( "vb2_purple", new GameImageSource( content.Load<Texture2D>( "vb2_purple02" ) ) );

            GameImageSourceMap.sub.add( "vb2_orange", new GameImageSource( content.Load<Texture2D>( "vb2_orange" ) ) );
            GameImageSourceMap.sub.add( "vb2_orange", new GameImageSource( content.Load<Texture2D>( "vb2_orange02" ) ) );
            GameImageSourceMap.sub.add( "vb2_orange", new GameImageSource( content.Load<Texture2D>( "vb2_orange03" ) ) );
            GameImageSourceMap.sub.add( "vb2_orange", new GameImageSource( content.Load<Texture2D>( "vb2_orange02" ) ) );

            // vb2_green has no vb1 counterpart. Like vb2_mono below it, it gets a single texture.
            GameImageSourceMap.sub.add( "vb2_green", new GameImageSource( content.Load<Texture2D>( "vb2_green" ) ) );

            GameImageSourceMap.sub.add( "vb2_mono", new GameImageSource( content.Load<Texture2D>( "vb2_mono" ) ) );


            // The three mb1 keys each get one texture, and there is no mb1_orange, unlike the vb1
            // and mb2 families.
            GameImageSourceMap.sub.add( "mb1_blue", new GameImageSource( content.Load<Texture2D>( "mb1_blue" ) ) );
            GameImageSourceMap.sub.add( "mb1_red", new GameImageSource( content.Load<Texture2D>( "mb1_red" ) ) );
            GameImageSourceMap.sub.add( "mb1_purple", new GameImageSource( content.Load<Texture2D>( "mb1_purple" ) ) );


            // mb2_blue climbs from the base texture to 09 and comes back down to 02. That is nine
            // calls going up and seven coming down, sixteen in all. The sequence again leaves out
            // a second 09 at the top and a second base texture at the end.
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue02" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue03" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue04" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue05" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue06" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue07" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue08" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue09" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue08" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue07" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue06" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue05" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue04" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue03" ) ) );
            GameImageSourceMap.sub.add( "mb2_blue", new GameImageSource( content.Load<Texture2D>( "mb2_blue02" ) ) );

            // mb2_red follows the same sixteen-call order as mb2_blue.
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red02" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red03" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red04" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red05" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red06" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red07" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red08" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red09" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red08" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red07" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red06" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red05" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red04" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red03" ) ) );
            GameImageSourceMap.sub.add( "mb2_red", new GameImageSource( content.Load<Texture2D>( "mb2_red02" ) ) );


            // mb2_purple follows the same sixteen-call order as mb2_blue and mb2_red.
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple02" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple03" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple04" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple05" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple06" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple07" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple08" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple09" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple08" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple07" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple06" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple05" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple04" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple03" ) ) );
            GameImageSourceMap.sub.add( "mb2_purple", new GameImageSource( content.Load<Texture2D>( "mb2_purple02" ) ) );

            // mb2_orange completes the four mb2 colours, each with sixteen calls in the same
            // order.
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange02" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange03" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange04" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange05" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange06" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange07" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange08" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange09" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange08" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange07" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange06" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange05" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange04" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange03" ) ) );
            GameImageSourceMap.sub.add( "mb2_orange", new GameImageSource( content.Load<Texture2D>( "mb2_orange02" ) ) );


            // The key pinkBullet is spelled differently from its asset name pink_bullet. Lookups
            // in the sub map use the key, not the asset name.
            GameImageSourceMap.sub.add( "pinkBullet", new GameImageSource( content.Load<Texture2D>( "pink_bullet" ) ) );
            // hikaru takes six textures in plain ascending order, with no return sweep as in the
            // bullet sets above.
            GameImageSourceMap.sub.add( "hikaru", new GameImageSource( content.Load<Texture2D>( "hikaru1" ) ) );
            GameImageSourceMap.sub.add( "hikaru", new GameImageSource( content.Load<Texture2D>( "hikaru2" ) ) );
            GameImageSourceMap.sub.add( "hikaru", new GameImageSource( content.Load<Texture2D>( "hikaru3" ) ) );
            GameImageSourceMap.sub.add( "hikaru", new GameImageSource( content.Load<Texture2D>( "hikaru4" ) ) );
            GameImageSourceMap.sub.add( "hikaru", new GameImageSource( content.Load<Texture2D>( "hikaru5" ) ) );
            GameImageSourceMap.sub.add( "hikaru", new GameImageSource( content.Load<Texture2D>( "hikaru6" ) ) );
            // The three player bullet textures go to three separate keys instead of one key with
            // three entries, so each one is looked up by its own name.
            GameImageSourceMap.sub.add( "playerBullet", new GameImageSource( content.Load<Texture2D>( "player_bullet1" ) ) );
            GameImageSourceMap.sub.add( "playerBullet2", new GameImageSource( content.Load<Texture2D>( "player_bullet2" ) ) );
            GameImageSourceMap.sub.add( "playerBullet3", new GameImageSource( content.Load<Texture2D>( "player_bullet3" ) ) );
            // playerBomb and hikaruStand each get a single texture.
            GameImageSourceMap.sub.add( "playerBomb", new GameImageSource( content.Load<Texture2D>( "player_bomb" ) ) );
            GameImageSourceMap.sub.add( "hikaruStand", new GameImageSource( content.Load<Texture2D>( "hikaru_stand" ) ) );


            GameImageSourceMap.sub.add( "hikaruMagicCircle", new GameImageSource( content.Load<Texture2D>( "hikaru_magic_circle" ) ) );
            GameImageSourceMap.sub.add( "bombItemBase", new GameImageSource( content.Load<Texture2D>( "bomb_item_base" ) ) );
            GameImageSourceMap.sub.add( "bombItem", new GameImageSource( content.Load<Texture2D>( "bomb_item" ) ) );
            // elementStone gets five textures under one key, in ascending order from 1 to 5.
            GameImageSourceMap.sub.add( "elementStone", new GameImageSource( content.Load<Texture2D>( "element_stone1" ) ) );
            GameImageSourceMap.sub.add( "elementStone", new GameImageSource( content.Load<Texture2D>( "element_stone2" ) ) );
            GameImageSourceMap.sub.add( "elementStone", new GameImageSource( content.Load<Texture2D>( "element_stone3" ) ) );
            GameImageSourceMap.sub.add( "elementStone", new GameImageSource( content.Load<Texture2D>( "element_stone4" ) ) );
            GameImageSourceMap.sub.add( "elementStone", new GameImageSource( content.Load<Texture2D>( "element_stone5" ) ) );
            // white_ball has to be added before the element_field_end lines further down, because
            // the second of those lines fetches it back out of the map.
            GameImageSourceMap.sub.add( "white_ball", new GameImageSource( content.Load<Texture2D>( "white_ball" ) ) );
            GameImageSourceMap.sub.add( "element_particle", new GameImageSource( content.Load<Texture2D>( "element_particle" ) ) );

            // element_bullet gets seven textures in ascending order, the most of any key outside
            // the bosses and larger enemies.
            GameImageSourceMap.sub.add( "element_bullet", new GameImageSource( content.Load<Texture2D>( "element_bullet1" ) ) );
            GameImageSourceMap.sub.add( "element_bullet", new GameImageSource( content.Load<Texture2D>( "element_bullet2" ) ) );
            GameImageSourceMap.sub.add( "element_bullet", new GameImageSource( content.Load<Texture2D>( "element_bullet3" ) ) );
            GameImageSourceMap.sub.add( "element_bullet", new GameImageSource( content.Load<Texture2D>( "element_bullet4" ) ) );
            GameImageSourceMap.sub.add( "element_bullet", new GameImageSource( content.Load<Texture2D>( "element_bullet5" ) ) );
            GameImageSourceMap.sub.add( "element_bullet", new GameImageSource( content.Load<Texture2D>( "element_bullet6" ) ) );
            GameImageSourceMap.sub.add( "element_bullet", new GameImageSource( content.Load<Texture2D>( "element_bullet7" ) ) );
            GameImageSourceMap.sub.add( "element_field", new GameImageSource( content.Load<Texture2D>( "element_field" ) ) );
            // element_field_end gets its own texture here first. The next line gives it a second
            // entry.
            GameImageSourceMap.sub.add( "element_field_end", new GameImageSource( content.Load<Texture2D>( "element_field_end" ) ) );
            // This reuses the source object that the map already holds for white_ball instead of
            // building a new GameImageSource, so the two keys share one object. It depends on
            // white_ball having been added earlier in this method; placed before that add, the get
            // would ask for a key the map does not yet contain.
            GameImageSourceMap.sub.add( "element_field_end", GameImageSourceMap.sub.get( "white_ball" ) );



            // zakoSoldier gets six textures in ascending order.
            GameImageSourceMap.sub.add( "zakoSoldier", new GameImageSource( content.Load<Texture2D>( "zako_soldier1" ) ) );
            GameImageSourceMap.sub.add( "zakoSoldier", new GameImageSource( content.Load<Texture2D>( "zako_soldier2" ) ) );
            GameImageSourceMap.sub.add( "zakoSoldier", new GameImageSource( content.Load<Texture2D>( "zako_soldier3" ) ) );
            GameImageSourceMap.sub.add( "zakoSoldier", new GameImageSource( content.Load<Texture2D>( "zako_soldier4" ) ) );
            GameImageSourceMap.sub.add( "zakoSoldier", new GameImageSource( content.Load<Texture2D>( "zako_soldier5" ) ) );
            GameImageSourceMap.sub.add( "zakoSoldier", new GameImageSource( content.Load<Texture2D>( "zako_soldier6" ) ) );
            // tama_zako gets ten textures from 1 to 10 in ascending order. The asset names use
            // plain numbers without a leading zero, and the call order rather than name sorting
            // puts tama_zako10 after tama_zako9.
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako1" ) ) );
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako2" ) ) );
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako3" ) ) );
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako4" ) ) );
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako5" ) ) );
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako6" ) ) );
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako7" ) ) );
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako8" ) ) );
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako9" ) ) );
            GameImageSourceMap.sub.add( "tama_zako", new GameImageSource( content.Load<Texture2D>( "tama_zako10" ) ) );

            // The tank is split into four keys for the body, the gun, and the left and right
            // rings, each with one texture.
            GameImageSourceMap.sub.add( "tank_zako", new GameImageSource( content.Load<Texture2D>( "tank_zako" ) ) );
            GameImageSourceMap.sub.add( "tank_zako_gun", new GameImageSource( content.Load<Texture2D>( "tank_zako_gun" ) ) );
            GameImageSourceMap.sub.add( "tank_zako_ring_l", new GameImageSource( content.Load<Texture2D>( "tank_zako_ring_l" ) ) );
            GameImageSourceMap.sub.add( "tank_zako_ring_r", new GameImageSource( content.Load<Texture2D>( "tank_zako_ring_r" ) ) );


            // zakoGolem gets two textures in ascending order.
            GameImageSourceMap.sub.add( "zakoGolem", new GameImageSource( content.Load<Texture2D>( "zako_golem1" ) ) );
            GameImageSourceMap.sub.add( "zakoGolem", new GameImageSource( content.Load<Texture2D>( "zako_golem2" ) ) );

            // zakoOsa is filled in descending order, from 8 down to 1. The first entry under the
            // key is zako_osa8 and the last is zako_osa1, the reverse of the other enemy sets.
            GameImageSourceMap.sub.add( "zakoOsa", new GameImageSource( content.Load<Texture2D>( "zako_osa8" ) ) );
            GameImageSourceMap.sub.add( "zakoOsa", new GameImageSource( content.Load<Texture2D>( "zako_osa7" ) ) );
            GameImageSourceMap.sub.add( "zakoOsa", new GameImageSource( content.Load<Texture2D>( "zako_osa6" ) ) );
            GameImageSourceMap.sub.add( "zakoOsa", new GameImageSource( content.Load<Texture2D>( "zako_osa5" ) ) );
            GameImageSourceMap.sub.add( "zakoOsa", new GameImageSource( content.Load<Texture2D>( "zako_osa4" ) ) );
            GameImageSourceMap.sub.add( "zakoOsa", new GameImageSource( content.Load<Texture2D>( "zako_osa3" ) ) );
            GameImageSourceMap.sub.add( "zakoOsa", new GameImageSource( content.Load<Texture2D>( "zako_osa2" ) ) );
            GameImageSourceMap.sub.add( "zakoOsa", new GameImageSource( content.Load<Texture2D>( "zako_osa1" ) ) );
            GameImageSourceMap.sub.add( "zakoFire", new GameImageSource( content.Load<Texture2D>( "zako_fire" ) ) );
            // From here to the boss bars, each gauge, meter and boss bar key gets a single
            // texture.
            GameImageSourceMap.sub.add( "magic_gage", new GameImageSource( content.Load<Texture2D>( "magic_gage" ) ) );
            GameImageSourceMap.sub.add( "hikaru_chip", new GameImageSource( content.Load<Texture2D>( "hikaru_chip" ) ) );
            GameImageSourceMap.sub.add( "element_stone_gage", new GameImageSource( content.Load<Texture2D>( "element_stone_gage" ) ) );
            GameImageSourceMap.sub.add( "element_gage", new GameImageSource( content.Load<Texture2D>( "element_gage" ) ) );
            GameImageSourceMap.sub.add( "bomb_chip", new GameImageSource( content.Load<Texture2D>( "bomb_chip" ) ) );
            GameImageSourceMap.sub.add( "bullet_meter", new GameImageSource( content.Load<Texture2D>( "bullet_meter" ) ) );
            GameImageSourceMap.sub.add( "bullet_meter_back", new GameImageSource( content.Load<Texture2D>( "bullet_meter_back" ) ) );
            GameImageSourceMap.sub.add( "bullet_meter_hari", new GameImageSource( content.Load<Texture2D>( "bullet_meter_hari" ) ) );
            GameImageSourceMap.sub.add( "bossHpStock", new GameImageSource( content.Load<Texture2D>( "boss_hp_stock" ) ) );
            GameImageSourceMap.sub.add( "boss_gage", new GameImageSource( content.Load<Texture2D>( "boss_gage" ) ) );
            GameImageSourceMap.sub.add( "boss_gage_bar_under", new GameImageSource( content.Load<Texture2D>( "boss_gage_bar_under" ) ) );
            GameImageSourceMap.sub.add( "boss_gage_bar", new GameImageSource( content.Load<Texture2D>( "boss_gage_bar" ) ) );

            // msgWindow is registered only when ShootingInfo.bossTalk is set. With the flag off,
            // the key is absent from the sub map, so any lookup of it has to run under the same
            // flag.
            if ( ShootingInfo.bossTalk ) {
                GameImageSourceMap.sub.add( "msgWindow", new GameImageSource( content.Load<Texture2D>( "msg_window" ) ) );
            }

            // waku is registered for every stage. It sits outside both the talk flag and the stage
            // branch.
            GameImageSourceMap.sub.add( "waku", new GameImageSource( content.Load<Texture2D>( "waku" ) ) );

            // bgPosF is centred for every stage, before the branch. bgPos, bgPos2 and bgPos3 are
            // set only in the stage 1 case.
            bgPosF = new Vector2( GameManager.width / 2, GameManager.height / 2 );
            // Only stages 1 to 5 have a case here. Any other counter value falls through all of
            // them and registers no stage-specific keys, no fog and no stage 1 background
            // positions.
            if ( ShootingInfo.stage == 1 ) {
                // Shieldia's three textures are registered in ascending order. The stage 5 case
                // registers the same keys again, because destroy clears the sub map between
                // stages.
                GameImageSourceMap.sub.add( "bossShieldia", new GameImageSource( content.Load<Texture2D>( "shieldia1" ) ) );
                GameImageSourceMap.sub.add( "bossShieldia", new GameImageSource( content.Load<Texture2D>( "shieldia2" ) ) );
                GameImageSourceMap.sub.add( "bossShieldia", new GameImageSource( content.Load<Texture2D>( "shieldia3" ) ) );
                GameImageSourceMap.sub.add( "shieldiaStand", new GameImageSource( content.Load<Texture2D>( "shieldia_stand" ) ) );
                GameImageSourceMap.sub.add( "shield_gage", new GameImageSource( content.Load<Texture2D>( "shield_gage" ) ) );
                GameImageSourceMap.sub.add( "shield_gage_max", new GameImageSource( content.Load<Texture2D>( "shield_gage_max" ) ) );


                // The golem robot body and its left and right parts each get their own key.
                GameImageSourceMap.sub.add( "golem_robo", new GameImageSource( content.Load<Texture2D>( "golem_robo" ) ) );
                GameImageSourceMap.sub.add( "golem_robo_l", new GameImageSource( content.Load<Texture2D>( "golem_robo_l" ) ) );
                GameImageSourceMap.sub.add( "golem_robo_r", new GameImageSource( content.Load<Texture2D>( "golem_robo_r" ) ) );

                // Each stage case registers only its own stageNTitle key, so the one title key in
                // the map matches the current counter.
                GameImageSourceMap.sub.add( "stage1Title", new GameImageSource( content.Load<Texture2D>( "stage1_title" ) ) );

                // Only stage 1 sets these three positions, all to the centre given by the
                // GameManager width and height. Other stages leave them with whatever values they
                // already held.
                bgPos = new Vector2( GameManager.width / 2, GameManager.height / 2 );
                bgPos2 = new Vector2( GameManager.width / 2, GameManager.height / 2 );
                bgPos3 = new Vector2( GameManager.width / 2, GameManager.height / 2 );
                fogF = true;//暗闇
                // fogF and fogA are assigned only in this case. No other branch touches either
                // field, so their values on other stages are not set by this method.
                fogA = 70;
            } else if ( ShootingInfo.stage == 2 ) {
                // dekamaru takes twenty textures in ascending order, 1 through 20. The left and
                // right cannons follow under two separate keys.
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru1" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru2" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru3" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru4" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru5" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru6" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru7" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru8" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru9" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru10" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru11" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru12" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru13" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru14" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru15" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru16" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru17" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru18" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru19" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru20" ) ) );
                GameImageSourceMap.sub.add( "dekamaru_canon_l", new GameImageSource( content.Load<Texture2D>( "dekamaru_canon_l" ) ) );
                GameImageSourceMap.sub.add( "dekamaru_canon_r", new GameImageSource( content.Load<Texture2D>( "dekamaru_canon_r" ) ) );


                // bossSoldia gets six ascending textures. soldiaStand, soldia_option and
                // soldia_knife follow as single-texture keys.
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia1" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia2" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia3" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia4" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia5" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia6" ) ) );
                GameImageSourceMap.sub.add( "soldiaStand", new GameImageSource( content.Load<Texture2D>( "soldia_stand" ) ) );
                GameImageSourceMap.sub.add( "soldia_option", new GameImageSource( content.Load<Texture2D>( "soldia_option" ) ) );
                GameImageSourceMap.sub.add( "soldia_knife", new GameImageSource( content.Load<Texture2D>( "soldia_knife" ) ) );
                // The two train keys each get one texture.
                GameImageSourceMap.sub.add( "train_daisya1", new GameImageSource( content.Load<Texture2D>( "train_daisya1" ) ) );
                GameImageSourceMap.sub.add( "train_daisya2", new GameImageSource( content.Load<Texture2D>( "train_daisya2" ) ) );

                // Stage 2's title key is added last in its case.
                GameImageSourceMap.sub.add( "stage2Title", new GameImageSource( content.Load<Texture2D>( "stage2_title" ) ) );

            } else if ( ShootingInfo.stage == 3 ) {
                // Stage 3 registers a black golem with two textures, the same count as zakoGolem,
                // under its own key.
                GameImageSourceMap.sub.add( "zakoGolemBlack", new GameImageSource( content.Load<Texture2D>( "zako_golem_black1" ) ) );
                GameImageSourceMap.sub.add( "zakoGolemBlack", new GameImageSource( content.Load<Texture2D>( "zako_golem_black2" ) ) );


                // bossChanter gets two textures, followed by a single stand image.
                GameImageSourceMap.sub.add( "bossChanter", new GameImageSource( content.Load<Texture2D>( "chanter1" ) ) );
                GameImageSourceMap.sub.add( "bossChanter", new GameImageSource( content.Load<Texture2D>( "chanter2" ) ) );
                GameImageSourceMap.sub.add( "chanterStand", new GameImageSource( content.Load<Texture2D>( "chanter_stand" ) ) );

                // The powered golem robot repeats golem_robo's three-key split of body, left and
                // right under powered names. Stage 3 does not register golem_robo itself.
                GameImageSourceMap.sub.add( "golem_robo_powered", new GameImageSource( content.Load<Texture2D>( "golem_robo_powered" ) ) );
                GameImageSourceMap.sub.add( "golem_robo_powered_l", new GameImageSource( content.Load<Texture2D>( "golem_robo_powered_l" ) ) );
                GameImageSourceMap.sub.add( "golem_robo_powered_r", new GameImageSource( content.Load<Texture2D>( "golem_robo_powered_r" ) ) );

                // chanter_onpu gets a single texture.
                GameImageSourceMap.sub.add( "chanter_onpu", new GameImageSource( content.Load<Texture2D>( "chanter_onpu" ) ) );



                GameImageSourceMap.sub.add( "stage3Title", new GameImageSource( content.Load<Texture2D>( "stage3_title" ) ) );


            } else if ( ShootingInfo.stage == 4 ) {
                // Stage 4 registers its stand image and title before the boss textures.
                GameImageSourceMap.sub.add( "sandyStand", new GameImageSource( content.Load<Texture2D>( "sandy_stand" ) ) );
                GameImageSourceMap.sub.add( "stage4Title", new GameImageSource( content.Load<Texture2D>( "stage4_title" ) ) );

                // bossSandy gets nine textures, 1 to 9, in ascending order.
                GameImageSourceMap.sub.add( "bossSandy", new GameImageSource( content.Load<Texture2D>( "sandy1" ) ) );
                GameImageSourceMap.sub.add( "bossSandy", new GameImageSource( content.Load<Texture2D>( "sandy2" ) ) );
                GameImageSourceMap.sub.add( "bossSandy", new GameImageSource( content.Load<Texture2D>( "sandy3" ) ) );
                GameImageSourceMap.sub.add( "bossSandy", new GameImageSource( content.Load<Texture2D>( "sandy4" ) ) );
                GameImageSourceMap.sub.add( "bossSandy", new GameImageSource( content.Load<Texture2D>( "sandy5" ) ) );
                GameImageSourceMap.sub.add( "bossSandy", new GameImageSource( content.Load<Texture2D>( "sandy6" ) ) );
                GameImageSourceMap.sub.add( "bossSandy", new GameImageSource( content.Load<Texture2D>( "sandy7" ) ) );
                GameImageSourceMap.sub.add( "bossSandy", new GameImageSource( content.Load<Texture2D>( "sandy8" ) ) );
                GameImageSourceMap.sub.add( "bossSandy", new GameImageSource( content.Load<Texture2D>( "sandy9" ) ) );
            } else if ( ShootingInfo.stage == 5 ) {
                // Stage 5 registers sets that also appear in stages 1 and 2. Since destroy clears
                // the sub map between stages, these keys are added here again and their assets go
                // through the content manager once more.
                GameImageSourceMap.sub.add( "stage5Title", new GameImageSource( content.Load<Texture2D>( "stage5_title" ) ) );
                // These are the same twenty dekamaru textures and the same cannon keys as in the
                // stage 2 case.
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru1" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru2" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru3" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru4" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru5" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru6" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru7" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru8" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru9" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru10" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru11" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru12" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru13" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru14" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru15" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru16" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru17" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru18" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru19" ) ) );
                GameImageSourceMap.sub.add( "dekamaru", new GameImageSource( content.Load<Texture2D>( "dekamaru20" ) ) );
                GameImageSourceMap.sub.add( "dekamaru_canon_l", new GameImageSource( content.Load<Texture2D>( "dekamaru_canon_l" ) ) );
                GameImageSourceMap.sub.add( "dekamaru_canon_r", new GameImageSource( content.Load<Texture2D>( "dekamaru_canon_r" ) ) );

                // zakoOsaBlack mirrors zakoOsa: eight textures in descending order, with black8
                // first and black1 last.
                GameImageSourceMap.sub.add( "zakoOsaBlack", new GameImageSource( content.Load<Texture2D>( "zako_osa_black8" ) ) );
                GameImageSourceMap.sub.add( "zakoOsaBlack", new GameImageSource( content.Load<Texture2D>( "zako_osa_black7" ) ) );
                GameImageSourceMap.sub.add( "zakoOsaBlack", new GameImageSource( content.Load<Texture2D>( "zako_osa_black6" ) ) );
                GameImageSourceMap.sub.add( "zakoOsaBlack", new GameImageSource( content.Load<Texture2D>( "zako_osa_black5" ) ) );
                GameImageSourceMap.sub.add( "zakoOsaBlack", new GameImageSource( content.Load<Texture2D>( "zako_osa_black4" ) ) );
                GameImageSourceMap.sub.add( "zakoOsaBlack", new GameImageSource( content.Load<Texture2D>( "zako_osa_black3" ) ) );
                GameImageSourceMap.sub.add( "zakoOsaBlack", new GameImageSource( content.Load<Texture2D>( "zako_osa_black2" ) ) );
                GameImageSourceMap.sub.add( "zakoOsaBlack", new GameImageSource( content.Load<Texture2D>( "zako_osa_black1" ) ) );
                // yami_cross gets a single texture.
                GameImageSourceMap.sub.add( "yami_cross", new GameImageSource( content.Load<Texture2D>( "yami_cross" ) ) );


                // This is the Shieldia set from stage 1, here with the two shield gauge keys
                // registered before the stand image.
                GameImageSourceMap.sub.add( "bossShieldia", new GameImageSource( content.Load<Texture2D>( "shieldia1" ) ) );
                GameImageSourceMap.sub.add( "bossShieldia", new GameImageSource( content.Load<Texture2D>( "shieldia2" ) ) );
                GameImageSourceMap.sub.add( "bossShieldia", new GameImageSource( content.Load<Texture2D>( "shieldia3" ) ) );
                GameImageSourceMap.sub.add( "shield_gage", new GameImageSource( content.Load<Texture2D>( "shield_gage" ) ) );
                GameImageSourceMap.sub.add( "shield_gage_max", new GameImageSource( content.Load<Texture2D>( "shield_gage_max" ) ) );
                GameImageSourceMap.sub.add( "shieldiaStand", new GameImageSource( content.Load<Texture2D>( "shieldia_stand" ) ) );

                // This is the Soldia set from stage 2, with the same six textures and the same
                // single-texture keys.
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia1" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia2" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia3" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia4" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia5" ) ) );
                GameImageSourceMap.sub.add( "bossSoldia", new GameImageSource( content.Load<Texture2D>( "soldia6" ) ) );
                GameImageSourceMap.sub.add( "soldia_option", new GameImageSource( content.Load<Texture2D>( "soldia_option" ) ) );
                GameImageSourceMap.sub.add( "soldia_knife", new GameImageSource( content.Load<Texture2D>( "soldia_knife" ) ) );
                GameImageSourceMap.sub.add( "soldiaStand", new GameImageSource( content.Load<Texture2D>( "soldia_stand" ) ) );


                // The four hartoman_talk images each get their own numbered key, rather than
                // sharing one key with four entries.
                GameImageSourceMap.sub.add( "hartoman_talk1", new GameImageSource( content.Load<Texture2D>( "hartoman_talk1" ) ) );
                GameImageSourceMap.sub.add( "hartoman_talk2", new GameImageSource( content.Load<Texture2D>( "hartoman_talk2" ) ) );
                GameImageSourceMap.sub.add( "hartoman_talk3", new GameImageSource( content.Load<Texture2D>( "hartoman_talk3" ) ) );
                GameImageSourceMap.sub.add( "hartoman_talk4", new GameImageSource( content.Load<Texture2D>( "hartoman_talk4" ) ) );


                // zero has two stand keys, and bossZero then gets eight textures in ascending
                // order.
                GameImageSourceMap.sub.add( "zeroStand", new GameImageSource( content.Load<Texture2D>( "zero_stand" ) ) );
                GameImageSourceMap.sub.add( "zeroStand2", new GameImageSource( content.Load<Texture2D>( "zero_stand2" ) ) );
                GameImageSourceMap.sub.add( "bossZero", new GameImageSource( content.Load<Texture2D>( "zero1" ) ) );
                GameImageSourceMap.sub.add( "bossZero", new GameImageSource( content.Load<Texture2D>( "zero2" ) ) );
                GameImageSourceMap.sub.add( "bossZero", new GameImageSource( content.Load<Texture2D>( "zero3" ) ) );
                GameImageSourceMap.sub.add( "bossZero", new GameImageSource( content.Load<Texture2D>( "zero4" ) ) );
                GameImageSourceMap.sub.add( "bossZero", new GameImageSource( content.Load<Texture2D>( "zero5" ) ) );
                GameImageSourceMap.sub.add( "bossZero", new GameImageSource( content.Load<Texture2D>( "zero6" ) ) );
                GameImageSourceMap.sub.add( "bossZero", new GameImageSource( content.Load<Texture2D>( "zero7" ) ) );
                GameImageSourceMap.sub.add( "bossZero", new GameImageSource( content.Load<Texture2D>( "zero8" ) ) );
            }

            //弾メーター
            bulletMeterYure = 0;
            // The yure direction starts as true, while the yure flag and the values below start as
            // false or zero.
            bulletMeterYureVector = true;
            bulletMeterYureFlag = false;
            // bulletMeterBefore starts at zero along with bulletMeterYure above.
            bulletMeterBefore = 0;

            // Both aret flags start cleared, and so does the meter direction.
            bulletMeterAretSFlag = false;
            bulletMeterAretLFlag = false;
            bulletMeterVector = false;

            // The current and previous aretGB values both start at 255. At the start of a stage,
            // the two therefore do not differ.
            bulletMeterAretGB = 255;
            bulletMeterBeforeAretGB = 255;

            // demoStringCounter is zeroed, so it does not carry over from an earlier stage.
            demoStringCounter = 0;

            // Player.create runs last. By then every key above has been registered and
            // GameObjectManager and the stage manager have been initialised, so all of these are
            // in place when it runs.
            Player.create( true );
        }

        // Frees what init and the stage made, as TitleGameCanvas does, so the next stage's
        // init registers its images into an empty sub map.
        public override void destroy() {
            // Image, mover and game-object state is released first. The sub map is then emptied,
            // sound is disposed, and the six effect managers are disposed. ShootingInfo.stage is
            // left unchanged, so the next init moves on to the next stage.
            GameImage.disposeAll();
            drarira.game_object.mover.MoverInfo.disposeAll();
            GameObjectManager.disposeAll();
            // Clearing the map lets the next init register its keys with none of the earlier
            // stage's entries under them. Keys such as dekamaru and bossShieldia are registered by
            // more than one stage case.
            GameImageSourceMap.sub.clear();
            // Sound is disposed in the same pass as the images and game objects.
            drarira.sound.SoundManager.dispose();
            // The six effect managers are fields of GameManager and are disposed here one after
            // another. destroy does not create replacements, so afterwards the GameManager fields
            // still refer to the disposed managers.
            GameManager.lowVertexEffectManager.dispose();
            GameManager.lowBloomVertexEffectManager.dispose();
            GameManager.outsideEffectManager.dispose();
            GameManager.backgroundEffectManager.dispose();
            GameManager.highVertexEffectManager.dispose();
            GameManager.easyVertexEffectManager.dispose();
        }
    }
}
