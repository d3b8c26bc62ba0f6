/*
 * Polls the keyboard and ORs nine fixed keys into the frame buffer, so a key pressed on any other
 * device is never cleared here.
 */
using Microsoft.Xna.Framework.Input;

namespace drarira.input
{
    /// <summary>Arrows move; Z shot 1, X shot 2, C magic, V bomb, Escape pause.</summary>
    public class KeyboardInputDevice : InputDevice
    {
        public void input(InputInfoBuffer buff)
        {
            // One snapshot, so all nine keys are read from the same instant.
            KeyboardState k = Keyboard.GetState();
            buff.u |= k.IsKeyDown(Keys.Up);
            buff.d |= k.IsKeyDown(Keys.Down);
            buff.l |= k.IsKeyDown(Keys.Left);
            buff.r |= k.IsKeyDown(Keys.Right);
            buff.b1 |= k.IsKeyDown(Keys.Z);
            buff.b2 |= k.IsKeyDown(Keys.X);
            buff.b3 |= k.IsKeyDown(Keys.C);
            buff.b4 |= k.IsKeyDown(Keys.V);
            buff.b5 |= k.IsKeyDown(Keys.Escape);
        }
    }
}
