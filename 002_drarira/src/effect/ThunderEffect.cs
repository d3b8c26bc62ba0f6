/*
 * Draws pooled lightning-bolt particles as jagged ribbons. createSub binds a ThunderEffectData
 * template to a pooled ThunderEffect. createParticle takes a ThunderData from a second static
 * pool, stores its start point and unit direction, and seeds its StateValues from the template.
 * actionSub steps those values and returns expired bolts to the pool. paintSub walks each bolt
 * from its start in random steps on every paint, so the shape is regenerated on each paint and
 * never stored. init must fill both pools first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using drarira.image;

namespace drarira.effect {
  public class ThunderEffect : GameEffect {
    /// <summary>
    /// Pool sizes for init: 2000 bolt objects and 1000 effect objects, shared by every
    /// ThunderEffect.
    /// </summary>
    public const int THUNDER_CHACE_SIZE = 2000;
    public const int CHACE_SIZE = 1000;
    private List<ThunderData> thunderList = new List<ThunderData>();
    /// <summary>
    /// d is the unit direction of the bolt, and dRotate holds the degree angles it was built from,
    /// which vectorRangeFlag reuses.
    /// </summary>
    public class ThunderData {
      public float x, y, z;
      public Vector3 d, rotate, dRotate;
      public int nowFrame;
      public Vector2 targetOriginPos;
      public StateValue length = new StateValue();
      public StateValue turnDistanceMin = new StateValue();
      public StateValue turnDistanceMax = new StateValue();
      public StateValue turnAngle = new StateValue();
      public StateValue firstWidth = new StateValue();
      public StateValue lastWidth = new StateValue();
      public StateValue firstColorR = new StateValue();
      public StateValue firstColorG = new StateValue();
      public StateValue firstColorB = new StateValue();
      public StateValue firstColorA = new StateValue();
      public StateValue lastColorR = new StateValue();
      public StateValue lastColorG = new StateValue();
      public StateValue lastColorB = new StateValue();
      public StateValue lastColorA = new StateValue();
      public StateValue uScroll = new StateValue(), vScroll = new StateValue();
    }
    public static ThunderEffect instance = new ThunderEffect();
    private static Stack<ThunderData> thunderCache = new Stack<ThunderData>();
    public override GameEffect createSub(EffectData data) {
      // Pop throws InvalidOperationException when the pool is empty, including before init.
      ThunderEffect ret = cache.Pop();
      ret.thunderEffectData = (ThunderEffectData)data;
      return ret;
    }
    private ThunderEffectData thunderEffectData;
    private static Stack<ThunderEffect> cache = new Stack<ThunderEffect>();
    /// <summary>
    /// Steps all 16 StateValues of each bolt; bolts only age and never move. Returns true once no
    /// bolts remain.
    /// </summary>
    public override bool actionSub() {
      for (int i = 0; i < thunderList.Count; i++) {
        ThunderData thunderData = thunderList[i];
        thunderData.length.action();
        thunderData.turnDistanceMin.action();
        thunderData.turnDistanceMax.action();
        thunderData.turnAngle.action();
        thunderData.firstWidth.action();
        thunderData.lastWidth.action();
        thunderData.firstColorR.action();
        thunderData.firstColorG.action();
        thunderData.firstColorB.action();
        thunderData.firstColorA.action();
        thunderData.lastColorR.action();
        thunderData.lastColorG.action();
        thunderData.lastColorB.action();
        thunderData.lastColorA.action();
        thunderData.uScroll.action();
        thunderData.vScroll.action();
        // Expiry works as in BallEffect: a life of 0 or less keeps the bolt until deleteSub, and
        // after deleteSub or with a positive life, reaching the end removes it.
        if (thunderData.nowFrame >= thunderEffectData.fadeIn + thunderEffectData.life + thunderEffectData.fadeOut && (thunderEffectData.life > 0 || deleted)) {
          releaseParticle(thunderData);
          thunderList.RemoveAt(i);
          i--;
        }
        thunderData.nowFrame++;
      }
      return thunderList.Count == 0;
    }
    public override void createParticle(float x, float y, float z, Vector3 d, Vector3 rotate) {
      // When the bolt pool is empty, the request is dropped silently.
      if (thunderCache.Count == 0) { return; }
      ThunderData thunder = thunderCache.Pop();
      thunderList.Add(thunder);
      thunder.x = x;
      thunder.y = y;
      thunder.z = z;
      // Yaw, pitch and roll from d in degrees turn the X axis into a unit direction: (0, 0, 0)
      // keeps (1, 0, 0), and yaw 90 gives (0, 0, -1).
      Vector3 v = new Vector3(1, 0, 0);
      v = Vector3.Transform(v, Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(d.X), MathHelper.ToRadians(d.Y), MathHelper.ToRadians(d.Z)));
      thunder.d = v;
      thunder.dRotate = d;
      thunder.rotate = rotate;
      thunder.nowFrame = 0;
      thunderEffectData.length.copy(thunder.length);
      thunderEffectData.turnDistanceMin.copy(thunder.turnDistanceMin);
      thunderEffectData.turnDistanceMax.copy(thunder.turnDistanceMax);
      thunderEffectData.turnAngle.copy(thunder.turnAngle);
      thunderEffectData.firstWidth.copy(thunder.firstWidth);
      thunderEffectData.lastWidth.copy(thunder.lastWidth);
      thunderEffectData.firstColorR.copy(thunder.firstColorR);
      thunderEffectData.firstColorG.copy(thunder.firstColorG);
      thunderEffectData.firstColorB.copy(thunder.firstColorB);
      thunderEffectData.firstColorA.copy(thunder.firstColorA);
      thunderEffectData.lastColorR.copy(thunder.lastColorR);
      thunderEffectData.lastColorG.copy(thunder.lastColorG);
      thunderEffectData.lastColorB.copy(thunder.lastColorB);
      thunderEffectData.lastColorA.copy(thunder.lastColorA);
      thunderEffectData.uScroll.copy(thunder.uScroll);
      thunderEffectData.vScroll.copy(thunder.vScroll);
      // The target's position at spawn is the baseline paintSub subtracts.
      if (fireTarget != null) {
        thunder.targetOriginPos = fireTarget.getPos();
      }
    }
    public override void paintSub() {
      GameImageSource gis = GameImageSourceMap.master.get(thunderEffectData.imageId);
      foreach (ThunderData thunderData in thunderList) {
        float fade = 1;
        // Fade works as in BallEffect; with fadeOut above 0 it reaches 0 on the last frame before
        // removal.
        if (thunderData.nowFrame < thunderEffectData.fadeIn) {
          fade = (float)thunderData.nowFrame / (float)thunderEffectData.fadeIn;
        } else if (thunderData.nowFrame > thunderEffectData.fadeIn + thunderEffectData.life && (thunderEffectData.life > 0 || deleted)) {
          fade = 1 - (float)(thunderData.nowFrame - (thunderEffectData.fadeIn + thunderEffectData.life)) / (float)thunderEffectData.fadeOut;
        }
        // The same screen-to-world conversion as BallEffect: subtract 400 and 300, then negate Y.
        Vector3 pos = new Vector3(thunderData.x - 400f, -(thunderData.y - 300f), thunderData.z);
        if (fireTarget != null) {
          Vector2 f = fireTarget.getPos();
          f -= thunderData.targetOriginPos;
          pos.X += f.X;
          // World Y is flipped against screen Y, so Y is subtracted here and the bolt follows
          // target movement vertically.
          pos.Y -= f.Y;
        }
        // Inverting the camera view and clearing its translation and projective entries leaves
        // only the camera's rotation, so the bolt's local X/Y plane faces the camera.
        if (thunderEffectData.billboardFlag) {
          Matrix biginv = Matrix.Invert(thunderEffectData.vertexEffectManager.camera.view);
          biginv.M14 = 0;
          biginv.M24 = 0;
          biginv.M34 = 0;
          biginv.M41 = 0;
          biginv.M42 = 0;
          biginv.M43 = 0;
          biginv.M44 = 1;
          thunderEffectData.vertexEffectManager.world = biginv * Matrix.CreateTranslation(pos);
        } else {
          thunderEffectData.vertexEffectManager.world = Matrix.CreateTranslation(pos);
        }
        thunderEffectData.vertexEffectManager.isWorld = true;
        Vector3 beforeWorldPos = new Vector3(0, 0, 0);
        // beforeWorldPos is the current point, starting at the local origin; beforePos serves as
        // the current heading, starting along d.
        Vector3 beforePos = Vector3.Normalize(thunderData.d);
        Color firstColor = new Color((byte)thunderData.firstColorR.val, (byte)thunderData.firstColorG.val, (byte)thunderData.firstColorB.val, (byte)(thunderData.firstColorA.val * fade));
        float colorR = thunderData.lastColorR.val - thunderData.firstColorR.val;
        float colorG = thunderData.lastColorG.val - thunderData.firstColorG.val;
        float colorB = thunderData.lastColorB.val - thunderData.firstColorB.val;
        float colorA = thunderData.lastColorA.val - thunderData.firstColorA.val;
        float widthDis = thunderData.lastWidth.val - thunderData.firstWidth.val;
        float firstWidthWork = thunderData.firstWidth.val;
        float uScroll = thunderData.uScroll.val;
        float vScroll = thunderData.vScroll.val;
        Vector3 pos2 = Vector3.Zero;
        //絵の中央を、ゲームの位置に持ってくるように、vertexを定義しておく
        Vector3 pos1;
        // pos1 points across the ribbon. It is local X when billboarding; otherwise a new random
        // direction is chosen at each point, so the ribbon twists.
        if (thunderEffectData.billboardFlag) {
          pos1 = new Vector3(1, 0, 0);
        } else {
          pos1 = Vector3.Transform(new Vector3(1, 0, 0), Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians((float)random.NextDouble() * 360), MathHelper.ToRadians((float)random.NextDouble() * 360), 0));
        }
        // The start emits the -width/2 edge twice and then the +width/2 edge, with v at vScroll
        // and vScroll + vLen.
        pos2 = beforeWorldPos - pos1 * (firstWidthWork / 2);
        thunderEffectData.vertexEffectManager.addVertex(gis, pos2, firstColor, new Vector2(uScroll, vScroll));
        thunderEffectData.vertexEffectManager.addVertex(gis, pos2, firstColor, new Vector2(uScroll, vScroll));
        vScroll = thunderData.vScroll.val + thunderEffectData.vLen;
        pos2 = beforeWorldPos + pos1 * (firstWidthWork / 2);
        thunderEffectData.vertexEffectManager.addVertex(gis, pos2, firstColor, new Vector2(uScroll, vScroll));
        float length = 0;
        // With a length of 0 or less the loop never runs, leaving the three start vertices and the
        // closing repeat. Each pass adds one two-vertex cross-section.
        while (length < thunderData.length.val) {
          bool endLoop = false;
          // Each step is drawn from [turnDistanceMin, turnDistanceMax), and the last step is cut
          // to what remains: with total 100, at 90 a draw of 25 steps only 10.
          float turnDistance = (float)random.NextDouble() * (thunderData.turnDistanceMax.val - thunderData.turnDistanceMin.val) + thunderData.turnDistanceMin.val;
          if (length + turnDistance >= thunderData.length.val) {
            turnDistance = thunderData.length.val - length;
          }
          // goalFlag makes the final point land exactly at d × length, whatever the earlier turns
          // did.
          if (thunderEffectData.goalFlag && length + turnDistance >= thunderData.length.val) {
            endLoop = true;
          }
          length += turnDistance;
          if (endLoop) {
            beforePos = beforeWorldPos;
            beforeWorldPos = Vector3.Normalize(thunderData.d) * thunderData.length.val;
            beforePos = Vector3.Normalize(beforeWorldPos - beforePos);
          } else if (thunderEffectData.vectorRangeFlag) {
            beforePos = beforeWorldPos;
            Vector3 v = new Vector3(0, 0, (float)(thunderData.turnAngle.val * random.NextDouble()));
            v = Vector3.Transform(v, Matrix.CreateRotationX(MathHelper.ToRadians(thunderData.dRotate.X + (float)(360 * random.NextDouble()))) *
                                    Matrix.CreateRotationY(MathHelper.ToRadians(thunderData.dRotate.Y)) *
                                    Matrix.CreateRotationZ(MathHelper.ToRadians(thunderData.dRotate.Z)));
            beforeWorldPos = Vector3.Normalize(thunderData.d) * length + v;
            beforePos = Vector3.Normalize(beforeWorldPos - beforePos);
          } else {
            beforeWorldPos += beforePos * turnDistance;
          }
          // Width reaches lastWidth at the end and is otherwise linear: firstWidth 10, lastWidth
          // 2, total 100, walked 50 gives 6. With randomWidthFlag it is a random fraction of that
          // value.
          if (length >= thunderData.length.val) {
            firstWidthWork = thunderData.lastWidth.val;
          } else if (thunderEffectData.randomWidthFlag) {
            firstWidthWork = (float)(random.NextDouble() * (thunderData.firstWidth.val + widthDis * length / thunderData.length.val));
          } else {
            firstWidthWork = thunderData.firstWidth.val + widthDis * length / thunderData.length.val;
          }
          // Colours interpolate the same way; only alpha is multiplied by fade.
          firstColor.R = (byte)(thunderData.firstColorR.val + colorR * length / thunderData.length.val);
          firstColor.G = (byte)(thunderData.firstColorG.val + colorG * length / thunderData.length.val);
          firstColor.B = (byte)(thunderData.firstColorB.val + colorB * length / thunderData.length.val);
          firstColor.A = (byte)((thunderData.firstColorA.val + colorA * length / thunderData.length.val) * fade);
          // u grows by vLen times the fraction walked, while v spans vScroll to vScroll + vLen
          // across the ribbon.
          uScroll = thunderData.uScroll.val + (thunderEffectData.vLen * length / thunderData.length.val);
          vScroll = thunderData.vScroll.val;
          if (thunderEffectData.billboardFlag) {
            pos1 = new Vector3(1, 0, 0);
          } else {
            pos1 = Vector3.Transform(new Vector3(1, 0, 0), Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians((float)random.NextDouble() * 360), MathHelper.ToRadians((float)random.NextDouble() * 360), 0));
          }
          pos2 = beforeWorldPos - pos1 * (firstWidthWork / 2);
          thunderEffectData.vertexEffectManager.addVertex(gis, pos2, firstColor, new Vector2(uScroll, vScroll));
          vScroll = thunderData.vScroll.val + thunderEffectData.vLen;
          pos2 = beforeWorldPos + pos1 * (firstWidthWork / 2);
          thunderEffectData.vertexEffectManager.addVertex(gis, pos2, firstColor, new Vector2(uScroll, vScroll));
          // The heading turns by a random yaw and pitch within ±turnAngle/2 degrees, e.g. ±20 for
          // turnAngle 40.
          if (!thunderEffectData.vectorRangeFlag) {
            float x = (float)(random.NextDouble() * thunderData.turnAngle.val) - thunderData.turnAngle.val / 2;
            float y = (float)(random.NextDouble() * thunderData.turnAngle.val) - thunderData.turnAngle.val / 2;
            beforePos = Vector3.Transform(Vector3.Normalize(beforePos), Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(x), MathHelper.ToRadians(y), 0));
          }
        }
        // The last edge repeats, so a bolt with n steps emits 2n + 4 vertices.
        thunderEffectData.vertexEffectManager.addVertex(gis, pos2, firstColor, new Vector2(uScroll, vScroll));
        thunderEffectData.vertexEffectManager.isWorld = false;
      }
    }
    /// <summary>
    /// Same truncation rules as BallEffect: fade-out keeps existing progress, and removal also
    /// applies to bolts whose life is not positive.
    /// </summary>
    public override void deleteSub(bool fadeoutFlag) {
      foreach (ThunderData thunder in thunderList) {
        if (fadeoutFlag) {
          if (thunder.nowFrame < thunderEffectData.fadeIn + thunderEffectData.life) {
            thunder.nowFrame = thunderEffectData.fadeIn + thunderEffectData.life;
          }
        } else {
          thunder.nowFrame = thunderEffectData.fadeIn + thunderEffectData.life + thunderEffectData.fadeOut;
        }
      }
    }
    /// <summary>
    /// createParticle resets the bolt when it is reused.
    /// </summary>
    public static void releaseParticle(ThunderData d) {
      thunderCache.Push(d);
    }
    /// <summary>
    /// Must run before any createSub or createParticle; running it again adds another full set of
    /// objects to both pools.
    /// </summary>
    public static void init() {
      for (int i = 0; i < CHACE_SIZE; i++) {
        ThunderEffect thunder = new ThunderEffect();
        cache.Push(thunder);
      }
      for (int i = 0; i < THUNDER_CHACE_SIZE; i++) {
        ThunderData thunder = new ThunderData();
        thunderCache.Push(thunder);
      }
    }
    public override void releaseSub() {
      cache.Push(this);
    }
  }
}
