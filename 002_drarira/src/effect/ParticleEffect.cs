/*
 * Runs particle effects from two static pools that init() fills: ParticleEffect objects taken by
 * createSub and returned by releaseSub, and ParticleData records taken by createParticle and
 * returned when a particle expires. Each actionSub frame moves every particle along its direction
 * by its speed plus accumulated gravity, advances its StateValue copies and removes particles past
 * fadeIn + life + fadeOut. paintSub emits one textured quad per particle into the data's
 * VertexEffectManager. deleteSub moves particle frames forward to fade the particles out or end
 * them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace drarira.effect {
	public class ParticleEffect : GameEffect {
		/// <summary>
		/// Both pools are static and shared by every ParticleEffect. When the particle pool is
		/// empty, createParticle drops the new particle. On an empty effect pool, createSub fails
		/// because Stack.Pop throws InvalidOperationException.
		/// </summary>
		public const int PARTICLE_CHACE_SIZE = 30000;
		public const int CHACE_SIZE = 2000;
		
		private ParticleEffectData particleEffectData;
		private List<ParticleData> particleList = new List<ParticleData>();

		public static ParticleEffect instance = new ParticleEffect();
		private static Stack<ParticleData> particleCache = new Stack<ParticleData>();
		private static Stack<ParticleEffect> cache = new Stack<ParticleEffect>();

		/// <summary>
		/// init() must have filled the pool first. The effect keeps a reference to data rather than
		/// a copy, so gravity, fade and draw settings are read from it live each frame.
		/// </summary>
		public override GameEffect createSub(EffectData data) {
			ParticleEffect instance = cache.Pop();
			instance.particleEffectData = (ParticleEffectData)data;
			return instance;
		}

		public override bool actionSub() {

			for(int i = 0 ; i < particleList.Count ; i++) {
				ParticleData d = particleList[i];

				// Uses speed.val from the previous frame, because the StateValues advance only
				// after this move.
				Vector3 d2 = new Vector3(d.x, d.y, d.z) + d.d * d.speed.val;

				// gravity*Speed is a per-particle velocity that grows each frame and is added to
				// the position, so motion under gravity accelerates. For example, gravityY 0.5
				// adds 0.5, 1.0 and 1.5 to y over three frames, 3.0 in all.
				if(particleEffectData.gravityXFixRandom) {
					d.gravityXSpeed += d.gravityXFixRandomSpeed;
				} else if(particleEffectData.gravityX == particleEffectData.gravityXRandom) {
					d.gravityXSpeed += particleEffectData.gravityX;
				} else {
					d.gravityXSpeed += GameEffect.randFloat(particleEffectData.gravityX, particleEffectData.gravityXRandom);
				}
				if(particleEffectData.gravityYFixRandom) {
					d.gravityYSpeed += d.gravityYFixRandomSpeed;
				} else if(particleEffectData.gravityY == particleEffectData.gravityYRandom) {
					d.gravityYSpeed += particleEffectData.gravityY;
				} else {
					d.gravityYSpeed += GameEffect.randFloat(particleEffectData.gravityY, particleEffectData.gravityYRandom);
				}
				if(particleEffectData.gravityZFixRandom) {
					d.gravityZSpeed += d.gravityZFixRandomSpeed;
				} else if(particleEffectData.gravityZ == particleEffectData.gravityZRandom) {
					d.gravityZSpeed += particleEffectData.gravityZ;
				} else {
					d.gravityZSpeed += GameEffect.randFloat(particleEffectData.gravityZ, particleEffectData.gravityZRandom);
				}

				d.x = d2.X + d.gravityXSpeed;
				d.y = d2.Y + d.gravityYSpeed;
				d.z = d2.Z + d.gravityZSpeed;

				d.speed.action();
				d.colorR.action();
				d.colorG.action();
				d.colorB.action();
				d.colorA.action();

				d.width.action();
				d.height.action();

				d.rotateX.action();
				d.rotateY.action();
				d.rotateZ.action();

				d.rotateR.action();
				d.rotateRSpeed.action();

				// Only a positive life lets a particle expire on its own; with life of zero or less it
				// stays in the list until deleteSub, and the effect does not report finished before then.
				if(d.nowFrame >= particleEffectData.fadeIn + particleEffectData.life + particleEffectData.fadeOut && (particleEffectData.life > 0 || deleted)) {
					// RemoveAt shifts later entries down, so i steps back to visit the next
					// particle at the same index.
					releaseParticle(d);
					particleList.RemoveAt(i);
					i--;
				}

				d.nowFrame++;
			}

			// An empty list, including one from before any particle was created, reports the
			// effect as finished.
			return particleList.Count == 0;
		}
		/// <summary>
		/// d holds emission angles in degrees, applied as yaw, pitch and roll to the +X axis to
		/// give the unit direction; rotate is stored as given.
		/// </summary>
		public override void createParticle(float x, float y, float z, Vector3 d, Vector3 rotate) {
			if(particleCache.Count == 0) {
				return;
			}
            ParticleData data = particleCache.Pop();
			particleList.Add(data);

			data.x = x;
			data.y = y;
			data.z = z;

			//回転量を計算
			Vector3 p1 = new Vector3(1, 0, 0);
			p1 = Vector3.Transform(p1, Matrix.CreateFromYawPitchRoll(
				MathHelper.ToRadians(d.X)
				, MathHelper.ToRadians(d.Y)
				, MathHelper.ToRadians(d.Z)
			));
			data.d = p1;
			data.dRotate = d;
			data.rotate = rotate;

			//フレームリセット
			data.nowFrame = 0;

			//各データをコピー
			particleEffectData.speed.copy(data.speed);
			// Each copy clears isInit, so the pooled record's StateValues restart and redraw their
			// random values on the particle's first actionSub.
			particleEffectData.colorR.copy(data.colorR);
			particleEffectData.colorG.copy(data.colorG);
			particleEffectData.colorB.copy(data.colorB);
			particleEffectData.colorA.copy(data.colorA);
			particleEffectData.width.copy(data.width);
			particleEffectData.height.copy(data.height);
			particleEffectData.rotateX.copy(data.rotateX);
			particleEffectData.rotateY.copy(data.rotateY);
			particleEffectData.rotateZ.copy(data.rotateZ);
			particleEffectData.rotateR.copy(data.rotateR);
			particleEffectData.rotateRSpeed.copy(data.rotateRSpeed);

			// Gravity velocity restarts at zero. With a FixRandom flag, the per-frame increment is
			// drawn once here and reused for the particle's whole life.
			data.gravityXSpeed = 0;
			data.gravityYSpeed = 0;
			data.gravityZSpeed = 0;
			if(particleEffectData.gravityXFixRandom) {
				data.gravityXFixRandomSpeed = GameEffect.randFloat(particleEffectData.gravityX, particleEffectData.gravityXRandom);
			}
			if(particleEffectData.gravityYFixRandom) {
				data.gravityYFixRandomSpeed = GameEffect.randFloat(particleEffectData.gravityY, particleEffectData.gravityYRandom);
			}
			if(particleEffectData.gravityZFixRandom) {
				data.gravityZFixRandomSpeed = GameEffect.randFloat(particleEffectData.gravityZ, particleEffectData.gravityZRandom);
			}

			// Records the target's position at spawn; paintSub shifts the particle by how far the
			// target has moved since, so particles follow it.
			if(fireTarget != null) {
				data.targetOriginPos = fireTarget.getPos();
			}
		}

		public override void paintSub() {
			foreach(ParticleData d in particleList) {
				float alpha = d.colorA.val;
				// Fade-in scales alpha by nowFrame / fadeIn: fadeIn 10 at frame 5 gives half.
				// Fade-out applies only past fadeIn + life and, like removal, only when life > 0
				// or the effect is deleted: fadeIn 10, life 20, fadeOut 10 at frame 35 gives 1 -
				// 5/10 = 0.5.
				if(d.nowFrame < particleEffectData.fadeIn) {
					alpha *= (float)d.nowFrame / particleEffectData.fadeIn;
				} else if(d.nowFrame > particleEffectData.fadeIn + particleEffectData.life && (particleEffectData.life > 0 || deleted)) {
					alpha *= 1 - ((float)(d.nowFrame - (particleEffectData.fadeIn + particleEffectData.life)) / particleEffectData.fadeOut);
				}

				particleEffectData.vertexEffectManager.isWorld = true;

				// Moves the origin to (400, 300) and flips y, so stored y grows downward while the
				// drawn Y grows upward.
				Vector3 pos = new Vector3(d.x - 400, -(d.y - 300), d.z);
				
				if(fireTarget != null) {
					Vector2 p = fireTarget.getPos();
					p -= d.targetOriginPos;
					pos.X += p.X;
					pos.Y -= p.Y;
				}

				// A non-zero rotateR offsets the particle by a vector of that length along Z. It
				// is turned about X by the emission X angle plus rotateRSpeed's value, then about
				// Y and Z by the emission angles.
				if(d.rotateR.val != 0) {
					Vector3 p1 = new Vector3(0, 0, d.rotateR.val);
					p1 = Vector3.Transform(p1, Matrix.CreateRotationX(
						MathHelper.ToRadians(d.dRotate.X + d.rotateRSpeed.val)
					) * Matrix.CreateRotationY(
						MathHelper.ToRadians(d.dRotate.Y)
					) * Matrix.CreateRotationZ(
						MathHelper.ToRadians(d.dRotate.Z)
					));
					pos += p1;
				}

				// Inverting the camera view and clearing its translation and projective terms
				// leaves only the camera's rotation, so the quad faces the camera before it is
				// moved to pos.
				if(particleEffectData.billboardFlag) {
					Matrix m = Matrix.Invert(particleEffectData.vertexEffectManager.getCamera().view);
					m.M14 = 0f;
					m.M24 = 0f;
					m.M34 = 0f;
					m.M41 = 0f;
					m.M42 = 0f;
					m.M43 = 0f;
					m.M44 = 1f;
					particleEffectData.vertexEffectManager.world = m * Matrix.CreateTranslation(pos);
				} else if(particleEffectData.fireRotateFlag) {
					particleEffectData.vertexEffectManager.world = Matrix.CreateFromYawPitchRoll(
						MathHelper.ToRadians(d.dRotate.X + d.rotateX.val)
						, MathHelper.ToRadians(-d.dRotate.Y + d.rotateY.val)
						, MathHelper.ToRadians(-d.dRotate.Z + d.rotateZ.val)
					) * Matrix.CreateTranslation(pos);
				} else {
					particleEffectData.vertexEffectManager.world = Matrix.CreateFromYawPitchRoll(
						MathHelper.ToRadians(d.rotateX.val)
						, MathHelper.ToRadians(d.rotateY.val)
						, MathHelper.ToRadians(d.rotateZ.val)
					) * Matrix.CreateTranslation(pos);
				}

				image.GameImageSource img = image.GameImageSourceMap.master.get(particleEffectData.imageId);

				float w = d.width.val;
				float h = d.height.val;
				if(particleEffectData.squareFlag) {
					h = w;
				}

				// Six vertices per quad, in the order top-left, top-left, top-right, bottom-left,
				// bottom-right, bottom-right, with texture coordinates spanning the whole image.
				// Colour channels and alpha are cast to byte, so they are in 0–255 units.
				particleEffectData.vertexEffectManager.addVertex(
					img
					, new Vector3(-(w / 2), +(h / 2), 0)
					, new Color((byte)d.colorR.val, (byte)d.colorG.val, (byte)d.colorB.val, (byte)alpha)
					, new Vector2(0, 0)
				);
				particleEffectData.vertexEffectManager.addVertex(
					img
					, new Vector3(-(w / 2), +(h / 2), 0)
					, new Color((byte)d.colorR.val, (byte)d.colorG.val, (byte)d.colorB.val, (byte)alpha)
					, new Vector2(0, 0)
				);
				particleEffectData.vertexEffectManager.addVertex(
					img
					, new Vector3(+(w / 2), +(h / 2), 0)
					, new Color((byte)d.colorR.val, (byte)d.colorG.val, (byte)d.colorB.val, (byte)alpha)
					, new Vector2(1, 0)
				);
				particleEffectData.vertexEffectManager.addVertex(
					img
					,new Vector3(-(w / 2), -(h / 2), 0)
					, new Color((byte)d.colorR.val, (byte)d.colorG.val, (byte)d.colorB.val, (byte)alpha)
					, new Vector2(0, 1)
				);
				particleEffectData.vertexEffectManager.addVertex(
					img
					,new Vector3(+(w / 2), -(h / 2), 0)
					, new Color((byte)d.colorR.val, (byte)d.colorG.val, (byte)d.colorB.val, (byte)alpha)
					, new Vector2(1, 1)
				);
				particleEffectData.vertexEffectManager.addVertex(
					img
					,new Vector3(+(w / 2), -(h / 2), 0)
					, new Color((byte)d.colorR.val, (byte)d.colorG.val, (byte)d.colorB.val, (byte)alpha)
					, new Vector2(1, 1)
				);

				particleEffectData.vertexEffectManager.isWorld = false;
			}
		}

		/// <summary>
		/// With fadeoutFlag, particles not yet fading jump to the start of fade-out and fade over
		/// fadeOut frames; otherwise they jump to the end so the next actionSub can remove them.
		/// For example, with fadeIn 10, life 20 and fadeOut 10, nowFrame 5 becomes 30 or 40.
		/// </summary>
		public override void deleteSub(bool fadeoutFlag) {
			foreach(ParticleData d in particleList) {
				if(fadeoutFlag) {
					if(d.nowFrame < particleEffectData.fadeIn + particleEffectData.life) {
						d.nowFrame = particleEffectData.fadeIn + particleEffectData.life;
					}
				} else {
					d.nowFrame = particleEffectData.fadeIn + particleEffectData.life + particleEffectData.fadeOut;//強制的に終わらせる
				}
			}
		}

		/// <summary>
		/// The caller must also take the record out of its particleList, as actionSub does.
		/// </summary>
		public static void releaseParticle(ParticleData d) {
			particleCache.Push(d);
		}

		/// <summary>
		/// Must run before the first createSub, and each call adds another full set to both pools.
		/// </summary>
		public static void init() {
			for(int i = 0 ; i < CHACE_SIZE ; i++) {
				ParticleEffect data = new ParticleEffect();
				cache.Push(data);
			}
			for(int j = 0 ; j < PARTICLE_CHACE_SIZE ; j++) {
				ParticleData data = new ParticleData();
				particleCache.Push(data);
			}
		}

		public override void releaseSub() {
			cache.Push(this);
		}

		public class ParticleData {
			public float x;
			public float y;
			public float z;

			/// <summary>
			/// Emission angles in degrees; paintSub reuses them for the orbit offset and the
			/// fireRotateFlag orientation.
			/// </summary>
			public Vector3 dRotate;
			public Vector3 d;//方向
			public Vector3 rotate;

			public int nowFrame;

			public StateValue speed = new StateValue();

			public StateValue colorR = new StateValue();
			public StateValue colorG = new StateValue();
			public StateValue colorB = new StateValue();
			public StateValue colorA = new StateValue();

			public StateValue width = new StateValue();
			public StateValue height = new StateValue();

			public StateValue rotateX = new StateValue();
			public StateValue rotateY = new StateValue();
			public StateValue rotateZ = new StateValue();

			public StateValue rotateR = new StateValue();//回転度
			public StateValue rotateRSpeed = new StateValue();//回転速度

			public Vector2 targetOriginPos;

			//重力値(自由落下)
			public float gravityXFixRandomSpeed;
			public float gravityYFixRandomSpeed;
			public float gravityZFixRandomSpeed;

			public float gravityXSpeed;
			public float gravityYSpeed;
			public float gravityZSpeed;
		}
	}
}
