// Part of a plain stand-in for the XNA 3.1 framework (XNA 3.1 cannot be had or run here),
// written for this project; it is not the real framework. This file: Game, its run loop (input
// read from standard input, the screen printed as text) and the small Game-side types.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public GameTime() { }
        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime, TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalRealTime = totalRealTime;
            ElapsedRealTime = elapsedRealTime;
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime { get; private set; }
        public TimeSpan TotalGameTime { get; private set; }
        public TimeSpan ElapsedRealTime { get; private set; }
        public TimeSpan TotalRealTime { get; private set; }
    }

    public interface IGameComponent
    {
        void Initialize();
    }

    /// <summary>
    /// Raises no ComponentAdded or ComponentRemoved events, unlike the XNA collection, so a
    /// component added after Initialize is never initialized by the game.
    /// </summary>
    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
    }

    public class GameServiceContainer : IServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type type, object provider)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (provider == null) throw new ArgumentNullException("provider");
            if (services.ContainsKey(type)) throw new ArgumentException("A service of this type is already present.", "type");
            if (!type.IsInstanceOfType(provider)) throw new ArgumentException("The provider does not implement the service type.", "provider");
            services.Add(type, provider);
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == null) throw new ArgumentNullException("serviceType");
            object provider;
            return services.TryGetValue(serviceType, out provider) ? provider : null;
        }
    }

    public class GraphicsDeviceManager
    {
        private readonly GraphicsDevice device = new GraphicsDevice();

        public GraphicsDeviceManager(Game game)
        {
            if (game == null) throw new ArgumentNullException("game");
            if (game.graphicsManager != null) throw new ArgumentException("The game already has a graphics device manager.");
            game.graphicsManager = this;
            // Registers the manager under its own class only, unlike XNA, which registers it as
            // IGraphicsDeviceService and IGraphicsDeviceManager, so a lookup by either interface
            // gives null here.
            game.Services.AddService(typeof(GraphicsDeviceManager), this);
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
            PreferredDepthStencilFormat = DepthFormat.Depth24;
        }

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public DepthFormat PreferredDepthStencilFormat { get; set; }
        public bool IsFullScreen { get; set; }
        public GraphicsDevice GraphicsDevice { get { return device; } }

        /// <summary>
        /// Does nothing in this stub, unlike XNA, where ApplyChanges applies the preferred back
        /// buffer size, depth format and full-screen setting to the graphics device.
        /// </summary>
        public void ApplyChanges() { }
    }

    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphicsManager;
        private bool exitRequested;
        private bool disposed;

        public Game()
        {
            Services = new GameServiceContainer();
            Components = new GameComponentCollection();
            Content = new ContentManager(Services);
        }

        public GraphicsDevice GraphicsDevice { get { return graphicsManager == null ? null : graphicsManager.GraphicsDevice; } }
        public ContentManager Content { get; private set; }
        public GameComponentCollection Components { get; private set; }
        public GameServiceContainer Services { get; private set; }
        public bool IsMouseVisible { get; set; }

        protected virtual void Initialize()
        {
            foreach (IGameComponent component in new List<IGameComponent>(Components))
                component.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        /// <summary>
        /// Empty in this stub, unlike XNA, whose base Update updates every enabled IUpdateable
        /// component in UpdateOrder, so components here get no updates unless a subclass calls
        /// them.
        /// </summary>
        protected virtual void Update(GameTime gameTime) { }
        /// <summary>
        /// Empty in this stub, unlike XNA, whose base Draw draws every visible IDrawable component
        /// in DrawOrder.
        /// </summary>
        protected virtual void Draw(GameTime gameTime) { }

        public void Exit() { exitRequested = true; }

        public void Run()
        {
            GraphicsDevice device = GraphicsDevice;
            if (device == null) throw new InvalidOperationException("No Graphics Device Service");
            exitRequested = false;
            Host.Frame = 0;
            InputScript script = new InputScript(Console.In);
            TimeSpan total = TimeSpan.Zero;
            TimeSpan step = TimeSpan.FromTicks(Host.TicksPerFrame);
            try
            {
                Initialize();
                while (!exitRequested)
                {
                    HeldInput held;
                    if (!script.Next(out held)) break;
                    Host.Frame++;
                    Host.Held = held;
                    total += step;
                    // Real time and game time are the same fixed step added once per input frame,
                    // unlike XNA, where the real-time values are measured from the clock.
                    GameTime time = new GameTime(total, step, total, step);
                    device.BeginFrame();
                    Update(time);
                    if (exitRequested) break;
                    Draw(time);
                    device.Present();
                }
            }
            finally
            {
                Host.Held = HeldInput.None;
            }
            UnloadContent();
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || disposed) return;
            disposed = true;
            foreach (IGameComponent component in Components)
            {
                IDisposable d = component as IDisposable;
                if (d != null) d.Dispose();
            }
            Content.Dispose();
        }
    }

    // What PlayerIndex.One holds during one frame: keyboard keys and pad controls.
    internal sealed class HeldInput
    {
        internal static readonly HeldInput None = new HeldInput();
        internal readonly List<Keys> Keys = new List<Keys>();
        internal Buttons Buttons;
        internal Vector2 LeftStick, RightStick;
        internal float LeftTrigger, RightTrigger;
    }

    // The run loop's shared state: frame number, held input, and the text screen.
    internal static class Host
    {
        internal const long TicksPerFrame = 166667;
        internal static int Frame;
        internal static HeldInput Held = HeldInput.None;

        // Prints "[frame N] text" (or "[frame N]" when text is empty) on the console.
        internal static void Print(string text) { PrintAt(Frame, text); }

        internal static void PrintAt(int frame, string text)
        {
            Console.Out.WriteLine(text.Length == 0 ? "[frame " + frame + "]" : "[frame " + frame + "] " + text);
            Console.Out.Flush();
        }

        internal static void Warn(string text)
        {
            Console.Out.WriteLine("[input] " + text);
            Console.Out.Flush();
        }

        // Text drawn on screen, in quotes, with newlines shown as \n and '\r' dropped.
        internal static string Quote(string text)
        {
            return "\"" + text.Replace("\r", "").Replace("\n", "\\n") + "\"";
        }
    }

    // Reads the input commands lazily and hands out one HeldInput per frame.
    internal sealed class InputScript
    {
        private readonly TextReader reader;
        private HeldInput held = HeldInput.None;
        private int holdLeft, idleLeft;

        internal InputScript(TextReader reader) { this.reader = reader; }

        internal bool Next(out HeldInput frameInput)
        {
            while (holdLeft == 0 && idleLeft == 0)
            {
                string line = reader.ReadLine();
                if (line == null) { frameInput = null; return false; }
                Parse(line.Trim());
            }
            if (holdLeft > 0) { holdLeft--; frameInput = held; }
            else { idleLeft--; frameInput = HeldInput.None; }
            return true;
        }

        private void Parse(string line)
        {
            if (line.Length == 0 || line.StartsWith("#")) return;
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int count = 1;
            if (words.Length > 2 || (words.Length == 2 && (!int.TryParse(words[1], out count) || count < 0)))
            {
                Host.Warn("bad command: " + line);
                return;
            }
            if (string.Equals(words[0], "wait", StringComparison.OrdinalIgnoreCase))
            {
                idleLeft = words.Length == 2 ? count : 1;
                return;
            }
            string[] names = words[0].Split('+');
            HeldInput input = new HeldInput();
            foreach (string name in names)
                if (!Add(input, name)) Host.Warn("unknown key: " + name);
            if (Guide.IsVisible)
            {
                Guide.TakeInput(names, Host.Frame + 1);
                input = HeldInput.None;
            }
            held = input;
            holdLeft = count;
            idleLeft = 1;
        }

        private static bool Add(HeldInput input, string name)
        {
            if (name.StartsWith("Pad."))
            {
                Buttons b;
                if (!TryName(name.Substring(4), out b)) return false;
                switch (b)
                {
                    case Buttons.LeftThumbstickLeft: input.LeftStick.X -= 1f; break;
                    case Buttons.LeftThumbstickRight: input.LeftStick.X += 1f; break;
                    case Buttons.LeftThumbstickUp: input.LeftStick.Y += 1f; break;
                    case Buttons.LeftThumbstickDown: input.LeftStick.Y -= 1f; break;
                    case Buttons.RightThumbstickLeft: input.RightStick.X -= 1f; break;
                    case Buttons.RightThumbstickRight: input.RightStick.X += 1f; break;
                    case Buttons.RightThumbstickUp: input.RightStick.Y += 1f; break;
                    case Buttons.RightThumbstickDown: input.RightStick.Y -= 1f; break;
                    case Buttons.LeftTrigger: input.LeftTrigger = 1f; break;
                    case Buttons.RightTrigger: input.RightTrigger = 1f; break;
                    default: input.Buttons |= b; break;
                }
                input.LeftStick = Vector2.Clamp(input.LeftStick, -Vector2.One, Vector2.One);
                input.RightStick = Vector2.Clamp(input.RightStick, -Vector2.One, Vector2.One);
                return true;
            }
            Keys key;
            if (!TryName(name, out key)) return false;
            if (!input.Keys.Contains(key)) input.Keys.Add(key);
            return true;
        }

        // An exact, case-sensitive enum member name (no numbers, no combinations).
        internal static bool TryName<T>(string name, out T value) where T : struct, Enum
        {
            value = default(T);
            return name.Length > 0 && char.IsLetter(name[0]) && Enum.IsDefined(typeof(T), name)
                && Enum.TryParse(name, false, out value);
        }
    }
}
