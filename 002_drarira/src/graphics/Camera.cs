/*
 * Keeps a 3D camera as a position, an offset cameraDest whose sum with the position is the look
 * target, and an up vector, and builds XNA view and projection matrices from them. The constructor
 * stores home values, copies them into the current fields through home, then builds both matrices.
 * The rotate, walk, move, zoom and home methods change only vectors or the angle, so the matrices
 * stay stale until update, updateView or updateProjection runs. Projection is perspective, with
 * angle as field of view, or orthographic, with angle scaling the view volume.
 */
using System;
using Xna = Microsoft.Xna.Framework;

namespace drarira.graphics
{
  /// <summary>
  /// 3Dカメラクラスです。
  /// ワールド座標のデフォルトの前方向を-Z、右方向をX、上方向を+Yとして定義しています。
  /// ロールで左を-1とした場合、デフォルトでの前方向は-Zとなります。
  /// </summary>
  public class Camera
  {
    /// <summary>
    /// Home values restored by home; no method here changes homeNear or homeFar, and every
    /// projection uses them, so near and far stay as constructed.
    /// </summary>
    public Xna.Vector3 homeCameraPos;
    public Xna.Vector3 homeCameraDest;
    public Xna.Vector3 homeCameraUp;
    public float homeAngle;
    public float homeNear, homeFar;
    public float screenWidth, screenHeight;
    /// <summary>
    /// cameraUp stays unit length: it starts normalized and is then only rotated, which keeps
    /// length.
    /// </summary>
    public Xna.Vector3 cameraPos, cameraDest, cameraUp;
    public float angle;

    public Xna.Matrix view = Xna.Matrix.Identity;
    public Xna.Matrix projection = Xna.Matrix.Identity;

    public bool isOrthographic;

    public Camera(Xna.Vector3 pos, Xna.Vector3 dest, Xna.Vector3 cameraUp, float angle,
      float screenWidth, float screenHeight, float near, float far, bool isOrthographic)
    {
      homeCameraPos = pos;
      homeCameraDest = dest;
      homeCameraUp = Xna.Vector3.Normalize(cameraUp);
      homeAngle = angle;
      homeFar = far;
      homeNear = near;
      this.screenWidth = screenWidth;
      this.screenHeight = screenHeight;
      this.isOrthographic = isOrthographic;
      // home must run before the two updates, since they read the current fields it fills.
      home();
      updateProjection();
      updateView();
    }

    /// <summary>
    /// カメラのパラメータを初期位置に戻します。
    /// </summary>
    public void home()
    {
      cameraPos = homeCameraPos;
      cameraDest = homeCameraDest;
      cameraUp = homeCameraUp;
      angle = homeAngle;
    }

    /// <summary>
    /// カメラの情報を再計算し、行列に反映します。
    /// </summary>
    public void update()
    {
      updateView();
      updateProjection();
    }

    /// <summary>
    /// 投影行列を再計算します。
    /// </summary>
    public void updateProjection()
    {
      if(isOrthographic == true)
      {
        // Orthographic size scales with angle, with π/4 as one to one: angle π/4 gives exactly
        // screenWidth by screenHeight, and angle π/2 gives z 2 and twice the extent, so a wider
        // angle zooms out.
        float z = angle / (float)(Math.PI / 4);
        projection = Xna.Matrix.CreateOrthographic(screenWidth * z, screenHeight * z,
          homeNear, homeFar);
      }
      else
      {
        // Aspect is width over height, e.g. 800 / 600 ≈ 1.33; XNA throws for a field of view
        // outside (0, π), the range zoom keeps angle in.
        projection = Xna.Matrix.CreatePerspectiveFieldOfView(angle,
          screenWidth / screenHeight, homeNear, homeFar);
      }
    }

    /// <summary>
    /// ビュー行列を再計算します。
    /// </summary>
    public void updateView()
    {
      Xna.Input.KeyboardState kstate = Xna.Input.Keyboard.GetState();
      view = Xna.Matrix.CreateLookAt(cameraPos, cameraPos + cameraDest, cameraUp);
    }

    /// <summary>
    /// カメラのズーム値を現在から加減算します。
    /// </summary>
    /// <param name="z"></param>
    public void zoom(float z)
    {
      // Only the bound in the step's direction is checked: growing to π or more clamps just below
      // π, shrinking to 0 or less clamps just above 0; e.g. 3.0 plus 0.2 gives 3.2 and is clamped.
      // No matrix is rebuilt here.
      angle += z;
      if(z > 0)
      {
        if(angle >= Math.PI)
        {
          angle = 3.1414928f;
        }
      }
      else
      {
        if(angle <= 0)
        {
          angle = 0.0001f;
        }
      }
    }

    /// <summary>
    /// カメラを指定された方向だけ変換します。
    /// </summary>
    /// <param name="yaw"></param>
    /// <param name="pitch"></param>
    /// <param name="roll"></param>
    public void rollCamera(float yaw, float pitch, float roll)
    {
      //ヨー：スクリーンの上下軸
      Xna.Quaternion q = Xna.Quaternion.CreateFromAxisAngle(cameraUp, yaw);
      // Yaw turns about the current up axis, so cameraUp keeps its direction and only cameraDest
      // swings; cameraPos stays fixed through all three steps.
      this.cameraDest = Xna.Vector3.Transform(cameraDest, q);
      cameraUp = Xna.Vector3.Transform(cameraUp, q);
      //ピッチ：スクリーンの左右軸
      Xna.Quaternion qa = Xna.Quaternion.CreateFromAxisAngle(cameraUp, -Xna.MathHelper.PiOver2);
      // The pitch axis is cameraDest turned -90° about up, the camera's right: forward (0,0,-1)
      // with up (0,1,0) gives (1,0,0). It is normalized because CreateFromAxisAngle expects a unit
      // axis.
      Xna.Vector3 v = Xna.Vector3.Normalize(
        Xna.Vector3.Transform(cameraDest, qa));
      q = Xna.Quaternion.CreateFromAxisAngle(v, pitch);
      this.cameraDest = Xna.Vector3.Transform(cameraDest, q);
      cameraUp = Xna.Vector3.Transform(cameraUp, q);
      //ロール：スクリーンの奥手前なナメなすじ
      q = Xna.Quaternion.CreateFromAxisAngle(Xna.Vector3.Normalize(cameraDest), roll);
      this.cameraDest = Xna.Vector3.Transform(cameraDest, q);
      cameraUp = Xna.Vector3.Transform(cameraUp, q);
    }

    /// <summary>
    /// オーバーロードです。
    /// 注視点を中心に、指定された方向だけカメラを変換します。
    /// </summary>
    /// <param name="yaw"></param>
    /// <param name="pitch"></param>
    /// <param name="roll"></param>
    public void rollCameraAroundTarget(float yaw, float pitch, float roll)
    {
      Xna.Quaternion q = Xna.Quaternion.CreateFromAxisAngle(cameraUp, yaw);
      Xna.Vector3 target = cameraPos + cameraDest;
      // Each step pivots around the target: the offset -cameraDest is rotated and added back to
      // the target, keeping distance, and cameraDest is recomputed to point at it. E.g. pos
      // (0,0,10), dest (0,0,-10), yaw π/2 about (0,1,0) give pos (10,0,0), dest (-10,0,0).
      cameraPos += Xna.Vector3.Transform(-cameraDest, q) + cameraDest;
      cameraDest = target - cameraPos;
      cameraUp = Xna.Vector3.Transform(cameraUp, q);
      Xna.Quaternion qa = Xna.Quaternion.CreateFromAxisAngle(cameraUp, -Xna.MathHelper.PiOver2);
      Xna.Vector3 v = Xna.Vector3.Normalize(
        Xna.Vector3.Transform(cameraDest, qa));

      q = Xna.Quaternion.CreateFromAxisAngle(v, pitch);
      target = cameraPos + cameraDest;
      cameraPos += Xna.Vector3.Transform(-cameraDest, q) + cameraDest;
      cameraDest = target - cameraPos;
      cameraUp = Xna.Vector3.Transform(cameraUp, q);

      q = Xna.Quaternion.CreateFromAxisAngle(Xna.Vector3.Normalize(cameraDest), roll);
      target = cameraPos + cameraDest;
      cameraPos += Xna.Vector3.Transform(-cameraDest, q) + cameraDest;
      cameraDest = target - cameraPos;
      cameraUp = Xna.Vector3.Transform(cameraUp, q);
    }

    /// <summary>
    /// 原点を中心に、指定された方向だけカメラを変換します。
    /// </summary>
    /// <param name="yaw"></param>
    /// <param name="pitch"></param>
    /// <param name="roll"></param>
    public void rollCameraAroundOrigin(float yaw, float pitch, float roll)
    {
      // Pivots about pos + cameraDest with the same formula as rollCameraAroundTarget, but about
      // fixed world Y, X and Z axes instead of the camera's own.
      Xna.Quaternion q = Xna.Quaternion.CreateFromAxisAngle(new Xna.Vector3(0, 1, 0), yaw);
      Xna.Vector3 target = cameraPos + cameraDest;
      cameraPos += Xna.Vector3.Transform(-cameraDest, q) + cameraDest;
      cameraDest = target - cameraPos;
      cameraUp = Xna.Vector3.Transform(cameraUp, q);
      q = Xna.Quaternion.CreateFromAxisAngle(new Xna.Vector3(1, 0, 0), pitch);
      target = cameraPos + cameraDest;
      cameraPos += Xna.Vector3.Transform(-cameraDest, q) + cameraDest;
      cameraDest = target - cameraPos;
      cameraUp = Xna.Vector3.Transform(cameraUp, q);
      q = Xna.Quaternion.CreateFromAxisAngle(new Xna.Vector3(0, 0, 1), roll);
      target = cameraPos + cameraDest;
      cameraPos += Xna.Vector3.Transform(-cameraDest, q) + cameraDest;
      cameraDest = target - cameraPos;
      cameraUp = Xna.Vector3.Transform(cameraUp, q);
    }

    /// <summary>
    /// カメラ座標と視点方向に基づいた相対位置でカメラを移動させます。
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    public void walk(float x, float y, float z)
    {
      // cameraDest is a direction relative to cameraPos, as elsewhere; the forward
      // vector is that direction normalized.
      Xna.Vector3 d = Xna.Vector3.Normalize(cameraDest);
      // z moves along the view direction whatever cameraDest's length; y moves along -cameraUp, so
      // positive y goes down the camera's up axis.
      cameraPos += d * z;
      cameraPos += -cameraUp * y;
      // Turning forward -90° about up gives the same right vector rollCamera pitches about, so
      // positive x strafes right.
      Xna.Matrix m = Xna.Matrix.CreateFromAxisAngle(cameraUp,-Xna.MathHelper.PiOver2);
      cameraPos += Xna.Vector3.Transform(d, m) * x;
    }

    /// <summary>
    /// カメラ座標をワールド座標系でずらします。
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    public void move(float x, float y, float z)
    {
      // World-axis shift; cameraDest is relative, so the view direction is kept and the target
      // moves along.
      cameraPos.X += x;
      cameraPos.Y += y;
      cameraPos.Z += z;
    }
  }
}
