/*
 * Checks InputManager's per-frame merging and its repeat counters, and how the two pad devices
 * turn a JoystickState into InputInfoBuffer flags. Pad builds a JoystickState with the given axes
 * and buttons through reflection. The merging test runs on the game thread and adds a second
 * TestPad beside the harness pad. It removes that pad from InputManager's private devices list in
 * finally, so later tests see only the harness pad.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using drarira.input;
using drarira.manager;
using Xunit;

namespace ShootingProto.Tests
{
    [Collection("game")]
    public class InputTests
    {
        readonly GameHarness h;
        public InputTests(GameHarness h) { this.h = h; }

        // JoystickState has internal setters only.
        static JoystickState Pad(int x, int y, params ButtonState[] buttons)
        {
            object s = new JoystickState();
            typeof(JoystickState).GetProperty("Axes").SetValue(s, new[] { x, y });
            typeof(JoystickState).GetProperty("Buttons").SetValue(s, buttons);
            return (JoystickState)s;
        }

        [Fact]
        public void CountersResetOnReleaseAndRepeatEvery4thFramePast40()
        {
            // When the button is not held, getInputInfo returns 0 whatever the old count was, here
            // 7.
            Assert.Equal(0, InputManager.getInputInfo(false, 7));
            // Of the counts 1 to 55, uRepeat holds for 44, 48 and 52 only: every 4th frame past
            // 40, and not at 40 itself.
            Assert.Equal(new[] { 44, 48, 52 }, Enumerable.Range(1, 55).Where(n => new InputInfo { u = n }.uRepeat));
        }

        [Fact]
        public void InputMergesDevicesIntoBuff()
        {
            TestPad b = new TestPad { b1 = true };
            h.Run(() =>
            {
                h.pad.u = true;
                InputManager.regist(b);
                try
                {
                    InputManager.input();
                    Assert.True(InputManager.buff.u && InputManager.buff.b1 && !InputManager.buff.d);
                    Assert.True(InputManager.inputInfo.uType && InputManager.inputInfo.b1Type);
                    h.pad.u = b.b1 = false;
                    InputManager.input();
                    // Once both pads let go, the next input() reports neither the held flag nor
                    // the press.
                    Assert.False(InputManager.buff.u || InputManager.inputInfo.uPress);
                }
                finally
                {
                    h.pad.release();
                    ((List<InputDevice>)typeof(InputManager).GetField("devices", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Remove(b);
                }
            });
        }

        [Fact]
        public void PadMapsButtonsByConfig()
        {
            WinPadInputDevice pad = new WinPadInputDevice();
            // Button index 3 is then pressed alone and comes out as b1, so the first config
            // argument picks the button for b1.
            pad.config(3, 0, 1, 2, 4);
            InputInfoBuffer buff = new InputInfoBuffer();
            ButtonState p = ButtonState.Pressed, n = ButtonState.Released;
            pad.input(buff, Pad(0, 0, n, n, n, p));
            Assert.True(buff.b1 && !buff.b2 && !buff.b4);
            // getPushButton gives the index of the pressed button, and -1 once none is pressed.
            Assert.Equal(3, pad.getPushButton());
            pad.input(buff, Pad(0, 0, n, n, n, n));
            Assert.Equal(-1, pad.getPushButton());
        }

        [Fact]
        public void PadAxisCountsBeyondDeadZoneOnly()
        {
            int allowance = GameManager.controllerAllowance;
            GameManager.controllerAllowance = 500;
            InputInfoBuffer buff = new InputInfoBuffer();
            // With an allowance of 500, y = 17000 counts as down but x = -16000 does not count as
            // left, so the threshold lies between those magnitudes.
            new DirectXPadInputDevice().input(buff, Pad(-16000, 17000));
            // This is restored before the assert, so a failure cannot leave the shared static
            // changed.
            GameManager.controllerAllowance = allowance;
            Assert.True(!buff.l && !buff.u && buff.d);
        }
    }
}
