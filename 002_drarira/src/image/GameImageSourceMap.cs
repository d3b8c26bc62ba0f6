/*
 * Maps an id to an array of animation frames; two shared instances, master and sub, are searched
 * sub first by GameImage.
 */
using System;
using Xna = Microsoft.Xna.Framework;
using Xna_g = Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace drarira.image
{
  /// <summary>
  /// GameImageSourceのマップクラスです。
  /// IDから検索することができます。
  /// </summary>
  public class GameImageSourceMap
  {
    public static GameImageSourceMap master = new GameImageSourceMap();
    public static GameImageSourceMap sub = new GameImageSourceMap();

    private Dictionary<String, GameImageSource[]> map
      = new Dictionary<String, GameImageSource[]>();

    /// <summary>
    /// GameImageSourceを追加します。
    /// 既に存在する場合は、前のものに上書きします。
    /// </summary>
    /// <param name="id"></param>
    /// <param name="image"></param>
    public void add(String id, GameImageSource imageSrc)
    {
      // A single source is appended as the last frame by copying into an array one longer; three
      // adds under one id give frames 0, 1 and 2.
      GameImageSource[] list = map.ContainsKey(id) ? map[id] : null;
      if(list == null)
      {
        list = new GameImageSource[] { imageSrc, };
      }
      else
      {
        GameImageSource[] wkList = new GameImageSource[list.Length + 1];
        for(int cnt = 0; cnt < list.Length; ++cnt)
        {
          wkList[cnt] = list[cnt];
        }
        wkList[wkList.Length - 1] = imageSrc;
        list = wkList;
      }
      map[id] = list;
    }

    /// <summary>
    /// 配列としてGameImageSourceを追加します。
    /// 既に存在する場合は、前のものに上書きします。
    /// </summary>
    /// <param name="id"></param>
    /// <param name="image"></param>
    public void add(String id, GameImageSource[] imageSrc)
    {
      // Replaces any existing frames and stores the given array reference itself, so later changes
      // to it show through.
      map[id] = imageSrc;
    }

    /// <summary>
    /// 保持しているすべての要素を削除します。
    /// </summary>
    public void clear()
    {
      map.Clear();
    }

    /// <summary>
    /// IDからGameImageSourceを検索します。
    /// 存在しない場合はnullを返します。
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameImageSource get(String id)
    {
      GameImageSource[] list = map.ContainsKey(id) ? map[id] : null;
      // A missing id or empty array gives null; otherwise frame 0.
      return(list != null && list.Length > 0) ? list[0] : null;
    }

    /// <summary>
    /// IDからGameImageSourceを検索します。
    /// 存在しない場合はnullを返します。
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameImageSource get(String id, int keyFrame)
    {
      GameImageSource[] list = map.ContainsKey(id) ? map[id] : null;
      // Wraps the key frame: with 3 frames, 7 gives 7 % 3 = 1, and -4 gives -1, made 1 by
      // Math.Abs.
      return (list != null && list.Length > 0) ? list[Math.Abs(keyFrame % list.Length)] : null;
    }
  }
}
