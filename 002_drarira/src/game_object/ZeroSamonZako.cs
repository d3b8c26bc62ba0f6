/*
 * Spawns a rotating enemy that fades in over 35 frames and then attacks in one of two patterns,
 * chosen by div and kept in iVal[5]. create sets hp from div, plays the appear effect and sound,
 * and leaves the image transparent. move drives everything from the frame counter iVal[4], while
 * iVal[0] separately counts frames for the rotation in paint. Pattern 1 fires aimed bullets and
 * later drifts away. Pattern 2 locks an angle toward the player, moves along it and fires bullets
 * using that same angle. Only a kill by damage drops a stone and adds to the combo count.
 */
namespace drarira.game_object
{
public class ZeroSamonZako : GameObject
{
    private static ZeroSamonZako handler = new ZeroSamonZako();

    public static GameObjectInfo create(float x, float y, int div)
    {
        GameObjectInfo info = GameObjectManager.createEnemyInfo();
        info.handler = ZeroSamonZako.handler;
        // The bounding div stays 0 until the fade-in ends at frame 35, when move switches it to 2.
        info.bounding.div = 0;
        info.bounding.w = 50;
        info.bounding.h = 50;
        info.attack = 1;
        // Any div other than 1 or 2 leaves hp at whatever createEnemyInfo set, and move runs
        // neither attack pattern.
        if (div == 1)
        {
            info.hp = 50;
        }
        else if (div == 2)
        {
            info.hp = 30;
        }
        info.imageId = "yami_cross";
        info.pos.X = x;
        info.pos.Y = y;
        info.image = drarira.image.GameImage.create(info.imageId);

        info.iVal[0] = 0;
        info.image.alpha(0);

        drarira.effect.EffectManager.effect("yami_out"
            , drarira.manager.GameManager.x + info.pos.X
            , drarira.manager.GameManager.y + info.pos.Y
            , 0f, new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), null);
        info.iVal[4] = 0;
        drarira.sound.SoundManager.playSE("yami_out", true);
        info.iVal[5] = div;

        return info;
    }
    override protected void move(GameObjectInfo info)
    {
        // Both counters are incremented first, so the first call sees 1.
        info.iVal[0]++;
        info.iVal[4]++;
        if (info.iVal[4] < 35)
        {
            // Alpha ramps linearly; e.g. frame 17 gives 17*255/35 ≈ 123.9, which is cast to 123.
            info.image.alpha((byte)(info.iVal[4] * 255f / 35f));
        }
        if (info.iVal[4] == 35)
        {
            info.bounding.div = 2;
            info.image.alpha(255);
        }
        if (info.iVal[5] == 1)
        {
            // Fires on multiples of 25 from frame 40 on, that is at 50, 75, 100 and so on, each
            // time aimed at the player's current position.
            if (info.iVal[4] >= 40 && info.iVal[4] % 25 == 0)
            {
                int radius = 20;
                // A shot is skipped unless the enemy is more than 20 units inside the field on
                // every side.
                if (info.pos.X - radius > 0 && info.pos.X + radius < drarira.manager.GameManager.width
                    && info.pos.Y - radius > 0 && info.pos.Y + radius < drarira.manager.GameManager.height)
                {
                    drarira.sound.SoundManager.playSE("bullet2", true);
                    BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y
                        , game_object.mover.d2.BasicMover.create(drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), 1.5f, 0, 0)
                        , "vb1_purple");
                }
            }
            // At frame 150 the enemy starts moving: at 140 degrees if it is left of x 240,
            // otherwise at 40 degrees.
            if (info.iVal[4] == 150)
            {
                float degree = 0;
                if (info.pos.X < 240)
                {
                    degree = 140;
                }
                else
                {
                    degree = 40;
                }

                info.moverInfo = game_object.mover.MoverInfo.setMoverInfo(game_object.mover.d2.BasicMover.create(degree, 1.5f, 0, 0), info);
                info.movingFlag = true;
            }
        }
        else if(info.iVal[5] == 2)
        {
            int radius = 20;
            // Fires every 4th frame from 40 on; fVal[1] was already set at frame 35, so each
            // bullet uses the angle locked then.
            if (info.iVal[4] >= 40 
                && info.iVal[4] % 4 == 0
                && info.pos.X - radius > 0 && info.pos.X + radius < drarira.manager.GameManager.width
                && info.pos.Y - radius > 0 && info.pos.Y + radius < drarira.manager.GameManager.height)
            {
                BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y
                    , game_object.mover.d2.BasicMover.create(info.fVal[1], -5f, 0.3f, 24)
                    , "vb1_purple");
            }
            if (info.iVal[4] == 35)
            {
                // The aim is taken only once, so later player movement steers neither the enemy
                // nor its bullets.
                info.fVal[1] = drarira.util.Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y);
                info.moverInfo = game_object.mover.MoverInfo.setMoverInfo(game_object.mover.d2.BasicMover.create(info.fVal[1], 1f, 0.1f, 20), info);
                info.movingFlag = true;
            }
        }
    }
    override protected void paint(GameObjectInfo info)
    {
        // Rotates 6 units per frame; e.g. after 60 frames the angle is 360.
        info.image.rotate(info.iVal[0] * 6);
    }
    //死んだ時に呼ばれる処理を記載する
    public override bool death(GameObjectInfo info)
    {
        // isDeath also returns true when the enemy leaves the field, and in that case this block
        // is skipped.
        if (info.hp <= 0)
        {
            drarira.effect.EffectManager.effect("soldier_option_del"
                  , drarira.manager.GameManager.x + info.pos.X
                  , drarira.manager.GameManager.y + info.pos.Y
                  , 0f, new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), new Microsoft.Xna.Framework.Vector3(0f, 0f, 0f), null);
            drarira.sound.SoundManager.playSE("yami_zako_death", true);
            long power = drarira.manager.GameManager.getBossBulletPow();
            drarira.shooting_info.ShootingInfo.nowCrystalComobCount++;
            ElementStoneEffect.create(info.pos.X, info.pos.Y, power, false);
        }
        return true;
    }
    //死亡判定を返す
    public override bool isDeath(GameObjectInfo info)
    {
        // The top edge is not checked, so only the left, right and bottom bounds remove the enemy.
        if (info.hp <= 0 || info.pos.X < -30 || info.pos.X > 510 || info.pos.Y > 590)
        {
            return true;
        }
        return false;
    }
}
}
