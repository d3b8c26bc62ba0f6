/*
 * Draws trail-like "rays" as textured vertex strips whose head point moves every frame along an
 * orbit or a drifting, turning path. createSub takes an effect from a static pool, and
 * createParticle takes a RayData from a second static pool shared by all effects and seeds it from
 * the RayEffectData template. actionSub advances each ray's animated values and writes its newest
 * point into a 60-slot ring buffer, and paintSub walks that buffer from newest to oldest, emitting
 * vertices with width, colour and UV stepped along the trail. init must fill both pools before
 * createSub or createParticle run; releaseParticle and releaseSub put objects back, and deleteSub
 * only moves frame counters so that actionSub does the removal.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using System;

using drarira.image;

namespace drarira.effect
{


	public class RayEffect : GameEffect
	{

		/// <summary>
		/// Number of RayData objects init creates for rayCache; once all are in use, createParticle
		/// spawns nothing.
		/// </summary>
		public const int RAY_CHACE_SIZE = 2000;

		/// <summary>
		/// Number of RayEffect objects init creates for cache; createSub pops with no empty check,
		/// so Stack.Pop throws once the pool is exhausted.
		/// </summary>
		public const int CHACE_SIZE = 1000;

		/// <summary>
		/// Live rays of this effect in spawn order; actionSub removes finished ones and returns
		/// their RayData to rayCache.
		/// </summary>
		private List<RayData> rayList = new List<RayData>();

		private RayEffectData rayEffectData;

		public static RayEffect instance = new RayEffect();

		/// <summary>
		/// Static, so all RayEffect instances draw rays from the same pool and one busy effect can
		/// leave none for the others.
		/// </summary>
		private static Stack<RayData> rayCache = new Stack<RayData>();

		/// <summary>
		/// Hands out a pooled instance instead of allocating; data must be a RayEffectData or the
		/// cast throws.
		/// </summary>
		public override GameEffect createSub(EffectData data)
		{
			RayEffect effect = cache.Pop();
			effect.rayEffectData = (RayEffectData)data;
			return effect;
		}

		/// <summary>
		/// Called once per frame; returns true only when the effect has no rays left, which is also
		/// the case if none were ever created.
		/// </summary>
		public override bool actionSub()
		{
			for (int i = 0; i < rayList.Count; i++)
			{
				RayData d = rayList[i];

				// Every animated value of the ray is advanced before it is used to place this
				// frame's point.
				d.firstWidth.action();
				d.lastWidth.action();

				d.firstColorR.action();
				d.firstColorG.action();
				d.firstColorB.action();
				d.firstColorA.action();

				d.firstCenterColorR.action();
				d.firstCenterColorG.action();
				d.firstCenterColorB.action();
				d.firstCenterColorA.action();

				d.lastColorR.action();
				d.lastColorG.action();
				d.lastColorB.action();
				d.lastColorA.action();

				d.lastCenterColorR.action();
				d.lastCenterColorG.action();
				d.lastCenterColorB.action();
				d.lastCenterColorA.action();

				d.uScroll.action();
				d.vScroll.action();

				d.moveR.action();
				d.moveSpeed.action();

				d.speed.action();

				// Circle mode: the ray's position is shifted so (400,300) becomes the origin with
				// Y pointing up, and the head sits moveR from it along X, turned by moveRotateX,
				// -moveRotateY and -moveRotateZ in degrees, passed as yaw, pitch and roll.
				if (rayEffectData.moveDiv == RayEffectData.MOVE_DIV_CIRCLE)
				{
					Vector3 dpos = new Vector3(d.moveR.val, 0, 0);
					Matrix mat = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(d.moveRotateX), MathHelper.ToRadians(-d.moveRotateY), MathHelper.ToRadians(-d.moveRotateZ));
					Matrix w = mat * Matrix.CreateTranslation(new Vector3(d.x - 400, -(d.y - 300), d.z));
					dpos = Vector3.Transform(dpos, w);
					d.pos[d.posIndex].X = dpos.X;
					d.pos[d.posIndex].Y = dpos.Y;
					d.pos[d.posIndex].Z = dpos.Z;

					// The width axis is local Z turned by the same matrix, its sign flipping with
					// moveRotateZ's. moveRotateZ then grows by moveSpeed each frame, so the head
					// keeps circling; with moveSpeed 6 a full turn takes 60 frames.
					Vector3 direction = new Vector3(0, 0, d.moveRotateZ > 0 ? -1 : 1);
					direction = Vector3.Transform(direction, mat);
					d.direction[d.posIndex].X = direction.X;
					d.direction[d.posIndex].Y = direction.Y;
					d.direction[d.posIndex].Z = direction.Z;

					d.moveRotateZ += d.moveSpeed.val;
				}
				else if (rayEffectData.moveDiv == RayEffectData.MOVE_DIV_PILLAR)
				{
					// Pillar mode: the base point travels by d * speed each frame, and the head
					// sits moveR away from it along local Z turned by dRotate, with moveSpeed
					// added to the X angle each frame rather than summed over frames.
					Vector3 dpos = new Vector3(d.x, d.y, d.z) + d.d * d.speed.val;
					d.x = dpos.X;
					d.y = dpos.Y;
					d.z = dpos.Z;
					Vector3 p = new Vector3(d.x - 400, -(d.y - 300), d.z);
					Vector3 d2 = new Vector3(0, 0, d.moveR.val);
					d2 = Vector3.Transform(d2, Matrix.CreateRotationX(MathHelper.ToRadians(d.dRotate.X + d.moveSpeed.val)) * Matrix.CreateRotationY(MathHelper.ToRadians(d.dRotate.Y)) * Matrix.CreateRotationZ(MathHelper.ToRadians(d.dRotate.Z)));
					p += d2;
					d.pos[d.posIndex].X = p.X;
					d.pos[d.posIndex].Y = p.Y;
					d.pos[d.posIndex].Z = p.Z;
					// The width axis here comes from the unshifted base position, normalised.
					Vector3 direction = Vector3.Normalize(new Vector3(d.x, d.y, d.z));
					d.direction[d.posIndex].X = direction.X;
					d.direction[d.posIndex].Y = direction.Y;
					d.direction[d.posIndex].Z = direction.Z;
				}

				// Ring index wraps, e.g. 59 becomes 0, so after 60 frames each new point
				// overwrites the oldest slot.
				d.posIndex = (d.posIndex + 1) % RayData.RAY_MAX;


				// count is how many slots paintSub reads; it grows by one per frame up to
				// maxCount, so a new ray's trail lengthens before reaching full length.
				if (d.count < d.maxCount)
				{
					d.count++;
				}

				// Only finite rays expire on their own; with life <= 0 a ray stays until deleteSub is called.
				// RemoveAt shifts the list, so i is stepped back to avoid skipping the next ray,
				// and the ray goes back to the shared pool.
				if (d.nowFrame >= rayEffectData.fadeIn + rayEffectData.life + rayEffectData.fadeOut && (rayEffectData.life > 0 || deleted))
				{
					releaseParticle(d);
					rayList.RemoveAt(i);
					i--;
				}

				// This also runs for a ray released just above; createParticle resets nowFrame to
				// 0 when it is reused.
				d.nowFrame++;
			}

			return rayList.Count == 0;
		}

		/// <summary>
		/// Does nothing when rayCache is empty. d holds Euler angles in degrees for the travel
		/// direction; rotate is only stored.
		/// </summary>
		public override void createParticle(float x, float y, float z, Vector3 d, Vector3 rotate)
		{
			if (rayCache.Count == 0)
			{
				return;
			}
			else
			{
				RayData data = rayCache.Pop();
				rayList.Add(data);

				data.x = x;
				data.y = y;
				data.z = z;

				// The unit X axis turned by d as yaw, pitch and roll gives the pillar travel
				// direction; the raw angles are kept in dRotate for the head offset.
				Vector3 direction = new Vector3(1, 0, 0);
				direction = Vector3.Transform(direction, Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(d.X), MathHelper.ToRadians(d.Y), MathHelper.ToRadians(d.Z)));
				data.d = direction;
				data.dRotate = d;
				data.rotate = rotate;

				data.nowFrame = 0;

				// Each template StateValue is passed to copy with the ray's matching StateValue as
				// the argument, before actionSub advances the ray's values.
				rayEffectData.firstWidth.copy(data.firstWidth);
				rayEffectData.lastWidth.copy(data.lastWidth);

				rayEffectData.firstColorR.copy(data.firstColorR);
				rayEffectData.firstColorG.copy(data.firstColorG);
				rayEffectData.firstColorB.copy(data.firstColorB);
				rayEffectData.firstColorA.copy(data.firstColorA);

				rayEffectData.firstCenterColorR.copy(data.firstCenterColorR);
				rayEffectData.firstCenterColorG.copy(data.firstCenterColorG);
				rayEffectData.firstCenterColorB.copy(data.firstCenterColorB);
				rayEffectData.firstCenterColorA.copy(data.firstCenterColorA);

				rayEffectData.lastColorR.copy(data.lastColorR);
				rayEffectData.lastColorG.copy(data.lastColorG);
				rayEffectData.lastColorB.copy(data.lastColorB);
				rayEffectData.lastColorA.copy(data.lastColorA);

				rayEffectData.lastCenterColorR.copy(data.lastCenterColorR);
				rayEffectData.lastCenterColorG.copy(data.lastCenterColorG);
				rayEffectData.lastCenterColorB.copy(data.lastCenterColorB);
				rayEffectData.lastCenterColorA.copy(data.lastCenterColorA);

				rayEffectData.uScroll.copy(data.uScroll);
				rayEffectData.vScroll.copy(data.vScroll);

				rayEffectData.moveR.copy(data.moveR);

				rayEffectData.moveSpeed.copy(data.moveSpeed);

				rayEffectData.speed.copy(data.speed);

				// Each start/end pair is the range handed to randFloat, so rays of one effect can
				// start at different orbit angles.
				data.moveRotateX = randFloat(rayEffectData.moveRotateStartX, rayEffectData.moveRotateEndX);
				data.moveRotateY = randFloat(rayEffectData.moveRotateStartY, rayEffectData.moveRotateEndY);
				data.moveRotateZ = randFloat(rayEffectData.moveRotateStartZ, rayEffectData.moveRotateEndZ);

				data.count = 0;
				// Capped at RAY_MAX because pos and direction have only that many slots.
				data.maxCount = Math.Min(rayEffectData.vertexCount, RayData.RAY_MAX);
				data.posIndex = 0;

				// Target position at spawn; paintSub shifts the whole trail by how far the target
				// has moved since.
				if (fireTarget != null)
				{
					data.targetOriginPos = fireTarget.getPos();
				}
			}
		}

		/// <summary>
		/// Rays with fewer than two points are skipped, so every count - 1 divisor below is at
		/// least 1.
		/// </summary>
		public override void paintSub()
		{
			foreach (RayData d in rayList)
			{
				if (d.count > 1)
				{
					int loopCnt;

					float uDelta;
					float firstColorRDelta;
					float firstColorGDelta;
					float firstColorBDelta;
					float firstColorADelta;
					float firstCenterColorRDelta;
					float firstCenterColorGDelta;
					float firstCenterColorBDelta;
					float firstCenterColorADelta;
					float widthDelta;

					// Fade-in example: fadeIn 10, nowFrame 5 gives 0.5. Fade-out with fadeIn 10,
					// life 20, fadeOut 10 at nowFrame 35 gives 1 - 5/10 = 0.5. With fadeIn 0 the
					// first branch never runs, so it never divides by zero.
					float alpha = 1;
					if (d.nowFrame < rayEffectData.fadeIn)
					{
						alpha = (float)d.nowFrame / rayEffectData.fadeIn;
					}
					else if (d.nowFrame > rayEffectData.fadeIn + rayEffectData.life && (rayEffectData.life > 0 || deleted))
					{
						alpha = 1 - (float)(d.nowFrame - (rayEffectData.fadeIn + rayEffectData.life)) / rayEffectData.fadeOut;
					}

					loopCnt = 0;

					// Per-point steps from first to last values; e.g. firstWidth 10, lastWidth 4,
					// count 4 gives widthDelta 2 and widths 10, 8, 6, 4.
					uDelta = rayEffectData.uLen / (d.count - 1);
					firstColorRDelta = ((float)d.firstColorR.val - (float)d.lastColorR.val) / (d.count - 1);
					firstColorGDelta = ((float)d.firstColorG.val - (float)d.lastColorG.val) / (d.count - 1);
					firstColorBDelta = ((float)d.firstColorB.val - (float)d.lastColorB.val) / (d.count - 1);
					firstColorADelta = ((float)d.firstColorA.val - (float)d.lastColorA.val) / (d.count - 1);

					firstCenterColorRDelta = ((float)d.firstCenterColorR.val - (float)d.lastCenterColorR.val) / (d.count - 1);
					firstCenterColorGDelta = ((float)d.firstCenterColorG.val - (float)d.lastCenterColorG.val) / (d.count - 1);
					firstCenterColorBDelta = ((float)d.firstCenterColorB.val - (float)d.lastCenterColorB.val) / (d.count - 1);
					firstCenterColorADelta = ((float)d.firstCenterColorA.val - (float)d.lastCenterColorA.val) / (d.count - 1);

					widthDelta = (d.firstWidth.val - d.lastWidth.val) / (d.count - 1f);

					Color firstColor = new Color(0, 0, 0, 0);

					float u = 0;
					float v = 0;
					Vector3 vRight = Vector3.Zero;

					GameImageSource image = GameImageSourceMap.master.get(rayEffectData.imageId);

					Vector2 movePos = Vector2.Zero;
					// Y is subtracted below because the points live in the Y-up space actionSub
					// builds, while target positions are in screen coordinates.
					if (fireTarget != null)
					{
						movePos = fireTarget.getPos();
						movePos -= d.targetOriginPos;
					}

					// Starts at the newest point, the slot just before posIndex, and walks
					// backwards, wrapping -1 to RAY_MAX - 1.
					int loopIndex = d.posIndex - 1;
					while (loopCnt < d.count)
					{
						if (loopIndex == -1)
						{
							loopIndex = RayData.RAY_MAX - 1;
						}
						Vector3 vFirst = d.pos[loopIndex];
						if (fireTarget != null)
						{
							vFirst.X = vFirst.X + movePos.X;
							vFirst.Y = vFirst.Y - movePos.Y;
						}

						firstColor.R = (byte)((float)d.firstColorR.val - firstColorRDelta * loopCnt);
						firstColor.G = (byte)((float)d.firstColorG.val - firstColorGDelta * loopCnt);
						firstColor.B = (byte)((float)d.firstColorB.val - firstColorBDelta * loopCnt);
						firstColor.A = (byte)(((float)d.firstColorA.val - firstColorADelta * loopCnt) * alpha);

						// u runs from uScroll + uLen at the head to uScroll at the tail; uLen 1
						// with count 5 gives 1, 0.75, 0.5, 0.25, 0 before scrolling.
						u = d.uScroll.val + rayEffectData.uLen - uDelta * loopCnt;
						v = d.vScroll.val;

						float width = d.firstWidth.val - widthDelta * loopCnt;

						// Edge vertex, half the width out along this point's width axis, with v at
						// vScroll.
						vRight = vFirst + d.direction[loopIndex] * (width / 2);

						rayEffectData.vertexEffectManager.addVertex(image, vRight, firstColor, new Vector2(u, v));

						// The first vertex of the ray is emitted twice and the last is repeated
						// after the loop, bracketing this ray's run of vertices.
						if (loopCnt == 0)
						{
							rayEffectData.vertexEffectManager.addVertex(image, vRight, firstColor, new Vector2(u, v));
						}

						// With centerFlag the strip reaches only to the centre line, coloured with
						// the centre colours at v midway; otherwise it spans to the opposite edge
						// at v = vScroll + vLen.
						if (rayEffectData.centerFlag)
						{
							firstColor.R = (byte)((float)d.firstCenterColorR.val - firstCenterColorRDelta * loopCnt);
							firstColor.G = (byte)((float)d.firstCenterColorG.val - firstCenterColorGDelta * loopCnt);
							firstColor.B = (byte)((float)d.firstCenterColorB.val - firstCenterColorBDelta * loopCnt);
							firstColor.A = (byte)(((float)d.firstCenterColorA.val - firstCenterColorADelta * loopCnt) * alpha);

							v = d.vScroll.val + rayEffectData.vLen / 2;

							vRight = vFirst;
						}
						else
						{
							v = d.vScroll.val + rayEffectData.vLen;

							vRight = vFirst - d.direction[loopIndex] * (width / 2);

						}

						rayEffectData.vertexEffectManager.addVertex(image, vRight, firstColor, new Vector2(u, v));

						loopCnt++;
						loopIndex--;
					}

					rayEffectData.vertexEffectManager.addVertex(image, vRight, firstColor, new Vector2(u, v));

					// Second pass for the other half: centre line to opposite edge, centre colours
					// inside and edge colours outside, bracketed the same way.
					if (rayEffectData.centerFlag)
					{
						loopCnt = 0;
						loopIndex = d.posIndex - 1;
						while (loopCnt < d.count)
						{
							if (loopIndex == -1)
							{
								loopIndex = RayData.RAY_MAX - 1;
							}
							Vector3 vFirst = d.pos[loopIndex];
							if (fireTarget != null)
							{
								vFirst.X = vFirst.X + movePos.X;
								vFirst.Y = vFirst.Y - movePos.Y;
							}

							firstColor.R = (byte)((float)d.firstCenterColorR.val - firstCenterColorRDelta * loopCnt);
							firstColor.G = (byte)((float)d.firstCenterColorG.val - firstCenterColorGDelta * loopCnt);
							firstColor.B = (byte)((float)d.firstCenterColorB.val - firstCenterColorBDelta * loopCnt);
							firstColor.A = (byte)(((float)d.firstCenterColorA.val - firstCenterColorADelta * loopCnt) * alpha);

							u = d.uScroll.val + rayEffectData.uLen - uDelta * loopCnt;
							v = d.vScroll.val + rayEffectData.vLen / 2;

							float width = d.firstWidth.val - widthDelta * loopCnt;

							vRight = vFirst;
							rayEffectData.vertexEffectManager.addVertex(image, vRight, firstColor, new Vector2(u, v));

							if (loopCnt == 0)
							{
								rayEffectData.vertexEffectManager.addVertex(image, vRight, firstColor, new Vector2(u, v));
							}

							firstColor.R = (byte)((float)d.firstColorR.val - firstColorRDelta * loopCnt);
							firstColor.G = (byte)((float)d.firstColorG.val - firstColorGDelta * loopCnt);
							firstColor.B = (byte)((float)d.firstColorB.val - firstColorBDelta * loopCnt);
							firstColor.A = (byte)(((float)d.firstColorA.val - firstColorADelta * loopCnt) * alpha);

							v = d.vScroll.val + rayEffectData.vLen;

							vRight = vFirst - d.direction[loopIndex] * (width / 2);

							rayEffectData.vertexEffectManager.addVertex(image, vRight, firstColor, new Vector2(u, v));

							loopCnt++;
							loopIndex--;
						}

						rayEffectData.vertexEffectManager.addVertex(image, vRight, firstColor, new Vector2(u, v));
					}
				}
			}
		}

		/// <summary>
		/// Only moves frame counters; rays with life &lt;= 0 still need the base class's deleted
		/// flag before actionSub and paintSub let them fade and expire.
		/// </summary>
		public override void deleteSub(bool fadeoutFlag)
		{
			foreach (RayData d in rayList)
			{
				if (fadeoutFlag)
				{
					// Fade-out jumps to the start of the fade unless the ray is already past it,
					// so a fading ray does not restart.
					if (d.nowFrame < rayEffectData.fadeIn + rayEffectData.life)
					{
						d.nowFrame = rayEffectData.fadeIn + rayEffectData.life;
					}
				}
				else
				{
					// An immediate delete puts the ray at its end frame, so the next actionSub
					// releases it.
					d.nowFrame = rayEffectData.fadeIn + rayEffectData.life + rayEffectData.fadeOut;
				}
			}
		}

		/// <summary>
		/// Returns a ray to the shared pool; createParticle resets its per-ray fields on reuse.
		/// </summary>
		public static void releaseParticle(RayData d)
		{
			rayCache.Push(d);
		}

		private static Stack<RayEffect> cache = new Stack<RayEffect>();


		/// <summary>
		/// Fills both pools; each call pushes another full set of objects.
		/// </summary>
		public static void init()
		{
			for (int i = 0; i < CHACE_SIZE; i++)
			{
				RayEffect r = new RayEffect();
				cache.Push(r);
			}
			for (int i = 0; i < RAY_CHACE_SIZE; i++)
			{
				RayData d = new RayData();
				rayCache.Push(d);
			}
		}

		/// <summary>
		/// Puts this effect back in the pool createSub pops from.
		/// </summary>
		public override void releaseSub()
		{
			cache.Push(this);
		}


		/// <summary>
		/// One trail: spawn state, frame counters, its own animated values, and ring buffers of
		/// head points and width axes.
		/// </summary>
		public class RayData
		{

			/// <summary>
			/// Ring buffer size, and so the longest trail in points, whatever vertexCount asks for.
			/// </summary>
			public const int RAY_MAX = 60;

			/// <summary>
			/// Spawn position in screen coordinates; pillar mode moves it each frame.
			/// </summary>
			public float x;
			public float y;
			public float z;
			public Vector3 d;
			public Vector3 rotate;
			public Vector3 dRotate;

			/// <summary>
			/// nowFrame counts frames since spawn; count is the number of valid ring slots, up to
			/// maxCount.
			/// </summary>
			public int nowFrame;
			public int count;
			public int maxCount;

			public int posIndex;
			public float moveRotateX;
			public float moveRotateY;
			public float moveRotateZ;


			public Vector2 targetOriginPos;

			public StateValue firstWidth = new StateValue();
			public StateValue lastWidth = new StateValue();

			public StateValue firstColorR = new StateValue();
			public StateValue firstColorG = new StateValue();
			public StateValue firstColorB = new StateValue();
			public StateValue firstColorA = new StateValue();

			public StateValue firstCenterColorR = new StateValue();
			public StateValue firstCenterColorG = new StateValue();
			public StateValue firstCenterColorB = new StateValue();
			public StateValue firstCenterColorA = new StateValue();

			public StateValue lastColorR = new StateValue();
			public StateValue lastColorG = new StateValue();
			public StateValue lastColorB = new StateValue();
			public StateValue lastColorA = new StateValue();

			public StateValue lastCenterColorR = new StateValue();
			public StateValue lastCenterColorG = new StateValue();
			public StateValue lastCenterColorB = new StateValue();
			public StateValue lastCenterColorA = new StateValue();


			public StateValue uScroll = new StateValue();
			public StateValue vScroll = new StateValue();

			/// <summary>
			/// Slot posIndex - 1 holds the newest point; older points run backwards from there.
			/// </summary>
			public Vector3[] pos = new Vector3[RAY_MAX];
			public Vector3[] direction = new Vector3[RAY_MAX];


			public StateValue moveR = new StateValue();
			public StateValue moveSpeed = new StateValue();
			public StateValue speed = new StateValue();




		}
	}



	/// <summary>
	/// Template that createParticle copies into each ray; actionSub and paintSub also read its
	/// timings, sizes and flags directly.
	/// </summary>
	[Serializable()]
	public class RayEffectData : EffectData
	{

		/// <summary>
		/// Values for moveDiv; with any other value neither branch in actionSub runs, and the slot
		/// at posIndex keeps what it held.
		/// </summary>
		public const int MOVE_DIV_CIRCLE = 1;
		public const int MOVE_DIV_PILLAR = 2;


		/// <summary>
		/// Frame counts for the fade-in, full-strength and fade-out phases; life &lt;= 0 means a
		/// ray never ends until the effect is deleted.
		/// </summary>
		public int fadeIn;

		public int life;

		public int fadeOut;

		/// <summary>
		/// Requested trail length in points, capped at RayData.RAY_MAX.
		/// </summary>
		public int vertexCount;

		public bool centerFlag;

		/// <summary>
		/// Key looked up in GameImageSourceMap.master on every paint.
		/// </summary>
		public string imageId = "";

		public StateValue uScroll;

		public StateValue vScroll;

		/// <summary>
		/// UV extents along and across the trail; uLen is spread over the points, and vLen spans
		/// edge to edge.
		/// </summary>
		public float uLen;

		public float vLen;

		public int moveDiv;

		/// <summary>
		/// Degree ranges for the starting orbit angles, drawn per ray.
		/// </summary>
		public float moveRotateStartX;
		public float moveRotateEndX;
		public float moveRotateStartY;
		public float moveRotateEndY;
		public float moveRotateStartZ;
		public float moveRotateEndZ;

		
		/// <summary>
		/// Start values for each ray's width and colours at the head (first) and tail (last),
		/// stepped linearly between them in paintSub.
		/// </summary>
		public StateValue firstWidth = new StateValue();
		public StateValue lastWidth = new StateValue();
		public StateValue firstColorR = new StateValue();
		public StateValue firstColorG = new StateValue();
		public StateValue firstColorB = new StateValue();
		public StateValue firstColorA = new StateValue();
		public StateValue firstCenterColorR = new StateValue();
		public StateValue firstCenterColorG = new StateValue();
		public StateValue firstCenterColorB = new StateValue();
		public StateValue firstCenterColorA = new StateValue();
		public StateValue lastColorR = new StateValue();
		public StateValue lastColorG = new StateValue();
		public StateValue lastColorB = new StateValue();
		public StateValue lastColorA = new StateValue();
		public StateValue lastCenterColorR = new StateValue();
		public StateValue lastCenterColorG = new StateValue();
		public StateValue lastCenterColorB = new StateValue();
		public StateValue lastCenterColorA = new StateValue();

		public StateValue moveR = new StateValue();

		public StateValue moveSpeed = new StateValue();

		public StateValue speed = new StateValue();

	}
}
