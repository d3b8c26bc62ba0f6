using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Collections.Concurrent;
using System.Threading;
using drarira.canvas;
using drarira.input;
using drarira.manager;
using drarira.shooting_info;
using ShootingProto;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShootingProto.Tests
{
    /// <summary>A pad fed by the tests, registered with InputManager beside the keyboard.</summary>
    public class TestPad : InputDevice
    {
        public bool u, d, l, r, b1, b2, b3, b4, b5;
        public void input(InputInfoBuffer buff)
        {
            buff.u |= u; buff.d |= d; buff.l |= l; buff.r |= r;
            buff.b1 |= b1; buff.b2 |= b2; buff.b3 |= b3; buff.b4 |= b4; buff.b5 |= b5;
        }
        public void release() { u = d = l = r = b1 = b2 = b3 = b4 = b5 = false; }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameHarness> { }

    /// <summary>One real Game1 for the whole test run, started in the test output folder and stepped frame by frame.</summary>
    public class GameHarness : IDisposable
    {
        public Game1 game;
        public readonly TestPad pad = new TestPad();
        static readonly MethodInfo threadingRun = typeof(Microsoft.Xna.Framework.Game).Assembly
            .GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

        // Game1 and every frame run on one thread of their own: MonoGame takes the first thread
        // that touches it as its UI thread, and xunit may run tests on any thread.
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        public GameHarness()
        {
            new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
            Run(() =>
            {
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                Directory.SetCurrentDirectory(AppContext.BaseDirectory);
                File.Delete("conf.dat");
                File.WriteAllText("config.txt", "use_bloom=0\r\nuse_background=0\r\n");
                game = new Game1();
                game.IsFixedTimeStep = false;
            });
            Step(1);
            InputManager.regist(pad);
        }

        /// <summary>Runs the action on the game's thread and waits for it; its exception is rethrown here.</summary>
        public void Run(Action a)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() => { try { a(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null) throw new Exception("on the game thread", error);
        }

        /// <summary>Runs n frames; the loader thread's graphics calls are served between frames.</summary>
        public void Step(int n)
        {
            Run(() =>
            {
                for (int i = 0; i < n; i++)
                {
                    game.RunOneFrame();
                    threadingRun.Invoke(null, null);
                }
            });
        }

        /// <summary>Steps until the condition holds, or fails after max frames.</summary>
        public void Until(Func<bool> cond, int max = 3000)
        {
            for (int i = 0; i < max; i++)
            {
                if (cond()) return;
                Step(1);
            }
            Assert.Fail("condition not reached in " + max + " frames");
        }

        /// <summary>Waits until the given canvas runs with no scene change under way.</summary>
        public T WaitCanvas<T>(int max = 3000) where T : GameCanvas
        {
            Until(() => GameManager.canvas is T && GameManager.changeEffectFlag == GameManager.CHANGE_EFFECT_NONE, max);
            return (T)GameManager.canvas;
        }

        /// <summary>Starts the given stage (1-5) of a normal type-A run and waits for it.</summary>
        public void PlayStage(int stage)
        {
            Run(() => { ShootingInfo.initStageData(ShootingInfo.TYPE_A, ShootingInfo.MODE_NORMAL, 0, 0); ShootingInfo.stage = stage - 1; GameManager.next(new ShootingGameCanvas(), ""); });
            WaitCanvas<ShootingGameCanvas>();
        }

        /// <summary>Holds a button for one frame, then releases it for one.</summary>
        public void Tap(Action<TestPad> press)
        {
            press(pad);
            Step(1);
            pad.release();
            Step(1);
        }

        /// <summary>Goes to a fresh title and skips its intro to the menu.</summary>
        public TitleGameCanvas Title()
        {
            pad.release();
            WaitCanvas<GameCanvas>();
            Run(() => { drarira.shooting_info.ShootingInfo.gameMode = 0; GameManager.next(new TitleGameCanvas(), ""); }); // opens at the menu
            TitleGameCanvas t = WaitCanvas<TitleGameCanvas>();
            Tap(p => p.b1 = true);
            return t;
        }

        /// <summary>A private field of a canvas, read or (with a value) written.</summary>
        public static object F(object o, string name, object v = null)
        {
            FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (v != null) f.SetValue(o, v);
            return f.GetValue(o);
        }

        public void Dispose() { }
    }
}
