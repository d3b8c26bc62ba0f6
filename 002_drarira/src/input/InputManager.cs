using System.Collections.Generic;

namespace drarira.input
{
    public static class InputManager
    {
        public static InputInfo inputInfo = new InputInfo();
        /// <summary>Rebuilt from the replay log and swapped in as inputInfo during playback.</summary>
        public static InputInfo replayInputInfo = new InputInfo();
        public static InputInfoBuffer buff = new InputInfoBuffer();
        private static List<InputDevice> devices = new List<InputDevice>();

        public static void regist(InputDevice d)
        {
            devices.Add(d);
        }

        /// <summary>The held counter: one more while pressed, 0 when released.</summary>
        public static int getInputInfo(bool pressed, int prev)
        {
            return pressed ? prev + 1 : 0;
        }

        /// <summary>Each frame: gathers every device into a fresh buff, then counts inputInfo on.</summary>
        public static void input()
        {
            buff = new InputInfoBuffer();
            foreach (InputDevice d in devices)
            {
                d.input(buff);
            }
            InputInfo i = inputInfo;
            i.u = getInputInfo(buff.u, i.u);
            i.d = getInputInfo(buff.d, i.d);
            i.l = getInputInfo(buff.l, i.l);
            i.r = getInputInfo(buff.r, i.r);
            i.b1 = getInputInfo(buff.b1, i.b1);
            i.b2 = getInputInfo(buff.b2, i.b2);
            i.b3 = getInputInfo(buff.b3, i.b3);
            i.b4 = getInputInfo(buff.b4, i.b4);
            i.b5 = getInputInfo(buff.b5, i.b5);
        }
    }
}
