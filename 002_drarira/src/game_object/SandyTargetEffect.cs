/*
 * Pairs a target marker with a delayed lightning strike. SandyTargetEffect shows the marker effect
 * and counts down two timers. When thunderTime runs out it spawns a SandyThunderEffect at its
 * position, and when fadeStart runs out it deletes the marker effects; it dies once both have run
 * out. SandyThunderEffect is built as an enemy bullet and plays its strike effect at once, but it
 * only switches on its hit area and attack for its last few frames.
 */
using drarira.effect;
using drarira.image;
using drarira.manager;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;
using drarira.util;
using drarira.sound;

namespace drarira.game_object
{
    /// <summary>
    /// サンディのターゲットエフェクトです
    /// </summary>
    public class SandyTargetEffect : GameObject
    {
        /// <summary>
        /// 標的エフェクトを生成します
        /// </summary>
        public static GameObjectInfo create(float x, float y, int thunderTime, int fadeStart)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();
            info.handler = handler;
            info.hp = 1;
            info.imageId = "white_ball";
            info.pos.X = x;
            info.pos.Y = y;
            info.image = GameImage.create(info.imageId);
            // The carrier image stays invisible; what the player sees is the effect stored in
            // oVal[0].
            info.image.alpha(0);
            info.iVal[1] = thunderTime;
            info.iVal[2] = fadeStart;
            // The returned effects are kept as a GameEffect[] so that either move or death can
            // delete them.
            info.oVal[0] = EffectManager.effect("sandy_target", GameManager.x + x, GameManager.y + y,
                    0f, new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f));
            SoundManager.playSE("sandy_target");
            return info;
        }

        /// <summary>
        /// ゲームAI
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
            // Both counters drop before they are checked. A thunderTime of 0 or less therefore
            // never spawns the strike, and a fadeStart of 0 or less leaves the marker in place
            // until death deletes it.
            info.iVal[1]--;
            info.iVal[2]--;
            if (info.iVal[1] == 0) SandyThunderEffect.create(info.pos.X, info.pos.Y);

            if (info.iVal[2] == 0)
            {
                foreach (GameEffect e in (GameEffect[])info.oVal[0])
                {
                    EffectManager.deleteEffect(e);
                }
                // Clearing the slot stops death from deleting the same effects a second time.
                info.oVal[0] = null;
            }
            // Death waits for both timers. With thunderTime 60 and fadeStart 40, the marker
            // disappears at frame 40 but the object lasts until the strike at frame 60.
            if (info.iVal[1] <= 0 && info.iVal[2] <= 0)
            {
                info.hp = 0;
            }
        }
        /// <summary>
        /// 描写AI
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
        }

        public override bool death(GameObjectInfo info){
            // Deletes the marker if the object is removed before fadeStart has run out.
            if (info.oVal[0] != null)
            {
                foreach (GameEffect e in (GameEffect[])info.oVal[0])
                {
                    EffectManager.deleteEffect(e);
                }
                info.oVal[0] = null;
            }
            

            return true;
        }

        /// <summary>
        /// 死亡判定
        /// </summary>
        public override bool isDeath(GameObjectInfo info)
        {
            if (info.hp <= 0) return true;
            return false;
        }
        private static SandyTargetEffect handler = new SandyTargetEffect();
    }

    /// <summary>
    /// サンディの落雷エフェクトです
    /// </summary>
    public class SandyThunderEffect : GameObject
    {

        /// <summary>
        /// 落雷エフェクトを生成します
        /// </summary>
        public static GameObjectInfo create(float x, float y)
        {
            GameObjectInfo info = GameObjectManager.createEnemyBInfo();
            info.handler = handler;
            info.hp = 1;
            info.attack = 0;
            info.imageId = "white_ball";
            info.pos.X = x;
            info.pos.Y = y;
            // The strike starts harmless, with attack 0, bounding.div 0 and a 60-pixel radius.
            info.bounding.div = 0;
            info.bounding.r = 60f;
            info.image = GameImage.create(info.imageId);
            info.image.alpha(0);
            // Counts down from 43. The sound plays after 33 frames, the hit turns on after 40
            // frames, and the object dies after 43, so it can deal damage for about 3 frames.
            info.iVal[1] = 56 - 13;
            EffectManager.effect("rakurai", GameManager.x + x, GameManager.y + y,
                    0f, new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f));
            return info;
        }

        /// <summary>
        /// ゲームAI
        /// </summary>
        protected override void move(GameObjectInfo info)
        {
            info.iVal[1]--;
            if (info.iVal[1] == 10) SoundManager.playSE("sandy_thnder");
            if (info.iVal[1] == 3)
            {
                info.bounding.div = 1;
                info.attack = 1;
            }
            else if (info.iVal[1] <= 0)
            {
                info.hp = 0;
            }
        }

        /// <summary>
        /// 描写AI
        /// </summary>
        protected override void paint(GameObjectInfo info)
        {
        }
        public override bool death(GameObjectInfo info)
        {
            return true;
        }

        /// <summary>
        /// 死亡判定
        /// </summary>
        public override bool isDeath(GameObjectInfo info)
        {
            if (info.hp <= 0) return true;
            return false;
        }

        private static SandyThunderEffect handler = new SandyThunderEffect();
    }
}
