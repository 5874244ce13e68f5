// Part of a plain stand-in for the XNA 3.1 framework (XNA 3.1 cannot be had or run here),
// written for this project; it is not the real framework. This file: the Guide (trial mode,
// message boxes answered from the input script, marketplace, storage selector) and gamers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public class GamerServicesComponent : IGameComponent
    {
        public GamerServicesComponent(Game game)
        {
            if (game == null) throw new ArgumentNullException("game");
        }

        /// <summary>
        /// Initialize and Update do nothing in this stub, unlike XNA, where this component starts
        /// the gamer services and its Update keeps them running.
        /// </summary>
        public void Initialize() { }
        public void Update(GameTime gameTime) { }
    }

    public static class Guide
    {
        private static MessageBox box;

        /// <summary>
        /// Trial mode starts on and can be set directly in this stub, unlike XNA, where IsTrialMode
        /// is read-only and is false on Windows unless SimulateTrialMode is set.
        /// </summary>
        static Guide() { IsTrialMode = true; }

        public static bool IsTrialMode { get; set; }
        public static bool IsVisible { get { return box != null; } }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
                                                       int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            // Throws InvalidOperationException when a box is already open, where XNA throws
            // GuideAlreadyVisibleException.
            if (box != null) throw new InvalidOperationException("Guide already visible");
            if (title == null) throw new ArgumentNullException("title");
            if (text == null) throw new ArgumentNullException("text");
            if (buttons == null) throw new ArgumentNullException("buttons");
            List<string> list = new List<string>(buttons);
            if (list.Count == 0 || list.Count > 3) throw new ArgumentException("A message box has one to three buttons.", "buttons");
            box = new MessageBox(title, text, list, Math.Max(0, Math.Min(list.Count - 1, focusButton)), callback,
                new GuideResult(state, false));
            Host.Print(box.Describe());
            return box.Result;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            GuideResult r = Check(result);
            if (r.Value != null && !(r.Value is int)) throw new ArgumentException("Not a message box result.", "result");
            return (int?)r.Value;
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            // Shows no marketplace and never changes IsTrialMode in this stub, unlike XNA, which
            // opens the marketplace screen where the game can be bought.
            Host.Print("marketplace shown: nothing bought");
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            return BeginShowStorageDeviceSelector(PlayerIndex.One, callback, state);
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult(state, true);
            result.Complete(StorageDevice.Default);
            if (callback != null) callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            StorageDevice device = Check(result).Value as StorageDevice;
            if (device == null) throw new ArgumentException("Not a storage device selector result.", "result");
            return device;
        }

        private static GuideResult Check(IAsyncResult result)
        {
            if (result == null) throw new ArgumentNullException("result");
            GuideResult r = result as GuideResult;
            if (r == null) throw new ArgumentException("Not a Guide result.", "result");
            // The real call blocks until the guide closes; here nothing could answer while waiting.
            if (!r.IsCompleted) throw new InvalidOperationException("The message box has not been answered yet.");
            return r;
        }

        // A command's key names while a box is visible: Up/Down move the focus, A picks, B cancels.
        internal static void TakeInput(IEnumerable<string> names, int frame)
        {
            foreach (string name in names)
            {
                if (box == null) return;
                switch (name)
                {
                    case "Up": case "Pad.DPadUp": box.Focus = Math.Max(0, box.Focus - 1); break;
                    case "Down": case "Pad.DPadDown": box.Focus = Math.Min(box.Buttons.Count - 1, box.Focus + 1); break;
                    case "A": case "Pad.A": Answer(box.Focus, frame); return;
                    case "B": case "Pad.B": Answer(null, frame); return;
                }
            }
        }

        private static void Answer(int? picked, int frame)
        {
            MessageBox answered = box;
            box = null;
            Host.PrintAt(frame, picked.HasValue ? "message box answered: " + picked.Value : "message box cancelled");
            answered.Result.Complete(picked);
            if (answered.Callback != null) answered.Callback(answered.Result);
        }

        private sealed class MessageBox
        {
            internal readonly string Title, Text;
            internal readonly List<string> Buttons;
            internal readonly AsyncCallback Callback;
            internal readonly GuideResult Result;
            internal int Focus;

            internal MessageBox(string title, string text, List<string> buttons, int focus, AsyncCallback callback, GuideResult result)
            {
                Title = title; Text = text; Buttons = buttons; Focus = focus; Callback = callback; Result = result;
            }

            internal string Describe()
            {
                List<string> shown = new List<string>();
                for (int i = 0; i < Buttons.Count; i++) shown.Add(i == Focus ? "[" + Buttons[i] + "]" : Buttons[i]);
                return "message box " + Host.Quote(Title) + ": " + Host.Quote(Text) + " buttons: " + string.Join(" | ", shown);
            }
        }
    }

    internal sealed class GuideResult : IAsyncResult
    {
        private ManualResetEvent wait;

        internal GuideResult(object state, bool synchronous) { AsyncState = state; CompletedSynchronously = synchronous; }

        internal object Value { get; private set; }
        public object AsyncState { get; private set; }
        public bool CompletedSynchronously { get; private set; }
        public bool IsCompleted { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                if (wait == null) wait = new ManualResetEvent(IsCompleted);
                return wait;
            }
        }

        internal void Complete(object value)
        {
            Value = value;
            IsCompleted = true;
            if (wait != null) wait.Set();
        }
    }

    public abstract class Gamer
    {
        internal Gamer(string gamertag) { Gamertag = gamertag; }

        public string Gamertag { get; private set; }

        // Built from $XNA_GAMERTAG on each access: one gamer at PlayerIndex.One, or none.
        public static SignedInGamerCollection SignedInGamers
        {
            get
            {
                List<SignedInGamer> gamers = new List<SignedInGamer>();
                string tag = Environment.GetEnvironmentVariable("XNA_GAMERTAG");
                if (!string.IsNullOrEmpty(tag)) gamers.Add(new SignedInGamer(tag, PlayerIndex.One));
                return new SignedInGamerCollection(gamers);
            }
        }

        public override string ToString() { return Gamertag; }
    }

    public sealed class SignedInGamer : Gamer
    {
        internal SignedInGamer(string gamertag, PlayerIndex playerIndex) : base(gamertag) { PlayerIndex = playerIndex; }

        public PlayerIndex PlayerIndex { get; private set; }
    }

    public sealed class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(IList<SignedInGamer> gamers) : base(gamers) { }
    }
}
