using System;
using System.Text;

namespace ShootingProto
{
    static class Program
    {
        /// <summary>
        /// The game's start. Game1 reads config.txt as Shift_JIS, which needs the code-page encodings.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
