/*
 * Sets up the opening layout for each solitaire variant the game offers: one method per variant
 * places every pile the variant uses on screen and then deals that variant's starting tableau.
 * Each method follows the same order. It first assigns pile Locations, then calls DealCard once
 * per card, then calls SetBaseCard on each tableau pile, and in some variants UpdatePileStatus
 * after that. Piles are fields of Game1 passed by ref, so anything DealCard, SetBaseCard or
 * UpdatePileStatus assigns to the parameter lands directly on the shared field that drawing and
 * move code read later. In every method the last card dealt to a tableau pile is dealt with 3, and
 * the cards before it with 0 or 2.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace WinSolitaire
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// DEALING
        /// </summary>
        private void BoardDeal()
        {
            //Set the location of each pile on the board.
            F1Pile.Location = new Vector2(310, TopLineY);
            // The four foundations sit on the top row at the same x as Position4 to Position7, 85
            // pixels apart, matching the tableau column step.
            F2Pile.Location = new Vector2(395, TopLineY);
            F3Pile.Location = new Vector2(480, TopLineY);
            F4Pile.Location = new Vector2(565, TopLineY);
            // Tableau columns start at x 55 and step by 85, so Position10 lands at 55 + 9 * 85 =
            // 820; all share y 180, just below the top row.
            Position1.Location = new Vector2(55, 180);
            Position2.Location = new Vector2(140, 180);
            Position3.Location = new Vector2(225, 180);
            Position4.Location = new Vector2(310, 180);
            Position5.Location = new Vector2(395, 180);
            Position6.Location = new Vector2(480, 180);
            Position7.Location = new Vector2(565, 180);
            Position8.Location = new Vector2(650, 180);
            Position9.Location = new Vector2(735, 180);
            Position10.Location = new Vector2(820, 180);

            //This loop will run 4 times, dealing one card onto each position every time.
            for (int i = 0; i < 4; i++)
            {
                // Four passes over all ten columns deal 40 cards, four per pile, every one with 2.
                DealCard(ref Position1, 2);
                DealCard(ref Position2, 2);
                DealCard(ref Position3, 2);
                DealCard(ref Position4, 2);
                DealCard(ref Position5, 2);
                DealCard(ref Position6, 2);
                DealCard(ref Position7, 2);
                DealCard(ref Position8, 2);
                DealCard(ref Position9, 2);
                DealCard(ref Position10, 2); ;
            }
            // Twelve more cards finish the deal: Position1 and Position2 get a fifth card with 2,
            // then each of the ten piles gets its final card with 3, Position1 and Position2
            // coming last. Those two end with six cards, the rest with five, 52 in total.
            DealCard(ref Position1, 2);
            DealCard(ref Position2, 2);
            DealCard(ref Position3, 3);
            DealCard(ref Position4, 3);
            DealCard(ref Position5, 3);
            DealCard(ref Position6, 3);
            DealCard(ref Position7, 3);
            DealCard(ref Position8, 3);
            DealCard(ref Position9, 3);
            DealCard(ref Position10, 3);
            DealCard(ref Position1, 3);
            DealCard(ref Position2, 3);

            // Runs only after every DealCard call above, so each pile already holds its complete
            // deal when its base card is set.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);
            SetBaseCard(ref Position8, false);
            SetBaseCard(ref Position9, false);
            SetBaseCard(ref Position10, false);

            // Pile status is refreshed last, after both dealing and base cards are settled; only
            // this method, MariaDeal and WhiteheadDeal make this call.
            UpdatePileStatus(ref Position1);
            UpdatePileStatus(ref Position2);
            UpdatePileStatus(ref Position3);
            UpdatePileStatus(ref Position4);
            UpdatePileStatus(ref Position5);
            UpdatePileStatus(ref Position6);
            UpdatePileStatus(ref Position7);
            UpdatePileStatus(ref Position8);
            UpdatePileStatus(ref Position9);
            UpdatePileStatus(ref Position10);
        }
       

        /// <summary>
        /// Lays out a top row with stock, waste and eight foundations, three storage piles at the
        /// bottom right, and ten tableau columns dealt as a staircase.
        /// </summary>
        private void BatsfordDeal()
        {
            //Set the location of each pile on the board.
            Stock.Location = new Vector2(60, TopLineY);//Stock
            Waste.Location = new Vector2(135, TopLineY);//Waste
            // WasteSeperator is a plain Vector2 field assigned directly rather than a pile
            // Location; it sits just right of the waste at x 212.
            WasteSeperator = new Vector2(212, TopLineY);//Waste Seperator
            // The three storage piles share y 580 and reuse the x values of Position8 to
            // Position10 (655, 740, 825), so they line up under those columns.
            Storage1.Location = new Vector2(655, 580);//Storage1
            Storage2.Location = new Vector2(740, 580);//Storage2
            Storage3.Location = new Vector2(825, 580);//Storage3
            // Foundations run from x 230 to 825 in steps of 85, matching Position3 through
            // Position10 column by column.
            F1Pile.Location = new Vector2(230, TopLineY);
            F2Pile.Location = new Vector2(315, TopLineY);
            F3Pile.Location = new Vector2(400, TopLineY);
            F4Pile.Location = new Vector2(485, TopLineY);
            F5Pile.Location = new Vector2(570, TopLineY);
            F6Pile.Location = new Vector2(655, TopLineY);
            F7Pile.Location = new Vector2(740, TopLineY);
            F8Pile.Location = new Vector2(825, TopLineY);
            Position1.Location = new Vector2(60, 180);//60, 180
            Position2.Location = new Vector2(145, 180);//145, 180
            Position3.Location = new Vector2(230, 180);//230, 180
            Position4.Location = new Vector2(315, 180);//315, 180
            Position5.Location = new Vector2(400, 180);//400, 180
            Position6.Location = new Vector2(485, 180);//485, 180
            Position7.Location = new Vector2(570, 180);//570, 180
            Position8.Location = new Vector2(655, 180);//655, 180
            Position9.Location = new Vector2(740, 180);//740, 180
            Position10.Location = new Vector2(825, 180);//825, 180
            // Each row deals to one fewer pile than the row before: the first row covers Position1
            // to Position10, and the pile at the right end of a row receives its last card, dealt
            // with 3. Rows of 10, 9, ... 1 cards give 55 in all, Position1 ending with ten cards
            // and Position10 with one.
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            DealCard(ref Position7, 0);
            DealCard(ref Position8, 0);
            DealCard(ref Position9, 0);
            DealCard(ref Position10, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            DealCard(ref Position7, 0);
            DealCard(ref Position8, 0);
            // Position9 is finished here with its second card; from this row on the rightmost pile
            // drops out of the deal.
            DealCard(ref Position9, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            DealCard(ref Position7, 0);
            DealCard(ref Position8, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            DealCard(ref Position7, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 3);
            // The single-card final row completes Position1, which is the only pile dealt a card
            // in all ten rows.
            DealCard(ref Position1, 3);
            // Base cards are set only once all 55 cards are placed.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);
            SetBaseCard(ref Position8, false);
            SetBaseCard(ref Position9, false);
            SetBaseCard(ref Position10, false);
        }

        /// <summary>
        /// Deals ten tableau columns with a stock on the left of the top row and eight foundations
        /// to its right.
        /// </summary>
        private void SpiderDeal()
        {
            //Set the location of each pile on the board.
            Stock.Location = new Vector2(50, TopLineY);//Stock
            // Foundations span x 220 to 815 in 85-pixel steps, lining up with Position3 through
            // Position10.
            F1Pile.Location = new Vector2(220, TopLineY);
            F2Pile.Location = new Vector2(305, TopLineY);
            F3Pile.Location = new Vector2(390, TopLineY);
            F4Pile.Location = new Vector2(475, TopLineY);
            F5Pile.Location = new Vector2(560, TopLineY);
            F6Pile.Location = new Vector2(645, TopLineY);
            F7Pile.Location = new Vector2(730, TopLineY);
            F8Pile.Location = new Vector2(815, TopLineY);
            Position1.Location = new Vector2(50, 180);
            Position2.Location = new Vector2(135, 180);
            Position3.Location = new Vector2(220, 180);
            Position4.Location = new Vector2(305, 180);
            Position5.Location = new Vector2(390, 180);
            Position6.Location = new Vector2(475, 180);
            Position7.Location = new Vector2(560, 180);
            Position8.Location = new Vector2(645, 180);
            Position9.Location = new Vector2(730, 180);
            Position10.Location = new Vector2(815, 180);

            // Three full rounds put 30 cards down, three per column, all with 0.
            for (int i = 0; i < 3; i++)
            {
                DealCard(ref Position1, 0);
                DealCard(ref Position2, 0);
                DealCard(ref Position3, 0);
                DealCard(ref Position4, 0);
                DealCard(ref Position5, 0);
                DealCard(ref Position6, 0);
                DealCard(ref Position7, 0);
                DealCard(ref Position8, 0);
                DealCard(ref Position9, 0);
                DealCard(ref Position10, 0); ;
            }
            // The fourth card goes to Position1 to Position4 with 0, but to Position5 to
            // Position10 with 3, since those six piles stop at four cards. Position1 to Position4
            // then get a fifth card with 3, for 20 + 24 = 44 cards in the tableau.
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 3);
            DealCard(ref Position6, 3);
            DealCard(ref Position7, 3);
            DealCard(ref Position8, 3);
            DealCard(ref Position9, 3);
            DealCard(ref Position10, 3);
            DealCard(ref Position1, 3);
            DealCard(ref Position2, 3);
            DealCard(ref Position3, 3);
            DealCard(ref Position4, 3);

            // Set after dealing, so each pile's base reflects its final four or five cards.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);
            SetBaseCard(ref Position8, false);
            SetBaseCard(ref Position9, false);
            SetBaseCard(ref Position10, false);
        }

        /// <summary>
        /// Deals eight columns in a symmetric pyramid: the outer pair gets one card each, the next
        /// pair three, the next five and the middle pair seven, 32 cards in all.
        /// </summary>
        private void LegionDeal()
        {
            //Set the location of each pile on the board.
            Waste.Location = new Vector2(235, TopLineY);//Waste
            Stock.Location = new Vector2(150, TopLineY);//Stock
            F1Pile.Location = new Vector2(490, TopLineY);
            F2Pile.Location = new Vector2(575, TopLineY);
            F3Pile.Location = new Vector2(660, TopLineY);
            F4Pile.Location = new Vector2(745, TopLineY);

            Position1.Location = new Vector2(150, 180);
            Position2.Location = new Vector2(235, 180);
            Position3.Location = new Vector2(320, 180);
            Position4.Location = new Vector2(405, 180);
            Position5.Location = new Vector2(490, 180);
            Position6.Location = new Vector2(575, 180);
            Position7.Location = new Vector2(660, 180);
            Position8.Location = new Vector2(745, 180);

            // Each row works inward from both ends. The two outermost piles still open receive
            // their final card with 3, and the piles between them receive a card with 2 in one row
            // and 0 in the next.
            DealCard(ref Position1, 3);
            DealCard(ref Position2, 2);
            DealCard(ref Position3, 2);
            DealCard(ref Position4, 2);
            DealCard(ref Position5, 2);
            DealCard(ref Position6, 2);
            DealCard(ref Position7, 2);
            DealCard(ref Position8, 3);
            // Position1 and Position8 are finished, so this row covers only Position2 to
            // Position7, each card with 0.
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            DealCard(ref Position7, 0);
            // Position2 and Position7 take their third and final card here; Position3 to Position6
            // continue with 2.
            DealCard(ref Position2, 3);
            DealCard(ref Position3, 2);
            DealCard(ref Position4, 2);
            DealCard(ref Position5, 2);
            DealCard(ref Position6, 2);
            DealCard(ref Position7, 3);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            // Position3 and Position6 end at five cards; Position4 and Position5 carry on to
            // seven.
            DealCard(ref Position3, 3);
            DealCard(ref Position4, 2);
            DealCard(ref Position5, 2);
            DealCard(ref Position6, 3);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            // The two middle piles close the pyramid with their seventh card, dealt with 3.
            DealCard(ref Position4, 3);
            DealCard(ref Position5, 3);

            // Every one of the eight tableau piles gets its base card set after the pyramid is
            // complete.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);
            SetBaseCard(ref Position8, false);
        }

        /// <summary>
        /// Deals nine equal columns of five cards beside a stock, waste and eight foundations on
        /// the top row.
        /// </summary>
        private void MariaDeal()
        {

            //Set the location of each pile on the board.
            Stock.Location = new Vector2(60, TopLineY);//Stock
            Waste.Location = new Vector2(135, TopLineY);//Waste
            // Like BatsfordDeal, this sets the waste separator vector directly at x 212, to the
            // right of the waste at 135.
            WasteSeperator = new Vector2(212, TopLineY);//Waste Seperator
            F1Pile.Location = new Vector2(220, TopLineY);
            F2Pile.Location = new Vector2(305, TopLineY);
            F3Pile.Location = new Vector2(390, TopLineY);
            F4Pile.Location = new Vector2(475, TopLineY);
            F5Pile.Location = new Vector2(560, TopLineY);
            F6Pile.Location = new Vector2(645, TopLineY);
            F7Pile.Location = new Vector2(730, TopLineY);
            F8Pile.Location = new Vector2(815, TopLineY);

            // The tableau starts at x 135, under the waste rather than the stock, and Position2 to
            // Position9 share x with F1 to F8.
            Position1.Location = new Vector2(135, 180);
            Position2.Location = new Vector2(220, 180);
            Position3.Location = new Vector2(305, 180);
            Position4.Location = new Vector2(390, 180);
            Position5.Location = new Vector2(475, 180);
            Position6.Location = new Vector2(560, 180);
            Position7.Location = new Vector2(645, 180);
            Position8.Location = new Vector2(730, 180);
            Position9.Location = new Vector2(815, 180);


            // Four rounds of nine cards, each with 2, put 36 cards down before any pile is closed.
            for (int i = 0; i < 4; i++)
            {
                DealCard(ref Position1, 2);
                DealCard(ref Position2, 2);
                DealCard(ref Position3, 2);
                DealCard(ref Position4, 2);
                DealCard(ref Position5, 2);
                DealCard(ref Position6, 2);
                DealCard(ref Position7, 2);
                DealCard(ref Position8, 2);
                DealCard(ref Position9, 2);
            }
            // One more card per pile, each with 3, brings every column to five cards and the
            // tableau to 45.
            DealCard(ref Position1, 3);
            DealCard(ref Position2, 3);
            DealCard(ref Position3, 3);
            DealCard(ref Position4, 3);
            DealCard(ref Position5, 3);
            DealCard(ref Position6, 3);
            DealCard(ref Position7, 3);
            DealCard(ref Position8, 3);
            DealCard(ref Position9, 3);
            // Base cards are set after the full deal, then UpdatePileStatus runs for all nine
            // piles.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);
            SetBaseCard(ref Position8, false);
            SetBaseCard(ref Position9, false);

            UpdatePileStatus(ref Position1);
            UpdatePileStatus(ref Position2);
            UpdatePileStatus(ref Position3);
            UpdatePileStatus(ref Position4);
            UpdatePileStatus(ref Position5);
            UpdatePileStatus(ref Position6);
            UpdatePileStatus(ref Position7);
            UpdatePileStatus(ref Position8);
            UpdatePileStatus(ref Position9);
        }

        /// <summary>
        /// Deals seven columns as a staircase from seven cards on Position1 down to one on
        /// Position7, 28 cards in all.
        /// </summary>
        private void KlondikeDeal()
        {
            //Set the location of each pile on the board.
            Waste.Location = new Vector2(150, TopLineY);//Waste
            Stock.Location = new Vector2(60, TopLineY);//Stock
            // Columns here are 90 pixels apart instead of 85; the foundations at 420 to 690 sit
            // over Position4 to Position7, and the waste at 150 sits over Position1.
            F1Pile.Location = new Vector2(420, TopLineY);
            F2Pile.Location = new Vector2(510, TopLineY);
            F3Pile.Location = new Vector2(600, TopLineY);
            F4Pile.Location = new Vector2(690, TopLineY);
            Position1.Location = new Vector2(150, 180);
            Position2.Location = new Vector2(240, 180);
            Position3.Location = new Vector2(330, 180);
            Position4.Location = new Vector2(420, 180);
            Position5.Location = new Vector2(510, 180);
            Position6.Location = new Vector2(600, 180);
            Position7.Location = new Vector2(690, 180);

            // Each row starts at Position1 and stops one pile earlier than the last. The rightmost
            // pile in a row takes its final card with 3, so Position7 finishes first with a single
            // card.
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            DealCard(ref Position7, 3);

            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 3);

            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 3);

            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 3);

            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 3);

            DealCard(ref Position1, 0);
            DealCard(ref Position2, 3);

            // Position1 is the only pile dealt into in all seven rows, so it ends with seven
            // cards.
            DealCard(ref Position1, 3);

            // SetBaseCard runs for Position1 through Position8 here, after all the DealCard calls
            // above.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);
            SetBaseCard(ref Position8, false);
        }

        /// <summary>
        /// Deals nine columns as a staircase of 45 cards and puts seven more on a reserve pile near
        /// the bottom, 52 cards in all.
        /// </summary>
        private void KingAlbertDeal()
        {
            //Set the location of each pile on the board.
            Reserve.Location = new Vector2(545, 590);
            F1Pile.Location = new Vector2(375, TopLineY);
            F2Pile.Location = new Vector2(460, TopLineY);
            F3Pile.Location = new Vector2(545, TopLineY);
            F4Pile.Location = new Vector2(630, TopLineY);
            Position1.Location = new Vector2(120, 180);
            Position2.Location = new Vector2(205, 180);
            Position3.Location = new Vector2(290, 180);
            Position4.Location = new Vector2(375, 180);
            Position5.Location = new Vector2(460, 180);
            Position6.Location = new Vector2(545, 180);
            Position7.Location = new Vector2(630, 180);
            Position8.Location = new Vector2(715, 180);
            Position9.Location = new Vector2(800, 180);

            // Each row reaches one pile fewer than the last: Position9 gets one card, Position8
            // two, down to Position1 with nine, and each pile's last card is dealt with 3.
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            DealCard(ref Position7, 0);
            DealCard(ref Position8, 0);
            DealCard(ref Position9, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            DealCard(ref Position7, 0);
            DealCard(ref Position8, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 0);
            DealCard(ref Position7, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 0);
            DealCard(ref Position6, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 0);
            DealCard(ref Position5, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 0);
            DealCard(ref Position4, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 0);
            DealCard(ref Position3, 3);
            DealCard(ref Position1, 0);
            DealCard(ref Position2, 3);
            DealCard(ref Position1, 3);

            // Seven passes add seven cards to the reserve, each with 3, unlike the tableau where
            // only the last card of a pile uses 3.
            for (int i = 0; i < 7; i++)
            {
                DealCard(ref Reserve, 3);
            }

            // Base cards are set only for the nine tableau piles and not for the reserve.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);
            SetBaseCard(ref Position8, false);
            SetBaseCard(ref Position9, false);
        }

        /// <summary>
        /// Deals seven columns of three cards each, 21 cards, with stock and waste on the top left
        /// and four foundations on the right.
        /// </summary>
        private void EasthavenDeal()
        {
            //Set the location of each pile on the board.
            Waste.Location = new Vector2(116, TopLineY);//Waste
            Stock.Location = new Vector2(150, TopLineY);//Stock
            F1Pile.Location = new Vector2(420, TopLineY);
            F2Pile.Location = new Vector2(510, TopLineY);
            F3Pile.Location = new Vector2(600, TopLineY);
            F4Pile.Location = new Vector2(690, TopLineY);
            Position1.Location = new Vector2(150, 180);
            Position2.Location = new Vector2(240, 180);
            Position3.Location = new Vector2(330, 180);
            Position4.Location = new Vector2(420, 180);
            Position5.Location = new Vector2(510, 180);
            Position6.Location = new Vector2(600, 180);
            Position7.Location = new Vector2(690, 180);

            // Two full rounds give each column two cards dealt with 0.
            for (int i = 0; i < 2; i++)
            {
                DealCard(ref Position1, 0);
                DealCard(ref Position2, 0);
                DealCard(ref Position3, 0);
                DealCard(ref Position4, 0);
                DealCard(ref Position5, 0);
                DealCard(ref Position6, 0);
                DealCard(ref Position7, 0);
            }
            // Each column's third and last card is dealt with 3, closing all seven piles at once.
            DealCard(ref Position1, 3);
            DealCard(ref Position2, 3);
            DealCard(ref Position3, 3);
            DealCard(ref Position4, 3);
            DealCard(ref Position5, 3);
            DealCard(ref Position6, 3);
            DealCard(ref Position7, 3);

            // Base cards are set once all 21 tableau cards are down.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);
        }

        /// <summary>
        /// Deals the same seven-column staircase as KlondikeDeal, 7 down to 1 cards, but every card
        /// before a pile's last is dealt with 2 instead of 0.
        /// </summary>
        private void WhiteheadDeal()
        {
            //Set the location of each pile on the board.
            Waste.Location = new Vector2(240, TopLineY);//Waste
            Stock.Location = new Vector2(150, TopLineY);//Stock
            F1Pile.Location = new Vector2(420, TopLineY);
            F2Pile.Location = new Vector2(510, TopLineY);
            F3Pile.Location = new Vector2(600, TopLineY);
            F4Pile.Location = new Vector2(690, TopLineY);
            Position1.Location = new Vector2(150, 180);
            Position2.Location = new Vector2(240, 180);
            Position3.Location = new Vector2(330, 180);
            Position4.Location = new Vector2(420, 180);
            Position5.Location = new Vector2(510, 180);
            Position6.Location = new Vector2(600, 180);
            Position7.Location = new Vector2(690, 180);

            // Rows shrink from seven piles to one, and each row's rightmost pile takes its final
            // card with 3, so Position7 ends with one card and Position1 with seven.
            DealCard(ref Position1, 2);
            DealCard(ref Position2, 2);
            DealCard(ref Position3, 2);
            DealCard(ref Position4, 2);
            DealCard(ref Position5, 2);
            DealCard(ref Position6, 2);
            DealCard(ref Position7, 3);

            DealCard(ref Position1, 2);
            DealCard(ref Position2, 2);
            DealCard(ref Position3, 2);
            DealCard(ref Position4, 2);
            DealCard(ref Position5, 2);
            DealCard(ref Position6, 3);

            DealCard(ref Position1, 2);
            DealCard(ref Position2, 2);
            DealCard(ref Position3, 2);
            DealCard(ref Position4, 2);
            DealCard(ref Position5, 3);

            DealCard(ref Position1, 2);
            DealCard(ref Position2, 2);
            DealCard(ref Position3, 2);
            DealCard(ref Position4, 3);

            DealCard(ref Position1, 2);
            DealCard(ref Position2, 2);
            DealCard(ref Position3, 3);

            // The last two rows combine here: Position2 closes at six cards, and then Position1
            // closes at seven.
            DealCard(ref Position1, 2);
            DealCard(ref Position2, 3);
            DealCard(ref Position1, 3);

            // Base cards are set after the full 28-card deal, followed by UpdatePileStatus on each
            // pile.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
            SetBaseCard(ref Position5, false);
            SetBaseCard(ref Position6, false);
            SetBaseCard(ref Position7, false);

            UpdatePileStatus(ref Position1);
            UpdatePileStatus(ref Position2);
            UpdatePileStatus(ref Position3);
            UpdatePileStatus(ref Position4);
            UpdatePileStatus(ref Position5);
            UpdatePileStatus(ref Position6);
            UpdatePileStatus(ref Position7);
        }

        /// <summary>
        /// Uses a vertical layout: four foundations stacked in one column at x 520 and four tableau
        /// piles in another at x 260, 116 pixels apart on the y axis.
        /// </summary>
        private void OsmosisDeal()
        {
            //Set the location of each pile on the board.
            Waste.Location = new Vector2(150, TopLineY);//Waste
            Stock.Location = new Vector2(60, TopLineY);//Stock
            F1Pile.Location = new Vector2(520, 116);
            F2Pile.Location = new Vector2(520, 232);
            F3Pile.Location = new Vector2(520, 348);
            F4Pile.Location = new Vector2(520, 464);
            Position1.Location = new Vector2(260, 116);
            Position2.Location = new Vector2(260, 232);
            Position3.Location = new Vector2(260, 348);
            Position4.Location = new Vector2(260, 464);
            // The first card dealt goes straight to F1Pile with 3, before any tableau card, and it
            // is what fixes the foundation bases below.
            DealCard(ref F1Pile, 3);

            //Set the bases and have the bases match the exact suit and ordinal of the first card dealt.
            F1Suit = F1Pile.TopCard.Suit;
            F1Base = F1Pile.TopCard.Rank;
            F2Base = F1Pile.TopCard.Rank;
            F3Base = F1Pile.TopCard.Rank;
            F4Base = F1Pile.TopCard.Rank;
            // TotalCards is set by hand to 1, so after the call above F1Pile reports exactly the
            // one card now on it.
            F1Pile.TotalCards = 1;
            // coveredStatus stays 0 for any GameType except "Peek", which deals the first three
            // cards of each tableau pile with 2 instead.
            int coveredStatus = 0;
            if (GameType == "Peek")
            {
                coveredStatus = 2;
            }

            // Each tableau pile gets 3 cards with coveredStatus and a fourth with 3, so 16 cards in
            // all go to the tableau.
            for (int i = 0; i < 3; i++)
            {
                // Cards go around the four tableau piles in turn, so one pass gives each pile one
                // card.
                DealCard(ref Position1, coveredStatus);
                DealCard(ref Position2, coveredStatus);
                DealCard(ref Position3, coveredStatus);
                DealCard(ref Position4, coveredStatus);
            }
            // The fourth card of each pile is dealt with 3 whatever the GameType, so the game type
            // changes only the three cards beneath it.
            DealCard(ref Position1, 3);
            DealCard(ref Position2, 3);
            DealCard(ref Position3, 3);
            DealCard(ref Position4, 3);
            // Base cards are set for the four tableau piles only after all their cards are dealt;
            // no other foundation is dealt to or given a base card here.
            SetBaseCard(ref Position1, false);
            SetBaseCard(ref Position2, false);
            SetBaseCard(ref Position3, false);
            SetBaseCard(ref Position4, false);
        }
    }
}
