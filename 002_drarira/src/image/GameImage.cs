/*
 * Pooled drawable showing either an image region looked up by id or a text string. create and
 * createMsg take an instance from a stack pool, or make and register a new one, and reset its
 * drawing state; dispose returns one, disposeAll returns every instance ever made. Ids are looked
 * up in GameImageSourceMap.sub first, then master, both in create and per draw. draw sums the
 * offsets, picks a tint from ShootingInfo flags and calls Sprite2D.drawImage, so image draws
 * belong between Sprite2D.begin and end; text goes to GameManager.
 */
using System;
using System.Collections.Generic;
using Xna = Microsoft.Xna.Framework;
using Xna_g = Microsoft.Xna.Framework.Graphics;
using drarira.graphics;
using drarira.shooting_info;
using drarira.manager;

namespace drarira.image
{
  /// <summary>
  /// 画像クラスです。
  /// 画像IDと各種情報を保持しています。
  /// </summary>
  public class GameImage
  {
    private const int CHACE_SIZE = 3000;

    private static bool cacheFirst = true;
    /// <summary>
    /// instanceList records every instance created, free or handed out, so disposeAll can return
    /// them all; cache holds the free ones.
    /// </summary>
    private static Stack<GameImage> cache
      = new Stack<GameImage>();
    private static List<GameImage> instanceList
      = new List<GameImage>();

    /// <summary>
    /// インスタンスのキャッシュを作ります。
    /// ロードの後にコールして下さい。
    /// </summary>
    public static void createCache()
    {
      // Runs once; later calls do nothing, so the 3000 instances are made at most once.
      if(cacheFirst)
      {
        cacheFirst = false;
        for(int cnt = 0; cnt < CHACE_SIZE; ++cnt)
        {
          GameImage image = new GameImage();
          instanceList.Add(image);
          cache.Push(image);
        }
      }
    }

    /// <summary>
    /// GameImageを作成します。提供されるIDから
    /// 表示サイズを割り出し、初期化します。
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>  
    public static GameImage create(String id)
    {
      GameImage image;
      // An empty pool makes and registers a new instance, so the pool grows past 3000 instead of
      // failing.
      if(cache.Count != 0)
      {
        image = cache.Pop();
      }
      else
      {
        image = new GameImage();
        instanceList.Add(image);
      }
      image.id = id;
      // The id must exist in sub or master; size comes from frame 0, which get without a key frame
      // returns.
      GameImageSource s =
         GameImageSourceMap.sub.get(id);
      if(s == null)
      {
        s = GameImageSourceMap.master.get(id);
      }
      image.width = s.width;
      image.height = s.height;
      // Every drawing field is reset because a pooled instance keeps what its last user set.
      image.d = 0;
      image.s.X = image.s.Y = 1;
      image.keyFrame = 0;
      image.a = 255;
      image.r = 255;
      image.g = 255;
      image.b = 255;
      image.blurSize = 0;
      image.msg = null;
      image.msgDiv = 0;
      image.addMode = false;
      image.x = 0;
      image.y = 0;
      return image;
    }

    /// <summary>
    /// 文字列ブリッジ
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    public static GameImage createMsg(String msg)
    {
      GameImage image;
      if(cache.Count != 0)
      {
        image = cache.Pop();
      }
      else
      {
        image = new GameImage();
        instanceList.Add(image);
      }
      // A null id sends draw to the text branch.
      image.id = null;
      image.d = 0;
      image.s.X = image.s.Y = 1;
      image.keyFrame = 0;
      image.a = 255;
      image.r = 255;
      image.g = 255;
      image.b = 255;
      image.blurSize = 0;
      image.msg = msg;
      image.msgDiv = 0;
      image.addMode = false;
      // As in create, x and y are reset so a reused instance does not keep its old offset.
      image.x = 0;
      image.y = 0;
      return image;
    }

    /// <summary>
    /// GameImageを破棄します。
    /// このメソッドをコールしてもGCは実行されません。
    /// 内部的にプールキャッシュしています。
    /// </summary>
    /// <param name="image"></param>
    public static void dispose(GameImage image)
    {
      // The Contains check stops an instance being pushed twice and so handed to two callers; null
      // is ignored.
      if(image != null && !cache.Contains(image))
      {
        cache.Push(image);
      }
    }

    /// <summary>
    /// キャッシュされたGameImageをすべて破棄します。
    /// 作成したすべてのGameImageインスタンスが解体され、
    /// アドレスはすべて無効になります。
    /// </summary>
    public static void disposeAll()
    {
      // All instances return, including any still held elsewhere, which later create calls will
      // hand out again.
      cache.Clear();
      foreach(GameImage image in instanceList)
      {
        cache.Push(image);
      }
    }
    public float width
    {
      get
      {
        return _width;
      }
      set
      {
        _width = value;
      }
    }

    public float height
    {
      get
      {
        return _height;
      }
      set
      {
        _height = value;
      }
    }
    /// <summary>
    /// s is the scale pair; colour bytes default to opaque white.
    /// </summary>
    private Xna.Vector2 s = new Xna.Vector2(1,1);
    private byte a = 255, r = 255, g = 255, b = 255;
    private float[] blurX = new float[5];
    private float[] blurY = new float[5];
    private float _width, _height, _depth;

    /// <summary>
    /// 画像IDです。
    /// </summary>
    public String id;

    /// <summary>
    /// rotateで使用されます。
    /// </summary>
    private float d;


    /// <summary>
    /// keyFrameで使用されます。
    /// </summary>
    private int keyFrame;

    /// <summary>
    /// blurで使用されます。  
    /// </summary>
    private int blurSize;

    public float x, y;
    public String msg = null; //表示する文字列
    public Int32 msgDiv; //1の場合、orient画像を使う
    public bool addMode; //true = 加算合成します。

    /// <summary>
    /// 回転を指定します。
    /// </summary>
    /// <param name="d">0, 0-359</param>
    public void rotate(float d)
    {
      // Degrees, converted to radians in draw; 0 skips the conversion.
      this.d = d;

    }

    /// <summary>
    /// 1.0が標準の、同サイズの画像です。
    /// </summary>
    /// <param name="s"></param>
    public void scale(float s)
    {
      this.s = new Xna.Vector2(s, s);
    }

    /// <summary>
    /// 倍率を指定します。
    /// </summary>
    /// <param name="sx"></param>
    /// <param name="sy"></param>
    public void scale(float sx, float sy)
    {
      this.s = new Xna.Vector2(sx, sy);
    }

    /// <summary>
    /// アニメーションのキーフレームを指定します。
    /// </summary>
    /// <param name="keyFrame"></param>
    public void animate(int keyFrame)
    {
      this.keyFrame = keyFrame;
    }

    /// <summary>
    /// アルファ値を指定します。
    /// 不透明は255です。
    /// </summary>
    /// <param name="a"></param>
    public void alpha(byte a)
    {
      this.a = a;
    }

    public void color(byte r, byte g, byte b)
    {
      this.r = r;
      this.g = g;
      this.b = b;
    }

    public void color(byte a, byte r, byte g, byte b)
    {
      this.a = a;
      this.r = r;
      this.g = g;
      this.b = b;
    }

    /// <summary>
    /// ブラー効果を指定します。
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="size"></param>
    public void blur(Xna.Vector3[] pos, int size)
    {
      // Copies X and Y of the first size entries; size may be at most 5, the arrays' length, and
      // pos must hold at least size elements.
      for(int i = 0 ; i < size; ++i)
      {
        blurX[i] = pos[i].X;
        blurY[i] = pos[i].Y;
      }
      blurSize = size;
    }

    public void draw(Xna.Vector3 pos, float initX, float initY)
    {
      if(id != null)
      {
        // The map wraps keyFrame by modulo, so any integer picks a frame.
        GameImageSource s = GameImageSourceMap.sub.get(id, keyFrame);
        if(s == null)
        {
          s = GameImageSourceMap.master.get(id, keyFrame);
        }
        Xna.Color color;
        float rad = 0;
        // Both branches give the same colour; all-255 just uses predefined white.
        if(r == 255 && g == 255 && b == 255 && a == 255)
        {
          color = Xna.Color.White;
        }
        else
        {
          color = new Xna.Color(r, g, b, a);
        }
        if(d != 0)
        {
          rad = Xna.MathHelper.ToRadians(d);
        }

        Xna.Vector2 draw = new Xna.Vector2(initX, initY);

        // Magic stop with a positive count draws the image dark grey (100), magic stop with the
        // element field light grey (190); both replace RGB but keep alpha. Position is initX +
        // pos.X + x and likewise for y; pos.Z is unused, and Sprite2D centres the source rectangle
        // there.
        if(ShootingInfo.magicStopFlag && ShootingInfo.magicStopCount > 0)
        {
          Sprite2D.drawImage(
            s.image,
            (float)(draw.X + pos.X + x),
            (float)(draw.Y + pos.Y + y),
            s.srcRect.Value.X,
            s.srcRect.Value.Y,
            s.srcRect.Value.Width,
            (float)(s.srcRect.Value.Height),
            100,
            100,
            100,
            color.A,
            0,
            0,
            rad,
            this.s.X,
            this.s.Y);
        }
        else if(ShootingInfo.magicStopFlag && ShootingInfo.elementFieldFlag)
        {
          Sprite2D.drawImage(
            s.image,
            (float)(draw.X + pos.X + x),
            (float)(draw.Y + pos.Y + y),
            s.srcRect.Value.X,
            s.srcRect.Value.Y,
            s.srcRect.Value.Width,
            (float)(s.srcRect.Value.Height),
            190,
            190,
            190,
            color.A,
            0,
            0,
            rad,
            this.s.X,
            this.s.Y);
        }
        else
        {
          Sprite2D.drawImage(
            s.image,
            (float)(draw.X + pos.X + x),
            (float)(draw.Y + pos.Y + y),
            s.srcRect.Value.X,
            s.srcRect.Value.Y,
            s.srcRect.Value.Width,
            (float)(s.srcRect.Value.Height),
            color.R,
            color.G,
            color.B,
            color.A,
            0,
            0,
            rad,
            this.s.X,
            this.s.Y);
        }
      }
      else if(msg != null)
      {
        // msgDiv 1 routes to the element-stone string drawer; both calls pass the tint bytes and
        // horizontal scale s.X.
        if(msgDiv == 1)
        {
          GameManager.drawStringForElementStone(
            msg,
            initX + pos.X + x,
            initY + pos.Y + y,
            r, g, b, a,
            s.X,
            1
          );
        }
        else
        {
          GameManager.drawString(
            msg,
            initX + pos.X + x,
            initY + pos.Y + y,
            r, g, b, a,
            s.X,
            1
          );
        }
      }
    }

    public void draw(Xna.Vector3 pos)
    {
      draw(pos, 0, 0);
    }
  }

}
