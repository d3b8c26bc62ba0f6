/*
 * Builds and returns the GameObjectInfo records for ordinary enemies, the five named bosses and
 * target-following helper objects. Each overload takes an info object, either one passed back in
 * for reuse or a fresh one from a GameObjectManager factory, and fills in its handler, ids,
 * position, stats and image. It then attaches a mover chosen by the id string, and a hit box and
 * child images chosen by the image id. The boss overload also writes the shared static
 * ShootingInfo fields (current boss, time limit, hp stocks, enemy count), so creating a boss
 * replaces the boss registered before it.
 */
using System;

using Microsoft.Xna.Framework;

using drarira.image;
using drarira.shooting_info;
using drarira.util;
using drarira.manager;
using drarira.game_object.mover;
using drarira.game_object.mover.d2;

namespace drarira.game_object
{
    /**
     * 敵達から生成
     */
    public partial class EnemyGameObject : GameObject
    {
        /// <summary>
        /// Full enemy setup. The id string picks the mover. "curve" aims a SplineMover at a point
        /// 200 units past the screen size along the heading: with d = 0 and x = 100 the target X is
        /// width + 300, and its Y stays y. Ids starting with "straight_player" aim a BasicMover at
        /// the player's current position. An id that matches no branch leaves moverInfo as it was,
        /// so it stays null or keeps the reused object's mover.
        /// </summary>
        static public GameObjectInfo create(string id, string imageId, float x, float y, int d, int turnD, float curvePow, float a, float aLimit, float speed, int stopTime, int stopingTime, float turnA, float turnALimit, float turnSpeed,
            int bulletTime, string danmakuDiv, string bulletDiv, int bulletColorR, int bulletColorG, int bulletColorB, int bulletWait, int bulletCount, float bulletS, float bulletA,
            float bulletLimit, int hp, string itemDiv, int score, float elementPow, float[] val, bool effectFlag, GameObjectInfo target, bool scriptEnemyFlag, GameObjectInfo rInfo)
        {
            // 使いまわし情報がある場合
            GameObjectInfo info;
            // A reused info takes precedence over effectFlag. Any field not assigned below keeps
            // the value it held before.
            if (rInfo != null) info = rInfo;
            // エフェクトの場合
            else if (effectFlag) info = GameObjectManager.createEffectInfo();
            // 敵の場合
            else info = GameObjectManager.createEnemyInfo();

            // 自分を管理するGameObjectHandlerをセット
            info.handler = handler;

            // id
            info.id = id;
            // 画像のid
            info.imageId = imageId;

            // 座標
            info.pos.X = x;
            info.pos.Y = y;

            // 移動単位ベクトル
            info.d.X = (float)(Math.Cos(MathHelper.ToRadians(d)));
            // d is in degrees and becomes a unit vector: d = 0 gives (1, 0) and d = 90 gives (0,
            // 1). The curve branch scales this vector, so it must be set before the mover is
            // chosen.
            info.d.Y = (float)(Math.Sin(MathHelper.ToRadians(d)));
            // Z is cleared so a reused info leaves nothing behind in the third component.
            info.d.Z = 0.0f;

            // 向かい方向
            info.turnD = turnD;
            // カーブの強さ
            info.curvePow = curvePow;

            // 移動時の加速度
            info.a = a;
            // 移動時の加速度の上限
            info.aLimit = aLimit;

            // 移動時の速度
            info.s = speed;
            // 停止時間
            info.stopTime = stopTime;
            // 停止した時間
            info.stopingTime = stopingTime;
            // 向かう時の加速度
            info.turnA = turnA;
            // 向かう時の加速度の上限
            info.turnALimit = turnALimit;
            // 回転の移動速度
            info.turnSpeed = turnSpeed;

            // 弾初期化時間
            info.bulletTime = bulletTime;
            
            // 使う弾幕
            info.danmakuDiv = danmakuDiv;
            // 弾の種類
            info.bulletDiv = bulletDiv;
            // 弾の色
            info.bulletColorR = bulletColorR;
            info.bulletColorG = bulletColorG;
            info.bulletColorB = bulletColorB;
            // 弾の発射間隔
            info.bulletWait = bulletWait;
            // 同時発射数
            info.bulletCount = bulletCount;
            // 弾の速度
            info.bulletS = bulletS;
            // 弾の加速度
            info.bulletA = bulletA;
            // 弾の加速度の上限
            info.bulletLimit = bulletLimit;

            // hp
            info.hp = hp;
            // 落とすアイテム
            info.itemDiv = itemDiv;
            // 与えるスコア
            info.score = score;
            // 属性値
            info.elementPow = elementPow;

            // Stored as given. The follower overloads always set this to false.
            info.scriptEnemyFlag = scriptEnemyFlag;
            
            // 攻撃力
            info.attack = 1;

            // ICustom
            info.iVal[0] = 0;
            // The four integer slots are zeroed here. The tank_zako branch below overwrites
            // iVal[0] with the heading.
            info.iVal[1] = 0;
            info.iVal[2] = 0;
            info.iVal[3] = 0;

            // FCustom
            if (val != null)
            {
                // Each val[i] is copied into fVal[i] at the same index, so a val longer than fVal
                // throws. When val is null nothing is copied, and a reused info keeps its old fVal
                // values.
                for (int i = 0; i < val.Length; i++)
                {
                    // Slots past val.Length are not cleared.
                    info.fVal[i] = val[i];
                }
            }

            // 直進
            if (id == "straight") info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(d, speed, a, aLimit), info);

            // カーブ
            else if (id == "curve") info.moverInfo = MoverInfo.setMoverInfo(SplineMover.create((GameManager.width + 200) * info.d.X + x, (GameManager.height + 200) * info.d.Y + y, speed, a, aLimit, turnD, curvePow), info);

            // 直進して回転
            else if (id == "straight_turn") info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(d, speed, a, aLimit), info);

            // 回転して射撃
            else if (id == "rotate")
            {
                // The "rotate" enemy gets a composite Mover holding two RotateMovers, added in
                // this order to its handler.
                info.moverInfo = Mover.create();
                // The first RotateMover uses the full turn settings, passes 2, and takes curvePow.
                info.moverInfo.handler.add(info.moverInfo, MoverInfo.setMoverInfo(RotateMover.create(target, d, speed, a, aLimit, turnSpeed, turnA, turnALimit, 2, curvePow), info));
                // The second RotateMover starts at angle 0 with the same speed and acceleration,
                // but every turn argument is 0.
                info.moverInfo.handler.add(info.moverInfo, MoverInfo.setMoverInfo(RotateMover.create(target, 0, speed, a, aLimit, 0, 0, 0, 0, 0), info));
            }

            // wall
            else if (id == "wall") info.moverInfo = MoverInfo.setMoverInfo(WallMover.create(d, (turnD > 0), (int)curvePow, speed, a, aLimit), info);

            // search
            else if (id == "search") info.moverInfo = MoverInfo.setMoverInfo(SearchMover.create(GameObjectManager.player, d, turnD, (int)curvePow, (int)turnA, speed, a, aLimit), info);

            // 電車に沿う
            else if (id.StartsWith("straight_train")) info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(d, speed, a, aLimit), info);

            // 自分に向かって直進
            else if (id.StartsWith("straight_player")) info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(info.pos.X, info.pos.Y, GameObjectManager.player.pos.X, GameObjectManager.player.pos.Y), speed, a, aLimit), info);

            // 画像
            info.image = GameImage.create(imageId);

            // 弾
            if (imageId == "zakoFire")
            {
                // With div 2 the hit box uses width and height, here a 40 by 40 box. This first
                // check compares the imageId parameter and the later ones compare info.imageId,
                // which holds the same value.
                info.bounding.div = 2;
                info.bounding.w = 40;
                info.bounding.h = 40;
            }
            else if (info.imageId == "zakoSoldier")
            {
                info.bounding.div = 2;
                info.bounding.w = 40;
                info.bounding.h = 40;
            }
            else if (info.imageId == "tama_zako")
            {
                info.bounding.div = 2;
                info.bounding.w = 40;
                info.bounding.h = 40;
            }
            else if (info.imageId == "tank_zako")
            {
                info.bounding.div = 2;
                info.bounding.w = 40;
                info.bounding.h = 40;
                // The tank is drawn as one body plus three child images: the gun in slot 2 and the
                // two rings in slots 0 and 1.
                info.childImageFlag = true;
                // The gun sits at a fixed offset of (-1, 1) and does not depend on the heading.
                info.childImage[2] = GameImage.create("tank_zako_gun");
                info.childImage[2].x = -1f;
                info.childImage[2].y = 1f;

                // The distance from the origin to (26, 0) is the radius at which both rings sit.
                float l2 = Util.length(0, 0, 26, 0);
                info.childImage[0] = GameImage.create("tank_zako_ring_r");
                // The rings are placed at right angles to the heading. For d = 0 the "r" ring sits
                // at about (0, -l2) and the "l" ring at about (0, l2).
                info.childImage[0].x = l2 * (float)(Math.Cos(MathHelper.ToRadians(d - 90)));
                info.childImage[0].y = l2 * (float)(Math.Sin(MathHelper.ToRadians(d - 90)));
                info.childImage[1] = GameImage.create("tank_zako_ring_l");
                info.childImage[1].x = l2 * (float)(Math.Cos(MathHelper.ToRadians(d + 90)));
                info.childImage[1].y = l2 * (float)(Math.Sin(MathHelper.ToRadians(d + 90)));
                // C# % keeps the sign of the dividend, so d = 45 gives -45 and d = 0 gives -90,
                // not 270.
                info.dVal[0] = (d - 90.0f) % 360.0f;
                // The starting heading is kept as an integer.
                info.iVal[0] = d;
            }
            else if (info.imageId == "zakoGolem" || info.imageId == "zakoGolemBlack")
            {
                info.bounding.div = 2;
                info.bounding.w = 40;
                info.bounding.h = 40;
            }
            else if (info.imageId == "zakoOsa" || info.imageId == "zakoOsaBlack")
            {
                info.bounding.div = 2;
                info.bounding.w = 200;
                info.bounding.h = 110;
            }
            else if (info.imageId == "golem_robo" || info.imageId == "golem_robo_powered")
            {
                info.bounding.div = 2;
                info.bounding.w = 150;
                info.bounding.h = 130;
            }
            else if (info.imageId == "dekamaru")
            {
                // div 1 uses the radius r instead of width and height.
                info.bounding.div = 1;
                info.bounding.r = 90.0f;
            }
            else if (info.imageId == "bossSandy")
            {
                info.bounding.div = 2;
                info.bounding.w = 56;
                info.bounding.h = 100;
            }
            // 影縛りクロス
            else if (info.imageId == "yami_cross")
            {
                info.bounding.div = 2;
                info.bounding.w = 50;
                info.bounding.h = 50;
                // The cross image starts fully transparent.
                info.image.alpha(0);
            }

            // The caller receives the same object that was filled in, which is rInfo itself when
            // one was passed.
            return info;
        }

        /// <summary>
        /// Convenience overload with optional trailing arguments. It passes null for rInfo, so it
        /// always gets a new info from the effect or enemy factory.
        /// </summary>
        static public GameObjectInfo create(string id, string imageId, float x, float y, int d, int turnD, float curvePow, float a, float aLimit, float speed, int stopTime, int stopingTime, float turnA, float turnALimit, float turnSpeed,
            int bulletTime, string danmakuDiv, string bulletDiv, int bulletColorR, int bulletColorG, int bulletColorB, int bulletWait, int bulletCount, float bulletS, float bulletA,
            float bulletLimit, int hp, string itemDiv, int score, float elementPow, float[] val = null, bool effectFlag = false, GameObjectInfo target = null, bool scriptEnemyFlag = false)
        {
            return EnemyGameObject.create(id, imageId, x, y, d, turnD, curvePow, a, aLimit, speed, stopTime, stopingTime, turnA, turnALimit, turnSpeed,
            bulletTime, danmakuDiv, bulletDiv, bulletColorR, bulletColorG, bulletColorB, bulletWait, bulletCount, bulletS, bulletA,
            bulletLimit, hp, itemDiv, score, elementPow, val, effectFlag, target, scriptEnemyFlag, null);
        }

        /// <summary>
        /// Boss setup by id alone. Only "shieldia", "soldia", "chanter", "sandy" and "zero" get
        /// position, hp, hit box, danmaku delegates and a mover. Any other id returns an info with
        /// just the common fields below set.
        /// </summary>
        static public GameObjectInfo create(string id, string imageId)
        {
            // Bosses always come from the enemy factory, whatever the id.
            GameObjectInfo info = GameObjectManager.createEnemyInfo();

            // 自分を管理するGameObjectHandlerをセット
            info.handler = handler;

            // id
            info.id = id;
            // 画像のid
            info.imageId = imageId;

            // stopTime
            info.stopTime = -1;

            // An empty danmakuDiv marks that no id-named pattern is set. Boss firing goes through
            // the danmaku delegates assigned below.
            info.danmakuDiv = "";

            // 攻撃力
            info.attack = 1;

            // 画像
            info.image = GameImage.create(imageId);

            // シールディア
            if (id == "shieldia")
            {
                // Every boss starts at (-20, -20) and is moved in by its BasicMover.
                info.pos.X = -20;
                info.pos.Y = -20;
                info.hp = 500;
                info.score = 5000;
                info.elementPow = 15;
                // Bosses use div 0 for their hit box and still set both width and height.
                info.bounding.div = 0;
                info.bounding.w = 35;
                info.bounding.h = 80;

                // The boss's attack and end behaviour come from the delegates shieldia and
                // shieldiaFinal. The first-action flag is raised along with them.
                info.danmakuActionFirst = true;
                info.danmakuAction = shieldia;
                info.danmakuFinal = shieldiaFinal;

                // With 2 hp stocks, enemyCount grows by (2 + 1) * 10 = 30.
                ShootingInfo.bossHpStock = 2;
                ShootingInfo.bossTime = 3600;
                // Registers this info as the current boss in shared state, replacing any earlier
                // one. bossMaxHp copies the hp set above, so hp must be assigned first.
                ShootingInfo.boss = info;
                ShootingInfo.bossMaxHp = info.hp;
                ShootingInfo.enemyCount += (ShootingInfo.bossHpStock + 1) * 10;
                ShootingInfo.bossFirstFlag = true;

                // The heading is the angle from (-20, -20) to (240, 180). Speed starts at 7 with
                // acceleration -0.08. The last argument is the straight-line distance between the
                // same two points.
                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(-20, -20, 240, 180), 7.0f, -0.08f, 1.0f, 2, Util.length(-20, -20, 240, 180)), info);

                // Shieldia alone resets these shield-related static fields. The other bosses leave
                // them as they are.
                ShootingInfo.isShieldiaFlag = false;
                ShootingInfo.shieldCount = 0;
                ShootingInfo.shieldFlag = true;
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[10] = 0;
                info.iVal[11] = 0;
                info.iVal[13] = 0;
                // The object slot is cleared so that no earlier reference carries over.
                info.oVal[0] = null;
            }
            // ソルディア
            else if (id == "soldia")
            {
                info.pos.X = -20;
                info.pos.Y = -20;
                // Soldia has 1800 hp and the same entry path as shieldia, with a shorter bossTime
                // of 3000.
                info.hp = 1800;
                info.score = 5000;
                info.elementPow = 15;
                info.bounding.div = 0;
                info.bounding.w = 35;
                info.bounding.h = 80;

                info.danmakuActionFirst = true;
                info.danmakuAction = soldia;
                info.danmakuFinal = soldiaFinal;

                ShootingInfo.bossHpStock = 2;
                ShootingInfo.bossTime = 3000;
                ShootingInfo.boss = info;
                ShootingInfo.bossMaxHp = info.hp;
                ShootingInfo.enemyCount += (ShootingInfo.bossHpStock + 1) * 10;
                ShootingInfo.bossFirstFlag = true;

                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(-20, -20, 240, 180), 7.0f, -0.08f, 1.0f, 2, Util.length(-20, -20, 240, 180)), info);

                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[13] = 0;
                // Soldia starts with iVal[15] at 1, while zero sets the same slot to 3.
                info.iVal[15] = 1;
            }
            // チャンター
            else if (id == "chanter")
            {
                info.pos.X = -20;
                info.pos.Y = -20;
                // Chanter has 4000 hp, the longest time limit of 4500 and a larger hit box.
                info.hp = 4000;
                info.score = 5000;
                info.elementPow = 15;
                info.bounding.div = 0;
                info.bounding.w = 46;
                info.bounding.h = 87;

                info.danmakuActionFirst = true;
                info.danmakuAction = chanter;
                info.danmakuFinal = chanterFinal;

                ShootingInfo.bossHpStock = 2;
                ShootingInfo.bossTime = 4500;
                ShootingInfo.boss = info;
                ShootingInfo.bossMaxHp = info.hp;
                ShootingInfo.enemyCount += (ShootingInfo.bossHpStock + 1) * 10;
                ShootingInfo.bossFirstFlag = true;

                // Chanter flies toward (240, 150) instead of (240, 180), and its acceleration is
                // -0.06.
                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(-20, -20, 240, 150), 7.0f, -0.06f, 1.0f, 2, Util.length(-20, -20, 240, 150)), info);

                info.iVal[4] = 0;
                info.iVal[5] = 0;
            }
            // サンディー
            else if (id == "sandy")
            {
                info.pos.X = -20;
                info.pos.Y = -20;
                info.hp = 2000;
                info.score = 5000;
                info.elementPow = 15;
                info.bounding.div = 0;
                info.bounding.w = 56;
                info.bounding.h = 100;

                info.danmakuActionFirst = true;
                info.danmakuAction = sandy;
                info.danmakuFinal = sandyFinal;

                // Sandy has 4 hp stocks, so enemyCount grows by (4 + 1) * 10 = 50.
                ShootingInfo.bossHpStock = 4;
                ShootingInfo.bossTime = 2400;
                ShootingInfo.boss = info;
                ShootingInfo.bossMaxHp = info.hp;
                ShootingInfo.enemyCount += (ShootingInfo.bossHpStock + 1) * 10;
                ShootingInfo.bossFirstFlag = true;
                // Only sandy sets this flag, and no other branch here clears it.
                ShootingInfo.sandyBossFlag = true;

                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(-20, -20, 240, 150), 7.0f, -0.06f, 1.0f, 2, Util.length(-20, -20, 240, 150)), info);

                // Sandy's first integer slot starts at -80 rather than 0.
                info.iVal[0] = -80;
                info.iVal[1] = 0;
                info.iVal[2] = 0;
                info.iVal[4] = 0;
                info.iVal[7] = 0;
                info.iVal[8] = 0;
                info.iVal[9] = 0;
            }
            // ゼロ
            else if (id == "zero")
            {
                info.pos.X = -20;
                info.pos.Y = -20;
                info.hp = 5000;
                info.score = 5000;
                // Zero gets elementPow 5, where the other bosses get 15.
                info.elementPow = 5;
                info.bounding.div = 0;
                info.bounding.w = 85;
                info.bounding.h = 80;

                info.danmakuActionFirst = true;
                info.danmakuAction = zero;
                info.danmakuFinal = zeroFinal;

                // Zero has 4 hp stocks and 3600 frames of time, and adds 50 to enemyCount.
                ShootingInfo.bossHpStock = 4;
                ShootingInfo.bossTime = 3600;
                ShootingInfo.boss = info;
                ShootingInfo.bossMaxHp = info.hp;
                ShootingInfo.enemyCount += (ShootingInfo.bossHpStock + 1) * 10;
                ShootingInfo.bossFirstFlag = true;

                info.moverInfo = MoverInfo.setMoverInfo(BasicMover.create(Util.toDegrees(-20, -20, 240, 180), 7.0f, -0.06f, 1.0f, 2, Util.length(-20, -20, 240, 180)), info);

                info.iVal[15] = 3;
                info.iVal[4] = 0;
                info.iVal[5] = 0;
                info.iVal[6] = 0;
                // Zero also clears float slot 6 along with its integer slots.
                info.fVal[6] = 0;
            }

            // For an unknown id this is an enemy info with no mover, no hp set here and no boss
            // registration.
            return info;
        }

        /// <summary>
        /// Helper object that follows target through an OptionMover, using the search offsets and
        /// speed. It comes from the effect factory and starts with hp 1 and no danmaku.
        /// </summary>
        static public GameObjectInfo create(string id, string imageId, float x, float y, float searchX, float searchY, float speed, GameObjectInfo target)
        {
            GameObjectInfo info = GameObjectManager.createEffectInfo();

            // 自分を管理するGameObjectHandlerをセット
            info.handler = handler;

            // id
            info.id = id;
            // 画像のid
            info.imageId = imageId;

            // 座標
            info.pos.X = x;
            info.pos.Y = y;

            // 移動時の速度
            info.s = speed;

            info.danmakuDiv = "";
            info.hp = 1;

            info.scriptEnemyFlag = false;

            // stopTime -1 matches the boss overload. Only the full enemy overload passes a caller
            // value here.
            info.stopTime = -1;

            // target is passed to the mover as given, so what the follower tracks depends on the
            // caller's object.
            info.moverInfo = MoverInfo.setMoverInfo(OptionMover.create(target, searchX, searchY, speed), info);

            info.image = GameImage.create(imageId);

            // Integer slots 0 to 3 and dVal[0] are zeroed so that a pooled info starts clean.
            info.iVal[0] = 0;
            info.iVal[1] = 0;
            info.iVal[2] = 0;
            info.iVal[3] = 0;

            info.dVal[0] = 0;

            return info;
        }

        /// <summary>
        /// Same as the follower overload above, except the info comes from the effect-middle
        /// factory.
        /// </summary>
        static public GameObjectInfo create2(string id, string imageId, float x, float y, float searchX, float searchY, float speed, GameObjectInfo target)
        {
            GameObjectInfo info = GameObjectManager.createEffectMiddleInfo();

            // 自分を管理するGameObjectHandlerをセット
            info.handler = handler;

            // id
            info.id = id;
            // 画像のid
            info.imageId = imageId;

            // 座標
            info.pos.X = x;
            info.pos.Y = y;

            // 移動時の速度
            info.s = speed;

            info.danmakuDiv = "";
            info.hp = 1;

            info.scriptEnemyFlag = false;

            info.stopTime = -1;

            // Movement setup is identical to the other follower overload.
            info.moverInfo = MoverInfo.setMoverInfo(OptionMover.create(target, searchX, searchY, speed), info);

            info.image = GameImage.create(imageId);

            info.iVal[0] = 0;
            info.iVal[1] = 0;
            info.iVal[2] = 0;
            info.iVal[3] = 0;

            // Only dVal[0] is cleared. Other dVal slots keep whatever the factory gave them.
            info.dVal[0] = 0;

            return info;
        }
    }
}
