/*
 * Bundles a model with its world matrix and an alpha value; both constructors start fully opaque,
 * the first with an identity world matrix, the second with the one given.
 */
namespace drarira.graphics
{
  /// <summary>
  /// Modelクラスのラップクラスです。
  /// depthManageやパフォーマンスチューニングで使用します。
  /// </summary>
  public class ModelData
  {
    public Microsoft.Xna.Framework.Graphics.Model model;
    public Microsoft.Xna.Framework.Matrix world;
    public float alpha;

    public ModelData(Microsoft.Xna.Framework.Graphics.Model m)
    {
      model = m;
      world = Microsoft.Xna.Framework.Matrix.Identity;
      alpha = 1.0f;//不透明
    }

    public ModelData(Microsoft.Xna.Framework.Graphics.Model m, Microsoft.Xna.Framework.Matrix w)
    {
      model = m;
      world = w;
      alpha = 1.0f;//不透明
    }
  }
}
