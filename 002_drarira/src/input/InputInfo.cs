namespace drarira.input
{
    /// <summary>
    /// Frames each key has been held. The flags follow from these counters, so a replay that
    /// writes only the counters gives the same flags.
    /// </summary>
    public class InputInfo
    {
        public int u, d, l, r, b1, b2, b3, b4, b5;

        public bool uPress => u > 0;
        public bool dPress => d > 0;
        public bool lPress => l > 0;
        public bool rPress => r > 0;
        public bool b1Press => b1 > 0;
        public bool b2Press => b2 > 0;
        public bool b3Press => b3 > 0;

        // Pressed this frame.
        public bool uType => u == 1;
        public bool dType => d == 1;
        public bool lType => l == 1;
        public bool rType => r == 1;
        public bool b1Type => b1 == 1;
        public bool b2Type => b2 == 1;
        public bool b3Type => b3 == 1;
        public bool b4Type => b4 == 1;
        public bool b5Type => b5 == 1;

        public bool uRepeat => repeat(u);
        public bool dRepeat => repeat(d);
        public bool lRepeat => repeat(l);
        public bool rRepeat => repeat(r);
        public bool b1Repeat => repeat(b1);
        public bool b2Repeat => repeat(b2);

        // Menu key repeat: every 4th frame once held past 40, as the replay speed keys do
        // (ShootingGameCanvas.4.cs).
        private static bool repeat(int c) { return c > 40 && (c - 40) % 4 == 0; }

        public void clear() { u = d = l = r = b1 = b2 = b3 = b4 = b5 = 0; }
    }
}
