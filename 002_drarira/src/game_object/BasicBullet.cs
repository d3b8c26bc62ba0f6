/*
 * Sets up and runs ordinary bullets. The static create overloads fill a GameObjectInfo, and the
 * shared handler then runs move, paint and death on it each frame. Every overload calls the plain
 * create first and then overwrites fields. The colored overloads set iVal[2] to 1 as a tint switch
 * and put red, green, blue and alpha in iVal[3] to iVal[6]. iVal[0] is a frame counter used for
 * spinning and timing, iVal[9] is a countdown for additive drawing, and oVal[0] can hold an
 * OldRayEffect trail. move feeds that trail with the bullet's position, and death starts its
 * countdown.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.util;
using drarira.image;
using Microsoft.Xna.Framework.Graphics;
using drarira.input;
using drarira.game_object.mover;
using drarira.effect;
using drarira.shooting_info;
using drarira.sound;

namespace drarira.game_object
{
    public class BasicBullet : GameObject
    {
        /// <summary>
        /// One instance is shared by every bullet of this class and holds no fields here. All
        /// per-bullet state lives in the GameObjectInfo passed to each method.
        /// </summary>
        private static BasicBullet handler = new BasicBullet();
        /// <summary>
        /// This is the base overload that all other overloads build on. It sets hp and attack to 1
        /// and a circle of radius 4. In this file div 1 goes with radius r, and div 2 goes with
        /// width w and height h.
        /// </summary>
        public static GameObjectInfo create(GameObjectInfo info, float x, float y, MoverInfo moverInfo, String imageId)
        {
            info.handler = handler;
            info.hp = 1;
            info.attack = 1;
            info.imageId = imageId;

            info.pos.X = x;
            info.pos.Y = y;

           
            info.bounding.div = 1;
            info.bounding.r = 4;
            
            // A null mover skips attaching a mover here. GhostBullet passes null and sets its
            // direction itself.
            if (moverInfo != null)
            {
                info.moverInfo = MoverInfo.setMoverInfo(moverInfo, info);
            }


            info.image = GameImage.create(imageId);

            

            // Clears the frame counter, the tint switch and the additive countdown, so paint draws
            // untinted and move starts from frame 0.
            info.iVal[0] = 0;
            info.iVal[1] = 0;

            info.iVal[2] = 0;
            info.iVal[9] = 0;

            // A knife gets the radius-4 circle plus a red ray trail. The trail is registered with
            // the vertex effect manager under the low-bloom manager, and move keeps feeding it.
            if (imageId == "soldia_knife")
            {
                info.bounding.div = 1;
                info.bounding.r = 4;

                info.oVal[0] = drarira.effect.OldRayEffect.create(30, 15, new Color(255, 255, 255, 255), new Color(255, 255, 255, 255), GameImageSourceMap.master.get("laser_b1_red"));
                GameManager.easyVertexEffectManager.add(GameManager.lowBloomVertexEffectManager, (OldRayEffect)info.oVal[0]);
            }

            return info;
        }

        /// <summary>
        /// This tinted overload turns on the tint switch read by paint and stores the color, with
        /// alpha at full 255.
        /// </summary>
        public static GameObjectInfo create(GameObjectInfo info, float x, float y, MoverInfo moverInfo, String imageId, byte r, byte g, byte b)
        {
            GameObjectInfo result = create(info, x,y,moverInfo,imageId);
            result.iVal[2] = 1;
            result.iVal[3] = r;
            result.iVal[4] = g;
            result.iVal[5] = b;
            result.iVal[6] = 255;
            result.iVal[9] = 0;

            return result;
        }
        /// <summary>
        /// Works like the tinted overload, but the image starts in additive mode for addTime move
        /// calls. For example, with addTime 10 the tenth move brings iVal[9] to 0 and turns addMode
        /// off. With addTime 0 or less, move never counts down, so addMode stays on.
        /// </summary>
        public static GameObjectInfo createAddChange(GameObjectInfo info, float x, float y, MoverInfo moverInfo, String imageId, byte r, byte g, byte b,int addTime)
        {
            GameObjectInfo result = create(info, x, y, moverInfo, imageId);
            result.iVal[2] = 1;
            result.iVal[3] = r;
            result.iVal[4] = g;
            result.iVal[5] = b;
            result.iVal[6] = 255;
            result.iVal[9] = addTime;
            

            // info and result are the same object, because the nested create returns the info it
            // was given.
            info.image.addMode = true;
            return result;
        }
        /// <summary>
        /// Same as the tinted overload, but with the given alpha instead of 255.
        /// </summary>
        public static GameObjectInfo create(GameObjectInfo info, float x, float y, MoverInfo moverInfo, String imageId, byte r, byte g, byte b,byte a)
        {
            GameObjectInfo result = create(info, x, y, moverInfo, imageId, r, g, b);
            result.iVal[6] = a;
            result.iVal[9] = 0;
            return result;
        }

        /// <summary>
        /// Sets a custom hit radius and a nonuniform image scale on top of the tinted setup.
        /// NewLazerBullet uses this overload with alpha 0 to lay invisible hit segments.
        /// </summary>
        public static GameObjectInfo create(GameObjectInfo info, float x, float y, MoverInfo moverInfo, String imageId,int attakR, float imageScaleX, float imageScaleY, byte r, byte g, byte b, byte a)
        {
            GameObjectInfo result = create(info, x, y, moverInfo, imageId, r, g, b);
            result.iVal[6] = a;
            info.bounding.r = attakR;
            info.image.scale(imageScaleX, imageScaleY);
            result.iVal[9] = 0;
            return result;
        }

        /// <summary>
        /// This overload sets attack and hp and chooses a hit shape per image id. playerBullet uses
        /// a 25x35 box. playerBullet2 and laser_y2 use a radius-17 circle plus a yellow ray trail.
        /// playerBullet3 uses a 35 box at attack 1 and a 70 box at attack 3. hikaruMagicCircle uses
        /// a radius-75 circle with a quarter-size image.
        /// </summary>
        public static GameObjectInfo create(GameObjectInfo info, float x, float y, MoverInfo moverInfo, int attack,int hp, String imageId, byte r, byte g, byte b)
        {
            GameObjectInfo result = create(info, x, y, moverInfo, imageId, r, g, b);

            if (imageId == "playerBullet")
            {
                info.bounding.div = 2;
                info.bounding.w = 25;
                info.bounding.h = 35;
            }
            else if (imageId == "playerBullet2")
            {
                info.bounding.div = 1;
                info.bounding.r = 17;

                info.oVal[0] = drarira.effect.OldRayEffect.create(30, 15, new Color(255, 255, 255, 255), new Color(255, 255, 255, 0), GameImageSourceMap.master.get("laser_y1"));
                GameManager.easyVertexEffectManager.add(GameManager.lowBloomVertexEffectManager, (OldRayEffect)info.oVal[0]);
            }
            else if (imageId == "laser_y2")
            {
                info.bounding.div = 1;
                info.bounding.r = 17;

                info.oVal[0] = drarira.effect.OldRayEffect.create(25, 15, new Color(255, 255, 255, 255), new Color(255, 255, 255, 0), GameImageSourceMap.master.get("laser_y1"));
                GameManager.easyVertexEffectManager.add(GameManager.lowBloomVertexEffectManager, (OldRayEffect)info.oVal[0]);
            }
            else if (imageId == "playerBullet3")
            {
                if (attack == 1)
                {
                    info.bounding.div = 2;
                    info.bounding.w = 35;
                    info.bounding.h = 35;

                    if (ShootingInfo.level == 5 && ShootingInfo.playerType == 0)
                    {
                        info.iVal[6] = 180;
                    }
                }
                else if (attack == 3)
                {
                    info.bounding.div = 2;
                    info.bounding.w = 70;
                    info.bounding.h = 70;
                }
            }else if(imageId == "hikaruMagicCircle")
            {
                info.bounding.div = 1;
                info.bounding.r = 75;

                info.image.scale(0.25f,0.25f);
            }

            // attack and hp are set last because the nested create resets both to 1.
            result.attack = attack;
            result.hp = hp;
            result.iVal[9] = 0;
            return result;
        }

        /// <summary>
        /// Runs once per frame. It counts down additive mode, spins and times out the magic circle,
        /// advances the frame counter and extends the trail.
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
            // Counts down only while the value is positive. addMode is cleared on the move call
            // that reaches 0.
            if (info.iVal[9] > 0)
            {
                info.iVal[9] --;
                if (info.iVal[9] == 0)
                {
                    info.image.addMode = false;
                }
            }

            // The magic circle turns by iVal[0]*3 each frame. Its hp is set to 0 when the counter
            // reads 300, which is the 301st move call, because the counter is increased below
            // after this check.
            if(info.imageId== "hikaruMagicCircle")
            {
                info.image.rotate(info.iVal[0] * 3);

                if (info.iVal[0] == 300)
                {
                    info.hp = 0;
                }
            }

            info.iVal[0]++;


            // The trail gets the screen position, which is the GameManager offset plus pos, and
            // the heading of d in radians from Util.toRadian.
            if (info.oVal[0] != null)
            {
                OldRayEffect.add((OldRayEffect)info.oVal[0], GameManager.x+info.pos.X, GameManager.y+info.pos.Y, Util.toRadian(new Vector2(info.d.X, info.d.Y)));
            }
        }

        /// <summary>
        /// Orients or animates the sprite according to its image id, then applies the stored tint.
        /// Ids not listed keep whatever rotation and scale they already have.
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
            switch (info.imageId)
            {
                case "nidle":
                case "vBullet_hi":
                case "vBullet_mizu":
                case "vBullet_ti":
                case "vBullet_kaze":
                case "vBullet_hikari":
                case "white_ball":
                    // Turns the sprite to face its direction of travel, d.
                    info.image.rotate(Util.toDegrees(new Vector2(info.d.X,info.d.Y)));
                    break;

                case "maruBullet":
                case "pinkBullet":
                    // Spins at twice the frame counter, so the spin follows move's counter and not
                    // the paint count.
                    info.image.rotate(info.iVal[0] * 2);
                    break;

                case "playerBullet2":
                    info.image.scale(0.7f,0.7f);
                    break;

                // Player bullet 3 fades in by writing alpha into iVal[6]. The tint block below
                // applies it only when iVal[2] is 1, which the attack overload sets through the
                // tinted create. For player type 0, alpha is count*220, which reaches the 255 cap
                // at count 2. Otherwise it is count*40, giving 240 at count 6 and 255 from count
                // 7.
                case "playerBullet3":
                    if (info.attack == 1)
                    {
                        info.image.scale(1, 1);

                        if (ShootingInfo.playerType == 0)
                        {
                            info.iVal[6] = Math.Min(255, info.count * 220);
                        }
                        else
                        {
                            info.iVal[6] = Math.Min(255, info.count * 40);
                        }

                        
                        
                    }
                    else
                    {
                        info.image.scale(2, 2);
                        info.iVal[6] = Math.Min(255, info.count * 40);
                        
                    }
                    break;

                case "vb2_blue":
                case "vb2_mono":
                case "vb2_green":
                case "vb2_purple":
                case "vb2_red":
                case "vb2_orange":
                    // The 180 offset flips the sprite to face along d. The animation frame moves
                    // forward once every 3 counts.
                    info.image.rotate(180f + Util.toDegrees(new Vector2(info.d.X, info.d.Y)));
                    info.image.animate(info.count/3);
                    break;


                case "vb1_blue":
                case "vb1_mono":
                case "vb1_red":
                case "vb1_purple":
                case "vb1_orange":
                    info.image.rotate(180f + Util.toDegrees(new Vector2(info.d.X, info.d.Y)));
                    // While the image is additive, vb1 bullets hold animation frame 0. After that
                    // they move forward one frame every 12 counts.
                    if (info.image.addMode)
                    {
                        info.image.animate(0);
                    }else
                    {
                        info.image.animate(info.count / 12);
                    }
                    break;

                case "mb2_purple":
                case "mb2_blue":
                case "mb2_red":
                case "mb2_orange":
                    info.image.animate(info.count / 6);
                    break;


                case "mb1_blue":
                case "mb1_red":
                case "mb1_purple":
                    info.image.rotate(info.iVal[0] * 25);
                    break;

                case "soldia_knife":
                    info.image.rotate(180f+Util.toDegrees(new Vector2(info.d.X, info.d.Y)));
                    info.image.scale(1);
                    break;

                
            }


            // The tint values were stored from bytes, so the casts back to byte do not change
            // them.
            if (info.iVal[2] == 1)
            {
                info.image.color((byte)info.iVal[3], (byte)info.iVal[4], (byte)info.iVal[5]);
                info.image.alpha((byte)info.iVal[6]);
            }

            // This runs after the tint, so these two ids always end with an invisible sprite and
            // only their ray trail shows.
            if (info.imageId == "playerBullet2" || info.imageId == "laser_y2")
            {
                info.image.alpha(0);
            }
        }

        /// <summary>
        /// If the bullet has a trail, its countdown starts here, and the trail is no longer fed by
        /// move.
        /// </summary>
        public override bool death(GameObjectInfo info)
        {
            if (info.oVal[0] != null)
            {
                OldRayEffect.deathCountdown((OldRayEffect)info.oVal[0]);
            }
            return true;
        }

    }
}
