/*
 * Polls gamepad one and ORs its D-pad and five buttons into the shared buffer; sticks and triggers
 * are not read, so only the D-pad moves.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace drarira.input
{
    /// <summary>Pad one as a gamepad: D-pad moves; A, B, X, Y, Start are buttons 1-5.</summary>
    public class XboxInputDevice : InputDevice
    {
        public void input(InputInfoBuffer buff)
        {
            // Always player one, unlike DirectXPadInputDevice, which can pick its pad through
            // controllerIndex.
            GamePadState g = GamePad.GetState(PlayerIndex.One);
            buff.u |= g.IsButtonDown(Buttons.DPadUp);
            buff.d |= g.IsButtonDown(Buttons.DPadDown);
            buff.l |= g.IsButtonDown(Buttons.DPadLeft);
            buff.r |= g.IsButtonDown(Buttons.DPadRight);
            buff.b1 |= g.IsButtonDown(Buttons.A);
            buff.b2 |= g.IsButtonDown(Buttons.B);
            buff.b3 |= g.IsButtonDown(Buttons.X);
            buff.b4 |= g.IsButtonDown(Buttons.Y);
            buff.b5 |= g.IsButtonDown(Buttons.Start);
        }
    }
}
