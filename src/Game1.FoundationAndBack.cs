/*
 * Moves cards onto the foundations, checks for a win, undoes recorded moves and maps the cursor to
 * what lies under it, all through shared state of the partial Game1 class. FoundationTransfer
 * checks a move with FTransferTest, updates both piles, pushes an undo entry onto BackStore and
 * BackNumStore at BackIndex, then calls WinConditionTest. BackTest pops those entries newest
 * first, puts the cards back and charges BackPenalty. AutoReserveTransfer fills empty tableau
 * positions from the reserve through ARTest, and SelectionTest returns the name of the pile or
 * button under the cursor. Piles keep their top card at PackOrder index 0.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace WinSolitaire
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Test Methods

        /// <summary>
        /// Declares the game won only when every foundation in use holds at least 13 cards. F1 to
        /// F4 are always checked, and F5 to F8 only when FoundationPositions reaches 5 to 8. Any
        /// early return leaves the game running unchanged.
        /// </summary>
        private void WinConditionTest()
        {
            if (F1Pile.TotalCards < 13)
            {
                return;
            }

            if (F2Pile.TotalCards < 13)
            {
                return;
            }

            if (F3Pile.TotalCards < 13)
            {
                return;
            }

            if (F4Pile.TotalCards < 13)
            {
                return;
            }

            if ((FoundationPositions >= 5) && (F5Pile.TotalCards < 13))
            {
                return;
            }

            if ((FoundationPositions >= 6) && (F6Pile.TotalCards < 13))
            {
                return;
            }

            if ((FoundationPositions >= 7) && (F7Pile.TotalCards < 13))
            {
                return;
            }

            if ((FoundationPositions >= 8) && (F8Pile.TotalCards < 13))
            {
                return;
            }

            // With jokers in play, a pile that has a joker among its first 13 entries counts as
            // complete only at 14 cards. All eight piles are scanned here whatever
            // FoundationPositions is.
            if (CurrentGame.UseJoker())
            {
                for (int i = 0; i < 13; i++)
                {
                    if ((F1Pile.PackOrder[i] == "Joker") && (F1Pile.TotalCards != 14))
                    {
                        return;
                    }

                    if ((F2Pile.PackOrder[i] == "Joker") && (F2Pile.TotalCards != 14))
                    {
                        return;
                    }

                    if ((F3Pile.PackOrder[i] == "Joker") && (F3Pile.TotalCards != 14))
                    {
                        return;
                    }

                    if ((F4Pile.PackOrder[i] == "Joker") && (F4Pile.TotalCards != 14))
                    {
                        return;
                    }

                    if ((F5Pile.PackOrder[i] == "Joker") && (F5Pile.TotalCards != 14))
                    {
                        return;
                    }

                    if ((F6Pile.PackOrder[i] == "Joker") && (F6Pile.TotalCards != 14))
                    {
                        return;
                    }

                    if ((F7Pile.PackOrder[i] == "Joker") && (F7Pile.TotalCards != 14))
                    {
                        return;
                    }

                    if ((F8Pile.PackOrder[i] == "Joker") && (F8Pile.TotalCards != 14))
                    {
                        return;
                    }

                }
            }

            // From here the game is won: the win is counted for Player1, the leaderboard is shown
            // and the cursor is moved onto it.
            GameWon = true;
            Player1.IncreaseWon();
            ShowLeaderboard = true;
            Vector2 CenPageTopLeft;

            // The page is centred as if 500 wide; outside widescreen, VPW 800 gives a left edge of
            // 150 and a cursor X of 397.
            if (enableWidescreen)
            {
                CenPageTopLeft = new Vector2(390, 124);
            }
            else
            {
                CenPageTopLeft = new Vector2((VPW - 500f) / 2f, 124);
            }

            Cursor = new Vector2(CenPageTopLeft.X + 247, 410);
            // Cursor is held in unscaled coordinates, and multiplying by ScaleRatio gives the
            // mouse position, as in the other Mouse.SetPosition call in this file.
            Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
            ScoreGame();
            WinnerTimer = 100;
            GTStatus = "Paused";
        }

        /// <summary>
        /// Moves reserve cards into empty tableau positions 1 to 4, taking the highest occupied
        /// reserve slot first and the next lower slot for each later empty position.
        /// FoundationTransfer sets ARStatus when a move empties a pile under the "Reserve/Waste"
        /// space rule, and this method clears it when done.
        /// </summary>
        private void AutoReserveTransfer()
        {
            if (Reserve.TotalCards == 0)
            {
                return;
            }

            // Walks down from the last slot to the highest one not marked "none". Example:
            // ReserveSize 5 with slots 3 and 4 empty gives WorkingIndex 2.
            int WorkingIndex = ReserveSize - 1;
            bool Found = false;

            while (!Found)
            {
                if (Reserve.PackOrder[WorkingIndex] != "none")
                {
                    Found = true;
                }
                else
                {
                    WorkingIndex--;
                }
            }

            // Each ARTest that returns true has used the current slot, so the index drops by one
            // for the next position. With WorkingIndex 2 and positions 1 and 3 empty, position 1
            // gets slot 2 and position 3 gets slot 1.
            if (ARTest(ref Position1, 1, WorkingIndex))
            {
                WorkingIndex--;
            }

            if (ARTest(ref Position2, 2, WorkingIndex))
            {
                WorkingIndex--;
            }

            if (ARTest(ref Position3, 3, WorkingIndex))
            {
                WorkingIndex--;
            }

            if (ARTest(ref Position4, 4, WorkingIndex))
            {
                WorkingIndex--;
            }

            ARStatus = false;
        }

        /// <summary>
        /// Starts a transfer only when myPile is empty, PosNum is within TableauPositions and the
        /// reserve still has a card. It selects reserve slot ResNum and gives TransferTest the
        /// pile's name. True is returned whatever TransferTest then does.
        /// </summary>
        private bool ARTest(ref CardPile myPile, int PosNum, int ResNum)
        {
            if (myPile.TotalCards == 0)
            {
                if (TableauPositions >= PosNum)
                {
                    if (Reserve.TotalCards > 0)
                    {
                        Reserve.Selected = true;
                        ReserveNumber = ResNum;
                        // ReserveNumber has to be set before this call, because TransferTest is
                        // given only the destination's name.
                        TransferTest(myPile.Name);
                        return true;
                    }

                }

            }

            return false;
        }

        /// <summary>
        /// Moves the top card of pile PSel onto foundation FSel, or the card in reserve slot
        /// ReserveNumber when PSel is "Reserve". Returns false when there is no card or the move is
        /// refused. On success it records an undo entry, updates both piles, plays a sound, runs
        /// the win test and may move the cursor.
        /// </summary>
        private bool FoundationTransfer(string PSel, string FSel)
        {
            DeckCard TransferCard;
            CardPile DestinationPile, OriginPile;
            bool JokerPlaced = false;
            if (PSel == "Stock")
            {
                return false;
            }
            if (PSel == "none")
            {
                return false;
            }
            // Waste only gives OriginPile a value on every path; both branches below replace it.
            OriginPile = Waste;
            if (PSel != "Reserve")
            {
                OriginPile = GetPile(PSel);
                TransferCard = OriginPile.TopCard;
                if (OriginPile.TotalCards < 1)
                {
                    return false;
                }

            }
            else
            {
                if (Reserve.PackOrder[ReserveNumber] == "none")
                {
                    return false;
                }

                OriginPile = Reserve;
                // The reserve card is built from its slot name through ChooseCard, since the
                // selected slot need not be the reserve's top.
                TransferCard = ChooseCard(Reserve.PackOrder[ReserveNumber]);
            }

            DestinationPile = GetPile(FSel);

            // Joker swap: the index TotalCards - Rank counts down from the top, PackOrder[0].
            // Example: 5 cards with a joker at index 2 and a rank 3 card arriving gives 5 - 3 = 2,
            // so the real card takes the joker's slot and the freed joker is placed on top.
            if (DestinationPile.TopCard.Suit == TransferCard.Suit)
            {
                for (int i = 0; i < 13; i++)
                {
                    if (DestinationPile.PackOrder[i] == "Joker")
                    {
                        if (i == (DestinationPile.TotalCards - TransferCard.Rank))
                        {
                            // The swap pushes its own undo entry holding origin, destination and
                            // rank. A second entry marked "Joker" is pushed later in this method,
                            // and BackTest reads this rank back at BackIndex - 1 when it meets
                            // that marker.
                            BackIndex++;
                            BackCount = 0;
                            BackStore[0, BackIndex] = OriginPile.Name;
                            BackStore[1, BackIndex] = DestinationPile.Name;
                            BackNumStore[BackIndex] = TransferCard.Rank;
                            JokerPlaced = true;
                            DestinationPile.PackOrder[i] = TransferCard.Name;
                            // Renaming the moving card to "Joker" sends the rest of the method
                            // down the joker path, so the freed joker, not the real card, goes on
                            // top. The swap scores its 2 points here.
                            TransferCard.Name = "Joker";
                            GameScore += 2;
                        }

                    }

                }

            }

            // A refused rule check is ignored once a joker swap has been made, because the swap
            // has already changed the destination.
            if (!FTransferTest(ref DestinationPile, ref TransferCard, ref OriginPile))
            {
                if (!JokerPlaced)
                {
                    return false;
                }
            }

            // A joker on a foundation takes the next rank and the top card's suit. Example: 6
            // cards on the pile gives it rank 7.
            if (TransferCard.Name == "Joker")
            {
                TransferCard = ChooseCard("Joker");
                TransferCard.Rank = (DestinationPile.TotalCards + 1);
                TransferCard.Suit = DestinationPile.TopCard.Suit;
            }

            // A joker moved in its own right earns nothing; the 2 points for a swap were added
            // above.
            if (TransferCard.Name != "Joker")
            {
                GameScore += 2;
            }

            // Every entry moves up one index so that index 0 is free for the new top card. That
            // card's name is written further down, once the origin has been handled.
            DestinationPile.TopCard = TransferCard;
            for (int i = DestinationPile.TotalCards; i > 0; i--)
            {
                DestinationPile.PackOrder[i] = DestinationPile.PackOrder[i - 1];
            }

            DestinationPile.TotalCards++;

            // Under the "FullSuit" rule, only the card whose rank equals F1Base writes an entry,
            // with a count of 13, and F1Base is used whatever the destination. Other cards of the
            // run write no entry.
            if (CurrentGame.GetFoundationRule() == "FullSuit")
            {
                if (TransferCard.Rank == F1Base)
                {
                    BackIndex++;
                    BackCount = 0;
                    BackStore[0, BackIndex] = OriginPile.Name;
                    BackStore[1, BackIndex] = DestinationPile.Name;
                    BackStore[2, BackIndex] = "FullSuit";
                    BackNumStore[BackIndex] = 13;
                }

            }
            else
            {
                // A joker swap ends up as two entries: the one pushed during the swap, and this
                // "Joker" marker holding the placed joker's rank.
                if (JokerPlaced)
                {
                    BackIndex++;
                    BackCount = 0;
                    BackStore[0, BackIndex] = "Joker";
                    BackStore[1, BackIndex] = DestinationPile.Name;
                    BackNumStore[BackIndex] = TransferCard.Rank;
                }
                else
                {
                    BackIndex++;
                    BackCount = 0;
                    BackStore[0, BackIndex] = OriginPile.Name;
                    BackStore[1, BackIndex] = DestinationPile.Name;
                    // An ordinary source stores a count of one card. The reserve stores its slot
                    // index instead, so BackTest can put the card back into the same slot.
                    if (PSel != "Reserve")
                    {
                        BackNumStore[BackIndex] = 1;
                    }
                    else
                    {
                        BackNumStore[BackIndex] = ReserveNumber;
                    }

                }

            }

            // Called before the origin pile changes, so it sees the pile as it was before the card
            // left. A full suit's entry is written by its first card only, when index 13 is the
            // card under the run.
            if (CurrentGame.GetFoundationRule() != "FullSuit" || TransferCard.Rank == F1Base)
                UpdateBackTurn(ref OriginPile);
            // Index 0 takes either the freed joker or the origin's top card, and the origin then
            // loses its top card.
            if (PSel != "Reserve")
            {
                if (JokerPlaced)
                {
                    DestinationPile.PackOrder[0] = "Joker";
                    UpdateCardPile(ref OriginPile, 1, "Top", true);
                }
                else
                {
                    DestinationPile.PackOrder[0] = OriginPile.PackOrder[0];
                    UpdateCardPile(ref OriginPile, 1, "Top", true);
                }

            }
            else
            {
                // A reserve slot is emptied by name instead of shifted, so the other slots keep
                // their indexes.
                DestinationPile.PackOrder[0] = Reserve.PackOrder[ReserveNumber];
                Reserve.PackOrder[ReserveNumber] = "none";
                Reserve.TotalCards--;
            }

            // Osmosis and Peek foundations are re-sorted by rank after each card, since
            // FTransferTest lets those cards arrive out of sequence.
            if ((GameType == "Osmosis") || (GameType == "Peek"))
            {
                OsmosisFoundationSort(ref DestinationPile);
            }

            // The flag passed to SetBaseCard is true only when the card came from the waste.
            if (PSel == "Waste")
            {
                SetBaseCard(ref OriginPile, true);
            }
            else
            {
                SetBaseCard(ref OriginPile, false);
            }

            // The reserve was changed in place above, so only other origin piles are stored back
            // through SetPile.
            if (PSel != "Reserve")
            {
                SetPile(PSel, ref OriginPile);
            }

            if (PSel == "Reserve")
            {
                Reserve.Selected = false;
                Reserve.PackOrder[ReserveNumber] = "none";
                ReserveNumber = -1;
            }

            SetPile(FSel, ref DestinationPile);
            AddSoundCue("Plip", System.DateTime.Now);

            // An origin left empty under the "Reserve/Waste" space rule sets ARStatus, which
            // AutoReserveTransfer clears after filling empty positions.
            if ((OriginPile.TotalCards == 0) && (SpaceRule == "Reserve/Waste"))
            {
                ARStatus = true;
            }

            WinConditionTest();
            UpdateSelected("none");
            // Without the free cursor, the cursor follows the pile the card left. This happens
            // only when that pile is the one NoCursLoc names and is not a foundation, the waste or
            // the stock.
            if (!GameOptions.UseFreeCursor)
            {
                if (!PileIsFoundation(OriginPile.Name) && (OriginPile.Name != "Waste") && (OriginPile.Name != "Stock"))
                {
                    if (OriginPile.Name == NoCursLoc)
                    {
                        if (NoCursLoc == "Reserve")
                        {
                            // A reserve move set ReserveNumber to -1 above, so the cursor's slot
                            // comes from GetReserveStart.
                            if (ReserveNumber == -1)
                            {
                                ReserveNumber = GetReserveStart();
                            }

                            NoCursYLoc = ReserveNumber;
                            // Slots are 24 apart vertically or 40 apart horizontally. Example:
                            // slot 2 in a vertical spread puts the cursor at Location.X + 36 and
                            // Location.Y + 53.
                            if (CurrentGame.GetReserveLayout() == "VerticalSpread")
                            {
                                Cursor.X = Reserve.Location.X + 36;
                                Cursor.Y = Reserve.Location.Y + (24 * ReserveNumber) + 5;
                            }

                            if (CurrentGame.GetReserveLayout() == "HorizontalSpread")
                            {
                                Cursor.X = Reserve.Location.X + (40 * ReserveNumber) + 25;
                                Cursor.Y = Reserve.Location.Y + 36;
                            }

                        }
                        else
                        {
                            // For other piles the cursor row is the pile's new card count.
                            NoCursYLoc = OriginPile.TotalCards;
                            UpdateNoCurX(ref OriginPile);
                        }

                        Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                    }

                }

            }

            return true;
        }

        //Foundation Comparison Test
        private bool FTransferTest(ref CardPile DestPile, ref DeckCard myMovingCard, ref CardPile MovingPile)
        {
            // Decides whether myMovingCard may go onto foundation DestPile, and can record a
            // foundation's suit as a side effect. It refuses while M2Pile is set, and while MPile
            // names another pile unless DragNDrop is on.
            bool ValueMatch = false;
            if (M2Pile != "none")
            {
                return false;
            }

            if ((MPile != "none") && (MPile != MovingPile.Name))
            {
                if (!DragNDrop)
                {
                    return false;
                }

            }

            // A joker may go onto any foundation holding at least one card and fewer than 13, so
            // it is never a foundation's first card.
            if ((myMovingCard.Name == "Joker") && (CurrentGame.UseJoker()))
            {
                if ((DestPile.TotalCards < 13) && (DestPile.TotalCards != 0))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }

            // Osmosis and Peek rules apply here. F1 accepts any card of its suit. F2 to F4 set
            // their suit from the first card, which must have rank F1Base. After that, a card is
            // allowed only if its rank already appears in the previous foundation.
            if ((GameType == "Osmosis") || (GameType == "Peek"))
            {
                if (DestPile.Name == "F1Pile")
                {
                    if (F1Suit == myMovingCard.Suit)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }

                // An empty foundation other than F1 accepts only a card of rank F1Base; F1Base is
                // used for every foundation under these rules.
                if (DestPile.TotalCards == 0)
                {
                    if (myMovingCard.Rank != F1Base)
                    {
                        return false;
                    }

                }

                // StaticPile is the foundation before the destination: F1 for F2, F2 for F3 and F3
                // for F4. Example: a 9 may go onto F3 only if F2 already holds a 9. An empty
                // pile's suit is recorded before that rank check, so it stays set even when the
                // check refuses the card.
                CardPile StaticPile = F1Pile;
                if (DestPile.Name == "F2Pile")
                {
                    if (DestPile.TotalCards == 0)
                    {
                        F2Suit = myMovingCard.Suit;
                    }

                    if ((DestPile.TotalCards != 0) && (F2Suit != myMovingCard.Suit))
                    {
                        return false;
                    }

                }

                if (DestPile.Name == "F3Pile")
                {
                    if (DestPile.TotalCards == 0)
                    {
                        F3Suit = myMovingCard.Suit;
                    }

                    if ((DestPile.TotalCards != 0) && (F3Suit != myMovingCard.Suit))
                    {
                        return false;
                    }

                    StaticPile = F2Pile;
                }

                if (DestPile.Name == "F4Pile")
                {
                    if (DestPile.TotalCards == 0)
                    {
                        F4Suit = myMovingCard.Suit;
                    }

                    if ((DestPile.TotalCards != 0) && (F4Suit != myMovingCard.Suit))
                    {
                        return false;
                    }

                    StaticPile = F3Pile;
                }

                for (int i = StaticPile.TotalCards - 1; i >= 0; i--)
                {
                    if (ChooseCard(StaticPile.PackOrder[i]).Rank == myMovingCard.Rank)
                    {
                        return true;
                    }

                }

                return false;
            }

            // For the other rules, ValueMatch becomes true only when the destination's recorded
            // suit matches and the card is not that foundation's base rank. The base rank is
            // handled below, while the suit is still "none".
            if ((DestPile.Name == "F1Pile") && (F1Suit == myMovingCard.Suit))
            {
                if (myMovingCard.Rank != F1Base)
                {
                    ValueMatch = true;
                }

            }

            if ((DestPile.Name == "F2Pile") && (F2Suit == myMovingCard.Suit))
            {
                if (myMovingCard.Rank != F2Base)
                {
                    ValueMatch = true;
                }

            }

            if ((DestPile.Name == "F3Pile") && (F3Suit == myMovingCard.Suit))
            {
                if (myMovingCard.Rank != F3Base)
                {
                    ValueMatch = true;
                }

            }

            if ((DestPile.Name == "F4Pile") && (F4Suit == myMovingCard.Suit))
            {
                if (myMovingCard.Rank != F4Base)
                {
                    ValueMatch = true;
                }

            }

            if ((DestPile.Name == "F5Pile") && (F5Suit == myMovingCard.Suit))
            {
                if (myMovingCard.Rank != F5Base)
                {
                    ValueMatch = true;
                }

            }

            if ((DestPile.Name == "F6Pile") && (F6Suit == myMovingCard.Suit))
            {
                if (myMovingCard.Rank != F6Base)
                {
                    ValueMatch = true;
                }

            }

            if ((DestPile.Name == "F7Pile") && (F7Suit == myMovingCard.Suit))
            {
                if (myMovingCard.Rank != F7Base)
                {
                    ValueMatch = true;
                }

            }

            if ((DestPile.Name == "F8Pile") && (F8Suit == myMovingCard.Suit))
            {
                if (myMovingCard.Rank != F8Base)
                {
                    ValueMatch = true;
                }

            }

            // The card must also be exactly one above the current top card. Example: with a 4 on
            // top, a 5 of the suit passes and a 6 fails.
            if ((DestPile.TopCard.Rank == (myMovingCard.Rank - 1)) && (ValueMatch != false))
            {
                ValueMatch = true;
            }
            else
            {
                // Under "FirstDealt", ranks wrap: rank 1 may follow rank 13 of the same suit.
                if ((F1Rule == "FirstDealt") && (DestPile.TopCard.Rank == 13) && (myMovingCard.Rank == 1) && (DestPile.TopCard.Suit == myMovingCard.Suit))
                {
                    return true;
                }

                ValueMatch = false;
            }

            // Under "FirstDealt", a foundation other than F1 whose suit is already recorded
            // accepts a card of its base rank in that suit.
            if ((F1Rule == "FirstDealt") && (DestPile.Name == "F2Pile") && (F2Suit == myMovingCard.Suit) && (myMovingCard.Rank == F2Base))
            {
                return true;
            }

            if ((F1Rule == "FirstDealt") && (DestPile.Name == "F3Pile") && (F3Suit == myMovingCard.Suit) && (myMovingCard.Rank == F3Base))
            {
                return true;
            }

            if ((F1Rule == "FirstDealt") && (DestPile.Name == "F4Pile") && (F4Suit == myMovingCard.Suit) && (myMovingCard.Rank == F4Base))
            {
                return true;
            }

            if ((F1Rule == "FirstDealt") && (DestPile.Name == "F5Pile") && (F5Suit == myMovingCard.Suit) && (myMovingCard.Rank == F5Base))
            {
                return true;
            }

            if ((F1Rule == "FirstDealt") && (DestPile.Name == "F6Pile") && (F6Suit == myMovingCard.Suit) && (myMovingCard.Rank == F6Base))
            {
                return true;
            }

            if ((F1Rule == "FirstDealt") && (DestPile.Name == "F7Pile") && (F7Suit == myMovingCard.Suit) && (myMovingCard.Rank == F7Base))
            {
                return true;
            }

            if ((F1Rule == "FirstDealt") && (DestPile.Name == "F8Pile") && (F8Suit == myMovingCard.Suit) && (myMovingCard.Rank == F8Base))
            {
                return true;
            }

            // A foundation whose suit is still "none" accepts only its base rank, and that card
            // sets the suit. ResetFoundation puts a pile back into this state after an undo
            // empties it.
            if ((DestPile.Name == "F1Pile") && (F1Suit == "none"))
            {
                if (F1Base == myMovingCard.Rank)
                {
                    F1Suit = myMovingCard.Suit;
                    return true;
                }

            }

            if ((DestPile.Name == "F2Pile") && (F2Suit == "none"))
            {
                if (F2Base == myMovingCard.Rank)
                {
                    F2Suit = myMovingCard.Suit;
                    return true;
                }

            }

            if ((DestPile.Name == "F3Pile") && (F3Suit == "none"))
            {
                if (F3Base == myMovingCard.Rank)
                {
                    F3Suit = myMovingCard.Suit;
                    return true;
                }

            }

            if ((DestPile.Name == "F4Pile") && (F4Suit == "none"))
            {
                if (F4Base == myMovingCard.Rank)
                {
                    F4Suit = myMovingCard.Suit;
                    return true;
                }

            }

            // F5 to F8 claim a suit this way only when the game has more than four foundation
            // positions.
            if (CurrentGame.GetFoundationPositions() > 4)
            {
                if ((DestPile.Name == "F5Pile") && (F5Suit == "none"))
                {
                    if (F5Base == myMovingCard.Rank)
                    {
                        F5Suit = myMovingCard.Suit;
                        return true;
                    }

                }

                if ((DestPile.Name == "F6Pile") && (F6Suit == "none"))
                {
                    if (F6Base == myMovingCard.Rank)
                    {
                        F6Suit = myMovingCard.Suit;
                        return true;
                    }

                }

                if ((DestPile.Name == "F7Pile") && (F7Suit == "none"))
                {
                    if (F7Base == myMovingCard.Rank)
                    {
                        F7Suit = myMovingCard.Suit;
                        return true;
                    }

                }

                if ((DestPile.Name == "F8Pile") && (F8Suit == "none"))
                {
                    if (F8Base == myMovingCard.Rank)
                    {
                        F8Suit = myMovingCard.Suit;
                        return true;
                    }

                }

            }

            // Any card not accepted above falls back to the result of the suit and rank checks.
            return ValueMatch;
        }

        /// <summary>
        /// Rewrites the pile's order so ranks rise from index 0. For each rank from 1 to 13 it
        /// scans the copy from the last index down and writes the first card of that rank it finds.
        /// Example: [5, 2, 9] becomes [2, 5, 9]. With two cards of one rank, only the one at the
        /// higher index is written, and entries from InsertPos on keep their old values. TopCard is
        /// not changed here.
        /// </summary>
        private void OsmosisFoundationSort(ref CardPile myPile)
        {
            string[] OrderCopy = new string[13];
            int i;
            for (i = 0; i < myPile.TotalCards; i++)
            {
                OrderCopy[i] = myPile.PackOrder[i];
            }

            int InsertPos = 0;
            for (i = 1; i < 14; i++)
            {
                for (int CardNum = myPile.TotalCards - 1; CardNum >= 0; CardNum--)
                {
                    if (ChooseCard(OrderCopy[CardNum]).Rank == i)
                    {
                        myPile.PackOrder[InsertPos] = OrderCopy[CardNum];
                        InsertPos++;
                        break;
                    }

                }

            }

        }

        /// <summary>
        /// True only for the names F1Pile to F8Pile. Undo, scoring and cursor code use it to tell
        /// foundations from other piles.
        /// </summary>
        private bool PileIsFoundation(string pilename)
        {
            if (pilename == "F1Pile")
            {
                return true;
            }

            if (pilename == "F2Pile")
            {
                return true;
            }

            if (pilename == "F3Pile")
            {
                return true;
            }

            if (pilename == "F4Pile")
            {
                return true;
            }

            if (pilename == "F5Pile")
            {
                return true;
            }

            if (pilename == "F6Pile")
            {
                return true;
            }

            if (pilename == "F7Pile")
            {
                return true;
            }

            if (pilename == "F8Pile")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an emptied foundation to its starting state: the top card's rank becomes the
        /// base rank and the suit becomes "none". FTransferTest then again accepts only the base
        /// rank and lets that card set the suit. Any other name does nothing.
        /// </summary>
        private void ResetFoundation(string foundationname)
        {
            if (foundationname == "F1Pile")
            {
                F1Pile.TopCard.Rank = F1Base;
                F1Suit = "none";
            }

            if (foundationname == "F2Pile")
            {
                F2Pile.TopCard.Rank = F2Base;
                F2Suit = "none";
            }

            if (foundationname == "F3Pile")
            {
                F3Pile.TopCard.Rank = F3Base;
                F3Suit = "none";
            }

            if (foundationname == "F4Pile")
            {
                F4Pile.TopCard.Rank = F4Base;
                F4Suit = "none";
            }

            if (foundationname == "F5Pile")
            {
                F5Pile.TopCard.Rank = F5Base;
                F5Suit = "none";
            }

            if (foundationname == "F6Pile")
            {
                F6Pile.TopCard.Rank = F6Base;
                F6Suit = "none";
            }

            if (foundationname == "F7Pile")
            {
                F7Pile.TopCard.Rank = F7Base;
                F7Suit = "none";
            }

            if (foundationname == "F8Pile")
            {
                F8Pile.TopCard.Rank = F8Base;
                F8Suit = "none";
            }

        }

        /// <summary>
        /// Undoes the newest entry on the stack. BackStore rows hold the source pile, the
        /// destination pile and a marker, and BackNumStore holds a count, rank or reserve slot.
        /// Nothing happens with an empty stack, undo turned off or a won game. Each undone entry is
        /// cleared and BackIndex drops by one, and some cases undo a further entry in the same
        /// call.
        /// </summary>
        private void BackTest()
        {
            if (BackIndex == 0)
            {
                return;
            }

            if (!AllowBack)
            {
                return;
            }

            if (GameWon)
            {
                return;
            }

            LShoulderHold = 10;
            // Stock entries are undone by reversing the turn or the dealt line. They still raise
            // BackCount and incur its penalty.
            if ((BackStore[1, BackIndex] == "Stock") || (BackStore[1, BackIndex] == "StockLineDeal"))
            {
                if (BackStore[1, BackIndex] == "Stock")
                {
                    InverseStockTurn();
                }

                if (BackStore[1, BackIndex] == "StockLineDeal")
                {
                    UndoStockDealLine();
                }

                BackStore[0, BackIndex] = "none";
                BackStore[1, BackIndex] = "none";
                BackStore[2, BackIndex] = "none";
                BackNumStore[BackIndex] = 0;
                BackIndex--;
                BackCount++;
                if (BackCount > 0)
                {
                    BackPenalty();
                }

                ViewYMax = GetViewYMax();
                return;
            }

            string DPile = BackStore[1, BackIndex];
            string SPile = BackStore[0, BackIndex];

            CardPile StartPile = GetPile(SPile);

            CardPile DestinationPile = GetPile(DPile);
            bool CheckAgain = false;
            bool DPileFirstCard = false;
            int i;
            int NumberOfCardsToTransfer = 1;
            int JokerSwapRank = -1;
            // An entry whose source is "Stock" or "none" stays on the stack, and nothing is
            // undone.
            if (SPile == "Stock")
            {
                return;
            }

            if (SPile == "none")
            {
                return;
            }

            // A "Joker" marker is popped first, and the entry under it holds the rank of the real
            // card that took the joker's place. Example: a rank 3 card swapped in at index 2 of a
            // 5-card pile sits at index 3 once the joker is on top, and 6 - 3 = 3 finds it.
            if (BackStore[0, BackIndex] == "Joker")
            {
                JokerSwapRank = BackNumStore[BackIndex - 1];
                BackStore[0, BackIndex] = "none";
                BackStore[1, BackIndex] = "none";
                BackStore[2, BackIndex] = "none";
                BackNumStore[BackIndex] = 0;
                JokerSwapRank = BackNumStore[BackIndex - 1];
                BackIndex--;
                DPile = BackStore[1, BackIndex];
                SPile = BackStore[0, BackIndex];
                StartPile = GetPile(SPile);
                DestinationPile = GetPile(DPile);
                // The real card goes back on top of the source. The TurnOne or TurnTwo marker sets
                // the status at index 0, which the shift below moves onto the card under it.
                StartPile.TopCard = ChooseCard(DestinationPile.PackOrder[DestinationPile.TotalCards - JokerSwapRank]);
                if (BackStore[2, BackIndex] == "TurnOne")
                {
                    StartPile.PackStatus[0] = 0;
                }

                if (BackStore[2, BackIndex] == "TurnTwo")
                {
                    StartPile.PackStatus[0] = 2;
                }

                // The shift starts one slot above the last card, so every entry and status moves
                // up by one and index 0 takes the returned card with status 3.
                i = StartPile.TotalCards + 1;
                for (; i - 1 >= 0; i--)
                {
                    StartPile.PackOrder[i] = StartPile.PackOrder[i - 1];
                    StartPile.PackStatus[i] = StartPile.PackStatus[i - 1];
                }

                StartPile.TotalCards++;
                StartPile.PackOrder[0] = StartPile.TopCard.Name;
                StartPile.PackStatus[0] = 3;
                // The joker's slot is restored, and the joker on top is removed by shifting the
                // rest down one place.
                DestinationPile.PackOrder[DestinationPile.TotalCards - JokerSwapRank] = "Joker";
                DestinationPile.TotalCards--;
                for (i = 0; i <= DestinationPile.TotalCards; i++)
                {
                    DestinationPile.PackOrder[i] = DestinationPile.PackOrder[i + 1];
                }

                DestinationPile.TopCard = ChooseCard(DestinationPile.PackOrder[0]);
            }
            else
            {
                // A full suit on a foundation goes back as a run of 13. The source's cards move up
                // 13 places and the foundation's cards fill indexes 0 to 12 in reverse, so
                // foundation index 0 ends at source index 12.
                if ((CurrentGame.GetFoundationRule() == "FullSuit") && PileIsFoundation(DPile))
                {
                    i = StartPile.TotalCards - 1;
                    for (; i > -1; i--)
                    {
                        // Shifts the existing cards and their status up by 13 to make room for
                        // the returned run.
                        StartPile.PackOrder[i + 13] = StartPile.PackOrder[i];
                        StartPile.PackStatus[i + 13] = StartPile.PackStatus[i];
                    }

                    // Index 13 now holds the card that was under the run, so the turn marker sets
                    // its status there.
                    if (BackStore[2, BackIndex] == "TurnOne")
                    {
                        StartPile.PackStatus[13] = 0;
                    }

                    if (BackStore[2, BackIndex] == "TurnTwo")
                    {
                        StartPile.PackStatus[13] = 2;
                    }

                    for (i = 12; i > -1; i--)
                    {
                        StartPile.PackOrder[i] = DestinationPile.PackOrder[12 - i];
                        StartPile.PackStatus[i] = 3;
                        DestinationPile.PackOrder[12 - i] = "none";
                        StartPile.TotalCards++;
                    }

                    // The foundation is emptied and later reset, 24 points are taken back, and
                    // CheckAgain makes this call undo the entry below as well.
                    DestinationPile.TotalCards = 0;
                    GameScore -= 24;
                    DPileFirstCard = true;
                    StartPile.Selected = false; DestinationPile.Selected = false;
                    StartPile.TopCard = ChooseCard(StartPile.PackOrder[0]);
                    StartPile.BaseCard = ChooseCard(StartPile.PackOrder[12]);
                    CheckAgain = true;
                }
                else
                {
                    // A foundation down to its last card is reset once emptied, so its suit can be
                    // claimed again.
                    if (DestinationPile.TotalCards == 1)
                    {
                        DPileFirstCard = true;
                    }

                    // A reserve card goes back into the slot stored in BackNumStore.
                    if (SPile == "Reserve")
                    {
                        Reserve.PackOrder[BackNumStore[BackIndex]] = DestinationPile.TopCard.Name;
                        UpdateCardPile(ref DestinationPile, 1, "Top", false);
                        Reserve.TotalCards++;
                        SetBaseCard(ref DestinationPile, false);
                    }
                    else
                    {
                        NumberOfCardsToTransfer = BackNumStore[BackIndex];
                        // The marker's status goes to index 0 before the shift, so afterwards it
                        // belongs to the card the move had exposed.
                        if (BackStore[2, BackIndex] == "TurnOne")
                        {
                            StartPile.PackStatus[0] = 0;
                        }

                        if (BackStore[2, BackIndex] == "TurnTwo")
                        {
                            StartPile.PackStatus[0] = 2;
                        }

                        StartPile.TopCard = DestinationPile.TopCard;
                        // The source shifts up by the count, then takes the destination's top
                        // entries at indexes 0 onward with status 3, keeping their order. Example:
                        // 3 cards back onto a 4-card source leave the old cards at indexes 3 to 6
                        // and a total of 7.
                        i = StartPile.TotalCards + NumberOfCardsToTransfer;
                        for (; i - NumberOfCardsToTransfer >= 0; i--)
                        {
                            StartPile.PackOrder[i] = StartPile.PackOrder[i - NumberOfCardsToTransfer];
                            StartPile.PackStatus[i] = StartPile.PackStatus[i - NumberOfCardsToTransfer];
                        }

                        StartPile.TotalCards += NumberOfCardsToTransfer;
                        i = 0;
                        for (; i < NumberOfCardsToTransfer; i++)
                        {
                            StartPile.PackOrder[i] = DestinationPile.PackOrder[i];
                            StartPile.PackStatus[i] = 3;
                        }

                        UpdateCardPile(ref DestinationPile, NumberOfCardsToTransfer, "Top", false);
                        SetBaseCard(ref DestinationPile, false);
                        if (SPile == "Waste")
                        {
                            SetBaseCard(ref StartPile, true);
                        }

                        if (SPile == "Waste")
                        {
                            SetBaseCard(ref StartPile, false);
                        }

                    }

                }

            }

            // The reserve was changed in place, so only other source piles are stored back.
            if (SPile != "Reserve")
            {
                SetPile(SPile, ref StartPile);
            }

            // Undoing a move onto a foundation from a pile that is not one takes back its 2
            // points, unless the source's new top entry is a joker. For a full suit this comes on
            // top of the 24 above.
            if (PileIsFoundation(DPile) && !PileIsFoundation(SPile) && (StartPile.PackOrder[0] != "Joker"))
            {
                GameScore -= 2;
            }

            SetPile(DPile, ref DestinationPile);
            // ResetFoundation ignores names that are not foundations, so an emptied tableau pile
            // is unaffected.
            if (DPileFirstCard)
            {
                ResetFoundation(DPile);
            }

            UpdateSelected("none");
            ReserveNumber = -1;
            BackStore[0, BackIndex] = "none";
            BackStore[1, BackIndex] = "none";
            BackStore[2, BackIndex] = "none";
            BackNumStore[BackIndex] = 0;
            BackIndex--;
            ViewYMax = GetViewYMax();
            // A joker swap ends here without raising BackCount. A full suit goes on to undo the
            // entry below it, and that pass applies its own count and penalty.
            if (JokerSwapRank != -1)
            {
                return;
            }

            if (CheckAgain)
            {
                BackTest();
                return;
            }

            // Each undo in a row raises BackCount, which FoundationTransfer sets back to 0 when it
            // records an entry. BackPenalty then charges according to that count.
            BackCount++;
            if (BackCount > 0)
            {
                BackPenalty();
            }

            if (SPile == "Reserve")
            {
                // Under the "Reserve/Waste" space rule, a reserve card whose return leaves a
                // non-foundation pile empty makes this call undo the entry below as well.
                if ((CurrentGame.GetSpaceRule() == "Reserve/Waste") && (DestinationPile.TotalCards == 0))
                {
                    if (!PileIsFoundation(DPile))
                    {
                        BackTest();
                    }

                }

                return;
            }

            // The returned cards go to MPile when MCardNum is zero and to M2Pile otherwise,
            // positioned just past the destination's remaining cards. Example: a "Down" tableau
            // with TableauCardSpacing 20 and 3 cards left gives Location.Y + 60.
            if (MCardNum == 0)
            {
                MPile = SPile;
                MCardNum = NumberOfCardsToTransfer;
                if (PileIsFoundation(DPile))
                {
                    if (CurrentGame.GetFoundationStyle() == "RightSpread")
                    {
                        SetupMPile(((int)DestinationPile.Location.X + (TableauCardSpacing * DestinationPile.TotalCards)) - 1, (int)DestinationPile.Location.Y);
                    }

                    if (CurrentGame.GetFoundationStyle() == "Compact")
                    {
                        SetupMPile((int)DestinationPile.Location.X, (int)DestinationPile.Location.Y);
                    }

                    return;
                }

                if (CurrentGame.GetTableauStyle() == "Right")
                {
                    SetupMPile(((int)DestinationPile.Location.X + (TableauCardSpacing * DestinationPile.TotalCards)) - 1, (int)DestinationPile.Location.Y);
                }

                if (CurrentGame.GetTableauStyle() == "Down")
                {
                    SetupMPile((int)DestinationPile.Location.X, (int)(DestinationPile.Location.Y + (TableauCardSpacing * DestinationPile.TotalCards)));
                }

                return;
            }

            M2Pile = SPile;
            M2CardNum = NumberOfCardsToTransfer;
            if (PileIsFoundation(DPile))
            {
                if (CurrentGame.GetFoundationStyle() == "RightSpread")
                {
                    SetupM2Pile(((int)DestinationPile.Location.X + (TableauCardSpacing * DestinationPile.TotalCards)) - 1, (int)DestinationPile.Location.Y);
                }

                if (CurrentGame.GetFoundationStyle() == "Compact")
                {
                    SetupM2Pile((int)DestinationPile.Location.X, (int)DestinationPile.Location.Y);
                }

                return;
            }

            if (CurrentGame.GetTableauStyle() == "Right")
            {
                SetupM2Pile(((int)DestinationPile.Location.X + (TableauCardSpacing * DestinationPile.TotalCards)) - 1, (int)DestinationPile.Location.Y);
            }

            if (CurrentGame.GetTableauStyle() == "Down")
            {
                SetupM2Pile((int)DestinationPile.Location.X, (int)(DestinationPile.Location.Y + (TableauCardSpacing * DestinationPile.TotalCards)));
            }

        }

        /// <summary>
        /// The first undo in a row adds 5 seconds to GTCurrent, and each later one costs 1 point
        /// instead. Example: three undos in a row cost 5 seconds and 2 points.
        /// </summary>
        private void BackPenalty()
        {
            if (BackCount == 1)
            {
                GTCurrent = GTCurrent.Add(TimeSpan.FromSeconds(5));
                return;
            }

            GameScore -= 1;
        }

        /// <summary>
        /// Returns the name of the first pile or button whose area holds the cursor, or "none" on a
        /// miss. It tests the reserve, the buttons, the stock, the waste, positions 1 to 13,
        /// storages 1 to 4 and foundations 1 to 8, in that order. Reserve, stock and waste areas
        /// are 71 by 96 with Y shifted by ViewY. For reserve and waste hits, DnDPos keeps the
        /// cursor's offset inside the card.
        /// </summary>
        private string SelectionTest()
        {
            int i;
            if (CurrentGame.GetReserveExists())
            {
                // Vertical spread: slots are 24 apart, and scanning from the highest index down
                // means the higher slot wins where areas overlap. Example: slot 2 covers Y from
                // Location.Y + 48 to Location.Y + 144, less ViewY.
                if ((CurrentGame.GetReserveLayout() == "VerticalSpread") && (Cursor.X > Reserve.Location.X) && (Cursor.X < (Reserve.Location.X + 71)))
                {
                    i = ReserveSize - 1;
                    ReserveNumber = -1;
                    for (; i >= 0; i--)
                    {
                        if ((Cursor.Y > (Reserve.Location.Y + (i * 24) - ViewY)) && (Cursor.Y < ((Reserve.Location.Y + 96) + (i * 24) - ViewY)) && (Reserve.PackOrder[i] != "none"))
                        {
                            DnDPos = new Vector2(Cursor.X - Reserve.Location.X, Cursor.Y - (Reserve.Location.Y + (i * 24) - ViewY));
                            ReserveNumber = i;
                            UpdateSelected("Reserve");
                            return "Reserve";
                        }

                        // Under the "Bottom" reserve rule, the scan stops after index TotalCards -
                        // 1, so lower slots are never hit.
                        if ((CurrentGame.GetReserveRule() == "Bottom") && (i == (Reserve.TotalCards - 1)))
                        {
                            i = -1;
                        }

                    }

                }

                // Horizontal spread: slots are 40 apart in X inside a single band 96 high.
                if ((CurrentGame.GetReserveLayout() == "HorizontalSpread") && (Cursor.Y > (Reserve.Location.Y - ViewY)) && (Cursor.Y < ((Reserve.Location.Y + 96) - ViewY)))
                {
                    i = ReserveSize - 1;
                    ReserveNumber = -1;
                    for (; i >= 0; i--)
                    {
                        if ((Cursor.X > (Reserve.Location.X + (i * 40))) && (Cursor.X < ((Reserve.Location.X + 71) + (i * 40))) && (Reserve.PackOrder[i] != "none"))
                        {
                            DnDPos = new Vector2(Cursor.X - (Reserve.Location.X + (i * 40)), Cursor.Y - Reserve.Location.Y - ViewY);
                            ReserveNumber = i;
                            UpdateSelected("Reserve");
                            return "Reserve";
                        }

                        if ((CurrentGame.GetReserveRule() == "Bottom") && (i == (Reserve.TotalCards - 1)))
                        {
                            i = -1;
                        }

                    }

                }

            }

            // The on-screen buttons are tested only outside the Xbox build.
            if (IsXboxBuild == false)
            {
                if ((Cursor.X > BtnNewGame.Loc.X) && (Cursor.X < BtnNewGame.Extent.X) && (Cursor.Y > BtnNewGame.Loc.Y) && (Cursor.Y < BtnNewGame.Extent.Y))
                {
                    return "BtnNewGame";
                }

                if ((Cursor.X > BtnPause.Loc.X) && (Cursor.X < BtnPause.Extent.X) && (Cursor.Y > BtnPause.Loc.Y) && (Cursor.Y < BtnPause.Extent.Y))
                {
                    return "BtnPause";
                }

                if ((Cursor.X > BtnGameType.Loc.X) && (Cursor.X < BtnGameType.Extent.X) && (Cursor.Y > BtnGameType.Loc.Y) && (Cursor.Y < BtnGameType.Extent.Y))
                {
                    return "BtnGameType";
                }

            }

            if ((Cursor.X > Stock.Location.X) && (Cursor.X < Stock.Location.X + 71) && CurrentGame.GetStockExists())
            {
                if ((Cursor.Y > Stock.Location.Y - ViewY) && (Cursor.Y < Stock.Location.Y + 96 - ViewY))
                {
                    return "Stock";
                }

            }

            if ((Cursor.X > Waste.Location.X) && (Cursor.X < Waste.Location.X + 71) && CurrentGame.GetWasteExists())
            {
                if ((Cursor.Y > Waste.Location.Y - ViewY) && (Cursor.Y < Waste.Location.Y + 96 - ViewY))
                {
                    DnDPos = new Vector2(Cursor.X - Waste.Location.X, Cursor.Y - Waste.Location.Y - ViewY);
                    return "Waste";
                }

            }

            // Positions are tested before storages and foundations, so where areas overlap the
            // earlier test wins.
            if (PositionSelTest(ref Position1, 1))
            {
                return "Position1";
            }

            if (PositionSelTest(ref Position2, 2))
            {
                return "Position2";
            }

            if (PositionSelTest(ref Position3, 3))
            {
                return "Position3";
            }

            if (PositionSelTest(ref Position4, 4))
            {
                return "Position4";
            }

            if (PositionSelTest(ref Position5, 5))
            {
                return "Position5";
            }

            if (PositionSelTest(ref Position6, 6))
            {
                return "Position6";
            }

            if (PositionSelTest(ref Position7, 7))
            {
                return "Position7";
            }

            if (PositionSelTest(ref Position8, 8))
            {
                return "Position8";
            }

            if (PositionSelTest(ref Position9, 9))
            {
                return "Position9";
            }

            if (PositionSelTest(ref Position10, 10))
            {
                return "Position10";
            }

            if (PositionSelTest(ref Position11, 11))
            {
                return "Position11";
            }

            if (PositionSelTest(ref Position12, 12))
            {
                return "Position12";
            }

            if (PositionSelTest(ref Position13, 13))
            {
                return "Position13";
            }

            if (StorageSelTest(ref Storage1, 1))
            {
                return "Storage1";
            }

            if (StorageSelTest(ref Storage2, 2))
            {
                return "Storage2";
            }

            if (StorageSelTest(ref Storage3, 3))
            {
                return "Storage3";
            }

            if (StorageSelTest(ref Storage4, 4))
            {
                return "Storage4";
            }

            if (FoundationSelTest(ref F1Pile, 1))
            {
                return "F1Pile";
            }

            if (FoundationSelTest(ref F2Pile, 2))
            {
                return "F2Pile";
            }

            if (FoundationSelTest(ref F3Pile, 3))
            {
                return "F3Pile";
            }

            if (FoundationSelTest(ref F4Pile, 4))
            {
                return "F4Pile";
            }

            if (FoundationSelTest(ref F5Pile, 5))
            {
                return "F5Pile";
            }

            if (FoundationSelTest(ref F6Pile, 6))
            {
                return "F6Pile";
            }

            if (FoundationSelTest(ref F7Pile, 7))
            {
                return "F7Pile";
            }

            if (FoundationSelTest(ref F8Pile, 8))
            {
                return "F8Pile";
            }

            // A miss clears ReserveNumber, so no reserve slot stays chosen.
            ReserveNumber = -1;
            return "none";
        }
        #endregion
    }
}
