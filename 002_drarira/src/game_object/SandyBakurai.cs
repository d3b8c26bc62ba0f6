/*
 * Flies a destructible enemy bomb along a ballistic arc under constant gravity, launched from (x,
 * y) at angle d with initial speed pow. create splits the launch velocity into horizontal and
 * vertical parts. move integrates them with a fixed time step, accumulating the offset from the
 * launch point rather than the position itself. Shooting the bomb down drops a crystal, while
 * leaving the screen removes it with no reward.
 */
using System;
using drarira.effect;
using drarira.util;
using drarira.image;
using drarira.game_object.mover.d2;
using drarira.game_object.mover;
using drarira.shooting_info;
using drarira.manager;
using drarira.sound;

namespace drarira.game_object
{
    /// <summary>
    /// サンディの爆雷です
    /// </summary>
    public class SandyBakurai : GameObject
    {

        /// <summary>
        /// 生成します
        /// 引数は順番にx座標、y座標、角度、速度、Hpです
        /// </summary>
        public static GameObjectInfo create(float x, float y, float d, float pow, int hp)
        {
            GameObjectInfo info = GameObjectManager.createEnemyInfo();
            info.handler = handler;
            //当たり判定
            info.bounding.div = 2;
            info.bounding.w = 40;
            info.bounding.h = 40;
            //パワー
            info.attack = 1;
            //ヒットポイント
            info.hp = hp;
            //イメージ
            info.imageId = "zakoFire";
            info.pos.X = x;
            info.pos.Y = y;
            info.image = GameImage.create(info.imageId);
            info.iVal[0] = 0;
            // Mirrors the angle so that a positive sine means upward. move subtracts the vertical
            // term from y because screen y grows downward.
            d = 360f - d;
            info.fVal[1] = pow;
            info.fVal[2] = d;
            info.fVal[3] = 0.0f;
            info.fVal[4] = 0.0f;
            info.fVal[5] = x;
            info.fVal[6] = y;
            // fVal[7] is the x velocity and fVal[8] the upward velocity, with the angle converted
            // to radians. For example, pow 10 with d 270 is stored as 90 and gives about (0, 10).
            info.fVal[7] = info.fVal[1] * (float)Math.Cos(0.0174444444444f * info.fVal[2]);
            info.fVal[8] = info.fVal[1] * (float)Math.Sin(0.0174444444444f * info.fVal[2]);

            return info;
        }

        /// <summary>
        /// ゲームAI
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
            // Spins the image by 20 each frame; paint passes this value to rotate.
            info.iVal[0] -= 20;
            float g = 9.8f;
            float time = 0.16f;
            info.fVal[3] = info.fVal[3] + info.fVal[7] * time;
            info.fVal[4] = info.fVal[4] - info.fVal[8] * time;
            // Gravity 9.8 times the 0.16 step removes 1.568 from the upward speed each frame. The
            // (0, 10) launch rises 1.6 pixels on frame one and starts falling on frame 8.
            info.fVal[8] = info.fVal[8] - g * time;
            info.pos.X = info.fVal[5] + info.fVal[3];
            info.pos.Y = info.fVal[6] + info.fVal[4];
        }

        /// <summary>
        /// 描写AI
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
            info.image.rotate(info.iVal[0]);
        }
        public override bool death(GameObjectInfo info)
        {
            if (info.hp <= 0)
            {
                //爆発エフェクトを出す
                EffectManager.effect("zako_death", GameManager.x + info.pos.X, GameManager.y + info.pos.Y,
                        0f, new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f));
                //死亡音
                SoundManager.playSE("zako_death");

                // Only a kill by damage reaches this block, and the crystal's value comes from the
                // boss bullet power.
                long pow = GameManager.getBossBulletPow();
                ShootingInfo.nowCrystalComobCount++;
                //クリスタルを出す
                ElementStoneEffect.create(info.pos.X, info.pos.Y, pow, false);
            }
            return true;
        }

        /// <summary>
        /// 死亡判定
        /// </summary>
        public override bool isDeath(GameObjectInfo info)
        {
            // No top edge is checked, because the upward speed keeps shrinking until the bomb
            // falls back past y 590.
            if ((info.hp <= 0) || (info.pos.X < -30.0f || 510 < info.pos.X || info.pos.Y > 590))
            {
                return true;
            }
            return false;
        }
        private static SandyBakurai handler = new SandyBakurai();
    }
}
