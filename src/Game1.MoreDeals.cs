/*
 * Sets up the opening layout for six solitaire deals and can shift the whole board vertically.
 * Each deal method first places its piles at absolute screen coordinates. It then hands cards to
 * the tableau piles through DealCard, passing a status value with every card, and finally runs
 * SetBaseCard on each tableau pile; the first four deals also run UpdatePileStatus.
 * BeleagueredCastleDeal also puts the four aces straight onto the foundations instead of dealing
 * them. YShifting adds YShift to positions that have already been set, so it has to run after a
 * deal, and each further call adds the offset again.
 */
using Microsoft.Xna.Framework;

namespace WinSolitaire {
public partial class Game1 : Microsoft.Xna.Framework.Game {

                /// <summary>
                /// Deals 50 cards across ten tableau piles. Four rounds give each pile one card
                /// with status 2, and a fifth round gives each pile one card with status 3, so
                /// Position1 to Position10 each end with five cards and their last card dealt with
                /// 3.
                /// </summary>
                private void FortyThievesDeal() {
                    // Top row, left to right: Stock, Waste, a separator point at x 212, then the
                    // eight foundations 85 apart from x 230 to 825.
                    Stock.Location = new Vector2(60, TopLineY);
                    Waste.Location = new Vector2(135, TopLineY);
                    WasteSeperator = new Vector2(212, TopLineY);
                    F1Pile.Location = new Vector2(230, TopLineY);
                    F2Pile.Location = new Vector2(315, TopLineY);
                    F3Pile.Location = new Vector2(400, TopLineY);
                    F4Pile.Location = new Vector2(485, TopLineY);
                    F5Pile.Location = new Vector2(570, TopLineY);
                    F6Pile.Location = new Vector2(655, TopLineY);
                    F7Pile.Location = new Vector2(740, TopLineY);
                    F8Pile.Location = new Vector2(825, TopLineY);
                    // Tableau columns are also 85 apart, from x 60 to 825, so F1Pile to F8Pile sit
                    // directly above Position3 to Position10.
                    Position1.Location = new Vector2(60, 180);
                    Position2.Location = new Vector2(145, 180);
                    Position3.Location = new Vector2(230, 180);
                    Position4.Location = new Vector2(315, 180);
                    Position5.Location = new Vector2(400, 180);
                    Position6.Location = new Vector2(485, 180);
                    Position7.Location = new Vector2(570, 180);
                    Position8.Location = new Vector2(655, 180);
                    Position9.Location = new Vector2(740, 180);
                    Position10.Location = new Vector2(825, 180);
                    // Each round gives every pile one card before the next round starts, so all
                    // piles grow evenly rather than one pile being filled at a time.
                    for (var i = 0; i < 4; i++) {
                        DealCard(ref Position1, 2);
                        DealCard(ref Position2, 2);
                        DealCard(ref Position3, 2);
                        DealCard(ref Position4, 2);
                        DealCard(ref Position5, 2);
                        DealCard(ref Position6, 2);
                        DealCard(ref Position7, 2);
                        DealCard(ref Position8, 2);
                        DealCard(ref Position9, 2);
                        DealCard(ref Position10, 2);
                    }
                    // Final round: only this fifth card on each pile is dealt with 3.
                    DealCard(ref Position1, 3);
                    DealCard(ref Position2, 3);
                    DealCard(ref Position3, 3);
                    DealCard(ref Position4, 3);
                    DealCard(ref Position5, 3);
                    DealCard(ref Position6, 3);
                    DealCard(ref Position7, 3);
                    DealCard(ref Position8, 3);
                    DealCard(ref Position9, 3);
                    DealCard(ref Position10, 3);
                    // SetBaseCard runs only after all dealing is done, so it sees each pile's
                    // final contents; every call to it in this file passes false.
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
                    // UpdatePileStatus comes after SetBaseCard for each pile, the same order used
                    // by the other deals that call both.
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
                /// Deals 48 cards to eight tableau piles in six rounds, with status 2 for the first
                /// five rounds and 3 for the sixth, so each pile holds six cards. The four aces are
                /// then placed on the foundations by hand.
                /// </summary>
                private void BeleagueredCastleDeal() {
                    // Foundations form a vertical column at x 460, 120 pixels apart from y 140 to
                    // 500, between the two columns of tableau piles.
                    F1Pile.Location = new Vector2(460, 140);
                    F2Pile.Location = new Vector2(460, 260);
                    F3Pile.Location = new Vector2(460, 380);
                    F4Pile.Location = new Vector2(460, 500);
                    // Position1 to Position4 form the left column at x 80 and Position5 to
                    // Position8 the right column at x 580, each row level with one foundation.
                    Position1.Location = new Vector2(80, 140);
                    Position2.Location = new Vector2(80, 260);
                    Position3.Location = new Vector2(80, 380);
                    Position4.Location = new Vector2(80, 500);
                    Position5.Location = new Vector2(580, 140);
                    Position6.Location = new Vector2(580, 260);
                    Position7.Location = new Vector2(580, 380);
                    Position8.Location = new Vector2(580, 500);
                    var dealStatus = 2;
                    for (var i = 0; i < 6; i++) {
                        // Because the check sits at the top of the loop, all eight piles take 3 in
                        // the last round (i == 5), and each pile's sixth card is its only card
                        // dealt with 3.
                        if (i == 5) {
                            dealStatus = 3;
                        }
                        DealCard(ref Position1, dealStatus);
                        DealCard(ref Position2, dealStatus);
                        DealCard(ref Position3, dealStatus);
                        DealCard(ref Position4, dealStatus);
                        DealCard(ref Position5, dealStatus);
                        DealCard(ref Position6, dealStatus);
                        DealCard(ref Position7, dealStatus);
                        DealCard(ref Position8, dealStatus);
                    }
                    // Each foundation is seeded with one ace in four steps: TotalCards is set to
                    // 1, the suit string is recorded, TopCard is taken from ChooseCard by card
                    // name, and the same name is stored as the first entry of PackOrder. These
                    // fields describe the same card, so changing one without the others would
                    // leave the count, top card and order of that foundation out of step.
                    F1Pile.TotalCards = 1;
                    F1Suit = "Spades";
                    F1Pile.TopCard = ChooseCard("AceS");
                    F1Pile.PackOrder[0] = "AceS";
                    F2Pile.TotalCards = 1;
                    F2Suit = "Hearts";
                    F2Pile.TopCard = ChooseCard("AceH");
                    F2Pile.PackOrder[0] = "AceH";
                    F3Pile.TotalCards = 1;
                    F3Suit = "Clubs";
                    F3Pile.TopCard = ChooseCard("AceC");
                    F3Pile.PackOrder[0] = "AceC";
                    F4Pile.TotalCards = 1;
                    F4Suit = "Diamonds";
                    F4Pile.TopCard = ChooseCard("AceD");
                    F4Pile.PackOrder[0] = "AceD";
                    SetBaseCard(ref Position1, false);
                    SetBaseCard(ref Position2, false);
                    SetBaseCard(ref Position3, false);
                    SetBaseCard(ref Position4, false);
                    SetBaseCard(ref Position5, false);
                    SetBaseCard(ref Position6, false);
                    SetBaseCard(ref Position7, false);
                    SetBaseCard(ref Position8, false);
                    UpdatePileStatus(ref Position1);
                    UpdatePileStatus(ref Position2);
                    UpdatePileStatus(ref Position3);
                    UpdatePileStatus(ref Position4);
                    UpdatePileStatus(ref Position5);
                    UpdatePileStatus(ref Position6);
                    UpdatePileStatus(ref Position7);
                    UpdatePileStatus(ref Position8);
                }

                /// <summary>
                /// Uses the same layout as BeleagueredCastleDeal, but no foundation is seeded. All
                /// 52 DealCard calls go to the tableau: seven cards to each of Position1 to
                /// Position4 and six to each of Position5 to Position8.
                /// </summary>
                private void StreetsAndAlleysDeal() {
                    F1Pile.Location = new Vector2(460, 140);
                    F2Pile.Location = new Vector2(460, 260);
                    F3Pile.Location = new Vector2(460, 380);
                    F4Pile.Location = new Vector2(460, 500);
                    Position1.Location = new Vector2(80, 140);
                    Position2.Location = new Vector2(80, 260);
                    Position3.Location = new Vector2(80, 380);
                    Position4.Location = new Vector2(80, 500);
                    Position5.Location = new Vector2(580, 140);
                    Position6.Location = new Vector2(580, 260);
                    Position7.Location = new Vector2(580, 380);
                    Position8.Location = new Vector2(580, 500);
                    // Trace: rounds 0 to 4 deal with 2 to all eight piles. In round 5 the first
                    // four piles take their sixth card with 2, and the last four take their sixth
                    // card with 3.
                    var dealStatus = 2;
                    for (var i = 0; i < 6; i++) {
                        DealCard(ref Position1, dealStatus);
                        DealCard(ref Position2, dealStatus);
                        DealCard(ref Position3, dealStatus);
                        DealCard(ref Position4, dealStatus);
                        // dealStatus is switched to 3 partway through the last round. In round 5,
                        // Position1 to Position4 still take 2, and only Position5 to Position8
                        // take 3. The first four piles get their 3 card from the extra deals after
                        // the loop. Moving this check to the top of the loop would give the first
                        // four piles two 3 cards each.
                        if (i == 5) {
                            dealStatus = 3;
                        }
                        DealCard(ref Position5, dealStatus);
                        DealCard(ref Position6, dealStatus);
                        DealCard(ref Position7, dealStatus);
                        DealCard(ref Position8, dealStatus);
                    }
                    // Seventh card for each of the first four piles, dealt with 3, so every pile
                    // ends on exactly one card dealt with 3.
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
                    UpdatePileStatus(ref Position1);
                    UpdatePileStatus(ref Position2);
                    UpdatePileStatus(ref Position3);
                    UpdatePileStatus(ref Position4);
                    UpdatePileStatus(ref Position5);
                    UpdatePileStatus(ref Position6);
                    UpdatePileStatus(ref Position7);
                    UpdatePileStatus(ref Position8);
                }

                /// <summary>
                /// Deals 104 cards to thirteen piles in eight rounds, the first seven with status 2
                /// and the last with 3, giving eight cards per pile. This deal places no Stock or
                /// Waste.
                /// </summary>
                private void MrsMopDeal() {
                    // The eight foundations run from x 175 to 770, 85 apart, sitting above
                    // Position4 to Position11.
                    F1Pile.Location = new Vector2(175, TopLineY);
                    F2Pile.Location = new Vector2(260, TopLineY);
                    F3Pile.Location = new Vector2(345, TopLineY);
                    F4Pile.Location = new Vector2(430, TopLineY);
                    F5Pile.Location = new Vector2(515, TopLineY);
                    F6Pile.Location = new Vector2(600, TopLineY);
                    F7Pile.Location = new Vector2(685, TopLineY);
                    F8Pile.Location = new Vector2(770, TopLineY);
                    // Thirteen columns 85 apart start at x -80, so Position1 has a negative X and
                    // Position13 sits at x 940.
                    Position1.Location = new Vector2(-80, 180);
                    Position2.Location = new Vector2(5, 180);
                    Position3.Location = new Vector2(90, 180);
                    Position4.Location = new Vector2(175, 180);
                    Position5.Location = new Vector2(260, 180);
                    Position6.Location = new Vector2(345, 180);
                    Position7.Location = new Vector2(430, 180);
                    Position8.Location = new Vector2(515, 180);
                    Position9.Location = new Vector2(600, 180);
                    Position10.Location = new Vector2(685, 180);
                    Position11.Location = new Vector2(770, 180);
                    Position12.Location = new Vector2(855, 180);
                    Position13.Location = new Vector2(940, 180);
                    // dealStatus stays 3 once it is set. Any round added after the switch would
                    // also deal with 3.
                    var dealStatus = 2;
                    for (var i = 0; i < 8; i++) {
                        // Switching at the top of the final round (i == 7) makes the eighth card
                        // of every pile the one dealt with 3.
                        if (i == 7) {
                            dealStatus = 3;
                        }
                        DealCard(ref Position1, dealStatus);
                        DealCard(ref Position2, dealStatus);
                        DealCard(ref Position3, dealStatus);
                        DealCard(ref Position4, dealStatus);
                        DealCard(ref Position5, dealStatus);
                        DealCard(ref Position6, dealStatus);
                        DealCard(ref Position7, dealStatus);
                        DealCard(ref Position8, dealStatus);
                        DealCard(ref Position9, dealStatus);
                        DealCard(ref Position10, dealStatus);
                        DealCard(ref Position11, dealStatus);
                        DealCard(ref Position12, dealStatus);
                        DealCard(ref Position13, dealStatus);
                    }
                    // SetBaseCard and then UpdatePileStatus run on all thirteen piles, the same
                    // thirteen that the deal loop fills.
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
                    SetBaseCard(ref Position11, false);
                    SetBaseCard(ref Position12, false);
                    SetBaseCard(ref Position13, false);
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
                    UpdatePileStatus(ref Position11);
                    UpdatePileStatus(ref Position12);
                    UpdatePileStatus(ref Position13);
                }

                /// <summary>
                /// Deals 52 cards to seven piles in a staircase. Position7 gets a single card with
                /// 3. Position1 to Position6 get 6, 5, 4, 3, 2 and 1 cards with status 0, then five
                /// cards each with 3, for totals of 11, 10, 9, 8, 7, 6 and 1.
                /// </summary>
                private void YukonDeal() {
                    // Foundations at x 420 to 690, 90 apart, sit above Position4 to Position7; the
                    // tableau spans x 150 to 690.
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
                    // First pass: one card with 0 to each of the first six piles, and the only
                    // card of Position7, dealt with 3.
                    DealCard(ref Position1, 0);
                    DealCard(ref Position2, 0);
                    DealCard(ref Position3, 0);
                    DealCard(ref Position4, 0);
                    DealCard(ref Position5, 0);
                    DealCard(ref Position6, 0);
                    DealCard(ref Position7, 3);
                    // Each later pass stops one pile earlier (at Position5, then 4, 3, 2 and 1),
                    // so Position1 collects the most cards with 0, six in total, and Position6
                    // only one.
                    DealCard(ref Position1, 0);
                    DealCard(ref Position2, 0);
                    DealCard(ref Position3, 0);
                    DealCard(ref Position4, 0);
                    DealCard(ref Position5, 0);
                    DealCard(ref Position1, 0);
                    DealCard(ref Position2, 0);
                    DealCard(ref Position3, 0);
                    DealCard(ref Position4, 0);
                    DealCard(ref Position1, 0);
                    DealCard(ref Position2, 0);
                    DealCard(ref Position3, 0);
                    DealCard(ref Position1, 0);
                    DealCard(ref Position2, 0);
                    DealCard(ref Position1, 0);
                    // Five more rounds with 3 go to Position1 to Position6 only, so Position7
                    // keeps its single card.
                    for (var i = 0; i < 5; i++) {
                        DealCard(ref Position1, 3);
                        DealCard(ref Position2, 3);
                        DealCard(ref Position3, 3);
                        DealCard(ref Position4, 3);
                        DealCard(ref Position5, 3);
                        DealCard(ref Position6, 3);
                    }
                    SetBaseCard(ref Position1, false);
                    SetBaseCard(ref Position2, false);
                    SetBaseCard(ref Position3, false);
                    SetBaseCard(ref Position4, false);
                    SetBaseCard(ref Position5, false);
                    SetBaseCard(ref Position6, false);
                    SetBaseCard(ref Position7, false);
                }

                /// <summary>
                /// Deals 49 cards, seven to each of seven piles, and places a Stock at the top left
                /// above Position1. Foundations sit over Position4 to Position7, with the same
                /// coordinates as YukonDeal.
                /// </summary>
                private void ScorpionDeal() {
                    Stock.Location = new Vector2(150, TopLineY);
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
                    // First three rounds: Position1 to Position4 take 0 and Position5 to Position7
                    // take 3, so only the first four piles start with cards dealt with 0, three
                    // each.
                    for (var i = 0; i < 3; i++) {
                        DealCard(ref Position1, 0);
                        DealCard(ref Position2, 0);
                        DealCard(ref Position3, 0);
                        DealCard(ref Position4, 0);
                        DealCard(ref Position5, 3);
                        DealCard(ref Position6, 3);
                        DealCard(ref Position7, 3);
                    }
                    // Four more rounds with 3 for every pile bring each pile to seven cards.
                    // Position1 to Position4 end with three cards dealt with 0 under four dealt
                    // with 3, and Position5 to Position7 end with seven dealt with 3.
                    for (var i = 0; i < 4; i++) {
                        DealCard(ref Position1, 3);
                        DealCard(ref Position2, 3);
                        DealCard(ref Position3, 3);
                        DealCard(ref Position4, 3);
                        DealCard(ref Position5, 3);
                        DealCard(ref Position6, 3);
                        DealCard(ref Position7, 3);
                    }
                    // SetBaseCard runs on all seven piles once the 49 cards are down.
                    SetBaseCard(ref Position1, false);
                    SetBaseCard(ref Position2, false);
                    SetBaseCard(ref Position3, false);
                    SetBaseCard(ref Position4, false);
                    SetBaseCard(ref Position5, false);
                    SetBaseCard(ref Position6, false);
                    SetBaseCard(ref Position7, false);
                }

                /// <summary>
                /// Adds YShift to the Y coordinate of the foundations, all thirteen tableau piles,
                /// Waste, Reserve, Stock and Storage1 to Storage4. The shift adds to the current
                /// position instead of setting it. For example, with YShift 20, F1Pile at y 140
                /// after BeleagueredCastleDeal moves to 160, and a second call moves it to 180.
                /// Calling a deal method afterwards resets only the positions that deal assigns.
                /// </summary>
                private void YShifting() {
                    // When YShift is zero every update is skipped, so positions stay exactly as
                    // the last deal set them.
                    if (YShift != 0) {
                        F1Pile.Location.Y += YShift;
                        F2Pile.Location.Y += YShift;
                        F3Pile.Location.Y += YShift;
                        F4Pile.Location.Y += YShift;
                        F5Pile.Location.Y += YShift;
                        F6Pile.Location.Y += YShift;
                        F7Pile.Location.Y += YShift;
                        F8Pile.Location.Y += YShift;

                        // All thirteen tableau piles are shifted even when the current deal uses
                        // fewer, so piles a deal did not place still move.
                        Position1.Location.Y += YShift;
                        Position2.Location.Y += YShift;
                        Position3.Location.Y += YShift;
                        Position4.Location.Y += YShift;
                        Position5.Location.Y += YShift;
                        Position6.Location.Y += YShift;
                        Position7.Location.Y += YShift;
                        Position8.Location.Y += YShift;
                        Position9.Location.Y += YShift;
                        Position10.Location.Y += YShift;
                        Position11.Location.Y += YShift;
                        Position12.Location.Y += YShift;
                        Position13.Location.Y += YShift;

                        // The non-tableau piles get the same offset, so the top row keeps its
                        // distance from the tableau.
                        Waste.Location.Y += YShift;
                        Reserve.Location.Y += YShift;
                        Stock.Location.Y += YShift;
                        Storage1.Location.Y += YShift;
                        Storage2.Location.Y += YShift;
                        Storage3.Location.Y += YShift;
                        Storage4.Location.Y += YShift;
                    }
                }
                }
}
