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
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// This method tests snap menu navigation with dpad
        /// </summary>
        private void SnapMenuUpdate() 
        {
            // "Used" means a shoulder button already acted once for this hold, so nothing more
            // happens this frame.
            String DPadResult = GetDPadResult ();
            String DpadHeld;
            if (DPadResult != "none") {
                if (DPadResult == "Used") { return; }
                // "Used" indicates L/R Shoulder button has already been activated once
                DpadHeld = DPadResult;
            } // End If
            else {
                // With no D-pad direction, the thumbstick drives the menu through an accumulator,
                // so a held stick repeats at a controlled rate instead of every frame.
                DpadHeld = GetNoCurDirection(PadState);
                String oldDir;
                float ChangeNo;
                oldDir = GetNoCurDirection(OldPadState);
                ChangeNo = 2;
                // A direction that has just changed gets a weight of 55, so a full push (1.0 * 55
                // = 55) passes the 30 threshold on its first frame. A held direction adds only 2
                // per frame, so at full deflection it repeats about every 15 frames (15 * 2 = 30).
                if (oldDir != DpadHeld) { ChangeNo = 55; }
                float DirSpeed;
                if (DpadHeld == "Left" || DpadHeld == "Right") { DirSpeed = PadState.ThumbSticks.Left.X; }
                else { DirSpeed = PadState.ThumbSticks.Left.Y; }
                // This return comes after DirSpeed is set but before the counter is touched, so a
                // released stick leaves any partial count in place.
                if (DpadHeld == "none") { return; }
                // A stick that reverses sign clears the count, so travel in the old direction
                // never delays movement in the new one.
                if (NoCursYCounter < 0 && DirSpeed > 0) { NoCursYCounter = 0; }
                if (NoCursYCounter > 0 && DirSpeed < 0) { NoCursYCounter = 0; }
                NoCursYCounter += DirSpeed * ChangeNo;
                // Inside the ±30 band there is not yet enough push for a step. Once past it, the
                // counter resets to 0 and one snap happens.
                if (NoCursYCounter > -30 && NoCursYCounter < 30) { return; }
                NoCursYCounter = 0;
            } // End Else

            if (ShowGameSel) {
                // Game selection uses indices 1-10 for list rows, 11-13 for the bottom buttons (11
                // right, 13 left) and 18 or above for the far-right button. Up from 12 or 13 steps
                // by -2 or -3 so that it lands back on row 10.
                if (SnapMenuIndex <= 11 && DpadHeld == "Up") { SnapGameSel(-1); }
                if (SnapMenuIndex == 12 && DpadHeld == "Up") { SnapGameSel(-2); }
                if (SnapMenuIndex == 13 && DpadHeld == "Up") { SnapGameSel(-3); }
                if (SnapMenuIndex < 11 && DpadHeld == "Down") { SnapGameSel(1); }
                if (SnapMenuIndex > 10 && SnapMenuIndex < 18 && DpadHeld == "Left") 
                { SnapGameSel(1); }
                // From the far-right area, Left forces the index to 11 and then snaps with no
                // change, which recomputes the cursor there.
                if (SnapMenuIndex >= 18 && DpadHeld == "Left") { SnapMenuIndex = 11; SnapGameSel(0); }
                // The +10 step from 11 lands on 21, which the far-right button handles (index 20
                // or above). It is reachable only in trial mode.
                if (SnapMenuIndex == 11 && DpadHeld == "Right" && Guide.IsTrialMode == true) 
                { SnapGameSel(10); }
                // Moving right along the bottom buttons lowers the index (13 -> 12 -> 11), because
                // the button numbers run right to left.
                if (SnapMenuIndex > 11 && SnapMenuIndex < 18 && DpadHeld == "Right") 
                { SnapGameSel(-1); }
            } // End If
            if (ShowStatistics) {
                // Stats buttons run 1-4 from left to right, and these guards stop steps past
                // either end.
                if (SnapMenuIndex > 1 && DpadHeld == "Left") { SnapStats (-1); }
                if (SnapMenuIndex < 4 && DpadHeld == "Right") { SnapStats(1); }
            } // End If
            if (ShowRulesPage) {
                if (SnapMenuIndex > 1 && DpadHeld == "Left") { SnapRules(-1); }
                if (SnapMenuIndex < 3 && DpadHeld == "Right") { SnapRules(1); }
            } // End If
            if (ShowOptionsPage) {
                // Vert: 1=Up, -1=Down, 0=NoChange
                // Horiz: 1=Right, -1=Left, 0=None
                if (SnapMenuIndex >= 3 && DpadHeld == "Up") { SnapOptions(1, 0); }
                if (SnapMenuIndex == 2 && DpadHeld == "Up") { SnapOptions(2, 0); }
                if (SnapMenuIndex == 1 && DpadHeld == "Up") { SnapOptions(3, 0); }
                if (SnapMenuIndex > 3 && DpadHeld == "Down") { SnapOptions(-1, 0); }
                // Left among the bottom buttons (2-3) lowers the index. Rows above 3 use Left and
                // Right to change the horizontal setting instead.
                if (SnapMenuIndex > 1 && SnapMenuIndex < 4 && DpadHeld == "Left") 
                { SnapOptions(-1, 0);  }
                if (SnapMenuIndex < 3 && DpadHeld == "Right") { SnapOptions(1, 0); }
                if (SnapMenuIndex > 3 && DpadHeld == "Right") { SnapOptions(0, 1); }
                if (SnapMenuIndex > 3 && DpadHeld == "Left") { SnapOptions(0, -1); }
            } // End If
            if (ShowLeaderboard)
            {
                Vector2 CenPageTopLeft;
                // The page is 500 pixels wide. In widescreen it sits at a fixed X of 390,
                // otherwise it is centred: with VPW = 800, X = (800 - 500) / 2 = 150.
                if (enableWidescreen) 
                    { CenPageTopLeft = new Vector2(390, 124); }
                else 
                    { CenPageTopLeft = new Vector2(((VPW - 500) / 2), 124); }

                // While the leaderboard shows, the cursor is pinned to the centre bottom button
                // whatever direction was pressed.
                Cursor = new Vector2(CenPageTopLeft.X + 247, 410);
            } // End If
        } // End SnapMenuUpdate

        /// <summary>
        /// This method snaps stats page snap menu about for dpad navigation
        /// </summary>
        /// <param name="myChange">The change required to snap menu</param>
        private void SnapStats(int myChange)
        {
            // The index is clamped to the 1-4 stats buttons.
            SnapMenuIndex += myChange;
            if (SnapMenuIndex > 4) { SnapMenuIndex = 4; }
            if (SnapMenuIndex < 1) { SnapMenuIndex = 1; }
            // While the leaderboard is shown, the stats index is always forced to the centre
            // button (3).
            if (ShowLeaderboard) 
                { SnapMenuIndex = 3; }
            Vector2 CenPageTopLeft;
            if (enableWidescreen) 
                { CenPageTopLeft = new Vector2(390, 124); }
            else 
                { CenPageTopLeft = new Vector2(((VPW - 500) / 2), 124); }

            // All bottom buttons sit at Y = 410 in screen space, not relative to the page. Only
            // their X offset from the page's left edge differs.
            if (SnapMenuIndex == 4) 
                { Cursor = new Vector2(CenPageTopLeft.X + 385, 410); }
            if (SnapMenuIndex == 3) 
                { Cursor = new Vector2(CenPageTopLeft.X + 247, 410); }
            if (SnapMenuIndex == 2) 
                { Cursor = new Vector2(CenPageTopLeft.X + 145, 410); }
            if (SnapMenuIndex == 1) 
                { Cursor = new Vector2(CenPageTopLeft.X + 85, 410); }
        } // End SnapStats

        /// <summary>
        /// This method snaps rules page snap menu about for dpad navigation
        /// </summary>
        /// <param name="myChange">The change required to snap menu</param>
        private void SnapRules(int myChange)
        {
            // The rules page has only three bottom buttons, clamped to 1-3.
            SnapMenuIndex += myChange;
            if (SnapMenuIndex > 3) { SnapMenuIndex = 3; }
            if (SnapMenuIndex < 1) { SnapMenuIndex = 1; }
            Vector2 CenPageTopLeft;
            if (enableWidescreen) 
                { CenPageTopLeft = new Vector2(390, 124); }
            else 
                { CenPageTopLeft = new Vector2(((VPW - 500) / 2), 124); }

            if (SnapMenuIndex == 3) 
                { Cursor = new Vector2(CenPageTopLeft.X + 247, 410); }
            if (SnapMenuIndex == 2) 
                { Cursor = new Vector2(CenPageTopLeft.X + 128, 410); }
            if (SnapMenuIndex == 1) 
                { Cursor = new Vector2(CenPageTopLeft.X + 68, 410); }
        } // End SnapRules

        /// <summary>
        /// This method snaps game selection page snap menu about for dpad navigation
        /// </summary>
        /// <param name="myChange">The change required to snap menu</param>
        private void SnapGameSel(int myChange)
        {
            SnapMenuIndex += myChange;
            // Indices 14-17 have no target and fall back to 13. Values of 18 or more are left
            // alone for the far-right button.
            if (SnapMenuIndex > 13 && SnapMenuIndex < 18) 
                { SnapMenuIndex = 13; }
            if (SnapMenuIndex < 1) { SnapMenuIndex = 1; }
            Vector2 CenPageTopLeft;
            if (enableWidescreen) 
                { CenPageTopLeft = new Vector2(390, 124); }
            else 
                { CenPageTopLeft = new Vector2(((VPW - 500) / 2), 124); }

            // List rows step 24 pixels down the page: row 3 gives Y = 124 + 72 = 196. The
            // bottom-button checks that follow override this.
            Cursor = new Vector2(CenPageTopLeft.X + 220, CenPageTopLeft.Y + SnapMenuIndex * 24);
            if (SnapMenuIndex == 11) 
                { Cursor = new Vector2(CenPageTopLeft.X + 247, 410); }
            if (SnapMenuIndex == 12) 
                { Cursor = new Vector2(CenPageTopLeft.X + 145, 410); }
            if (SnapMenuIndex == 13) 
                { Cursor = new Vector2(CenPageTopLeft.X + 85, 410); }
            if (SnapMenuIndex >= 20) 
                { Cursor = new Vector2(CenPageTopLeft.X + 385, 410); }
        } // End SnapGameSel

        /// <summary>
        /// This method snaps options page snap menu about for dpad navigation
        /// </summary>
        /// <param name="Vert">The vertical snap menu change required</param>
        /// <param name="Horiz">The horizontal snap menu change required</param>
        private void SnapOptions(int Vert, int Horiz)
        {
            // Each options page has its own top index. A step that would pass it is ignored
            // entirely, including any horizontal change.
            if (OptionsPageNum == 0) { if (Vert + SnapMenuIndex > 3) { return; } }
            if (OptionsPageNum == 1) { if (Vert + SnapMenuIndex > 3) { return; } }
            if (OptionsPageNum == 2) { if (Vert + SnapMenuIndex > 8) { return; } }
            if (OptionsPageNum == 3) { if (Vert + SnapMenuIndex > 5) { return; } }
            if (OptionsPageNum == 4) { if (Vert + SnapMenuIndex > 7) { return; } }
            if (OptionsPageNum == 5) { if (Vert + SnapMenuIndex > 11) { return; } }
            if (OptionsPageNum == 6) { if (Vert + SnapMenuIndex > 10) { return; } }
            if (OptionsPageNum == 7) { if (Vert + SnapMenuIndex > 3) { return; } }
            SnapMenuIndex += Vert;
            // The horizontal setting is clamped to 1-9, which moves the cursor 16 pixels per step
            // (210 + 9 * 16 = 354 at most).
            SnapMenuHIndex += Horiz;
            if (SnapMenuHIndex < 1) { SnapMenuHIndex = 1; }
            if (SnapMenuHIndex > 9) { SnapMenuHIndex = 9; }
            Vector2 CenPageTopLeft;
            if (enableWidescreen) 
                { CenPageTopLeft = new Vector2(390, 124); }
            else 
                { CenPageTopLeft = new Vector2(((VPW - 500) / 2), 124); }

            // Rows count upward from the bottom of the page in 48-pixel steps: index 4 gives Y =
            // 124 + 410 - 192 = 342.
            if (OptionsPageNum == 2) 
                { Cursor = new Vector2(CenPageTopLeft.X + 40, 
                    CenPageTopLeft.Y + 410 - SnapMenuIndex * 48); }
            if (OptionsPageNum == 3) 
            { Cursor.Y = CenPageTopLeft.Y + 266 - SnapMenuIndex * 48;
            // Row 5 on page 3 (and rows 5 and 7 on page 4) are plain items at the left margin
            // rather than sliders, so they ignore the horizontal index.
            if (SnapMenuIndex == 5) { Cursor.X = CenPageTopLeft.X + 40; }
            else { Cursor.X = CenPageTopLeft.X + 210 + (SnapMenuHIndex * 16); } }
            if (OptionsPageNum == 4) 
            { Cursor.Y = CenPageTopLeft.Y + 362 - SnapMenuIndex * 48;
                if (SnapMenuIndex == 5 || SnapMenuIndex == 7) 
                { Cursor.X = CenPageTopLeft.X + 40; }
                else { Cursor.X = CenPageTopLeft.X + 210 + (SnapMenuHIndex * 16); }
            }
            if (OptionsPageNum == 5) 
                { Cursor = new Vector2(CenPageTopLeft.X + 180, 
                    CenPageTopLeft.Y + 290 - SnapMenuIndex * 24); }
            if (OptionsPageNum == 6) 
                { Cursor = new Vector2(CenPageTopLeft.X + 180,
                    CenPageTopLeft.Y + 266 - SnapMenuIndex * 24); }
            // Indices 1-3 are the bottom buttons on every options page, so these checks come last
            // and override any row position set above.
            if (SnapMenuIndex == 3) 
                { Cursor = new Vector2(CenPageTopLeft.X + 247, 410); }
            if (SnapMenuIndex == 2) 
                { Cursor = new Vector2(CenPageTopLeft.X + 145, 410); }
            if (SnapMenuIndex == 1) 
                { Cursor = new Vector2(CenPageTopLeft.X + 85, 410); }
        } // End SnapOptions

        /// <summary>
        /// This method places the snap cursor on a new options page: a row the page lacks steps
        /// down to its top row, found as the first row that SnapOptions lets the cursor step up to
        /// </summary>
        private void SnapOptionsPage()
        {
            int Row = SnapMenuIndex;
            while (Row == SnapMenuIndex) { SnapMenuIndex = --Row; SnapOptions(1, 0); }
        } // End SnapOptionsPage

        /// <summary>
        /// This method allows changing of player profile name with keyboard (PC only)
        /// </summary>
        private void KeyChange()
        {
            Boolean shifted = false;
            // Shift is found in a first pass so it applies to every key pressed in the same frame,
            // whatever order the keys are listed in.
            foreach (Keys HeldKey in KeyState.GetPressedKeys()) {
                if (HeldKey == Keys.LeftShift || HeldKey == Keys.RightShift) 
                { shifted = true; } // End If
            } // End Foreach
            foreach (Keys PressedKey in KeyState.GetPressedKeys()) {
                // A key counts as new only if it was not already down last frame. This stops a
                // held key from repeating into the name.
                Boolean NewPress = true;
                foreach (Keys OldKey in OldKeyState.GetPressedKeys()) 
                    { if (PressedKey == OldKey) { NewPress = false; } } // End Foreach
                string myString = PressedKey.ToString();
                Keys myNewKey = PressedKey;
                myString = TestKeyString(myString, ref myNewKey);
                // Escape cancels profile entry and returns the name to the "none" sentinel.
                if (myNewKey == Keys.Escape) {
                    EnableKeys = false;
                    ProfileName = "none";
                    NewProfileInput = false;
                    break;
                } // End If
                // Delete and Back remove one character per press and never add their own key names
                // to the name.
                if (myString == "Delete" || myString == "Back") {
                    if (NewPress) {
                        if (NewProfileString.Length > 0) 
                        { NewProfileString = NewProfileString.Substring(0, 
                            NewProfileString.Length-1); } // End If
                    } // End If
                    myString = "";
                } // End If
                // Any other key whose name is longer than one character, such as an arrow, Caps
                // Lock or a function key, adds nothing.
                if (myString.Length > 1) { myString = ""; }
                if (PressedKey == Keys.LeftShift) { myString = ""; }
                if (PressedKey == Keys.RightShift) { myString = ""; }
                // Key names come back in upper case, such as "A", so without Shift they are
                // lowered. Digits are unaffected.
                if (!shifted) { myString = myString.ToLower(); }
                if (NewPress) { NewProfileString += myString; }
                // Enter ends input even when nothing is typed. A profile is only created when the
                // name is not the "none" sentinel.
                if (PressedKey == Keys.Enter) {
                    EnableKeys = false;
                    ProfileName = NewProfileString;
                    if (ProfileName != "none") {
                    Player1 = new Player(ProfileName, true, NoOfGameTypes, device);
                    ShowProfilePage = false; ShowGameSel = true; }
                } // End If
            } // End Foreach
        } // End KeyChange

        /// <summary>
        /// This method translates keyboard key presses
        /// </summary>
        /// <param name="myStr">The string to translate</param>
        /// <param name="myNewKey">The associated key</param>
        /// <returns>The translated string</returns>

        private string TestKeyString(string myStr, ref Keys myNewKey)
        {
            // Number keys from both the top row and the numpad map to digits by their enum names.
            // Every other unlisted key passes through by name, so letters arrive as "A" to "Z".
            if (myStr == "Space") { return " ";}
            if (myStr == "D1") { return "1";}
            if (myStr == "D2") { return "2";}
            if (myStr == "D3") { return "3";}
            if (myStr == "D4") { return "4";}
            if (myStr == "D5") { return "5";}
            if (myStr == "D6") { return "6";}
            if (myStr == "D7") { return "7";}
            if (myStr == "D8") { return "8";}
            if (myStr == "D9") { return "9";}
            if (myStr == "D0") { return "0"; }
            if (myStr == "NumPad1") { return "1";}
            if (myStr == "NumPad2") { return "2";}
            if (myStr == "NumPad3") { return "3";}
            if (myStr == "NumPad4") { return "4";}
            if (myStr == "NumPad5") { return "5";}
            if (myStr == "NumPad6") { return "6";}
            if (myStr == "NumPad7") { return "7";}
            if (myStr == "NumPad8") { return "8";}
            if (myStr == "NumPad9") { return "9";}
            if (myStr == "NumPad0") { return "0"; }
            // Navigation, punctuation and modifier keys map to an empty string so they add nothing
            // to a profile name.
            if (myNewKey == Keys.PageUp) { return "";}
            if (myNewKey == Keys.PageDown) { return "";}
            if (myNewKey == Keys.End) { return "";}
            if (myNewKey == Keys.Home) { return "";}
            if (myNewKey == Keys.Enter) {return "";}
            if (myNewKey == Keys.OemPeriod) { return ""; }
            if (myNewKey == Keys.OemComma) {return "";}
            if (myNewKey == Keys.OemQuestion) {return "";}
            if (myNewKey == Keys.OemPipe) {return "";}
            if (myNewKey == Keys.OemPlus) {return "";}
            if (myNewKey == Keys.OemMinus) {return "";}
            if (myNewKey == Keys.OemCloseBrackets) {return "";}
            if (myNewKey == Keys.OemOpenBrackets) {return "";}
            if (myNewKey == Keys.OemQuotes) {return "";}
            if (myNewKey == Keys.OemSemicolon) {return "";}
            if (myNewKey == Keys.OemTilde) {return "";}
            if (myNewKey == Keys.Tab) {return "";}
            if (myNewKey == Keys.LeftControl) {return "";}
            if (myNewKey == Keys.LeftAlt) {return "";}
            if (myNewKey == Keys.RightControl) {return "";}
            if (myNewKey == Keys.RightAlt) {return "";}
            if (myNewKey == Keys.Apps) {return "";}
            if (myNewKey == Keys.RightWindows) {return "";}
            if (myNewKey == Keys.LeftWindows) {return "";}
            return myStr; 
        } // End TestKeyString

        /// <summary>
        /// This method tests Ace to King order for turn that has just taken place and 
        /// returns face down and resets variables
        /// </summary>
        private void AceToKingTest()
        {
            // -1 means no card was turned this turn.
            if (Spin1CardNum == -1) { return; }
            // Cards must be turned in PairNum order 0, 1, 2 and so on. A correct card stays face
            // up and advances the expected value.
            if (MemDeck[Spin1CardNum].PairNum == A2KIndex) {
                A2KIndex++;
                MemDeck[Spin1CardNum].FaceDown = false;
            } // End If
            else { // Failed Ace-King test
                // One wrong card restarts the sequence: all 13 cards flip face down and the score
                // drops by one.
                A2KIndex = 0;
                for (int CardLoop = 0; CardLoop < 13; CardLoop++) 
                    { MemDeck[CardLoop].FaceDown = true; } // End For

                GameScore--;
            } // End Else
            SpinCompTimer = 0;
            Spin1Comp = false;
            MemDeck[Spin1CardNum].Spinning = 0;
            NumOfTurns++;
            Spin1CardNum = -1;
            // Reaching 13 means all 13 cards were turned in order.
            if (A2KIndex == 13) { WinGame(); } 
        } // End AceToKingTest

        /// <summary>
        /// This method tests memory card pair for turn that has just taken place and 
        /// returns cards face down.  Sets variables ready for next turn
        /// </summary>

        private void PairTest()
        {
            // A match marks both cards paired. Both cards still flip face down and the score drops
            // on every turn, matched or not.
            if (MemDeck[Spin1CardNum].PairNum == MemDeck[Spin2CardNum].PairNum) {
                MemDeck[Spin1CardNum].Paired = true;
                MemDeck[Spin2CardNum].Paired = true;
                PairsLeft--;
            } // End if
            SpinCompTimer = 0;
            Spin1Comp = false;
            Spin2Comp = false;
            MemDeck[Spin1CardNum].FaceDown = true;
            MemDeck[Spin2CardNum].FaceDown = true;
            MemDeck[Spin1CardNum].Spinning = 0;
            MemDeck[Spin2CardNum].Spinning = 0;
            NumOfTurns++;
            GameScore--;
            Spin1CardNum = -1;
            Spin2CardNum = -1;
            // The game is won once PairsLeft reaches zero.
            if (PairsLeft == 0) { WinGame(); } 
        } // End PairTest

        /// <summary>
        /// This method tests if memory card position is in mouse cursor position
        /// </summary>
        /// <returns>The memory card found, -1=none</returns>
        private int MemLocTest()
        {
            // Only the first 20, 32 or 13 cards are live, depending on the game type. Later slots
            // are never hit-tested.
            for (int CardLoop=0; CardLoop<32; CardLoop++)
            {
                if (GameType == "Memory" && CardLoop == 20) { return -1; }
                if (GameType == "Memory Hard" && CardLoop == 32) { return -1; }
                if (GameType == "Ace to King" && CardLoop == 13) { return -1; }
                if (MemCardLocTest(ref MemDeck[CardLoop])) { return CardLoop; }
            } // End For
            return -1;
        }

        /// <summary>
        /// This method tests a memory card for mouse cursor location
        /// </summary>
        /// <param name="myCard">Card to be tested</param>
        private bool MemCardLocTest(ref MemoryCard myCard) {
            bool LocationTest=false;
            // Location and Extent are the card's top-left and bottom-right corners, and both edges
            // count as inside.
            if (Cursor.X >= myCard.Location.X && Cursor.X <= myCard.Extent.X &&
                Cursor.Y >= myCard.Location.Y && Cursor.Y <= myCard.Extent.Y)
                { LocationTest = true; }
            return LocationTest;
        } // End MemCardLocTest

        /// <summary>
        /// This method handles Memory game card spinning
        /// </summary>
        /// <param name="myCardNum">Card number to spin</param>
        private void SpinTest(int myCardNum)
        {
            if (myCardNum == -1) { return; }
            // Paired cards are out of play and can never be selected again.
            if (MemDeck[myCardNum].Paired == true) { return; }
            if (Spin1CardNum == -1 && MemDeck[myCardNum].Spinning == 0) 
                { StartSpin1(myCardNum); return; }
            // Ace to King flips one card per turn, so a second spin is only started in the pairing
            // games.
            if (Spin2CardNum == -1 && MemDeck[myCardNum].Spinning == 0 &&
                MemDeck[myCardNum].FaceDown == true && GameType != "Ace to King") 
                { StartSpin2(myCardNum); }
        } // End SpinTest

        /// <summary>
        /// This method starts the first card of a (pair) spin
        /// </summary>
        /// <param name="myNum">The card number to start spin</param>
        private void StartSpin1(int myNum)
        {
            if (MemDeck[myNum].FaceDown == false) { return; }
            MemDeck[myNum].Spinning = 1;
            // Every spin starts from an angle of 0.
            Spin1Rot = MathHelper.ToRadians(0);
            Spin1CardNum = myNum;
        } // End StartSpin1

        /// <summary>
        /// This method starts the second card of a (pair) spin
        /// </summary>
        /// <param name="myNum">The card number to start spin</param>

        private void StartSpin2(int myNum)
        {
            if (MemDeck[myNum].FaceDown == false) { return; }
            MemDeck[myNum].Spinning = 2;
            Spin2Rot = MathHelper.ToRadians(0);
            Spin2CardNum = myNum;
        } // End StartSpin2

        /// <summary>
        /// This method tests for request to save or load high scores
        /// </summary>
        private void CheckLoadSaveRequest() 
        {
            // A save takes priority when both flags are set, and both flags are cleared afterwards
            // either way.
            if (SaveRequest || LoadRequest) {
                LBStorage LBStore = new LBStorage();
                if (SaveRequest) 
                    { LBStore.Save(HighScoreList, GameType, device); }
                else 
                    { HighScoreList = LBStore.Load(GameType, device); }

                SaveRequest = false;
                LoadRequest = false;
            } // End If
         } // End CheckLoadSaveRequest

        /// <summary>
        /// This event handler saves player data after the game exits
        /// </summary>
        /// <param name="sender">Standard sender parameter</param>
        /// <param name="e">Standard eventargs parameter</param>
        void Game1_Exiting(object sender, EventArgs e)
        {
            if (ProfileName != "none" && Player1 != null) {
                // Quitting with an unfinished game ends the current win streak before the profile
                // is saved.
                if (GameWon == false) { Player1.EndStreak(); }
                Player1.SavePlayer(); 
            } // End If
        } // end Game1_Exiting

        /// <summary>
        /// This method pauses and restarts the timer
        /// </summary>
        private void PauseGame()
        {
            // Resuming sets the timer status to "Start". Pausing keeps the elapsed time in
            // GTCurrent.
            if (GamePaused) {
                GTStatus = "Start";
                GamePaused = false; return;
            }
            GTCurrent = GTElapsed;
            GamePaused = true;
        } // End PauseGame

        /// <summary>
        /// Tests card pile for hi-jiri to 'Ace of suit at bottom of run' full suit
        /// </summary>
        /// <param name="myPos">The card pile to test</param>
        /// <returns>Boolean:  True-Full suit found, False-No full suit found</returns>

        private bool FullSuitTest(ref Game1.CardPile myPos)
        {
            // A full suit is 13 cards (indices 0-12), with index 0 as the top of the run and ranks
            // rising by one towards index 12. Each card must have status 3 and match card 0's
            // suit.
            if (myPos.TotalCards < 12) { return false; }
            for (int CardNum = 0; CardNum < myPos.TotalCards; CardNum++) 
            {
                Game1.DeckCard TestCard = this.ChooseCard(myPos.PackOrder[CardNum]);
                if (myPos.PackStatus[CardNum] == 3 &&
                    TestCard.Suit == this.ChooseCard(myPos.PackOrder[0]).Suit) {
                    // Reaching index 12 means all 13 cards passed.
                    if (CardNum == 12) { return true; }
                    if (TestCard.Rank != this.ChooseCard(myPos.PackOrder[CardNum + 1]).Rank - 1)
                        { break; }
                } // End If
                else { break;  }
            } // End For
            return false;
        } // End FullSuitTest method

        /// <summary>
        /// This method tries to move full suits to foundation piles when hi-jiri rule applies
        /// </summary>
        private void FoundationFullSuit()
        {
            // FTransferCounter is -1 when idle. The first qualifying tableau pile, checked in
            // order 1-13, is chosen here, and the transfer itself starts on the next call.
            if (FTransferCounter == -1) {
                FoundationToTransfer = -1;
                if (TableauPositions > 0 && FullSuitTest(ref Position1)) {
                    FoundationToTransfer = 1;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 1 && FullSuitTest(ref Position2)) {
                    FoundationToTransfer = 2;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 2 && FullSuitTest(ref Position3)) {
                    FoundationToTransfer = 3;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 3 && FullSuitTest(ref Position4)) {
                    FoundationToTransfer = 4;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 4 && FullSuitTest(ref Position5)) {
                    FoundationToTransfer = 5;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 5 && FullSuitTest(ref Position6)) {
                    FoundationToTransfer = 6;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 6 && FullSuitTest(ref Position7)) {
                    FoundationToTransfer = 7;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 7 && FullSuitTest(ref Position8)) {
                    FoundationToTransfer = 8;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 8 && FullSuitTest(ref Position9)) {
                    FoundationToTransfer = 9;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 9 && FullSuitTest(ref Position10)) {
                    FoundationToTransfer = 10;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 10 && FullSuitTest(ref Position11)) {
                    FoundationToTransfer = 11;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 11 && FullSuitTest(ref Position12)) {
                    FoundationToTransfer = 12;
                    FTransferCounter = 0;
                    return;
                } // End If
                if (TableauPositions > 12 && FullSuitTest(ref Position13)) {
                    FoundationToTransfer = 13;
                    FTransferCounter = 0;
                    return;
                } // End If
            } // End If
            if (FoundationToTransfer != -1) {
                // A suit takes 13 calls, one card per call. After that the state returns to idle.
                if (FTransferCounter == 13) {
                    FTransferCounter = -1;
                    FoundationToTransfer = -1;
                    return;
                } // End If
                bool Success = false;
                string PileToMove = "Position" + FoundationToTransfer.ToString();
                // Foundations are tried in order, and the first one to accept the card takes it.
                // F5-F8 exist only in eight-foundation games.
                Success = FoundationTransfer(PileToMove, "F1Pile");
                if (Success == false) { Success = FoundationTransfer(PileToMove, "F2Pile"); }
                if (Success == false) { Success = FoundationTransfer(PileToMove, "F3Pile"); }
                if (Success == false) { Success = FoundationTransfer(PileToMove, "F4Pile"); }
                if (FoundationPositions == 8) {
                    if (Success == false) 
                        { Success = FoundationTransfer(PileToMove, "F5Pile"); }
                    if (Success == false) 
                        { Success = FoundationTransfer(PileToMove, "F6Pile"); }
                    if (Success == false) 
                        { Success = FoundationTransfer(PileToMove, "F7Pile"); }
                    if (Success == false) 
                        { Success = FoundationTransfer(PileToMove, "F8Pile"); }
                } // End If
                FTransferCounter++;
            } // End If
        } // End FoundationFullSuit() method

        /// <summary>
        /// This method allows the player to transfer cards holding the right shoulder button
        /// </summary>
        private void RShoulderHeld()
        {
            // Nothing moves while a pile is being held or moved.
            if (M2Pile != "none") { return; }
            if (MPile != "none") { return; }
            RShoulderHold = 7;
            // With the full-suit rule, single cards never go up one at a time. Only whole suits
            // move.
            if (FoundationRule == "FullSuit") { FoundationFullSuit(); return; }
            // *** Storage pile check for hold of right shoulder button ***
            for (int StorNum = 1; StorNum <= StoragePositions; StorNum++) {
                string PileToMove = "Storage1";
                if (StorNum == 2) { PileToMove = "Storage2"; }
                if (StorNum == 3) { PileToMove = "Storage3"; }
                if (StorNum == 4) { PileToMove = "Storage4"; }
                if (FoundationTransfer(PileToMove, "F1Pile")) { return; }
                if (FoundationTransfer(PileToMove, "F2Pile")) { return; }
                if (FoundationTransfer(PileToMove, "F3Pile")) { return; }
                if (FoundationTransfer(PileToMove, "F4Pile")) { return; }
                if (FoundationPositions == 8) {
                    if (FoundationTransfer(PileToMove, "F5Pile")) { return; }
                    if (FoundationTransfer(PileToMove, "F6Pile")) { return; }
                    if (FoundationTransfer(PileToMove, "F7Pile")) { return; }
                    if (FoundationTransfer(PileToMove, "F8Pile")) { return; }
                } // End If
            } // End For
            // *** Tableau piles and Waste pile check for right shoulder button ***
            for (int TabNum = 0; TabNum <= TableauPositions; TabNum++) {
                string PileToMove = "Waste";
                if (TabNum == 1) { PileToMove = "Position1"; }
                if (TabNum == 2) { PileToMove = "Position2"; }
                if (TabNum == 3) { PileToMove = "Position3"; }
                if (TabNum == 4) { PileToMove = "Position4"; }
                if (TabNum == 5) { PileToMove = "Position5"; }
                if (TabNum == 6) { PileToMove = "Position6"; }
                if (TabNum == 7) { PileToMove = "Position7"; }
                if (TabNum == 8) { PileToMove = "Position8"; }
                if (TabNum == 9) { PileToMove = "Position9"; }
                if (TabNum == 10) { PileToMove = "Position10"; }
                if (TabNum == 11) { PileToMove = "Position11"; }
                if (TabNum == 12) { PileToMove = "Position12"; }
                if (TabNum == 13) { PileToMove = "Position13"; }
                if (FoundationTransfer(PileToMove, "F1Pile")) { return; }
                if (FoundationTransfer(PileToMove, "F2Pile")) { return; }
                if (FoundationTransfer(PileToMove, "F3Pile")) { return; }
                if (FoundationTransfer(PileToMove, "F4Pile")) { return; }
                if (FoundationPositions == 8) {
                    if (FoundationTransfer(PileToMove, "F5Pile")) { return; }
                    if (FoundationTransfer(PileToMove, "F6Pile")) { return; }
                    if (FoundationTransfer(PileToMove, "F7Pile")) { return; }
                    if (FoundationTransfer(PileToMove, "F8Pile")) { return; }
                } // End If
            } // End For
            // *** Reserve Piles check for right shoulder button ***
            int TempReserveNo = ReserveNumber;
            int NumToMove = 0;
            // Under the "Bottom" reserve rule only the last reserve card is tried, so the loop
            // starts at TotalCards - 1.
            if (CurrentGame.GetReserveRule()=="Bottom" && Reserve.TotalCards > 0) 
                { NumToMove = Reserve.TotalCards - 1; }
            for (; NumToMove < ReserveSize; NumToMove++) {
                if (NumToMove < 0) { return; }
                // ReserveNumber is changed temporarily to pick which reserve card
                // FoundationTransfer uses.
                ReserveNumber = NumToMove;
                if (FoundationTransfer("Reserve", "F1Pile")) { return; }
                if (FoundationTransfer("Reserve", "F2Pile")) { return; }
                if (FoundationTransfer("Reserve", "F3Pile")) { return; }
                if (FoundationTransfer("Reserve", "F4Pile")) { return; }
                if (FoundationPositions == 8) {
                    if (FoundationTransfer("Reserve", "F5Pile")) { return; }
                    if (FoundationTransfer("Reserve", "F6Pile")) { return; }
                    if (FoundationTransfer("Reserve", "F7Pile")) { return; }
                    if (FoundationTransfer("Reserve", "F8Pile")) { return; }
                } // End If
            } // End For
            // The player's reserve selection is restored when no reserve card moved.
            ReserveNumber = TempReserveNo;
        }  // End RShoulderHeld

        /// <summary>
        /// This method ends the game with a win
        /// </summary>
        private void WinGame()
        {
            GameWon = true;
            WinnerTimer = 100;
            // ScoreGame reads the won count, so IncreaseWon must run before it.
            Player1.IncreaseWon();
            GTStatus = "Stopped";
            ScoreGame();
            
            // Leaderboard
            ShowLeaderboard = true; 
            // The cursor goes to the board's OK, as for a card game's win.
            Vector2 CenPageTopLeft = (enableWidescreen) ? new Vector2(390f, 124f) : new Vector2((VPW - 500f) / 2f, 124f);
            Cursor = new Vector2(CenPageTopLeft.X + 247f, 410f);
            Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
            // The profile is saved after scoring, so any medal state set in ScoreGame is included.
            Player1.SavePlayer();
        } // End WinGame()

        /// <summary>
        /// This method determines if the completed game is a high score
        /// and saves it if so
        /// </summary>
        private void ScoreGame()
        {
            LBStorage LBStore = new LBStorage();
            DateTime DTDate = DateTime.Now;
            int GameTime = (int)GTElapsed.TotalSeconds;
            bool MedalWon = false;
            // The win percentage is for all games, because -1 selects the overall figures.
            float PCWon = ((float)Player1.GetGamesWon(-1) / 
                (float)Player1.GetGamesPlayed(-1)) * 100;
            // Medal tests run bronze, then silver, then gold, so one win can award several at
            // once. The stored state only ever goes up.
            if (Player1.GetMedalState(-1) < 1) 
                { if (CurrentGame.BronzeMedalTest(GameType, GameTime, StorageUsed, GameScore,
                    Player1.GetGamesPlayed(-1), PCWon, Player1.GetGamesWon(-1))) { 
                        Player1.SetMedalState(1); MedalWon = true; } } // End If
            if (Player1.GetMedalState(-1) < 2) 
                { if (CurrentGame.SilverMedalTest(GameType, GameTime, StorageUsed, GameScore,
                    Player1.GetGamesPlayed(-1), PCWon, Player1.GetGamesWon(-1))) {
                        Player1.SetMedalState(2); MedalWon = true; } } // End If
            if (Player1.GetMedalState(-1) < 3) 
                { if (CurrentGame.GoldMedalTest(GameType, GameTime, StorageUsed, GameScore,
                    Player1.GetGamesPlayed(-1), PCWon, Player1.GetGamesWon(-1))) {
                        Player1.SetMedalState(3); MedalWon = true; } } // End If
            if (MedalWon) {
                GoldMedal.ResetStatsLoc(enableWidescreen);
                SilverMedal.ResetStatsLoc(enableWidescreen);
                BronzeMedal.ResetStatsLoc(enableWidescreen);
                NewMedalWon = true;
                MedalTimer = System.DateTime.Now.AddSeconds(10);
                MedalTicker = 0;
            } // End If
            
            // Leaderboard
            if (GameScore < HighScoreList.HiScore[9]) {
                AddSoundCue("trumpets fanfar", System.DateTime.Now);
                return;
            } // End If
            // A tie with the last entry only makes the table with a strictly faster time.
            if (GameScore == HighScoreList.HiScore[9] && GameTime >= HighScoreList.Time[9])
                {
                    AddSoundCue("trumpets fanfar", System.DateTime.Now);
                    return;
                } // End If
            int NewHS = 9;
            bool KeepClimbing = true;
            // The new position is found by walking up from the bottom. A higher score, or an equal
            // score with a lower time, outranks the entry. For example, with scores 50, 40, 40
            // (times 90 and 120 for the two 40s), a 40 in 100 seconds lands between them.
            while (KeepClimbing && NewHS >= 0) {
                if (GameScore > HighScoreList.HiScore[NewHS]) { NewHS--; }
                else if (GameScore == HighScoreList.HiScore[NewHS] &&
                    GameTime < HighScoreList.Time[NewHS]) { NewHS--; }
                else { KeepClimbing = false; }
                if (NewHS == -1) {
                    if (KeepClimbing) { KeepClimbing = false; }
                }
            } // End While
            // The walk stops one slot above the insert point, so the increment gives the position
            // to insert at.
            NewHS++;
            NewLBPos = NewHS;
            // Entries from the insert point down shift one slot lower, and the old tenth entry is
            // dropped.
            for (int MovePos = 8; MovePos >= NewHS; MovePos--) {
                HighScoreList.HiScore[MovePos + 1] = HighScoreList.HiScore[MovePos];
                HighScoreList.Time[MovePos + 1] = HighScoreList.Time[MovePos];
                HighScoreList.HMSTime[MovePos + 1] = HighScoreList.HMSTime[MovePos];
                HighScoreList.Name[MovePos + 1] = HighScoreList.Name[MovePos];
                HighScoreList.Date[MovePos + 1] = HighScoreList.Date[MovePos];
            } // End For
            string HMSTime;
            // Hours are folded into minutes: 1h 5m 7s shows as "65:07".
            HMSTime = (GTElapsed.Minutes + (GTElapsed.Hours * 60)).ToString() + ":";
            if (GTElapsed.Seconds > 9) 
                { HMSTime += GTElapsed.Seconds.ToString(); }
            else { HMSTime += "0" + GTElapsed.Seconds.ToString(); }
            HighScoreList.HiScore[NewHS] = GameScore;
            HighScoreList.Time[NewHS] = GameTime;
            HighScoreList.HMSTime[NewHS] = HMSTime;
            HighScoreList.Name[NewHS] = Player1.Name;
            HighScoreList.Date[NewHS] = DTDate;
            // The table is only written later, when CheckLoadSaveRequest sees this flag.
            SaveRequest = true;
            if (MedalWon) { AddSoundCue("trumpets fanfar 2", System.DateTime.Now); }
            else { AddSoundCue("trumpets fanfar", System.DateTime.Now); }
        } // End ScoreGame
    } // End Game1 class
} // End namespace WinSolitaire
