namespace winJoypad
{
    /// <summary>Calibration of one axis (JoystickCalibration); nothing reads it yet.</summary>
    public class JoystickPositionCalibration
    {
    }
}
