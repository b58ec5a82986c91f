/*
 * Holds the game's shared field state and builds the boards for the Memory, Memory Hard and Ace to
 * King modes, the 53-card deck prototype, and the callbacks for storage and profile-name input.
 * SetupMemCards drives board setup: it places cards with GetA2KCardPos or GetMemCardPos, then
 * assigns faces through OrganiseA2K, which shuffles the thirteen spades, or through OrganisePairs.
 * OrganisePairs draws one-based pair numbers from GenPairNum and applies them with SetPairNum, and
 * the two share the NumUsed table. Faces are read from Deck's card textures, so those textures
 * must be in place before a board is built. GetDevice and CheckName finish Guide dialogs, and
 * SetNewPlayer combines the device and the name they produce into a Player.
 */
namespace WinSolitaire
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;
    using Microsoft.Xna.Framework.Media;
    using ModelViewer;

    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private const float RotSpeed = 0.09f;
        /// <summary>
        /// A fixed drawing size of 1280 by 720, which is a 16:9 frame.
        /// </summary>
        private const int FixedDrawingWidth = 1280;
        private const int FixedDrawingHeight = 720;
        private const int TopLineY = 45;
        private bool UseHD;
        private System.DateTime SongTimer;
        private int MusicLibrayAlbum;
        private bool SplashMusicisStarted;
        private Microsoft.Xna.Framework.Media.MediaLibrary sampleMediaLibrary;
        private bool ShowTitleSafeArea;
        private bool ShowBuyItPage;
        private bool AllowTableauRClick;
        private Microsoft.Xna.Framework.Audio.AudioEngine audioengine;
        private Microsoft.Xna.Framework.Audio.SoundBank FXBank;
        private Microsoft.Xna.Framework.Audio.WaveBank FXWaves;
        private int F1Base;
        private int F2Base;
        private int F3Base;
        private int F4Base;
        private int F5Base;
        private int F6Base;
        private int F7Base;
        private int F8Base;
        private int StoragePositions;
        private int PairsLeft;
        private float Spin1Rot;
        private float Spin2Rot;
        private bool Spin1Comp;
        private bool Spin2Comp;
        private int SpinCompTimer;
        private Microsoft.Xna.Framework.GraphicsDeviceManager graphics;
        private Microsoft.Xna.Framework.Content.ContentManager content;
        private Microsoft.Xna.Framework.Graphics.RenderTarget2D drawBuffer;
        private Microsoft.Xna.Framework.Graphics.DepthStencilBuffer drawDepthBuffer;
        private int YShift;
        private float ViewY;
        public float ScaleRatio;
        public bool enableWidescreen;
        private bool preferWidescreen;
        private Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch;
        private PrimitiveBatch primitiveBatch;
        ModelClass GoldMedal;
        ModelClass SilverMedal;
        ModelClass BronzeMedal;
        private Microsoft.Xna.Framework.Graphics.SpriteFont Tuffy;
        private Microsoft.Xna.Framework.Graphics.SpriteFont LargeFont;
        private Microsoft.Xna.Framework.Graphics.Texture2D Background;
        private Microsoft.Xna.Framework.Graphics.Texture2D BackSel;
        private Microsoft.Xna.Framework.Graphics.Texture2D WinnerLbl;
        private Microsoft.Xna.Framework.Graphics.Texture2D CardBack;
        private Microsoft.Xna.Framework.Graphics.Texture2D CardSpace;
        private Microsoft.Xna.Framework.Graphics.Texture2D CardSpaceKing;
        private Microsoft.Xna.Framework.Graphics.Texture2D StockSpaceAllow;
        private Microsoft.Xna.Framework.Graphics.Texture2D CardSpaceBan;
        private Microsoft.Xna.Framework.Graphics.Texture2D LeaderBoard;
        private Microsoft.Xna.Framework.Graphics.Texture2D BasicMenuTex;
        private Microsoft.Xna.Framework.Graphics.Texture2D AboutMenu;
        private Microsoft.Xna.Framework.Graphics.Texture2D RulesMenuTex;
        private Microsoft.Xna.Framework.Graphics.Texture2D LeaderBoardPress;
        private Microsoft.Xna.Framework.Graphics.Texture2D BuyBtnDown;
        private Microsoft.Xna.Framework.Graphics.Texture2D BuyBtn;
        private Microsoft.Xna.Framework.Graphics.Texture2D BuyItPage;
        private Microsoft.Xna.Framework.Graphics.Texture2D CreditsPage;
        private Microsoft.Xna.Framework.Graphics.Texture2D LBYellow;
        private Microsoft.Xna.Framework.Graphics.Texture2D LBGreen;
        private Microsoft.Xna.Framework.Graphics.Texture2D RadMenu;
        private Microsoft.Xna.Framework.Graphics.Texture2D RadNew;
        private Microsoft.Xna.Framework.Graphics.Texture2D RadOptions;
        private Microsoft.Xna.Framework.Graphics.Texture2D RadType;
        private Microsoft.Xna.Framework.Graphics.Texture2D RadStats;
        private Microsoft.Xna.Framework.Graphics.Texture2D RadRules;
        private Microsoft.Xna.Framework.Graphics.Texture2D RadExit;
        private Microsoft.Xna.Framework.Graphics.Texture2D MiniMenu;
        private Microsoft.Xna.Framework.Graphics.Texture2D MiniMenuLeft;
        private Microsoft.Xna.Framework.Graphics.Texture2D BtnBarPatch;
        private Microsoft.Xna.Framework.Graphics.Texture2D ScrollUpBtn;
        private Microsoft.Xna.Framework.Graphics.Texture2D ScrollUpBtnPress;
        private Microsoft.Xna.Framework.Graphics.Texture2D ScrollDownBtn;
        private Microsoft.Xna.Framework.Graphics.Texture2D ScrollDownBtnPress;
        private Microsoft.Xna.Framework.Graphics.Texture2D ScrollRightBtn;
        private Microsoft.Xna.Framework.Graphics.Texture2D ScrollRightBtnPress;
        private Microsoft.Xna.Framework.Graphics.Texture2D ScrollLeftBtn;
        private Microsoft.Xna.Framework.Graphics.Texture2D ScrollLeftBtnPress;
        private Microsoft.Xna.Framework.Graphics.Texture2D StatsLBBtn;
        private Microsoft.Xna.Framework.Graphics.Texture2D StatsLBBtnDown;
        private Microsoft.Xna.Framework.Graphics.Texture2D CardBackFlip;
        private Microsoft.Xna.Framework.Graphics.Texture2D SplashStar;
        private Microsoft.Xna.Framework.Graphics.Texture2D SplashLogo;
        private Microsoft.Xna.Framework.Graphics.Texture2D StartScreen;
        private Microsoft.Xna.Framework.Matrix SpinWorld;
        private Microsoft.Xna.Framework.Matrix viewMatrix;
        private Microsoft.Xna.Framework.Matrix projectionMatrix;
        private Microsoft.Xna.Framework.Graphics.BasicEffect basicEffect;
        private Microsoft.Xna.Framework.Graphics.VertexDeclaration vertexDeclaration;
        private Microsoft.Xna.Framework.Graphics.VertexPositionNormalTexture[] pointList;
        private short[] triangleListIndices;
        private short[] triangleListIndices2;
        private Microsoft.Xna.Framework.Graphics.VertexBuffer vertexBuffer;
        private string CardName;
        private Microsoft.Xna.Framework.PlayerIndex PIndex;
        private Options GameOptions;
        private bool ShowAboutPage;
        private bool ShowRulesPage;
        private bool ShowOptionsPage;
        private bool ShowRadMenu;
        private bool NewProfileInput;
        private bool DragNDrop;
        private Microsoft.Xna.Framework.Vector2 DnDPos;
        Microsoft.Xna.Framework.Input.GamePadState PadState;
        Microsoft.Xna.Framework.Input.GamePadState OldPadState;
        Microsoft.Xna.Framework.Input.KeyboardState KeyState;
        Microsoft.Xna.Framework.Input.KeyboardState OldKeyState;
        /// <summary>
        /// CheckName sets this back to true when it rejects a typed name.
        /// </summary>
        private bool EnableKeys;
        private bool LoadRequest;
        private bool SaveRequest;
        private int DnDCounter;
        private string HeldPile;
        private int HeldNum;
        /// <summary>
        /// Set by GetDevice from the storage selector and passed to the Player that SetNewPlayer
        /// builds.
        /// </summary>
        private Microsoft.Xna.Framework.Storage.StorageDevice device;
        private bool GetStorage;
        private System.IAsyncResult result;
        private object stateobj;
        private Player Player1;
        private CurGame CurrentGame;
        private bool NewMedalWon;
        private System.DateTime MedalTimer;
        private SaveLB HighScoreList;
        private bool ShowLeaderboard;
        private bool ShowStatistics;
        private int RulesScrollNum;
        private bool ShowGameSel;
        private bool LeaderBtnDown;
        private int StorageUsed;
        private int ReserveSize;
        private bool ARStatus;
        /// <summary>
        /// VPW and VPH are the area that SetupMemCards centres the memory grids in.
        /// </summary>
        private float VPW;
        private float VPH;
        private int NumOfTurns;
        private int GameScore;
        private bool AutoMode;
        private int PileSelection;
        private string[,] BackStore;
        private int[] BackNumStore;
        private int BackIndex;
        private int BackCount;
        private int MCardNum;
        private int M2CardNum;
        private bool GamePaused;
        private bool ScrollDownPressed;
        private bool ScrollUpPressed;
        private bool StatsLBDown;
        private bool BuyBtnPressed;
        private int GameSelIndex;
        private System.TimeSpan GTStart;
        private System.TimeSpan GTCurrent;
        private System.TimeSpan GTElapsed;
        private Microsoft.Xna.Framework.Vector2 Cursor;
        private MenuBtn BtnNewGame;
        private MenuBtn BtnGameType;
        private MenuBtn BtnPause;
        private MenuBtn BtnRules;
        private MenuBtn BtnStats;
        private MenuBtn BtnOptions;
        private MenuBtn BtnAuto;
        private MenuBtn BtnBack;
        private MenuBtn BtnAbout;
        private MenuBtn BtnBar;
        private Microsoft.Xna.Framework.Graphics.Texture2D CursorTexture;
        private bool GameWon;
        private int StockCounter;
        private CardPile F1Pile;
        private CardPile F2Pile;
        private CardPile F3Pile;
        private CardPile F4Pile;
        private CardPile F5Pile;
        private CardPile F6Pile;
        private CardPile F7Pile;
        private CardPile F8Pile;
        private CardPile Waste;
        private CardPile Stock;
        private CardPile Storage1;
        private CardPile Storage2;
        private CardPile Storage3;
        private CardPile Storage4;
        private CardPile Reserve;
        private CardPile Position1;
        private CardPile Position2;
        private CardPile Position3;
        private CardPile Position4;
        private CardPile Position5;
        private CardPile Position6;
        private CardPile Position7;
        private CardPile Position8;
        private CardPile Position9;
        private CardPile Position10;
        private CardPile Position11;
        private CardPile Position12;
        private CardPile Position13;
        private MovingCard myMCard;
        private MovingCard[] M1Deck;
        private MovingCard[] M2Deck;
        /// <summary>
        /// Two slots per pair number, [pair, 0] and [pair, 1]. Each is set true once a card has
        /// taken that copy, so a pair number can be handed out at most twice. OrganisePairs sizes
        /// it to NumOfCards / 2 rows.
        /// </summary>
        private bool[,] NumUsed;
        /// <summary>
        /// Sized for 32, the Memory Hard count. Memory fills the first 20 entries and Ace to King
        /// the first 13, and SetupMemCards leaves the rest unassigned.
        /// </summary>
        private MemoryCard[] MemDeck;
        /// <summary>
        /// Holds one named card per rank and suit plus a Joker. SetupDeck fills in rank, suit,
        /// owner and name, and the memory modes read each card's Texture to get their faces.
        /// </summary>
        private DeckProto Deck;
        /// <summary>
        /// Rank 0 and suit "none", drawn with the card back; see SetupBlankCard.
        /// </summary>
        private DeckCard BlankCard;
        private int RadMenuIndex;
        private float NoCursCounter;
        private float NoCursYCounter;
        private int NoCursYLoc;
        private bool LastByDPad;
        private int DPadCounter;
        private int SnapMenuHIndex;
        private int A2KIndex;
        private int currenttrack;
        private Microsoft.Xna.Framework.Audio.AudioCategory AudioFX;
        private string[] SoundCueStore;
        private System.DateTime[] SoundTimeStore;

        #region Setup MemCards
        /// <summary>
        /// Builds a fresh MemDeck for the current GameType, placing each card first and assigning
        /// faces afterwards. Ace to King takes its own path and returns early, so OrganisePairs
        /// runs only for the memory modes.
        /// </summary>
        private void SetupMemCards()
        {
            MemDeck = new MemoryCard[32];
            Vector2 FirstPosition;

            if (GameType == "Ace to King")
            {
                // Centres a 471 by 400 area in the viewport. With VPW 1280 and VPH 720 the first
                // card sits at (404.5, 160).
                FirstPosition = new Vector2((VPW - 471.0f) / 2, (VPH - 400.0f) / 2);

                for (int i = 0; i < 13; i++)
                {
                    MemDeck[i] = new MemoryCard("Card" + i.ToString(), i, GetA2KCardPos(i, FirstPosition));
                }
                // Ranks are assigned only after every card has a position, because OrganiseA2K
                // indexes all 13 entries of MemDeck.
                OrganiseA2K();
                return;
            }

            if (GameType == "Memory Hard")
            {
                    // This width is 300 more than the Memory width, which is three extra columns
                    // at 100 apart, so both grids stay centred horizontally.
                    FirstPosition = new Vector2((VPW - 771.0f) / 2, (VPH - 400.0f) / 2);
            }
            else
            {
                FirstPosition = new Vector2((VPW - 471.0f) / 2, (VPH - 400.0f) / 2);
            }

            if (GameType == "Memory")
            {
                // 20 cards fill 4 rows of 5 in GetMemCardPos.
                for (int i = 0; i < 20; i++)
                {
                    MemDeck[i] = new MemoryCard("Card" + i.ToString(), i, GetMemCardPos(i, FirstPosition));
                }
            }

            if (GameType == "Memory Hard")
            {
                for (int i = 0; i < 32; i++)
                {
                    // 32 cards fill 4 rows of 8 in GetMemCardPos.
                    MemDeck[i] = new MemoryCard("Card" + i.ToString(), i, GetMemCardPos(i, FirstPosition));
                }
            }
            // OrganisePairs loops over NumOfCards rather than the count used above. It therefore
            // relies on NumOfCards being 20 in Memory and 32 in Memory Hard, or it would index
            // MemDeck entries that were never created.
            OrganisePairs();
        }
        #endregion

        #region Get A2K Pos
        /// <summary>
        /// Lays the 13 Ace to King cards out in rows of 4, 5 and 4, with cards 90 apart and rows
        /// 110 apart. The short rows are shifted by 45, half a step, so they sit centred over the
        /// five-card middle row.
        /// </summary>
        private Vector2 GetA2KCardPos(int n, Vector2 StartPosition)
        {
            if (n < 4)
            {
                // Cards 0 to 3 form the top row. For example, n = 2 lands at (X + 225, Y).
                return new Vector2(StartPosition.X + 45 + n * 90, StartPosition.Y);
            }
            else
                if (n < 9)
                {
                    // Cards 4 to 8 form the middle row with no offset. For example, n = 6 lands at
                    // (X + 180, Y + 110).
                    return new Vector2(StartPosition.X + (n - 4) * 90, StartPosition.Y + 110);
                }
            else
                {
                    // Cards 9 to 12 form the bottom row. For example, n = 12 lands at (X + 315, Y
                    // + 220).
                    return new Vector2(StartPosition.X + 45 + (n - 9) * 90, StartPosition.Y + 220);
                }
        }
        #endregion

        #region Get Memory Pos

        /// <summary>
        /// Maps a card index to its grid cell. A row holds lastColumn + 1 cards: 5 in Memory and 8 in
        /// Memory Hard. Columns are 100 apart and rows 105 apart.
        /// </summary>
        private Vector2 GetMemCardPos(int n, Vector2 StartPosition)
        {
            // row counts how many full rows n passes.
            int row = 0;
            int lastColumn;

            if (GameType == "Memory Hard")
            {
                lastColumn = 7;
            }
            else
            {
                lastColumn = 4;
            }

            // This loop works like a division, with n ending as the column and row as the row number.
            // Example in Memory: n = 12 becomes 7 with row 1, then 2 with row 2, so the card sits
            // at (X + 200, Y + 210).
            while (n > lastColumn)
            {
                n = n - (lastColumn + 1);
                row++;
            }
                               
            return new Vector2(StartPosition.X + n * 100, StartPosition.Y + row * 105);
        }

        #endregion

        #region Organise A2K
        /// <summary>
        /// Gives the 13 cards a random order of ranks: every card gets a distinct PairNum from 0 to
        /// 12, and that number selects the matching spade from Ace to King.
        /// </summary>
        private void OrganiseA2K()
        {
            //set up pairs
            int[] cardUsed = new int[13];

            int PairCount = 0;
            while (PairCount < 13)
            {
                // Uses rejection sampling: it draws a card index and keeps it only if that card
                // has no rank yet. Later draws hit taken cards more often, but the loop always
                // finishes once all 13 are filled.
                int cardIndex = rand.Next(0, 13);
                if (cardUsed[cardIndex] == 0)
                {
                    // PairCount advances only on a successful draw, so ranks are handed out in
                    // order 0, 1, 2 and so on to whichever cards come up. The result is a
                    // permutation.
                    MemDeck[cardIndex].PairNum = PairCount;
                    cardUsed[cardIndex] = 1;
                    PairCount++;
                }
            }

            for (int i = 0; i < 13; i++)
            {
                // PairNum is zero-based here, from 0 for Ace to 12 for King. SetPairNum uses
                // one-based numbers instead.
                if (MemDeck[i].PairNum == 0) { MemDeck[i].Face = Deck.AceS.Texture; }
                if (MemDeck[i].PairNum == 1) { MemDeck[i].Face = Deck.TwoS.Texture; }
                if (MemDeck[i].PairNum == 2) { MemDeck[i].Face = Deck.ThreeS.Texture; }
                if (MemDeck[i].PairNum == 3) { MemDeck[i].Face = Deck.FourS.Texture; }
                if (MemDeck[i].PairNum == 4) { MemDeck[i].Face = Deck.FiveS.Texture; }
                if (MemDeck[i].PairNum == 5) { MemDeck[i].Face = Deck.SixS.Texture; }
                if (MemDeck[i].PairNum == 6) { MemDeck[i].Face = Deck.SevenS.Texture; }
                if (MemDeck[i].PairNum == 7) { MemDeck[i].Face = Deck.EightS.Texture; }
                if (MemDeck[i].PairNum == 8) { MemDeck[i].Face = Deck.NineS.Texture; }
                if (MemDeck[i].PairNum == 9) { MemDeck[i].Face = Deck.TenS.Texture; }
                if (MemDeck[i].PairNum == 10) { MemDeck[i].Face = Deck.JackS.Texture; }
                if (MemDeck[i].PairNum == 11) { MemDeck[i].Face = Deck.QueenS.Texture; }
                if (MemDeck[i].PairNum == 12) { MemDeck[i].Face = Deck.KingS.Texture; }
            }
        }
        #endregion
                              
        #region Organise Pairs
        /// <summary>
        /// Gives each of the NumOfCards cards a one-based pair number so that every number is used
        /// by exactly two cards, then sets the matching face through SetPairNum.
        /// </summary>
        private void OrganisePairs()
        {
            //set up pairs
            NumUsed = new bool[NumOfCards / 2, 2];

            int pc;
            for (pc = 0; pc < NumOfCards / 2; pc++)
            {
                NumUsed[pc, 0] = false;
                NumUsed[pc, 1] = false;
            }

            // Cards are taken in index order while the pair numbers come out random, so the layout
            // is shuffled by number rather than by position.
            for (pc = 0; pc < NumOfCards; pc++)
            {
                int pairNum = -1;
                // GenPairNum returns -1 when it draws a pair that is already full, so the loop
                // keeps drawing. This depends on one free slot per card, which holds only when
                // NumOfCards is even. Near the end most draws are rejected, and the last card
                // waits for the single pair that still has room.
                while (pairNum == -1)
                {
                    pairNum = GenPairNum();
                }

                SetPairNum(pc, pairNum);
                
            }
        }
        #endregion

        #region Set Pair Num
        /// <summary>
        /// Sets both the face texture and the pair number of the card at cardIndex. Pair numbers here are
        /// one-based. Memory maps the values 1 to 10 and Memory Hard maps 1 to 16.
        /// </summary>
        private void SetPairNum(int cardIndex, int pairNum)
        {
            if (GameType == "Memory")
            {
                // The ten faces cycle through Diamonds, Spades, Hearts and Clubs as the rank
                // falls.
                if (pairNum == 1) { MemDeck[cardIndex].Face = Deck.AceD.Texture; }
                if (pairNum == 2) { MemDeck[cardIndex].Face = Deck.KingS.Texture; }
                if (pairNum == 3) { MemDeck[cardIndex].Face = Deck.QueenH.Texture; }
                if (pairNum == 4) { MemDeck[cardIndex].Face = Deck.JackC.Texture; }
                if (pairNum == 5) { MemDeck[cardIndex].Face = Deck.TenD.Texture; }
                if (pairNum == 6) { MemDeck[cardIndex].Face = Deck.NineS.Texture; }
                if (pairNum == 7) { MemDeck[cardIndex].Face = Deck.EightH.Texture; }
                if (pairNum == 8) { MemDeck[cardIndex].Face = Deck.SevenC.Texture; }
                if (pairNum == 9) { MemDeck[cardIndex].Face = Deck.SixD.Texture; }
                if (pairNum == 10) { MemDeck[cardIndex].Face = Deck.FiveS.Texture; }
            }

            if (GameType == "Memory Hard")
            {
                if (pairNum == 1) { MemDeck[cardIndex].Face = Deck.AceH.Texture; }
                if (pairNum == 2) { MemDeck[cardIndex].Face = Deck.AceS.Texture; }
                if (pairNum == 3) { MemDeck[cardIndex].Face = Deck.KingH.Texture; }
                if (pairNum == 4) { MemDeck[cardIndex].Face = Deck.KingS.Texture; }
                if (pairNum == 5) { MemDeck[cardIndex].Face = Deck.QueenH.Texture; }
                if (pairNum == 6) { MemDeck[cardIndex].Face = Deck.QueenS.Texture; }
                if (pairNum == 7) { MemDeck[cardIndex].Face = Deck.JackH.Texture; }
                if (pairNum == 8) { MemDeck[cardIndex].Face = Deck.JackS.Texture; }
                if (pairNum == 9) { MemDeck[cardIndex].Face = Deck.TenH.Texture; }
                if (pairNum == 10) { MemDeck[cardIndex].Face = Deck.TenS.Texture; }
                if (pairNum == 11) { MemDeck[cardIndex].Face = Deck.NineH.Texture; }
                if (pairNum == 12) { MemDeck[cardIndex].Face = Deck.NineS.Texture; }
                if (pairNum == 13) { MemDeck[cardIndex].Face = Deck.EightH.Texture; }
                if (pairNum == 14) { MemDeck[cardIndex].Face = Deck.EightS.Texture; }
                if (pairNum == 15) { MemDeck[cardIndex].Face = Deck.SevenH.Texture; }
                if (pairNum == 16) { MemDeck[cardIndex].Face = Deck.SevenS.Texture; }
            }
            
            // PairNum is set even if no face matched pairNum, so matching still works by number.
            MemDeck[cardIndex].PairNum = pairNum;
        }
        #endregion

        #region Next Pair Num
        /// <summary>
        /// Makes a single draw with no retry. It claims the first free copy of a random pair and
        /// returns that pair's one-based number, or -1 if both copies are taken. OrganisePairs
        /// supplies the retry loop.
        /// </summary>
        private int GenPairNum()
        {
            int pairIndex = rand.Next(0, NumOfCards / 2);
                        
            if (NumUsed[pairIndex, 0] == false)
            {
                NumUsed[pairIndex, 0] = true;
                // The result is one-based: a drawn pairIndex of 3 returns 4, which is the range
                // SetPairNum maps.
                return pairIndex + 1;
            }
            else
            {
                if (NumUsed[pairIndex, 1] == false)
                {
                    NumUsed[pairIndex, 1] = true;
                    return pairIndex + 1;
                }
            }

            return -1;
        }
        #endregion

        #region Setup Deck
        /// <summary>
        /// Fills in rank, suit, owner and name for all 53 cards. Aces are 1 and Kings 13, and each
        /// Name matches its field name. The Joker gets rank -1 and suit "Any". Textures are not
        /// touched here, and every Owner starts at 0.
        /// </summary>
        private void SetupDeck()
        {
            Deck.AceH.Rank = 1; Deck.AceH.Suit = "Hearts"; Deck.AceH.Owner = 0; Deck.AceH.Name = "AceH";
            Deck.AceD.Rank = 1; Deck.AceD.Suit = "Diamonds"; Deck.AceD.Owner = 0; Deck.AceD.Name = "AceD";
            Deck.AceS.Rank = 1; Deck.AceS.Suit = "Spades"; Deck.AceS.Owner = 0; Deck.AceS.Name = "AceS";
            Deck.AceC.Rank = 1; Deck.AceC.Suit = "Clubs"; Deck.AceC.Owner = 0; Deck.AceC.Name = "AceC";

            Deck.TwoH.Rank = 2; Deck.TwoH.Suit = "Hearts"; Deck.TwoH.Owner = 0; Deck.TwoH.Name = "TwoH";
            Deck.TwoD.Rank = 2; Deck.TwoD.Suit = "Diamonds"; Deck.TwoD.Owner = 0; Deck.TwoD.Name = "TwoD";
            Deck.TwoS.Rank = 2; Deck.TwoS.Suit = "Spades"; Deck.TwoS.Owner = 0; Deck.TwoS.Name = "TwoS";
            Deck.TwoC.Rank = 2; Deck.TwoC.Suit = "Clubs"; Deck.TwoC.Owner = 0; Deck.TwoC.Name = "TwoC";

            Deck.ThreeH.Rank = 3; Deck.ThreeH.Suit = "Hearts"; Deck.ThreeH.Owner = 0; Deck.ThreeH.Name = "ThreeH";
            Deck.ThreeD.Rank = 3; Deck.ThreeD.Suit = "Diamonds"; Deck.ThreeD.Owner = 0; Deck.ThreeD.Name = "ThreeD";
            Deck.ThreeS.Rank = 3; Deck.ThreeS.Suit = "Spades"; Deck.ThreeS.Owner = 0; Deck.ThreeS.Name = "ThreeS";
            Deck.ThreeC.Rank = 3; Deck.ThreeC.Suit = "Clubs"; Deck.ThreeC.Owner = 0; Deck.ThreeC.Name = "ThreeC";

            Deck.FourH.Rank = 4; Deck.FourH.Suit = "Hearts"; Deck.FourH.Owner = 0; Deck.FourH.Name = "FourH";
            Deck.FourD.Rank = 4; Deck.FourD.Suit = "Diamonds"; Deck.FourD.Owner = 0; Deck.FourD.Name = "FourD";
            Deck.FourS.Rank = 4; Deck.FourS.Suit = "Spades"; Deck.FourS.Owner = 0; Deck.FourS.Name = "FourS";
            Deck.FourC.Rank = 4; Deck.FourC.Suit = "Clubs"; Deck.FourC.Owner = 0; Deck.FourC.Name = "FourC";

            Deck.FiveH.Rank = 5; Deck.FiveH.Suit = "Hearts"; Deck.FiveH.Owner = 0; Deck.FiveH.Name = "FiveH";
            Deck.FiveD.Rank = 5; Deck.FiveD.Suit = "Diamonds"; Deck.FiveD.Owner = 0; Deck.FiveD.Name = "FiveD";
            Deck.FiveS.Rank = 5; Deck.FiveS.Suit = "Spades"; Deck.FiveS.Owner = 0; Deck.FiveS.Name = "FiveS";
            Deck.FiveC.Rank = 5; Deck.FiveC.Suit = "Clubs"; Deck.FiveC.Owner = 0; Deck.FiveC.Name = "FiveC";

            Deck.SixH.Rank = 6; Deck.SixH.Suit = "Hearts"; Deck.SixH.Owner = 0; Deck.SixH.Name = "SixH";
            Deck.SixD.Rank = 6; Deck.SixD.Suit = "Diamonds"; Deck.SixD.Owner = 0; Deck.SixD.Name = "SixD";
            Deck.SixS.Rank = 6; Deck.SixS.Suit = "Spades"; Deck.SixS.Owner = 0; Deck.SixS.Name = "SixS";
            Deck.SixC.Rank = 6; Deck.SixC.Suit = "Clubs"; Deck.SixC.Owner = 0; Deck.SixC.Name = "SixC";

            Deck.SevenH.Rank = 7; Deck.SevenH.Suit = "Hearts"; Deck.SevenH.Owner = 0; Deck.SevenH.Name = "SevenH";
            Deck.SevenD.Rank = 7; Deck.SevenD.Suit = "Diamonds"; Deck.SevenD.Owner = 0; Deck.SevenD.Name = "SevenD";
            Deck.SevenS.Rank = 7; Deck.SevenS.Suit = "Spades"; Deck.SevenS.Owner = 0; Deck.SevenS.Name = "SevenS";
            Deck.SevenC.Rank = 7; Deck.SevenC.Suit = "Clubs"; Deck.SevenC.Owner = 0; Deck.SevenC.Name = "SevenC";

            Deck.EightH.Rank = 8; Deck.EightH.Suit = "Hearts"; Deck.EightH.Owner = 0; Deck.EightH.Name = "EightH";
            Deck.EightD.Rank = 8; Deck.EightD.Suit = "Diamonds"; Deck.EightD.Owner = 0; Deck.EightD.Name = "EightD";
            Deck.EightS.Rank = 8; Deck.EightS.Suit = "Spades"; Deck.EightS.Owner = 0; Deck.EightS.Name = "EightS";
            Deck.EightC.Rank = 8; Deck.EightC.Suit = "Clubs"; Deck.EightC.Owner = 0; Deck.EightC.Name = "EightC";

            Deck.NineH.Rank = 9; Deck.NineH.Suit = "Hearts"; Deck.NineH.Owner = 0; Deck.NineH.Name = "NineH";
            Deck.NineD.Rank = 9; Deck.NineD.Suit = "Diamonds"; Deck.NineD.Owner = 0; Deck.NineD.Name = "NineD";
            Deck.NineS.Rank = 9; Deck.NineS.Suit = "Spades"; Deck.NineS.Owner = 0; Deck.NineS.Name = "NineS";
            Deck.NineC.Rank = 9; Deck.NineC.Suit = "Clubs"; Deck.NineC.Owner = 0; Deck.NineC.Name = "NineC";

            Deck.TenH.Rank = 10; Deck.TenH.Suit = "Hearts"; Deck.TenH.Owner = 0; Deck.TenH.Name = "TenH";
            Deck.TenD.Rank = 10; Deck.TenD.Suit = "Diamonds"; Deck.TenD.Owner = 0; Deck.TenD.Name = "TenD";
            Deck.TenS.Rank = 10; Deck.TenS.Suit = "Spades"; Deck.TenS.Owner = 0; Deck.TenS.Name = "TenS";
            Deck.TenC.Rank = 10; Deck.TenC.Suit = "Clubs"; Deck.TenC.Owner = 0; Deck.TenC.Name = "TenC";

            Deck.JackH.Rank = 11; Deck.JackH.Suit = "Hearts"; Deck.JackH.Owner = 0; Deck.JackH.Name = "JackH";
            Deck.JackD.Rank = 11; Deck.JackD.Suit = "Diamonds"; Deck.JackD.Owner = 0; Deck.JackD.Name = "JackD";
            Deck.JackS.Rank = 11; Deck.JackS.Suit = "Spades"; Deck.JackS.Owner = 0; Deck.JackS.Name = "JackS";
            Deck.JackC.Rank = 11; Deck.JackC.Suit = "Clubs"; Deck.JackC.Owner = 0; Deck.JackC.Name = "JackC";

            Deck.QueenH.Rank = 12; Deck.QueenH.Suit = "Hearts"; Deck.QueenH.Owner = 0; Deck.QueenH.Name = "QueenH";
            Deck.QueenD.Rank = 12; Deck.QueenD.Suit = "Diamonds"; Deck.QueenD.Owner = 0; Deck.QueenD.Name = "QueenD";
            Deck.QueenS.Rank = 12; Deck.QueenS.Suit = "Spades"; Deck.QueenS.Owner = 0; Deck.QueenS.Name = "QueenS";
            Deck.QueenC.Rank = 12; Deck.QueenC.Suit = "Clubs"; Deck.QueenC.Owner = 0; Deck.QueenC.Name = "QueenC";

            Deck.KingH.Rank = 13; Deck.KingH.Suit = "Hearts"; Deck.KingH.Owner = 0; Deck.KingH.Name = "KingH";
            Deck.KingD.Rank = 13; Deck.KingD.Suit = "Diamonds"; Deck.KingD.Owner = 0; Deck.KingD.Name = "KingD";
            Deck.KingS.Rank = 13; Deck.KingS.Suit = "Spades"; Deck.KingS.Owner = 0; Deck.KingS.Name = "KingS";
            Deck.KingC.Rank = 13; Deck.KingC.Suit = "Clubs"; Deck.KingC.Owner = 0; Deck.KingC.Name = "KingC";

            Deck.Joker.Rank = -1; Deck.Joker.Suit = "Any"; Deck.Joker.Owner = 0; Deck.Joker.Name = "Joker";
        }
        #endregion

        #region Setup Blank Card
        /// <summary>
        /// Builds the placeholder card with rank 0, which is below every real rank, and suit
        /// "none".
        /// </summary>
        private void SetupBlankCard()
        {
            BlankCard.Rank = 0;
            BlankCard.Suit = "none";
            // This stores whatever CardBack holds at call time, so CardBack must already be
            // loaded.
            BlankCard.Texture = CardBack;
        }
        #endregion

        #region GetDevice
        /// <summary>
        /// Completion callback for the storage device selector. Cancelling closes the game, and
        /// choosing a device moves from the splash screen to the start screen.
        /// </summary>
        private void GetDevice(IAsyncResult result)
        {
            // Ends the async call and keeps the chosen device for SetNewPlayer.
            device = Guide.EndShowStorageDeviceSelector(result);

            if (result.IsCompleted)
            {
                if (device == null)
                {
                    // user hit cancel
                    Exit();
                }
                else
                {
                    // Both flags are set together so that exactly one of the two screens is
                    // active.
                    ShowSplash = false;
                    ShowStart = true;
                }
            }
        }
        #endregion

        #region CheckName

        /// <summary>
        /// Completion callback for the name keyboard. It accepts a name only if it is non-empty and
        /// contains none of . / , ( or ). It then stores the name in ProfileName and schedules the
        /// "New Player" wait event.
        /// </summary>
        private void CheckName(IAsyncResult result)
        {
            NewProfileString = Guide.EndShowKeyboardInput(result);
            // A missing result is treated as an empty string, so the Contains checks below never
            // run on null and an empty name is rejected.
            if (NewProfileString == null) { NewProfileString = ""; }

            if (result.IsCompleted)
            {
                bool NameOK = true;
                if (NewProfileString == "") { NameOK = false; }
                if (NewProfileString.Contains(".")) { NameOK = false; }
                if (NewProfileString.Contains("/")) { NameOK = false; }
                if (NewProfileString.Contains(",")) { NameOK = false; }
                if (NewProfileString.Contains("(")) { NameOK = false; }
                if (NewProfileString.Contains(")")) { NameOK = false; }
                
                // A rejected name leaves ProfileName unchanged. It re-enables keys and returns
                // before any wait event is set, so no player is created.
                if (NameOK == false)
                {
                    EnableKeys = true;
                    return;
                }
                else
                {
                    ProfileName = NewProfileString;
                }
                                
            }

            WaitEvent = "New Player";
            // The event becomes due 300 ms after the callback runs.
            WaitTimer = DateTime.Now.AddMilliseconds(300);
        }
        #endregion

        #region Set New Player

        /// <summary>
        /// Creates the player from the ProfileName accepted by CheckName and the device chosen in
        /// GetDevice, then swaps the profile page for game selection.
        /// </summary>
        private void SetNewPlayer()
        {
            Player1 = new Player(ProfileName, true, NoOfGameTypes, device);
            ShowProfilePage = false;
            ShowGameSel = true;
        }

        #endregion

        #region SetPreferred Device Settings

        private void PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {

        }
        #endregion
        
    }
}
