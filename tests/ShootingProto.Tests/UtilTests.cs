/*
 * Checks Util's angle and random helpers; none of it needs the game thread. toDegrees works in
 * screen coordinates, where y grows downward, so a point straight below gives 90 and one straight
 * above gives 270.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using drarira.util;
using Xunit;

namespace ShootingProto.Tests
{
    [Collection("game")]
    public class UtilTests
    {
        [Fact]
        public void AnglesAreScreenDegreesFromZeroTo360()
        {
            Assert.Equal(0, Util.toDegrees(5, 5, 9, 5), 3);
            Assert.Equal(90, Util.toDegrees(5, 5, 5, 9), 3);
            Assert.Equal(270, Util.toDegrees(5, 5, 5, 1), 3);
            Assert.Equal(180, Util.toDegrees(new Vector2(-1, 0)), 3);
            // A vector a hair above the x axis still gives a value from 0 to just under 360, never
            // 360 itself or a negative.
            Assert.InRange(Util.toDegrees(new Vector2(1, -0.0000001f)), 0, 359.9999f);
        }

        [Fact]
        public void RandIntIncludesBothBoundsAndResetRepeats()
        {
            FieldInfo rand = typeof(Util).GetField("rand", BindingFlags.NonPublic | BindingFlags.Static);
            object game = rand.GetValue(null); // the game's generator, put back after
            Util.randReset();
            int[] a = Enumerable.Range(0, 200).Select(i => Util.randInt(3)).ToArray();
            int[] b = Enumerable.Range(0, 200).Select(i => Util.randInt(2, 4)).ToArray();
            Util.randReset();
            int[] c = Enumerable.Range(0, 200).Select(i => Util.randInt(3)).ToArray();
            rand.SetValue(null, game);
            // randInt(3) yields 0 to 3 and randInt(2, 4) yields 2 to 4, so both bounds can come
            // out.
            Assert.Equal(new[] { 0, 1, 2, 3 }, a.Distinct().OrderBy(i => i));
            Assert.Equal(new[] { 2, 3, 4 }, b.Distinct().OrderBy(i => i));
            // After each reset, the same calls give the same 200 values.
            Assert.Equal(a, c);
        }
    }
}
