using System.Linq;
using Microsoft.Xna.Framework.Input;
using drarira.input;
using drarira.manager;
using Xunit;

namespace ShootingProto.Tests
{
    public class InputTests
    {
        class Device : InputDevice
        {
            public bool u, b1;
            public void input(InputInfoBuffer buff) { buff.u |= u; buff.b1 |= b1; }
        }

        // JoystickState has internal setters only.
        static JoystickState Pad(int x, int y, params ButtonState[] buttons)
        {
            object s = new JoystickState();
            typeof(JoystickState).GetProperty("Axes").SetValue(s, new[] { x, y });
            typeof(JoystickState).GetProperty("Buttons").SetValue(s, buttons);
            return (JoystickState)s;
        }

        [Fact]
        public void CountersGiveHeldTypedAndRepeat()
        {
            int c = InputManager.getInputInfo(true, 0);
            InputInfo ii = new InputInfo { d = c };
            Assert.True(ii.dType && ii.dPress);
            ii.d = InputManager.getInputInfo(true, c);
            Assert.True(ii.dPress && !ii.dType);
            Assert.Equal(0, InputManager.getInputInfo(false, ii.d));
            Assert.Equal(new[] { 44, 48, 52 }, Enumerable.Range(1, 55).Where(n => new InputInfo { u = n }.uRepeat));
        }

        [Fact]
        public void InputMergesDevicesIntoBuff()
        {
            Device a = new Device { u = true }, b = new Device { b1 = true };
            InputManager.regist(a);
            InputManager.regist(b);
            InputManager.input();
            Assert.True(InputManager.buff.u && InputManager.buff.b1 && !InputManager.buff.d);
            Assert.True(InputManager.inputInfo.uType && InputManager.inputInfo.b1Type);
            a.u = b.b1 = false;
            InputManager.input();
            Assert.False(InputManager.buff.u || InputManager.inputInfo.uPress);
        }

        [Fact]
        public void PadMapsButtonsByConfig()
        {
            WinPadInputDevice pad = new WinPadInputDevice();
            pad.config(3, 0, 1, 2, 4);
            InputInfoBuffer buff = new InputInfoBuffer();
            ButtonState p = ButtonState.Pressed, n = ButtonState.Released;
            pad.input(buff, Pad(0, 0, n, n, n, p));
            Assert.True(buff.b1 && !buff.b2 && !buff.b4);
            Assert.Equal(3, pad.getPushButton());
            pad.input(buff, Pad(0, 0, n, n, n, n));
            Assert.Equal(-1, pad.getPushButton());
        }

        [Fact]
        public void PadAxisCountsBeyondDeadZoneOnly()
        {
            GameManager.controllerAllowance = 500;
            InputInfoBuffer buff = new InputInfoBuffer();
            new DirectXPadInputDevice().input(buff, Pad(-16000, 17000));
            Assert.True(!buff.l && !buff.u && buff.d);
        }
    }
}
