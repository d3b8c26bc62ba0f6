using Microsoft.Xna.Framework.Input;
using drarira.manager;

namespace drarira.input
{
    /// <summary>
    /// A joypad read through MonoGame's Joystick: pad controllerIndex when manualSelectController,
    /// else the first. Axes 0/1 (and hat 0 with useHatSwitch) move; config() sets which button
    /// (0-based) is button 1-5.
    /// </summary>
    public class DirectXPadInputDevice : InputDevice
    {
        private int[] button = { 0, 1, 2, 3, 4 };
        private JoystickState state;

        public void config(int b1, int b2, int b3, int b4, int b5)
        {
            button = new int[] { b1, b2, b3, b4, b5 };
        }

        /// <summary>The lowest button held now, or -1.</summary>
        public int getPushButton()
        {
            for (int i = 0; i < state.Buttons.Length; i++)
            {
                if (state.Buttons[i] == ButtonState.Pressed)
                {
                    return i;
                }
            }
            return -1;
        }

        public void input(InputInfoBuffer buff)
        {
            input(buff, Joystick.GetState(GameManager.manualSelectController ? GameManager.controllerIndex : 0));
        }

        public void input(InputInfoBuffer buff, JoystickState s)
        {
            state = s;
            // controllerAllowance is the dead zone in thousandths of a full tilt.
            int dead = GameManager.controllerAllowance * 32767 / 1000;
            if (s.Axes.Length >= 2)
            {
                buff.l |= s.Axes[0] < -dead;
                buff.r |= s.Axes[0] > dead;
                buff.u |= s.Axes[1] < -dead;
                buff.d |= s.Axes[1] > dead;
            }
            if (GameManager.useHatSwitch && s.Hats.Length > 0)
            {
                buff.u |= s.Hats[0].Up == ButtonState.Pressed;
                buff.d |= s.Hats[0].Down == ButtonState.Pressed;
                buff.l |= s.Hats[0].Left == ButtonState.Pressed;
                buff.r |= s.Hats[0].Right == ButtonState.Pressed;
            }
            buff.b1 |= pressed(s, button[0]);
            buff.b2 |= pressed(s, button[1]);
            buff.b3 |= pressed(s, button[2]);
            buff.b4 |= pressed(s, button[3]);
            buff.b5 |= pressed(s, button[4]);
        }

        private static bool pressed(JoystickState s, int i)
        {
            return i < s.Buttons.Length && s.Buttons[i] == ButtonState.Pressed;
        }
    }

    /// <summary>The same pad: no winmm here, both pad choices read MonoGame's Joystick.</summary>
    public class WinPadInputDevice : DirectXPadInputDevice
    {
    }
}
