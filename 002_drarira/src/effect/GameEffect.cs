/*
 * Base class for one emitter. create turns a prototype plus EffectData into a configured instance,
 * action advances it each frame, paint draws it and delete starts its end. On each active frame
 * the emitter advances its own StateValues and uses its life and interval to decide whether to
 * emit. When it emits, it places emitterCount particles by one of four patterns (point, line,
 * ring, sphere), adds random spread and hands each particle to the subclass through
 * createParticle. The state runs INIT (waiting out the delay), then ACTIVE, then STOP, after which
 * the manager releases the effect.
 */
using System;
using drarira.util;
using Microsoft.Xna.Framework;

namespace drarira.effect
{
    public abstract class GameEffect
    {
        /// <summary>
        /// One generator shared by every effect for all random spread, shake, angles and random
        /// directions.
        /// </summary>
        public static Random random = new Random();

        public const int STATE_INIT = 1;
        public const int STATE_ACTIVE = 2;
        public const int STATE_STOP = 3;

        /// <summary>
        /// Set by create on the new instance; action reads all emission settings from it every
        /// frame.
        /// </summary>
        public EffectData emitterEffectData;

        /// <summary>
        /// Per-instance animated emitter parameters. action advances each of them once per active
        /// frame and reads .val as the current value.
        /// </summary>
        private StateValue emitterDirectionX = new StateValue();
        private StateValue emitterDirectionY = new StateValue();
        private StateValue emitterDirectionZ = new StateValue();

        /// <summary>
        /// Radius, rotation and angular span for the ring and sphere patterns.
        /// </summary>
        private StateValue emitterCircleR = new StateValue();
        private StateValue emitterCircleRotateX = new StateValue();
        private StateValue emitterCircleRotateY = new StateValue();
        private StateValue emitterCircleRotateZ = new StateValue();
        private StateValue emitterCircleAngle = new StateValue();

        /// <summary>
        /// Length and rotation for the line pattern.
        /// </summary>
        private StateValue emitterLineLen = new StateValue();
        private StateValue emitterLineRotateX = new StateValue();
        private StateValue emitterLineRotateY = new StateValue();
        private StateValue emitterLineRotateZ = new StateValue();

        /// <summary>
        /// Launch point, direction and rotation given to create. fireRotate is passed unchanged to
        /// every createParticle.
        /// </summary>
        private float fireX;
        private float fireY;
        private float fireZ;
        private Vector3 fireD;
        private Vector3 fireRotate;

        /// <summary>
        /// Optional object whose movement shifts the emission point; null keeps emission at the
        /// launch point.
        /// </summary>
        public GamePosition fireTarget;

        //targetが設定されていた場合の、エフェクト発生時の座標
        private Vector2 targetOriginPos;

        //エフェクトの生成をやめるまでのカウント
        private int nowEmitterLife;

        /// <summary>
        /// Frames left before the effect becomes active; it counts down only while state is INIT.
        /// </summary>
        private int delay;

        private int state;

        // Set by delete; a particle with life 0 or less expires only after it.
        protected bool deleted;

        /// <summary>
        /// Must return a new instance, because create configures the returned object and never the
        /// prototype it is called on.
        /// </summary>
        public abstract GameEffect createSub(EffectData effectData);

        /// <summary>
        /// Called from release, after the manager has seen action return true.
        /// </summary>
        public abstract void releaseSub();

        /// <summary>
        /// Per-frame particle update. Its return value counts only for emitters with emitterLife
        /// &gt; 0, where true together with a used-up life stops the effect.
        /// </summary>
        public abstract bool actionSub();

        /// <summary>
        /// Receives one particle's position and its direction vector, built from the angles
        /// computed in action.
        /// </summary>
        public abstract void createParticle(float x, float y, float z, Vector3 d, Vector3 rotate);

        public abstract void paintSub();

        /// <summary>
        /// Called from delete with the same fade-out flag.
        /// </summary>
        public abstract void deleteSub(bool fadeoutFlag);

        /// <summary>
        /// Called on a prototype. It copies the timing, launch values and animated parameters into
        /// the instance that createSub returns.
        /// </summary>
        public GameEffect create(EffectSetData setData, float x, float y, float z, Vector3 d, Vector3 rotate, GamePosition target)
        {
            //child
            GameEffect e = createSub(setData.data);
            e.emitterEffectData = setData.data;
            e.deleted = false;
            e.delay = setData.data.delay;
            // An emitter with life > 0 counts nowEmitterLife down from emitterLife. Any other
            // emitter counts up from 0 and uses the count only for the interval check.
            if (setData.data.emitterLife <= 0)
            {
                e.nowEmitterLife = 0;
            }
            else
            {
                e.nowEmitterLife = setData.data.emitterLife;
            }

            e.fireX = x;
            e.fireY = y;
            e.fireZ = z;
            e.fireD = d;
            e.fireRotate = rotate;
            e.fireTarget = target;
            // Saving the target's position now lets action shift emission by how far the target
            // has moved since. A target at (100,50) that later sits at (110,45) shifts particles
            // by (10,-5).
            if (target != null)
            {
                e.targetOriginPos = target.getPos();
            }

            //値のコピー
            setData.data.emitterDirectionX.copy(e.emitterDirectionX);
            setData.data.emitterDirectionY.copy(e.emitterDirectionY);
            setData.data.emitterDirectionZ.copy(e.emitterDirectionZ);
            setData.data.emitterCircleR.copy(e.emitterCircleR);
            setData.data.emitterCircleRotateX.copy(e.emitterCircleRotateX);
            setData.data.emitterCircleRotateY.copy(e.emitterCircleRotateY);
            setData.data.emitterCircleRotateZ.copy(e.emitterCircleRotateZ);
            setData.data.emitterCircleAngle.copy(e.emitterCircleAngle);
            setData.data.emitterLineLen.copy(e.emitterLineLen);
            setData.data.emitterLineRotateX.copy(e.emitterLineRotateX);
            setData.data.emitterLineRotateY.copy(e.emitterLineRotateY);
            setData.data.emitterLineRotateZ.copy(e.emitterLineRotateZ);

            e.state = STATE_INIT;

            return e;
        }

        /// <summary>
        /// Called by the manager once action has returned true; the effect is then removed from the
        /// running list.
        /// </summary>
        public void release()
        {
            delay = 0;
            state = STATE_INIT;
            releaseSub();
        }

        /// <summary>
        /// Returns true once the effect has stopped, which makes the manager release and remove it.
        /// </summary>
        public bool action()
        {
            if (state == STATE_STOP)
            {
                return true;
            }

            // With delay 2 this block is skipped on the first two calls, while delay goes 2 to 1
            // to 0, and the effect is active from the third call.
            if (delay <= 0)
            { //アクティブ状態に
                // The first frame with delay at or below 0 switches to ACTIVE; later frames leave
                // the state alone.
                if (state == STATE_INIT)
                {
                    state = STATE_ACTIVE;
                }

                //状態の更新
                emitterDirectionX.action();
                emitterDirectionY.action();
                emitterDirectionZ.action();
                emitterCircleR.action();
                emitterCircleRotateX.action();
                emitterCircleRotateY.action();
                emitterCircleRotateZ.action();
                emitterCircleAngle.action();
                emitterLineLen.action();
                emitterLineRotateX.action();
                emitterLineRotateY.action();
                emitterLineRotateZ.action();

                //パーティクルの発生
                if (((emitterEffectData.emitterLife <= 0) && ((emitterEffectData.emitterInterval == 0) || (nowEmitterLife % emitterEffectData.emitterInterval == 0))) ||
                    ((emitterEffectData.emitterLife > 0) && ((emitterEffectData.emitterInterval == 0) || ((emitterEffectData.emitterLife - nowEmitterLife) % emitterEffectData.emitterInterval == 0)) && nowEmitterLife > 0))
                {
                    // Reached on emitting frames only. An emitter with emitterLife ≤ 0 emits when
                    // nowEmitterLife % interval is 0, from the first active frame on; interval 3
                    // emits at counts 0, 3 and 6. An emitter with life > 0 emits while
                    // nowEmitterLife > 0 and the elapsed frames (emitterLife - nowEmitterLife)
                    // divide evenly by the interval. Life 10 with interval 4 emits at counts 10, 6
                    // and 2, i.e. on frames 1, 5 and 9. Interval 0 emits every frame, and because
                    // it is tested first the modulo by zero is never reached. emitterDiv picks the
                    // pattern; any other value emits nothing.
                    if (emitterEffectData.emitterDiv == 1)
                    { //点型発生パターン

                        //fireの座標のほかに自分の特有の位置を加える
                        float x = emitterEffectData.emitterX + fireX;
                        float y = emitterEffectData.emitterY + fireY;
                        float z = emitterEffectData.emitterZ + fireZ;

                        //目標物があったら、エフェクト生成位置をシフトさせる

                        if (fireTarget != null)
                        {
                            // Only X and Y are shifted, so Z stays at the launch value.
                            Vector2 pos = fireTarget.getPos();
                            pos -= targetOriginPos;

                            x += pos.X;
                            y += pos.Y;
                        }

                        // Base direction: the launch direction plus the animated emitter
                        // direction.
                        float vx = fireD.X + emitterDirectionX.val;
                        float vy = fireD.Y + emitterDirectionY.val;
                        float vz = fireD.Z + emitterDirectionZ.val;

                        //発射方向の補正
                        if (emitterEffectData.emitterDirectionDiv == 1)
                        { //無補正
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 2)
                        { //横方向
                            // A base of (0,0,0) becomes (-90,0,270).
                            vx -= 90.0f;
                            vz += 270f;
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 3)
                        { //上方向
                            // A base of (0,0,0) becomes (-90,90,0).
                            vx -= 90f;
                            vy += 90f;
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 4)
                        { //中心方向
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 5)
                        { //外方向
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 6)
                        { //方向をランダムに
                            // Each axis is drawn uniformly in [0,360) and replaces the base
                            // entirely. The draw happens once per emitting frame, so every
                            // particle from this frame shares it before the spread is added.
                            vx = (float)random.NextDouble() * 360.0f;
                            vy = (float)random.NextDouble() * 360.0f;
                            vz = (float)random.NextDouble() * 360.0f;
                        }

                        for (int i = 0; i < emitterEffectData.emitterCount; i++)
                        {
                            float ex = vx;
                            float ey = vy;
                            float ez = vz;

                            // Spread of total width emitterRandomDirection centred on the base; a
                            // value of 30 gives offsets in [-15,15) on each axis.
                            if (emitterEffectData.emitterRandomDirection != 0)
                            {
                                ex += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection) - emitterEffectData.emitterRandomDirection / 2);
                                ey += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection) - emitterEffectData.emitterRandomDirection / 2);
                                ez += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection) - emitterEffectData.emitterRandomDirection / 2);
                            }

                            Vector3 emitterD = new Vector3(ex, ey, ez);

                            // Shake moves each coordinate by up to half of emitterShake either
                            // way, so shake 10 gives [-5,5).
                            createParticle(
                                x + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2),
                                y + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2),
                                z + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2), emitterD, fireRotate);
                        }
                    }
                    else if (emitterEffectData.emitterDiv == 2)
                    { //線型発生パターン

                        //fireの座標のほかに自分の特有の位置を加える
                        float x = emitterEffectData.emitterX + fireX;
                        float y = emitterEffectData.emitterY + fireY;
                        float z = emitterEffectData.emitterZ + fireZ;

                        //目標物があったら、エフェクト生成位置をシフトさせる
                        if (fireTarget != null)
                        {
                            // The same target shift as in the point pattern.
                            Vector2 pos = fireTarget.getPos();
                            pos -= targetOriginPos;
                            x += pos.X;
                            y += pos.Y;
                        }

                        //右方向は先端であるx軸の方向
                        float dx = fireD.X + emitterDirectionX.val;
                        float dy = fireD.Y + emitterDirectionY.val;
                        float dz = fireD.Z + emitterDirectionZ.val;

                        //発射方向の補正
                        if (emitterEffectData.emitterDirectionDiv == 1)
                        { //無補正
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 2)
                        { //横方向
                            dx -= 90.0f;
                            dz += 270f;
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 3)
                        { //上方向
                            dx -= 90f;
                            dy += 90f;
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 6)
                        { //方向をランダムに
                            dx = (float)random.NextDouble() * 360.0f;
                            dy = (float)random.NextDouble() * 360.0f;
                            dz = (float)random.NextDouble() * 360.0f;
                        }

                        for (int i = 0; i < emitterEffectData.emitterCount; i++)
                        {
                            // A point at a random distance in [0, emitterLineLen) along the local
                            // X axis.
                            float r = (float)random.NextDouble() * emitterLineLen.val;
                            //現在の中心座標
                            Vector3 v = new Vector3(r, 0, 0);

                            // emitterLineRotateX, Y and Z feed yaw, pitch and roll, in that order.
                            Matrix rotationMatrix = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(emitterLineRotateX.val),
                            MathHelper.ToRadians(emitterLineRotateY.val), MathHelper.ToRadians(emitterLineRotateZ.val));
                            // XNA applies the product left to right to row vectors, so the point
                            // is rotated about the origin first and only then moved to (x,y,z).
                            v = Vector3.Transform(v,
                                rotationMatrix * Matrix.CreateTranslation(new Vector3(x, y, z)));

                            Vector3 emitterD = Vector3.Zero;

                            //rotateDに回転させてあげる
                            float ex = dx;
                            float ey = dy;
                            float ez = dz;
                            // Unlike the ring and sphere patterns, a line particle's direction
                            // never depends on where it sits on the line.
                            if (emitterEffectData.emitterRandomDirection != 0)
                            {
                                ex += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                - emitterEffectData.emitterRandomDirection / 2);
                                ey += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                - emitterEffectData.emitterRandomDirection / 2);
                                ez += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                - emitterEffectData.emitterRandomDirection / 2);
                            }
                            emitterD = new Vector3(ex, ey, ez);


                            createParticle(
                                v.X + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2),
                                v.Y + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2),
                                v.Z + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2), emitterD, fireRotate);
                        }
                    }
                    else if (emitterEffectData.emitterDiv == 3)
                    { //円筒型発生パターン

                        //fireの座標のほかに自分の特有の位置を加える
                        float x = emitterEffectData.emitterX + fireX;
                        float y = emitterEffectData.emitterY + fireY;
                        float z = emitterEffectData.emitterZ + fireZ;

                        //目標物があったら、エフェクト生成位置をシフトさせる
                        if (fireTarget != null)
                        {
                            Vector2 pos = fireTarget.getPos();
                            pos -= targetOriginPos;
                            x += pos.X;
                            y += pos.Y;
                        }

                        //右方向は先端であるx軸の方向
                        float dx = fireD.X + emitterDirectionX.val;
                        float dy = fireD.Y + emitterDirectionY.val;
                        float dz = fireD.Z + emitterDirectionZ.val;

                        //発射方向の補正
                        if (emitterEffectData.emitterDirectionDiv == 1)
                        { //無補正
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 2)
                        { //横方向
                            dx -= 90.0f;
                            dz += 270f;
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 3)
                        { //上方向
                            dx -= 90f;
                            dy += 90f;
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 6)
                        { //方向をランダムに
                            dx = (float)random.NextDouble() * 360.0f;
                            dy = (float)random.NextDouble() * 360.0f;
                            dz = (float)random.NextDouble() * 360.0f;
                        }

                        for (int i = 0; i < emitterEffectData.emitterCount; i++)
                        {
                            // A random angle in [0, emitterCircleAngle) added to the roll. A span
                            // of 360 covers the whole ring and smaller values an arc.
                            float angle = (float)random.NextDouble() * emitterCircleAngle.val;
                            float r = emitterCircleR.val;
                            // With emitterOutside set, the point lies on the rim; otherwise it
                            // lands anywhere between the centre and the rim.
                            if (!emitterEffectData.emitterOutside)
                            {
                                r = (float)random.NextDouble() * emitterCircleR.val;
                            }

                            //現在の中心座標
                            Vector3 v = new Vector3(r, 0, 0);

                            Matrix rotationMatrix = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(emitterCircleRotateX.val),
                            MathHelper.ToRadians(emitterCircleRotateY.val), MathHelper.ToRadians(emitterCircleRotateZ.val + angle));
                            v = Vector3.Transform(v,
                                rotationMatrix * Matrix.CreateTranslation(new Vector3(x, y, z)));

                            Vector3 emitterD = Vector3.Zero;

                            // For 4 and 5 the direction reuses the rotation that placed the point,
                            // so it varies with the particle's position on the ring. For 4 that
                            // rotation is then turned 180 degrees about Z.
                            if (emitterEffectData.emitterDirectionDiv == 4 ||
                              emitterEffectData.emitterDirectionDiv == 5)
                            {
                                //外、中心

                                float ex = emitterCircleRotateX.val;
                                float ey = emitterCircleRotateY.val;
                                float ez = emitterCircleRotateZ.val + angle;
                                //中心の時は、１８０度回転した向きになる
                                if (emitterEffectData.emitterDirectionDiv == 4)
                                {
                                    ez += 180;
                                }

                                if (emitterEffectData.emitterRandomDirection != 0)
                                {
                                    ex += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                    ey += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                    ez += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                }
                                emitterD = new Vector3(ex, ey, ez);
                            }
                            else
                            {
                                //rotateDに回転させてあげる
                                float ex = dx;
                                float ey = dy;
                                float ez = dz;
                                if (emitterEffectData.emitterRandomDirection != 0)
                                {
                                    ex += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                    ey += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                    ez += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                }
                                emitterD = new Vector3(ex, ey, ez);
                            }


                            // The ring point already includes the translation to (x,y,z), so only
                            // the shake is added here.
                            createParticle(
                                v.X + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2),
                                v.Y + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2),
                                v.Z + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2), emitterD, fireRotate);
                        }
                    }
                    else if (emitterEffectData.emitterDiv == 4)
                    { //球型発生パターン

                        //fireの座標のほかに自分の特有の位置を加える
                        float x = emitterEffectData.emitterX + fireX;
                        float y = emitterEffectData.emitterY + fireY;
                        float z = emitterEffectData.emitterZ + fireZ;

                        //目標物があったら、エフェクト生成位置をシフトさせる
                        if (fireTarget != null)
                        {
                            Vector2 pos = fireTarget.getPos();
                            pos -= targetOriginPos;
                            x += pos.X;
                            y += pos.Y;
                        }

                        //右方向は先端であるx軸の方向
                        float dx = fireD.X + emitterDirectionX.val;
                        float dy = fireD.Y + emitterDirectionY.val;
                        float dz = fireD.Z + emitterDirectionZ.val;

                        //発射方向の補正
                        if (emitterEffectData.emitterDirectionDiv == 1)
                        { //無補正
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 2)
                        { //横方向
                            dx -= 90.0f;
                            dz += 270f;
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 3)
                        { //上方向
                            dx -= 90f;
                            dy += 90f;
                        }
                        else if (emitterEffectData.emitterDirectionDiv == 6)
                        { //方向をランダムに
                            dx = (float)random.NextDouble() * 360.0f;
                            dy = (float)random.NextDouble() * 360.0f;
                            dz = (float)random.NextDouble() * 360.0f;
                        }

                        for (int i = 0; i < emitterEffectData.emitterCount; i++)
                        {
                            // Two independent angles in [0, emitterCircleAngle), added to yaw and
                            // roll, spread the points over a sphere instead of a single ring.
                            float xyAngle = (float)random.NextDouble() * emitterCircleAngle.val;
                            float zAngle = (float)random.NextDouble() * emitterCircleAngle.val;
                            float r = emitterCircleR.val;
                            if (!emitterEffectData.emitterOutside)
                            {
                                r = (float)random.NextDouble() * emitterCircleR.val;
                            }

                            //現在の中心座標
                            Vector3 v = new Vector3(r, 0, 0);

                            Matrix rotationMatrix = Matrix.CreateFromYawPitchRoll(
                                MathHelper.ToRadians(emitterCircleRotateX.val + xyAngle),
                                MathHelper.ToRadians(emitterCircleRotateY.val),
                                MathHelper.ToRadians(emitterCircleRotateZ.val + zAngle));
                            v = Vector3.Transform(v,
                                rotationMatrix * Matrix.CreateTranslation(new Vector3(x, y, z)));

                            Vector3 emitterD = Vector3.Zero;

                            // As in the ring pattern, but the X direction also carries xyAngle,
                            // matching the yaw used to place the point.
                            if (emitterEffectData.emitterDirectionDiv == 4 ||
                              emitterEffectData.emitterDirectionDiv == 5)
                            {
                                //外、中心

                                float ex = emitterCircleRotateX.val + xyAngle;
                                float ey = emitterCircleRotateY.val;
                                float ez = emitterCircleRotateZ.val + zAngle;
                                //中心の時は、１８０度回転した向きになる
                                if (emitterEffectData.emitterDirectionDiv == 4)
                                {
                                    ez += 180;
                                }

                                if (emitterEffectData.emitterRandomDirection != 0)
                                {
                                    ex += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                    ey += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                    ez += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                }
                                emitterD = new Vector3(ex, ey, ez);
                            }
                            else
                            {
                                //rotateDに回転させてあげる
                                float ex = dx;
                                float ey = dy;
                                float ez = dz;
                                if (emitterEffectData.emitterRandomDirection != 0)
                                {
                                    ex += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                    ey += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                    ez += (float)((random.NextDouble() * emitterEffectData.emitterRandomDirection)
                                                    - emitterEffectData.emitterRandomDirection / 2);
                                }
                                emitterD = new Vector3(ex, ey, ez);
                            }


                            createParticle(
                                v.X + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2),
                                v.Y + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2),
                                v.Z + (float)((random.NextDouble() * emitterEffectData.emitterShake) - emitterEffectData.emitterShake / 2), emitterD, fireRotate);
                        }
                    }
                }

                //子要素の処理
                if (emitterEffectData.emitterLife <= 0)
                {
                    // The counter only grows and actionSub's result is not used, so this branch
                    // never sets STATE_STOP.
                    nowEmitterLife++;
                    actionSub();
                }
                else
                {
                    // The counter is held at 0 so that it never goes negative.
                    if (nowEmitterLife != 0)
                    {
                        nowEmitterLife--;
                    }

                    bool subRet = actionSub();

                    // The effect stops only when emission has ended and the subclass reports true.
                    // With life 10 that is frame 10 at the earliest.
                    if (subRet && (nowEmitterLife <= 0))
                    {
                        state = STATE_STOP;
                    }
                }
            }

            // The delay counts down only before activation.
            if (state == STATE_INIT)
            {
                delay--;
            }

            return (state == STATE_STOP);
        }

        public void paint()
        {
            // Nothing is drawn while the effect waits out its delay or after it has stopped.
            if (state == STATE_ACTIVE)
            {
                paintSub();
            }
        }

        /// <summary>
        /// Zeroing delay lets a waiting effect activate on its next action. Zeroing nowEmitterLife
        /// ends emission for an emitter with life &gt; 0. The subclass gets fadeoutFlag directly
        /// and can read deleted afterwards.
        /// </summary>
        public void delete(bool fadeoutFlag)
        {
            delay = 0;
            nowEmitterLife = 0;
            deleted = true;
            deleteSub(fadeoutFlag);
        }


        /// <summary>
        /// Uniform value in [min, max); (2,5) with NextDouble 0.5 gives 3.5. Equal bounds return
        /// min without drawing a random number.
        /// </summary>
        public static float randFloat(float min, float max)
        {
            if (max == min)
            {
                return min;
            }
            else
            {
                return ((float)random.NextDouble() * (max - min) + min);
            }
        }
    }
}
