/*
 * Answers the solitaire program's per-game layout and rule questions from one stored game name,
 * and holds the medal limits and challenge text for each game. Setting GameType stores the name
 * and builds a new GameRules from it and the storage device. GetLines is the only member that
 * reads that GameRules object. Each query compares the stored name against exact, case-sensitive
 * literals, returns on the first match and otherwise falls back to a default, so a name it does
 * not know gets default answers. Games are numbered 0 to 28 the same way in GetGameType,
 * GetGameTypeCaps, GameIndex and SetChallenge, while the medal tests take the game name as a
 * parameter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace WinSolitaire
{
    /// <summary>
    /// Holds the selected game. Nothing is cached: each getter works its answer out from gametype
    /// on every call, so a change to GameType shows up in every getter at once.
    /// </summary>
    class CurGame
    {
        /// <summary>
        /// Storage device from the constructor. Here it is only passed on to each GameRules that
        /// the GameType setter creates.
        /// </summary>
        private StorageDevice device;
        /// <summary>
        /// Created only in the GameType setter, so it is null until GameType has been assigned at
        /// least once. GetLines depends on it.
        /// </summary>
        private GameRules rules;

        /// <summary>
        /// Stores only the device. No game is selected yet, so gametype is "none" and rules is null
        /// until GameType is set.
        /// </summary>
        public CurGame(StorageDevice SDev)
        {
            device = SDev;
        }

        /// <summary>
        /// Two lines of challenge text set by SetChallenge. They read "error" until SetChallenge
        /// gets a page from 0 to 28, and a page outside that range leaves the current text
        /// unchanged.
        /// </summary>
        private string ChallengeL1 = "error";
        private string ChallengeL2 = "error";
        /// <summary>
        /// Selected game name. The default "none" matches no literal below, so before a game is
        /// chosen every getter returns its fallback: GetTableauPositions gives 0, GetIndex gives -1
        /// and GetMoveRule gives "Any".
        /// </summary>
        private string gametype = "none";

        public string GameType
        {
            get {return gametype; }
            // Each assignment builds a new GameRules from the new name and the stored device, even
            // when the same name is assigned again. The new object replaces the one GetLines used
            // before.
            set {gametype = value; rules = new GameRules(gametype, device);  }
        }

        //Returns false if, via mouse or touch, the card being dragged should automatically return to the original position
        public bool AllowTableauBuliding()
        {
            // Only Osmosis and Peek return false. They are also the two games whose
            // GetStackingRule and GetSpaceRule both return "None".
            if (gametype == "Osmosis") return false;
            if (gametype == "Peek") return false;
            return true;
        }


        /// <summary>
        /// Returns "AcesInPlace" only for Beleaguered Castle. The fallback is lowercase "none",
        /// unlike the "None" from GetStackingRule and GetSpaceRule, so callers must compare against
        /// the exact casing each method uses.
        /// </summary>
        public string SpecialStart()
        {
            if (gametype == "Beleaguered Castle") return "AcesInPlace";
            return "none";
        }

        //Returns Single, Any, Yukon, Full/Top, OrderSuit
        public string GetMoveRule()
        {
            // Each name appears only once in this chain, so the order of the checks does not
            // change any answer. The three Spider variants share one check. Games not listed here,
            // such as Klondike and FreeCell, get "Any".
            if (gametype == "Canfield") return "Full/Top";
            if (gametype == "Rainbow") return "Full/Top";
            if (gametype == "Spiderette") return "OrderSuit";
            if (gametype == "Mrs Mop") return "OrderSuit";
            if (gametype == "Spider" || gametype == "Spider One Suit" || gametype == "Spider Two Suit") return "OrderSuit";
            if (gametype == "Maria") return "Single";
            if (gametype == "King Albert") return "Single";
            if (gametype == "Osmosis") return "Single";
            if (gametype == "Peek") return "Single";
            if (gametype == "Whitehead") return "OrderSuit";
            if (gametype == "Forty Thieves") return "Single";
            if (gametype == "Joker Forty Thieves") return "Single";
            if (gametype == "Beleaguered Castle") return "Single";
            if (gametype == "Streets and Alleys") return "Single";
            if (gametype == "Yukon") return "Yukon";
            if (gametype == "Scorpion") return "Yukon";
            return "Any";
        }

        //Returns OrderOppColour, OrderColour, OrderSuit, OrderAny, None
        public string GetStackingRule()
        {
            // The Spider variants, Spiderette and Mrs Mop get "OrderAny" here but "OrderSuit" in
            // GetMoveRule, so their stacking and moving rules differ. Games not listed, such as
            // Klondike, get "OrderOppColour".
            if (gametype == "Whitehead") return "OrderColour";
            if (gametype == "Spiderette") return "OrderAny";
            if (gametype == "Mrs Mop") return "OrderAny";
            if (gametype == "Spider" || gametype == "Spider One Suit" || gametype == "Spider Two Suit") return "OrderAny";
            if (gametype == "Osmosis") return "None";
            if (gametype == "Peek") return "None";
            if (gametype == "Forty Thieves") return "OrderSuit";
            if (gametype == "Joker Forty Thieves") return "OrderSuit";
            if (gametype == "Beleaguered Castle") return "OrderAny";
            if (gametype == "Streets and Alleys") return "OrderAny";
            if (gametype == "Scorpion") return "OrderSuit";
            return "OrderOppColour";
        }

        //Can an empty tableau accept any card, only a king, or none
        //"Reserve/Waste", "King", "None", "Any"
        public string GetSpaceRule()
        {
            // Canfield and Rainbow return "Reserve/Waste". They are the only games with both a
            // reserve (GetReserveExists) and a waste (GetWasteExists). FreeCell and the Spider
            // games are not listed and get "Any".
            if (gametype == "Klondike") return "King";
            if (gametype == "Batsford") return "King";
            if (gametype == "Klondike by Threes") return "King";
            if (gametype == "Legion") return "King";
            if (gametype == "Canfield") return "Reserve/Waste";
            if (gametype == "Rainbow") return "Reserve/Waste";
            if (gametype == "Osmosis") return "None";
            if (gametype == "Peek") return "None";
            if (gametype == "Yukon") return "King";
            if (gametype == "Scorpion") return "King";
            return "Any";
        }

        /// <summary>
        /// Kept in step with GetReserveSize: the same four games return true here and a non-zero
        /// size there. Every other game gets false and 0.
        /// </summary>
        public bool GetReserveExists()
        {
            if (gametype == "Canfield") return true;
            if (gametype == "King Albert") return true;
            if (gametype == "Rainbow") return true;
            if (gametype == "Stonewall") return true;
            return false;
        }

        /// <summary>
        /// Easthaven, Spiderette, the Spider variants and Scorpion have a stock but no waste, and
        /// they are exactly the games GetStockTurnRule marks "LineDeal". Every other game listed
        /// here also appears in GetWasteExists, so a new stock game fits one of those two patterns.
        /// </summary>
        public bool GetStockExists()
        {
            if (gametype == "Easthaven") return true;
            if (gametype == "Spiderette") return true;
            if (gametype == "Spider" || gametype == "Spider One Suit" || gametype == "Spider Two Suit") return true;
            if (gametype == "Maria") return true;
            if (gametype == "Batsford") return true;
            if (gametype == "Klondike") return true;
            if (gametype == "Klondike by Threes") return true;
            if (gametype == "Whitehead") return true;
            if (gametype == "Legion") return true;
            if (gametype == "Canfield") return true;
            if (gametype == "Rainbow") return true;
            if (gametype == "Osmosis") return true;
            if (gametype == "Peek") return true;
            if (gametype == "Forty Thieves") return true;
            if (gametype == "Joker Forty Thieves") return true;
            if (gametype == "Scorpion") return true;
            return false;
        }

        /// <summary>
        /// Every game listed here also returns true from GetStockExists, so in these tables a waste
        /// never exists without a stock.
        /// </summary>
        public bool GetWasteExists()
        {
            if (gametype == "Batsford") return true;
            if (gametype == "Maria") return true;
            if (gametype == "Klondike") return true;
            if (gametype == "Klondike by Threes") return true;
            if (gametype == "Whitehead") return true;
            if (gametype == "Legion") return true;
            if (gametype == "Canfield") return true;
            if (gametype == "Rainbow") return true;
            if (gametype == "Osmosis") return true;
            if (gametype == "Peek") return true;
            if (gametype == "Forty Thieves") return true;
            if (gametype == "Joker Forty Thieves") return true;
            return false;
        }

        /// <summary>
        /// Number of reserve cards, 0 wherever GetReserveExists is false. King Albert's 7 is the
        /// reserve that GetReserveLayout spreads horizontally.
        /// </summary>
        public int GetReserveSize()
        {
            if (gametype == "Canfield") return 13;
            if (gametype == "King Albert") return 7;
            if (gametype == "Rainbow") return 13;
            if (gametype == "Stonewall") return 16;
            return 0;
        }

        /// <summary>
        /// True only for Mrs Mop, which also has the largest tableau in GetTableauPositions, 13
        /// columns against at most 10 for the other games.
        /// </summary>
        public bool ForceWidescreen()
        {
            if (gametype == "Mrs Mop") return true;
            return false;
        }

        //Is the reserve laid out HorizontalSpread or VerticalSpread
        public string GetReserveLayout()
        {
            // The answer is returned whether or not the game has a reserve, so "VerticalSpread"
            // also comes back for games where GetReserveExists is false.
            if (gametype == "King Albert") return "HorizontalSpread";
            return "VerticalSpread";
        }

        /// <summary>
        /// Canfield and Rainbow return "Bottom". The other two reserve games, King Albert and
        /// Stonewall, and every game without a reserve get "Any".
        /// </summary>
        public string GetReserveRule()
        {
            if (gametype == "Canfield") return "Bottom";
            if (gametype == "Rainbow") return "Bottom";
            return "Any";
        }

        /// <summary>
        /// Osmosis and Peek share the "Osmosis" foundation rule. The Spider family, Mrs Mop and
        /// Scorpion use "FullSuit", and all other games use "NormalSuit".
        /// </summary>
        public string GetFoundationRule()
        {
            if (gametype == "Osmosis") return "Osmosis";
            if (gametype == "Peek") return "Osmosis";
            if (gametype == "Spiderette") return "FullSuit";
            if (gametype == "Mrs Mop") return "FullSuit";
            if (gametype == "Spider" || gametype == "Spider One Suit" || gametype == "Spider Two Suit") return "FullSuit";
            if (gametype == "Scorpion") return "FullSuit";
            return "NormalSuit";
        }

        /// <summary>
        /// Only the two games with the "Osmosis" foundation rule get "RightSpread". Every other
        /// game, including unknown names, gets "Compact".
        /// </summary>
        public string GetFoundationStyle()
        {
            if (gametype == "Osmosis") return "RightSpread";
            if (gametype == "Peek") return "RightSpread";
            return "Compact";
        }

        /// <summary>
        /// "Triple" goes to Canfield, Osmosis, Peek and Klondike by Threes, and "LineDeal" to the
        /// games that have a stock but no waste. "Single" is the fallback and is also returned for
        /// games with no stock at all.
        /// </summary>
        public string GetStockTurnRule()
        {
            if (gametype == "Canfield") return "Triple";
            if (gametype == "Osmosis") return "Triple";
            if (gametype == "Peek") return "Triple";
            if (gametype == "Klondike by Threes") return "Triple";
            if (gametype == "Easthaven") return "LineDeal";
            if (gametype == "Spiderette") return "LineDeal";
            if (gametype == "Spider" || gametype == "Spider One Suit" || gametype == "Spider Two Suit") return "LineDeal";
            if (gametype == "Scorpion") return "LineDeal";
            return "Single";
        }


        /// <summary>
        /// Batsford is the only game whose storage is limited to "King". FreeCell and every game
        /// without storage cells return "Any".
        /// </summary>
        public string GetStorageRule()
        {
            if (gametype == "Batsford") return "King";
            return "Any";
        }

        /// <summary>
        /// Together with GetStorageLoc, this puts Batsford's 3 cells at the "Bottom" and FreeCell's
        /// 4 at the "Top". Every other game gets 0 cells and the lowercase location "none".
        /// </summary>
        public int GetStoragePositions()
        {
            if (gametype == "Batsford") return 3;
            if (gametype == "FreeCell") return 4;
            return 0;
        }

        public string GetStorageLoc()
        {
            if (gametype == "Batsford") return "Bottom";
            if (gametype == "FreeCell") return "Top";
            return "none";
        }



        /// <summary>
        /// Gives 8 foundations to exactly the games whose GetDeckType is a two-deck code ("Double",
        /// "DoubleS" or "DoubleHS"), and 4 to every other game.
        /// </summary>
        public int GetFoundationPositions()
        {
            if (gametype == "Spider" || gametype == "Spider One Suit" || gametype == "Spider Two Suit") return 8;
            if (gametype == "Batsford") return 8;
            if (gametype == "Mrs Mop") return 8;
            if (gametype == "Maria") return 8;
            if (gametype == "Forty Thieves") return 8;
            if (gametype == "Joker Forty Thieves") return 8;
            if (gametype == "Scorpion") return 4;
            return 4;
        }

        /// <summary>
        /// Spider One Suit and Spider Two Suit get their own codes, "DoubleS" and "DoubleHS", while
        /// plain Spider gets "Double". A caller testing only for "Double" will therefore not match
        /// those two variants.
        /// </summary>
        public string GetDeckType()
        {
            if (gametype == "Batsford") return "Double";
            if (gametype == "Maria") return "Double";
            if (gametype == "Mrs Mop") return "Double";
            if (gametype == "Spider") return "Double";
            if (gametype == "Spider One Suit") return "DoubleS";
            if (gametype == "Spider Two Suit") return "DoubleHS";
            if (gametype == "Forty Thieves") return "Double";
            if (gametype == "Joker Forty Thieves") return "Double";
            return "Single";
        }

        /// <summary>
        /// Returns "Right" only for Osmosis, Peek, Beleaguered Castle and Streets and Alleys. Every
        /// other game, including unknown names, gets "Down".
        /// </summary>
        public string GetTableauStyle()
        {
            if (gametype == "Osmosis") return "Right";
            if (gametype == "Peek") return "Right";
            if (gametype == "Beleaguered Castle") return "Right";
            if (gametype == "Streets and Alleys") return "Right";
            return "Down";
        }

        /// <summary>
        /// Only the listed games return 0, and Rainbow returns 2. Every other game returns -1,
        /// including Klondike, Canfield and the stock-less games, so 0 and -1 are separate answers
        /// that callers must tell apart.
        /// </summary>
        public int GetStockTurns()
        {
            if (gametype == "Batsford") return 0;
            if (gametype == "Maria") return 0;
            if (gametype == "Spider" || gametype == "Spider One Suit" || gametype == "Spider Two Suit") return 0;
            if (gametype == "Spiderette") return 0;
            if (gametype == "Easthaven") return 0;
            if (gametype == "Rainbow") return 2;
            if (gametype == "Whitehead") return 0;
            if (gametype == "Forty Thieves") return 0;
            if (gametype == "Joker Forty Thieves") return 0;
            if (gametype == "Scorpion") return 0;
            return -1;
        }

        /// <summary>
        /// Games not listed, such as Ace to King, Memory and Memory Hard, get 0 tableau columns.
        /// "Board" has 10 columns here but appears in none of the stock, waste, reserve or storage
        /// tables, so it gets every default there.
        /// </summary>
        public int GetTableauPositions()
        {
            if (gametype == "King Albert") return 9;
            if (gametype == "Batsford") return 10;
            if (gametype == "Easthaven") return 7;
            if (gametype == "Klondike") return 7;
            if (gametype == "Spiderette") return 7;
            if (gametype == "Spider" || gametype == "Spider One Suit" || gametype == "Spider Two Suit") return 10;
            if (gametype == "Maria") return 9;
            if (gametype == "Klondike by Threes") return 7;
            if (gametype == "Whitehead") return 7;
            if (gametype == "Legion") return 8;
            if (gametype == "FreeCell") return 8;
            if (gametype == "Stonewall") return 6;
            if (gametype == "Canfield") return 4;
            if (gametype == "Rainbow") return 4;
            if (gametype == "Osmosis") return 4;
            if (gametype == "Peek") return 4;
            if (gametype == "Board") return 10;
            if (gametype == "Forty Thieves") return 10;
            if (gametype == "Joker Forty Thieves") return 10;
            if (gametype == "Beleaguered Castle") return 8;
            if (gametype == "Mrs Mop") return 13;
            if (gametype == "Streets and Alleys") return 8;
            if (gametype == "Yukon") return 7;
            if (gametype == "Scorpion") return 7;
            return 0;
        }

        public bool GetAllowAutoMode()
        {
            // Memory, Memory Hard, Osmosis and Peek are refused here. AllowBack refuses exactly
            // the same four games, so the two lists need to be edited together.
            if (gametype == "Memory") return false;
            if (gametype == "Memory Hard") return false;
            if (gametype == "Osmosis") return false;
            if (gametype == "Peek") return false;
            return true;
        }

        public bool AllowBack()
        {
           if (gametype == "Memory") return false;
           if (gametype == "Memory Hard") return false;
           if (gametype == "Osmosis") return false;
           if (gametype == "Peek") return false;
           return true;
        }

        public int StartScore()
        {
            // Only five games start with a non-zero value: Beleaguered Castle with 8, and Osmosis,
            // Peek, Canfield and Rainbow with 2. All other games, including unknown names, start
            // at 0.
            if (gametype == "Osmosis") return 2;
            if (gametype == "Peek") return 2;
            if (gametype == "Canfield") return 2;
            if (gametype == "Rainbow") return 2;
            if (gametype == "Beleaguered Castle") return 8;
            return 0;
        }

        public bool UseJoker()
        {
            // True only for Joker Forty Thieves. In every other layout and rule method here it
            // gives the same answers as Forty Thieves, including the "Double" deck and 8
            // foundations.
            if (gametype == "Joker Forty Thieves") return true;
            return false;
        }

        public bool UseRightStick()
        {
            // Reads the GameType property instead of the field; the getter returns the same field,
            // so the result does not change. The games returning false include all four games that
            // GetTableauStyle marks "Right", along with Ace to King and both Memory games.
            if (GameType == "Ace to King") return false;
            if (GameType == "Memory") return false;
            if (GameType == "Memory Hard") return false;
            if (GameType == "Beleaguered Castle") return false;
            if (GameType == "Streets and Alleys") return false;
            if (GameType == "Osmosis") return false;
            if (GameType == "Peek") return false;
            return true;
        }

        /// <summary>
        /// The GameType parameter hides the GameType property, so the medal is judged for the name
        /// passed in, not the selected game. Each game is tested on one measure only. myTime is in
        /// seconds: Beleaguered Castle's 170 matches "2:50" on SetChallenge page 2. The storage
        /// test uses a strict less-than, so FreeCell gold allows 0 or 1 uses. Every percentage test
        /// also needs GamesPlayed above 29, so with 29 games played even 100% fails. Unknown names
        /// return false.
        /// </summary>
        public bool GoldMedalTest(string GameType, int myTime, int StorageUsed, int GameScore, int GamesPlayed, float pcntwon, int gameswon)
        {
            if (GameType == "Beleaguered Castle" && myTime <= 170) return true;
            if (GameType == "Board" && myTime <= 70) return true;
            if (GameType == "Canfield" && myTime <= 160) return true;
            if (GameType == "Easthaven" && myTime <= 90) return true;
            if (GameType == "Klondike" && myTime <= 100) return true;
            if (GameType == "Legion" && myTime <= 110) return true;
            if (GameType == "Rainbow" && myTime <= 135) return true;
            if (GameType == "Spider One Suit" && myTime <= 260) return true;
            if (GameType == "Whitehead" && myTime <= 105) return true;
            if (GameType == "Yukon" && myTime <= 140) return true;
            if (GameType == "Ace to King" && GameScore >= 89) return true;
            if (GameType == "Batsford" && gameswon >= 10) return true;
            if (GameType == "FreeCell" && StorageUsed < 2) return true;
            if (GameType == "Klondike by Threes" && pcntwon >= 20f && GamesPlayed > 29) return true;
            if (GameType == "Maria" && gameswon >= 10) return true;
            if (GameType == "Memory" && GameScore >= 96) return true;
            if (GameType == "Memory Hard" && GameScore >= 92) return true;
            if (GameType == "Spider" && pcntwon >= 10.0f && GamesPlayed > 29) return true;
            if (GameType == "Spider Two Suit" && pcntwon >= 60.0f && GamesPlayed > 29) return true;
            if (GameType == "Spiderette" && gameswon >= 10) return true;
            if (GameType == "Stonewall" && pcntwon >= 15.0f && GamesPlayed > 29) return true;
            if (GameType == "Osmosis" && pcntwon >= 7.0f && GamesPlayed > 29) return true;
            if (GameType == "Peek" && gameswon >= 10) return true;
            if (GameType == "King Albert" && gameswon >= 10) return true;
            if (GameType == "Forty Thieves" && gameswon >= 10) return true;
            if (GameType == "Joker Forty Thieves" && pcntwon >= 12.0f && GamesPlayed > 29) return true;
            if (GameType == "Streets and Alleys" && gameswon >= 10) return true;
            if (GameType == "Scorpion" && gameswon >= 5) return true;
            if (GameType == "Mrs Mop" && gameswon >= 10) return true;
            return false;
        }

        /// <summary>
        /// Same layout as GoldMedalTest with looser limits. A result that earns gold also meets the
        /// silver limit for every time, score, percentage, win-count and storage challenge.
        /// </summary>
        public bool SilverMedalTest(string GameType, int myTime, int StorageUsed, int GameScore, int GamesPlayed, float pcntwon, int gameswon)
        {
            // Worked example: Klondike won in 105 seconds fails gold (105 > 100) but passes silver
            // here (105 <= 110). Spider at 9.5% over 30 games fails gold, which needs 10, but
            // passes silver, which needs 8. Over 29 games it fails every tier.
            if (GameType == "Beleaguered Castle" && myTime <= 190) return true;
            if (GameType == "Board" && myTime <= 80) return true;
            if (GameType == "Canfield" && myTime <= 180) return true;
            if (GameType == "Easthaven" && myTime <= 100) return true;
            if (GameType == "Klondike" && myTime <= 110) return true;
            if (GameType == "Legion" && myTime <= 120) return true;
            if (GameType == "Rainbow" && myTime <= 150) return true;
            if (GameType == "Spider One Suit" && myTime <= 280) return true;
            if (GameType == "Whitehead" && myTime <= 120) return true;
            if (GameType == "Yukon" && myTime <= 160) return true;
            if (GameType == "Ace to King" && GameScore >= 87) return true;
            if (GameType == "Batsford" && gameswon >= 5) return true;
            if (GameType == "FreeCell" && StorageUsed < 3) return true;
            if (GameType == "Klondike by Threes" && pcntwon >= 17f && GamesPlayed > 29) return true;
            if (GameType == "Maria" && gameswon >= 5) return true;
            if (GameType == "Memory" && GameScore >= 93) return true;
            if (GameType == "Memory Hard" && GameScore >= 88) return true;
            if (GameType == "Spider" && pcntwon >= 8.0f && GamesPlayed > 29) return true;
            if (GameType == "Spider Two Suit" && pcntwon >= 50.0f && GamesPlayed > 29) return true;
            if (GameType == "Spiderette" && gameswon >= 5) return true;
            if (GameType == "Stonewall" && pcntwon >= 10.0f && GamesPlayed > 29) return true;
            if (GameType == "Osmosis" && pcntwon >= 6.0f && GamesPlayed > 29) return true;
            if (GameType == "Peek" && gameswon >= 5) return true;
            if (GameType == "King Albert" && gameswon >= 5) return true;
            if (GameType == "Forty Thieves" && gameswon >= 5) return true;
            if (GameType == "Joker Forty Thieves" && pcntwon >= 10.0f && GamesPlayed > 29) return true;
            if (GameType == "Streets and Alleys" && gameswon >= 5) return true;
            if (GameType == "Scorpion" && gameswon >= 3) return true;
            if (GameType == "Mrs Mop" && gameswon >= 5) return true;
            return false;
        }

        /// <summary>
        /// This is the loosest tier: each win-count game needs only one win, and FreeCell allows up
        /// to 3 storage uses. Each tier is tested on its own and any gold or silver result also
        /// passes here, so finding the best medal means testing gold first, then silver, then
        /// bronze.
        /// </summary>
        public bool BronzeMedalTest(string GameType, int myTime, int StorageUsed, int GameScore, int GamesPlayed, float pcntwon, int gameswon)
        {
            if (GameType == "Beleaguered Castle" && myTime <= 210) return true;
            if (GameType == "Board" && myTime <= 90) return true;
            if (GameType == "Canfield" && myTime <= 200) return true;
            if (GameType == "Easthaven" && myTime <= 110) return true;
            if (GameType == "Klondike" && myTime <= 120) return true;
            if (GameType == "Legion" && myTime <= 130) return true;
            if (GameType == "Rainbow" && myTime <= 165) return true;
            if (GameType == "Spider One Suit" && myTime <= 300) return true;
            if (GameType == "Whitehead" && myTime <= 135) return true;
            if (GameType == "Yukon" && myTime <= 180) return true;
            if (GameType == "Ace to King" && GameScore >= 85) return true;
            if (GameType == "Batsford" && gameswon >= 1) return true;
            if (GameType == "FreeCell" && StorageUsed < 4) return true;
            if (GameType == "Klondike by Threes" && pcntwon >= 15f && GamesPlayed > 29) return true;
            if (GameType == "Maria" && gameswon >= 1) return true;
            if (GameType == "Memory" && GameScore >= 90) return true;
            if (GameType == "Memory Hard" && GameScore >= 84) return true;
            if (GameType == "Spider" && pcntwon >= 5.0f && GamesPlayed > 29) return true;
            if (GameType == "Spider Two Suit" && pcntwon >= 40.0f && GamesPlayed > 29) return true;
            if (GameType == "Spiderette" && gameswon >= 1) return true;
            if (GameType == "Stonewall" && pcntwon >= 5.0f && GamesPlayed > 29) return true;
            if (GameType == "Osmosis" && pcntwon >= 5.0f && GamesPlayed > 29) return true;
            if (GameType == "Peek" && gameswon >= 1) return true;
            if (GameType == "King Albert" && gameswon >= 1) return true;
            if (GameType == "Forty Thieves" && gameswon >= 1) return true;
            if (GameType == "Joker Forty Thieves" && pcntwon >= 8.0f && GamesPlayed > 29) return true;
            if (GameType == "Streets and Alleys" && gameswon >= 1) return true;
            if (GameType == "Scorpion" && gameswon >= 1) return true;
            if (GameType == "Mrs Mop" && gameswon >= 1) return true;
            return false;
        }

        /// <summary>
        /// PageNum uses the same 0 to 28 numbering as GetGameType. For example, page 21 is Spider
        /// One Suit, whose "4:20" equals the 260 seconds in GoldMedalTest. This text is kept apart
        /// from the medal tests, so changing a limit there also means changing the matching string
        /// here.
        /// </summary>
        public void SetChallenge(int PageNum)
        {
            if (PageNum == 0) { ChallengeL1 = "Achieve the required score"; ChallengeL2 = "Gold: 89   Silver; 87   Bronze: 85"; }
            if (PageNum == 1) { ChallengeL1 = "Win a required number of games"; ChallengeL2 = "Gold:  10   Silver;  5   Bronze:  1  "; }
            if (PageNum == 2) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 2:50  Silver; 3:10  Bronze: 3:30"; }
            if (PageNum == 3) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 1:10  Silver; 1:20  Bronze: 1:30"; }
            if (PageNum == 4) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 2:40  Silver; 3:00  Bronze: 3:20"; }
            if (PageNum == 5) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 1:30  Silver; 1:40  Bronze: 1:50"; }
            if (PageNum == 6) { ChallengeL1 = "Win a required number of games"; ChallengeL2 = "Gold:  10   Silver;  5   Bronze:  1"; }
            if (PageNum == 7) { ChallengeL1 = "Use the Storage Cells less than"; ChallengeL2 = "Gold: 2  Silver; 3  Bronze: 4 times"; }
            if (PageNum == 8) { ChallengeL1 = "Achieve a Percentage Won of"; ChallengeL2 = "Gold: 12% Silver; 10%  Bronze: 8%"; }
            if (PageNum == 9) { ChallengeL1 = "Win a required number of games"; ChallengeL2 = "Gold:  10   Silver;  5   Bronze:  1"; }
            if (PageNum == 10) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 1:40  Silver; 1:50  Bronze: 2:00"; }
            if (PageNum == 11) { ChallengeL1 = "Achieve a Percentage Won of"; ChallengeL2 = "Gold: 20% Silver; 17%  Bronze: 15%"; }
            if (PageNum == 12) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 1:50  Silver; 2:00  Bronze: 2:10"; }
            if (PageNum == 13) { ChallengeL1 = "Win a required number of games"; ChallengeL2 = "Gold:  10   Silver;  5   Bronze:  1"; }
            if (PageNum == 14) { ChallengeL1 = "Achieve the required score"; ChallengeL2 = "Gold: 96   Silver; 93   Bronze: 90"; }
            if (PageNum == 15) { ChallengeL1 = "Achieve the required score"; ChallengeL2 = "Gold: 92   Silver; 88   Bronze: 84"; }
            if (PageNum == 16) { ChallengeL1 = "Achieve a Percentage Won of"; ChallengeL2 = "Gold: 7%   Silver; 6%   Bronze: 5%"; }
            if (PageNum == 17) { ChallengeL1 = "Win a required number of games"; ChallengeL2 = "Gold:  10   Silver;  5   Bronze:  1  "; }
            if (PageNum == 18) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 2:15  Silver; 2:30  Bronze: 2:45"; }
            if (PageNum == 19) { ChallengeL1 = "Win a required number of games"; ChallengeL2 = "Gold:  5   Silver;  3   Bronze:  1"; }
            if (PageNum == 20) { ChallengeL1 = "Achieve a Percentage Won of"; ChallengeL2 = "Gold: 10% Silver; 8%  Bronze: 5%"; }
            if (PageNum == 21) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 4:20  Silver; 4:40  Bronze: 5:00"; }
            if (PageNum == 22) { ChallengeL1 = "Achieve a Percentage Won of"; ChallengeL2 = "Gold: 60% Silver; 50%  Bronze: 40%"; }
            if (PageNum == 23) { ChallengeL1 = "Win a required number of games"; ChallengeL2 = "Gold:  10   Silver;  5   Bronze:  1"; }
            if (PageNum == 24) { ChallengeL1 = "Achieve a Percentage Won of"; ChallengeL2 = "Gold: 15% Silver; 10%  Bronze: 5%"; }
            if (PageNum == 25) { ChallengeL1 = "Win a required number of games"; ChallengeL2 = "Gold:  10   Silver;  5   Bronze:  1"; }
            if (PageNum == 26) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 1:45  Silver; 2:00  Bronze: 2:15"; }
            if (PageNum == 27) { ChallengeL1 = "Win a game within the required time"; ChallengeL2 = "Gold: 2:20  Silver; 2:40  Bronze: 3:00"; }
            if (PageNum == 28) { ChallengeL1 = "Win a required number of games"; ChallengeL2 = "Gold:  10   Silver;  5   Bronze:  1"; }
        }

        public string GetChallengeL1
        {
            // Returns the text last set by SetChallenge, or "error" if no valid page has been set
            // yet.
            get { return ChallengeL1; }
        }
        public string GetChallengeL2
        {
            get { return ChallengeL2; }
        }

        /// <summary>
        /// Upper-case display names in the same 0 to 28 order as GetGameType. Any other n returns
        /// "error".
        /// </summary>
        public string GetGameTypeCaps(int n)
        {
            if (n == 0) return "ACE TO KING";
            if (n == 1) return "BATSFORD";
            if (n == 2) return "BELEAGUERED CASTLE";
            if (n == 3) return "BOARD";
            if (n == 4) return "CANFIELD";
            if (n == 5) return "EASTHAVEN";
            if (n == 6) return "FORTY THIEVES";
            if (n == 7) return "FREECELL";
            if (n == 8) return "JOKER FORTY THIEVES";
            if (n == 9) return "KING ALBERT";
            if (n == 10) return "KLONDIKE";
            if (n == 11) return "KLONDIKE BY THREES";
            if (n == 12) return "LEGION";
            if (n == 13) return "MARIA";
            if (n == 14) return "MEMORY";
            if (n == 15) return "MEMORY HARD";
            if (n == 16) return "OSMOSIS";
            if (n == 17) return "PEEK";
            if (n == 18) return "RAINBOW";
            if (n == 19) return "SCORPION";
            if (n == 20) return "SPIDER";
            if (n == 21) return "SPIDER ONE SUIT";
            if (n == 22) return "SPIDER TWO SUIT";
            if (n == 23) return "SPIDERETTE";
            if (n == 24) return "STONEWALL";
            if (n == 25) return "STREETS AND ALLEYS";
            if (n == 26) return "WHITEHEAD";
            if (n == 27) return "YUKON";
            if (n == 28) return "MRS MOP";
            return "error";
        }

        /// <summary>
        /// Maps index to name: alphabetical from 0 to 27, with Mrs Mop added at 28. A new game
        /// needs the same number in GetGameType, GetGameTypeCaps, GameIndex and SetChallenge.
        /// </summary>
        public string GetGameType(int n)
        {
            if (n == 0) return "Ace to King";
            if (n == 1) return "Batsford";
            if (n == 2) return "Beleaguered Castle";
            if (n == 3) return "Board";
            if (n == 4) return "Canfield";
            if (n == 5) return "Easthaven";
            if (n == 6) return "Forty Thieves";
            if (n == 7) return "FreeCell";
            if (n == 8) return "Joker Forty Thieves";
            if (n == 9) return "King Albert";
            if (n == 10) return "Klondike";
            if (n == 11) return "Klondike by Threes";
            if (n == 12) return "Legion";
            if (n == 13) return "Maria";
            if (n == 14) return "Memory";
            if (n == 15) return "Memory Hard";
            if (n == 16) return "Osmosis";
            if (n == 17) return "Peek";
            if (n == 18) return "Rainbow";
            if (n == 19) return "Scorpion";
            if (n == 20) return "Spider";
            if (n == 21) return "Spider One Suit";
            if (n == 22) return "Spider Two Suit";
            if (n == 23) return "Spiderette";
            if (n == 24) return "Stonewall";
            if (n == 25) return "Streets and Alleys";
            if (n == 26) return "Whitehead";
            if (n == 27) return "Yukon";
            if (n == 28) return "Mrs Mop";
            return "error";
        }

        public int GetIndex(string gamename)
        {
            // Looks up the name passed in; the overload with no arguments looks up the selected
            // game.
            return GameIndex(gamename);
        }
        public int GetIndex()
        {
            return GameIndex(gametype);
        }
        /// <summary>
        /// Inverse of GetGameType: GameIndex(GetGameType(n)) equals n for every n from 0 to 28.
        /// Matching is exact, so the upper-case names from GetGameTypeCaps return -1, as does the
        /// initial "none".
        /// </summary>
        private int GameIndex(string gamename)
        {
            if (gamename == "Ace to King") return 0;
            if (gamename == "Batsford") return 1;
            if (gamename == "Beleaguered Castle") return 2;
            if (gamename == "Board") return 3;
            if (gamename == "Canfield") return 4;
            if (gamename == "Easthaven") return 5;
            if (gamename == "Forty Thieves") return 6;
            if (gamename == "FreeCell") return 7;
            if (gamename == "Joker Forty Thieves") return 8;
            if (gamename == "King Albert") return 9;
            if (gamename == "Klondike") return 10;
            if (gamename == "Klondike by Threes") return 11;
            if (gamename == "Legion") return 12;
            if (gamename == "Maria") return 13;
            if (gamename == "Memory") return 14;
            if (gamename == "Memory Hard") return 15;
            if (gamename == "Osmosis") return 16;
            if (gamename == "Peek") return 17;
            if (gamename == "Rainbow") return 18;
            if (gamename == "Scorpion") return 19;
            if (gamename == "Spider") return 20;
            if (gamename == "Spider One Suit") return 21;
            if (gamename == "Spider Two Suit") return 22;
            if (gamename == "Spiderette") return 23;
            if (gamename == "Stonewall") return 24;
            if (gamename == "Streets and Alleys") return 25;
            if (gamename == "Whitehead") return 26;
            if (gamename == "Yukon") return 27;
            if (gamename == "Mrs Mop") return 28;
            return -1;
        }

        public string GetWinRatio(string n)
        {
            // Returns a text estimate of how often a game is won, with "Purely Skill" for Ace to
            // King, FreeCell and both Memory games. Any name not matched returns "error".
            if (n == "Ace to King") return "Purely Skill";
            if (n == "Beleaguered Castle") return "1 in 4";
            if (n == "Batsford") return "1 in 20";
            if (n == "Board") return "1 in 3";
            if (n == "Canfield") return "1 in 15";
            if (n == "Easthaven") return "2 in 5";
            if (n == "Forty Thieves") return "1 in 15";
            if (n == "FreeCell") return "Purely Skill";
            if (n == "Joker Forty Thieves") return "1 in 10";
            if (n == "King Albert") return "1 in 15";
            if (n == "Klondike") return "1 in 3";
            if (n == "Klondike by Threes") return "1 in 6";
            if (n == "Legion") return "1 in 3";
            if (n == "Maria") return "1 in 20";
            if (n == "Memory" || n == "Memory Hard") return "Purely Skill";
            if (n == "Osmosis") return "1 in 20";
            if (n == "Peek") return "1 in 18";
            if (n == "Rainbow") return "1 in 3";
            if (n == "Scorpion") return "1 in 30";
            if (n == "Spider") return "1 in 15";
            if (n == "Spiderette") return "1 in 15";
            if (n == "Spider One Suit") return "4 in 5";
            if (n == "Spider Two Suit") return "2 in 5";
            if (n == "Stonewall") return "1 in 10";
            if (n == "Streets and Alleys") return "1 in 10";
            if (n == "Whitehead") return "1 in 3";
            if (n == "Yukon") return "1 in 5";
            return "error";
        }

        public string GetDifficulty(string n)
        {
            // Only King Albert, Memory Hard and Streets and Alleys are "Hard". Every name not
            // listed, unknown names included, falls through to "Easy".
            if (n == "Klondike by Threes") return "Medium";
            if (n == "Canfield") return "Medium";
            if (n == "King Albert") return "Hard";
            if (n == "Memory Hard") return "Hard";
            if (n == "Stonewall") return "Medium";
            if (n == "FreeCell") return "Medium";
            if (n == "Batsford") return "Medium";
            if (n == "Spider") return "Medium";
            if (n == "Osmosis") return "Medium";
            if (n == "Peek") return "Medium";
            if (n == "Maria") return "Medium";
            if (n == "Forty Thieves") return "Medium";
            if (n == "Joker Forty Thieves") return "Medium";
            if (n == "Beleaguered Castle") return "Medium";
            if (n == "Ace to King") return "Medium";
            if (n == "Yukon") return "Medium";
            if (n == "Streets and Alleys") return "Hard";
            return "Easy";
        }


        public string[] GetLines()
        {
            // GameType must have been set first, because rules is created only in its setter. The
            // lines come from the GameRules built for the most recently assigned game.
            return rules.GetLines();
        }
    }
}
