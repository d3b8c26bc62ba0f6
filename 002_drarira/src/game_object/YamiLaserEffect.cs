/*
 * Runs a delayed laser as an invisible effect object. create starts a charge effect and records
 * the spawn point, target and lifetime. move fires the laser bullet and its beam effect when the
 * frame counter iVal[2] reaches 80, and ends the object once the counter reaches the lifetime in
 * iVal[1]. death removes the effects the object still holds.
 */
namespace drarira.game_object
{
    public class YamiLaserEffect : GameObject
    {
        private static YamiLaserEffect handler = new YamiLaserEffect();

        public static GameObjectInfo create(float x, float y,int time, GameObjectInfo target, bool seFlag)
        {
            GameObjectInfo info = GameObjectManager.createEffect2Info();
            info.handler = YamiLaserEffect.handler;
            info.hp = 1;
            info.imageId = "mb1_red";
            info.pos.X = x;
            info.pos.Y = y;
            info.image = drarira.image.GameImage.create(info.imageId);
            // The image is kept fully transparent and paint draws nothing, so the object only
            // serves as a timer and anchor for its effects.
            info.image.alpha(0);
            info.iVal[1] = time;
            info.iVal[2] = 0;
            info.fVal[2] = x;
            info.fVal[3] = y;
            // fVal[4..5] record pos at spawn so that move can add any later displacement of pos to
            // the spawn point in fVal[2..3].
            info.fVal[4] = info.pos.X;
            info.fVal[5] = info.pos.Y;
            info.oVal[0] = target;
            info.iVal[3] = seFlag?1:0;
            info.oVal[1] = drarira.effect.EffectManager.effect("zero_lazer2"
                   , drarira.manager.GameManager.x + x
                   , drarira.manager.GameManager.y + y
                   , 0f, new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), target);
            if (seFlag)
            {
                drarira.sound.SoundManager.playSE("power_tame", true);
            }
            // This stays null until the beam fires, and death relies on that to skip deleting beam
            // effects.
            info.oVal[2] = null;
            return info;
        }
        override protected void move(GameObjectInfo info)
        {
            if (info.iVal[2] == 80)
            {
                // The laser origin is the spawn point shifted by however far pos has moved since
                // create.
                float x = info.fVal[2] + (info.pos.X - info.fVal[4]);
                float y = info.fVal[3] + (info.pos.Y - info.fVal[5]);

                // The bullet lives time - 80 frames, so it ends together with this object; e.g.
                // time 200 fires at counter 80 and gives the bullet 120 frames.
                NewLazerBullet.create(GameObjectManager.createEffect2Info(), x, y, 90, 10, 1, info.iVal[1] - 80, (GameObjectInfo)info.oVal[0], 0,0,255);
                info.oVal[2] = drarira.effect.EffectManager.effect("zero_lazer1"
                   , drarira.manager.GameManager.x + x
                   , drarira.manager.GameManager.y + y
                   , 0f, new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), (GameObjectInfo)info.oVal[0]);
                if (info.iVal[3] == 1)
                {
                    drarira.sound.SoundManager.playSE("yami_laser", true);
                }
            }
            // The counter is checked before it is incremented, so the first move call sees 0 and
            // the beam fires on the 81st call.
            if (info.iVal[2] >= info.iVal[1])
            {
                info.hp = -1;
            }
            info.iVal[2]++;
        }
        override protected void paint(GameObjectInfo info)
        {
        }
        //死んだ時に呼ばれる処理を記載する
        public override bool death(GameObjectInfo info)
        {
            // The charge effects are deleted only if the object dies before the beam has fired.
            if (info.iVal[2] < 80)
            {
                foreach (drarira.effect.GameEffect effect in (drarira.effect.GameEffect[])info.oVal[1])
                {
                    drarira.effect.EffectManager.deleteEffect(effect, true);
                }

            }
            if (info.oVal[2] != null)
            {
                foreach (drarira.effect.GameEffect effect in (drarira.effect.GameEffect[])info.oVal[2])
                {
                    drarira.effect.EffectManager.deleteEffect(effect, true);
                }
                info.oVal[2] = null;
            }
            return true;
        }
    }
}
