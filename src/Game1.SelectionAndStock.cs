/*
 * Hit-tests the cursor against tableau, storage and foundation piles, picks which cards are
 * lifted, and runs the Stock-to-Waste turns and line deals with their undo. Each SelTest method
 * compares Cursor with the pile's Location. It returns true either when another pile already holds
 * the selection, making this pile a drop target, or when this pile can be picked up; in that case
 * it records BaseCard, PileSelection and the DnDPos grab offset. Stock moves push an entry at
 * BackIndex into BackStore and BackNumStore, and the undo methods read that entry to reverse the
 * move card by card. Every pile keeps its top card at index 0 of PackOrder and PackStatus.
 */
using System;
using System.Windows;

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
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Hit-tests tableau pile number myPileNum. In drag mode it only ever reports a drop
        /// target. Otherwise it also handles picking up, choosing the grabbed card by MoveRule.
        /// </summary>
        private bool PositionSelTest(ref CardPile myPile, int myPileNum)
        {
            //returns True when drag or space bar is down, False otherwise

            bool match = false;
            // Piles numbered past the current game's tableau count never match.
            if (myPileNum > CurrentGame.GetTableauPositions()) { return false; }

            
            // The step between cards in a pile, applied along Y in Down style and along X in Right
            // style.
            int VertDelta = TableauCardSpacing;

            if (DragNDrop)
            {
                // In drag mode the test point is the dragged card rather than the raw cursor:
                // DnDPos is removed, a fixed 35 and 48 are added, and ViewY comes off Y. For
                // example, cursor (300, 400), DnDPos (10, 20) and ViewY 0 give (325, 428).
                Vector2 myTest = new Vector2(Cursor.X - DnDPos.X + 35, Cursor.Y - DnDPos.Y + 48 - ViewY);
                if (CurrentGame.GetTableauStyle() == "Down")
                {
                    // Down style uses the test point only for X. The Y range is checked on the raw
                    // cursor, from 30 above the pile to 276 plus TotalCards + 2 steps, so an empty
                    // pile still has a target area.
                    if (myTest.X > myPile.Location.X && myTest.X < myPile.Location.X + 73 &&
                        TableauPositions >= myPileNum &&
                                           Cursor.Y > (myPile.Location.Y - 30 - ViewY) && Cursor.Y < (276 + (myPile.TotalCards + 2) * VertDelta - ViewY))
                    {
                        match = true;
                    }
                } // end if down
                if (CurrentGame.GetTableauStyle() == "Right")
                {
                    // Right style spreads cards along X, so the horizontal range grows by one step
                    // per card plus two spare steps and 72, while Y stays within 100 of the pile.
                    if (myTest.Y > myPile.Location.Y && myTest.Y < myPile.Location.Y + 100 &&
                        TableauPositions >= myPileNum &&
                                           myTest.X > myPile.Location.X && myTest.X < myPile.Location.X + ((myPile.TotalCards + 2) * VertDelta) + 72)
                    {
                        match = true;
                    }

                } // end if Right             
                // NewProfileString is set to the current selection name on every drag test,
                // whether or not this pile matches.
                NewProfileString = GetCurrentSelected();
                // A drop is reported only onto a pile other than the source. Dropping back on the
                // source, or dragging with nothing selected, gives false.
                if (match && GetCurrentSelected() != "none" && GetCurrentSelected() != myPile.Name)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            //---non-DnD section-----
            else
            {
                match = false;

                if (CurrentGame.GetTableauStyle() == "Down")
                {
                    // Without dragging, the raw cursor is tested, with a 71-pixel X range here
                    // against 73 in drag mode.
                    if (Cursor.X > myPile.Location.X && Cursor.X < myPile.Location.X + 71 &&
                        TableauPositions >= myPileNum &&
                                Cursor.Y > (myPile.Location.Y - 30 - ViewY)  && Cursor.Y < (276 + (myPile.TotalCards + 2) * VertDelta - ViewY))
                    {
                        match = true;
                    }
                }  // end if down

                if (CurrentGame.GetTableauStyle() == "Right")
                {
                    // Right style here allows TotalCards + 1 steps rather than + 2, and subtracts
                    // ViewY from the pile's Y.
                    if (Cursor.Y > myPile.Location.Y - ViewY && Cursor.Y < myPile.Location.Y + 100 - ViewY &&
                        TableauPositions >= myPileNum &&
                               Cursor.X > myPile.Location.X && Cursor.X < myPile.Location.X + ((myPile.TotalCards  + 1) * VertDelta) + 72)
                    {
                        match = true;
                    }
                } // end if Right
                if (match)
                {
                    // A click while another pile is selected makes this pile the destination. The
                    // pick-up path below runs only when nothing is selected or this pile is
                    // already the selection.
                    if (GetCurrentSelected() != "none" && GetCurrentSelected() != myPile.Name)
                    { return true; }
                    else //select a pile with a mouse or A button
                    {
                        // For multi-card rules the card under the cursor comes from
                        // SelectionIndexTest. A result of -1 means the cursor missed every band,
                        // so nothing is picked up.
                        if (MoveRule != "Single") //when single, always pickup top card
                        {
                            PileSelection = SelectionIndexTest(myPile.Name);
                            if (PileSelection == -1) { return false; }
                            myPile.BaseCard = ChooseCard(myPile.PackOrder[PileSelection]);
                            if (CurrentGame.GetTableauStyle() == "Right")
                            {
                                // DnDPos keeps the cursor's offset from the chosen card, which is
                                // drawn TotalCards - PileSelection - 1 steps out from Location.
                                // With 5 cards, spacing 20 and PileSelection 1, the card is 3
                                // steps (60 pixels) out, so a cursor 70 pixels right of Location
                                // gives an X offset of 10.
                                DnDPos = new Vector2(Cursor.X - (myPile.Location.X + (myPile.TotalCards - PileSelection - 1) * VertDelta),
                                                        Cursor.Y - myPile.Location.Y);
                            }
                            else
                            {
                                // Same offset as above, taken along Y for the Down layout.
                                DnDPos = new Vector2(Cursor.X - myPile.Location.X,
                                                        Cursor.Y - (myPile.Location.Y + (myPile.TotalCards - PileSelection - 1) * VertDelta));
                            }
                        }
                        else //single test
                        {
                            if (CurrentGame.GetTableauStyle() == "Down")
                            {
                                // Under the Single rule only the top card's band is accepted. It
                                // starts TotalCards - 1 steps below Location and ends at 276 plus
                                // the same offset.
                                if (Cursor.Y < (myPile.Location.Y + (myPile.TotalCards - 1) * VertDelta - ViewY) ||
                                                Cursor.Y > (276 + (myPile.TotalCards - 1) * VertDelta - ViewY))
                                { return false; }
                            }
                            if (CurrentGame.GetTableauStyle() == "Right")
                            {
                                // In Right style the top card spans 72 pixels, starting TotalCards
                                // - 1 steps right of Location.
                                if (Cursor.X < (myPile.Location.X + (myPile.TotalCards - 1) * VertDelta) ||
                                                Cursor.X > (myPile.Location.X + 72 + (myPile.TotalCards - 1) * VertDelta))
                                { return false; }
                            }
                            myPile.BaseCard = ChooseCard(myPile.PackOrder[0]);
                            // The top card is index 0, so the offset below is worked out for it.
                            PileSelection = 0;
                            if (CurrentGame.GetTableauStyle() == "Right")
                            {
                                DnDPos = new Vector2(Cursor.X - (myPile.Location.X + (myPile.TotalCards - PileSelection - 1) * VertDelta),
                                                        Cursor.Y - myPile.Location.Y);
                            }
                            else
                            {
                                DnDPos = new Vector2(Cursor.X - myPile.Location.X,
                                                        Cursor.Y - (myPile.Location.Y + (myPile.TotalCards - PileSelection - 1) * VertDelta));
                            }
                        }
                        // OrderSuit lifts a group only if every card above the chosen one, indices
                        // 0 to PileSelection - 1, has a PackOrder name ending in the chosen card's
                        // suit letter. For example, picking index 2 under a Hearts card checks
                        // that entries 0 and 1 end in H. BaseCard and DnDPos are already set when
                        // this returns false.
                        if (MoveRule == "OrderSuit")
                        {
                            int n = 0;
                            DeckCard testCard = ChooseCard(myPile.PackOrder[PileSelection]);
                            // A suit outside the four names below leaves the letter at B.
                            string testSuit = "B";
                            if (testCard.Suit == "Hearts") { testSuit = "H"; }
                            if (testCard.Suit == "Diamonds") { testSuit = "D"; }
                            if (testCard.Suit == "Clubs") { testSuit = "C"; }
                            if (testCard.Suit == "Spades") { testSuit = "S"; }
                            // Index 0 is the top, so this walks only the cards lying over the
                            // chosen one.
                            while (n < PileSelection)
                            {
                                if (!myPile.PackOrder[n].EndsWith(testSuit))
                                { return false; }
                                n++;
                            }
                        }
                        return true;
                    }
                }
                // The cursor is outside this pile's area.
                return false;
            }

        }

        /// <summary>
        /// Storage piles are tested as one 71 by 96 box at Location, and only if myPileNum is
        /// within StoragePositions. With another pile selected the storage is a drop target.
        /// Otherwise its index 0 card becomes BaseCard and DnDPos records the grab offset, and true
        /// is returned in both cases.
        /// </summary>
        private bool StorageSelTest(ref CardPile myPile, int myPileNum)
        {
            //returns True when drag or space bar is down, False otherwise

            if (Cursor.X > myPile.Location.X && Cursor.X < myPile.Location.X + 71 && StoragePositions >= myPileNum &&
                                           Cursor.Y > myPile.Location.Y && Cursor.Y < myPile.Location.Y + 96)
            {
                if (GetCurrentSelected() != "none" && GetCurrentSelected() != myPile.Name)
                { return true; }
                else
                {
                    myPile.BaseCard = ChooseCard(myPile.PackOrder[0]);
                    DnDPos = new Vector2(Cursor.X - myPile.Location.X, Cursor.Y - myPile.Location.Y);
                    return true;
                }
            }
            else
            { return false; }
        }

        /// <summary>
        /// Foundations are mostly drop targets. A foundation can be picked up only when nothing is
        /// selected and its index 0 entry is "Joker". In that case it becomes the selection with
        /// PileSelection 0.
        /// </summary>
        private bool FoundationSelTest(ref CardPile myPile, int myPileNum)
        {
            if (FoundationPositions < myPileNum) { return false; }
            // RightSpread widens the target by 71 per card plus 100, but only for drops. With 3
            // cards it runs 313 pixels right of Location.
            if ((CurrentGame.GetFoundationStyle() == "RightSpread")
                && (Cursor.X > myPile.Location.X) && (Cursor.X < myPile.Location.X + (71 * myPile.TotalCards) + 100)
                && (Cursor.Y > myPile.Location.Y && Cursor.Y < myPile.Location.Y + 96)
                  && GetCurrentSelected() != "none" && GetCurrentSelected() != myPile.Name)
            {
                return true;
            }
            if (Cursor.X > myPile.Location.X && Cursor.X < myPile.Location.X + 71 &&
                                  Cursor.Y > myPile.Location.Y && Cursor.Y < myPile.Location.Y + 96)
            {
                if (GetCurrentSelected() != "none" && GetCurrentSelected() != myPile.Name)
                { return true; }
                if (GetCurrentSelected() == "none" && myPile.PackOrder[0] == "Joker")
                {
                    if (!GameOptions.UseDragNDrop)
                    {
                        // Returns false while A is held, so the selection is made on a later call
                        // once A is no longer pressed.
                        if (PadState.Buttons.A == ButtonState.Pressed) { return false; }//needed for A button
                        PileSelection = 0;
                        // Unlike the tableau and storage tests, this path marks the pile selected
                        // itself through UpdateSelected.
                        UpdateSelected(myPile.Name);
                        return true; //A button selects even if you don't hold it
                    }
                    else
                    {
                        // In drag mode the grab offset is also recorded, so later drag tests can
                        // subtract it from the cursor.
                        DnDPos = new Vector2(Cursor.X - myPile.Location.X, Cursor.Y - myPile.Location.Y);
                        PileSelection = 0;
                        UpdateSelected(myPile.Name);
                        return true;
                    }


                }
            }
            return false;
        }

        /// <summary>
        /// Maps Cursor.Y alone to a PackOrder index of the named pile, so it follows the Down
        /// layout only. It returns -1 for an empty pile or for a cursor outside every band.
        /// </summary>
        private int SelectionIndexTest(string myPileName)
        {
            //when one click, returns TotalCards -1
            //when clicked and dragged, returns the index number (1-TotalCards) of selected pile
            CardPile myPile = GetPile(myPileName);
            if (myPile.TotalCards == 0) { return -1; } //no positions w/ 0 cards
            if (myPile.TotalCards == 1) { return 0; } //only 1 card

            // lowStatusCount counts cards whose status is below 3. These are laid out first and
            // cannot start a pick-up, so the scan begins just past them.
            int index = 0;
            int lowStatusCount = 0;
            for (; index < myPile.TotalCards; index++)
            { if (myPile.PackStatus[index] < 3) { lowStatusCount++; } }
            index = myPile.TotalCards - lowStatusCount - 1;
            int VertChange = TableauCardSpacing;
            // For example, take spacing 20 and 5 cards with 2 below status 3. Then lowStatusCount
            // is 2, index starts at 2 and myBound is 220. A cursor at 220–240 gives 2, and 240–260
            // gives 1. The top card gets the full 91-pixel face, so 260–351 gives 0.
            int myBound = 180 + (lowStatusCount * VertChange);
            while (index > 0)
            {
                // Bands are open intervals. A cursor exactly on a boundary matches neither
                // neighbour and can fall through to -1.
                if (Cursor.Y > (myBound - ViewY) && Cursor.Y < (myBound + VertChange - ViewY)) { return index; }
                myBound = myBound + VertChange;
                index--;
            }
            //looping should end at 0
            if (Cursor.Y > (myBound - ViewY) && Cursor.Y < (myBound + 91 - ViewY)) { return 0; }
            // A -1 makes PositionSelTest refuse the pick-up.
            return -1;
        }

        
        /// <summary>
        /// Deals one Stock card onto each active tableau position in order, Position1 first, and
        /// records the whole line as a single undo entry.
        /// </summary>
        private void StockDealLine()
        {
            //This is a different type of Tableau building (where Stock cards are dealt to every position) and
            // the cards are stacked to the top of the Position piles
            // when Stock is empty, do nothing in line deal stock mode

            if (Stock.TotalCards == 0) { return; } //do nothing feature

            int dealtCount = 0;
            // StockDealCard returns 0 once the stock runs out mid-line. The positions that did
            // receive a card are therefore always Position1 through Position dealtCount.
            if ((TableauPositions >= 1)) { dealtCount = dealtCount + StockDealCard(ref Position1); }
            if ((TableauPositions >= 2)) { dealtCount = dealtCount + StockDealCard(ref Position2); }
            if ((TableauPositions >= 3)) { dealtCount = dealtCount + StockDealCard(ref Position3); }
            if ((TableauPositions >= 4)) { dealtCount = dealtCount + StockDealCard(ref Position4); }
            if ((TableauPositions >= 5)) { dealtCount = dealtCount + StockDealCard(ref Position5); }
            if ((TableauPositions >= 6)) { dealtCount = dealtCount + StockDealCard(ref Position6); }
            if ((TableauPositions >= 7)) { dealtCount = dealtCount + StockDealCard(ref Position7); }
            if ((TableauPositions >= 8)) { dealtCount = dealtCount + StockDealCard(ref Position8); }
            if ((TableauPositions >= 9)) { dealtCount = dealtCount + StockDealCard(ref Position9); }
            if ((TableauPositions >= 10)) { dealtCount = dealtCount + StockDealCard(ref Position10); }
            if ((TableauPositions >= 11)) { dealtCount = dealtCount + StockDealCard(ref Position11); }
            if ((TableauPositions >= 12)) { dealtCount = dealtCount + StockDealCard(ref Position12); }
            if ((TableauPositions >= 13)) { dealtCount = dealtCount + StockDealCard(ref Position13); }
            // BackStore names the action "StockLineDeal" and BackNumStore keeps how many positions
            // got a card, for UndoStockDealLine. With 10 positions and 4 Stock cards left,
            // dealtCount is 4 and only Position1 to Position4 changed.
            BackIndex = BackIndex + 1;
            BackCount = 0;
            BackStore[1, BackIndex] = "StockLineDeal";
            BackNumStore[BackIndex] = dealtCount;
        }

        /// <summary>
        /// Reverses StockDealLine from the highest position down, undoing Position k only when
        /// dealtCount is at least k. Going in reverse puts Position1's card back last, so it ends
        /// on top of the Stock as before the deal. With dealtCount 3, Position3, then 2, then 1 are
        /// undone.
        /// </summary>
        private void UndoStockDealLine()
        {
            //BackNumStore holds the number of cards to remove from the line
            int dealtCount = BackNumStore[BackIndex];

            if ((TableauPositions >= 13) && (dealtCount > 12)) { UndoStockDealCard(ref Position13); }
            if ((TableauPositions >= 12) && (dealtCount > 11)) { UndoStockDealCard(ref Position12); }
            if ((TableauPositions >= 11) && (dealtCount > 10)) { UndoStockDealCard(ref Position11); }
            if ((TableauPositions >= 10) && (dealtCount > 9)) { UndoStockDealCard(ref Position10); }
            if ((TableauPositions >= 9) && (dealtCount > 8)) { UndoStockDealCard(ref Position9); }
            if ((TableauPositions >= 8) && (dealtCount > 7)) { UndoStockDealCard(ref Position8); }
            if ((TableauPositions >= 7) && (dealtCount > 6)) { UndoStockDealCard(ref Position7); }
            if ((TableauPositions >= 6) && (dealtCount > 5)) { UndoStockDealCard(ref Position6); }
            if ((TableauPositions >= 5) && (dealtCount > 4)) { UndoStockDealCard(ref Position5); }
            if ((TableauPositions >= 4) && (dealtCount > 3)) { UndoStockDealCard(ref Position4); }
            if ((TableauPositions >= 3) && (dealtCount > 2)) { UndoStockDealCard(ref Position3); }
            if ((TableauPositions >= 2) && (dealtCount > 1)) { UndoStockDealCard(ref Position2); }
            if ((TableauPositions >= 1) && (dealtCount > 0)) { UndoStockDealCard(ref Position1); }

        }

        /// <summary>
        /// The Stock entries shift up a slot to free index 0, and their status is reset to 0. The
        /// pile then shifts down, and its new top gets status 3. Finally, the in-order run below
        /// the top is rebuilt.
        /// </summary>
        private void UndoStockDealCard(ref CardPile myPile)
        {
            // moves the top card of the pile back onto the Stock
            Stock.TopCard = myPile.TopCard;
            int i = Stock.TotalCards;
            // This shift uses the old Stock.TotalCards, which is raised only at the end, so slots
            // TotalCards down to 1 take entries TotalCards - 1 down to 0.
            while (i > 0) { Stock.PackOrder[i] = Stock.PackOrder[i - 1]; Stock.PackStatus[i] = 0; i--; }
            Stock.PackOrder[0] = myPile.PackOrder[0];
            i = 0;
            while (i < myPile.TotalCards) { myPile.PackOrder[i] = myPile.PackOrder[i + 1]; myPile.PackStatus[i] = myPile.PackStatus[i + 1]; i++; }
            myPile.PackStatus[0] = 3;
            myPile.TotalCards = myPile.TotalCards - 1;
            // do the recompute, the next card may now be selected if in order (Golf)
            i = 0;
            // Walks down from the top, promoting each next card to status 3 while its status is at
            // least 2 and TestCardOrder accepts it against the card above. The first failure stops
            // the walk, so only an unbroken run from the top is raised.
            while (i < myPile.TotalCards - 1)
            {
                if (myPile.PackStatus[i + 1] < 2) { break; }
                DeckCard c1 = ChooseCard(myPile.PackOrder[i]);
                DeckCard c2 = ChooseCard(myPile.PackOrder[i + 1]);
                if (TestCardOrder(ref c1, ref c2) == false) { break; }
                else { myPile.PackStatus[i + 1] = 3; }
                i++;
            }
            //recalc the top card
            myPile.TopCard = ChooseCard(myPile.PackOrder[0]);
            Stock.TotalCards = Stock.TotalCards + 1;
        }

        /// <summary>
        /// Pushes the Stock's index 0 card onto the top of myPile with status 3. Cards already in
        /// the pile shift down a slot, and any status 3 among them drops to 2. The walk below then
        /// raises an in-order run under the new top back to 3.
        /// </summary>
        private int StockDealCard(ref CardPile myPile)
        {
            //returns 1 on complete, 0 when Stock is empty (just did not transfer)
            //is called from above function StockDealLine();

            if (Stock.TotalCards == 0) { return 0; } //didn't add a card
            myPile.TopCard = Stock.TopCard;
            int i = myPile.TotalCards;
            while (i > 0)
            {
                myPile.PackOrder[i] = myPile.PackOrder[i - 1];
                myPile.PackStatus[i] = myPile.PackStatus[i - 1];
                if (myPile.PackStatus[i] == 3) { myPile.PackStatus[i] = 2; }
                i--;
            }
            myPile.TotalCards = myPile.TotalCards + 1;
            myPile.PackOrder[0] = Stock.PackOrder[0];
            myPile.PackStatus[0] = 3;
            // UpdateCardPile is then called on Stock with 1 and "Top", for the card just copied
            // from its index 0.
            UpdateCardPile(ref Stock, 1, "Top", true);

            // do the recompute, the next card may now be selected if in order (Golf)
            i = 0;
            while (i < myPile.TotalCards - 1)
            {
                if ((myPile.PackStatus[i + 1] < 2) || (myPile.PackStatus[i + 1] < 2)) { break; }
                DeckCard c1 = ChooseCard(myPile.PackOrder[i]);
                DeckCard c2 = ChooseCard(myPile.PackOrder[i + 1]);
                if (TestCardOrder(ref c1, ref c2) == false) { break; }
                else { myPile.PackStatus[i + 1] = 3; }
                i++;
            }
            return 1; //finished successfully
        }

        /// <summary>
        /// LineDeal games deal across the tableau instead. An empty Stock is refilled from the
        /// Waste, limited by StockTurnsAllowed. Otherwise one card, or up to three under Triple,
        /// moves to the Waste. Both paths push a "Stock" undo entry that InverseStockTurn reverses.
        /// </summary>
        private void StockClick()
        {
            //MultiPile (Renveto) option uses another transfer type
            if (CurrentGame.GetStockTurnRule() == "LineDeal") { StockDealLine(); return; }

            //handles underflow when stock is empty (turn over Waste back to Stock)
            if (Stock.TotalCards == 0)
            {
                // StockTurnsAllowed of -1 means no limit. Otherwise, once StockCounter has reached
                // it, the click does nothing and no undo entry is pushed.
                if (StockTurnsAllowed != -1 && StockCounter >= StockTurnsAllowed) { return; }

                //Standard Stock Reset
                BackIndex = BackIndex + 1;
                BackCount = 0;
                // A refill stores no count in BackNumStore. InverseStockTurn recognises it by the
                // empty Waste instead.
                BackStore[1, BackIndex] = "Stock";
                int l = 0;
                while (l < Waste.TotalCards)
                {
                    // Waste index 0 is its top, so copying in reverse puts the bottom Waste card
                    // on top of the Stock. Waste [A, B, C] with A on top becomes Stock [C, B, A]
                    // with C on top.
                    Stock.PackOrder[l] = Waste.PackOrder[Waste.TotalCards - l - 1];
                    Stock.TotalCards = Stock.TotalCards + 1;
                    l++;
                }
                Stock.TopCard = ChooseCard(Stock.PackOrder[0]);
                Waste.TotalCards = 0;
                StockCounter++;
                return;

            } // end if stock empty

            //code for (normal) transferring stock -> waste

            int Transfers = 1;
            int x = 0;
            // Any rule other than Triple moves one card. Triple moves three, or as many as remain.
            if (CurrentGame.GetStockTurnRule() == "Single") { Transfers = 1; }
            if (CurrentGame.GetStockTurnRule() == "Triple")
            {
                if (Stock.TotalCards >= 3) { Transfers = 3; }
                if (Stock.TotalCards == 2) { Transfers = 2; }
                if (Stock.TotalCards == 1) { Transfers = 1; }
            }

            while (x < Transfers)
            {
                // Each pass shifts the Waste down a slot, puts the Stock's index 0 card on the
                // Waste top with status 3, and clears the selection.
                Waste.TopCard = Stock.TopCard;
                Waste.BaseCard = Stock.TopCard;
                int j = Waste.TotalCards;
                while (j > 0)
                {
                    Waste.PackOrder[j] = Waste.PackOrder[j - 1];
                    Waste.PackStatus[j] = Waste.PackStatus[j - 1];
                    j--;
                }
                Waste.TotalCards = Waste.TotalCards + 1;
                Waste.PackOrder[0] = Stock.PackOrder[0];
                Waste.PackStatus[0] = 3;
                UpdateCardPile(ref Stock, 1, "Top", true);
                UpdateSelected("none");
                x++;
            }

            // The count of moved cards is stored so InverseStockTurn moves back exactly that many.
            BackIndex = BackIndex + 1;
            BackCount = 0;
            BackStore[1, BackIndex] = "Stock";
            BackNumStore[BackIndex] = Transfers;
        }

        /// <summary>
        /// An empty Waste is taken to mean the last Stock action was a refill, since a normal turn
        /// always leaves at least one card on the Waste. That refill is reversed and StockCounter
        /// drops by one. Otherwise BackNumStore[BackIndex] cards move back one at a time.
        /// </summary>
        private void InverseStockTurn()
        {
            //when the Waste is empty, moves the Stock pile back to the Waste pile
            if (Waste.TotalCards == 0)
            {
                int l = 0;
                while (l < Stock.TotalCards)
                {
                    // Reversing again restores the order: Stock [C, B, A] becomes Waste [A, B, C].
                    Waste.PackOrder[l] = Stock.PackOrder[Stock.TotalCards - l - 1];
                    Waste.TotalCards = Waste.TotalCards + 1;
                    l++;
                }
                Waste.TopCard = ChooseCard(Waste.PackOrder[0]);
                Stock.TotalCards = 0;
                StockCounter--;
                return;
            } // end fill waste with stock when no waste cards left

            int Transfers = BackNumStore[BackIndex];
            int x = 0;
            // Cards return newest first. After a Triple turn moved X, then Y, then Z, Z goes back
            // first and X ends on top of the Stock, as before the turn.
            while (x < Transfers)
            {
                Stock.TopCard = Waste.TopCard;
                Stock.BaseCard = Waste.TopCard;
                int j = Stock.TotalCards;
                while (j > 0)
                {
                    Stock.PackOrder[j] = Stock.PackOrder[j - 1];
                    Stock.PackStatus[j] = Stock.PackStatus[j - 1];
                    j--;
                }
                Stock.TotalCards = Stock.TotalCards + 1;
                Stock.PackOrder[0] = Waste.PackOrder[0];
                Stock.PackStatus[0] = 3;
                UpdateCardPile(ref Waste, 1, "Top", true);
                UpdateSelected("none");
                x++;
            }
        }
        
        /// <summary>
        /// Returns the string for the first selected pile in a fixed order: Waste, tableau,
        /// storage, foundations, then Reserve. It returns "none" when no pile is selected. If
        /// several piles were selected, the earlier one wins. The SelTest methods compare this
        /// string with CardPile.Name.
        /// </summary>
        private string GetCurrentSelected()
        {

            if (Waste.Selected) { return "Waste"; }
            if (Position1.Selected) { return "Position1"; }
            if (Position2.Selected) { return "Position2"; }
            if (Position3.Selected) { return "Position3"; }
            if (Position4.Selected) { return "Position4"; }
            if (Position5.Selected) { return "Position5"; }
            if (Position6.Selected) { return "Position6"; }
            if (Position7.Selected) { return "Position7"; }
            if (Position8.Selected) { return "Position8"; }
            if (Position9.Selected) { return "Position9"; }
            if (Position10.Selected) { return "Position10"; }
            if (Position11.Selected) { return "Position11"; }
            if (Position12.Selected) { return "Position12"; }
            if (Position13.Selected) { return "Position13"; }
            if (Storage1.Selected) { return "Storage1"; }
            if (Storage2.Selected) { return "Storage2"; }
            if (Storage3.Selected) { return "Storage3"; }
            if (Storage4.Selected) { return "Storage4"; }
            if (F1Pile.Selected) { return "F1Pile"; }
            if (F2Pile.Selected) { return "F2Pile"; }
            if (F3Pile.Selected) { return "F3Pile"; }
            if (F4Pile.Selected) { return "F4Pile"; }
            if (F5Pile.Selected) { return "F5Pile"; }
            if (F6Pile.Selected) { return "F6Pile"; }
            if (F7Pile.Selected) { return "F7Pile"; }
            if (F8Pile.Selected) { return "F8Pile"; }
            if (Reserve.Selected) { return "Reserve"; }
            return "none";
        }
        
        /// <summary>
        /// Only Position3 to Position13 are checked against the game's tableau count. Position1,
        /// Position2 and any other string return true. With 7 positions, Position8 gives false and
        /// Position7 true.
        /// </summary>
        private bool PositionIsAllowed(string myPos)
        {
            // a quick function to test whether the position is used by the current game

            int tableauCount = CurrentGame.GetTableauPositions();
            if ((tableauCount < 13) && (myPos == "Position13")) { return false; }
            if ((tableauCount < 12) && (myPos == "Position12")) { return false; }
            if ((tableauCount < 11) && (myPos == "Position11")) { return false; }
            if ((tableauCount < 10) && (myPos == "Position10")) { return false; }
            if ((tableauCount < 9) && (myPos == "Position9")) { return false; }
            if ((tableauCount < 8) && (myPos == "Position8")) { return false; }
            if ((tableauCount < 7) && (myPos == "Position7")) { return false; }
            if ((tableauCount < 6) && (myPos == "Position6")) { return false; }
            if ((tableauCount < 5) && (myPos == "Position5")) { return false; }
            if ((tableauCount < 4) && (myPos == "Position4")) { return false; }
            if ((tableauCount < 3) && (myPos == "Position3")) { return false; }
            return true;
        }
    }
}
