/*
 * Wraps a texture with the rectangle drawn from it and that rectangle's size; the first
 * constructor covers the whole texture, the second a sub-rectangle of it.
 */
using Xna = Microsoft.Xna.Framework;
using Xna_g = Microsoft.Xna.Framework.Graphics;

namespace drarira.image
{
  /// <summary>
  /// 画像クラスです。
  /// Texture2Dと各種情報を保持しています。
  /// </summary>
  public class GameImageSource
  {
    private Xna_g.Texture2D _image;
    /// <summary>
    /// Nullable, but both constructors assign it, and GameImage.draw reads .Value directly.
    /// </summary>
    private Xna.Rectangle? _srcRect = null;
    private int _width, _height;

    /// <summary>
    /// Texture2Dとその幅と高さを返す/セットする
    /// </summary>
    public Xna_g.Texture2D image
    {
      get
      {
        return _image;
      }
      set
      {
        _image = value;
      }
    }

    /// <summary>
    /// Texture2Dを抜き出す幅と高さを返す/セットする
    /// </summary>
    public Xna.Rectangle? srcRect
    {
      get
      {
        return _srcRect;
      }
      set
      {
        _srcRect = value;
      }
    }

    /// <summary>
    /// Texture2Dの幅を返す/セットする
    /// </summary>
    public int width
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

    /// <summary>
    /// Texture2Dの高さを返す/セットする
    /// </summary>
    public int height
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
    /// 画像のラップクラスです。
    /// </summary>
    /// <param name="image"></param>
    public GameImageSource(Xna_g.Texture2D image)
    {
      this.image = image;
      this.width = image.Width;
      this.height = image.Height;
      // Width and height are set first because the rectangle is built from them; a 256x128 texture
      // gives (0,0,256,128).
      srcRect = new Xna.Rectangle(0, 0, width, height);
    }

    /// <summary>
    /// xからwまで、yからhまでを描画情報として持つ、画像のラップクラスです。
    /// </summary>
    /// <param name="image"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="w"></param>
    /// <param name="h"></param>
    public GameImageSource(Xna_g.Texture2D image, int x, int y, int w, int h)
    {
      this.image = image;
      srcRect = new Xna.Rectangle(x, y, w, h);
      // Here width and height are the rectangle's, not the texture's, and GameImage.create reads
      // them as display size.
      this.width = w;
      this.height = h;
    }
  }
}
