using System;
using System.Collections.Concurrent;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Fenvarex.Tests
{
    /// One MonoGame Game (window under Xvfb) on its own thread; every GraphicsDevice call runs there.
    public sealed class Gpu : IDisposable
    {
        /// <summary>
        /// Drained only by thread_, so all device work runs in submission order on one thread.
        /// </summary>
        readonly BlockingCollection<Action> work_ = new BlockingCollection<Action>();
        readonly Thread thread_;
        public Game Game { get; private set; }
        public GraphicsDevice Device { get { return Game.GraphicsDevice; } }

        public Gpu()
        {
            var ready = new ManualResetEventSlim();
            Exception error = null;
            thread_ = new Thread(() =>
            {
                try
                {
                    Game = new Game();
                    new GraphicsDeviceManager(Game) { PreferredBackBufferWidth = 64, PreferredBackBufferHeight = 64 };
                    // One frame is run so that Game.GraphicsDevice exists before any caller reads
                    // Device.
                    Game.RunOneFrame();
                }
                catch (Exception e) { error = e; }
                // Set even on failure, otherwise the constructor would wait forever.
                ready.Set();
                foreach (var a in work_.GetConsumingEnumerable()) a();
            });
            thread_.Start();
            ready.Wait();
            if (error != null) throw error;
        }

        /// Runs f on the device's thread and hands back its result (or its exception).
        public T Run<T>(Func<T> f)
        {
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                // done is set after the catch, so Run returns even when f throws.
                work_.Add(() => { try { result = f(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            // The GPU thread's exception becomes the inner exception, keeping its own stack trace.
            if (error != null) throw new Exception("on the GPU thread", error);
            return result;
        }

        public void Run(Action a) { Run(() => { a(); return 0; }); }

        public void Dispose()
        {
            // The Game is disposed on its own thread. CompleteAdding then ends the consuming loop
            // so Join can return.
            Run(() => Game.Dispose());
            work_.CompleteAdding();
            thread_.Join();
        }
    }

    [CollectionDefinition("gpu")]
    public class GpuCollection : ICollectionFixture<Gpu> { }
}
