// Stand-in for XNA Framework 3.1: gamer services and the Guide. One gamer is signed in on pad
// One, with the gamertag from the environment variable XNA_GAMERTAG (default: the user name), and
// may purchase content. The storage selector completes at once with the one storage device. The
// on-screen keyboard stays open (Guide.IsVisible) until the input driver's `text` command answers
// it. Answers reach the game's callbacks from the game loop, before the next Update. The game is
// in trial mode unless a test sets Guide.SimulateTrialMode to false; the marketplace prints
// `marketplace` and sells nothing.

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum GamerPresenceMode
    {
        None,
        AtMenu,
        Paused
    }

    public sealed class GamerPresence
    {
        internal GamerPresence()
        {
        }

        public GamerPresenceMode PresenceMode { get; set; }
    }

    public sealed class GamerPrivileges
    {
        internal GamerPrivileges()
        {
        }

        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }

    public abstract class Gamer
    {
        private static SignedInGamerCollection signedInGamers;
        private readonly string gamertag;

        internal Gamer(string gamertag)
        {
            this.gamertag = gamertag;
        }

        public string Gamertag
        {
            get { return gamertag; }
        }

        public static SignedInGamerCollection SignedInGamers
        {
            get
            {
                if (signedInGamers == null)
                {
                    signedInGamers = SignIn();
                }
                return signedInGamers;
            }
        }

        /// <summary>
        /// Signs the one gamer in afresh on pad One, with no sign-in handlers attached.
        /// </summary>
        internal static void Reset()
        {
            signedInGamers = SignIn();
            SignedInGamer.ClearEvents();
        }

        private static SignedInGamerCollection SignIn()
        {
            string gamertag = Environment.GetEnvironmentVariable("XNA_GAMERTAG");
            if (string.IsNullOrEmpty(gamertag))
            {
                gamertag = Environment.UserName;
            }
            return new SignedInGamerCollection(new List<SignedInGamer> { new SignedInGamer(gamertag, PlayerIndex.One) });
        }
    }

    public sealed class SignedInGamer : Gamer
    {
        private readonly PlayerIndex playerIndex;
        private readonly GamerPresence presence = new GamerPresence();
        private readonly GamerPrivileges privileges = new GamerPrivileges();

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex) : base(gamertag)
        {
            this.playerIndex = playerIndex;
        }

        // Nothing signs the gamer in or out, so these are never raised.
#pragma warning disable CS0414
        public static event EventHandler<SignedInEventArgs> SignedIn;

        public static event EventHandler<SignedOutEventArgs> SignedOut;
#pragma warning restore CS0414

        public PlayerIndex PlayerIndex { get { return playerIndex; } }

        public GamerPresence Presence { get { return presence; } }

        public GamerPrivileges Privileges { get { return privileges; } }

        internal static void ClearEvents()
        {
            SignedIn = null;
            SignedOut = null;
        }
    }

    public sealed class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(IList<SignedInGamer> gamers) : base(gamers)
        {
        }

        /// <summary>
        /// The gamer signed in on that pad, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in this)
                {
                    if (gamer.PlayerIndex == index)
                    {
                        return gamer;
                    }
                }
                return null;
            }
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        private readonly SignedInGamer gamer;

        public SignedInEventArgs(SignedInGamer gamer)
        {
            this.gamer = gamer;
        }

        public SignedInGamer Gamer { get { return gamer; } }
    }

    public class SignedOutEventArgs : EventArgs
    {
        private readonly SignedInGamer gamer;

        public SignedOutEventArgs(SignedInGamer gamer)
        {
            this.gamer = gamer;
        }

        public SignedInGamer Gamer { get { return gamer; } }
    }

    /// <summary>
    /// Gamers are always signed in, so the component has nothing to start.
    /// </summary>
    public class GamerServicesComponent : IGameComponent
    {
        public GamerServicesComponent(Game game)
        {
        }

        public void Initialize()
        {
        }
    }

    /// <summary>
    /// The answer of a Guide dialog.
    /// </summary>
    internal sealed class GuideResult : IAsyncResult
    {
        private readonly ManualResetEvent done = new ManualResetEvent(false);

        internal GuideResult(AsyncCallback callback, object state)
        {
            Callback = callback;
            AsyncState = state;
        }

        internal readonly AsyncCallback Callback;
        internal StorageDevice Device;
        internal string Text;

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return done; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get; private set; }

        internal void Complete()
        {
            IsCompleted = true;
            done.Set();
        }
    }

    public static class Guide
    {
        private static readonly StorageDevice storageDevice = new StorageDevice();
        private static readonly List<GuideResult> answered = new List<GuideResult>();
        private static GuideResult keyboard;

        /// <summary>
        /// True (the default) keeps the game in trial mode; only a test sets it to false.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// True while the on-screen keyboard waits for its answer.
        /// </summary>
        public static bool IsVisible
        {
            get { return keyboard != null; }
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult(callback, state);
            result.Device = storageDevice;
            Answer(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((GuideResult)result).Device;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            keyboard = new GuideResult(callback, state);
            return keyboard;
        }

        /// <summary>
        /// The words typed, or null when the keyboard was cancelled.
        /// </summary>
        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((GuideResult)result).Text;
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            InputDriver.Print("marketplace");
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        /// <summary>
        /// Answers the open on-screen keyboard with the words typed (null cancels it). Returns
        /// false when no keyboard is open.
        /// </summary>
        internal static bool TypeKeyboardInput(string text)
        {
            if (keyboard == null)
            {
                return false;
            }
            GuideResult result = keyboard;
            keyboard = null;
            result.Text = text;
            Answer(result);
            return true;
        }

        /// <summary>
        /// Called by the game loop before Update: hands the answers to the game's callbacks.
        /// </summary>
        internal static void RunCallbacks()
        {
            GuideResult[] results = answered.ToArray();
            answered.Clear();
            foreach (GuideResult result in results)
            {
                result.Callback(result);
            }
        }

        internal static void Reset()
        {
            answered.Clear();
            keyboard = null;
        }

        private static void Answer(GuideResult result)
        {
            result.Complete();
            if (result.Callback != null)
            {
                answered.Add(result);
            }
        }
    }
}
