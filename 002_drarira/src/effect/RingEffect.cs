/**
 * リングエフェクト
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using drarira.image;

namespace drarira.effect
{
    /// <summary>
    /// Animated ring particles drawn as textured vertex bands around a centre: actionSub moves them
    /// and ages them one frame at a time, paintSub turns each into vertices for the effect's vertex
    /// manager, and deleteSub moves their frame counter forward so they end early. Effect objects
    /// and ring objects come from static pools filled by init.
    /// </summary>
    public class RingEffect : GameEffect
    {

        #region メンバ


        /// <summary>
        /// Shared static object built directly with new, separate from the pooled objects that
        /// createSub hands out.
        /// </summary>
        public static RingEffect instance = new RingEffect();

        /// <summary>
        /// Number of RingData objects init puts into the shared ring pool.
        /// </summary>
        public const int RING_CHACE_SIZE = 2000;

        /// <summary>
        /// Pool of free RingData objects shared by every RingEffect. createParticle pops from it
        /// and releaseParticle pushes back, so all live effects together hold at most this many
        /// rings.
        /// </summary>
        private static Stack<RingData> ringCache = new Stack<RingData>();

        /// <summary>
        /// Rings currently alive in this effect, in creation order. actionSub removes finished ones
        /// and paintSub draws what remains.
        /// </summary>
        private List<RingData> ringList = new List<RingData>();

        /// <summary>
        /// State for one ring: its own position, its launch direction, a frame counter, and its own
        /// copy of every animated value from the template.
        /// </summary>
        public class RingData
        {
            /// <summary>
            /// Position in the caller's coordinates. paintSub shifts x by 400 and y by 300 and
            /// flips y before using it as a world position.
            /// </summary>
            public float x;

            public float y;

            public float z;


            /// <summary>
            /// Launch direction in degrees, added to moveRotateX/Y/Z when actionSub builds the
            /// movement rotation.
            /// </summary>
            public Vector3 d;

            /// <summary>
            /// Base orientation in degrees, added to rotateX/Y/Z in paintSub when billboardFlag is
            /// off.
            /// </summary>
            public Vector3 rotate;

            /// <summary>
            /// Frames since creation. createParticle resets it to 0, actionSub raises it by one
            /// each frame, and deleteSub may jump it forward. It drives both fade alpha and
            /// release.
            /// </summary>
            public int nowFrame;

            /// <summary>
            /// Position of fireTarget when the ring was created. paintSub offsets the ring by how
            /// far the target has moved since then. It is only set when fireTarget is not null.
            /// </summary>
            public Vector2 targetOriginPos;

            /// <summary>
            /// Each StateValue here is handed to the matching template field's copy in
            /// createParticle and has action called once per frame in actionSub. paintSub reads its
            /// val.
            /// </summary>
            public StateValue innerR = new StateValue();


            public StateValue outerR = new StateValue();


            public StateValue innerHeight = new StateValue();


            public StateValue outerHeight = new StateValue();


            /// <summary>
            /// Height at the middle radius, used only when centerFlag is on.
            /// </summary>
            public StateValue centerHeight = new StateValue();


            public StateValue innerColorR = new StateValue();


            public StateValue innerColorG = new StateValue();


            public StateValue innerColorB = new StateValue();


            public StateValue innerColorA = new StateValue();


            public StateValue outerColorR = new StateValue();


            public StateValue outerColorG = new StateValue();


            public StateValue outerColorB = new StateValue();


            public StateValue outerColorA = new StateValue();


            /// <summary>
            /// The centre colour is used only when centerFlag is on. Without it the inner colour
            /// sits at the inner edge.
            /// </summary>
            public StateValue centerColorR = new StateValue();


            public StateValue centerColorG = new StateValue();


            public StateValue centerColorB = new StateValue();


            public StateValue centerColorA = new StateValue();


            public StateValue rotateX = new StateValue();


            public StateValue rotateY = new StateValue();


            public StateValue rotateZ = new StateValue();


            public StateValue scaleX = new StateValue();


            public StateValue scaleY = new StateValue();


            /// <summary>
            /// Start angle of the band in degrees. paintSub negates it before converting to
            /// radians.
            /// </summary>
            public StateValue startD = new StateValue();


            /// <summary>
            /// Total sweep in degrees. paintSub splits it evenly over vertexCount segments.
            /// </summary>
            public StateValue angle = new StateValue();


            /// <summary>
            /// Texture offsets added to every U and V that paintSub emits for this ring.
            /// </summary>
            public StateValue uScroll = new StateValue();


            public StateValue vScroll = new StateValue();


            /// <summary>
            /// Movement direction angles in degrees. They are combined with d as yaw, pitch and
            /// roll.
            /// </summary>
            public StateValue moveRotateX = new StateValue();


            public StateValue moveRotateY = new StateValue();


            public StateValue moveRotateZ = new StateValue();


            /// <summary>
            /// Distance moved per frame. At 0 the movement step is skipped.
            /// </summary>
            public StateValue moveSpeed = new StateValue();

        }
        #endregion


        #region CONSTRUCT・DESTRUCT


        #endregion


        #region METHOD

        /// <summary>
        /// Template this effect was created from. Each new ring gets its starting values from it,
        /// and its timing, geometry and texture settings are read every frame.
        /// </summary>
        private RingEffectData ringEffectData;

        /// <summary>
        /// Takes a pooled effect rather than a new one, so init must have filled the pool first,
        /// because Stack.Pop throws on an empty stack. The returned object only gets its template
        /// set here.
        /// </summary>
        public override GameEffect createSub(EffectData data)
        {
            RingEffect e = cache.Pop();
            e.ringEffectData = (RingEffectData)data;

            return e;
        }

        /// <summary>
        /// Advances every ring by one frame: steps each animated value, moves the ring, and
        /// releases it once its time is up. Returns true when the effect has nothing left to show.
        /// </summary>
        public override Boolean actionSub()
        {

            // Indexed loop rather than foreach, because rings are removed from the list while it
            // is walked.
            for (int i = 0; i < ringList.Count; i++)
            {
                RingData particle = ringList[i];

                // Each ring's values are stepped before the movement and release checks, so this
                // frame's moveSpeed and angles are used.
                particle.innerR.action();
                particle.outerR.action();

                particle.innerHeight.action();
                particle.outerHeight.action();
                particle.centerHeight.action();

                particle.innerColorR.action();
                particle.innerColorG.action();
                particle.innerColorB.action();
                particle.innerColorA.action();

                particle.outerColorR.action();
                particle.outerColorG.action();
                particle.outerColorB.action();
                particle.outerColorA.action();

                particle.centerColorR.action();
                particle.centerColorG.action();
                particle.centerColorB.action();
                particle.centerColorA.action();

                particle.rotateX.action();
                particle.rotateY.action();
                particle.rotateZ.action();

                particle.scaleX.action();
                particle.scaleY.action();

                particle.startD.action();
                particle.angle.action();

                particle.uScroll.action();
                particle.vScroll.action();

                particle.moveRotateX.action();
                particle.moveRotateY.action();
                particle.moveRotateZ.action();
                particle.moveSpeed.action();

                //移動
                if (particle.moveSpeed.val != 0)
                {
                    // Rotates a vector of length moveSpeed along +X by yaw, pitch and roll in
                    // degrees. Example: speed 2 with all angles 0 gives (2,0,0); a yaw of 90 gives
                    // (0,0,-2).
                    Vector3 move = Vector3.Transform(
                        new Vector3(particle.moveSpeed.val, 0, 0),
                        Matrix.CreateFromYawPitchRoll(
                            MathHelper.ToRadians(particle.moveRotateX.val + particle.d.X),
                            MathHelper.ToRadians(particle.moveRotateY.val + particle.d.Y),
                            MathHelper.ToRadians(particle.moveRotateZ.val + particle.d.Z)
                            )
                        );

                    particle.x += move.X;
                    particle.y += move.Y;
                    particle.z += move.Z;
                }

                // A ring is released only after fade-in, life and fade-out have all passed, and
                // only when life is above zero or deleteSub has run. A ring with life 0 or less
                // otherwise stays.
                if (particle.nowFrame >= ringEffectData.fadeIn + ringEffectData.life + ringEffectData.fadeOut
                    && (ringEffectData.life > 0 || deleted))
                {
                    releaseParticle(particle);
                    ringList.RemoveAt(i);
                    // Releasing removes the current entry, so the index steps back to stay on the
                    // element that shifted into this slot. Example: fadeIn 10, life 30, fadeOut 20
                    // releases the ring on the pass where nowFrame is 60 or more.
                    i--;
                }
                // This increment also reaches a ring just returned to the pool. createParticle
                // sets nowFrame back to 0 when the ring is reused.
                particle.nowFrame++;
            }


            // True as soon as no ring remains, including when createParticle never added one.
            return ringList.Count == 0;
        }


        /// <summary>
        /// Starts one ring at the given position, direction and rotation, using a RingData from the
        /// shared pool. It needs createSub to have set ringEffectData first.
        /// </summary>
        public override void createParticle(float x, float y, float z, Vector3 d, Vector3 rotate)
        {

            // When the shared pool is exhausted the request is dropped without error, so bursts
            // beyond the pool size show fewer rings.
            if (ringCache.Count == 0)
            {
                return;
            }

            // The ring is listed before its fields are set. Nothing reads the list in between.
            RingData particle = ringCache.Pop();
            ringList.Add(particle);

            particle.x = x;
            particle.y = y;
            particle.z = z;
            particle.d = d;
            particle.rotate = rotate;
            // Reset because pooled rings keep their old frame count.
            particle.nowFrame = 0;

            // Every animated value is handed over from the template, so a reused ring carries
            // nothing from its previous life.
            ringEffectData.innerR.copy(particle.innerR);
            ringEffectData.outerR.copy(particle.outerR);
            ringEffectData.innerHeight.copy(particle.innerHeight);
            ringEffectData.outerHeight.copy(particle.outerHeight);
            ringEffectData.centerHeight.copy(particle.centerHeight);
            ringEffectData.innerColorR.copy(particle.innerColorR);
            ringEffectData.innerColorG.copy(particle.innerColorG);
            ringEffectData.innerColorB.copy(particle.innerColorB);
            ringEffectData.innerColorA.copy(particle.innerColorA);
            ringEffectData.outerColorR.copy(particle.outerColorR);
            ringEffectData.outerColorG.copy(particle.outerColorG);
            ringEffectData.outerColorB.copy(particle.outerColorB);
            ringEffectData.outerColorA.copy(particle.outerColorA);
            ringEffectData.centerColorR.copy(particle.centerColorR);
            ringEffectData.centerColorG.copy(particle.centerColorG);
            ringEffectData.centerColorB.copy(particle.centerColorB);
            ringEffectData.centerColorA.copy(particle.centerColorA);
            ringEffectData.rotateX.copy(particle.rotateX);
            ringEffectData.rotateY.copy(particle.rotateY);
            ringEffectData.rotateZ.copy(particle.rotateZ);
            ringEffectData.scaleX.copy(particle.scaleX);
            ringEffectData.scaleY.copy(particle.scaleY);
            ringEffectData.startD.copy(particle.startD);
            ringEffectData.angle.copy(particle.angle);
            ringEffectData.uScroll.copy(particle.uScroll);
            ringEffectData.vScroll.copy(particle.vScroll);
            ringEffectData.moveRotateX.copy(particle.moveRotateX);
            ringEffectData.moveRotateY.copy(particle.moveRotateY);
            ringEffectData.moveRotateZ.copy(particle.moveRotateZ);
            ringEffectData.moveSpeed.copy(particle.moveSpeed);

            if (fireTarget != null)
            {
                // Without a target this field keeps whatever a previous user left. paintSub reads
                // it only when fireTarget is not null.
                particle.targetOriginPos = fireTarget.getPos();
            }
        }

        /// <summary>
        /// Emits the vertices of each live ring. It sets the manager's world matrix per ring, then
        /// adds one band (or two with centerFlag) as a run of outer and inner vertex pairs swept
        /// around the centre.
        /// </summary>
        public override void paintSub()
        {

            foreach (RingData particle in ringList)
            {
                // Per-segment step in radians, negated. Example: angle 360 and vertexCount 36 give
                // steps of -10 degrees.
                float angle = MathHelper.ToRadians((float)(-particle.angle.val / ringEffectData.vertexCount));

                // U advance per segment. Example: uLen 1 and vertexCount 4 give 0.25, so the U
                // values run 0, 0.25, 0.5, 0.75 and close at 1, plus uScroll.
                float uScroll = ringEffectData.uLen / ringEffectData.vertexCount;
                float vMax = 0;
                float vMin = 0;
                // With centerFlag, V splits across two bands. With vScroll 0 and vLen 1, the inner
                // edge gets V 0, the middle radius 0.5 and the outer edge 1. Without it the inner
                // edge gets vScroll and the outer edge vScroll+vLen.
                if (ringEffectData.centerFlag)
                {
                    vMax = particle.vScroll.val + ringEffectData.vLen / 2;
                    vMin = particle.vScroll.val + ringEffectData.vLen;
                }
                else
                {
                    vMax = particle.vScroll.val;
                    vMin = particle.vScroll.val + ringEffectData.vLen;
                }

                //描画開始点
                float r = particle.outerR.val;
                // First outer vertex at the start angle. scaleX and scaleY stretch the circle into
                // an ellipse.
                float particleX = r *
                    (float)Math.Cos(-MathHelper.ToRadians(particle.startD.val)) * particle.scaleX.val;
                float particleY = r *
                    (float)Math.Sin(-MathHelper.ToRadians(particle.startD.val)) * particle.scaleY.val;
                //描画内点
                float subPositionR;
                // The inner vertices of the first band lie at a radius between innerR and outerR.
                // Example: innerR 50, outerR 100 and centerPos 0.5 give 75. Without centerFlag
                // they lie at innerR.
                if (ringEffectData.centerFlag)
                {
                    subPositionR = particle.innerR.val + ((particle.outerR.val - particle.innerR.val) * ringEffectData.centerPos);
                }
                else
                {
                    subPositionR = particle.innerR.val;
                }

                float subX = subPositionR *
                    (float)Math.Cos(-MathHelper.ToRadians(particle.startD.val)) * particle.scaleX.val;
                float subY = subPositionR *
                    (float)Math.Sin(-MathHelper.ToRadians(particle.startD.val)) * particle.scaleY.val;

                // Shifts x by 400 and y by 300 and flips y, so larger y moves down. Example:
                // (400,300) becomes (0,0) and (500,200) becomes (100,100).
                Vector3 position = new Vector3(
                    particle.x - 400,
                    -(particle.y - 300),
                    particle.z
                    );

                // Follows the target's movement since creation. Y is subtracted because of the
                // flip above. Example: a move from (100,100) to (110,95) adds 10 to X and 5 to Y.
                if (fireTarget != null)
                {
                    Vector2 diff = fireTarget.getPos();
                    diff -= particle.targetOriginPos;
                    position.X += diff.X;
                    position.Y -= diff.Y;
                }

                // Billboard mode faces the ring toward the camera and ignores rotateX/Y/Z and
                // rotate entirely.
                if (ringEffectData.billboardFlag)
                {
                    // Inverting the view matrix gives the camera's orientation in world space.
                    Matrix inverseMat = Matrix.Invert(ringEffectData.vertexEffectManager.getCamera().view);
                    // Clearing the translation row and the projective column keeps only the
                    // rotation, so the translation below alone sets the position.
                    inverseMat.M14 = 0;
                    inverseMat.M24 = 0;
                    inverseMat.M34 = 0;
                    inverseMat.M41 = 0;
                    inverseMat.M42 = 0;
                    inverseMat.M43 = 0;
                    inverseMat.M44 = 1;

                    // The world matrix is set before any vertex of this ring is added and reset to
                    // false at the end of the ring.
                    ringEffectData.vertexEffectManager.isWorld = true;
                    ringEffectData.vertexEffectManager.world =
                        inverseMat *
                        Matrix.CreateTranslation(position);
                }
                else
                {
                    // Local rotation from the animated angles plus the ring's base rotation, in
                    // degrees, applied before the translation.
                    Matrix matrix =
                        Matrix.CreateFromYawPitchRoll(
                            MathHelper.ToRadians(particle.rotateX.val + particle.rotate.X),
                            MathHelper.ToRadians(particle.rotateY.val + particle.rotate.Y),
                            MathHelper.ToRadians(particle.rotateZ.val + particle.rotate.Z)
                        ) *
                        Matrix.CreateTranslation(position);
                    ringEffectData.vertexEffectManager.isWorld = true;
                    ringEffectData.vertexEffectManager.world = matrix;
                }

                // With centerFlag, the first band runs from the centre colour at the middle radius
                // to the outer colour. Without it, it runs from the inner colour to the outer
                // colour.
                Color centerColor;
                Color outerColor;
                if (ringEffectData.centerFlag)
                {
                    float centerColorA2 = particle.centerColorA.val;
                    // Fade-in scales alpha by nowFrame/fadeIn. Example: alpha 255, fadeIn 10,
                    // frame 5 gives 127.5, cast to 127. When fadeIn is 0 this branch is never
                    // taken.
                    if (particle.nowFrame < ringEffectData.fadeIn)
                    {
                        centerColorA2 *= (float)particle.nowFrame / ringEffectData.fadeIn;
                    }
                    else if (particle.nowFrame > ringEffectData.fadeIn + ringEffectData.life && (ringEffectData.life > 0 || deleted))
                    {
                        // Fade-out starts after frame fadeIn+life (strictly greater). Example:
                        // fadeIn 10, life 30, fadeOut 20 at frame 50 gives a factor of 1 - 10/20 =
                        // 0.5. With life 0 or less and no delete there is no fade-out.
                        centerColorA2 *= (1.0f - ((float)(particle.nowFrame - (ringEffectData.fadeIn + ringEffectData.life)) / (float)ringEffectData.fadeOut));
                    }

                    // Each channel is cast straight to byte, so fractional values are truncated.
                    centerColor = new Color(
                        (byte)(particle.centerColorR.val),
                        (byte)(particle.centerColorG.val),
                        (byte)(particle.centerColorB.val),
                        (byte)(centerColorA2)
                        );

                    float outerColorA2 = particle.outerColorA.val;
                    if (particle.nowFrame < ringEffectData.fadeIn)
                    {
                        outerColorA2 *= (float)particle.nowFrame / ringEffectData.fadeIn;
                    }
                    else if (particle.nowFrame > ringEffectData.fadeIn + ringEffectData.life && (ringEffectData.life > 0 || deleted))
                    {
                        outerColorA2 *= (1.0f - ((float)(particle.nowFrame - (ringEffectData.fadeIn + ringEffectData.life)) / (float)ringEffectData.fadeOut));
                    }
                    outerColor = new Color(
                        (byte)(particle.outerColorR.val),
                        (byte)(particle.outerColorG.val),
                        (byte)(particle.outerColorB.val),
                        (byte)(outerColorA2)
                        );
                }
                else
                {
                    // Same fade rules as above, applied to the inner and outer alphas of a single
                    // band.
                    float innerColorA2 = particle.innerColorA.val;
                    if (particle.nowFrame < ringEffectData.fadeIn)
                    {
                        innerColorA2 *= (float)particle.nowFrame / ringEffectData.fadeIn;
                    }
                    else if (particle.nowFrame > ringEffectData.fadeIn + ringEffectData.life && (ringEffectData.life > 0 || deleted))
                    {
                        innerColorA2 *= (1.0f - ((float)(particle.nowFrame - (ringEffectData.fadeIn + ringEffectData.life)) / ringEffectData.fadeOut));
                    }
                    centerColor = new Color(
                        (byte)(particle.innerColorR.val),
                        (byte)(particle.innerColorG.val),
                        (byte)(particle.innerColorB.val),
                        (byte)(innerColorA2)
                        );

                    float outerColorA2 = particle.outerColorA.val;
                    if (particle.nowFrame < ringEffectData.fadeIn)
                    {
                        outerColorA2 *= (float)particle.nowFrame / ringEffectData.fadeIn;
                    }
                    else if (particle.nowFrame > ringEffectData.fadeIn + ringEffectData.life && (ringEffectData.life > 0 || deleted))
                    {
                        outerColorA2 *= (1.0f - ((float)(particle.nowFrame - (ringEffectData.fadeIn + ringEffectData.life)) / ringEffectData.fadeOut));
                    }
                    outerColor = new Color(
                        (byte)(particle.outerColorR.val),
                        (byte)(particle.outerColorG.val),
                        (byte)(particle.outerColorB.val),
                        (byte)(outerColorA2)
                    );
                }

                // Heights become the local Z of the vertices: outerHeight on the outer edge, and
                // centerHeight (with centerFlag) or innerHeight on the inner edge.
                float subPositionZ;
                float mainPositionZ;
                if (ringEffectData.centerFlag)
                {
                    subPositionZ = particle.centerHeight.val;
                    mainPositionZ = particle.outerHeight.val;
                }
                else
                {
                    subPositionZ = particle.innerHeight.val;
                    mainPositionZ = particle.outerHeight.val;
                }

                // Texture looked up once per ring by the template's imageId. Every vertex of the
                // ring uses it.
                GameImageSource texImage = GameImageSourceMap.master.get(ringEffectData.imageId);

                // The first outer vertex is added an extra time, so this ring's vertices begin
                // with a repeated vertex, matched by a repeated last vertex at the end.
                ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(particleX, particleY, mainPositionZ),
                    outerColor, new Vector2(particle.uScroll.val, vMin));

                // Each pass adds the outer and inner vertex at segment i, then moves both points
                // to angle step i+1. Example: angle 360 and vertexCount 4 place pairs at 0, -90,
                // -180 and -270 degrees.
                for (int i = 0; i < ringEffectData.vertexCount; i++)
                {
                    ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(particleX, particleY, mainPositionZ), outerColor, new Vector2((uScroll * i) + particle.uScroll.val, vMin));
                    ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(subX, subY, subPositionZ), centerColor, new Vector2((uScroll * i) + particle.uScroll.val, vMax));

                    // Positions for the next pass are computed after the current pair is emitted,
                    // so after the loop they sit at step vertexCount, which closes the band.
                    particleX = r *
                        (float)Math.Cos(-MathHelper.ToRadians(particle.startD.val) + ((angle) * (i + 1))) * particle.scaleX.val;
                    particleY = r *
                        (float)Math.Sin(-MathHelper.ToRadians(particle.startD.val) + ((angle) * (i + 1))) * particle.scaleY.val;

                    subX = subPositionR *
                        (float)Math.Cos(-MathHelper.ToRadians(particle.startD.val) + ((angle) * (i + 1))) * particle.scaleX.val;
                    subY = subPositionR *
                        (float)Math.Sin(-MathHelper.ToRadians(particle.startD.val) + ((angle) * (i + 1))) * particle.scaleY.val;
                }

                // Closing pair at the end of the sweep, with U at uLen plus uScroll. This band
                // adds 1 + 2*vertexCount + 2 vertices.
                ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(particleX, particleY, mainPositionZ), outerColor, new Vector2(ringEffectData.uLen + particle.uScroll.val, vMin));
                ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(subX, subY, subPositionZ), centerColor, new Vector2(ringEffectData.uLen + particle.uScroll.val, vMax));

                // The second band covers the inner part from innerR to the middle radius. It
                // starts at the angle where the first band stopped, so the run continues without a
                // jump.
                if (ringEffectData.centerFlag)
                {
                    // This band takes the lower half of V: vScroll at innerR and vScroll+vLen/2 at
                    // the middle radius.
                    vMax = particle.vScroll.val;
                    vMin = particle.vScroll.val + (ringEffectData.vLen / 2);

                    // The outer edge of this band is the middle radius and its inner edge is
                    // innerR.
                    r = subPositionR;
                    particleX = r *
                        (float)Math.Cos(-MathHelper.ToRadians(particle.startD.val) + ((angle) * ringEffectData.vertexCount)) * particle.scaleX.val;
                    particleY = r *
                        (float)Math.Sin(-MathHelper.ToRadians(particle.startD.val) + ((angle) * ringEffectData.vertexCount)) * particle.scaleY.val;

                    subPositionR = particle.innerR.val;

                    subX = subPositionR *
                        (float)Math.Cos(-MathHelper.ToRadians(particle.startD.val) + ((angle) * ringEffectData.vertexCount)) * particle.scaleX.val;
                    subY = subPositionR *
                        (float)Math.Sin(-MathHelper.ToRadians(particle.startD.val) + ((angle) * ringEffectData.vertexCount)) * particle.scaleY.val;

                    // Inner colour at innerR and centre colour at the middle radius, faded by the
                    // same rules as the first band.
                    float centerColorA2 = particle.innerColorA.val;
                    if (particle.nowFrame < ringEffectData.fadeIn)
                    {
                        centerColorA2 *= (float)particle.nowFrame / ringEffectData.fadeIn;
                    }
                    else if (particle.nowFrame > ringEffectData.fadeIn + ringEffectData.life && (ringEffectData.life > 0 || deleted))
                    {
                        centerColorA2 *= (1.0f - ((float)(particle.nowFrame - (ringEffectData.fadeIn + ringEffectData.life)) / (float)ringEffectData.fadeOut));
                    }

                    centerColor = new Color(
                        (byte)(particle.innerColorR.val),
                        (byte)(particle.innerColorG.val),
                        (byte)(particle.innerColorB.val),
                        (byte)(centerColorA2)
                        );

                    float outerColorA2 = particle.centerColorA.val;
                    if (particle.nowFrame < ringEffectData.fadeIn)
                    {
                        outerColorA2 *= (float)particle.nowFrame / ringEffectData.fadeIn;
                    }
                    else if (particle.nowFrame > ringEffectData.fadeIn + ringEffectData.life && (ringEffectData.life > 0 || deleted))
                    {
                        outerColorA2 *= (1.0f - ((float)(particle.nowFrame - (ringEffectData.fadeIn + ringEffectData.life)) / (float)ringEffectData.fadeOut));
                    }
                    outerColor = new Color(
                        (byte)(particle.centerColorR.val),
                        (byte)(particle.centerColorG.val),
                        (byte)(particle.centerColorB.val),
                        (byte)(outerColorA2)
                        );
                    // Heights follow the same roles: centerHeight at the middle radius and
                    // innerHeight at innerR.
                    subPositionZ = particle.innerHeight.val;
                    mainPositionZ = particle.centerHeight.val;

                    // cnt counts down from vertexCount, so both the angle and U walk backwards.
                    // Example: with 4 segments, U goes 1, 0.75, 0.5, 0.25 (times uLen) and then 0
                    // at the final pair.
                    for (int i = 0, cnt = ringEffectData.vertexCount; i < ringEffectData.vertexCount; i++, cnt--)
                    {
                        ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(particleX, particleY, mainPositionZ), outerColor, new Vector2(uScroll * cnt + particle.uScroll.val, vMin));
                        ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(subX, subY, subPositionZ), centerColor, new Vector2(uScroll * cnt + particle.uScroll.val, vMax));

                        particleX = r *
                            (float)Math.Cos(-MathHelper.ToRadians(particle.startD.val) + ((angle) * (cnt - 1))) * particle.scaleX.val;
                        particleY = r *
                            (float)Math.Sin(-MathHelper.ToRadians(particle.startD.val) + ((angle) * (cnt - 1))) * particle.scaleY.val;

                        subX = subPositionR *
                            (float)Math.Cos(-MathHelper.ToRadians(particle.startD.val) + ((angle) * (cnt - 1))) * particle.scaleX.val;
                        subY = subPositionR *
                            (float)Math.Sin(-MathHelper.ToRadians(particle.startD.val) + ((angle) * (cnt - 1))) * particle.scaleY.val;
                    }
                    // Final pair back at the start angle, with U equal to uScroll alone.
                    ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(particleX, particleY, mainPositionZ), outerColor, new Vector2(particle.uScroll.val, vMin));
                    ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(subX, subY, subPositionZ), centerColor, new Vector2(particle.uScroll.val, vMax));
                    // The last inner vertex is added again, which matches the repeated first
                    // vertex at the start of the ring.
                    ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(subX, subY, subPositionZ), centerColor, new Vector2(particle.uScroll.val, vMax));
                }
                else
                {
                    // Single band: the last inner vertex is repeated here instead.
                    ringEffectData.vertexEffectManager.addVertex(texImage, new Vector3(subX, subY, subPositionZ), centerColor, new Vector2(ringEffectData.uLen + particle.uScroll.val, vMax));
                }

                // Cleared after each ring, so vertices added later by other code do not pick up
                // this ring's world matrix.
                ringEffectData.vertexEffectManager.isWorld = false;
            }
        }

        /// <summary>
        /// Shortens every live ring. With fadeoutFlag the frame jumps to the start of the fade-out,
        /// while rings already fading keep their frame. Otherwise it jumps to the end.
        /// </summary>
        public override void deleteSub(Boolean fadeoutFlag)
        {
            foreach (RingData particle in ringList)
            {
                if (fadeoutFlag)
                {
                    // Example: fadeIn 10 and life 30 move a ring at frame 12 to frame 40. A ring
                    // at frame 45 stays where it is.
                    if (particle.nowFrame < ringEffectData.fadeIn + ringEffectData.life)
                    {
                        particle.nowFrame = ringEffectData.fadeIn + ringEffectData.life;
                    }
                }
                else
                {
                    // Without fade-out, the frame jumps to the end, so the next actionSub releases
                    // the ring.
                    particle.nowFrame = ringEffectData.fadeIn + ringEffectData.life +
                        ringEffectData.fadeOut;
                }
            }
        }

        /// <summary>
        /// Returns a ring to the shared pool. The caller must also drop it from its ringList, as
        /// actionSub does.
        /// </summary>
        public static void releaseParticle(RingData d)
        {
            ringCache.Push(d);
        }

        /// <summary>
        /// Fills both static pools, 1000 effects and 2000 rings. It must run before createSub or
        /// createParticle, and running it again adds more objects to the same stacks.
        /// </summary>
        public static void init()
        {

            for (int i = 0; i < CHACE_SIZE; i++)
            {
                RingEffect e = new RingEffect();
                cache.Push(e);
            }


            for (int i = 0; i < RING_CHACE_SIZE; i++)
            {
                RingData e = new RingData();
                ringCache.Push(e);
            }
        }

        /// <summary>
        /// Number of RingEffect objects init puts into the effect pool.
        /// </summary>
        public const int CHACE_SIZE = 1000;

        /// <summary>
        /// Pool of free RingEffect objects. createSub pops from it and releaseSub pushes back.
        /// </summary>
        private static Stack<RingEffect> cache = new Stack<RingEffect>();

        /// <summary>
        /// Puts this effect back into the pool. ringList and ringEffectData are left as they are.
        /// </summary>
        public override void releaseSub()
        {
            cache.Push(this);
        }

        #endregion
    }
    #region START

    /// <summary>
    /// Serializable template for a ring effect. fadeIn, life and fadeOut are counted in the frames
    /// that actionSub advances, and the StateValue fields are handed to each new ring's matching
    /// fields.
    /// </summary>
    [Serializable]

    public class RingEffectData : EffectData
    {


        #region メンバ

        /// <summary>
        /// フェードインにかかる時間
        /// </summary>
        public int fadeIn;

        /// <summary>
        /// 実行時間
        /// </summary>
        public int life;

        /// <summary>
        /// フェードアウトにかかる時間
        /// </summary>
        public int fadeOut;

        /// <summary>
        /// Animated settings handed to each ring by createParticle. Their roles match the RingData
        /// fields of the same name.
        /// </summary>
        public StateValue innerR = new StateValue();

        public StateValue outerR = new StateValue();

        public StateValue innerHeight = new StateValue();

        public StateValue outerHeight = new StateValue();

        public StateValue centerHeight = new StateValue();

        public StateValue innerColorR = new StateValue();

        public StateValue innerColorG = new StateValue();

        public StateValue innerColorB = new StateValue();

        public StateValue innerColorA = new StateValue();

        public StateValue outerColorR = new StateValue();

        public StateValue outerColorG = new StateValue();

        public StateValue outerColorB = new StateValue();

        public StateValue outerColorA = new StateValue();

        public StateValue centerColorR = new StateValue();

        public StateValue centerColorG = new StateValue();

        public StateValue centerColorB = new StateValue();

        public StateValue centerColorA = new StateValue();

        public StateValue rotateX = new StateValue();

        public StateValue rotateY = new StateValue();

        public StateValue rotateZ = new StateValue();

        public StateValue scaleX = new StateValue();

        public StateValue scaleY = new StateValue();

        public StateValue startD = new StateValue();

        public StateValue angle = new StateValue();

        public StateValue uScroll = new StateValue();

        public StateValue vScroll = new StateValue();

        /// <summary>
        /// Number of segments the sweep is divided into, used for both the angle step and the U
        /// step.
        /// </summary>
        public int vertexCount;

        /// <summary>
        /// Fraction between innerR and outerR where the middle radius lies, used only with
        /// centerFlag.
        /// </summary>
        public float centerPos;

        /// <summary>
        /// Draws the ring as two bands (innerR to the middle radius, then the middle radius to
        /// outerR) with three colours and heights, instead of one band.
        /// </summary>
        public Boolean centerFlag;

        /// <summary>
        /// 画像ID
        /// </summary>
        public String imageId = "";

        /// <summary>
        /// Total texture spans: uLen along the sweep and vLen across the radius.
        /// </summary>
        public float uLen;
        public float vLen;

        /// <summary>
        /// Faces the ring toward the camera instead of using the rotation values.
        /// </summary>
        public Boolean billboardFlag;

        /// <summary>
        /// Movement settings handed to each ring. The rotations are combined with the direction
        /// passed to createParticle.
        /// </summary>
        public StateValue moveRotateX = new StateValue();

        public StateValue moveRotateY = new StateValue();

        public StateValue moveRotateZ = new StateValue();

        public StateValue moveSpeed = new StateValue();

        #endregion


        #region CONSTRUCT・DESTRUCT


        #endregion


        #region METHOD


        #endregion
    }
    #endregion
}
