/*
 * Per-key hold counters that InputManager.input advances each frame, with flags read from them:
 * Press while a counter is positive, Type only on its first frame, Repeat on a timed rhythm after
 * a long hold.
 */
namespace drarira.input
{
    /// <summary>
    /// Frames each key has been held. The flags follow from these counters, so a replay that
    /// writes only the counters gives the same flags.
    /// </summary>
    public class InputInfo
    {
        /// <summary>
        /// Each is 0 when up and counts frames while down: a key held three frames reads 3, and a
        /// release sets it straight back to 0.
        /// </summary>
        public int u, d, l, r, b1, b2, b3, b4, b5;

        /// <summary>
        /// True on every held frame, the first one included, so it suits continuous moves rather
        /// than one-shot picks.
        /// </summary>
        public bool uPress
        {
            get
            {
                return u > 0;
            }
        }

        public bool dPress
        {
            get
            {
                return d > 0;
            }
        }

        public bool lPress
        {
            get
            {
                return l > 0;
            }
        }

        public bool rPress
        {
            get
            {
                return r > 0;
            }
        }

        public bool b1Press
        {
            get
            {
                return b1 > 0;
            }
        }

        public bool b2Press
        {
            get
            {
                return b2 > 0;
            }
        }

        public bool b3Press
        {
            get
            {
                return b3 > 0;
            }
        }

        // Pressed this frame.
        public bool uType
        {
            get
            {
                // A key let go and pressed again reads 1 again, because the release reset its
                // counter to 0.
                return u == 1;
            }
        }

        public bool dType
        {
            get
            {
                return d == 1;
            }
        }

        public bool lType
        {
            get
            {
                return l == 1;
            }
        }

        public bool rType
        {
            get
            {
                return r == 1;
            }
        }

        /// <summary>
        /// EndingGameCanvas reads b1Type and b5Type to leave the ending screen, so holding the
        /// button acts only once.
        /// </summary>
        public bool b1Type
        {
            get
            {
                return b1 == 1;
            }
        }

        public bool b2Type
        {
            get
            {
                return b2 == 1;
            }
        }

        public bool b3Type
        {
            get
            {
                return b3 == 1;
            }
        }

        public bool b4Type
        {
            get
            {
                return b4 == 1;
            }
        }

        public bool b5Type
        {
            get
            {
                return b5 == 1;
            }
        }

        public bool uRepeat
        {
            get
            {
                return repeat(u);
            }
        }

        public bool dRepeat
        {
            get
            {
                return repeat(d);
            }
        }

        public bool lRepeat
        {
            get
            {
                return repeat(l);
            }
        }

        public bool rRepeat
        {
            get
            {
                return repeat(r);
            }
        }

        public bool b1Repeat
        {
            get
            {
                return repeat(b1);
            }
        }

        public bool b2Repeat
        {
            get
            {
                return repeat(b2);
            }
        }

        // Menu key repeat: every 4th frame once held past 40, as the replay speed keys do
        // (ShootingGameCanvas.Action.cs).
        private static bool repeat(int c)
        {
            // Example: counters 40, 41 and 43 give false, while 44, 48 and 52 give true, so the
            // first repeat comes 44 frames into a hold.
            return c > 40 && (c - 40) % 4 == 0;
        }

        /// <summary>
        /// After zeroing, a key still held reads 1 on the next count, so it fires Type once more as
        /// if newly pressed.
        /// </summary>
        public void clear()
        {
            u = d = l = r = b1 = b2 = b3 = b4 = b5 = 0;
        }
    }
}
