
namespace winJoypad
{
    #region Calibration
    /// <summary>
    /// ジョイスティックのキャリブレーションを提供します。
    /// </summary>
    public class JoystickCalibration
    {
        #region コンストラクタ (Constructor)
        /// <summary>
        /// JoystickCalibrationオブジェクトを初期化します。
        /// </summary>
        public JoystickCalibration()
        {
            // Fills every axis, so the Position getters never return null.
            for (int i = 0; i < NumAxies; i++)
            {
                this.positions[i] = new JoystickPositionCalibration();
            }
        }
        #endregion

        #region 軸 (Axies)
        /// <summary>
        /// X 軸のキャリブレーション情報を取得します。
        /// </summary>
        /// <value>
        /// X 軸のキャリブレーション情報。
        /// </value>
        public JoystickPositionCalibration PositionX
        {
            // The JoystickAxis value is used as an index, so it must be below NumAxies.
            get { return Positions[(int)JoystickAxis.X]; }
        }

        /// <summary>
        /// Y 軸のキャリブレーション情報を取得します。
        /// </summary>
        /// <value>
        /// Y 軸のキャリブレーション情報。
        /// </value>
        public JoystickPositionCalibration PositionY
        {
            get { return Positions[(int)JoystickAxis.Y]; }
        }

        /// <summary>
        /// Z 軸のキャリブレーション情報を取得します。
        /// </summary>
        /// <value>
        /// Z 軸のキャリブレーション情報
        /// </value>
        public JoystickPositionCalibration PositionZ
        {
            get { return Positions[(int)JoystickAxis.Z]; }
        }

        /// <summary>
        /// R 軸のキャリブレーション情報を取得します。
        /// </summary>
        /// <value>
        /// R 軸のキャリブレーション情報
        /// </value>
        public JoystickPositionCalibration PositionR
        {
            get { return Positions[(int)JoystickAxis.R]; }
        }

        /// <summary>
        /// U 軸のキャリブレーション情報を取得します。
        /// </summary>
        /// <value>
        /// U 軸のキャリブレーション情報
        /// </value>
        public JoystickPositionCalibration PositionU
        {
            get { return Positions[(int)JoystickAxis.U]; }
        }

        /// <summary>
        /// V 軸のキャリブレーション情報を取得します。
        /// </summary>
        /// <value>
        /// V 軸のキャリブレーション情報
        /// </value>
        public JoystickPositionCalibration PositionV
        {
            get { return Positions[(int)JoystickAxis.V]; }
        }

        #endregion

        /// <summary>
        /// Sized by NumAxies; the constructor loop relies on the two matching.
        /// </summary>
        private JoystickPositionCalibration[] positions =
            new JoystickPositionCalibration[NumAxies];

        /// <summary>
        /// ジョイスティックデバイスオブジェクトの軸の数を示します。
        /// </summary>
        /// <note type="note">
        /// 各軸の番号は<see cref="JoystickAxis"/>を参照してください。
        /// </note>
        public const int NumAxies = 6;

        /// <summary>
        /// キャリブレーション設定のコレクションを表すオブジェクトリストを取得します。
        /// </summary>
        /// <value>
        /// キャリブレーション設定のコレクションを表すオブジェクトリスト
        /// </value>
        /// <seealso cref="JoystickPositionCalibration"/>
        public System.Collections.Generic.IList<JoystickPositionCalibration> Positions
        {
            // Returns the array itself. Callers can replace entries, but adding or removing throws
            // NotSupportedException because an array has a fixed size.
            get { return this.positions; }
        }

    }
    #endregion
}
