/*
 * Moves the code-placed Cursor up and down between card piles and between the cards of a pile.
 * NoCursLoc names the current pile, NoCursYLoc holds the card index (or the grid column in the
 * memory games) and NoCursLvl holds the row of the layout. MoveNoCurVert is the entry point. It
 * sends the grid games to NoCurMemory, steps between whole piles in the "Right" tableau style, and
 * otherwise moves between level 1 (the piles IntNoCurLvl1 can reach), level 2 (tableau and
 * reserve) and level 3. UpdateNoCurX, UpdateNoCurY, UpdateNoCurReserve and SetNoCurPos turn that
 * shared state into screen coordinates and subtract ViewY from every pile Y.
 * IntelligentNoCurLvlChange and IntNoCurLvl1 pick the pile on the neighbouring level whose X is
 * nearest the current pile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System;


namespace WinSolitaire
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Handles one vertical step, downward when isDown is true. GameType and the tableau style
        /// decide which of three schemes applies. Every branch that moves leaves NoCursLoc,
        /// NoCursYLoc and Cursor describing the new spot, so callers need not touch them
        /// afterwards.
        /// </summary>
        void MoveNoCurVert(bool isDown)
        {
            // The grid games have no piles, so a vertical step becomes a row change on the MemDeck
            // grid.
            if (GameType == "Memory" || GameType == "Memory Hard" || GameType == "Ace to King")
            {
                if (isDown == true)
                {
                    NoCurMemory("Down");
                }
                else
                {
                    NoCurMemory("Up");
                }
            }
            else
            {
                // In the "Right" style cards spread sideways within a pile, so up and down move
                // between whole piles, and NoCursYCounter is reset on each such step.
                if (CurrentGame.GetTableauStyle() == "Right" && isDown == false)
                {
                    NoCursYCounter = 0;
                    // Going up from the first tableau pile jumps to the waste when the game has
                    // one, with the cursor 36 pixels in from the waste's corner. The early return
                    // keeps the pile checks below from also running.
                    if (NoCursLoc == "Position1" && CurrentGame.GetWasteExists() == true)
                    {
                        Cursor.X = Waste.Location.X + 36;
                        Cursor.Y = Waste.Location.Y + 36 - ViewY;
                        NoCursLoc = "Waste";
                        return;
                    }
                    // Each foundation steps to the foundation numbered one lower through
                    // UpdateNoCurLvl1.
                    if (NoCursLoc == "F2Pile")
                    {
                        UpdateNoCurLvl1(ref F1Pile);
                    }
                    if (NoCursLoc == "F3Pile")
                    {
                        UpdateNoCurLvl1(ref F2Pile);
                    }
                    if (NoCursLoc == "F4Pile")
                    {
                        UpdateNoCurLvl1(ref F3Pile);
                    }
                    // NoCursYLoc is set to the target pile's card count first, so UpdateNoCurX
                    // puts the cursor on that pile's last card. UpdateNoCurX also rewrites
                    // NoCursLoc with the target's name, which is why these checks climb from low
                    // to high numbers: a check later in the chain sees the new, lower name and
                    // does not match, so one press moves one pile.
                    if (NoCursLoc == "Position2")
                    {
                        NoCursYLoc = Position1.TotalCards;
                        UpdateNoCurX(ref Position1);
                    }
                    if (NoCursLoc == "Position3")
                    {
                        NoCursYLoc = Position2.TotalCards;
                        UpdateNoCurX(ref Position2);
                    }
                    if (NoCursLoc == "Position4")
                    {
                        NoCursYLoc = Position3.TotalCards;
                        UpdateNoCurX(ref Position3);
                    }
                    if (NoCursLoc == "Position6")
                    {
                        NoCursYLoc = Position5.TotalCards;
                        UpdateNoCurX(ref Position5);
                    }
                    if (NoCursLoc == "Position7")
                    {
                        NoCursYLoc = Position6.TotalCards;
                        UpdateNoCurX(ref Position6);
                    }
                    if (NoCursLoc == "Position8")
                    {
                        NoCursYLoc = Position7.TotalCards;
                        UpdateNoCurX(ref Position7);
                    }

                }
                else if (CurrentGame.GetTableauStyle() == "Right" && isDown == true)
                {
                    // Down mirrors the up chain. Each pile moves to the next higher number, and
                    // the checks run from high to low so that a pile just chosen is not stepped
                    // again further down. The waste and stock drop to the first tableau pile.
                    NoCursYCounter = 0;
                    if (NoCursLoc == "Position7")
                    {
                        NoCursYLoc = Position8.TotalCards;
                        UpdateNoCurX(ref Position8);
                    }
                    if (NoCursLoc == "Position6")
                    {
                        NoCursYLoc = Position7.TotalCards;
                        UpdateNoCurX(ref Position7);
                    }
                    if (NoCursLoc == "Position5")
                    {
                        NoCursYLoc = Position6.TotalCards;
                        UpdateNoCurX(ref Position6);
                    }
                    if (NoCursLoc == "Position3")
                    {
                        NoCursYLoc = Position4.TotalCards;
                        UpdateNoCurX(ref Position4);
                    }
                    if (NoCursLoc == "Position2")
                    {
                        NoCursYLoc = Position3.TotalCards;
                        UpdateNoCurX(ref Position3);
                    }
                    if (NoCursLoc == "Position1")
                    {
                        NoCursYLoc = Position2.TotalCards;
                        UpdateNoCurX(ref Position2);
                    }
                    if (NoCursLoc == "F3Pile")
                    {
                        UpdateNoCurLvl1(ref F4Pile);
                    }
                    if (NoCursLoc == "F2Pile")
                    {
                        UpdateNoCurLvl1(ref F3Pile);
                    }
                    if (NoCursLoc == "F1Pile")
                    {
                        UpdateNoCurLvl1(ref F2Pile);
                    }
                    if (NoCursLoc == "Waste" || NoCursLoc == "Stock")
                    {
                        NoCursYLoc = Position1.TotalCards;
                        UpdateNoCurX(ref Position1);
                    }
                }
                else
                {
                    //No Cursor Move Function

                    if (NoCursLvl == 1)
                    {
                        // From level 1 a down press always moves to level 2. An up press at level
                        // 1 falls through to the checks below.
                        if (isDown == true)
                        {

                            ChangeToNoCursLvl2();
                            return;
                        }
                    }
                    // NoCursYLoc 0 or 1 means the top card, and 0 also covers an empty pile
                    // because UpdateNoCurX stores the card count there. During a drag the position
                    // within the pile is ignored, so any up press from a level-2 pile leaves for
                    // the nearest level-1 pile. The reserve is excluded because UpdateNoCurY
                    // handles leaving it upward.
                    if (NoCursYLoc == 0 || NoCursYLoc == 1 || DragNDrop == true)
                    {
                        if (NoCursLvl == 2 && isDown == false && NoCursLoc != "Reserve")
                        {
                            IntelligentNoCurLvlChange();
                            return;
                        }
                    }
                    // On the last card of a level-2 pile, a down press moves below the pile to
                    // level 3 instead of stepping inside it.
                    if (NoCursYLoc == GetPile(NoCursLoc).TotalCards && NoCursLvl == 2 && NoCursLoc != "Reserve")
                    {
                        if (isDown == true)
                        {
                            ChangeToNoCursLvl3();
                            return;
                        }
                    }
                    // Neither earlier check fires at level 3, so up from level 3 always returns to
                    // level 2.
                    if (NoCursLvl == 3 && isDown == false)
                    {
                        ChangeToNoCursLvl2();
                        return;
                    }
                    // Otherwise the step stays inside the current pile. UpdateNoCurY leaves
                    // NoCursLoc alone for tableau piles, so only the matching check runs. Reserve
                    // is tested last because its upward exit can change NoCursLoc.
                    if (NoCursLoc == "Position1")
                    {
                        UpdateNoCurY(ref this.Position1, isDown);
                    }
                    if (NoCursLoc == "Position2")
                    {
                        UpdateNoCurY(ref this.Position2, isDown);
                    }
                    if (NoCursLoc == "Position3")
                    {
                        UpdateNoCurY(ref this.Position3, isDown);
                    }
                    if (NoCursLoc == "Position4")
                    {
                        UpdateNoCurY(ref this.Position4, isDown);
                    }
                    if (NoCursLoc == "Position5")
                    {
                        UpdateNoCurY(ref this.Position5, isDown);
                    }
                    if (NoCursLoc == "Position6")
                    {
                        UpdateNoCurY(ref this.Position6, isDown);
                    }
                    if (NoCursLoc == "Position7")
                    {
                        UpdateNoCurY(ref this.Position7, isDown);
                    }
                    if (NoCursLoc == "Position8")
                    {
                        UpdateNoCurY(ref this.Position8, isDown);
                    }
                    if (NoCursLoc == "Position9")
                    {
                        UpdateNoCurY(ref this.Position9, isDown);
                    }
                    if (NoCursLoc == "Position10")
                    {
                        UpdateNoCurY(ref this.Position10, isDown);
                    }
                    if (NoCursLoc == "Position11")
                    {
                        UpdateNoCurY(ref this.Position11, isDown);
                    }
                    if (NoCursLoc == "Position12")
                    {
                        UpdateNoCurY(ref this.Position12, isDown);
                    }
                    if (NoCursLoc == "Reserve")
                    {
                        UpdateNoCurY(ref this.Reserve, isDown);
                    }
                    // The counter is cleared after every in-pile step, whichever pile handled it.
                    NoCursYCounter = 0;
                }
            }
        }
        /// <summary>
        /// Makes myPile the current location and places the cursor on it. In the Right style the
        /// cursor goes to card index NoCursYLoc, which the caller must set first. In other styles
        /// it goes to the last card, and NoCursYLoc is overwritten with the card count.
        /// </summary>
        void UpdateNoCurX(ref CardPile myPile)
        {

            NoCursLoc = myPile.Name;
            if (CurrentGame.GetTableauStyle() == "Right")
            {
                // Cards in the Right style sit TableauCardSpacing pixels apart along X. Example:
                // spacing 20 and index 2 give X = Location.X + 28.
                Cursor.X = myPile.Location.X + TableauCardSpacing * NoCursYLoc - 12;
                Cursor.Y = myPile.Location.Y + 36 - ViewY;
                // The last card uses +12 instead of -12. With spacing 20 and 4 cards, X =
                // Location.X + 92.
                if (NoCursYLoc == myPile.TotalCards)
                {
                    Cursor.X = myPile.Location.X + TableauCardSpacing * myPile.TotalCards + 12;
                }
                if (myPile.TotalCards == 0)
                {
                    Cursor.X = myPile.Location.X + 35;
                }
                // While dragging, the cursor aims past the end of the spread: spacing * count +
                // 50, or one spacing plus 35 for an empty pile.
                if (DragNDrop == true)
                {
                    if (myPile.TotalCards == 0)
                    {
                        Cursor.X = myPile.Location.X + TableauCardSpacing + 35;
                    }
                    else
                    {
                        Cursor.X = myPile.Location.X + TableauCardSpacing * myPile.TotalCards + 50;
                    }
                }
                if (DragNDrop == true)
                {
                    // For the pile the held cards came from, the HeldNum held cards are not
                    // counted, and the cursor shifts by DnDPos.X - 36. Example: spacing 20, 5
                    // cards, 2 held and DnDPos.X 10 give X = Location.X + 60 + 50 - 26 =
                    // Location.X + 84.
                    if (NoCursLoc == GetCurrentSelected())
                    {
                        Cursor.X = myPile.Location.X + TableauCardSpacing * (myPile.TotalCards - HeldNum) + 50 - (36 - DnDPos.X);
                    }
                }

            }
            else
            {
                // Other styles stack cards downward, and the cursor stays 36 pixels in from the
                // pile's left edge.
                Cursor.X = myPile.Location.X + 36;
                Cursor.Y = myPile.Location.Y + TableauCardSpacing * myPile.TotalCards - 17 - ViewY;
                // NoCursYLoc is forced to the card count, so the cursor lands on the last card at
                // spacing * count + 18. Example: 3 cards at spacing 20 give Location.Y + 78 -
                // ViewY.
                NoCursYLoc = myPile.TotalCards;
                if (NoCursYLoc == myPile.TotalCards)
                {
                    Cursor.Y = myPile.Location.Y + TableauCardSpacing * myPile.TotalCards + 18 - ViewY;
                }
                if (myPile.TotalCards == 0)
                {
                    // An empty pile puts the cursor 35 below the pile's top, the same spot
                    // UpdateNoCurY uses for an empty pile.
                    Cursor.Y = myPile.Location.Y + 35 - ViewY;
                }
                if (DragNDrop == true)
                {
                    // dragLift lifts the drag cursor. It is 31 when more than one card is held and
                    // 15 when the cards came from the reserve; the reserve value wins when both
                    // apply. Example: with a spacing of 20, 4 cards and 3 held, Y = Location.Y +
                    // 80 + 50 - 31 - ViewY.
                    int dragLift = 0;
                    if (HeldNum > 1)
                    {
                        dragLift = 31;
                    }
                    if (GetCurrentSelected() == "Reserve")
                    {
                        dragLift = 15;
                    }
                    // Both lifted cases use one formula. A single card taken from somewhere other
                    // than the reserve gets no lift.
                    if (HeldNum > 1)
                    {
                        Cursor.Y = myPile.Location.Y + TableauCardSpacing * myPile.TotalCards + 50 - dragLift - ViewY;
                    }
                    else if (GetCurrentSelected() == "Reserve")
                    {
                        Cursor.Y = myPile.Location.Y + TableauCardSpacing * myPile.TotalCards + 50 - dragLift - ViewY;
                    }
                    else
                    {
                        Cursor.Y = myPile.Location.Y + TableauCardSpacing * myPile.TotalCards + 50 - ViewY;
                    }
                    // For the source pile, Y is computed as if the held cards were no longer in
                    // it, with the lift still applied.
                    if (NoCursLoc == GetCurrentSelected())
                    {
                        Cursor.Y = myPile.Location.Y + TableauCardSpacing * (myPile.TotalCards - HeldNum) + 50 - dragLift - ViewY;
                    }
                }
            }
        }
        /// <summary>
        /// Moves the cursor onto the reserve at slot GetReserveStart(), 24 pixels per slot down a
        /// vertical spread or 40 per slot across a horizontal one. Example: vertical, slot 3 gives
        /// Y = Location.Y + 77 - ViewY. With any other layout name neither branch runs, so Cursor
        /// and NoCursYLoc keep their old values while NoCursLoc still becomes Reserve.
        /// </summary>
        void UpdateNoCurReserve()
        {
            NoCursLoc = "Reserve";
            int ReserveStart = GetReserveStart();
            if (CurrentGame.GetReserveLayout() == "VerticalSpread")
            {
                Cursor.X = Reserve.Location.X + 36;
                Cursor.Y = Reserve.Location.Y + 24 * ReserveStart + 5 - ViewY;
                NoCursYLoc = ReserveStart;
            }
            if (CurrentGame.GetReserveLayout() == "HorizontalSpread")
            {
                Cursor.X = Reserve.Location.X + 40 * ReserveStart + 25;
                Cursor.Y = Reserve.Location.Y + 36 - ViewY;
                NoCursYLoc = ReserveStart;
            }
        }
        /// <summary>
        /// Moves one step within the current pile, downward when isDown is true. For the reserve it
        /// skips slots whose PackOrder entry is "none" and moves along the spread. For other piles
        /// it walks card indexes from 1 up to the card count.
        /// </summary>
        void UpdateNoCurY(ref CardPile myPile, bool isDown)
        {
            if (myPile.Name == "Reserve")
            {
                // startYLoc lets a search that finds no filled slot put the cursor back where it
                // started.
                int startYLoc = NoCursYLoc;
                if (isDown == true)
                {
                    // Steps forward until a slot is filled, and this downward search also treats
                    // null as empty. Example: ReserveSize 5, start 2, slots 3 and 4 "none": index
                    // 3 fails, then index 4 fails and reaches ReserveSize - 1, so NoCursYLoc goes
                    // back to 2.
                    while (NoCursYLoc < ReserveSize)
                    {
                        NoCursYLoc++;
                        if (Reserve.PackOrder[NoCursYLoc] != "none" && Reserve.PackOrder[NoCursYLoc] != null)
                        {
                            break;
                        }
                        if (NoCursYLoc >= ReserveSize - 1)
                        {
                            NoCursYLoc = startYLoc;
                            break;
                        }
                    }
                }
                else
                {
                    // Up from the top slot of a vertical reserve leaves the reserve.
                    // IntelligentNoCurLvlChange picks the nearest upper pile, and nothing below
                    // runs.
                    if (NoCursYLoc == 0 && CurrentGame.GetReserveLayout() == "VerticalSpread")
                    {
                        IntelligentNoCurLvlChange();
                        return;
                    }
                    // Steps backward until an entry is not "none". Reaching slot 0 without one
                    // restores startYLoc. A filled slot 0 is still found because the filled test
                    // runs before the zero test.
                    while (NoCursYLoc > 0)
                    {
                        NoCursYLoc--;
                        if (Reserve.PackOrder[NoCursYLoc] != "none")
                        {
                            break;
                        }
                        if (NoCursYLoc == 0)
                        {

                            NoCursYLoc = startYLoc;
                            break;
                        }
                    }
                }
                // These formulas match UpdateNoCurReserve, so both methods place a given slot at
                // the same spot. Any layout other than HorizontalSpread uses the vertical formula
                // here.
                if (CurrentGame.GetReserveLayout() == "HorizontalSpread")
                {
                    Cursor.X = myPile.Location.X + 40 * NoCursYLoc + 25;
                    Cursor.Y = myPile.Location.Y + 36 - ViewY;
                }
                else
                {
                    Cursor.X = myPile.Location.X + 36;
                    Cursor.Y = myPile.Location.Y + 24 * NoCursYLoc + 5 - ViewY;
                }
            }
            else
            {
                // Down moves to the next card. Stepping past the last card clamps NoCursYLoc to
                // the count and hands over to level 3.
                if (isDown == true && myPile.Name != "Reserve")
                {
                    NoCursYLoc++;
                    if (NoCursYLoc > myPile.TotalCards)
                    {
                        NoCursYLoc = myPile.TotalCards;
                        ChangeToNoCursLvl3();
                    }
                }
                else
                {
                    // Up stops at the first card, index 1. Leaving the pile upward is decided in
                    // MoveNoCurVert before this method is called.
                    NoCursYLoc--;
                    if (NoCursYLoc < 1)
                    {
                        NoCursYLoc = 1;
                    }
                }
                // A covered card puts the cursor at spacing * index - 17 below the pile top, the
                // last card uses +18 and an empty pile +35. Example: spacing 20 and 5 cards: index
                // 3 gives Location.Y + 43 - ViewY, and index 5 gives Location.Y + 118 - ViewY.
                Cursor.X = myPile.Location.X + 36;
                Cursor.Y = myPile.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY;
                if (NoCursYLoc > myPile.TotalCards)
                {
                    Cursor.Y = myPile.Location.Y + TableauCardSpacing * NoCursYLoc - ViewY;
                }
                if (NoCursYLoc == myPile.TotalCards)
                {
                    Cursor.Y = myPile.Location.Y + TableauCardSpacing * myPile.TotalCards + 18 - ViewY;
                }
                if (myPile.TotalCards == 0)
                {
                    Cursor.Y = myPile.Location.Y + 35 - ViewY;
                }
            }
        }

        /// <summary>
        /// Rebuilds Cursor from NoCursLoc and NoCursYLoc without changing the logical position.
        /// Tableau piles use the covered-card rule spacing * NoCursYLoc - 17 with no last-card or
        /// empty-pile adjustment. Waste and stock use +35 on both axes, and foundations use +36
        /// across and +35 down. A location none of the checks match, such as Reserve or a storage
        /// pile, leaves Cursor unchanged.
        /// </summary>
        void SetNoCurPos()
        {
            if (NoCursLoc == "Position1")
            {
                // Example: Position1 with NoCursYLoc 2 and spacing 20 gives Y = Location.Y + 23 -
                // ViewY.
                Cursor = new Vector2(Position1.Location.X + 36, Position1.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position2")
            {
                Cursor = new Vector2(Position2.Location.X + 36, Position2.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position3")
            {
                Cursor = new Vector2(Position3.Location.X + 36, Position3.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position4")
            {
                Cursor = new Vector2(Position4.Location.X + 36, Position4.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position5")
            {
                Cursor = new Vector2(Position5.Location.X + 36, Position5.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position6")
            {
                Cursor = new Vector2(Position6.Location.X + 36, Position6.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position7")
            {
                Cursor = new Vector2(Position7.Location.X + 36, Position7.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position8")
            {
                Cursor = new Vector2(Position8.Location.X + 36, Position8.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position9")
            {
                Cursor = new Vector2(Position9.Location.X + 36, Position9.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position10")
            {
                Cursor = new Vector2(Position10.Location.X + 36, Position10.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position11")
            {
                Cursor = new Vector2(Position11.Location.X + 36, Position11.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Position12")
            {
                Cursor = new Vector2(Position12.Location.X + 36, Position12.Location.Y + TableauCardSpacing * NoCursYLoc - 17 - ViewY);

            }
            if (NoCursLoc == "Waste")
            {
                Cursor = new Vector2(Waste.Location.X + 35, Waste.Location.Y + 35 - ViewY);

            }
            if (NoCursLoc == "Stock")
            {
                Cursor = new Vector2(Stock.Location.X + 35, Stock.Location.Y + 35 - ViewY);

            }
            if (NoCursLoc == "F1Pile")
            {
                Cursor = new Vector2(F1Pile.Location.X + 36, F1Pile.Location.Y + 35 - ViewY);
            }
            if (NoCursLoc == "F2Pile")
            {
                Cursor = new Vector2(F2Pile.Location.X + 36, F2Pile.Location.Y + 35 - ViewY);
            }
            if (NoCursLoc == "F3Pile")
            {
                Cursor = new Vector2(F3Pile.Location.X + 36, F3Pile.Location.Y + 35 - ViewY);
            }
            if (NoCursLoc == "F4Pile")
            {
                Cursor = new Vector2(F4Pile.Location.X + 36, F4Pile.Location.Y + 35 - ViewY);
            }
            if (NoCursLoc == "F5Pile")
            {
                Cursor = new Vector2(F5Pile.Location.X + 36, F5Pile.Location.Y + 35 - ViewY);
            }
            if (NoCursLoc == "F6Pile")
            {
                Cursor = new Vector2(F6Pile.Location.X + 36, F6Pile.Location.Y + 35 - ViewY);
            }
            if (NoCursLoc == "F7Pile")
            {
                Cursor = new Vector2(F7Pile.Location.X + 36, F7Pile.Location.Y + 35 - ViewY);
            }
            if (NoCursLoc == "F8Pile")
            {
                Cursor = new Vector2(F8Pile.Location.X + 36, F8Pile.Location.Y + 35 - ViewY);
            }
        }

        /// <summary>
        /// Moves the cursor on the memory grid. NoCursLvl is the row, counted from 1, and
        /// NoCursYLoc is the column, counted from 0. rowLength is the number of cards in a row and
        /// rowStart is the MemDeck index of the row's first card. For "Memory", row 3, column 2
        /// gives index 5 * 2 + 2 = 12.
        /// </summary>
        void NoCurMemory(string direction)
        {
            // Both cursor counters are cleared on every call, including calls that return early at
            // a grid edge.
            NoCursYCounter = 0;
            NoCursCounter = 0;
            int rowLength = 4;
            if (GameType == "Memory")
            {
                rowLength = 5;
            }
            if (GameType == "Memory Hard")
            {
                rowLength = 8;
            }
            // Ace to King has rows of 4, 5 and 4 cards at MemDeck indexes 0-3, 4-8 and 9-12. The
            // other two games use one length for every row.
            if (NoCursLvl == 1 && GameType == "Ace to King")
            {
                rowLength = 4;
            }
            if (NoCursLvl == 2 && GameType == "Ace to King")
            {
                rowLength = 5;
            }
            if (NoCursLvl == 3 && GameType == "Ace to King")
            {
                rowLength = 4;
            }
            int rowStart = 0;
            if (GameType == "Memory")
            {
                rowStart = 5 * (NoCursLvl - 1);
            }
            if (GameType == "Memory Hard")
            {
                rowStart = 8 * (NoCursLvl - 1);
            }
            if (NoCursLvl == 2 && GameType == "Ace to King")
            {
                rowStart = 4;
            }
            if (NoCursLvl == 3 && GameType == "Ace to King")
            {
                rowStart = 9;
            }
            if (direction == "Right")
            {
                // Right and Left stop at the row's ends instead of wrapping onto the next row.
                if (NoCursYLoc + 1 >= rowLength) { return; }
                NoCursYLoc++;
                Cursor.X = MemDeck[NoCursYLoc + rowStart].Location.X + 36;
                Cursor.Y = MemDeck[NoCursYLoc + rowStart].Location.Y + 36;
            }
            if (direction == "Left")
            {
                if (NoCursYLoc - 1 < 0) { return; }
                NoCursYLoc--;
                Cursor.X = MemDeck[NoCursYLoc + rowStart].Location.X + 36;
                Cursor.Y = MemDeck[NoCursYLoc + rowStart].Location.Y + 36;
            }
            if (direction == "Down")
            {
                // Down is refused from the last row: row 3 in Ace to King and row 4 in the other
                // two games.
                if (GameType == "Ace to King" && NoCursLvl > 2) { return; }
                if (GameType == "Memory" || GameType == "Memory Hard") { if (NoCursLvl > 3) { return; } }
                // rowStart is recomputed for the row below before NoCursLvl is raised.
                if (GameType == "Memory")
                {
                    rowStart = 5 * (NoCursLvl);
                }
                if (GameType == "Memory Hard")
                {
                    rowStart = 8 * (NoCursLvl);
                }
                if (NoCursLvl + 1 == 2 && GameType == "Ace to King")
                {
                    rowStart = 4;
                }
                if (NoCursLvl + 1 == 3 && GameType == "Ace to King")
                {
                    rowStart = 9;
                }
                if (GameType == "Memory" || GameType == "Memory Hard")
                {
                    NoCursLvl++;
                    Cursor.X = MemDeck[NoCursYLoc + rowStart].Location.X + 36;
                    Cursor.Y = MemDeck[NoCursYLoc + rowStart].Location.Y + 36;
                }
                else
                {
                    NoCursLvl++;
                    // A column past the end of a shorter row is pulled back to that row's last
                    // card. Example: from row 2 column 4, down lands on row 3 column 3, MemDeck
                    // index 12.
                    if (NoCursLvl == 3 && NoCursYLoc > 3)
                    {
                        NoCursYLoc = 3;
                    }
                    if (NoCursLvl == 2 && NoCursYLoc > 4)
                    {
                        NoCursYLoc = 4;
                    }
                    int deckIndex = 0;
                    if (NoCursLvl == 1 && GameType == "Ace to King")
                    {
                        deckIndex = NoCursYLoc;
                    }
                    if (NoCursLvl == 2 && GameType == "Ace to King")
                    {
                        deckIndex = 4 + NoCursYLoc;
                    }
                    if (NoCursLvl == 3 && GameType == "Ace to King")
                    {
                        deckIndex = 9 + NoCursYLoc;
                    }
                    Cursor.X = MemDeck[deckIndex].Location.X + 36;
                    Cursor.Y = MemDeck[deckIndex].Location.Y + 36;

                }
            }
            if (direction == "Up")
            {
                if (NoCursLvl == 1) { return; }
                if (GameType == "Memory")
                {
                    rowStart = 5 * (NoCursLvl - 2);
                }
                if (GameType == "Memory Hard")
                {
                    rowStart = 8 * (NoCursLvl - 2);
                }
                if (NoCursLvl - 1 == 2 && GameType == "Ace to King")
                {
                    rowStart = 4;
                }
                if (NoCursLvl - 1 == 1 && GameType == "Ace to King")
                {
                    rowStart = 0;
                }
                // For Memory and Memory Hard the index is column + rowLength * (new row - 1).
                // Example: Memory Hard row 3 column 6 up gives row 2, index 6 + 8 = 14.
                if (GameType == "Memory" || GameType == "Memory Hard")
                {
                    NoCursLvl--;
                    Cursor.X = MemDeck[NoCursYLoc + rowLength * (NoCursLvl - 1)].Location.X + 36;
                    Cursor.Y = MemDeck[NoCursYLoc + rowLength * (NoCursLvl - 1)].Location.Y + 36;
                }
                else
                {
                    NoCursLvl--;
                    // Row 2 allows columns up to 4 and row 1 up to 3. Example: row 2 column 4 up
                    // lands on row 1 column 3, index 3.
                    if (NoCursLvl == 2 && NoCursYLoc > 4)
                    {
                        NoCursYLoc = 4;
                    }
                    if (NoCursLvl == 1 && NoCursYLoc > 3)
                    {
                        NoCursYLoc = 3;
                    }
                    int deckIndex = 0;
                    if (NoCursLvl == 1 && GameType == "Ace to King")
                    {
                        deckIndex = NoCursYLoc;
                    }
                    if (NoCursLvl == 2 && GameType == "Ace to King")
                    {
                        deckIndex = 4 + NoCursYLoc;
                    }
                    if (NoCursLvl == 3 && GameType == "Ace to King")
                    {
                        deckIndex = 9 + NoCursYLoc;
                    }
                    Cursor.X = MemDeck[deckIndex].Location.X + 36;
                    Cursor.Y = MemDeck[deckIndex].Location.Y + 36;
                }
            }
        }
        /// <summary>
        /// Moves between level 2 and its neighbours. From level 1 or 3 it picks, among the first
        /// GetTableauPositions() tableau piles and a non-empty vertically spread reserve, the pile
        /// whose X is nearest the current pile, then lands on its last card at level 2. From level
        /// 2 it hands over to IntNoCurLvl1. It returns false and changes nothing when no pile
        /// qualifies or the level is anything else.
        /// </summary>
        bool IntelligentNoCurLvlChange()
        {
            if (NoCursLvl == 1 || NoCursLvl == 3)
            {
                CardPile myPile = GetPile(NoCursLoc);
                // MinimumDist starts at int.MaxValue, so the first qualifying pile always wins,
                // and the strict < keeps the lower-numbered pile on a tie. Example: with the
                // current X at 300, Position3 at 250 and Position4 at 350 are both 50 away, so
                // Position3 is chosen.
                int MinimumDist = int.MaxValue;
                string ChosenPile = "none";
                if (Math.Abs(myPile.Location.X - Position1.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 0)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position1.Location.X);
                    ChosenPile = "Position1";
                }
                if (Math.Abs(myPile.Location.X - Position2.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 1)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position2.Location.X);
                    ChosenPile = "Position2";
                }
                if (Math.Abs(myPile.Location.X - Position3.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 2)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position3.Location.X);
                    ChosenPile = "Position3";
                }
                if (Math.Abs(myPile.Location.X - Position4.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 3)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position4.Location.X);
                    ChosenPile = "Position4";
                }
                if (Math.Abs(myPile.Location.X - Position5.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 4)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position5.Location.X);
                    ChosenPile = "Position5";
                }
                if (Math.Abs(myPile.Location.X - Position6.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 5)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position6.Location.X);
                    ChosenPile = "Position6";
                }
                if (Math.Abs(myPile.Location.X - Position7.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 6)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position7.Location.X);
                    ChosenPile = "Position7";
                }
                if (Math.Abs(myPile.Location.X - Position8.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 7)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position8.Location.X);
                    ChosenPile = "Position8";
                }
                if (Math.Abs(myPile.Location.X - Position9.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 8)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position9.Location.X);
                    ChosenPile = "Position9";
                }
                if (Math.Abs(myPile.Location.X - Position10.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 9)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position10.Location.X);
                    ChosenPile = "Position10";
                }
                if (Math.Abs(myPile.Location.X - Position11.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 10)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position11.Location.X);
                    ChosenPile = "Position11";
                }
                if (Math.Abs(myPile.Location.X - Position12.Location.X) < MinimumDist && CurrentGame.GetTableauPositions() > 11)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Position12.Location.X);
                    ChosenPile = "Position12";
                }
                // The reserve is a candidate only when it is spread vertically and holds cards. It
                // is tested last, so it must be strictly nearer than every tableau pile.
                if (CurrentGame.GetReserveLayout() == "VerticalSpread" && CurrentGame.GetReserveExists() == true)
                {
                    if (Reserve.TotalCards > 0)
                    { 
                        if(Math.Abs(myPile.Location.X - Reserve.Location.X) < MinimumDist)
                        {
                            MinimumDist = (int)Math.Abs(myPile.Location.X - Reserve.Location.X);
                            ChosenPile = "Reserve";
                        }
                    }
                }
                if (ChosenPile != "none")
                {

                    NoCursLoc = ChosenPile;
                    CardPile targetPile = GetPile(NoCursLoc);
                    // NoCursYLoc is set to the card count first because UpdateNoCurX reads it in
                    // the Right style to choose the card. The level becomes 2 only once the move
                    // is made.
                    NoCursYLoc = targetPile.TotalCards ;
                    UpdateNoCurX(ref targetPile);
                    NoCursYCounter = 0;
                    NoCursLvl = 2;
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else if (NoCursLvl == 2)
            {
                if (IntNoCurLvl1() == true)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Chooses the level-1 pile nearest in X to the current pile. Candidates are the waste, the
        /// stock, the storage piles when GetStorageLoc() is "Top", and foundations, each limited by
        /// the game's counts. On success it moves there through UpdateNoCurLvl1 and sets level 1.
        /// With no candidate it returns false and leaves all state as it was.
        /// </summary>
        bool IntNoCurLvl1()
        {

            CardPile myPile = GetPile(NoCursLoc);
            int MinimumDist = int.MaxValue;
            string ChosenPile = "none";
            if (CurrentGame.GetWasteExists() && Math.Abs(myPile.Location.X - Position1.Location.X) < MinimumDist)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - Waste.Location.X);
                ChosenPile = "Waste";
            }
            // A later candidate replaces an earlier one only when strictly nearer, so on a tie the
            // order here decides: stock before storage, and storage before foundations.
            if (CurrentGame.GetStockExists() && Math.Abs(myPile.Location.X - Stock.Location.X) < MinimumDist)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - Stock.Location.X);
                ChosenPile = "Stock";
            }
            if (CurrentGame.GetStorageLoc() == "Top")
            {
                if (Math.Abs(myPile.Location.X - Storage1.Location.X) < MinimumDist && CurrentGame.GetStoragePositions() > 0)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Storage1.Location.X);
                    ChosenPile = "Storage1";
                }
                if (Math.Abs(myPile.Location.X - Storage2.Location.X) < MinimumDist && CurrentGame.GetStoragePositions() > 1)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Storage2.Location.X);
                    ChosenPile = "Storage2";
                }
                if (Math.Abs(myPile.Location.X - Storage3.Location.X) < MinimumDist && CurrentGame.GetStoragePositions() > 2)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Storage3.Location.X);
                    ChosenPile = "Storage3";
                }
                if (Math.Abs(myPile.Location.X - Storage4.Location.X) < MinimumDist && CurrentGame.GetStoragePositions() > 3)
                {
                    MinimumDist = (int)Math.Abs(myPile.Location.X - Storage4.Location.X);
                    ChosenPile = "Storage4";
                }
            }
            if (Math.Abs(myPile.Location.X - F1Pile.Location.X) < MinimumDist && CurrentGame.GetFoundationPositions() > 0)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - F1Pile.Location.X);
                ChosenPile = "F1Pile";
            }
            if (Math.Abs(myPile.Location.X - F2Pile.Location.X) < MinimumDist && CurrentGame.GetFoundationPositions() > 1)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - F2Pile.Location.X);
                ChosenPile = "F2Pile";
            }
            if (Math.Abs(myPile.Location.X - F3Pile.Location.X) < MinimumDist && CurrentGame.GetFoundationPositions() > 2)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - F3Pile.Location.X);
                ChosenPile = "F3Pile";
            }
            if (Math.Abs(myPile.Location.X - F4Pile.Location.X) < MinimumDist && CurrentGame.GetFoundationPositions() > 3)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - F4Pile.Location.X);
                ChosenPile = "F4Pile";
            }
            if (Math.Abs(myPile.Location.X - F5Pile.Location.X) < MinimumDist && CurrentGame.GetFoundationPositions() > 4)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - F5Pile.Location.X);
                ChosenPile = "F5Pile";
            }
            if (Math.Abs(myPile.Location.X - F6Pile.Location.X) < MinimumDist && CurrentGame.GetFoundationPositions() > 5)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - F6Pile.Location.X);
                ChosenPile = "F6Pile";
            }
            if (Math.Abs(myPile.Location.X - F7Pile.Location.X) < MinimumDist && CurrentGame.GetFoundationPositions() > 6)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - F7Pile.Location.X);
                ChosenPile = "F7Pile";
            }
            if (Math.Abs(myPile.Location.X - F8Pile.Location.X) < MinimumDist && CurrentGame.GetFoundationPositions() > 7)
            {
                MinimumDist = (int)Math.Abs(myPile.Location.X - F8Pile.Location.X);
                ChosenPile = "F8Pile";
            }
            // NoCursLoc is set before GetPile so the lookup returns the chosen pile, and
            // NoCursYCounter is cleared as in every other move.
            if (ChosenPile != "none")
            {

                NoCursLoc = ChosenPile;
                CardPile targetPile = GetPile(NoCursLoc);
                UpdateNoCurLvl1(ref targetPile);
                NoCursYCounter = 0;
                NoCursLvl = 1;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
