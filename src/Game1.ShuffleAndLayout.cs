/*
 * Builds the stock for a new deal and lays out the table. Shuffle calls ShuffleCard repeatedly.
 * ShuffleCard and TestCard append each drawn card's name to Stock.PackOrder until that card's
 * copies for the current DeckType are used up. Reshuffle then permutes that list again, and the
 * stock's top card is read from index 0. The deal methods move cards one at a time from the front
 * of the stock onto piles with DealCard, which removes each card through UpdateCardPile;
 * TestCardOrder decides how far the turning walk in UpdateCardPile and UpdatePileStatus marks
 * cards below a pile's top. WidescreenShift, StandardscreenShift and FortyThievesShift move pile
 * and MemDeck positions between the two screen layouts.
 */
using System;
using Microsoft.Xna.Framework;
namespace WinSolitaire
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Gets a random card in the deck that hasn't already been taken
        /// </summary>
        /// <returns>If the card is currently free for use</returns>
        private bool ShuffleCard()
        {
            // The value is an exclusive upper bound for rand.Next below, so 53 gives draws 1 to
            // 52, the full deck; the spade-only types stop at 13 and the spade-and-heart types at
            // 26.
            int RandCardNum = 53; // If base card count
            if (DeckType == "DoubleS" || DeckType == "SingleS")
                RandCardNum = 14;
            if (DeckType == "DoubleHS" || DeckType == "SingleHS")
                RandCardNum = 27;
            // A joker raises the bound by one; for the full deck that makes 53 reachable, which
            // maps to Deck.Joker.
            if (CurrentGame.UseJoker())
                RandCardNum++;
            int myRand = rand.Next(1, RandCardNum); // Get the random number

            // Draws map to cards in suit blocks of thirteen from Ace to King: 1 to 13 spades, 14
            // to 26 hearts, 27 to 39 diamonds, 40 to 52 clubs.
            bool Result = true;

            // Work out the card
            if (myRand == 1)
                Result = TestCard(ref Deck.AceS);

            if (myRand == 2)
                Result = TestCard(ref Deck.TwoS);

            if (myRand == 3)
                Result = TestCard(ref Deck.ThreeS);

            if (myRand == 4)
                Result = TestCard(ref Deck.FourS);

            if (myRand == 5)
                Result = TestCard(ref Deck.FiveS);

            if (myRand == 6)
                Result = TestCard(ref Deck.SixS);

            if (myRand == 7)
                Result = TestCard(ref Deck.SevenS);

            if (myRand == 8)
                Result = TestCard(ref Deck.EightS);

            if (myRand == 9)
                Result = TestCard(ref Deck.NineS);

            if (myRand == 10)
                Result = TestCard(ref Deck.TenS);

            if (myRand == 11)
                Result = TestCard(ref Deck.JackS);

            if (myRand == 12)
                Result = TestCard(ref Deck.QueenS);

            if (myRand == 13)
                Result = TestCard(ref Deck.KingS);

            if (myRand == 14)
                Result = TestCard(ref Deck.AceH);

            if (myRand == 15)
                Result = TestCard(ref Deck.TwoH);

            if (myRand == 16)
                Result = TestCard(ref Deck.ThreeH);

            if (myRand == 17)
                Result = TestCard(ref Deck.FourH);

            if (myRand == 18)
                Result = TestCard(ref Deck.FiveH);

            if (myRand == 19)
                Result = TestCard(ref Deck.SixH);

            if (myRand == 20)
                Result = TestCard(ref Deck.SevenH);

            if (myRand == 21)
                Result = TestCard(ref Deck.EightH);

            if (myRand == 22)
                Result = TestCard(ref Deck.NineH);

            if (myRand == 23)
                Result = TestCard(ref Deck.TenH);

            if (myRand == 24)
                Result = TestCard(ref Deck.JackH);

            if (myRand == 25)
                Result = TestCard(ref Deck.QueenH);

            if (myRand == 26)
                Result = TestCard(ref Deck.KingH);

            if (myRand == 27)
                Result = TestCard(ref Deck.AceD);

            if (myRand == 28)
                Result = TestCard(ref Deck.TwoD);

            if (myRand == 29)
                Result = TestCard(ref Deck.ThreeD);

            if (myRand == 30)
                Result = TestCard(ref Deck.FourD);

            if (myRand == 31)
                Result = TestCard(ref Deck.FiveD);

            if (myRand == 32)
                Result = TestCard(ref Deck.SixD);

            if (myRand == 33)
                Result = TestCard(ref Deck.SevenD);

            if (myRand == 34)
                Result = TestCard(ref Deck.EightD);

            if (myRand == 35)
                Result = TestCard(ref Deck.NineD);

            if (myRand == 36)
                Result = TestCard(ref Deck.TenD);

            if (myRand == 37)
                Result = TestCard(ref Deck.JackD);

            if (myRand == 38)
                Result = TestCard(ref Deck.QueenD);

            if (myRand == 39)
                Result = TestCard(ref Deck.KingD);

            if (myRand == 40)
                Result = TestCard(ref Deck.AceC);

            if (myRand == 41)
                Result = TestCard(ref Deck.TwoC);

            if (myRand == 42)
                Result = TestCard(ref Deck.ThreeC);

            if (myRand == 43)
                Result = TestCard(ref Deck.FourC);

            if (myRand == 44)
                Result = TestCard(ref Deck.FiveC);

            if (myRand == 45)
                Result = TestCard(ref Deck.SixC);

            if (myRand == 46)
                Result = TestCard(ref Deck.SevenC);

            if (myRand == 47)
                Result = TestCard(ref Deck.EightC);

            if (myRand == 48)
                Result = TestCard(ref Deck.NineC);

            if (myRand == 49)
                Result = TestCard(ref Deck.TenC);

            if (myRand == 50)
                Result = TestCard(ref Deck.JackC);

            if (myRand == 51)
                Result = TestCard(ref Deck.QueenC);

            if (myRand == 52)
                Result = TestCard(ref Deck.KingC);

            if (myRand == 53)
                Result = TestCard(ref Deck.Joker);

            // A true result means the drawn card had no copies left and nothing was appended;
            // Shuffle keeps calling until it gets false, which means one card went into the stock.
            return Result;
        }

        /// <summary>
        /// Tests the current card to see if it should be used
        /// </summary>
        /// <param name="myCard">The current card</param>
        /// <returns>If the current card is free for use</returns>
        private bool TestCard(ref DeckCard myCard)
        {
            // A joker not yet placed is appended once and marked with Owner 4. In the single and
            // plain Double decks, later draws of it then fall through to return true.
            if (myCard.Name == "Joker" && myCard.Owner < 1)
            {
                myCard.Owner = 4;
                // PackOrder records cards by Name in placement order, and TotalCards is the next
                // free slot.
                Stock.PackOrder[Stock.TotalCards] = myCard.Name;
                Stock.TotalCards++;
                return false;
            }

            // Owner counts placed copies. In the three double deck types, a card's first two
            // copies take Owner from 0 to 1 to 2, so Double holds each of its 52 cards twice, 104
            // in all.
            if (DeckType == "Double" || DeckType == "DoubleS" || DeckType == "DoubleHS")
            {
                if (myCard.Owner <= 1)
                {
                    myCard.Owner++;
                    Stock.PackOrder[Stock.TotalCards] = myCard.Name;
                    Stock.TotalCards++;
                    return false;
                }
            }

            // DoubleS and DoubleHS add two more copies, Owner 2 to 3 to 4; DoubleHS therefore
            // holds its 26 spades and hearts four times each, again 104 cards.
            if (DeckType == "DoubleS" || DeckType == "DoubleHS")
            {
                if (myCard.Owner <= 3 && myCard.Owner > 1)
                {
                    myCard.Owner++;
                    Stock.PackOrder[Stock.TotalCards] = myCard.Name;
                    Stock.TotalCards++;
                    return false;
                }
            }

            // DoubleS adds four more copies, Owner 4 up to 8, so its 13 spades appear eight times
            // each, 13 times 8 making 104.
            if (DeckType == "DoubleS" && myCard.Owner <= 7 && myCard.Owner > 3)
            {
                myCard.Owner++;
                Stock.PackOrder[Stock.TotalCards] = myCard.Name;
                Stock.TotalCards++;
                return false;
            }

            // In the other deck types a card goes in once and jumps straight to Owner 2, so the
            // next draw of it returns true. An Owner of 99, set for AcesInPlace, matches no
            // branch, so those aces are never appended.
            if (myCard.Owner == 0)
            {
                myCard.Owner = 2;
                Stock.PackOrder[Stock.TotalCards] = myCard.Name;
                Stock.TotalCards++;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check the card against other cards using "ShuffleCard"
        /// </summary>
        private void Shuffle()
        {
            // CardCount is how many successful placements to make: 52, 48 with the four aces held
            // back, or 104 for the double decks, plus one for a joker. The double-deck check comes
            // later, so it replaces 48 when both apply.
            int CardCount = 52;

            if (CurrentGame.SpecialStart() == "AcesInPlace")
            {
                CardCount = 48;
                // Owner 99 keeps these aces from ever being drawn into the stock; see TestCard.
                Deck.AceS.Owner = 99;
                Deck.AceH.Owner = 99;
                Deck.AceC.Owner = 99;
                Deck.AceD.Owner = 99;
            }

            if (DeckType == "Double" || DeckType == "DoubleS" || DeckType == "DoubleHS")
                CardCount = 104;

            if (CurrentGame.UseJoker())
                CardCount++;

            // Each outer pass appends exactly one card, because the inner loop repeats ShuffleCard
            // while it reports a used-up card. As the pack fills, more draws miss, so the last
            // cards can take many retries.
            while (CardCount > 0)
            {
                while (ShuffleCard())
                {
                }

                CardCount--;
            }

            // The draw order is permuted again, and only then is Stock.TopCard read from index 0,
            // the front that DealCard takes from. Cards were appended from Stock.TotalCards while
            // these steps read from index 0, so the stock is expected to start empty.
            Reshuffle();
            Stock.TopCard = ChooseCard(Stock.PackOrder[0]);
        }

        /// <summary>
        /// Reshuffles the pack for further use of the deck (e.g. resets baseline of stock so all cards will show up again)
        /// </summary>
        private void Reshuffle()
        {
            // StartPos is the last index to permute: 51 for 52 cards, 47 with the aces held back,
            // 103 for double decks, and one more with a joker, matching the CardCount rules in
            // Shuffle.
            int StartPos = 51;
            if (CurrentGame.SpecialStart() == "AcesInPlace")
                StartPos = StartPos - 4;
            if (DeckType == "Double" || DeckType == "DoubleS" || DeckType == "DoubleHS")
                StartPos = 103;
            if (CurrentGame.UseJoker())
                StartPos++;

            // TempRecord is a working copy that holds the cards not yet chosen.
            string[] TempRecord = new string[StartPos + 1];

            for (int i = 0; i <= StartPos; i++)
            {
                TempRecord[i] = Stock.PackOrder[i];
            }

            // Each pass picks one remaining card for slot j and removes it from TempRecord, a draw
            // without replacement. For example, with StartPos 3 and TempRecord A B C D, a pick of
            // 1 puts B in slot 0 and shifts C and D down, leaving A C D D; the stale last D lies
            // outside the next range, 0 to 2.
            for (int j = 0; j <= StartPos; j++)
            {
                // The upper bound is exclusive. As j grows, the range shrinks to match the
                // StartPos - j + 1 cards still left in TempRecord.
                int myRand = rand.Next(0, StartPos - j + 1);
                Stock.PackOrder[j] = TempRecord[myRand];

                // Every entry above myRand moves down one to close the gap; entries past the live
                // range are moved too but are never picked.
                for (int a = 0; a <= StartPos; a++)
                {
                    if (a > myRand)
                        TempRecord[a - 1] = TempRecord[a];
                }
            }
        }

        /// <summary>
        /// Deals out a card from stock to given pile
        /// </summary>
        /// <param name="myPile">The pile to receive the card</param>
        /// <param name="Status">The status of the received card</param>
        private void DealCard(ref CardPile myPile, int Status)
        {
            // Stock.TopCard and Stock.PackOrder[0] are read before the stock is updated at the
            // end, since that call drops the card they describe.
            myPile.TopCard = Stock.TopCard;

            // Index 0 is a pile's top, so existing entries move up one to make room, and PackOrder
            // and PackStatus need space for TotalCards + 1 entries. For example, a pile of 2 moves
            // entry 1 to 2, then entry 0 to 1.
            for (int i = myPile.TotalCards; i > 0; i--)
            {
                myPile.PackOrder[i] = myPile.PackOrder[i - 1];
                myPile.PackStatus[i] = myPile.PackStatus[i - 1];
            }

            myPile.TotalCards++;
            myPile.PackOrder[0] = Stock.PackOrder[0];
            myPile.PackStatus[0] = Status;

            // Removes the dealt card from the front of the stock, refreshes Stock.TopCard and runs
            // the turning walk on the stock.
            UpdateCardPile(ref Stock, 1, "Top", true);
        }

        /// <summary>
        /// Removes a card from given card pile
        /// </summary>
        /// <param name="myPile">The pile to remove the card from</param>
        /// <param name="removeCount">How many cards to remove</param>
        /// <param name="RemPos">Whether the cards to remove are from the top (i.e. for waste) or the bottom for now</param>
        private void UpdateCardPile(ref CardPile myPile, int removeCount, string RemPos, bool TurnCard)
        {
            // Both paths lower TotalCards by removeCount with no lower bound, so removeCount is
            // expected not to exceed the pile's count.
            if (RemPos == "Top")
            {
                // For "Top", removeCount cards are removed from the front and the rest move up. For
                // example, with 10 cards and removeCount = 3, entries 3 to 9 move to 0 to 6.
                for (int i = 0; i < (myPile.TotalCards - removeCount); i++)
                {
                    myPile.PackOrder[i] = myPile.PackOrder[i + removeCount];
                    myPile.PackStatus[i] = myPile.PackStatus[i + removeCount];
                }

                // Entries past the new count are left as they were; only the count marks where the
                // pile ends.
                myPile.TotalCards = myPile.TotalCards - removeCount;
                myPile.TopCard = ChooseCard(myPile.PackOrder[0]);
            }
            else
            {
                // Any other RemPos clears the entries counting down from the last card, index
                // TotalCards - 1, then lowers the count.
                for (int j = 0; j < removeCount; j++)
                {
                    myPile.PackOrder[myPile.TotalCards - 1 - j] = "";
                    myPile.PackStatus[myPile.TotalCards - 1 - j] = -1;
                }

                myPile.TotalCards = myPile.TotalCards - removeCount;
                // This path clears slots from the end, so index 0, and with it TopCard, changes
                // only when the removal reaches it.
                myPile.TopCard = ChooseCard(myPile.PackOrder[0]);
            }

            // The turning walk marks index 0 with status 3. It then marks each following card as
            // well, as long as that card has status 2 and the card above it stacks on it according
            // to TestCardOrder. The first card that fails is left unchanged.
            if (TurnCard)
            {
                int k = 0;
                bool keepGoing = true;

                while (keepGoing)
                {
                    myPile.PackStatus[k] = 3;
                    if (myPile.PackStatus[k + 1] == 2)
                    {
                        DeckCard tmpCard = ChooseCard(myPile.PackOrder[k]);
                        DeckCard tmpNextCard = ChooseCard(myPile.PackOrder[k + 1]);

                        keepGoing = TestCardOrder(ref tmpCard, ref tmpNextCard);
                    }
                    else
                    {
                        keepGoing = false;
                    }

                    k++;
                }
            }
        }

        /// <summary>
        /// Test a card to see if it'll stack against the previous one on the stack
        /// </summary>
        /// <param name="myCard">The current card</param>
        /// <param name="myNextCard">The above card</param>
        /// <returns>Whether the card stacks above the first card</returns>
        private bool TestCardOrder(ref DeckCard myCard, ref DeckCard myNextCard)
        {
            // A joker in the upper position stacks on anything; a joker underneath still goes
            // through the rank and suit checks.
            if (myCard.Name == "Joker")
                return true;

            // myCard is the upper card, at the lower index, and myNextCard the one beneath it, so
            // piles build down by one rank: a 6 on a 7 passes, a 6 on an 8 fails. Under
            // OrderOppColour, red Hearts and Diamonds must sit on black Spades or Clubs and the
            // reverse, so a 6 of Hearts on a 7 of Spades returns true.
            if (StackingRule == "OrderOppColour")
            {
                if (myCard.Rank != (myNextCard.Rank - 1))
                {
                    return false;
                }
                else if (myCard.Suit == "Hearts")
                {
                    if (myNextCard.Suit == "Hearts" || myNextCard.Suit == "Diamonds")
                    {
                        return false;
                    }
                }
                else if (myCard.Suit == "Diamonds")
                {
                    if (myNextCard.Suit == "Hearts" || myNextCard.Suit == "Diamonds")
                    {
                        return false;
                    }
                }
                else if (myCard.Suit == "Clubs")
                {
                    if (myNextCard.Suit == "Spades" || myNextCard.Suit == "Clubs")
                    {
                        return false;
                    }
                }
                else if (myCard.Suit == "Spades")
                {
                    if (myNextCard.Suit == "Spades" || myNextCard.Suit == "Clubs")
                    {
                        return false;
                    }
                }
            }

            // OrderColour turns the colour test around: both cards must be red or both black, so a
            // 6 of Hearts on a 7 of Diamonds passes.
            if (StackingRule == "OrderColour")
            {
                if (myCard.Rank != (myNextCard.Rank - 1))
                {
                    return false;
                }
                else if (myCard.Suit == "Hearts")
                {
                    if (myNextCard.Suit == "Spades" || myNextCard.Suit == "Clubs")
                    {
                        return false;
                    }
                }
                else if (myCard.Suit == "Diamonds")
                {
                    if (myNextCard.Suit == "Spades" || myNextCard.Suit == "Clubs")
                    {
                        return false;
                    }
                }
                else if (myCard.Suit == "Clubs")
                {
                    if (myNextCard.Suit == "Hearts" || myNextCard.Suit == "Diamonds")
                    {
                        return false;
                    }
                }
                else if (myCard.Suit == "Spades")
                {
                    if (myNextCard.Suit == "Hearts" || myNextCard.Suit == "Diamonds")
                    {
                        return false;
                    }
                }
            }

            // OrderAny checks only that the upper card is one rank lower.
            if (StackingRule == "OrderAny")
            {
                if (myCard.Rank != (myNextCard.Rank - 1))
                {
                    return false;
                }
            }

            // Any other StackingRule value passes without checks, and a suit other than the four
            // named skips the colour test.
            return true;
        }

        /// <summary>
        /// Updates a pile from a bottom up (e.g. StonewallDeal)
        /// </summary>
        /// <param name="myPile">The pile to update</param>
        private void UpdatePileStatus(ref CardPile myPile)
        {
            int i = 0;
            bool keepGoing = true; // If this card is stacked above the above card

            // This is the same walk as the TurnCard step of UpdateCardPile, run on a pile without
            // removing anything; FreecellDeal uses it after dealing.
            while (keepGoing)
            {
                myPile.PackStatus[i] = 3; // This card can be turned
                if (myPile.PackStatus[i + 1] == 2)
                {
                    DeckCard tmpCard = ChooseCard(myPile.PackOrder[i]);
                    DeckCard tmpNextCard = ChooseCard(myPile.PackOrder[i + 1]); // If these cards stack

                    keepGoing = TestCardOrder(ref tmpCard, ref tmpNextCard);
                }
                else
                {
                    keepGoing = false;
                }
                  
                i++;
            }
        }

        /// <summary>
        /// For the three memory-style games, cards are placed again from a fixed origin, so
        /// repeating the call gives the same layout. Every other game is moved by a relative 160 to
        /// the right, so each call adds another 160.
        /// </summary>
        private void WidescreenShift()
        {
            if (GameType == "Memory" || GameType == "Memory Hard" || GameType == "Ace to King")
            {
                if (MemDeck == null)
                    return;

                Vector2 firstPosition;
                
                if (GameType == "Memory Hard")
                {
                    firstPosition = new Vector2(254, 160);
                } // 771 width overall
                else
                {
                    firstPosition = new Vector2(404, 160);
                } // 471 width overall

                // Memory lays out 20 cards and Memory Hard 32; a null entry stops the placement
                // early.
                int cardCount = 20;
                if (GameType == "Memory Hard")
                    cardCount = 32;

                if (GameType == "Memory Hard" || GameType == "Memory")
                {
                    for (int i = 0; i < cardCount; i++)
                    {
                        if (MemDeck[i] == null)
                            break;
                        MemDeck[i].Location = GetMemCardPos(i, firstPosition);
                    }
                }

                // Ace to King places 13 cards with GetA2KCardPos; a null entry returns at once.
                if (GameType == "Ace to King")
                {
                    for (int i = 0; i < 13; i++)
                    {
                        if (MemDeck[i] == null)
                            return;
                        MemDeck[i].Location = GetA2KCardPos(i, firstPosition);
                    }
                }
            }
            else
            {
                // FortyThievesShift sets its piles to absolute positions first, so the 160 shift
                // below lands on top of them. With enableWidescreen set, Stock goes from -35 to
                // 125 and F1Pile from 315 to 475.
                if (GameType == "Forty Thieves" || GameType == "Joker Forty Thieves")
                {
                    FortyThievesShift();
                }
                
                // All piles move by the same 160, which keeps their spacing.
                Position1.Location.X += 160;
                Position2.Location.X += 160;
                Position3.Location.X += 160;
                Position4.Location.X += 160;
                Position5.Location.X += 160;
                Position6.Location.X += 160;
                Position7.Location.X += 160;
                Position8.Location.X += 160;
                Position9.Location.X += 160;
                Position10.Location.X += 160;
                Position11.Location.X += 160;
                Position12.Location.X += 160;
                Position13.Location.X += 160;
                F1Pile.Location.X += 160;
                F2Pile.Location.X += 160;
                F3Pile.Location.X += 160;
                F4Pile.Location.X += 160;
                F5Pile.Location.X += 160;
                F6Pile.Location.X += 160;
                F7Pile.Location.X += 160;
                F8Pile.Location.X += 160;
                Stock.Location.X += 160;
                Waste.Location.X += 160;
                Reserve.Location.X += 160;
                Storage1.Location.X += 160;
                Storage2.Location.X += 160;
                Storage3.Location.X += 160;
                Storage4.Location.X += 160;
                // A WasteSeperator X of 0 is not shifted, so it stays at 0 in both layouts.
                if (WasteSeperator.X != 0)
                    WasteSeperator.X += 160;
            }
        }

        /// <summary>
        /// Undoes the widescreen layout. Memory-style cards are centred from VPW and VPH, using a
        /// layout width of 771 for Memory Hard, 471 otherwise, and a height of 400; the other games
        /// move 160 to the left.
        /// </summary>
        private void StandardscreenShift()
        {
            if (GameType == "Memory" || GameType == "Memory Hard" || GameType == "Ace to King")
            {
                if (MemDeck == null)
                    return;

                Vector2 firstPosition;

                if (GameType == "Memory Hard")
                {
                    // For example, VPW 971 and VPH 600 put the first card of the 471-wide layout
                    // at 250,100.
                    firstPosition = new Vector2((VPW - 771)/2, (VPH - 400)/2);
                }
                else
                {
                    firstPosition = new Vector2((VPW - 471)/2, (VPH - 400)/2);
                }

                int cardCount = 20;
                if (GameType == "Memory Hard")
                    cardCount = 32;
                // Ace to King uses 13 cards; any null entry ends the method.
                if (GameType == "Ace to King") // Only 13 cards there
                    cardCount = 13;

                for (int i = 0; i < cardCount; i++)
                {
                    if (MemDeck[i] == null)
                        return;
                    MemDeck[i].Location = GameType == "Ace to King" ? GetA2KCardPos(i, firstPosition) : GetMemCardPos(i, firstPosition);
                }
            }
            else
            {
                // With enableWidescreen set, FortyThievesShift runs before the 160 shift, so its
                // widescreen positions are then moved left. Otherwise it runs after the shift, so
                // its standard positions stay exactly as it sets them.
                if (enableWidescreen)
                {
                    if (GameType == "Forty Thieves" || GameType == "Joker Forty Thieves")
                    {
                        FortyThievesShift();
                    }
                }

                Position1.Location.X -= 160;
                Position2.Location.X -= 160;
                Position3.Location.X -= 160;
                Position4.Location.X -= 160;
                Position5.Location.X -= 160;
                Position6.Location.X -= 160;
                Position7.Location.X -= 160;
                Position8.Location.X -= 160;
                Position9.Location.X -= 160;
                Position10.Location.X -= 160;
                Position11.Location.X -= 160;
                Position12.Location.X -= 160;
                Position13.Location.X -= 160;
                F1Pile.Location.X -= 160;
                F2Pile.Location.X -= 160;
                F3Pile.Location.X -= 160;
                F4Pile.Location.X -= 160;
                F5Pile.Location.X -= 160;
                F6Pile.Location.X -= 160;
                F7Pile.Location.X -= 160;
                F8Pile.Location.X -= 160;
                Stock.Location.X -= 160;
                Waste.Location.X -= 160;
                Reserve.Location.X -= 160;
                Storage1.Location.X -= 160;
                Storage2.Location.X -= 160;
                Storage3.Location.X -= 160;
                Storage4.Location.X -= 160;
                if (WasteSeperator.X != 0)
                    WasteSeperator.X -= 160;

                if (!enableWidescreen)
                {
                    if (GameType == "Forty Thieves" || GameType == "Joker Forty Thieves")
                    {
                        FortyThievesShift();
                    }
                }
            }
        }

        /// <summary>
        /// Places the Forty Thieves stock, waste, separator and eight foundations at absolute X
        /// positions on TopLineY, with the foundations 85 apart. The shift methods call it before
        /// or after their own 160 shift, which decides whether these positions are moved.
        /// </summary>
        private void FortyThievesShift()
        {
            if (enableWidescreen)
            {
                Stock.Location = new Vector2(-35, TopLineY);
                Waste.Location = new Vector2(50, TopLineY);
                // The widescreen separator X of 1500 is not zero, so the shift methods move it
                // with the rest.
                WasteSeperator = new Vector2(1500, TopLineY);
                F1Pile.Location = new Vector2(315, TopLineY);
                F2Pile.Location = new Vector2(400, TopLineY);
                F3Pile.Location = new Vector2(485, TopLineY);
                F4Pile.Location = new Vector2(570, TopLineY);
                F5Pile.Location = new Vector2(655, TopLineY);
                F6Pile.Location = new Vector2(740, TopLineY);
                F7Pile.Location = new Vector2(825, TopLineY);
                F8Pile.Location = new Vector2(910, TopLineY);
            }
            else
            {
                Stock.Location = new Vector2(60, TopLineY);
                Waste.Location = new Vector2(145, TopLineY);
                WasteSeperator = new Vector2(222, TopLineY);
                F1Pile.Location = new Vector2(230, TopLineY);
                F2Pile.Location = new Vector2(315, TopLineY);
                F3Pile.Location = new Vector2(400, TopLineY);
                F4Pile.Location = new Vector2(485, TopLineY);
                F5Pile.Location = new Vector2(570, TopLineY);
                F6Pile.Location = new Vector2(655, TopLineY);
                F7Pile.Location = new Vector2(740, TopLineY);
                F8Pile.Location = new Vector2(825, TopLineY);
            }
            
        }

        /// <summary>
        /// Lays out Canfield and deals from the front of the stock in a fixed order: one status-3
        /// card to each of four piles, ReserveSize cards to the reserve, then one card to the first
        /// foundation. With ReserveSize 13, that takes 18 cards.
        /// </summary>
        private void CanfieldDeal()
        {
            F1Rule = "FirstDealt";
            Waste.Location = new Vector2(238, TopLineY);
            Stock.Location = new Vector2(150, TopLineY);
            Reserve.Location = new Vector2(150, 180);
            Position1.Location = new Vector2(380, 180);
            Position2.Location = new Vector2(465, 180);
            Position3.Location = new Vector2(550, 180);
            Position4.Location = new Vector2(635, 180);
            F1Pile.Location = new Vector2(380, TopLineY);
            F2Pile.Location = new Vector2(465, TopLineY);
            F3Pile.Location = new Vector2(550, TopLineY);
            F4Pile.Location = new Vector2(635, TopLineY);
            DealCard(ref Position1, 3);
            DealCard(ref Position2, 3);
            DealCard(ref Position3, 3);
            DealCard(ref Position4, 3);
            for (int i = 0; i < ReserveSize; i++)
            {
                DealCard(ref Reserve, 3);
            }

            DealCard(ref F1Pile, 3);
            // The foundation card sets F1Suit and gives all four foundation bases its rank.
            F1Suit = F1Pile.TopCard.Suit;
            F1Base = F1Pile.TopCard.Rank;
            F2Base = F1Pile.TopCard.Rank;
            F3Base = F1Pile.TopCard.Rank;
            F4Base = F1Pile.TopCard.Rank;
            // Sets the first foundation's count to exactly the one dealt card, whatever it held
            // before.
            F1Pile.TotalCards = 1;


            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
        }

        /// <summary>
        /// Deals Stonewall: six piles of six cards, then 16 reserve cards, 36 and 16 making 52.
        /// </summary>
        private void StonewallDeal()
        {
            Reserve.Location = new Vector2(70, 100);
            Position1.Location = new Vector2(265, 180);
            Position2.Location = new Vector2(350, 180);
            Position3.Location = new Vector2(435, 180);
            Position4.Location = new Vector2(520, 180);
            Position5.Location = new Vector2(605, 180);
            Position6.Location = new Vector2(690, 180);
            F1Pile.Location = new Vector2(350, TopLineY);
            F2Pile.Location = new Vector2(435, TopLineY);
            F3Pile.Location = new Vector2(520, TopLineY);
            F4Pile.Location = new Vector2(605, TopLineY);

            // Because DealCard puts each card on top, each pile ends with its status-3 card at
            // index 0. Below it lie statuses 0, 2, 0, 2, 0, from the last round back to the first.
            for (int i = 0; i < 5; i++)
            {
                if (i == 0 || i == 2 || i == 4)
                {
                    DealCard(ref Position1, 0);
                    DealCard(ref Position2, 0);
                    DealCard(ref Position3, 0);
                    DealCard(ref Position4, 0);
                    DealCard(ref Position5, 0);
                    DealCard(ref Position6, 0);
                }
                else
                {
                    DealCard(ref Position1, 2);
                    DealCard(ref Position2, 2);
                    DealCard(ref Position3, 2);
                    DealCard(ref Position4, 2);
                    DealCard(ref Position5, 2);
                    DealCard(ref Position6, 2);
                }
            }

            DealCard(ref Position1, 3);
            DealCard(ref Position2, 3);
            DealCard(ref Position3, 3);
            DealCard(ref Position4, 3);
            DealCard(ref Position5, 3);
            DealCard(ref Position6, 3);

            // After the 36 pile cards, the reserve takes the next 16.
            for (int i = 0; i < 16; i++)
            {
                DealCard(ref Reserve, 3);
            }

            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
        }

        /// <summary>
        /// Deals FreeCell over eight piles: 40 cards in five rounds, then 12 more, so Position1 to
        /// Position4 get seven cards and Position5 to Position8 get six, 52 in all.
        /// </summary>
        private void FreecellDeal()
        {
            Storage1.Location = new Vector2(85, TopLineY);
            Storage2.Location = new Vector2(170, TopLineY);
            Storage3.Location = new Vector2(255, TopLineY);
            Storage4.Location = new Vector2(340, TopLineY);
            Position1.Location = new Vector2(130, 180);
            Position2.Location = new Vector2(215, 180);
            Position3.Location = new Vector2(300, 180);
            Position4.Location = new Vector2(385, 180);
            Position5.Location = new Vector2(470, 180);
            Position6.Location = new Vector2(555, 180);
            Position7.Location = new Vector2(640, 180);
            Position8.Location = new Vector2(725, 180);
            F1Pile.Location = new Vector2(510, TopLineY);
            F2Pile.Location = new Vector2(595, TopLineY);
            F3Pile.Location = new Vector2(680, TopLineY);
            F4Pile.Location = new Vector2(765, TopLineY);
            for (int i = 0; i < 5; i++)
            {
                DealCard(ref Position1, 2);
                DealCard(ref Position2, 2);
                DealCard(ref Position3, 2);
                DealCard(ref Position4, 2);
                DealCard(ref Position5, 2);
                DealCard(ref Position6, 2);
                DealCard(ref Position7, 2);
                DealCard(ref Position8, 2);
            }

            // The last card each pile receives has status 3 and sits at index 0 above status-2
            // cards; piles 5 to 8 finish one card before piles 1 to 4.
            DealCard(ref Position1, 2);
            DealCard(ref Position2, 2);
            DealCard(ref Position3, 2);
            DealCard(ref Position4, 2);
            DealCard(ref Position5, 3);
            DealCard(ref Position6, 3);
            DealCard(ref Position7, 3);
            DealCard(ref Position8, 3);
            DealCard(ref Position1, 3);
            DealCard(ref Position2, 3);
            DealCard(ref Position3, 3);
            DealCard(ref Position4, 3);
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);
            SetBaseCard(ref Position8, false);
            // Each pile's walk marks further cards below the top with status 3 where they already
            // stack under StackingRule. For example, a 5 of Clubs on a 6 of Hearts under
            // OrderOppColour gets the 6 marked too.
            UpdatePileStatus(ref Position1);
            UpdatePileStatus(ref Position2);
            UpdatePileStatus(ref Position3);
            UpdatePileStatus(ref Position4);
            UpdatePileStatus(ref Position5);
            UpdatePileStatus(ref Position6);
            UpdatePileStatus(ref Position7);
            UpdatePileStatus(ref Position8);
        }
    }
}
