/*
 * Checks and carries out a player's move of one card or a run onto a target pile, records the move
 * for undo, and starts the card-flight animation. TransferTest finds the source through the piles'
 * Selected flags and counts the run down to the source's BaseCard. It then applies the storage,
 * FreeCell, stacking and empty-column rules, shifts the target's PackOrder and PackStatus arrays,
 * and removes the cards from the source. Unless drag and drop is on, the moved cards go into one
 * of two flight slots, MPile/M1Deck or M2Pile/M2Deck, built by SetupMPile or SetupM2Pile.
 * UpdateMPile and UpdateM2Pile step each card through UpdateMCard until card 0 has no distance
 * left, and the second slot moves into the first once the first is free. ChooseCard turns the card
 * names stored in piles into Deck cards.
 */
using System;

using Microsoft.Xna.Framework;

namespace WinSolitaire
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
	    /// <summary>
	    /// PSel names the target pile, and the source is whichever pile carries a Selected flag.
	    /// The FreeCell run limit and the final rule check clear every selection with
	    /// UpdateSelected("none") before returning false. The earlier exits return false and leave
	    /// the selection in place, so the caller sees the source still selected.
	    /// </summary>
	    private bool TransferTest(string PSel)
        {
            /* When sucessful returns true or failure: false */
	        bool MoveOK = true;
	        // MoveFrom ends up as the lowest card of the run being moved. Every rank and suit test
	        // below compares it with MoveTo.
	        DeckCard MoveFrom = BlankCard;
	        // GetPile returns the pile named PSel. SetPile stores it back under the same name once
	        // the move has been applied.
	        CardPile TargetPile = this.GetPile(PSel);
	        // Waste is the default source, so if no other pile's Selected flag is set, the move is
	        // taken to come from the Waste.
	        CardPile SourcePile = Waste;
		    // MoveTo is read before the target changes. For an empty target it is whatever TopCard
		    // holds, and the space rules further down decide the result in that case.
		    DeckCard MoveTo = TargetPile.TopCard;
	        // NumCrdToMove starts at 1 because the counting loop indexes PackOrder with
	        // NumCrdToMove - 1, beginning at the top card.
	        int NumCrdToMove = 1, maxRun, emptyColumns, SpacesTotal;
	        // When tableau building is not allowed, the whole method exits before any pile is
	        // examined.
            if (!CurrentGame.AllowTableauBuliding())
            {
                /* tableau building not allowed leave now */
                return(false);
            }
	        // Stock and the placeholder name "none" can never receive cards. Both tests are
	        // evaluated because | does not short-circuit.
	        if(PSel == "Stock" | PSel == "none")
            {
                /* Can not move to Stock or none as target */
                return (false);
            }
	        // When PositionIsAllowed rejects the target, control skips the whole block and reaches
	        // the final return false without touching any selection.
	        if (this.PositionIsAllowed(PSel))
	        {
                    
                // None of these checks stops early. If more than one pile were flagged, the last
                // match in this list wins, ending with Storage4.
                if (Position1.Selected)
                {
                    SourcePile = Position1;
                }
                if (Position2.Selected)
                {
                    SourcePile = Position2;
                }
                if (Position3.Selected)
                {
                    SourcePile = Position3;
                }
                if (Position4.Selected)
                {
                    SourcePile = Position4;
                }
                if (Position5.Selected)
                {
                    SourcePile = Position5;
                }
                if (Position6.Selected)
                {
                    SourcePile = Position6;
                }
                if (Position7.Selected)
                {
                    SourcePile = Position7;
                }
                if (Position8.Selected)
                {
                    SourcePile = Position8;
                }
                if (Position9.Selected)
                {
                    SourcePile = Position9;
                }
                if (Position10.Selected)
                {
                    SourcePile = Position10;
                }
                if (Position11.Selected)
                {
                    SourcePile = Position11;
                }
                if (Position12.Selected)
                {
                    SourcePile = Position12;
                }
                if (Position13.Selected)
                {
                    SourcePile = Position13;
                }
                if (Storage1.Selected)
                {
                    SourcePile = Storage1;
                }
                if (Storage2.Selected)
                {
                    SourcePile = Storage2;
                }
                if (Storage3.Selected)
                {
                    SourcePile = Storage3;
                }
                if (Storage4.Selected)
                {
                    SourcePile = Storage4;
                }
                // MoveFrom is reset here so that a selected Reserve slot holding "none" leaves it
                // as BlankCard.
                MoveFrom = BlankCard;
                // ReserveNumber is the chosen slot index in Reserve.PackOrder, and UpdateSelected
                // sets it to -1 whenever Reserve is not selected. A slot holding "none" is empty,
                // so the source found above is kept.
                if (Reserve.Selected & (ReserveNumber > -1))
                {
                    if (Reserve.PackOrder[ReserveNumber] != "none")
                    {
                        SourcePile = Reserve;
                        MoveFrom = this.ChooseCard(Reserve.PackOrder[ReserveNumber]);
                    }
                }
                else
                {
                    // An empty source has no base card to move, so the move is refused at once.
                    if (SourcePile.TotalCards == 0)
                    {
                        return(false);
                    }
                    // BaseCard is the deepest card of the movable run, kept up to date by
                    // SetBaseCard after every move.
                    MoveFrom = SourcePile.BaseCard;
                }
                // PackOrder index 0 is the top card, so the count stops at the base card's index
                // plus one. Example: PackOrder starting "FiveH","SixS","SevenD" with base SevenD
                // gives 3. A Waste source always moves one card. The loop relies on MoveFrom's
                // name being present in the source's PackOrder.
                while ((MoveFrom.Name != SourcePile.PackOrder[NumCrdToMove - 1]) & (!Waste.Selected))
                {
                    NumCrdToMove += 1;
                }
                // Each of these four storage checks refuses a run. A storage pile takes one card
                // at a time.
                if ((TargetPile.Name == "Storage1") & (NumCrdToMove > 1))
                {
                    return(false);
                }
               
                if ((TargetPile.Name == "Storage2") & (NumCrdToMove > 1))
                {
                    return(false);
                }
                
                if ((TargetPile.Name == "Storage3") & (NumCrdToMove > 1))
                {
                    return(false);
                }
                
                if ((TargetPile.Name == "Storage4") & (NumCrdToMove > 1))
                {
                    return(false);
                }
                // When the game's storage rule is "King", only a rank-13 card may be placed on any
                // of the four storage piles.
                if ((TargetPile.Name == "Storage1") & (MoveFrom.Rank != 13) & (this.CurrentGame.GetStorageRule() == "King"))
                {
                    return(false);
                }
                
                if ((TargetPile.Name == "Storage2") & (MoveFrom.Rank != 13) & (this.CurrentGame.GetStorageRule() == "King"))
                {
                    return(false);
                }
                
                if ((TargetPile.Name == "Storage3") & (MoveFrom.Rank != 13) & (this.CurrentGame.GetStorageRule() == "King"))
                {
                    return(false);
                }
                
                if ((TargetPile.Name == "Storage4") & (MoveFrom.Rank != 13) & (this.CurrentGame.GetStorageRule() == "King"))
                {
                    return(false);
                }
                // A Reserve card always moves alone, whatever the counting loop produced for the
                // Reserve pile.
                if (Reserve.Selected)
                {
                    NumCrdToMove = 1;
                }

                // From here each rule can clear MoveOK. Only the King-on-Ace wrap and the
                // empty-column rules can set it back to true, so the order of the rule blocks
                // matters.
                MoveOK = true;
                // For FreeCell, the largest run that may move is limited by the free cells and
                // empty columns available as temporary space.
                if (this.GameType == "FreeCell")
                {
                    maxRun = 0;
                    SpacesTotal = 0;
                    // SpacesTotal counts the empty storage cells, from 0 to 4.
                    if (this.Storage1.TotalCards == 0)
                    {
                        SpacesTotal += 1;
                    }
                    if (this.Storage2.TotalCards == 0)
                    {
                        SpacesTotal += 1;
                    }
                    if (this.Storage3.TotalCards == 0)
                    {
                        SpacesTotal += 1;
                    }
                    if (this.Storage4.TotalCards == 0)
                    {
                        SpacesTotal += 1;
                    }
                    // This single-column limit is replaced below by the product that also counts
                    // empty columns.
                    maxRun = SpacesTotal + 1;
                    emptyColumns = 0;
                    // Empty columns among Position1 to Position8 are counted, except the target
                    // itself, which cannot also serve as temporary space.
                    if ((this.Position1.TotalCards == 0) & (TargetPile.Name != "Position1"))
                    {
                        emptyColumns += 1;
                    }
                    if ((this.Position2.TotalCards == 0) & (TargetPile.Name != "Position2"))
                    {
                        emptyColumns += 1;
                    }
                    if ((this.Position3.TotalCards == 0) & (TargetPile.Name != "Position3"))
                    {
                        emptyColumns += 1;
                    }
                    if ((this.Position4.TotalCards == 0) & (TargetPile.Name != "Position4"))
                    {
                        emptyColumns += 1;
                    }
                    if ((this.Position5.TotalCards == 0) & (TargetPile.Name != "Position5"))
                    {
                        emptyColumns += 1;
                    }
                    if ((this.Position6.TotalCards == 0) & (TargetPile.Name != "Position6"))
                    {
                        emptyColumns += 1;
                    }
                    if ((this.Position7.TotalCards == 0) & (TargetPile.Name != "Position7"))
                    {
                        emptyColumns += 1;
                    }
                    if ((this.Position8.TotalCards == 0) & (TargetPile.Name != "Position8"))
                    {
                        emptyColumns += 1;
                    }
                    // Example: 2 empty cells and 1 other empty column give (1 + 1) * (2 + 1) = 6
                    // cards. With no free cell and no empty column the limit is 1.
                    maxRun = (emptyColumns + 1) * (SpacesTotal + 1);
                    // A run longer than the limit is refused and the selection cleared, before any
                    // stacking rule is looked at.
                    if (maxRun < NumCrdToMove)
                    {
                        this.UpdateSelected("none");
                        return(false);
                    }
                }
                
                // Every stacking rule first requires the moved card to be exactly one rank below
                // the target's top card, e.g. a 6 (rank 6) onto a 7 (rank 7).
                if (this.StackingRule == "OrderAny")
                {
                    if (MoveFrom.Rank != (MoveTo.Rank - 1))
                    {
                        MoveOK = false;
                    }
                    // Under the "FirstDealt" rule, a King (13) may go on an Ace (1), wrapping the
                    // ranks. Because this runs after the rank test, it overrides that test.
                    if ((this.F1Rule == "FirstDealt") & (TargetPile.TopCard.Rank == 1) & (MoveFrom.Rank == 13))
                    {
                        MoveOK = true;
                    }
                }
                
                // Under OrderOppColour, the colour checks run after the King-on-Ace wrap, so the
                // wrap still needs opposite colours. Hearts and Diamonds form one colour group,
                // and Spades and Clubs the other.
                if (this.StackingRule == "OrderOppColour")
                {
                    if (MoveFrom.Rank != (MoveTo.Rank - 1))
                    {
                        MoveOK = false;
                    }
                    if ((this.F1Rule == "FirstDealt") & (TargetPile.TopCard.Rank == 1) & (MoveFrom.Rank == 13))
                    {
                        MoveOK = true;
                    }
                    if (MoveFrom.Suit == "Hearts")
                    {
                        if ((MoveTo.Suit == "Hearts") | (MoveTo.Suit == "Diamonds"))
                        {
                            MoveOK = false;
                        }
                    }
                    if (MoveFrom.Suit == "Diamonds")
                    {
                        if ((MoveTo.Suit == "Hearts") | (MoveTo.Suit == "Diamonds"))
                        {
                            MoveOK = false;
                        }
                    }
                    if (MoveFrom.Suit == "Clubs")
                    {
                        if ((MoveTo.Suit == "Spades") | (MoveTo.Suit == "Clubs"))
                        {
                            MoveOK = false;
                        }
                    }
                    if (MoveFrom.Suit == "Spades")
                    {
                        if ((MoveTo.Suit == "Spades") | (MoveTo.Suit == "Clubs"))
                        {
                            MoveOK = false;
                        }
                    }
                }
                
                // OrderColour mirrors the previous block. Any card from the other colour group is
                // refused, so a red card needs a red target.
                if (this.StackingRule == "OrderColour")
                {
                    if (MoveFrom.Rank != (MoveTo.Rank - 1))
                    {
                        MoveOK = false;
                    }
                    if ((this.F1Rule == "FirstDealt") & (TargetPile.TopCard.Rank == 1) & (MoveFrom.Rank == 13))
                    {
                        MoveOK = true;
                    }
                    if (MoveFrom.Suit == "Hearts")
                    {
                        if ((MoveTo.Suit == "Spades") | (MoveTo.Suit == "Clubs"))
                        {
                            MoveOK = false;
                        }
                    }
                    if (MoveFrom.Suit == "Diamonds")
                    {
                        if ((MoveTo.Suit == "Spades") | (MoveTo.Suit == "Clubs"))
                        {
                            MoveOK = false;
                        }
                    }
                    if (MoveFrom.Suit == "Clubs")
                    {
                        if ((MoveTo.Suit == "Hearts") | (MoveTo.Suit == "Diamonds"))
                        {
                            MoveOK = false;
                        }
                    }
                    if (MoveFrom.Suit == "Spades")
                    {
                        if ((MoveTo.Suit == "Hearts") | (MoveTo.Suit == "Diamonds"))
                        {
                            MoveOK = false;
                        }
                    }
                }
                
                // OrderSuit refuses any change of suit, even for the King-on-Ace wrap.
                if (this.StackingRule == "OrderSuit")
                {
                    if (MoveFrom.Rank != (MoveTo.Rank - 1))
                    {
                        MoveOK = false;
                    }
                    if ((this.F1Rule == "FirstDealt") & (TargetPile.TopCard.Rank == 1) & (MoveFrom.Rank == 13))
                    {
                        MoveOK = true;
                    }
                    if (MoveFrom.Suit != MoveTo.Suit)
                    {
                        MoveOK = false;
                    }
                }
                // The space rules act only when the target is empty, and they replace whatever the
                // stacking checks decided.
                if (this.SpaceRule == "King")
                {
                    // Only a King can open an empty column.
                    if (TargetPile.TotalCards == 0)
                    {
                        MoveOK = (MoveFrom.Rank == 13);
                    }
                }
                // Under the "None" rule an empty column can never be filled by a move.
                if (this.SpaceRule == "None")
                {
                    if (TargetPile.TotalCards == 0)
                    {
                        MoveOK = false;
                    }
                }
                // Under the "Any" rule an empty column accepts any card or run.
                if (this.SpaceRule == "Any")
                {
                    if (TargetPile.TotalCards == 0)
                    {
                        MoveOK = true;
                    }
                }
                // An empty column takes a card from the Reserve, or from the Waste only once the
                // Reserve is used up. A card from any other source keeps the earlier stacking
                // result.
                if (this.SpaceRule == "Reserve/Waste")
                {
                    if (TargetPile.TotalCards == 0)
                    {
                        if (SourcePile.Name == "Waste")
                        {
                            if (Reserve.TotalCards == 0)
                            {
                                MoveOK = true;
                            }
                        }
                        if (SourcePile.Name == "Reserve")
                        {
                            MoveOK = true;
                        }
                    }
                }
                // When the layout has storage positions, a storage pile that already holds a card
                // refuses another one.
                if (this.StoragePositions > 0)
                {
                    if ((PSel == "Storage1") & (TargetPile.TotalCards != 0))
                    {
                        MoveOK = false;
                    }
                    if ((PSel == "Storage2") & (TargetPile.TotalCards != 0))
                    {
                        MoveOK = false;
                    }
                    if ((PSel == "Storage3") & (TargetPile.TotalCards != 0))
                    {
                        MoveOK = false;
                    }
                    if ((PSel == "Storage4") & (TargetPile.TotalCards != 0))
                    {
                        MoveOK = false;
                    }
                }
                // Any failed rule clears the selection before the method returns false.
                if (!MoveOK)
                {
                    this.UpdateSelected("none");
                    return(false);
                }
                // The target's TopCard becomes the top of the moved run, or the single Reserve
                // card.
                if (Reserve.Selected)
                {
                    TargetPile.TopCard = MoveFrom;
                }
                else
                {
                    TargetPile.TopCard = SourcePile.TopCard;
                }

                // The existing cards are shifted up by the run length, from the top index down.
                // Example: TotalCards 3 and NumCrdToMove 2 copy index 3 to 5, 2 to 4, 1 to 3 and 0
                // to 2, freeing indices 0 and 1. The arrays must hold at least TotalCards +
                // NumCrdToMove + 1 entries.
                int i = TargetPile.TotalCards + NumCrdToMove;
                while (i - NumCrdToMove >= 0)
                {
                    TargetPile.PackOrder[i] = TargetPile.PackOrder[i - NumCrdToMove];
                    TargetPile.PackStatus[i] = TargetPile.PackStatus[i - NumCrdToMove];
                    i -= 1;
                }
                TargetPile.TotalCards += NumCrdToMove;
                // The freed slots get the source's top cards in the same order, each with status
                // 3, which SetBaseCard treats as part of a movable run.
                for (i = 0; i < NumCrdToMove; i++)
                {
                    TargetPile.PackStatus[i] = 3;
                    TargetPile.PackOrder[i] = SourcePile.PackOrder[i];
                    // For a Reserve move the slot gets the chosen Reserve card instead of the
                    // source's index 0.
                    if (Reserve.Selected)
                    {
                        TargetPile.PackOrder[i] = Reserve.PackOrder[ReserveNumber];
                    }
                }
                /* Store move info in Memory */
                this.BackIndex += 1;
                // A new undo entry is opened at BackIndex. Row 0 holds the source name, row 1 the
                // target name, and row 2 is written by UpdateBackTurn. BackNumStore keeps the card
                // count, or the Reserve slot for Reserve moves. BackCount is reset to 0.
                this.BackCount = 0;
                BackStore[0, this.BackIndex] = SourcePile.Name;
                BackStore[1, this.BackIndex] = TargetPile.Name;
                BackNumStore[this.BackIndex] = NumCrdToMove;
                if (Reserve.Selected)
                {
                    BackNumStore[this.BackIndex] = ReserveNumber;
                }

                // This must run before UpdateCardPile removes the cards. With N cards moved, the
                // source's PackStatus[N] is still the card just under the run, and its status
                // decides the undo turn flag.
                this.UpdateBackTurn(ref SourcePile);
                
                if (!Reserve.Selected)
                {
                    // A Reserve source is not passed to UpdateCardPile. Its slot is cleared
                    // further down instead.
                    this.UpdateCardPile(ref SourcePile, NumCrdToMove, "Top", true);
                    /* Next card down becomes BaseCard */
                }
                
                TargetPile.Selected = false;
                SourcePile.Selected = false;
                // The target's base card is recomputed so a following move of this pile picks up
                // the whole new run.
                SetBaseCard(ref TargetPile, false);
                // The source's base is set from the Waste top card only when the target name is
                // "Waste". Otherwise SetBaseCard walks the PackStatus run.
                if (SourcePile.Name != "Reserve")
                {
                    if (PSel == "Waste")
                    {
                        this.SetBaseCard(ref SourcePile, true);
                    }
                    else
                    {
                        this.SetBaseCard(ref SourcePile, false);
                    }
                }
                else
                {
                    // The Reserve loses one card, and its slot is marked "none" so GetReserveStart
                    // and the selection test treat it as empty.
                    Reserve.TotalCards -= 1;
                    Reserve.PackOrder[ReserveNumber] = "none";
                }
                
                // StorageUsed grows by one for each move onto a storage pile and is held at 50 at
                // most.
                if ((PSel == "Storage1") | (PSel == "Storage2") | (PSel == "Storage3") | (PSel == "Storage4"))
                {
                    this.StorageUsed += 1;
                }
                if (StorageUsed > 50)
                {
                    StorageUsed = 50;
                }
                // The modified target is written back under its name. A source held in a pile
                // field is written back through the Selected checks that follow.
                this.SetPile(PSel, ref TargetPile);
                // The source is marked again so that the checks below find the field it came from
                // and store SourcePile into it. UpdateSelected clears the flag afterwards. Reserve
                // is not in this list, because it was changed directly.
                SourcePile.Selected = true;
                if (Waste.Selected)
                {
                    Waste = SourcePile;
                }
                
                if (Position1.Selected)
                {
                    Position1 = SourcePile;
                }
                
                if (Position2.Selected)
                {
                    Position2 = SourcePile;
                }
                
                if (Position3.Selected)
                {
                    Position3 = SourcePile;
                }
                
                if (Position4.Selected)
                {
                    Position4 = SourcePile;
                }
                
                if (Position5.Selected)
                {
                    Position5 = SourcePile;
                }
                
                if (Position6.Selected)
                {
                    Position6 = SourcePile;
                }
                
                if (Position7.Selected)
                {
                    Position7 = SourcePile;
                }
                
                if (Position8.Selected)
                {
                    Position8 = SourcePile;
                }
                
                if (Position9.Selected)
                {
                    Position9 = SourcePile;
                }
                
                if (Position10.Selected)
                {
                    Position10 = SourcePile;
                }
                
                if (Position11.Selected)
                {
                    Position11 = SourcePile;
                }
                
                if (Position12.Selected)
                {
                    Position12 = SourcePile;
                }
                
                if (Position13.Selected)
                {
                    Position13 = SourcePile;
                }
                
                if (Storage1.Selected)
                {
                    Storage1 = SourcePile;
                }
                
                if (Storage2.Selected)
                {
                    Storage2 = SourcePile;
                }
                
                if (Storage3.Selected)
                {
                    Storage3 = SourcePile;
                }
                
                if (Storage4.Selected)
                {
                    Storage4 = SourcePile;
                }
                
                // With drag and drop, the held cards follow the cursor in UpdateMPile and no
                // flight is built here.
                if (!DragNDrop)
                {
                    // The first flight slot is free when MCardNum is 0, and otherwise the second
                    // slot is used. MPile is set to the target because SetupMCard reads the moved
                    // cards back from the target's PackOrder.
                    if (MCardNum == 0)
                    {
                        this.MPile = PSel;
                        MCardNum = NumCrdToMove;
                        // This loop runs at most once. Each break picks the first matching start
                        // point: Waste first, then Reserve, then the tableau style.
                        for (i = 0; i < 1; i++)
                        {
                            if (Waste.Selected)
                            {
                                // A Waste card starts at the source pile's X and the Waste's Y.
                                this.SetupMPile((int)SourcePile.Location.X, (int)Waste.Location.Y);
                                break;
                            }
                            
                            if (Reserve.Selected)
                            {
                                /* Starting location for Reserve cards */
                                if (CurrentGame.GetReserveLayout() == "HorizontalSpread")
                                {
                                    // A horizontal Reserve spreads its slots 40 pixels apart.
                                    // Example: slot 2 starts at X + 80.
                                    this.SetupMPile((int)(SourcePile.Location.X + ReserveNumber * 40), (int)SourcePile.Location.Y);
                                    break;
                                }
                                else
                                {   /* Reserve is Vertical spread */
                                    // A vertical Reserve starts one TableauCardSpacing below the
                                    // pile per slot, plus one. Example: slot 2 with spacing 20
                                    // starts at Y + 60.
                                    SetupMPile((int)(SourcePile.Location.X), (int)(SourcePile.Location.Y + TableauCardSpacing * (ReserveNumber + 1)));
                                    break;
                                }
                            }
                            
                            if (this.CurrentGame.GetTableauStyle() == "Down")
                            {
                                // The start Y is the source Y plus TableauCardSpacing times
                                // SourcePile.TotalCards, less 1. TotalCards is read after
                                // UpdateCardPile has run. Example: spacing 20 with 4 cards gives Y
                                // + 79.
                                this.SetupMPile((int)SourcePile.Location.X, (int)(SourcePile.Location.Y + (TableauCardSpacing * SourcePile.TotalCards-1)));
                                break;
                            }
                            
                            if (this.CurrentGame.GetTableauStyle() == "Right")
                            {
                                // For a rightward tableau the start X is the source X plus
                                // TableauCardSpacing for each card counted in the source.
                                this.SetupMPile((int)(SourcePile.Location.X + TableauCardSpacing * SourcePile.TotalCards), (int)SourcePile.Location.Y);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // The second slot is filled while the first flight is still running.
                        // UpdateM2Pile moves it into the first slot once that slot frees up.
                        this.M2Pile = PSel;
                        this.M2CardNum = NumCrdToMove;
                        for (i = 0; i < 1; i++)
                        {
                            if (this.Waste.Selected)
                            {
                                this.SetupM2Pile((int)SourcePile.Location.X, (int)Waste.Location.Y);
                                break;
                            }
                            if (this.Reserve.Selected)
                            {
                                /* Starting location for Reserve cards */
                                if (CurrentGame.GetReserveLayout() == "HorizontalSpread")
                                {
                                    this.SetupM2Pile((int)(SourcePile.Location.X + ReserveNumber * 40), (int)SourcePile.Location.Y);
                                    break;
                                }
                                else
                                {   /* Reserve is Vertical spread */
                                    this.SetupM2Pile((int)(SourcePile.Location.X), (int)(SourcePile.Location.Y + TableauCardSpacing * (ReserveNumber + 1)));
                                    break;
                                }
                            }
                            
                            if (this.CurrentGame.GetTableauStyle() == "Down")
                            {
                                this.SetupM2Pile((int)SourcePile.Location.X, (int)(SourcePile.Location.Y + (TableauCardSpacing * SourcePile.TotalCards-1)));
                                break;
                            }
                            
                            if (this.CurrentGame.GetTableauStyle() == "Right")
                            {
                                this.SetupM2Pile((int)(SourcePile.Location.X + TableauCardSpacing * SourcePile.TotalCards), (int)SourcePile.Location.Y);
                                break;
                            }
                        }
                    }
                }
                // All selections are cleared and ReserveNumber returns to -1, so the next click
                // starts a new move.
                this.UpdateSelected("none");
                // The tick sound is queued with the current time only for click moves.
                if (!this.GameOptions.UseDragNDrop)
                {
                    /* Drag N Drop does it's own sound cue handling */
                    /* Play sound cue */
                    this.AddSoundCue("Card Tick Low", DateTime.Now);
                }
                if (!this.GameOptions.UseDragNDrop)
                {
                    if (this.LastByDPad)
                    {
                        // NoCursYLoc is increased by one only when the last input came from the
                        // D-pad and drag and drop is off.
                        this.NoCursYLoc += 1;
                        /* occupied slot */
                    }
                }
                if (SourcePile.TotalCards == 0)
                {
                    // When a move empties its source under the Reserve/Waste space rule, ARStatus
                    // is raised.
                    if(SpaceRule=="Reserve/Waste")
                    {
                        ARStatus=true;
                    }
                }
                // ViewYMax is recomputed after the piles have changed size.
                ViewYMax = this.GetViewYMax();
                return(true);
	        }
	        // This is reached only when PositionIsAllowed refused the target.
	        return(false);
        }
        /// <summary>
        /// This fills row 2 of the current undo entry, so BackIndex and BackNumStore must already
        /// be set for the move. The listed non-tableau names first get "none". After that, status 0
        /// at the recorded index gives "TurnOne" and status 2 gives "TurnTwo", overriding "none". A
        /// Position pile whose card has another status leaves the slot unwritten.
        /// </summary>
        private void UpdateBackTurn(ref CardPile myPile)
        {
	        if (myPile.Name == "Waste")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "Storage1")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "Storage2")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "Storage3")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "Storage4")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "F1Pile")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "F2Pile")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "F3Pile")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "F4Pile")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "F5Pile")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "F6Pile")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "F7Pile")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "F8Pile")
	        {
		        BackStore[2, BackIndex] = "none";
	        }
	        if (myPile.Name == "Reserve")
	        {
		        BackStore[2, BackIndex] = "none";
	        }

	        // The index is the moved count, which points at the card just under the moved run. For
	        // a Reserve move it is the Reserve slot number instead.
	        if (myPile.PackStatus[BackNumStore[BackIndex]] == 0)
	        {
		        BackStore[2, BackIndex] = "TurnOne";
	        }
	        if (myPile.PackStatus[BackNumStore[BackIndex]] == 2)
	        {
		        /* Showing */
		        BackStore[2, BackIndex] = "TurnTwo";
	        }
        }
        /// <summary>
        /// All 27 Selected flags are cleared, then only the pile named by PSel is set. A name that
        /// matches nothing, such as "none", leaves every pile unselected.
        /// </summary>
        private void UpdateSelected(string PSel)
        {
            Waste.Selected = false;
            Position1.Selected = false;
            Position2.Selected = false;
            Position3.Selected = false;
            Position4.Selected = false;
            Position5.Selected = false;
            Position6.Selected = false;
            Position7.Selected = false;
            Position8.Selected = false;
            Position9.Selected = false;
            Position10.Selected = false;
            Position11.Selected = false;
            Position12.Selected = false;
            Position13.Selected = false;
            Storage1.Selected = false;
            Storage2.Selected = false;
            Storage3.Selected = false;
            Storage4.Selected = false;
            Reserve.Selected = false;
            F1Pile.Selected = false;
            F2Pile.Selected = false;
            F3Pile.Selected = false;
            F4Pile.Selected = false;
            F5Pile.Selected = false;
            F6Pile.Selected = false;
            F7Pile.Selected = false;
            F8Pile.Selected = false;

            if (PSel == "Waste")
            {
                Waste.Selected = true;
            }
            if (PSel == "Position1")
            {
                Position1.Selected = true;
            }
            if (PSel == "Position2")
            {
                Position2.Selected = true;
            }
            if (PSel == "Position3")
            {
                Position3.Selected = true;
            }
            if (PSel == "Position4")
            {
                Position4.Selected = true;
            }
            if (PSel == "Position5")
            {
                Position5.Selected = true;
            }
            if (PSel == "Position6")
            {
                Position6.Selected = true;
            }
            if (PSel == "Position7")
            {
                Position7.Selected = true;
            }
            if (PSel == "Position8")
            {
                Position8.Selected = true;
            }
            if (PSel == "Position9")
            {
                Position9.Selected = true;
            }
            if (PSel == "Position10")
            {
                Position10.Selected = true;
            }
            if (PSel == "Position11")
            {
                Position11.Selected = true;
            }
            if (PSel == "Position12")
            {
                Position12.Selected = true;
            }
            if (PSel == "Position13")
            {
                Position13.Selected = true;
            }
            if (PSel == "Storage1")
            {
                Storage1.Selected = true;
            }
            if (PSel == "Storage2")
            {
                Storage2.Selected = true;
            }
            if (PSel == "Storage3")
            {
                Storage3.Selected = true;
            }
            if (PSel == "Storage4")
            {
                Storage4.Selected = true;
            }
            if (PSel == "Reserve")
            {
                Reserve.Selected = true;
            }
             // ReserveNumber survives only while Reserve is the selection. Any other name resets
             // it to -1, which TransferTest reads as no Reserve slot chosen.
             if (PSel != "Reserve")
            {
                ReserveNumber = -1;
            }
            if (PSel == "F1Pile")
            {
                F1Pile.Selected = true;
            }
            if (PSel == "F2Pile")
            {
                F2Pile.Selected = true;
            }
            if (PSel == "F3Pile")
            {
                F3Pile.Selected = true;
            }
            if (PSel == "F4Pile")
            {
                F4Pile.Selected = true;
            }
            if (PSel == "F5Pile")
            {
                F5Pile.Selected = true;
            }
            if (PSel == "F6Pile")
            {
                F6Pile.Selected = true;
            }
            if (PSel == "F7Pile")
            {
                F7Pile.Selected = true;
            }
            if (PSel == "F8Pile")
            {
                F8Pile.Selected = true;
            }
        }
        /// <summary>
        /// Finds the deepest card of the movable run, counted from the top card at index 0. An
        /// empty pile keeps its old BaseCard. A Waste pile, or a pile of one card, uses its top
        /// card.
        /// </summary>
        private void SetBaseCard(ref CardPile myPile, bool IsWaste)
        {
	        int i;
	        if (myPile.TotalCards == 0)
	        {
		        return;
	        }
	        if (IsWaste)
	        {
		        myPile.BaseCard = myPile.TopCard;
		        /* Waste always resolves to top card */
		        return;
	        }
	        if (myPile.TotalCards == 1)
	        {
		        myPile.BaseCard = myPile.TopCard;
		        return;
	        }
	        // PackStatus[0] is never examined. If the card at index 1 does not have status 3, the
	        // run is just the top card.
	        if (myPile.PackStatus[1] != 3)
		
	        {
		        myPile.BaseCard = myPile.TopCard;
		        return;
	        }
	        // If every card from index 1 down has status 3, the loop finds no break and the whole
	        // pile is the run, so its last card is the base.
	        for (i = 2; i < (myPile.TotalCards); i++)
	        {
		        // The first index without status 3 ends the run, and the card above it is the
		        // base. Example: statuses 3,3,3,0 in a 5-card pile stop at index 3, so
		        // PackOrder[2] becomes the base.
		        if (myPile.PackStatus[i] != 3)
		        {
			        myPile.BaseCard = ChooseCard(myPile.PackOrder[i - 1]);
			        return;
		        }
	        }
	        myPile.BaseCard = ChooseCard(myPile.PackOrder[myPile.TotalCards - 1]);
        }
        /// <summary>
        /// The MCardNum moved cards are read from the pile named by MPile. The start point advances
        /// by TableauCardSpacing for each card in the layout direction, so the cards leave in a
        /// fan. Example: Down style, spacing 20, start Y 300 gives starts at 300, 320 and 340 for
        /// three cards.
        /// </summary>
        private void SetupMPile(int StartX, int StartY)
        {
	        int i;
	        CardPile myCardPile;

	        myCardPile = GetPile(MPile);
	        for (i = 0; i < (MCardNum); i++)

	        {
		        this.SetupMCard(i, StartX, StartY, ref myCardPile);
		        if (CurrentGame.GetTableauStyle() == "Right")
		        {
			        StartX += TableauCardSpacing;
		        }
		        if (CurrentGame.GetTableauStyle() == "Down")
		        {
			        StartY += TableauCardSpacing;
		        }
	        }
        }
        /// <summary>
        /// The card and its resting place are taken from the target pile, which already holds the
        /// moved cards at indices 0 to MCardNum - 1.
        /// </summary>
        private void SetupMCard(int n, int myXPos, int myYPos, ref CardPile myCardPile)
        {
	        /* n is the nth card from Top */
	        /* Create a MovingCard Called myMCard with current parameters*/

	        DeckCard myDCard;
	        float myTargetX, myTargetY, myX, myY;
	        // n = 0 takes the deepest moved card. Example: three moved cards give PackOrder[2] for
	        // n = 0 and PackOrder[0], the top card, for n = 2.
	        myDCard = ChooseCard(myCardPile.PackOrder[(MCardNum - n - 1)]);
	        myTargetX = myCardPile.Location.X;
	        myTargetY = myCardPile.Location.Y;
	        if (MPile == "Waste")
	        {
		        myTargetY = myCardPile.Location.Y;
	        }
	        else
	        {
		        if (CurrentGame.GetTableauStyle() == "Right")
		        {
			        // The card lands after the cards already in the pile. Example: TotalCards 5
			        // after the move, MCardNum 2 and n = 0 give an offset of 3 spacings, and n = 1
			        // gives 4.
			        myTargetX = myCardPile.Location.X + (myCardPile.TotalCards - MCardNum + n) * TableauCardSpacing;
		        }
		        if (CurrentGame.GetTableauStyle() == "Down")
		        {
			        myTargetY = myCardPile.Location.Y + (myCardPile.TotalCards - MCardNum + n) * TableauCardSpacing;
		        }
	        }
	        // A Reserve target uses the chosen slot's card, 40 pixels apart horizontally or 24
	        // vertically.
	        if (MPile == "Reserve")
	        {
		        myDCard = ChooseCard(myCardPile.PackOrder[ReserveNumber]);
		        if (CurrentGame.GetReserveLayout() == "HorizontalSpread")
		        {
			        myTargetX = myCardPile.Location.X + ReserveNumber * 40;
		        }
		        else
		        {
			        myTargetY = myCardPile.Location.Y + ReserveNumber * 24;
		        }
	        }
	        double Angle;
	        // The division is in float, so a zero X gap yields infinity instead of an exception,
	        // and Atan returns plus or minus pi/2. Atan stays between -pi/2 and pi/2, so its
	        // cosine is never negative and the X direction comes from the comparison below.
	        Angle = Math.Atan((myTargetY - myYPos) / (myTargetX - myXPos));

	        if (myTargetX > myXPos)
	        {
		        // The speed is split between the axes so the velocity's length equals MCardSpeed.
		        // Example: a gap of (300, -200) gives an angle of about -0.588 rad, and with a
		        // speed of 10 the velocity is about (8.32, -5.55).
		        myX = (float)((MCardSpeed * Math.Cos(Angle)));
	        }
	        else
	        {
		        myX = -(float)((MCardSpeed * Math.Cos(Angle)));
	        }
	        myY = (float)((MCardSpeed * Math.Sin(Angle)));
	        // The sine's sign follows dY/dX, not dY. These two flips point the Y velocity toward
	        // the target.
	        if ((myTargetY > myYPos) & (myY < 0))
	        {
		        myY = -myY;
	        }
	        if ((myTargetY < myYPos) & (myY > 0))
	        {
		        myY = -myY;
	        }
	        /* Perpendicular case */
	        if (myTargetY == myYPos)
	        {
		        /* For a vertical stack we have to work around our search algorithm */
		        myY = 0;
	        }
	        // Below and to the right of the start, dY/dX is positive, so the sine is already the
	        // right downward value.
	        if ((myTargetY > myYPos) & (myCardPile.Location.X > myXPos))
	        {
		        myY = (float)((MCardSpeed * Math.Sin(Angle)));
	        }
	        // Distance holds the absolute gap on each axis. UpdateMCard counts it down to zero to
	        // stop the card on target.
	        myMCard = new MovingCard(new Vector2((float)myXPos, (float)myYPos), new Vector2(myX, myY), myDCard.Texture, new Vector2(Math.Abs(myTargetX - myXPos), Math.Abs(myTargetY - myYPos)));
	        // The card is stored at index n only when n is below M1DeckSize. The myMCard field
	        // keeps the last card built.
	        for (int i = 0; i < (M1DeckSize); i++)
	        {
		        if (n == i)
		        {
			        M1Deck[i] = myMCard;
		        }
	        }
        }
        /// <summary>
        /// Runs each frame: it either pins the held cards to the cursor or advances the first
        /// flight.
        /// </summary>
        private void UpdateMPile()
        {
            if (DragNDrop)
            {
                // During drag and drop the flight count follows HeldNum. Each held card keeps the
                // grab offset DnDPos and sits one TableauCardSpacing below the card before it.
                MCardNum = HeldNum;
                for (int i = 0; i < M1DeckSize; i++)
                {
                    if (MCardNum > i)
                    {
                        M1Deck[i].Location = new Vector2((Cursor.X) - DnDPos.X, Cursor.Y + i * TableauCardSpacing - DnDPos.Y);
                    }
                }
            }
            else
            {
                for (int i = 0; i < (M1DeckSize); i++)
                {
                    if (MCardNum > i)
                    {
                        this.UpdateMCard(ref M1Deck[i], i);
                    }
                }

                if (this.MCardNum > 0)
                {
                    // Only card 0 is tested. In tableau layouts the start and the target both
                    // advance by TableauCardSpacing per card, so every card has the same gap and
                    // finishes together with card 0. "ending" and a zero count free the slot.
                    if ((M1Deck[0].Distance.X == 0) & (M1Deck[0].Distance.Y == 0))
                    {
                        this.MPile = "ending";
                        this.MCardNum = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Same fan-out as SetupMPile, but it reads the pile named by M2Pile and fills M2Deck
        /// through SetupM2Card.
        /// </summary>
        private void SetupM2Pile(int StartX, int StartY)
        {
            int i;
            CardPile myCardPile;

            myCardPile = GetPile(M2Pile);
	        for(i=0;i<(M2CardNum);i++) 

	        {
		        this.SetupM2Card(i, StartX, StartY, ref myCardPile);
		        if(CurrentGame.GetTableauStyle() == "Right")
		        {
			        StartX += this.TableauCardSpacing;
		        }
		        if(CurrentGame.GetTableauStyle() == "Down")
		        {
			        StartY += this.TableauCardSpacing;
		        }
	        }
        }
        /// <summary>
        /// Same as SetupMCard but for the second flight.
        /// </summary>
        private void SetupM2Card(int n, int myXPos, int myYPos, ref CardPile myCardPile)
        {
            /* n is the nth card from Top */
            /* Create a MovingCard Called myMCard with current parameters*/

            DeckCard myDCard;
            float myTargetX, myTargetY, myX, myY;
            double Angle;
	        // n = 0 again takes the deepest moved card, at PackOrder[M2CardNum - 1].
	        myDCard = ChooseCard(myCardPile.PackOrder[(M2CardNum-n-1)]);
	        myTargetX = myCardPile.Location.X;
	        myTargetY = myCardPile.Location.Y;
	        if (M2Pile == "Waste")
	        {
		        myTargetY = myCardPile.Location.Y;
	        }
	        else
	        {
		        if (CurrentGame.GetTableauStyle() == "Right")
		        {
			        myTargetX = (myCardPile.Location.X) + (myCardPile.TotalCards-M2CardNum+n) * this.TableauCardSpacing;
		        }
		        if (CurrentGame.GetTableauStyle() == "Down")
		        {
			        myTargetY = myCardPile.Location.Y + (myCardPile.TotalCards - M2CardNum + n) * TableauCardSpacing;
		        }
	        }
	        /* Optional location for Reserve cards */
	        if (M2Pile == "Reserve")
	        {
		        // The card comes from Reserve slot ReserveNumber, placed 24 pixels per slot below
		        // the pile.
		        myDCard = this.ChooseCard(myCardPile.PackOrder[ReserveNumber]);
		        /* Reserve cards only spread vertically anyway */
		        myTargetY = (myCardPile.Location.Y)+ReserveNumber * 24;
	        }
	        Angle = Math.Atan((myTargetY - myYPos) / (myTargetX - myXPos));

	        if (myTargetX > myXPos)
	        {
		        myX = (float)((MCardSpeed * Math.Cos(Angle)));
	        }
	        else
	        {
		        myX = -(float)((MCardSpeed * Math.Cos(Angle)));
	        }
	        // Here the Y velocity first opposes the sine when the target is below. The two checks
	        // after it set it from the sine again, depending on which side of the start the pile
	        // lies. Example: start (100, 100) and target (300, 200) first give a negative value,
	        // which is then set back to positive so the card moves down.
	        if (myTargetY > myYPos)
	        {
		        myY = -(float)((MCardSpeed * Math.Sin(Angle)));
	        }
	        else
	        {
		        myY = (float)((MCardSpeed * Math.Sin(Angle)));
	        }
	        /* Vertical case */
	        if (myTargetY == myYPos)
	        {
		        // With no vertical gap, the card moves only along X.
		        myY = 0;
	        }
	        if ((myTargetY > myYPos) & (myCardPile.Location.X > myXPos))
	        {
		        myY = (float)((MCardSpeed * Math.Sin(Angle)));
	        }
	        if ((myTargetY < myYPos) & (myCardPile.Location.X < myXPos))
	        {
		        myY = -(float)((MCardSpeed * Math.Sin(Angle)));
	        }
	        myMCard = new MovingCard(new Vector2((float)myXPos, (float)myYPos), new Vector2(myX, myY), myDCard.Texture, new Vector2(Math.Abs(myTargetX-myXPos), Math.Abs(myTargetY-myYPos)));
	        // The card is stored straight at index n, so n must be below M2Deck's length.
	        M2Deck[n]=myMCard;
	        /* Chain them together into an array */
	        /* M2 array only holds the entire M1 array for a moment*/
        }
        /// <summary>
        /// Advances the second flight, and hands it over to the first slot when the first flight
        /// has finished.
        /// </summary>
        private void UpdateM2Pile()
        {
            int i;
            for (i = 0; i < M2DeckSize; i++)
            {
                if (M2CardNum > i)
                {
                    // Cards beyond M2CardNum are skipped, so slots nulled by NullM2Cards are never
                    // stepped.
                    this.UpdateMCard(ref M2Deck[i], i);
                }
            }
            if (M2CardNum > 0)
            {
                if ((M2Deck[0].Distance.X == 0) & (M2Deck[0].Distance.Y == 0))
                {
                    /* Only erase when last card in M1 completes it's run
                     * Last card in M1 runs inside the loop above,
                     * simultaneously with M2Deck[0]
                     */
                    M2Pile = "ending";
                    M2CardNum = 0;
                }
            }
            // Once the first slot is empty and the second still flies, the second becomes the
            // first, so later moves can fill the second slot again.
            if (MCardNum == 0 & M2CardNum > 0)
            {
                MPile = M2Pile;
                // The references are copied into M1Deck before NullM2Cards clears M2Deck, so the
                // moving cards are kept. M1Deck must hold at least M2DeckSize entries.
                for (i = 0; i < M2DeckSize; i++)
                {
                    /* Move deck between variables */
                    M1Deck[i] = M2Deck[i];
                }
                M2Pile = "ending";
                NullM2Cards();
                // MCardNum takes the count before M2CardNum is zeroed.
                MCardNum = M2CardNum;
                M2CardNum = 0;
            }
        }
        /// <summary>
        /// Clears every M2Deck slot so the second slot holds no cards after a handover.
        /// </summary>
        private void NullM2Cards()
        {
            int i;
            for (i = 0; i < (M2DeckSize); i++)
            {
                M2Deck[i] = null;
            }
        }
        /// <summary>
        /// Steps one card by its velocity and lowers the distance left on each axis. When an axis
        /// passes zero, the overshoot is added back so the card stops on target. Example: 3 left at
        /// speed 5 gives −2, so the position is pulled back 2 against the way it moves.
        /// </summary>
        private void UpdateMCard(ref MovingCard MyMCard, int n)
        {
            /*
                Should be called anytime we want to update a card on the M1 pile,
                but only the Top (MCardNum) cards.
            */
            float X, Y, Xv, Yv, Xd, Yd;
            X = MyMCard.Location.X;
            Y = MyMCard.Location.Y;
            Xv = MyMCard.Velocity.X;
            Yv = MyMCard.Velocity.Y;
            Xd = MyMCard.Distance.X;
            Yd = MyMCard.Distance.Y;
            /* Update Card Location */
            X += Xv;
            Y += Yv;
            /* Update Distance, account for speed. */
            Xd -= Math.Abs(Xv);
            Yd -= Math.Abs(Yv);
            // Each axis stops on its own, so one axis can finish while the other keeps moving. An
            // axis that starts with zero velocity and zero distance stays at zero. Zero on both
            // axes is the end signal tested by UpdateMPile and UpdateM2Pile.
            if (Xd <= 0)
            {
                /* Failure! come wrong side home or over target */
                /* Velocity = 0 */
                Xv = 0;
                // The sign of the original velocity sets which way the overshoot is pulled back.
                // It is 0 for an axis that never moved.
                X += Xd * Math.Sign(MyMCard.Velocity.X);
                /* Location Correction */
                Xd = 0;
            }
            if (Yd <= 0)
            {
                /* Failure! come wrong side home or over target */
                /* Velocity = 0 */
                Yv = 0;
                Y += Yd * Math.Sign(MyMCard.Velocity.Y);
                /* Reduce Lcoation on overflow */
                Yd = 0;
            }
            /* ** SET & RETURN ** */
            MyMCard.Location = new Vector2(X, Y);
            MyMCard.Velocity = new Vector2(Xv, Yv);
            MyMCard.Distance = new Vector2(Xd, Yd);
        }
        /// <summary>
        /// Scans Reserve slots from ReserveSize - 1 down to 1 and returns the first that holds a
        /// card. Example: with 8 slots and slots 0 to 5 filled, it returns 5. If every slot from 1
        /// up is "none", it returns 0.
        /// </summary>
        private int GetReserveStart()
        {
            /* Start pulling up the Reserve Card Array at this index */
            int startIndex, n;
            startIndex = 0;
            for (n = 1; n < ReserveSize; n++)
            {
                if (Reserve.PackOrder[ReserveSize - n] != "none")
                {
                    startIndex = ReserveSize - n;
                    return (startIndex);
                }
            }
            return (startIndex);
        }
        /// <summary>
        /// Names are a rank word followed by H, D, S or C, or "Joker". Any other name, including
        /// "none", returns Deck.AceH.
        /// </summary>
        private DeckCard ChooseCard(string CardName)
        {
            switch (CardName)
            {
                case "AceH":
                    return (Deck.AceH);
                case "AceD":
                    return (Deck.AceD);
                case "AceS":
                    return (Deck.AceS);
                case "AceC":
                    return (Deck.AceC);
                case "TwoH":
                    return (Deck.TwoH);
                case "TwoD":
                    return (Deck.TwoD);
                case "TwoS":
                    return (Deck.TwoS);
                case "TwoC":
                    return (Deck.TwoC);
                case "ThreeH":
                    return (Deck.ThreeH);
                case "ThreeD":
                    return (Deck.ThreeD);
                case "ThreeS":
                    return (Deck.ThreeS);
                case "ThreeC":
                    return (Deck.ThreeC);
                case "FourH":
                    return (Deck.FourH);
                case "FourD":
                    return (Deck.FourD);
                case "FourS":
                    return (Deck.FourS);
                case "FourC":
                    return (Deck.FourC);
                case "FiveH":
                    return (Deck.FiveH);
                case "FiveD":
                    return (Deck.FiveD);
                case "FiveS":
                    return (Deck.FiveS);
                case "FiveC":
                    return (Deck.FiveC);
                case "SixH":
                    return (Deck.SixH);
                case "SixD":
                    return (Deck.SixD);
                case "SixS":
                    return (Deck.SixS);
                case "SixC":
                    return (Deck.SixC);
                case "SevenH":
                    return (Deck.SevenH);
                case "SevenD":
                    return (Deck.SevenD);
                case "SevenS":
                    return (Deck.SevenS);
                case "SevenC":
                    return (Deck.SevenC);
                case "EightH":
                    return (Deck.EightH);
                case "EightD":
                    return (Deck.EightD);
                case "EightS":
                    return (Deck.EightS);
                case "EightC":
                    return (Deck.EightC);
                case "NineH":
                    return (Deck.NineH);
                case "NineD":
                    return (Deck.NineD);
                case "NineS":
                    return (Deck.NineS);
                case "NineC":
                    return (Deck.NineC);
                case "TenH":
                    return (Deck.TenH);
                case "TenD":
                    return (Deck.TenD);
                case "TenS":
                    return (Deck.TenS);
                case "TenC":
                    return (Deck.TenC);
                case "JackH":
                    return (Deck.JackH);
                case "JackD":
                    return (Deck.JackD);
                case "JackS":
                    return (Deck.JackS);
                case "JackC":
                    return (Deck.JackC);
                case "QueenH":
                    return (Deck.QueenH);
                case "QueenD":
                    return (Deck.QueenD);
                case "QueenS":
                    return (Deck.QueenS);
                case "QueenC":
                    return (Deck.QueenC);
                case "KingH":
                    return (Deck.KingH);
                case "KingD":
                    return (Deck.KingD);
                case "KingS":
                    return (Deck.KingS);
                case "KingC":
                    return (Deck.KingC);
                case "Joker":
                    return (Deck.Joker);
            }
            return Deck.AceH;
        }
        /// <summary>
        /// Returns true when any of eight page flags is set, ShowRadMenu included. The order of the
        /// tests does not change the result.
        /// </summary>
        private bool MenuIsOpen()
        {
            if (ShowAboutPage)
            {
                return true;
            }
            if (ShowGameSel)
            {
                return true;
            }
            if (ShowLeaderboard)
            {
                return true;
            }
            if (ShowOptionsPage)
            {
                return true;
            }
            if (ShowProfilePage)
            {
                return true;
            }
            if (ShowRulesPage)
            {
                return true;
            }
            if (ShowStatistics)
            {
                return true;
            }
            if (this.ShowRadMenu)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks seven page flags. ShowRadMenu is not tested here, so an open radial menu alone
        /// returns false.
        /// </summary>
        private bool MenuOpenTest()
        {
	        /* Checks each menu variable for a 'True' value
	         * return true on a found
	         * return false on exhausting the Menu, meaning all pages are closed.
	         */
	        if (ShowLeaderboard)
	        {
		        return true;
	        }
	        if (ShowStatistics)
	        {
		        return true;
	        }
	        if (ShowGameSel)
	        {
		        return true;
	        }
	        if (ShowProfilePage)
	        {
		        return true;
	        }
	        if (ShowOptionsPage)
	        {
		        return true;
	        }
	        if(ShowRulesPage)
	        {
		        return true;
	        }
            if (ShowAboutPage)
            {
		        return true;
	        }
	        return false;
        }
	}
}
