using System;
using Microsoft.Xna.Framework;

namespace drarira.util
{
    /// <summary>
    /// Math and random helpers. Angles are degrees on the screen (Y down, 0 along +X, 90 down),
    /// in [0,360), as BasicMover.create takes them.
    /// </summary>
    public static class Util
    {
        /// <summary>Set by Game1 while a frame is drawn.</summary>
        public static bool checkFlag;

        /// <summary>The one generator; replays store only input, so it restarts from a fixed seed.</summary>
        private static Random rand = new Random(0);

        public static void randReset()
        {
            rand = new Random(0);
        }

        /// <summary>0 to max, both included.</summary>
        public static int randInt(int max)
        {
            return rand.Next(max + 1);
        }

        public static int randInt(int min, int max)
        {
            return rand.Next(min, max + 1);
        }

        /// <summary>min up to (not including) max.</summary>
        public static float randFloat(float min, float max)
        {
            return min + (float)rand.NextDouble() * (max - min);
        }

        public static float randFloat(float max)
        {
            return randFloat(0, max);
        }

        public static float toRadian(Vector2 v)
        {
            return (float)Math.Atan2(v.Y, v.X);
        }

        public static float toDegrees(Vector2 v)
        {
            float d = MathHelper.ToDegrees(toRadian(v));
            return d < 0 ? (d + 360) % 360 : d;
        }

        /// <summary>Heading from point 1 to point 2.</summary>
        public static float toDegrees(float x1, float y1, float x2, float y2)
        {
            return toDegrees(new Vector2(x2 - x1, y2 - y1));
        }

        public static float length(float x1, float y1, float x2, float y2)
        {
            return Vector2.Distance(new Vector2(x1, y1), new Vector2(x2, y2));
        }

        /// <summary>Half the way from point 1 to point 2: the callers add it to point 1 for the chord's midpoint.</summary>
        public static Vector2 toVector(float x1, float y1, float x2, float y2)
        {
            return new Vector2(x2 - x1, y2 - y1) / 2;
        }
    }
}
