/*
 * Drives the noncursor: a gamepad cursor that snaps from pile to pile and card to card instead of
 * moving freely. UpdateNoCursor runs once per input pass and hands D-pad and left-stick input to
 * the Move methods, and right-stick flicks to the level changes. When the free cursor was the last
 * input, it first calls WhereIsCursor to snap to the nearest pile. The Move and Change methods
 * share NoCursLoc (pile name), NoCursLvl (row of the layout), NoCursYLoc (card slot) and the stick
 * counters. They set Cursor in screen coordinates through UpdateNoCurLvl1, UpdateNoCurX,
 * UpdateNoCurY and UpdateNoCurReserve. Level 1 is the Stock, Waste, Storage and foundation row.
 * Level 2 is the tableau, and level 3 is a horizontal reserve or Batsford storage.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace WinSolitaire
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Returns Location offset by (36, 48), the same offset WhereIsCursor adds to memory cards
        /// and empty tableau piles as a pile's centre.
        /// </summary>
        private Vector2 GetPileCentre(Vector2 myLoc)
        {
            return new Vector2(myLoc.X + 36, myLoc.Y + 48);
        }

        /// <summary>
        /// Snaps the noncursor state to whatever the current cursor is nearest. It keeps a running
        /// minimum squared distance over every candidate card or pile, so the last candidate to
        /// beat the minimum sets NoCursLoc, NoCursLvl and NoCursYLoc.
        /// </summary>
        private void WhereIsCursor()
        {
            // Is used by touchscreen and allows finding noncursor position based on the play cursor position.

            Vector2 tempCurs = new Vector2(Cursor.X, Cursor.Y + ViewY);
            // Starts at the largest float so the first candidate always wins. The strict > test
            // means that on a tie the earlier candidate is kept.
            float dist = float.MaxValue;
            // Fallback pile, kept only if no candidate below is ever tested.
            string closestPile = "Position1";
            int closestIndex = 0;

            // Defaults to the tableau level. Each candidate that wins overwrites it with its own
            // level.
            int NCLvl = 2; // level of the noncursor.

            // Find closest.
            if ((GameType == "Ace to King") || (GameType == "Memory") || (GameType == "Memory Hard"))
            {
                // Card counts for the layouts: 13 for Ace to King, 20 for Memory and 32 for Memory
                // Hard, read from MemDeck indexes 0 up to MaxCards - 1.
                int MaxCards = 13;
                if (GameType == "Memory")
                    MaxCards = 20;
                if (GameType == "Memory Hard")
                    MaxCards = 32;

                for (int x = 0; x < MaxCards; x++)
                {
                    Vector2 tempLoc = new Vector2(this.MemDeck[x].Location.X + 36, this.MemDeck[x].Location.Y + 48);
                    float tempdist = Vector2.DistanceSquared(Cursor, tempLoc);
                    if (dist > tempdist)
                    {
                        dist = tempdist;
                        closestIndex = x;
                    }
                }

                // Ace to King lays out indexes 0-3 on level 1, 4-8 on level 2 and 9-12 on level 3.
                // The highest range is tested first, so each index matches once. For example,
                // index 10 gives level 3, row 1, and index 6 gives level 2, row 2.
                if ((GameType == "Ace to King") && (closestIndex > 8))
                {
                    NoCursLvl = 3; // level
                    NoCursYLoc = closestIndex - 9; // row
                    return;
                }
                if ((GameType == "Ace to King") && (closestIndex > 3))
                {
                    NoCursLvl = 2; // level
                    NoCursYLoc = closestIndex - 4; // row
                    return;
                }
                if (GameType == "Ace to King")
                {
                    NoCursLvl = 1; // level
                    NoCursYLoc = closestIndex; // row
                    return;
                }

                // Memory uses rows of five cards. For example, index 12 passes the >4 and >9 tests
                // but not >14, so the level is 3 and the row is 12 - 2*5 = 2.
                if (GameType == "Memory")
                {
                    NCLvl = 1;
                    if (closestIndex > 4)
                        NCLvl = 2;
                    if ((closestIndex > 9))
                        NCLvl = 3;
                    if ((closestIndex > 14))
                        NCLvl = 4;

                    NoCursLvl = NCLvl;
                    NoCursYLoc = closestIndex - (NCLvl - 1) * 5;
                    return;
                }
                // Memory Hard uses rows of eight cards. For example, index 17 gives level 3 and
                // row 17 - 16 = 1. None of the memory branches change NoCursLoc.
                if (GameType == "Memory Hard")
                {
                    NCLvl = 1;
                    if (closestIndex > 7)
                        NCLvl = 2;
                    if (closestIndex > 15)
                        NCLvl = 3;
                    if (closestIndex > 23)
                        NCLvl = 4;

                    NoCursLvl = NCLvl;
                    NoCursYLoc = closestIndex - (NCLvl - 1) * 8;

                    return;
                }
            }
            else
            {
                // Walks tableau piles Position1 up to the game's tableau count. Distances use
                // tempCurs, which adds ViewY to bring the screen cursor into layout coordinates.
                for (int x = 1; x <= CurrentGame.GetTableauPositions(); x++)
                {
                    CardPile TempPile = GetPile("Position" + x.ToString());
                    // An empty pile is one target at its centre, with card index 0.
                    if (TempPile.TotalCards == 0)
                    {
                        Vector2 tempLoc = new Vector2(TempPile.Location.X + 36, TempPile.Location.Y + 48);
                        float tempdist = Vector2.DistanceSquared(tempCurs, tempLoc);
                        if (dist > tempdist)
                        {
                            dist = tempdist;
                            closestPile = "Position" + x.ToString();
                            closestIndex = 0;
                            NCLvl = 2;
                        }
                    }
                    else
                    {
                        // Each card is a target at the strip of it left showing by the spread. A
                        // Down spread steps by TableauCardSpacing in Y with an 11 offset. Any
                        // other style steps in X with a 20 offset. For example, the third card (y
                        // = 2) of a Down pile sits at Location.Y + 2*TableauCardSpacing + 11.
                        for (int y = 0; y < TempPile.TotalCards; y++)
                        {
                            Vector2 tempLoc;
                            if (CurrentGame.GetTableauStyle() == "Down")
                                tempLoc = new Vector2(TempPile.Location.X + 36, TempPile.Location.Y + y * TableauCardSpacing + 11);
                            else
                                tempLoc = new Vector2(TempPile.Location.X + y * TableauCardSpacing + 20, TempPile.Location.Y + 48);
                            if (y == TempPile.TotalCards - 1) // make bottom card more likely to be selected, as it can extend further.
                            {
                                if (CurrentGame.GetTableauStyle() == "Down")
                                    tempLoc = new Vector2(TempPile.Location.X + 36, TempPile.Location.Y + y * TableauCardSpacing + 48);
                                else
                                    tempLoc = new Vector2(TempPile.Location.X + y * TableauCardSpacing + 36, TempPile.Location.Y + 48);
                            }
                            float tempdist = Vector2.DistanceSquared(tempCurs, tempLoc);
                            if (dist > tempdist)
                            {
                                dist = tempdist;
                                closestPile = "Position" + x.ToString();
                                closestIndex = y;
                                NCLvl = 2;
                            }
                        }
                    }
                }
                // Reserve slots holding null or "none" are skipped. VerticalSpread slots step 24
                // pixels down, and other layouts step 40 pixels across.
                if (CurrentGame.GetReserveExists())
                {
                    for (int x = 0; x < ReserveSize; x++)
                    {
                        if (Reserve.PackOrder[x] != null)
                        {
                            if (Reserve.PackOrder[x] != "none")
                            {
                                Vector2 tempLoc;
                                if (CurrentGame.GetReserveLayout() == "VerticalSpread")
                                    tempLoc = new Vector2(Reserve.Location.X + 36, Reserve.Location.Y + x * 24 + 11);
                                else
                                    tempLoc = new Vector2(Reserve.Location.X + x * 40 + 20, Reserve.Location.Y + 48);
                                if (x == Reserve.TotalCards - 1) // make bottom card more likely to be selected, as it can extend further.
                                {
                                    if (CurrentGame.GetReserveLayout() == "VerticalSpread")
                                        tempLoc = new Vector2(Reserve.Location.X + 36, Reserve.Location.Y + x * 24 + 48);
                                    else
                                        tempLoc = new Vector2(Reserve.Location.X + x * 40 + 36, Reserve.Location.Y + 48);
                                }
                                float tempdist = Vector2.DistanceSquared(tempCurs, tempLoc);
                                if (dist > tempdist)
                                {
                                    dist = tempdist;
                                    closestPile = "Reserve";
                                    closestIndex = x;
                                    // A reserve spread horizontally counts as level 3, and any
                                    // other reserve layout counts as level 2.
                                    if (CurrentGame.GetReserveLayout() == "HorizontalSpread")
                                        NCLvl = 3;
                                    else
                                        NCLvl = 2;
                                }
                            }
                        }
                    }
                }
                // Foundations F1Pile onward are top-row targets, measured at their centre.
                for (int x = 1; x <= CurrentGame.GetFoundationPositions(); x++)
                {
                    float tempdist = Vector2.DistanceSquared(tempCurs, GetPileCentre(GetPile("F" + x.ToString() + "Pile").Location));
                    if (dist > tempdist)
                    {
                        dist = tempdist;
                        closestPile = "F" + x.ToString() + "Pile";
                        NCLvl = 1;
                        closestIndex = 0;
                    }
                }
                // Storage piles are level 1, except in Batsford, where they form level 3.
                for (int x = 1; x <= CurrentGame.GetStoragePositions(); x++)
                {
                    float tempdist = Vector2.DistanceSquared(tempCurs, GetPileCentre(GetPile("Storage" + x.ToString()).Location));
                    if (dist > tempdist)
                    {
                        dist = tempdist;
                        closestPile = "Storage" + x.ToString();
                        if (GameType == "Batsford")
                            NCLvl = 3;
                        else
                            NCLvl = 1;
                        closestIndex = 0;
                    }
                }
                // Stock and Waste are measured to their Location itself rather than to a centre
                // offset, and only when the game has them.
                if ((CurrentGame.GetStockExists()) && (dist > Vector2.DistanceSquared(tempCurs, Stock.Location)))
                {
                    dist = Vector2.DistanceSquared(tempCurs, Stock.Location);
                    closestPile = "Stock";
                    NCLvl = 1;
                    closestIndex = 0;
                }
                if ((CurrentGame.GetWasteExists()) && (dist > Vector2.DistanceSquared(tempCurs, Waste.Location)))
                {
                    dist = Vector2.DistanceSquared(tempCurs, Waste.Location);
                    closestPile = "Waste";
                    NCLvl = 1;
                    closestIndex = 0;
                }

                // Copies of the winner kept in the debug fields. They do not affect navigation.
                debugWhereIsCursor = closestPile;
                debugWICIndex = closestIndex;

                NoCursLoc = closestPile;
                NoCursLvl = NCLvl;
                // On the tableau, NoCursYLoc counts cards from 1, so card index 2 becomes slot 3,
                // matching ChangeToNoCursLvl2, which uses TotalCards for the bottom card. Reserve
                // and other levels keep the 0-based index.
                if ((closestPile == "Reserve") || (NCLvl != 2))
                    NoCursYLoc = closestIndex;
                else
                    NoCursYLoc = closestIndex + 1;

                // An empty winning pile always ends at slot 0, overriding the +1 above.
                if (GetPile(closestPile).TotalCards == 0)
                    NoCursYLoc = 0;
            }
        }
        /// <summary>
        /// Order matters: an open menu takes all input first, then the D-pad, then the right stick,
        /// then the left stick.
        /// </summary>
        private bool UpdateNoCursor() // returns true if the noncursor in use, false if it is free cursor that should be drawn.
        {
            // While a menu is open, the noncursor only serves menu snapping, and no pile movement
            // happens.
            if (MenuOpenTest())
            {
                SnapMenuUpdate();
                return true;
            }

            // First check the DPad. If this was used last time, then always use it, even if free cursor.
            // This stops the free cursor flickering around when switching between D-Pad and Touchpad control all the time.
            string tempDpad = GetDPadResult();
            if (tempDpad != "none")
            {
                // On the first D-pad press after free-cursor use, the noncursor is re-seeded from
                // the free cursor's position, so the move starts from where the player was
                // pointing.
                if ((GameOptions.UseFreeCursor) && (LastByDPad == false))
                    WhereIsCursor();

                if (tempDpad == "Down")
                    MoveNoCurVert(true);
                if (tempDpad == "Up")
                    MoveNoCurVert(false);
                if (tempDpad == "Right")
                    MoveNoCurRight();
                if (tempDpad == "Left")
                    MoveNoCurLeft();

                // Stays true until something outside these methods clears it, so the snapping
                // cursor stays in charge even in free-cursor mode.
                LastByDPad = true;
                
                return true;
            }

            // Check whether using FreeCursor. If so return false.
            if ((GameOptions.UseFreeCursor) && (LastByDPad == false))
                return false;

            // Check Right Stick for Level 1->2 and 2->1 changes.
            if (CurrentGame.UseRightStick())
            {
                // Edge detection: the stick must cross the 0.5 threshold this frame, having been
                // below it the frame before. Holding the stick up therefore triggers only once.
                if (this.PadState.ThumbSticks.Right.Y > 0.5)
                {
                    if (this.OldPadState.ThumbSticks.Right.Y < 0.5)
                    {
                        if (NoCursLvl == 1)
                            return true;

                        IntelligentNoCurLvlChange();
                        return true;
                    }
                }
                // Pulling the stick down drops a level. From level 2 it goes to level 3 only in
                // King Albert and Batsford. From level 1 it uses IntelligentNoCurLvlChange. Every
                // other case just consumes the flick.
                if (this.PadState.ThumbSticks.Right.Y < -0.5)
                {
                    if (this.OldPadState.ThumbSticks.Right.Y > -0.5)
                    {
                        if ((NoCursLvl == 2) && ((GameType == "King Albert") || (GameType == "Batsford")))
                        {
                            ChangeToNoCursLvl3();
                            return true;
                        }

                        if (NoCursLvl == 1)
                            IntelligentNoCurLvlChange();
                        return true;
                    }
                }
            }
            // Left-stick stepping only runs when the free cursor is off. With it on, even after
            // D-pad use, the caller draws the free cursor.
            if (GameOptions.UseFreeCursor)
                return false;

            string mydirection = GetNoCurDirection(PadState);
            string olddirection = GetNoCurDirection(OldPadState);

            // Stick deflection is built up in a counter. A fresh direction multiplies it by 55, so
            // a full push (55) passes 30 and moves at once. A held direction adds only 1.5 per
            // frame, so from 0 a full hold needs 21 frames (31.5) before the next step.
            float speed = 1.5f;
            if (mydirection != olddirection)
                speed = 55;

            float leftx = this.PadState.ThumbSticks.Left.X;
            float lefty = this.PadState.ThumbSticks.Left.Y;

            if ((mydirection == "Left") || (mydirection == "Right"))
            {
                // Reversing the stick clears the built-up counter, so the old direction's value
                // cannot delay or cancel the new one.
                if (NoCursCounter < 0 && leftx > 0)
                    NoCursCounter = 0;
                if (NoCursCounter > 0 && leftx < 0)
                    NoCursCounter = 0;

                NoCursCounter += leftx * speed;
                // Inside ±25 nothing moves. Between 25 and 30, the counter keeps growing without
                // moving.
                if ((NoCursCounter < 25) && (NoCursCounter > -25))
                    return true;

                // Most horizontal move paths zero NoCursCounter themselves, which restarts the
                // held-stick delay.
                if (NoCursCounter > 30)
                    MoveNoCurRight();
                if (NoCursCounter < -30)
                    MoveNoCurLeft();
            }
            else
                NoCursCounter = 0;

            // Vertical handling mirrors the horizontal one with its own counter. Stick up
            // (positive Y) maps to MoveNoCurVert(false), matching the D-pad's Up.
            if ((mydirection == "Up") || (mydirection == "Down"))
            {
                if (NoCursYCounter < 0 && lefty > 0)
                    NoCursYCounter = 0;
                if (NoCursYCounter > 0 && lefty < 0)
                    NoCursYCounter = 0;

                NoCursYCounter += lefty * speed;
                if ((NoCursYCounter < 25) && (NoCursYCounter > -25))
                    return true;

                if (NoCursYCounter > 30)
                    MoveNoCurVert(false);
                if (NoCursYCounter < -30)
                    MoveNoCurVert(true);
            }
            else
                NoCursYCounter = 0;

            return true;
        }

        #region Changing NoCursor
        /// <summary>
        /// Steps the noncursor one place right, choosing the scheme by game type, then tableau
        /// style, then level.
        /// </summary>
        private void MoveNoCurRight()
        {
            if ((GameType == "Memory") || (GameType == "Memory Hard") || (GameType == "Ace to King"))
            {
                NoCurMemory("Right");
                return;
            }

            if (CurrentGame.GetTableauStyle() == "Right") // So the game type is a Tableau right spread (Pyramid or La Belle Lucie).
            {
                NoCursCounter = 0;

                // In the right-spread layout, Stock sits left of Waste. The cursor is placed
                // directly, 36 pixels into the Waste pile and adjusted by ViewY to screen space.
                if (NoCursLoc == "Stock")
                {
                    Cursor.X = Waste.Location.X + 36;
                    Cursor.Y = Waste.Location.Y + 36 - ViewY;
                    NoCursLoc = "Waste";
                }
                // Piles 5-8 fan rightward. Moving right advances one card until the slot equals
                // TotalCards, the last card. For example, slot 2 of a 4-card pile becomes 3.
                if ((NoCursLoc == "Position5") && (NoCursYLoc < Position5.TotalCards))
                {
                    NoCursYLoc++;
                    UpdateNoCurX(ref Position5);
                }
                if ((NoCursLoc == "Position6") && (NoCursYLoc < Position6.TotalCards))
                {
                    NoCursYLoc++;
                    UpdateNoCurX(ref Position6);
                }
                if ((NoCursLoc == "Position7") && (NoCursYLoc < Position7.TotalCards))
                {
                    NoCursYLoc++;
                    UpdateNoCurX(ref Position7);
                }
                if ((NoCursLoc == "Position8") && (NoCursYLoc < Position8.TotalCards))
                {
                    NoCursYLoc++;
                    UpdateNoCurX(ref Position8);
                }
                // A foundation's right-hand neighbour is the matching pile among 5-8, entered at
                // its last card. This applies only if the game has that many tableau piles. These
                // tests run before the Position1-4 tests, so a pile reached from Position1-4 this
                // press is not tested again.
                if ((NoCursLoc == "F1Pile") && (CurrentGame.GetTableauPositions() > 4))
                {
                    NoCursYLoc = Position5.TotalCards;
                    UpdateNoCurX(ref Position5);
                }
                if ((NoCursLoc == "F2Pile") && (CurrentGame.GetTableauPositions() > 5))
                {
                    NoCursYLoc = Position6.TotalCards;
                    UpdateNoCurX(ref Position6);
                }
                if ((NoCursLoc == "F3Pile") && (CurrentGame.GetTableauPositions() > 6))
                {
                    NoCursYLoc = Position7.TotalCards;
                    UpdateNoCurX(ref Position7);
                }
                if ((NoCursLoc == "F4Pile") && (CurrentGame.GetTableauPositions() > 7))
                {
                    NoCursYLoc = Position8.TotalCards;
                    UpdateNoCurX(ref Position8);
                }

                // From the last card of piles 1-4, right moves onto the matching foundation.
                // UpdateNoCurLvl1 sets NoCursLoc to it, and the foundation tests above have
                // already run, so the press stops there.
                if (NoCursLoc == "Position1")
                {
                    if (NoCursYLoc == Position1.TotalCards)
                        UpdateNoCurLvl1(ref F1Pile);
                    else
                    {
                        NoCursYLoc++;
                        UpdateNoCurX(ref Position1);
                    }
                }
                if (NoCursLoc == "Position2")
                {
                    if (NoCursYLoc == Position2.TotalCards)
                        UpdateNoCurLvl1(ref F2Pile);
                    else
                    {
                        NoCursYLoc++;
                        UpdateNoCurX(ref Position2);
                    }
                }
                if (NoCursLoc == "Position3")
                {
                    if (NoCursYLoc == Position3.TotalCards)
                        UpdateNoCurLvl1(ref F3Pile);
                    else
                    {
                        NoCursYLoc++;
                        UpdateNoCurX(ref Position3);
                    }
                }
                if (NoCursLoc == "Position4")
                {
                    if (NoCursYLoc == Position4.TotalCards)
                        UpdateNoCurLvl1(ref F4Pile);
                    else
                    {
                        NoCursYLoc++;
                        UpdateNoCurX(ref Position4);
                    }
                }
                return;
            }
            else
            {
                // Move Level 1.
                if (NoCursLvl == 1)
                {
                    NoCursLvl1MoveRight();
                    return;
                }

                if (NoCursLvl == 3)
                {
                    NoCursLvl3MoveRight();
                    return;
                }
                    
                // Move Level 2
                int tableauCount = CurrentGame.GetTableauPositions();
                // The tests run from the highest position down. Each move lands on a position
                // already tested, so one press moves exactly one pile. The tableauCount bounds stop
                // the cursor at the last tableau pile in use.
                if ((NoCursLoc == "Position12") && (tableauCount > 12))
                    UpdateNoCurX(ref Position13);
                if ((NoCursLoc == "Position11") && (tableauCount > 11))
                    UpdateNoCurX(ref Position12);
                if ((NoCursLoc == "Position10") && (tableauCount > 10))
                    UpdateNoCurX(ref Position11);
                if ((NoCursLoc == "Position9") && (tableauCount > 9))
                    UpdateNoCurX(ref Position10);
                if ((NoCursLoc == "Position8") && (tableauCount > 8))
                    UpdateNoCurX(ref Position9);
                if ((NoCursLoc == "Position7") && (tableauCount > 7))
                    UpdateNoCurX(ref Position8);
                if ((NoCursLoc == "Position6") && (tableauCount > 6))
                    UpdateNoCurX(ref Position7);
                if ((NoCursLoc == "Position5") && (tableauCount > 5))
                    UpdateNoCurX(ref Position6);
                if ((NoCursLoc == "Position4") && (tableauCount > 4))
                    UpdateNoCurX(ref Position5);
                if ((NoCursLoc == "Position3") && (tableauCount > 3))
                    UpdateNoCurX(ref Position4);
                if ((NoCursLoc == "Position2") && (tableauCount > 2))
                    UpdateNoCurX(ref Position3);
                if ((NoCursLoc == "Position1") && (tableauCount > 1))
                    UpdateNoCurX(ref Position2);
                // With a vertical reserve left of the tableau, Reserve steps right onto Position1.
                // This test comes after all Position tests, so it cannot cascade further.
                if ((CurrentGame.GetReserveExists()) && (CurrentGame.GetReserveLayout() == "VerticalSpread"))
                    if (NoCursLoc == "Reserve")
                        UpdateNoCurX(ref Position1);
            }
            // Reached only by the level 2 path; the other branches return earlier.
            NoCursCounter = 0;
        }
        /// <summary>
        /// Mirror of MoveNoCurRight: it steps one place left with the same dispatch order.
        /// </summary>
        private void MoveNoCurLeft()
        {
            if ((GameType == "Memory") || (GameType == "Memory Hard") || (GameType == "Ace to King"))
            {
                NoCurMemory("Left");
                return;
            }

            if (CurrentGame.GetTableauStyle() == "Right") // So the game type is a Tableau right spread (Pyramid or La Belle Lucie).
            {
                NoCursCounter = 0;

                // Waste steps back to Stock, with the cursor placed directly on Stock.
                if (NoCursLoc == "Waste")
                {
                    Cursor.X = Stock.Location.X + 36;
                    Cursor.Y = Stock.Location.Y + 36 - ViewY;
                    NoCursLoc = "Stock";
                }
                // Piles 1-4 step back one card but stop at slot 1. The pile's first card is the
                // left edge of the row.
                if ((NoCursLoc == "Position1") && (NoCursYLoc > 1))
                {
                    NoCursYLoc--;
                    UpdateNoCurX(ref Position1);
                }
                if ((NoCursLoc == "Position2") && (NoCursYLoc > 1))
                {
                    NoCursYLoc--;
                    UpdateNoCurX(ref Position2);
                }
                if ((NoCursLoc == "Position3") && (NoCursYLoc > 1))
                {
                    NoCursYLoc--;
                    UpdateNoCurX(ref Position3);
                }
                if ((NoCursLoc == "Position4") && (NoCursYLoc > 1))
                {
                    NoCursYLoc--;
                    UpdateNoCurX(ref Position4);
                }
                // A foundation's left-hand neighbour is the matching pile among 1-4, entered at
                // its last card. These tests follow the Position1-4 tests, so a move made by them
                // is not repeated this press.
                if ((NoCursLoc == "F1Pile") && (CurrentGame.GetTableauPositions() > 0))
                {
                    NoCursYLoc = Position1.TotalCards;
                    UpdateNoCurX(ref Position1);
                }
                if ((NoCursLoc == "F2Pile") && (CurrentGame.GetTableauPositions() > 1))
                {
                    NoCursYLoc = Position2.TotalCards;
                    UpdateNoCurX(ref Position2);
                }
                if ((NoCursLoc == "F3Pile") && (CurrentGame.GetTableauPositions() > 2))
                {
                    NoCursYLoc = Position3.TotalCards;
                    UpdateNoCurX(ref Position3);
                }
                if ((NoCursLoc == "F4Pile") && (CurrentGame.GetTableauPositions() > 3))
                {
                    NoCursYLoc = Position4.TotalCards;
                    UpdateNoCurX(ref Position4);
                }

                // Piles 5-8 step back a card until slot 1. From there, or during a drag, left
                // jumps to the matching foundation. These tests come last, so the foundation
                // reached is not matched again.
                if ((NoCursLoc == "Position5") && (NoCursYLoc > 1) && (!DragNDrop))
                {
                    NoCursYLoc--;
                    UpdateNoCurX(ref Position5);
                }
                else if (NoCursLoc == "Position5")
                    UpdateNoCurLvl1(ref F1Pile);

                if ((NoCursLoc == "Position6") && (NoCursYLoc > 1) && (!DragNDrop))
                {
                    NoCursYLoc--;
                    UpdateNoCurX(ref Position6);
                }
                else if (NoCursLoc == "Position6")
                    UpdateNoCurLvl1(ref F2Pile);

                if ((NoCursLoc == "Position7") && (NoCursYLoc > 1) && (!DragNDrop))
                {
                    NoCursYLoc--;
                    UpdateNoCurX(ref Position7);
                }
                else if (NoCursLoc == "Position7")
                    UpdateNoCurLvl1(ref F3Pile);

                if ((NoCursLoc == "Position8") && (NoCursYLoc > 1) && (!DragNDrop))
                {
                    NoCursYLoc--;
                    UpdateNoCurX(ref Position8);
                }
                else if (NoCursLoc == "Position8")
                    UpdateNoCurLvl1(ref F4Pile);
                return;
            }
            else
            {
                // Move Level 1.
                if (NoCursLvl == 1)
                {
                    this.NoCursLvl1MoveLeft();
                    return;
                }

                if (NoCursLvl == 3)
                {
                    NoCursLvl3MoveLeft();
                    return;
                }

                // Move Level 2.
                if ((CurrentGame.GetReserveExists()) && (CurrentGame.GetReserveLayout() == "VerticalSpread"))
                {
                    // A vertical reserve sits left of Position1, so left from Position1 enters it.
                    if (NoCursLoc == "Position1")
                    {
                        UpdateNoCurReserve();
                    }
                }
                // Tests run in ascending order, and each target's test has already run, so one
                // press moves exactly one pile.
                if (NoCursLoc == "Position2")
                    UpdateNoCurX(ref Position1);
                if (NoCursLoc == "Position3")
                    UpdateNoCurX(ref Position2);
                if (NoCursLoc == "Position4")
                    UpdateNoCurX(ref Position3);
                if (NoCursLoc == "Position5")
                    UpdateNoCurX(ref Position4);
                if (NoCursLoc == "Position6")
                    UpdateNoCurX(ref Position5);
                if (NoCursLoc == "Position7")
                    UpdateNoCurX(ref Position6);
                if (NoCursLoc == "Position8")
                    UpdateNoCurX(ref Position7);
                if (NoCursLoc == "Position9")
                    UpdateNoCurX(ref Position8);
                if (NoCursLoc == "Position10")
                    UpdateNoCurX(ref Position9);
                if (NoCursLoc == "Position11")
                    UpdateNoCurX(ref Position10);
                if (NoCursLoc == "Position12")
                    UpdateNoCurX(ref Position11);
                if (NoCursLoc == "Position13")
                    UpdateNoCurX(ref Position12);
            }
             NoCursCounter = 0;
        }
        /// <summary>
        /// Places the cursor on a top-row pile and makes it the current location. Cursor.Y is in
        /// screen space, so ViewY is subtracted.
        /// </summary>
        private void UpdateNoCurLvl1(ref CardPile myPile)
        {
            NoCursLoc = myPile.Name;
            Cursor = new Vector2(myPile.Location.X + 36, myPile.Location.Y + 35 - ViewY);

            // While dragging in a down-spread game whose foundations are not spread right, the
            // cursor is lowered toward the pile's lower part.
            if (DragNDrop)
                if ((CurrentGame.GetFoundationStyle() != "RightSpread") && (CurrentGame.GetTableauStyle() == "Down"))
                {
                    // The lift takes 31 pixels off that lower point for multi-card holds. Any hold
                    // taken from Reserve uses 15 instead, since that assignment comes second.
                    int dragLift = 0;
                    if (HeldNum > 1)
                        dragLift = 31;
                    if (GetCurrentSelected() == "Reserve")
                        dragLift = 15;

                    // Worked offsets from Location.Y: a multi-card hold gives +39, any hold from
                    // Reserve gives +55, and a single other card gives +70.
                    if (HeldNum > 1)
                        Cursor.Y = myPile.Location.Y + 70 - dragLift - ViewY;
                    else if (GetCurrentSelected() == "Reserve")
                        Cursor.Y = myPile.Location.Y + 70 - dragLift - ViewY;
                    else
                        Cursor.Y = myPile.Location.Y + 70 - ViewY;
                }
        }
        /// <summary>
        /// Top-row order, left to right: Stock, Waste, Storage1-4 (when storage is at the top),
        /// then F1-F8. Tests run ascending, so a pile reached this press is never re-tested.
        /// </summary>
        private void NoCursLvl1MoveLeft()
        {
            NoCursCounter = 0;
            // With no Waste pile, left from F1Pile goes straight to Stock when there is one.
            if ((NoCursLoc == "Waste") || ((NoCursLoc == "F1Pile") && (CurrentGame.GetWasteExists() == false)))
            {
                if (CurrentGame.GetStockExists())
                    UpdateNoCurLvl1(ref Stock);
            }
            if (NoCursLoc == "Storage1")
            {
                if (CurrentGame.GetWasteExists())
                    UpdateNoCurLvl1(ref Waste);
                else if (CurrentGame.GetStockExists())
                    UpdateNoCurLvl1(ref Stock);
            }
            if (NoCursLoc == "Storage2")
                UpdateNoCurLvl1(ref Storage1);
            if (NoCursLoc == "Storage3")
                UpdateNoCurLvl1(ref Storage2);
            if (NoCursLoc == "Storage4")
                UpdateNoCurLvl1(ref Storage3);
            // When top storage exists, F1Pile's left neighbour is Storage4. Otherwise it is Waste,
            // if present.
            if ((NoCursLoc == "F1Pile") && (CurrentGame.GetStoragePositions() > 0) && (CurrentGame.GetStorageLoc() == "Top"))
                UpdateNoCurLvl1(ref Storage4);
            else if (NoCursLoc == "F1Pile")
                if (CurrentGame.GetWasteExists())
                    UpdateNoCurLvl1(ref Waste);
            if (NoCursLoc == "F2Pile")
                UpdateNoCurLvl1(ref F1Pile);
            if (NoCursLoc == "F3Pile")
                UpdateNoCurLvl1(ref F2Pile);
            if (NoCursLoc == "F4Pile")
                UpdateNoCurLvl1(ref F3Pile);
            if (NoCursLoc == "F5Pile")
                UpdateNoCurLvl1(ref F4Pile);
            if (NoCursLoc == "F6Pile")
                UpdateNoCurLvl1(ref F5Pile);
            if (NoCursLoc == "F7Pile")
                UpdateNoCurLvl1(ref F6Pile);
            if (NoCursLoc == "F8Pile")
                UpdateNoCurLvl1(ref F7Pile);
        }
        /// <summary>
        /// Tests run in descending order, the mirror of NoCursLvl1MoveLeft, so each press moves one
        /// pile. Foundation steps are bounded by the game's foundation count.
        /// </summary>
        private void NoCursLvl1MoveRight()
        {
            NoCursCounter = 0;
            if ((NoCursLoc == "F7Pile") && (CurrentGame.GetFoundationPositions() > 7))
                UpdateNoCurLvl1(ref F8Pile);
            if ((NoCursLoc == "F6Pile") && (CurrentGame.GetFoundationPositions() > 6))
                UpdateNoCurLvl1(ref F7Pile);
            if ((NoCursLoc == "F5Pile") && (CurrentGame.GetFoundationPositions() > 5))
                UpdateNoCurLvl1(ref F6Pile);
            if ((NoCursLoc == "F4Pile") && (CurrentGame.GetFoundationPositions() > 4))
                UpdateNoCurLvl1(ref F5Pile);
            if ((NoCursLoc == "F3Pile") && (CurrentGame.GetFoundationPositions() > 3))
                UpdateNoCurLvl1(ref F4Pile);
            if ((NoCursLoc == "F2Pile") && (CurrentGame.GetFoundationPositions() > 2))
                UpdateNoCurLvl1(ref F3Pile);
            if ((NoCursLoc == "F1Pile") && (CurrentGame.GetFoundationPositions() > 1))
                UpdateNoCurLvl1(ref F2Pile);
            // Right from the last storage slot enters the foundations at F1Pile.
            if (NoCursLoc == "Storage4")
                UpdateNoCurLvl1(ref F1Pile);
            if (NoCursLoc == "Storage3")
                UpdateNoCurLvl1(ref Storage4);
            if (NoCursLoc == "Storage2")
                UpdateNoCurLvl1(ref Storage3);
            if (NoCursLoc == "Storage1")
                UpdateNoCurLvl1(ref Storage2);
            // Waste goes to the first top storage pile if any, otherwise to F1Pile.
            if (NoCursLoc == "Waste")
            {
                if ((CurrentGame.GetStoragePositions() > 0) && (CurrentGame.GetStorageLoc() == "Top"))
                    UpdateNoCurLvl1(ref Storage1);
                else
                    UpdateNoCurLvl1(ref F1Pile);
            }
            // Stock prefers Waste, then top storage, then F1Pile, skipping piles the game lacks.
            if (NoCursLoc == "Stock")
            {
                if (CurrentGame.GetWasteExists())
                    UpdateNoCurLvl1(ref Waste);
                else if ((CurrentGame.GetStoragePositions() > 0) && (CurrentGame.GetStorageLoc() == "Top"))
                    UpdateNoCurLvl1(ref Storage1);
                else
                    UpdateNoCurLvl1(ref F1Pile);
            }
        }
        /// <summary>
        /// Switches to level 1 and clears the vertical stick counter before placing the cursor.
        /// </summary>
        private void ChangeToNoCursLvl1()
        {
            NoCursLvl = 1;
            NoCursYCounter = 0;

            // UpdateNoCurLvl1 rewrites NoCursLoc and Cursor on every call, so the pile set by the
            // final call is the one in effect.
            if (CurrentGame.GetWasteExists())
                UpdateNoCurLvl1(ref Waste);
            if (CurrentGame.GetStockExists())
                UpdateNoCurLvl1(ref Stock);
            if ((CurrentGame.GetStoragePositions() > 0) && (CurrentGame.GetStorageLoc() == "Top"))
                UpdateNoCurLvl1(ref Storage1);
            
            UpdateNoCurLvl1(ref F1Pile);
        }
        /// <summary>
        /// Moves to the tableau. IntelligentNoCurLvlChange gets the first chance; if it reports
        /// success, nothing else changes.
        /// </summary>
        private void ChangeToNoCursLvl2()
        {
            if (IntelligentNoCurLvlChange())
                return;

            NoCursLoc = "Position1";           
            // Fallback: the last card of Position1. A count of n is the bottom slot under the
            // 1-based tableau numbering.
            NoCursYLoc = Position1.TotalCards;
            Cursor = new Vector2(Position1.Location.X + 36, Position1.Location.Y + 35 - ViewY);

            // The cursor goes 18 pixels into the bottom card. For example, with 3 cards it sits at
            // Location.Y + 3*TableauCardSpacing + 18.
            Cursor.Y = Position1.Location.Y + TableauCardSpacing * Position1.TotalCards + 18 - ViewY;

            // An empty pile has no spread, so the cursor sits at the top-row offset of 35.
            if (Position1.TotalCards == 0)
                Cursor.Y = Position1.Location.Y + 35 - ViewY;
            
            NoCursYCounter = 0;
            NoCursLvl = 2;
        }
        /// <summary>
        /// Only King Albert and Batsford have a level 3. Other game types only get the counter
        /// reset.
        /// </summary>
        private void ChangeToNoCursLvl3()
        {
            NoCursYCounter = 0;
            if (GameType == "King Albert")
            {
                // An empty King Albert reserve leaves the level unchanged.
                if (Reserve.TotalCards == 0)
                    return;
                UpdateNoCurReserve();
                NoCursLvl = 3;
                return;
            }
            // Batsford's level 3 is its storage row, entered at Storage1.
            if (GameType == "Batsford")
            {
                Cursor = new Vector2(Storage1.Location.X + 36, Storage1.Location.Y + 35 - ViewY);
                NoCursLoc = "Storage1";
                NoCursLvl = 3;
            }
        }
        /// <summary>
        /// King Albert steps through its reserve with UpdateNoCurY, passing true for rightward.
        /// </summary>
        private void NoCursLvl3MoveRight()
        {
            if (GameType == "King Albert")
            {
                NoCursCounter = 0;
                UpdateNoCurY(ref Reserve, true);
            }
            // Batsford storage moves Storage1 → Storage2 → Storage3. Storage2 is tested first, so
            // one press moves one pile, and Storage3 has no right neighbour.
            if (GameType == "Batsford")
            {
                NoCursCounter = 0;
                if (NoCursLoc == "Storage2")
                    UpdateNoCurLvl1(ref Storage3);
                if (NoCursLoc == "Storage1")
                    UpdateNoCurLvl1(ref Storage2);
            }
        }
        /// <summary>
        /// Leftward counterpart of NoCursLvl3MoveRight.
        /// </summary>
        private void NoCursLvl3MoveLeft()
        {
            // Passing false to UpdateNoCurY steps the King Albert reserve cursor the other way.
            if (GameType == "King Albert")
            {
                NoCursCounter = 0;
                UpdateNoCurY(ref Reserve, false);
            }
            if (GameType == "Batsford")
            {
                NoCursCounter = 0;
                // Storage3 is tested before Storage2, and the else keeps a single press from
                // Storage3 at Storage2.
                if (NoCursLoc == "Storage3")
                    UpdateNoCurLvl1(ref Storage2);
                else if (NoCursLoc == "Storage2")
                    UpdateNoCurLvl1(ref Storage1);
            }
        }
        #endregion
    }
}
