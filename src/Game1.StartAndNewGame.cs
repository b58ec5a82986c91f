/*
 * Sets up the game window, audio, menus and player profile, and resets the board for each new
 * deal. The constructor sizes the back buffer through ChangeRes and adds the gamer services
 * component. Once a gamer is signed in, EndStartScreen builds Player1 and GameOptions; on first
 * run it then calls EndSplash, which reads those options to load audio, decks and menu buttons.
 * NewGame copies the chosen game's rules from CurrentGame into fields, picks the screen layout,
 * clears the piles with ResetAllPiles and calls the deal routine that matches GameType. The order
 * matters: GameOptions must exist before EndSplash, and CurrentGame must exist before NewGame or
 * RearrangeMenu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace WinSolitaire
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Starting size only; the constructor's call to ChangeRes replaces both values with 960 x
        /// 720 or 1280 x 720.
        /// </summary>
        int preferredWindowWidth = 1024;
        int preferredWindowHeight = 576;
        bool enableDrawScaling = true;
        /// <summary>
        /// When true, EndSplash widens TableauCardSpacing from 18 to 22.
        /// </summary>
        Boolean IsXboxBuild = true;
        Vector2 WasteSeperator = Vector2.Zero;
        float ViewYMax = 30;
        Int32 MenuContraction = -1;
        Int32 MenuExpansion = -1;
        Int32 SplashTimer = -1;
        Int32 QuickClick = -1;
        DateTime WaitTimer = DateTime.Now.AddMonths(1);
        String WaitEvent = "none";
        Boolean ShowSplash = true;
        Boolean ShowStart = true;
        Boolean ShowProfilePage = true;
        /// <summary>
        /// Player1 is built with this count, and EndSplash clamps the game list start against it.
        /// </summary>
        Int32 NoOfGameTypes = 29; // Count of game types, indexes 0 to 28
        Int32 OptionsPageNum = 1;
        Int32 MaxOptionsPageNum = 7;
        String GameType = "none";
        String ProfileName = "none";
        String NewProfileString = "";
        Int32 KeyCursorTimer = 10;
        String KeyCursor = "|";
        Int32 MedalTicker = -1;
        Int32 NewLBPos = -1;
        /// <summary>
        /// EndSplash replaces this with GameOptions.GamePadSpeed and falls back to 15 when the
        /// saved value is below 5.
        /// </summary>
        Single CurSpeed = 15;
        Single MCardSpeed = 20;
        Int32 WinnerTimer = -1;
        Int32 StatsPageNum = 1;
        String GameSel = "Klondike";
        Int32 ReserveNumber = -1;
        /// <summary>
        /// These rule fields hold defaults only; NewGame overwrites each of them from CurrentGame
        /// for the chosen game type.
        /// </summary>
        String StackingRule = "OrderOppColour"; // or OrderBlank or KingBlank or NoStack
        String SpaceRule = "King"; // or "Any" or "NoSpace"
        String MoveRule = "Any"; // or "OneCardOnly"
        String FoundationRule = "NormalSuit"; //  or "OpenPlacing"
        String DeckType = "Single"; // or "Double"
        Int32 TableauPositions = 8;
        Int32 FoundationPositions = 4;
        Int32 StockTurnsAllowed = -1; // - 1 is unlimited, Batsford only allows once!

        // Bools that state whether data within event handles is allowed for specific controller
        Boolean AllowBack = true;
        /// <summary>
        /// NewGame sets these three to true for every deal, then clears them for the Memory, Memory
        /// Hard and Ace to King games.
        /// </summary>
        Boolean AllowYBtn = true;
        Boolean AllowBBtn = true;
        Boolean AllowRShoulder = true;
        /// <summary>
        /// RearrangeMenu sets this from CurrentGame.GetAllowAutoMode on each new game.
        /// </summary>
        Boolean AllowAutoMode = true;

        // Memory game
        Int32 NumOfCards = 20;
        Int32 Spin1CardNum = -1;
        Int32 Spin2CardNum = -1;

        //for keeping track of time scrolled and whether in we are supposed to be scrolling
        Int32 TableauCardSpacing = 18; // (25)
        Int32 LShoulderHold = -1;
        Int32 RShoulderHold = -1;
        Int32 DblClickTimer = -1;

        private String MPile = "none"; // Used for moving cards
        private String M2Pile = "none"; // Used for moving cards
        private Random rand = new Random();
        /// <summary>
        /// EndSplash uses these two sizes for the lengths of the M1Deck and M2Deck arrays.
        /// </summary>
        private Int32 M1DeckSize = 30;
        private Int32 M2DeckSize = 30;
        private DateTime HoldTimer = DateTime.Now.AddDays(1);

        //If GTStatus is equal to "Stopped" there is nothing timed
        //If GTStatus is equal to "Start" then it has been reset and is 00:00:00
        //If GTStatus is equal to "Running" then it is currently keeping time
        //If GTStatus is equal to "Paused" then is is keeping time but is paused so time in storage remains
        private String GTStatus = "Stopped"; // ie "Stopped", "Start", "Running", "Paused", "Stopping"

        /// <summary>
        /// NewGame resets this to "Position1" for every game that deals onto the tableau.
        /// </summary>
        private String NoCursLoc = "Position1"; // String that shows under which Card the Cursor hovers over when GameOptions.Mouse2 is false
        // NoCursLoc is expected to equal one of the following Position1 through Position13, Waste, Foundation1 - 8, Storage1 - 4, Reserve, Stock
        // NoCursLvl 1 equals tab navigation, 2 is gameboard navigation & >2 is menu
        private Int32 NoCursLvl = 2;
        private Int32 DPadSensitivty = 10; // 5 to 15

        /// <summary>
        /// EndStartScreen sets this to 11 on first run, just before it opens the game selection.
        /// </summary>
        Int32 SnapMenuIndex = 5;

        int FTransferCounter = -1;
        int FoundationToTransfer = -1;
        /// <summary>
        /// Both volumes are replaced by the saved GameOptions values in EndSplash.
        /// </summary>
        float FXVolume = 0.5F;
        float MusicVolume = 0.3F;
        /// <summary>
        /// NewGame sets this to "Ace" at the start of every game.
        /// </summary>
        String F1Rule = "AscOrderSuit";
        /// <summary>
        /// ResetAllPiles sets all eight foundation suits back to "none" for each deal.
        /// </summary>
        String F1Suit = "none";
        String F2Suit = "none";
        String F3Suit = "none";
        String F4Suit = "none";
        String F5Suit = "none";
        String F6Suit = "none";
        String F7Suit = "none";
        String F8Suit = "none";
        String debugWhereIsCursor = "";
        Int32 debugWICIndex = -1;
        Microsoft.Xna.Framework.Graphics.Color DebugColor = Microsoft.Xna.Framework.Graphics.Color.Black;
        /// <summary>
        /// The GraphicsDeviceManager must be created before ChangeRes runs, because ChangeRes
        /// writes its back buffer size and applies it.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            ChangeRes();
            content = new ContentManager(Services);
            Components.Add(new GamerServicesComponent(this));
            Exiting += new EventHandler(Game1_Exiting);
        }
        /// <summary>
        /// Picks 960 x 720 for standard screens or 1280 x 720 for widescreen, applies that size to
        /// the back buffer and copies it into VPW and VPH. The height is 720 in both cases, so only
        /// the width changes. It runs once from the constructor and again from EndSplash, after the
        /// saved widescreen setting has been read.
        /// </summary>
        private void ChangeRes()
        {
            if (!enableWidescreen)
            {
                preferredWindowWidth = 960;
                preferredWindowHeight = 720;
            }
            else
            {
                preferredWindowWidth = 1280;
                preferredWindowHeight = 720;
            }
            graphics.PreferredBackBufferWidth = preferredWindowWidth;
            graphics.PreferredBackBufferHeight = preferredWindowHeight;
            graphics.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(PreparingDeviceSettings);
            graphics.ApplyChanges();
            VPW = preferredWindowWidth;
            VPH = preferredWindowHeight;
        }
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Briefly show splash screen
            SplashTimer = 0;

            // Game.Initialize initializes the registered components, including the gamer services
            // component, and then calls LoadContent.
            base.Initialize();
        }

        /// <summary>
        /// Runs only from EndStartScreen on first run, after Player1 and GameOptions exist. It
        /// creates CurrentGame, closes every page, restores the last game and screen options, then
        /// loads audio, decks and menu buttons.
        /// </summary>
        private void EndSplash()
        {
            // NewGame and RearrangeMenu read their rules from this object, so it must be created
            // before either of them runs.
            CurrentGame = new CurGame(device);
            ShowAboutPage = false;
            ShowBuyItPage = false;
            ShowLeaderboard = false;
            ShowOptionsPage = false;
            ShowProfilePage = false;
            ShowRadMenu = false;
            ShowRulesPage = false;
            ShowStatistics = false;
            CardBackSelect();
            BackgroundSelect();
            // A saved value that is null or empty falls back to Klondike.
            GameSel = GameOptions.LastGamePlayed;
            if ((GameSel == "") || (GameSel == null))
            {
                GameSel = "Klondike";
            }
            // Start the game list four entries above the saved game, so the saved game shows a few
            // rows into the visible list. Then clamp the value to the range 0 to NoOfGameTypes -
            // 10. With NoOfGameTypes at 29, a game at index 2 gives -2 and becomes 0, and a game
            // at index 28 gives 24 and becomes 19.
            GameSelIndex = CurrentGame.GetIndex(GameSel) - 4;
            // For example, Klondike at index 0 gives -4, which is raised to 0 here.
            if (GameSelIndex < 0)
            {
                GameSelIndex = 0;
            }
            // NoOfGameTypes is the count, so the 10 rows starting at NoOfGameTypes - 10 end
            // at the last game.
            if (GameSelIndex > NoOfGameTypes - 10)
            {
                GameSelIndex = NoOfGameTypes - 10;
            }
            // Defaults Widescreen to the adapter's setting on first run
            if (GameOptions.FirstTime)
            {
                // Only the first run takes the adapter's aspect ratio; on later runs the saved
                // UseWidescreen value is kept.
                if (GraphicsAdapter.DefaultAdapter.IsWideScreen)
                {
                    GameOptions.UseWidescreen = true;
                }
                else
                {
                    GameOptions.UseWidescreen = false;
                }
            }
            enableWidescreen = GameOptions.UseWidescreen;
            // Applies the saved widescreen choice to the back buffer, which may change the width
            // set by the constructor.
            ChangeRes();
            CurSpeed = GameOptions.GamePadSpeed;
            // Saved speeds below 5, including 0, become 15; for example 3 becomes 15 and 5 stays
            // 5. No upper limit is applied.
            if (CurSpeed < 5) { CurSpeed = 15; }
            FXVolume = GameOptions.FXVolume;
            MusicVolume = GameOptions.MusicVolume;
            // NewGame consults this saved preference when the chosen game does not force
            // widescreen.
            preferWidescreen = enableWidescreen;
            // Scale stuff for non - 720p screens such as 480i
            ScaleRatio = preferredWindowHeight / (float)FixedDrawingHeight;

            // The XACT audio engine is created from its settings file first, because the sound and
            // wave banks are both built against it.
            audioengine = new AudioEngine("Audio\\WinSol.xgs");
            FXBank = new SoundBank(audioengine, "Audio\\Winsol SoundB.xsb");
            FXWaves = new WaveBank(audioengine, "Audio\\WinSol WaveB.xwb");
            AudioFX = audioengine.GetCategory("Default");
            // Ten parallel slots: one time and one cue name for each slot.
            SoundTimeStore = new DateTime[10];
            SoundCueStore = new string[10];
            GetMediaLibrary();
            if (IsXboxBuild == true) { TableauCardSpacing = 22; }
            // Every slot starts a month ahead with cue "none".
            for (int a = 0; a < SoundTimeStore.GetLength(0); a++)
            {
                SoundTimeStore[a] = DateTime.Now.AddMonths(1);
                SoundCueStore[a] = "none";
            }
            // Each array is 30 entries long, from M1DeckSize and M2DeckSize.
            M1Deck = new MovingCard[M1DeckSize];
            M2Deck = new MovingCard[M2DeckSize];
            SetupDeck();
            SetupBlankCard();
            GameWon = false;
            SetupMenuBtns();
            GamePaused = false;
            // The cursor starts at (300, 300) in drawing units; EndStartScreen later scales this
            // point by ScaleRatio to place the mouse.
            Cursor.X = 300;
            Cursor.Y = 300;
        }
        /// <summary>
        /// DueTo is "FirstTime" for the first sign-in, which also runs EndSplash and opens the game
        /// selection, or "SignIn" for a later sign-in, which only re-selects the background.
        /// Without a signed-in gamer it reopens the start screen and returns.
        /// </summary>
        private void EndStartScreen(String DueTo)
        {
            // Copies PIndex into gamerIndex for each of the four controllers; any other value
            // leaves PlayerIndex.One.
            PlayerIndex gamerIndex = PlayerIndex.One;
            if (PIndex == PlayerIndex.One)
            {
                gamerIndex = PlayerIndex.One;
            }
            if (PIndex == PlayerIndex.Two)
            {
                gamerIndex = PlayerIndex.Two;
            }
            if (PIndex == PlayerIndex.Three)
            {
                gamerIndex = PlayerIndex.Three;
            }
            if (PIndex == PlayerIndex.Four)
            {
                gamerIndex = PlayerIndex.Four;
            }
            // Making sure player has signed in
            SignedInGamer signedInGamer = Gamer.SignedInGamers[gamerIndex];

            // No gamer on this controller: the start screen stays up and the sign-in guide opens
            // with one pane and offline profiles allowed. Nothing is created.
            if (signedInGamer == null)
            {
                ShowStart = true;
                Guide.ShowSignIn(1, false);
                return;
            }
            else
            {
                if (Gamer.SignedInGamers.Count >= 1)
                {
                    ProfileName = Gamer.SignedInGamers[gamerIndex].Gamertag;
                }
                else
                {
                    return;
                }
            }
            ShowProfilePage = false;
            // Player1 must exist before Options, which is keyed by Player1.Name; EndSplash then
            // reads the resulting GameOptions.
            Player1 = new Player(ProfileName, NoOfGameTypes, device);
            GameOptions = new Options(device, Player1.Name);
            // The sign-in and sign-out events are static, so they are hooked only on the first
            // run; hooking them on every sign-in would run each handler more than once.
            if (DueTo == "FirstTime")
            {
                Microsoft.Xna.Framework.GamerServices.SignedInGamer.SignedIn += new EventHandler<Microsoft.Xna.Framework.GamerServices.SignedInEventArgs>(SignedInGamer_SignedIn);
                Microsoft.Xna.Framework.GamerServices.SignedInGamer.SignedOut += new EventHandler<Microsoft.Xna.Framework.GamerServices.SignedOutEventArgs>(SignedInGamer_SignedOut);
            }
            if (DueTo == "FirstTime")
            {
                EndSplash();
            }
            // GameOptions has just been rebuilt for the new profile, and only the background is
            // chosen again; the audio, decks and menus from the first run are kept.
            if (DueTo == "SignIn")
            {
                BackgroundSelect();
            }
            if (DueTo == "FirstTime")
            {
                // Start at the game selection
                ShowGameSel = true;
                // Opens the game selection with snap index 11 and moves the mouse to the cursor
                // point in back-buffer pixels; at a ScaleRatio of 1.0 that is (300, 300).
                SnapMenuIndex = 11;
                SnapGameSel(0);
                Microsoft.Xna.Framework.Input.Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));

            }
        }
        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
        }
        /// <summary>
        /// Only a sign-out on the controller in PIndex returns to the start screen; sign-outs on
        /// other controllers are ignored.
        /// </summary>
        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            if (e.Gamer.PlayerIndex == PIndex)
            {
                ShowStart = true;
            }
        }
        /// <summary>
        /// Allocates empty ten-entry parallel arrays for the high score list and sets LoadRequest;
        /// it does not read any scores itself.
        /// </summary>
        private void PopHighScores()
        {
            LBStorage HLP = new LBStorage();
            HighScoreList = new SaveLB();
            HighScoreList.Date = new DateTime[10];
            HighScoreList.HiScore = new Int32[10];
            HighScoreList.HMSTime = new String[10];
            HighScoreList.Name = new String[10];
           LoadRequest = true;
        }
        /// <summary>
        /// Builds each menu button from its up and down textures, plus a Loc at the top-left corner
        /// and an Extent at the bottom-right corner, not a size. In the widescreen layout the
        /// buttons start at x 160 and each is 78 wide; for example BtnNewGame runs from 160 to 238.
        /// </summary>
        private void SetupMenuBtns()
        {
            BtnNewGame = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnNewGame"), content.Load<Texture2D>("MenuImages/BtnNewDown"), new Vector2(160, 0), new Vector2(238, 30));
            BtnGameType = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnGameType"), content.Load<Texture2D>("MenuImages/BtnGameTypeDown"), new Vector2(238, 0), new Vector2(316, 30));
            BtnPause = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnPause"), content.Load<Texture2D>("MenuImages/BtnPauseDown"), new Vector2(316, 0), new Vector2(394, 30));
            BtnRules = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnRules"), content.Load<Texture2D>("MenuImages/BtnRulesDown"), new Vector2(394, 0), new Vector2(472, 30));
            BtnStats = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnStats"), content.Load<Texture2D>("MenuImages/BtnStatsDown"), new Vector2(472, 0), new Vector2(550, 30));
            BtnOptions = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnOptions"), content.Load<Texture2D>("MenuImages/BtnOptionsDown"), new Vector2(550, 0), new Vector2(628, 30));
            BtnAuto = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnAuto"), content.Load<Texture2D>("MenuImages/BtnAuto Down"), new Vector2(628, 0), new Vector2(706, 30));
            BtnBack = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnBack"), content.Load<Texture2D>("MenuImages/BtnBack Down"), new Vector2(706, 0), new Vector2(785, 30));
            BtnBar = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnBar1"), content.Load<Texture2D>("MenuImages/BtnBar"), new Vector2(0, 0), new Vector2(1280, 30));
            BtnAbout = new MenuBtn(content.Load<Texture2D>("MenuImages/BtnAbout"), content.Load<Texture2D>("MenuImages/BtnAbout Down"), new Vector2(806, 0), new Vector2(915, 30));
            // The standard-screen layout moves every button 160 to the left, so the row starts at
            // x 0; BtnBar becomes -160 to 1120, which keeps its 1280 width.
            if (enableWidescreen == false)
            {
                BtnNewGame.Loc = new Vector2(0, 0); BtnNewGame.Extent = new Vector2(78, 30);
                BtnGameType.Loc = new Vector2(78, 0); BtnGameType.Extent = new Vector2(156, 30);
                BtnPause.Loc = new Vector2(156, 0); BtnPause.Extent = new Vector2(234, 30);
                BtnRules.Loc = new Vector2(234, 0); BtnRules.Extent = new Vector2(312, 30);
                BtnStats.Loc = new Vector2(312, 0); BtnStats.Extent = new Vector2(390, 30);
                BtnOptions.Loc = new Vector2(390, 0); BtnOptions.Extent = new Vector2(468, 30);
                BtnAuto.Loc = new Vector2(468, 0); BtnAuto.Extent = new Vector2(546, 30);
                BtnBack.Loc = new Vector2(546, 0); BtnBack.Extent = new Vector2(624, 30);
                BtnBar.Loc = new Vector2(-160, 0); BtnBar.Extent = new Vector2(1120, 30);
                BtnAbout.Loc = new Vector2(646, 0); BtnAbout.Extent = new Vector2(755, 30);
            }
        }
        /// <summary>
        /// Shows or hides the Auto and Back buttons for the current game and packs the visible ones
        /// into the slots after Options. NewGame calls it after the rules are loaded, because
        /// FoundationRule decides whether auto mode is forced on.
        /// </summary>
        private void RearrangeMenu()
        {
            BtnBack.Visible = true;
            // The Auto button state is read only after this reset, so DisableAutoAtEnd also turns
            // off the state kept in AutoStore.
            if (GameOptions.DisableAutoAtEnd == true) { BtnAuto.Down = false; AutoMode = false; }
            Boolean AutoStore = BtnAuto.Down;
            AllowAutoMode = CurrentGame.GetAllowAutoMode();
            if (AllowAutoMode == true)
            {
                BtnAuto.Visible = true;
                AutoMode = AutoStore;
            }
            else
            {
                BtnAuto.Visible = false;
                AutoMode = false;
            }
            // With full-suit foundations, auto mode is forced on and the button is hidden. This
            // overrides DisableAutoAtEnd for this game only; the player's choice stays in BtnAuto.
            if (FoundationRule == "FullSuit") { BtnAuto.Visible = false; AutoMode = true; }
            if (CurrentGame.AllowBack() == true)
            {
                AllowBack = true;
                BtnBack.Visible = true;
            }
            else
            {
                AllowBack = false;
                BtnBack.Visible = false;
            }
            // With both buttons visible in widescreen, Auto takes 628 to 706 and Back takes 706 to
            // 784.
            if ((BtnBack.Visible == true) && (BtnAuto.Visible == true))
            {
                if (enableWidescreen == true)
                {
                    BtnAuto.Loc = new Vector2(628, 0); BtnAuto.Extent = new Vector2(706, 30);
                    BtnBack.Loc = new Vector2(706, 0); BtnBack.Extent = new Vector2(784, 30);
                }
                else
                {
                    BtnAuto.Loc = new Vector2(468, 0); BtnAuto.Extent = new Vector2(546, 30);
                    BtnBack.Loc = new Vector2(546, 0); BtnBack.Extent = new Vector2(624, 30);
                }
            }
            // When Back is the only one shown, it moves into Auto's slot, for example 628 to 706
            // in widescreen. When neither is shown, no position changes.
            if ((BtnBack.Visible == true) && (BtnAuto.Visible == false))
            {
                if (enableWidescreen == true)
                {
                    BtnBack.Loc = new Vector2(628, 0); BtnBack.Extent = new Vector2(706, 30);
                }
                else
                {
                    BtnBack.Loc = new Vector2(468, 0); BtnBack.Extent = new Vector2(546, 30);
                }
            }
            if ((BtnBack.Visible == false) && (BtnAuto.Visible == true))
            {
                if (enableWidescreen == true)
                {
                    BtnAuto.Loc = new Vector2(628, 0); BtnAuto.Extent = new Vector2(706, 30);
                }
                else
                {
                    BtnAuto.Loc = new Vector2(468, 0); BtnAuto.Extent = new Vector2(546, 30);
                }
            }
        }
        /// <summary>
        /// Starts a new game of type GameType. It resets the pause state and the timer, copies the
        /// rules from CurrentGame, chooses the layout, rebuilds the deck and the menu, then either
        /// sets up memory cards or clears, shuffles and deals the piles.
        /// </summary>
        private void NewGame()
        {
            GamePaused = false;
            BtnPause.Down = false;
            BtnPause.Pressed = false;
            ShowLeaderboard = false;
            // "Start" marks the timer as reset to zero, as described in the GTStatus notes.
            GTStatus = "Start";
            GTCurrent = TimeSpan.Zero;
            RulesScrollNum = 0;
            F1Rule = "Ace";
            ViewY = 0;
            ViewYMax = 0;
            // GameType is passed to CurrentGame before the rule getters below it, none of which
            // takes an argument.
            CurrentGame.GameType = GameType;
            ReserveSize = CurrentGame.GetReserveSize();
            MoveRule = CurrentGame.GetMoveRule();
            FoundationRule = CurrentGame.GetFoundationRule();
            StockTurnsAllowed = CurrentGame.GetStockTurns();
            StoragePositions = CurrentGame.GetStoragePositions();
            FoundationPositions = CurrentGame.GetFoundationPositions();
            SpaceRule = CurrentGame.GetSpaceRule();
            TableauPositions = CurrentGame.GetTableauPositions();
            StackingRule = CurrentGame.GetStackingRule();
            DeckType = CurrentGame.GetDeckType();
            // A game that forces widescreen ignores the player's preference; otherwise
            // preferWidescreen decides the layout.
            if (CurrentGame.ForceWidescreen() == true)
            {
                GoWidescreen();
            }
            else
            {
                if (preferWidescreen == true)
                {
                    GoWidescreen();
                }
                else { GoStandardscreen(); }
            }
            StorageUsed = 0;
            StockCounter = 0;
            SetupDeck();
            GameWon = false;
            // The played count goes up when a game is dealt, not when it ends.
            Player1.IncreasePlayed();
            BackIndex = 0;
            PopHighScores();
            RearrangeMenu();
            AllowBBtn = true;
            AllowRShoulder = true;
            AllowYBtn = true;
            // EndSplash restores this saved value as the starting game selection on the next
            // launch.
            GameOptions.LastGamePlayed = GameType;
            // The memory games turn off the B, Y and right shoulder actions and start cursor
            // navigation at level 1. Memory uses 20 cards, giving 10 pairs and a starting score of
            // 110.
            if (GameType == "Memory")
            {
                AllowBBtn = false;
                AllowRShoulder = false;
                AllowYBtn = false;
                NumOfCards = 20;
                GameScore = 110;
                PairsLeft = NumOfCards / 2;
                SetupMemCards();
                if (enableWidescreen == true) { WidescreenShift(); }
                NoCursLvl = 1;
                NoCursYLoc = 1;
            }
            else if (GameType == "Memory Hard")
            {
                AllowBBtn = false;
                AllowRShoulder = false;
                AllowYBtn = false;
                // 32 cards give 16 pairs and a starting score of 116.
                NumOfCards = 32;
                GameScore = 116;
                PairsLeft = NumOfCards / 2;
                SetupMemCards();
                if (enableWidescreen == true) { WidescreenShift(); }
                NoCursLvl = 1;
                NoCursYLoc = 1;
            }
            else if (GameType == "Ace to King")
            {
                AllowBBtn = false;
                AllowRShoulder = false;
                AllowYBtn = false;
                // Here PairsLeft equals the card count, 13, rather than half of it.
                NumOfCards = 13;
                GameScore = 100;
                PairsLeft = NumOfCards;
                SetupMemCards();
                if (enableWidescreen == true) { WidescreenShift(); }
                NoCursLvl = 1;
                NoCursYLoc = 1;
            }
            else
            {
                // Fresh arrays for each deal; BackIndex was already set to 0 above.
                BackStore = new String[3, 700];
                BackNumStore = new Int32[700];
                // Piles must be cleared before the shuffle and the deal. ResetAllPiles also relies
                // on StoragePositions, which was set from CurrentGame above.
                ResetAllPiles();
                Shuffle();
                WasteSeperator = Vector2.Zero;
                // Each name is tested on its own, and several names share one deal routine. A
                // GameType that matches none of them leaves the piles empty after the shuffle.
                if (GameType == "Klondike") { KlondikeDeal(); }
                if (GameType == "Spiderette") { KlondikeDeal(); }
                if (GameType == "Klondike by Threes") { KlondikeDeal(); }
                if (GameType == "Batsford") { BatsfordDeal(); }
                if (GameType == "Legion") { LegionDeal(); }
                if (GameType == "Board") { BoardDeal(); }
                if (GameType == "FreeCell") { FreecellDeal(); }
                if ((GameType == "Spider") || (GameType == "Spider One Suit") || (GameType == "Spider Two Suit")) { SpiderDeal(); }
                if (GameType == "Stonewall") { StonewallDeal(); }
                if ((GameType == "Canfield") || (GameType == "Rainbow")) { CanfieldDeal(); }
                if (GameType == "Whitehead") { WhiteheadDeal(); }
                if (GameType == "Easthaven") { EasthavenDeal(); }
                if (GameType == "Maria") { MariaDeal(); }
                if ((GameType == "Osmosis") || (GameType == "Peek")) { OsmosisDeal(); }
                if (GameType == "King Albert") { KingAlbertDeal(); }
                if ((GameType == "Forty Thieves") || (GameType == "Joker Forty Thieves")){ FortyThievesDeal(); }
                if (GameType == "Beleaguered Castle") { BeleagueredCastleDeal(); }
                if (GameType == "Mrs Mop") { MrsMopDeal(); }
                if (GameType == "Streets and Alleys") { StreetsAndAlleysDeal(); }
                if (GameType == "Yukon") { YukonDeal(); }
                if (GameType == "Scorpion") { ScorpionDeal(); }

                YShifting();

                GameScore = CurrentGame.StartScore();
                if (enableWidescreen == true)
                {

                    WidescreenShift();
                }
                // The cursor starts on Position1 at its top card, with NoCursYLoc set to that
                // pile's card count, and at level 2, gameboard navigation.
                NoCursLoc = "Position1";
                NoCursYLoc = Position1.TotalCards;
                UpdateNoCurX(ref Position1);
                NoCursLvl = 2;
                Microsoft.Xna.Framework.Input.Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
            }
        }
        /// <summary>
        /// Names and clears all thirteen tableau positions, the reserve, the stock, the waste and
        /// all eight foundations for every game type. Only the first StoragePositions storage piles
        /// are cleared; for example, with 2, Storage3 and Storage4 are named but keep their
        /// previous contents.
        /// </summary>
        private void ResetAllPiles()
        {
            Position1.Name = "Position1"; Position2.Name = "Position2"; Position3.Name = "Position3";
            Position4.Name = "Position4"; Position5.Name = "Position5"; Position6.Name = "Position6";
            Position7.Name = "Position7"; Position8.Name = "Position8"; Position9.Name = "Position9";
            Position10.Name = "Position10"; Position11.Name = "Position11"; Position12.Name = "Position12";
            Position13.Name = "Position13";
            ResetCardPile(ref Position1); ResetCardPile(ref Position2); ResetCardPile(ref Position3);
            ResetCardPile(ref Position4); ResetCardPile(ref Position5); ResetCardPile(ref Position6);
            ResetCardPile(ref Position7); ResetCardPile(ref Position8); ResetCardPile(ref Position9);
            ResetCardPile(ref Position10); ResetCardPile(ref Position11); ResetCardPile(ref Position12);
            ResetCardPile(ref Position13);
            Reserve.Name = "Reserve";
            ResetCardPile(ref Reserve);
            Waste.Name = "Waste";
            Stock.Name = "Stock";
            ResetCardPile(ref Stock); ResetCardPile(ref Waste);
            // The stock and the waste get 105 slots instead of 52, so they can hold two full packs
            // and a joker.
            Stock.PackOrder = new String[105];
            Stock.PackStatus = new Int32[105];
            Waste.PackOrder = new String[105];
            Waste.PackStatus = new Int32[105];
            F1Pile.Name = "F1Pile"; F2Pile.Name = "F2Pile"; F3Pile.Name = "F3Pile";
            F4Pile.Name = "F4Pile"; F5Pile.Name = "F5Pile"; F6Pile.Name = "F6Pile";
            F7Pile.Name = "F7Pile"; F8Pile.Name = "F8Pile";
            ResetCardPile(ref F1Pile); ResetCardPile(ref F2Pile); ResetCardPile(ref F3Pile);
            ResetCardPile(ref F4Pile); ResetCardPile(ref F5Pile); ResetCardPile(ref F6Pile);
            ResetCardPile(ref F7Pile); ResetCardPile(ref F8Pile);
            F1Suit = "none"; F2Suit = "none"; F3Suit = "none";
            F4Suit = "none"; F5Suit = "none"; F6Suit = "none";
            F7Suit = "none"; F8Suit = "none";
            // Every foundation base is set back to 1 for each deal.
            F1Base = 1; F2Base = 1; F3Base = 1;
            F4Base = 1; F5Base = 1; F6Base = 1;
            F7Base = 1; F8Base = 1;
            Storage1.Name = "Storage1"; Storage2.Name = "Storage2";
            Storage3.Name = "Storage3"; Storage4.Name = "Storage4";
            if (StoragePositions >= 1) { ResetCardPile(ref Storage1); }
            if (StoragePositions >= 2) { ResetCardPile(ref Storage2); }
            if (StoragePositions >= 3) { ResetCardPile(ref Storage3); }
            if (StoragePositions >= 4) { ResetCardPile(ref Storage4); }
        }
        /// <summary>
        /// Takes the pile by ref so that the caller's own field is updated. It gives the pile fresh
        /// 52-slot arrays, sets the base and top cards to BlankCard, clears the selection and sets
        /// the count to 0.
        /// </summary>
        private void ResetCardPile(ref CardPile myPile)
        {
            myPile.BaseCard = BlankCard;
            myPile.PackOrder = new String[52];
            myPile.PackStatus = new Int32[52];
            myPile.Selected = false;
            myPile.TopCard = BlankCard;
            myPile.TotalCards = 0;
        }
    }
}
