/*
 * Runs pooled dome- or ball-shaped particles whose animated properties are all StateValues.
 * createSub binds a BallEffectData template to a BallEffect taken from a static pool.
 * createParticle takes a BallData from a second static pool and seeds it from the template's
 * StateValues. actionSub steps those values, moves and ages each particle, and returns expired
 * ones to the pool. paintSub turns each live particle into colour-graded latitude bands of
 * textured vertices. init must fill both pools before anything is created, and every BallEffect
 * shares both pools.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using drarira.image;

namespace drarira.effect {
  public class BallEffect : GameEffect {
    private List<BallData> ballList = new List<BallData>();
    /// <summary>
    /// Per-particle state. x, y, z is a screen-style position that paintSub converts to world
    /// space. d is added to the moveRotate angles when moving, and rotate to the rotateX/Y/Z angles
    /// when drawing. nowFrame counts actionSub calls since creation.
    /// </summary>
    public class BallData {
      public float x, y, z;
      public Vector3 d, rotate;
      public int nowFrame;
      public Vector2 targetOriginPos;
      public StateValue outerR = new StateValue();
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
      public StateValue scaleX = new StateValue(), scaleY = new StateValue(), scaleZ = new StateValue();
      public StateValue startD = new StateValue(), angle = new StateValue();
      public StateValue uScroll = new StateValue(), vScroll = new StateValue();
      public StateValue moveRotateX = new StateValue(), moveRotateY = new StateValue(), moveRotateZ = new StateValue();
      public StateValue moveSpeed = new StateValue();
    }
    public static BallEffect instance = new BallEffect();
    /// <summary>
    /// Shared by every BallEffect, so at most BALL_CHACE_SIZE balls exist at once across all
    /// effects.
    /// </summary>
    private static Stack<BallData> ballCache = new Stack<BallData>();
    public override GameEffect createSub(EffectData data) {
      // Reuses a pooled effect; Pop throws InvalidOperationException before init or when all
      // CHACE_SIZE effects are in use, and data must be a BallEffectData for the cast.
      BallEffect ret = cache.Pop();
      ret.ballEffectData = (BallEffectData)data;
      return ret;
    }
    /// <summary>
    /// Template shared by all particles of this effect, supplying frame counts and geometry;
    /// createSub must set it before createParticle or paintSub run.
    /// </summary>
    private BallEffectData ballEffectData;
    public const int BALL_CHACE_SIZE = 500;
    public const int CHACE_SIZE = 100;
    private static Stack<BallEffect> cache = new Stack<BallEffect>();
    /// <summary>
    /// Advances every particle one frame and returns true once none remain, which also holds at
    /// once if none were created.
    /// </summary>
    public override bool actionSub() {
      for (int i = 0; i < ballList.Count; i++) {
        BallData ballData = ballList[i];
        // All 27 values step before use, so the movement below already uses this frame's speed and
        // angles.
        ballData.outerR.action();
        ballData.innerColorR.action();
        ballData.innerColorG.action();
        ballData.innerColorB.action();
        ballData.innerColorA.action();
        ballData.outerColorR.action();
        ballData.outerColorG.action();
        ballData.outerColorB.action();
        ballData.outerColorA.action();
        ballData.centerColorR.action();
        ballData.centerColorG.action();
        ballData.centerColorB.action();
        ballData.centerColorA.action();
        ballData.rotateX.action();
        ballData.rotateY.action();
        ballData.rotateZ.action();
        ballData.scaleX.action();
        ballData.scaleY.action();
        ballData.scaleZ.action();
        ballData.startD.action();
        ballData.angle.action();
        ballData.uScroll.action();
        ballData.vScroll.action();
        ballData.moveRotateX.action();
        ballData.moveRotateY.action();
        ballData.moveRotateZ.action();
        ballData.moveSpeed.action();
        // Zero speed skips the matrix work. Otherwise the X axis scaled by moveSpeed is turned by
        // moveRotate plus d, used as yaw, pitch and roll in degrees; speed 2 with all angles 0
        // adds (2, 0, 0) per frame.
        if (ballData.moveSpeed.val != 0) {
          Vector3 v = Vector3.Transform(new Vector3(ballData.moveSpeed.val, 0, 0), Matrix.CreateFromYawPitchRoll(
                                                                       MathHelper.ToRadians(ballData.moveRotateX.val + ballData.d.X),
                                                                       MathHelper.ToRadians(ballData.moveRotateY.val + ballData.d.Y),
                                                                       MathHelper.ToRadians(ballData.moveRotateZ.val + ballData.d.Z)));
          ballData.x += v.X;
          ballData.y += v.Y;
          ballData.z += v.Z;
        }
        // A life of 0 or less means the particle never expires on its own. It then stays until
        // deleteSub, after which reaching the end removes it.
        if (ballData.nowFrame >= ballEffectData.fadeIn + ballEffectData.life + ballEffectData.fadeOut && (ballEffectData.life > 0 || deleted)) {
          // RemoveAt plus i-- revisits the index the next particle shifts into. The nowFrame++
          // below then touches a pooled object, which createParticle resets to 0.
          releaseParticle(ballData);
          ballList.RemoveAt(i);
          i--;
        }
        ballData.nowFrame++;
      }
      return ballList.Count == 0;
    }
    /// <summary>
    /// When the particle pool is empty, the request is dropped silently.
    /// </summary>
    public override void createParticle(float x, float y, float z, Vector3 d, Vector3 rotate) {
      if (ballCache.Count == 0) { return; }
      BallData bullet = ballCache.Pop();
      ballList.Add(bullet);
      bullet.x = x;
      bullet.y = y;
      bullet.z = z;
      bullet.d = d;
      bullet.rotate = rotate;
      bullet.nowFrame = 0;
      // Each particle StateValue goes to the matching template value's copy, so particles start
      // alike but animate independently.
      ballEffectData.outerR.copy(bullet.outerR);
      ballEffectData.innerColorR.copy(bullet.innerColorR);
      ballEffectData.innerColorG.copy(bullet.innerColorG);
      ballEffectData.innerColorB.copy(bullet.innerColorB);
      ballEffectData.innerColorA.copy(bullet.innerColorA);
      ballEffectData.outerColorR.copy(bullet.outerColorR);
      ballEffectData.outerColorG.copy(bullet.outerColorG);
      ballEffectData.outerColorB.copy(bullet.outerColorB);
      ballEffectData.outerColorA.copy(bullet.outerColorA);
      ballEffectData.centerColorR.copy(bullet.centerColorR);
      ballEffectData.centerColorG.copy(bullet.centerColorG);
      ballEffectData.centerColorB.copy(bullet.centerColorB);
      ballEffectData.centerColorA.copy(bullet.centerColorA);
      ballEffectData.rotateX.copy(bullet.rotateX);
      ballEffectData.rotateY.copy(bullet.rotateY);
      ballEffectData.rotateZ.copy(bullet.rotateZ);
      ballEffectData.scaleX.copy(bullet.scaleX);
      ballEffectData.scaleY.copy(bullet.scaleY);
      ballEffectData.scaleZ.copy(bullet.scaleZ);
      ballEffectData.startD.copy(bullet.startD);
      ballEffectData.angle.copy(bullet.angle);
      ballEffectData.uScroll.copy(bullet.uScroll);
      ballEffectData.vScroll.copy(bullet.vScroll);
      ballEffectData.moveRotateX.copy(bullet.moveRotateX);
      ballEffectData.moveRotateY.copy(bullet.moveRotateY);
      ballEffectData.moveRotateZ.copy(bullet.moveRotateZ);
      ballEffectData.moveSpeed.copy(bullet.moveSpeed);
      // The target's position at spawn is the baseline paintSub subtracts to make the particle
      // follow the target.
      if (fireTarget != null) {
        bullet.targetOriginPos = fireTarget.getPos();
      }
    }
    public override void paintSub() {
      foreach (BallData ballData in ballList) {
        float fade = 1;
        // fade scales alpha. It ramps up during fadeIn: fadeIn 10 at frame 5 gives 0.5. It ramps
        // down after fadeIn + life: life 30, fadeOut 20 at frame 50 gives 0.5. actionSub removes a
        // ball at fadeIn + life + fadeOut, so the last painted frame has fade 0, and fadeIn 0
        // never enters the first branch.
        if (ballData.nowFrame < ballEffectData.fadeIn) {
          fade = (float)ballData.nowFrame / (float)ballEffectData.fadeIn;
        } else if (ballData.nowFrame > ballEffectData.fadeIn + ballEffectData.life && (ballEffectData.life > 0 || deleted)) {
          fade = 1 - (float)(ballData.nowFrame - (ballEffectData.fadeIn + ballEffectData.life)) / (float)ballEffectData.fadeOut;
        }
        // The ring spans -angle degrees in vertexCount steps: angle 360 with vertexCount 36 steps
        // by -10 degrees. uDis spreads uLen around the ring and vDis spreads vLen across the
        // bands.
        float tDis = MathHelper.ToRadians((float)(-ballData.angle.val / ballEffectData.vertexCount));
        float uDis = ballEffectData.uLen / ballEffectData.vertexCount;
        float vDis = ballEffectData.vLen / ballEffectData.divideCount;
        // Latitude starts at -1.5π, where cosine is 0 and sine is 1, so the first ring has radius
        // 0 at depth outerR. The default quarter-turn ends at the equator, giving a dome. With
        // ballFlag, each band steps π / divideCount, a half-turn that reaches the opposite pole.
        float rDis = (float)(Math.PI / 2d / ballEffectData.divideCount);
        int divideCount = ballEffectData.divideCount;
        if (ballEffectData.ballFlag && divideCount != 1) {
          divideCount = ballEffectData.divideCount / 2;
          rDis = (float)(Math.PI / (float)ballEffectData.divideCount);
        }
        // Colour runs inner→center over the first half of the bands and center→outer over the
        // rest. Inner red 0, center red 100 and divideCount 4 give half 2, a step of 50, and band
        // edges at 0, 50 and 100.
        int half = ballEffectData.divideCount / 2;
        float innerrDisR = (float)(ballData.centerColorR.val - ballData.innerColorR.val) / half;
        float innerrDisG = (float)(ballData.centerColorG.val - ballData.innerColorG.val) / half;
        float innerrDisB = (float)(ballData.centerColorB.val - ballData.innerColorB.val) / half;
        float innerrDisA = (float)(ballData.centerColorA.val - ballData.innerColorA.val) / half;
        float outerrDisR = (float)(ballData.outerColorR.val - ballData.centerColorR.val) / half;
        float outerrDisG = (float)(ballData.outerColorG.val - ballData.centerColorG.val) / half;
        float outerrDisB = (float)(ballData.outerColorB.val - ballData.centerColorB.val) / half;
        float outerrDisA = (float)(ballData.outerColorA.val - ballData.centerColorA.val) / half;
        GameImageSource gis = GameImageSourceMap.master.get(ballEffectData.imageId);
        // Subtracting 400 and 300 and negating Y turns the screen-style position into world space,
        // so a larger y draws lower.
        Vector3 pos = new Vector3(ballData.x - 400f, -(ballData.y - 300f), ballData.z);
        if (fireTarget != null) {
          Vector2 f = fireTarget.getPos();
          f -= ballData.targetOriginPos;
          pos.X += f.X;
          pos.Y -= f.Y;
        }
        // Rotation comes before translation, so each ball turns about its own centre. isWorld is
        // cleared after this particle's vertices because every particle of the template shares the
        // manager.
        Matrix m = Matrix.CreateFromYawPitchRoll(
                   MathHelper.ToRadians(ballData.rotateX.val + ballData.rotate.X),
                   MathHelper.ToRadians(ballData.rotateY.val + ballData.rotate.Y),
                   MathHelper.ToRadians(ballData.rotateZ.val + ballData.rotate.Z)) * Matrix.CreateTranslation(pos);
        ballEffectData.vertexEffectManager.isWorld = true;
        ballEffectData.vertexEffectManager.world = m;
        Color currentInnerColor = Color.White;
        Color currentOuterColor = Color.White;
        // Band i joins latitude i+1 (y1, xb2, outer colour) to latitude i (y2, xb1, inner colour).
        // Ring points lie in local X and Y, scaled by scaleX and scaleY; the latitude sine gives
        // local Z, scaled by scaleZ.
        for (int i = 0; i < ballEffectData.divideCount; i++) {
          float y1 = ballData.outerR.val * (float)Math.Cos(-Math.PI * 1.5d + (i + 1) * rDis);
          float y2 = ballData.outerR.val * (float)Math.Cos(-Math.PI * 1.5d + i * rDis);
          float xa1 = y1 * (float)Math.Cos(-MathHelper.ToRadians(ballData.startD.val)) * ballData.scaleX.val;
          float za1 = y1 * (float)Math.Sin(-MathHelper.ToRadians(ballData.startD.val)) * ballData.scaleY.val;
          float xa2 = y2 * (float)Math.Cos(-MathHelper.ToRadians(ballData.startD.val)) * ballData.scaleX.val;
          float za2 = y2 * (float)Math.Sin(-MathHelper.ToRadians(ballData.startD.val)) * ballData.scaleY.val;
          float xb1 = ballData.outerR.val * (float)Math.Sin(-Math.PI * 1.5d + i * rDis) * ballData.scaleZ.val;
          float xb2 = ballData.outerR.val * (float)Math.Sin(-Math.PI * 1.5d + (i + 1) * rDis) * ballData.scaleZ.val;
          float tVScroll = ballData.vScroll.val + vDis * i;
          float tVScroll2 = ballData.vScroll.val + vDis * (i + 1);
          if (i < half) {
            // Only alpha is multiplied by fade.
            currentInnerColor.R = (byte)(innerrDisR * i + ballData.innerColorR.val);
            currentInnerColor.G = (byte)(innerrDisG * i + ballData.innerColorG.val);
            currentInnerColor.B = (byte)(innerrDisB * i + ballData.innerColorB.val);
            currentInnerColor.A = (byte)((innerrDisA * i + ballData.innerColorA.val) * fade);
            currentOuterColor.R = (byte)(innerrDisR * (i + 1) + ballData.innerColorR.val);
            currentOuterColor.G = (byte)(innerrDisG * (i + 1) + ballData.innerColorG.val);
            currentOuterColor.B = (byte)(innerrDisB * (i + 1) + ballData.innerColorB.val);
            currentOuterColor.A = (byte)((innerrDisA * (i + 1) + ballData.innerColorA.val) * fade);
          } else {
            int ii = i - half;
            currentInnerColor.R = (byte)(outerrDisR * ii + ballData.centerColorR.val);
            currentInnerColor.G = (byte)(outerrDisG * ii + ballData.centerColorG.val);
            currentInnerColor.B = (byte)(outerrDisB * ii + ballData.centerColorB.val);
            currentInnerColor.A = (byte)((outerrDisA * ii + ballData.centerColorA.val) * fade);
            currentOuterColor.R = (byte)(outerrDisR * (ii + 1) + ballData.centerColorR.val);
            currentOuterColor.G = (byte)(outerrDisG * (ii + 1) + ballData.centerColorG.val);
            currentOuterColor.B = (byte)(outerrDisB * (ii + 1) + ballData.centerColorB.val);
            currentOuterColor.A = (byte)((outerrDisA * (ii + 1) + ballData.centerColorA.val) * fade);
          }
          // Each band emits 2 × vertexCount + 4 vertices: its first outer vertex twice, an
          // outer/inner pair per segment, then a closing pair at u = uScroll + uLen whose inner
          // vertex repeats.
          ballEffectData.vertexEffectManager.addVertex(gis,
                                                       new Vector3(xa1, za1, xb2),
                                                       currentOuterColor,
                                                       new Vector2(ballData.uScroll.val, tVScroll2));
          for (int toi = 0; toi < ballEffectData.vertexCount; toi++) {
            ballEffectData.vertexEffectManager.addVertex(gis,
                                                         new Vector3(xa1, za1, xb2),
                                                         currentOuterColor,
                                                         new Vector2(uDis * toi + ballData.uScroll.val, tVScroll2));
            ballEffectData.vertexEffectManager.addVertex(gis,
                                                         new Vector3(xa2, za2, xb1),
                                                         currentInnerColor,
                                                         new Vector2(uDis * toi + ballData.uScroll.val, tVScroll));
            // Positions advance after emitting, so after the loop they hold angle vertexCount for
            // the closing pair.
            xa1 = y1 * (float)Math.Cos(-MathHelper.ToRadians(ballData.startD.val) + tDis * (toi + 1)) * ballData.scaleX.val;
            za1 = y1 * (float)Math.Sin(-MathHelper.ToRadians(ballData.startD.val) + tDis * (toi + 1)) * ballData.scaleY.val;
            xa2 = y2 * (float)Math.Cos(-MathHelper.ToRadians(ballData.startD.val) + tDis * (toi + 1)) * ballData.scaleX.val;
            za2 = y2 * (float)Math.Sin(-MathHelper.ToRadians(ballData.startD.val) + tDis * (toi + 1)) * ballData.scaleY.val;
          }
          ballEffectData.vertexEffectManager.addVertex(gis,
                                                       new Vector3(xa1, za1, xb2),
                                                       currentOuterColor,
                                                       new Vector2(ballEffectData.uLen + ballData.uScroll.val, tVScroll2));
          ballEffectData.vertexEffectManager.addVertex(gis,
                                                       new Vector3(xa2, za2, xb1),
                                                       currentInnerColor,
                                                       new Vector2(ballEffectData.uLen + ballData.uScroll.val, tVScroll));
          ballEffectData.vertexEffectManager.addVertex(gis,
                                                       new Vector3(xa2, za2, xb1),
                                                       currentInnerColor,
                                                       new Vector2(ballEffectData.uLen + ballData.uScroll.val, tVScroll));
        }
        ballEffectData.vertexEffectManager.isWorld = false;
      }
    }
    /// <summary>
    /// With fadeoutFlag, frames jump forward to the start of fade-out, but a particle already
    /// fading keeps its progress. Without it, frames jump to the end so the next action removes the
    /// particle, whatever its life.
    /// </summary>
    public override void deleteSub(bool fadeoutFlag) {
      foreach (BallData bullet in ballList) {
        if (fadeoutFlag) {
          if (bullet.nowFrame < ballEffectData.fadeIn + ballEffectData.life) {
            bullet.nowFrame = ballEffectData.fadeIn + ballEffectData.life;
          }
        } else {
          bullet.nowFrame = ballEffectData.fadeIn + ballEffectData.life + ballEffectData.fadeOut;
        }
      }
    }
    /// <summary>
    /// createParticle resets the particle when it is reused.
    /// </summary>
    public static void releaseParticle(BallData d) {
      ballCache.Push(d);
    }
    /// <summary>
    /// Must run before any createSub or createParticle; running it again adds another full set of
    /// objects to both pools.
    /// </summary>
    public static void init() {
      for (int i = 0; i < CHACE_SIZE; i++) {
        BallEffect ball = new BallEffect();
        cache.Push(ball);
      }
      for (int i = 0; i < BALL_CHACE_SIZE; i++) {
        BallData bullet = new BallData();
        ballCache.Push(bullet);
      }
    }
    public override void releaseSub() {
      cache.Push(this);
    }
  }

  [Serializable]
  public class BallEffectData : EffectData {
    public int fadeIn, life, fadeOut;
    public int vertexCount, divideCount;
    public bool ballFlag;
    public float uLen, vLen;
    public StateValue outerR = new StateValue();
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
    public StateValue scaleX = new StateValue(), scaleY = new StateValue(), scaleZ = new StateValue();
    public StateValue startD = new StateValue(), angle = new StateValue();
    public StateValue uScroll = new StateValue(), vScroll = new StateValue();
    public String imageId = "";
    public StateValue moveRotateX = new StateValue(), moveRotateY = new StateValue(), moveRotateZ = new StateValue();
    public StateValue moveSpeed = new StateValue();
  }
}
