// Stand-in for XNA Framework 3.1: the game loop and its helpers (Game, GameTime,
// GraphicsDeviceManager, components and services). Run() initialises the game, then runs frames
// of Update, BeginDraw, Draw and EndDraw at 60 a second in real time until Exit(). Before each
// frame the input driver reads commands from the standard input that was current when Run()
// started; at the end of that input the game exits as if its window were closed.

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    public interface IGameComponent
    {
        void Initialize();
    }

    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
    }

    /// <summary>
    /// Holds the services of a game; the GraphicsDeviceManager registers itself here so that a
    /// ContentManager can find the graphics device.
    /// </summary>
    public class GameServiceContainer : IServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        internal void AddService(Type type, object provider)
        {
            services[type] = provider;
        }

        public object GetService(Type serviceType)
        {
            object provider;
            services.TryGetValue(serviceType, out provider);
            return provider;
        }
    }

    public class GameTime
    {
        private readonly TimeSpan totalRealTime;
        private readonly TimeSpan elapsedRealTime;

        internal GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime)
        {
            this.totalRealTime = totalRealTime;
            this.elapsedRealTime = elapsedRealTime;
        }

        public TimeSpan TotalRealTime
        {
            get { return totalRealTime; }
        }

        public TimeSpan ElapsedRealTime
        {
            get { return elapsedRealTime; }
        }
    }

    public class PreparingDeviceSettingsEventArgs : EventArgs
    {
        internal PreparingDeviceSettingsEventArgs()
        {
        }
    }

    public class GraphicsDeviceManager
    {
        private readonly GraphicsDevice device;

        public GraphicsDeviceManager(Game game)
        {
            device = new GraphicsDevice();
            PreferredBackBufferWidth = GraphicsDevice.DisplayWidth;
            PreferredBackBufferHeight = GraphicsDevice.DisplayHeight;
            game.graphicsManager = this;
            game.Services.AddService(typeof(GraphicsDeviceManager), this);
        }

        public event EventHandler<PreparingDeviceSettingsEventArgs> PreparingDeviceSettings;

        public GraphicsDevice GraphicsDevice
        {
            get { return device; }
        }

        /// <summary>
        /// Kept for the game to read back; the display stays 1280x720 whatever is asked.
        /// </summary>
        public int PreferredBackBufferWidth { get; set; }

        public int PreferredBackBufferHeight { get; set; }

        public void ApplyChanges()
        {
            if (PreparingDeviceSettings != null)
            {
                PreparingDeviceSettings(this, new PreparingDeviceSettingsEventArgs());
            }
        }

        public void ToggleFullScreen()
        {
            device.PresentationParameters.IsFullScreen = !device.PresentationParameters.IsFullScreen;
        }
    }

    public class Game : IDisposable
    {
        private static readonly TimeSpan FramePeriod = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        private readonly GameComponentCollection components = new GameComponentCollection();
        private readonly GameServiceContainer services = new GameServiceContainer();
        internal GraphicsDeviceManager graphicsManager;
        private bool exitRequested;
        private bool exitingRaised;

        public event EventHandler Exiting;

        public GameComponentCollection Components
        {
            get { return components; }
        }

        public GameServiceContainer Services
        {
            get { return services; }
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphicsManager == null ? null : graphicsManager.GraphicsDevice; }
        }

        /// <summary>
        /// The window always has the focus.
        /// </summary>
        public bool IsActive
        {
            get { return true; }
        }

        public void Run()
        {
            exitRequested = false;
            exitingRaised = false;
            InputDriver.Start(this, Console.In);

            Initialize();

            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan last = TimeSpan.Zero;
            TimeSpan next = TimeSpan.Zero;
            while (!exitRequested)
            {
                if (!InputDriver.NextFrame())
                {
                    Exit();
                    break;
                }

                // Answers of the Guide and the end of a song reach the game between frames.
                Guide.RunCallbacks();
                MediaPlayer.CheckSong();
                if (exitRequested)
                {
                    break;
                }

                TimeSpan now = clock.Elapsed;
                GameTime gameTime = new GameTime(now, now - last);
                last = now;

                Update(gameTime);
                if (exitRequested)
                {
                    break;
                }
                if (BeginDraw())
                {
                    Draw(gameTime);
                    EndDraw();
                }

                // The next frame starts 1/60 s after this one; a late frame is not caught up.
                next += FramePeriod;
                if (next < clock.Elapsed)
                {
                    next = clock.Elapsed;
                }
                while (clock.Elapsed < next)
                {
                    Thread.Sleep(Math.Max(1, (int)Math.Ceiling((next - clock.Elapsed).TotalMilliseconds)));
                }
            }

            UnloadContent();
        }

        /// <summary>
        /// Raises Exiting (once) and ends the loop after the current step.
        /// </summary>
        public void Exit()
        {
            exitRequested = true;
            if (!exitingRaised)
            {
                exitingRaised = true;
                if (Exiting != null)
                {
                    Exiting(this, EventArgs.Empty);
                }
            }
        }

        protected virtual void Initialize()
        {
            foreach (IGameComponent component in components)
            {
                component.Initialize();
            }
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        protected virtual bool BeginDraw()
        {
            if (GraphicsDevice != null)
            {
                GraphicsDevice.BeginFrame();
            }
            return true;
        }

        protected virtual void EndDraw()
        {
            if (GraphicsDevice != null)
            {
                GraphicsDevice.EndFrame();
            }
        }

        public void Dispose()
        {
        }
    }
}
