/*
 * Static 2D drawing layer over one SpriteBatch and GraphicsDevice; init must run first because the
 * other methods use what it stores. Images are drawn between begin and end, with the centre of the
 * source rectangle placed at the given point. Point sprites are collected between beginPointSprite
 * and endPointSprite: drawPointSprite turns pixel positions into world units under a fixed camera
 * from init and groups points by texture and colour into at most 25 batches, and endPointSprite
 * turns them back and draws each batch additively through the PointSprites effect.
 */
using System;
using Xna = Microsoft.Xna.Framework;
using Xna_g = Microsoft.Xna.Framework.Graphics;
using drarira.manager;

namespace drarira.graphics
{
  /// <summary>
  /// Spriteオブジェクトのラップクラスです。
  /// </summary>
  public class Sprite2D
  {
    public const int ALPHA = 1;
    public const int ADD = 2;
    public const int NONE = 3;

    private static Xna_g.SpriteBatch spriteBatch;
    private static Xna_g.GraphicsDevice gd;
    private static Xna_g.Viewport viewPort;
    private static float screenWidth, screenHeight;

    private static Xna_g.Effect pointSpritesEffect;
    private static Xna_g.EffectParameter pointSpritesTexParam;
    private static Xna_g.EffectParameter pointSpritesColorParam;
    private static Xna_g.VertexDeclaration pointSpritespriteVertexDecl;
    private static Xna.Matrix matProj;
    private static Xna.Matrix matView;
    private static float originX, originY, originW, originH;
    private static float pixelX, pixelY;
    /// <summary>
    /// Twenty-five batches of up to 25000 points, one texture and colour each; listCnt holds each
    /// fill count. Arrays are allocated once in init and overwritten in place.
    /// </summary>
    private static VertexPositionSizeColor[][] pointSpritespriteList
    = new VertexPositionSizeColor[25][];
    private static Xna_g.Texture2D[] pointSpritespriteTexList
     = new Xna_g.Texture2D[25];
    private static Xna.Color[] pointSpritespriteColorList
     = new Xna.Color[25];
    private static int[] listCnt = new int[25];

    /// <summary>
    /// Sprite2Dをセットアップします。
    /// </summary>
    /// <param name="gd"></param>
    public static void init(Xna_g.GraphicsDevice gd,
        Microsoft.Xna.Framework.Content.ContentManager contentManager,
        float screenWidth, float screenHeight)
    {
      Sprite2D.gd = gd;
      Sprite2D.screenWidth = screenWidth;
      Sprite2D.screenHeight = screenHeight;
      // The viewport must be set before Unproject below, which reads gd.Viewport.
      setViewport(0, 0, screenWidth, screenHeight);
      spriteBatch = new Xna_g.SpriteBatch(gd);

      // Fixed camera at z 10 looking at the origin, 45° field of view, near 1, far 10; screen
      // depth 1 below therefore unprojects onto the z = 0 plane.
      matView = Xna.Matrix.CreateLookAt(
        new Xna.Vector3(0, 0, 10),
        Xna.Vector3.Zero,
        Xna.Vector3.Up);

      matProj = Xna.Matrix.CreatePerspectiveFieldOfView(
        Xna.MathHelper.ToRadians(45),
        screenWidth / screenHeight, 1, 10);

      //ワールド、ビュー座標において、画面端の座標位置
      Xna.Vector3 downLeft = gd.Viewport.Unproject(new Xna.Vector3(0, 0, 1),
        matProj, matView, Xna.Matrix.Identity);
      Xna.Vector3 upRight = gd.Viewport.Unproject(new Xna.Vector3(screenWidth, screenHeight, 1),
        matProj, matView, Xna.Matrix.Identity);

      originX = downLeft.X;    //実際のアプリでは左端
      originY = -downLeft.Y;   //実際のアプリでは下端
      // Screen (0,0) is the top-left, so downLeft.Y is the top edge and originY its negation;
      // originH works out to downLeft.Y - upRight.Y.
      originW = upRight.X - originX;
      originH = -originY - upRight.Y;

      //pixel補正値
      pixelX = originW / screenWidth;
      // World units per pixel: drawPointSprite maps x to originX + x * pixelX, so x 0 lands on the
      // left edge and x screenWidth on upRight.X; y 0 maps to the top, y screenHeight to the
      // bottom.
      pixelY = originH / screenHeight;

      pointSpritesEffect = contentManager.Load<Xna_g.Effect>("PointSprites");
      pointSpritesTexParam = pointSpritesEffect.Parameters["SpriteTexture"];
      pointSpritesColorParam = pointSpritesEffect.Parameters["color"];
      // Set once; matView and matProj change nowhere after init, so points always use this camera.
      pointSpritesEffect.Parameters["WVPMatrix"].SetValue(Xna.Matrix.Identity * matView * matProj);
      pointSpritespriteVertexDecl = new Xna_g.VertexDeclaration(
        VertexPositionSizeColor.VertexElements);
      for(int cnt = 0; cnt < pointSpritespriteList.Length; ++cnt)
      {
        pointSpritespriteList[cnt] = new VertexPositionSizeColor[25000];
      }
    }

    /// <summary>
    /// ビューポートを設定します。
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="w"></param>
    /// <param name="h"></param>
    public static void setViewport(float x, float y, float w, float h)
    {
      // Viewport is a struct, so it is copied, edited and written back; depth range carries over
      // from the current viewport. Floats are truncated, so 799.9 becomes 799.
      viewPort = gd.Viewport;
      viewPort.X = (int)x;
      viewPort.Y = (int)y;
      viewPort.Width = (int)w;
      viewPort.Height = (int)h;
      gd.Viewport = viewPort;
    }

    /// <summary>
    /// 解像度フルサイズに、ビューポートを戻します。
    /// </summary>
    public static void clearViewport()
    {
      setViewport(0, 0, screenWidth, screenHeight);
    }

    /// <summary>
    /// SpriteBatchの描画開始コールです。
    /// 定数のModeを指定します。
    /// </summary>
    /// <param name="mode"></param>
    public static void begin(int mode)
    {
      // ALPHA is non-premultiplied, ADD additive, and any other value, NONE included, opaque;
      // Deferred draws in call order at end.
      if(mode == ALPHA)
      {
        spriteBatch.Begin(Xna_g.SpriteSortMode.Deferred, Xna_g.BlendState.NonPremultiplied);
      }
      else if(mode == ADD)
      {
        spriteBatch.Begin(Xna_g.SpriteSortMode.Deferred, Xna_g.BlendState.Additive);
      }
      else
      {
        spriteBatch.Begin(Xna_g.SpriteSortMode.Deferred, Xna_g.BlendState.Opaque);
      }
    }

    /// <summary>
    /// 描画終了コールです。
    /// </summary>
    public static void end()
    {
      spriteBatch.End();

      //_3D描画の為にいじっておく
      gd.DepthStencilState = Xna_g.DepthStencilState.Default;
      // SpriteBatch leaves its own states on the device, so both are reset after End.
      gd.BlendState = Xna_g.BlendState.Opaque;

    }

    /// <summary>
    /// 画像を描画します。
    /// </summary>
    /// <param name="tex"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="sx"></param>
    /// <param name="sy"></param>
    /// <param name="sw"></param>
    /// <param name="sh"></param>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    /// <param name="a"></param>
    /// <param name="rotX"></param>
    /// <param name="rotY"></param>
    /// <param name="rotZ"></param>
    /// <param name="scale"></param>
    public static void drawImage(Xna_g.Texture2D tex,
      float x, float y, float sx, float sy, float sw, float sh,
      byte r, byte g, byte b, byte a, float rotX, float rotY, float rotZ, float scaleX, float scaleY)
    {
      // Origin is the source rectangle's centre, so x and y place that centre and rotation, in
      // radians, and scale pivot there; e.g. a 64x32 source at (100,100) spans 68–132 by 84–116.
      // Source values are truncated to int.
      spriteBatch.Draw(tex,
        new Xna.Vector2(x, y),
        new Xna.Rectangle((int)sx, (int)sy, (int)sw, (int)sh),
        new Xna.Color(r, g, b, a),
        rotZ,
        new Xna.Vector2(sw / 2f, sh / 2f),
        new Xna.Vector2(scaleX, scaleY),
        Xna_g.SpriteEffects.None,
        0
      );
    }

    public static void beginPointSprite()
    {
      // Counts are reset only here, so this must precede each frame's drawPointSprite calls or
      // points pile up.
      for(int cnt = 0; cnt < listCnt.Length; ++cnt)
      {
        listCnt[cnt] = 0;
      }
    }

    public static void endPointSprite()
    {
      for(int cnt = 0; cnt < listCnt.Length; ++cnt)
      {
        // Filled batches form a prefix, since drawPointSprite takes the first batch that is empty
        // or matches, so the loop can stop at the first empty one.
        if(listCnt[cnt] <= 0) break;

        // Batch RGB scaled to 0–1, e.g. R 128 gives about 0.502, with w 0.
        pointSpritesColorParam.SetValue(new Xna.Vector4((float)(pointSpritespriteColorList[cnt].R / 255f),
        (float)(pointSpritespriteColorList[cnt].G / 255f),
         (float)(pointSpritespriteColorList[cnt].B / 255f), 0));

        pointSpritesTexParam.SetValue(pointSpritespriteTexList[cnt]);

        // XNA 4.0 has no point sprites: each point is a PointSize square centred on its pixel
        // position (drawPointSprite's conversion undone), added (SourceAlpha, One) without depth,
        // so overlapping points brighten instead of hiding each other.
        Xna_g.Texture2D tex = pointSpritespriteTexList[cnt];
        spriteBatch.Begin(Xna_g.SpriteSortMode.Deferred, Xna_g.BlendState.Additive, null,
          Xna_g.DepthStencilState.None, null, pointSpritesEffect);
        for(int i = 0; i < listCnt[cnt]; ++i)
        {
          VertexPositionSizeColor p = pointSpritespriteList[cnt][i];
          // Scaling by PointSize over texture size makes PointSize a pixel width: size 16 on a
          // 32-pixel texture gives 0.5.
          spriteBatch.Draw(tex, new Xna.Vector2((p.Position.X - originX) / pixelX, (-p.Position.Y - originY) / pixelY),
            null, Xna.Color.White, 0, new Xna.Vector2(tex.Width, tex.Height) / 2,
            new Xna.Vector2(p.PointSize / tex.Width, p.PointSize / tex.Height), Xna_g.SpriteEffects.None, 0);
        }
        spriteBatch.End();
      }

      // Unlike end, which leaves opaque blending, this leaves it non-premultiplied.
      gd.DepthStencilState = Xna_g.DepthStencilState.Default;
      gd.BlendState = Xna_g.BlendState.NonPremultiplied;


      for(int cnt = 0; cnt < pointSpritespriteTexList.Length; ++cnt)
      {
        pointSpritespriteTexList[cnt] = null;
      }
    }

    public static void drawPointSprite(Xna_g.Texture2D tex,
      float x, float y, float z, float size, byte r, byte g, byte b)
    {
      for(int cnt = 0; cnt < pointSpritespriteTexList.Length; ++cnt)
      {
        // A point joins the first batch that is empty or has the same texture and RGB; if all 25
        // hold other combinations it is not stored. Alpha is stored as 255 and not compared.
        if(listCnt[cnt] == 0 || (pointSpritespriteTexList[cnt] == tex &&
            pointSpritespriteColorList[cnt].R == r &&
            pointSpritespriteColorList[cnt].G == g &&
            pointSpritespriteColorList[cnt].B == b))
        {
          // y is negated because world Y points up while screen y points down.
          pointSpritespriteList[cnt][listCnt[cnt]].Position.X = originX + x * pixelX;
          pointSpritespriteList[cnt][listCnt[cnt]].Position.Y = -(originY + y * pixelY);
          pointSpritespriteList[cnt][listCnt[cnt]].Position.Z = z;
          pointSpritespriteList[cnt][listCnt[cnt]].PointSize = size;

          pointSpritespriteColorList[cnt] = new Xna.Color(r, g, b, (byte)255);

          pointSpritespriteTexList[cnt] = tex;
          listCnt[cnt]++;
          return;
        }
      }
    }


    /// <summary>
    /// 画像を描画します。
    /// </summary>
    /// <param name="tex"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="sx"></param>
    /// <param name="sy"></param>
    /// <param name="sw"></param>
    /// <param name="sh"></param>
    /// <param name="a"></param>
    /// <param name="rotZ"></param>
    /// <param name="scale"></param>
    public static void drawImage(Xna_g.Texture2D tex,
      float x, float y, float sx, float sy, float sw, float sh,
      byte a, float rotZ, float scaleX, float scaleY)
    {
      drawImage(tex, x, y, sx, sy, sw, sh, 255, 255, 255, a, 0, 0, rotZ, scaleX, scaleY);
    }

    public static void drawImage(Xna_g.Texture2D tex,
      float x, float y, float sx, float sy, float sw, float sh,
      byte r, byte g, byte b, byte a)
    {
      drawImage(tex, x, y, sx, sy, sw, sh, r, g, b, a, 0, 0, 0, 1, 1);
    }

    public static void drawImage(Xna_g.Texture2D tex,
      float x, float y, byte a, float rotZ, float scaleX, float scaleY)
    {
      drawImage(tex, x, y, 0, 0, tex.Width, tex.Height, 255, 255, 255, a, 0, 0, rotZ, scaleX, scaleY);
    }

    public static void drawImage(Xna_g.Texture2D tex, float x, float y)
    {
      drawImage(tex, x, y, 0, 0, tex.Width, tex.Height, 255, 255, 255, 255, 0f, 0, 0, 1, 1);
    }

    private static Xna_g.RenderTarget2D copyTarget;

    /// <summary>
    /// A 4.0 target is its own texture, so one drawn into while read is copied first, as 3.1's
    /// GetTexture() did. Leaves the copy bound.
    /// </summary>
    public static Xna_g.Texture2D copy(Xna_g.RenderTarget2D target)
    {
      // Created on first use at that target's size and reused, so each call overwrites the texture
      // returned before.
      if(copyTarget == null) copyTarget = new Xna_g.RenderTarget2D(gd, target.Width, target.Height);
      gd.SetRenderTarget(copyTarget);
      // Point sampling and opaque blending copy without filtering or blending.
      spriteBatch.Begin(Xna_g.SpriteSortMode.Deferred, Xna_g.BlendState.Opaque, Xna_g.SamplerState.PointClamp, null, null);
      spriteBatch.Draw(target, Xna.Vector2.Zero, Xna.Color.White);
      spriteBatch.End();
      return copyTarget;
    }
  }

  /// <summary>
  /// ポイントスプライトの構造体です。
  /// </summary>
  public struct VertexPositionSizeColor
  {
    /// <summary>
    /// Layout matches VertexElements: Position at byte 0, PointSize at 12, Color at 16, 20 bytes
    /// total as SizeInBytes gives.
    /// </summary>
    public Xna.Vector3 Position;
    public float PointSize;
    public Xna.Color Color;

    public VertexPositionSizeColor(Xna.Vector3 position,
      float size, Xna.Color color)
    {
      Position = position;
      PointSize = size;
      Color = color;
    }

    public static readonly Xna_g.VertexElement[] VertexElements =
      new Xna_g.VertexElement[]
      {
        new Xna_g.VertexElement(
          0, Xna_g.VertexElementFormat.Vector3,
          Xna_g.VertexElementUsage.Position, 0),
        new Xna_g.VertexElement(
          sizeof(float) * 3, Xna_g.VertexElementFormat.Single,
          Xna_g.VertexElementUsage.PointSize, 0),
	      new Xna_g.VertexElement(
          sizeof(float)*3 + sizeof(float), Xna_g.VertexElementFormat.Color,
          Xna_g.VertexElementUsage.Color, 0)
      };

    public static readonly int SizeInBytes = (3 * sizeof(float)) + sizeof(float) + 4;
  }
}
