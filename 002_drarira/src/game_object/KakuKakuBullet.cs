/*
 * Runs a bullet that moves along one of the four axis headings (0, 90, 180 and 270) and turns
 * toward the player once it passes the player's coordinate on its current axis. It can turn
 * turnCount times. Each turn drops the mover, hides the sprite, plays an effect and a sound, and
 * waits out a pause held in iVal[5]. When the pause ends, a new mover starts on the new heading.
 * Unless speed reset is chosen, fVal[3] tracks the accelerating speed, so the bullet resumes at
 * the speed it had reached.
 */
using Microsoft.Xna.Framework;
using drarira.manager;
using drarira.util;
using drarira.image;
using Microsoft.Xna.Framework.Graphics;
using drarira.input;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.effect;
using drarira.sound;

namespace drarira.game_object
{
    public class KakuKakuBullet : BasicBullet
    {

        private static KakuKakuBullet handler = new KakuKakuBullet();
        //ERvP[AOĚIuWFNgVXeĚ
        //ÄB
        //ÂÉBasicBullet ĐpľAPattern2BulletŞÄŁß.
        //Ě object ĹPattern2 Ě create Ý˝ďA.
        public static GameObjectInfo create(GameObjectInfo info, float x, float y, int d, float s, float a, float aLimit, bool speedReset,int turnCount)
        {
            // iVal[0] is the current heading, iVal[1] the pause length, iVal[2] the speed-reset
            // flag, iVal[3] the turns left and iVal[5] the pause countdown, where -1 means moving.
            // fVal[0] to fVal[2] keep the start speed, acceleration and limit, and fVal[3] is the
            // tracked speed.
            info.handler = handler;

            info.hp = 1;
            info.attack = 1;

            info.pos.X = x;
            info.pos.Y = y;

            info.bounding.div = 1;
            info.bounding.r = 4;

            info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create((float)d, s, a, aLimit), info);

            info.imageId = "vb1_orange";
            info.image = GameImage.create(info.imageId);

            // Only the four axis values are tested in move, so any other heading never turns.
            info.iVal[0] = (int)d;
            info.iVal[1] = 15;
            info.iVal[2] = speedReset ? 1 : 0;
            info.iVal[3] = turnCount;

            info.iVal[5] = -1;

            info.fVal[0] = s;
            info.fVal[1] = a;
            info.fVal[2] = aLimit;
            info.fVal[3] = s;

            
            return info;
        }

        protected override void move(GameObjectInfo info)
        {
            if (info.iVal[5] == -1)
            {
                // Once the turns run out, the bullet keeps its last mover and never turns again.
                if (info.iVal[3] > 0)
                {
                    bool turnFlag = false;


                    //ECYĚďA
                    if (info.iVal[0] == 0)
                    {
                        //ÉłČÂŞĽ
                        if (GameObjectManager.player.pos.X <= info.pos.X)
                        {
                            // Facing 0, it turns once the player is at or behind its X. For
                            // example, with the bullet at (100,50) and the player at (80,200), the
                            // player's larger Y gives 90.
                            info.iVal[0] = (GameObjectManager.player.pos.Y > info.pos.Y) ? 90 : 270;
                            turnFlag = true;
                        }
                    }
                    else if (info.iVal[0] == 90)
                    {
                        //ĆłČÂŞĽ
                        if (GameObjectManager.player.pos.Y <= info.pos.Y)
                        {
                            info.iVal[0] = (GameObjectManager.player.pos.X > info.pos.X) ? 0 : 180;
                            turnFlag = true;
                        }
                    }
                    else if (info.iVal[0] == 180)
                    {
                        //ńČÂŞĽ
                        if (GameObjectManager.player.pos.X >= info.pos.X)
                        {
                            info.iVal[0] = (GameObjectManager.player.pos.Y > info.pos.Y) ? 90 : 270;
                            turnFlag = true;
                        }
                    }
                    else if (info.iVal[0] == 270)//όČÂŞĽ
                    {
                        if (GameObjectManager.player.pos.Y >= info.pos.Y)
                        {
                            info.iVal[0] = (GameObjectManager.player.pos.X > info.pos.X) ? 0 : 180;
                            turnFlag = true;
                        }
                    }

                    if (turnFlag)
                    {
                        // The pause starts at 15. The move calls that follow count it down to 0,
                        // and the call that finds 0 restarts the mover. That makes 16 stopped
                        // frames after the turn frame.
                        info.iVal[5] = info.iVal[1];
                        info.iVal[3]--;

                        // The mover is dropped, so the bullet stays still during the pause.
                        MoverInfo.dispose(info.moverInfo);
                        info.moverInfo = null;
                        info.movingFlag = false;

                        //~Ążä
                        EffectManager.effect("stop_and_go_orange", GameManager.x + info.pos.X, GameManager.y + info.pos.Y, 0, new Vector3(), new Vector3());

                        info.image.alpha(0);

                        SoundManager.playSE("sandy_target", true);

                    }
                    else {
                        // Copies the mover's acceleration into fVal[3] and clamps it at the limit
                        // from the right side, whichever sign it has. For example, with s 1, a 0.1
                        // and limit 3, fVal[3] is 2 after 10 frames and stops at 3.
                        if (info.iVal[2] == 0 && info.fVal[1] != 0)
                        {
                            info.fVal[3] += info.fVal[1];
                            if (info.fVal[1] > 0)
                            {
                                if (info.fVal[2] < info.fVal[3])
                                {
                                    info.fVal[3] = info.fVal[2];
                                }
                            }
                            else
                            {
                                if (info.fVal[2] > info.fVal[3])
                                {
                                    info.fVal[3] = info.fVal[2];
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // When the pause ends, it restarts on the new heading, either at the tracked speed
                // or back at the start speed if speedReset was set. The hidden sprite is shown
                // again.
                if (info.iVal[5] == 0)
                {
                    info.movingFlag = true;

                    //ź¤ńĆłČÂŞĽ
                    if (info.iVal[2] == 0)
                    {
                        info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create((float)info.iVal[0], info.fVal[3], info.fVal[1], info.fVal[2]), info);
                    }
                    else
                    {
                        info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create((float)info.iVal[0], info.fVal[0], info.fVal[1], info.fVal[2]), info);
                    }
                    info.iVal[5] = -1;
                    info.image.alpha(255);
                }
                else
                {
                    info.iVal[5]--;
                }
            }
        }

        /// <summary>
        /// Only rotates the sprite to face d. Unlike the base paint, no tint is applied.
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
                case "vb1_orange":
                    info.image.rotate(Util.toDegrees(new Vector2(info.d.X, info.d.Y)));
                    break;
            }
        }

        public override bool death(GameObjectInfo info)
        {
            return true;
        }
    }
}
