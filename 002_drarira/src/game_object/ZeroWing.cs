/*
 * Creates an invisible circular hitbox that stays at a fixed offset from a target object and
 * passes any damage it takes on to that target. Its hp is very large and isDeath ignores hp, so it
 * is removed only once iVal[10] is anything but 1.
 */
namespace drarira.game_object
{
public class ZeroWing : GameObject
{
    private static ZeroWing handler = new ZeroWing();

    public static GameObjectInfo create(float x, float y,float r, GameObjectInfo target)
    {
        GameObjectInfo info = GameObjectManager.createEnemyInfo();
        info.handler = ZeroWing.handler;
        info.bounding.div = 1;
        info.bounding.r = r;
        info.attack = 1;
        info.hp = 10000000;
        info.iVal[0] = info.hp;
        info.imageId = "white_ball";
        info.pos.X = target.pos.X + x;
        info.pos.Y = target.pos.Y + y;
        info.fVal[2] = x;
        info.fVal[3] = y;
        info.fVal[4] = info.pos.X;
        info.fVal[5] = info.pos.Y;
        info.iVal[10] = 1;
        info.oVal[0] = target;
        info.image = drarira.image.GameImage.create(info.imageId);

        info.image.alpha(0);

        return info;
    }
    override protected void move(GameObjectInfo info)
    {
        GameObjectInfo t = ((GameObjectInfo)info.oVal[0]);
        info.pos.X = info.fVal[2] + t.pos.X;
        info.pos.Y = info.fVal[3] + t.pos.Y;

        // iVal[0] holds last frame's hp; e.g. 10000000 falling to 9999990 takes 10 from the
        // target.
        int dHp = info.iVal[0] - info.hp;
        info.iVal[0] = info.hp;
        t.hp -= dHp;
    }
    override protected void paint(GameObjectInfo info)
    {
    }
    //死んだ時に呼ばれる処理を記載する
    public override bool death(GameObjectInfo info)
    {
        return true;
    }
    //死亡判定を返す
    public override bool isDeath(GameObjectInfo info)
    {
        if (info.iVal[10] != 1)
        {
            return true;
        }
        return false;
    }
}
}
