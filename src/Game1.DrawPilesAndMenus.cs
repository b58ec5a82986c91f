/*
 * Draws the solitaire table's foundation and storage piles, cards in flight, the radial menu, the
 * button bar, the win label, the clock and score, plus a translucent title-safe overlay, all as
 * parts of the Game1 class. The two highlight tests decide whether a card being dragged is over a
 * pile, and DrawFoundation uses them to tint its pile. The tests compare the cursor, less the grab
 * offset DnDPos, against pile locations. Table positions are drawn with ViewY subtracted from Y,
 * so the whole table shifts vertically by that amount. MPile and M2Pile name the piles whose cards
 * are in flight. Most methods open and close their own SpriteBatch or PrimitiveBatch, so they
 * don't rely on a batch left open by the caller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace WinSolitaire
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws one foundation pile in one of three ways: an empty slot with the rank it accepts,
        /// a right-fanned row of every card, or just its top card. Only the top-card branch falls
        /// through to the joker labels drawn after the batch ends.
        /// </summary>
        private void DrawFoundation(ref CardPile myPile)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // GetPileIndex returns 1 to 8 for foundation names, or -1 when this game has fewer
            // foundations, and -1 turns the highlight off.
            bool HighlightFound = HighlightFoundationTest(ref myPile, GetPileIndex(myPile.Name));
            Color CaptionColor = Color.Black;

            // These four backgrounds get a white caption; every other background keeps black.
            if (GameOptions.Background == "Winter" || GameOptions.Background == "Wood" || GameOptions.Background == "Simple Blue" || GameOptions.Background == "Autumn")
                CaptionColor = Color.White;

            if (myPile.TotalCards == 0)
            {
                // The empty slot gets a pale blue rectangle inset 5 pixels from the card edges
                // while a dragged card hovers over it.
                if (HighlightFoundationTest(ref myPile, GetPileIndex(myPile.Name)))
                {
                    primitiveBatch.Begin(PrimitiveType.TriangleList);
                    DrawRectangle(myPile.Location.X + 5f, myPile.Location.X + 66f, myPile.Location.Y + 5f, myPile.Location.Y + 91f, new Color(173, 214, 218, 255));
                    primitiveBatch.End();
                }

                spriteBatch.Draw(CardSpace, myPile.Location + new Vector2(0f, -ViewY), Color.White);

                // The empty-slot caption shows F1Base, the rank every foundation starts from.
                // Values 2 to 10 print as digits, 11 to 13 as J, Q and K, and anything else leaves
                // "A".
                string caption = "A";

                if (F1Base >= 2 && F1Base <= 10)
                    caption = F1Base.ToString();

                if (F1Base == 11)
                    caption = "J";

                if (F1Base == 12)
                    caption = "Q";

                if (F1Base == 13)
                    caption = "K";

                Vector2 CaptionPosition;

                // "10" is the only two-character caption, so it starts 10 pixels further left than
                // the single characters at x + 25.
                if (F1Base == 10)
                    CaptionPosition = myPile.Location + new Vector2(15f, 28f);
                else
                    CaptionPosition = myPile.Location + new Vector2(25f, 28f);

                CaptionPosition.Y = CaptionPosition.Y - ViewY;

                if (myPile.TotalCards == 0)
                    spriteBatch.DrawString(LargeFont, caption, CaptionPosition, CaptionColor, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.5f);
            }
            else
            {
                // The cards are tinted light blue when a dragged card is over this pile, in both
                // the spread and the stacked layout.
                Color CardColor = Color.White;

                if (HighlightFound)
                    CardColor = Color.LightBlue;

                if (CurrentGame.GetFoundationStyle() == "RightSpread")
                {
                    Vector2 mySpot = myPile.Location;
                    mySpot.Y = mySpot.Y - ViewY;

                    // The loop runs from the last index down to 0, so PackOrder[0] is drawn last,
                    // on top and furthest right. Each card sits 15 pixels right of the one before
                    // it; with 4 cards the top card lands at x + 45.
                    for (int i = myPile.TotalCards - 1; i >= 0; i--)
                    {
                        spriteBatch.Draw(ChooseCard(myPile.PackOrder[i]).Texture, mySpot, CardColor);
                        mySpot.X = mySpot.X + 15f;
                    }

                    // The spread layout ends its batch and returns here, so no joker labels are
                    // drawn for it.
                    spriteBatch.End();
                    return;
                }
                else
                {
                    Texture2D MyTexture = myPile.TopCard.Texture;

                    // When the top card is a joker and this pile is the one whose cards are in
                    // flight, the card under it (PackOrder[1]) is shown instead.
                    if (myPile.PackOrder[0] == "Joker" && MPile == myPile.Name)
                        MyTexture = ChooseCard(myPile.PackOrder[1]).Texture;

                    spriteBatch.Draw(MyTexture, new Vector2(myPile.Location.X, myPile.Location.Y - ViewY), CardColor);

                    // In click-to-select mode a selected joker is drawn a second time with a light
                    // blue tint over the first draw.
                    if (myPile.PackOrder[0] == "Joker" && !GameOptions.UseDragNDrop && myPile.Selected)
                        spriteBatch.Draw(MyTexture, new Vector2(myPile.Location.X, myPile.Location.Y - ViewY), Color.LightBlue);
                }
            }

            spriteBatch.End();

            // The first 13 entries are scanned for jokers. A joker at index ii stands for rank
            // TotalCards - ii, counting up from the bottom card. For example, with 5 cards and a
            // joker at index 0 the label reads "J = 5 H" when the top card is a heart.
            for (int ii = 0; ii < 13; ii++)
            {
                string MyCaption = "J = ";

                // Ranks 11 to 13 print as J, Q and K, and lower ranks print as numbers.
                if (myPile.TotalCards - ii < 11) MyCaption = MyCaption + (myPile.TotalCards - ii).ToString() + " ";
                if (myPile.TotalCards - ii == 11) MyCaption = MyCaption + "J ";
                if (myPile.TotalCards - ii == 12) MyCaption = MyCaption + "Q ";
                if (myPile.TotalCards - ii == 13) MyCaption = MyCaption + "K ";
                // The suit letter comes from the pile's top card, not from the joker.
                if (myPile.TopCard.Suit == "Hearts") MyCaption = MyCaption + "H";
                if (myPile.TopCard.Suit == "Clubs") MyCaption = MyCaption + "C";
                if (myPile.TopCard.Suit == "Diamonds") MyCaption = MyCaption + "D";
                if (myPile.TopCard.Suit == "Spades") MyCaption = MyCaption + "S";

                if (myPile.PackOrder[ii] == "Joker")
                {
                    // A computed rank of 14 ends the scan without drawing a label.
                    if (myPile.TotalCards - ii == 14) break;

                    primitiveBatch.Begin(PrimitiveType.TriangleList);
                    // Every joker's label goes in the same dark grey bar 107 to 127 pixels below
                    // the pile top, so a later joker's text is drawn over an earlier one.
                    DrawRectangle(myPile.Location.X, myPile.Location.X + 72f, myPile.Location.Y + 107f - ViewY, myPile.Location.Y + 127f - ViewY, Color.DarkGray);
                    primitiveBatch.End();

                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spriteBatch.DrawString(Tuffy, MyCaption, new Vector2(myPile.Location.X + 4f, myPile.Location.Y + 107f - ViewY), Color.White);
                    spriteBatch.End();
                }
            }
        }

        /// <summary>
        /// Draws a storage cell as an empty slot, its top card tinted light blue when selected, or
        /// its top card plain.
        /// </summary>
        private void DrawStorage(ref CardPile myPile)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            Vector2 mySpot = new Vector2(myPile.Location.X, myPile.Location.Y - ViewY);

            // A cell whose card is currently in flight (MPile) is drawn as empty, so the card
            // isn't shown twice.
            if (myPile.TotalCards == 0 || MPile == myPile.Name)
            {
                spriteBatch.Draw(CardSpace, mySpot, Color.White);

                // Under the "King" storage rule an empty cell shows a K, the same way an empty
                // foundation shows its base rank.
                if (myPile.TotalCards == 0 && CurrentGame.GetStorageRule() == "King")
                    spriteBatch.DrawString(LargeFont, "K", mySpot + new Vector2(25f, 28f), Color.Black, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.5f);

                spriteBatch.End();
                return;
            }
            else
            {
                if (myPile.Selected)
                {
                    spriteBatch.Draw(myPile.TopCard.Texture, mySpot, Color.LightBlue);
                    spriteBatch.End();
                    return;
                }
                else
                {
                    spriteBatch.Draw(myPile.TopCard.Texture, mySpot, Color.White);
                    spriteBatch.End();
                }
            }
        }

        /// <summary>
        /// Draws the cards in flight from MPile, and nothing while a menu is open or when there is
        /// nothing to move.
        /// </summary>
        private void DrawMPile()
        {
            if (MenuIsOpen()) return;
            if (MCardNum == 0) return;
            if (GetPile(MPile).TotalCards == 0) return;
            if (MPile == "none") return;
            
            // Only the first MCardNum slots of M1Deck are drawn, and null slots are skipped.
            // MCardNum is the count in flight and M1DeckSize is the array bound.
            for (int i = 0; i < M1DeckSize; i++)
            {
                if (MCardNum > i && M1Deck[i] != null)
                    DrawMCard(ref M1Deck[i]);
            }
        }

        /// <summary>
        /// Works the same as DrawMPile for the second moving stack, except that it doesn't check
        /// whether the source pile is empty.
        /// </summary>
        private void DrawM2Pile()
        {
            if (MenuIsOpen()) return;
            if (M2CardNum == 0) return;
            if (M2Pile == "none") return;

            for (int i = 0; i < M2DeckSize; i++)
            {
                if (M2CardNum > i && M2Deck[i] != null)
                    DrawMCard(ref M2Deck[i]);
            }
        }

        /// <summary>
        /// Draws one moving card at its own location, shifted by ViewY, inside its own batch.
        /// </summary>
        private void DrawMCard(ref MovingCard myMCard)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(myMCard.Texture, new Vector2(myMCard.Location.X, myMCard.Location.Y - ViewY), Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Tells whether the card being dragged is over a tableau pile. It gives true only when
        /// drag highlighting is enabled, a drag is in progress and the index is a valid position.
        /// </summary>
        private bool HighlightTest(ref CardPile myPile, int myPileIndex)
        {
            bool Highlight = false;

            if (!GameOptions.DndVision) return false;
            if (!DragNDrop) return false;
            if (myPileIndex == -1) return false;
            // myPileIndex is 1-based, coming from GetPileIndex, so an index equal to the position count
            // is still accepted.
            if (myPileIndex > CurrentGame.GetTableauPositions()) return false;

            int FanSpacing = TableauCardSpacing;
            // NewCursor is the cursor minus the grab offset DnDPos plus (35, 48), a point near the
            // middle of the dragged card. ViewY is subtracted here as well.
            Vector2 NewCursor = new Vector2((Cursor.X - DnDPos.X) + 35f, (Cursor.Y - DnDPos.Y) + 48f - ViewY);

            // In the downward fan the horizontal test uses the card's middle across a 73-pixel
            // column. The vertical test uses the raw cursor from 30 pixels above the pile down to
            // a fixed 276 plus two spacings past the last card. For example, 5 cards at spacing 20
            // reach 276 + 140 = 416, less ViewY.
            if (CurrentGame.GetTableauStyle() == "Down")                               
            {
                if (NewCursor.X > myPile.Location.X && NewCursor.X < myPile.Location.X + 73f &&
                    Cursor.Y > myPile.Location.Y - 30f - ViewY && Cursor.Y < 276 + (myPile.TotalCards + 2) * FanSpacing - ViewY)
                    Highlight = true;
            }

            // In the rightward fan both axes use NewCursor: 100 pixels tall, and as wide as the
            // fan plus two spare spacings plus one 72-pixel card.
            if (CurrentGame.GetTableauStyle() == "Right")
            {
                if (NewCursor.Y > myPile.Location.Y && NewCursor.Y < myPile.Location.Y + 100 &&
                    NewCursor.X > myPile.Location.X && NewCursor.X < myPile.Location.X + (myPile.TotalCards + 2) * FanSpacing + 72)
                    Highlight = true;
            }

            if (!Highlight) return false;
            return true;
        }

        /// <summary>
        /// Tells whether the dragged card is over a single foundation card. It uses the same gating
        /// as HighlightTest but has no position-count limit beyond the index check.
        /// </summary>
        private bool HighlightFoundationTest(ref CardPile myPile, int myPileIndex)
        {
            if (!GameOptions.DndVision) return false;
            if (!DragNDrop) return false;
            if (myPileIndex == -1) return false;

            Vector2 NewCursor = new Vector2((Cursor.X - DnDPos.X) + 35f, (Cursor.Y - DnDPos.Y) + 48f - ViewY);

            // The horizontal test uses the card's middle within 73 pixels. The vertical test uses
            // the raw cursor within the card's 96-pixel height.
            if (NewCursor.X > myPile.Location.X && NewCursor.X < myPile.Location.X + 73f && 
                Cursor.Y > myPile.Location.Y - ViewY && Cursor.Y < myPile.Location.Y + 96f - ViewY) return true;
            
            return false;
        }

        /// <summary>
        /// Maps a pile name to its 1-based position, but only when the current game has at least
        /// that many tableau or foundation positions; otherwise it returns -1. Tableau and
        /// foundation numbers overlap (Position1 and F1Pile both give 1), so the result alone
        /// doesn't tell which kind of pile it is.
        /// </summary>
        private int GetPileIndex(string myName)
        {
            if (myName == "Position1" && CurrentGame.GetTableauPositions() > 0) return 1;
            if (myName == "Position2" && CurrentGame.GetTableauPositions() > 1) return 2;
            if (myName == "Position3" && CurrentGame.GetTableauPositions() > 2) return 3;
            if (myName == "Position4" && CurrentGame.GetTableauPositions() > 3) return 4;
            if (myName == "Position5" && CurrentGame.GetTableauPositions() > 4) return 5;
            if (myName == "Position6" && CurrentGame.GetTableauPositions() > 5) return 6;
            if (myName == "Position7" && CurrentGame.GetTableauPositions() > 6) return 7;
            if (myName == "Position8" && CurrentGame.GetTableauPositions() > 7) return 8;
            if (myName == "Position9" && CurrentGame.GetTableauPositions() > 8) return 9;
            if (myName == "Position10" && CurrentGame.GetTableauPositions() > 9) return 10;
            if (myName == "Position11" && CurrentGame.GetTableauPositions() > 10) return 11;
            if (myName == "Position12" && CurrentGame.GetTableauPositions() > 11) return 12;
            if (myName == "Position13" && CurrentGame.GetTableauPositions() > 12) return 13;
            if (myName == "F1Pile" && CurrentGame.GetFoundationPositions() > 0) return 1;
            if (myName == "F2Pile" && CurrentGame.GetFoundationPositions() > 1) return 2;
            if (myName == "F3Pile" && CurrentGame.GetFoundationPositions() > 2) return 3;
            if (myName == "F4Pile" && CurrentGame.GetFoundationPositions() > 3) return 4;
            if (myName == "F5Pile" && CurrentGame.GetFoundationPositions() > 4) return 5;
            if (myName == "F6Pile" && CurrentGame.GetFoundationPositions() > 5) return 6;
            if (myName == "F7Pile" && CurrentGame.GetFoundationPositions() > 6) return 7;
            if (myName == "F8Pile" && CurrentGame.GetFoundationPositions() > 7) return 8;

            return -1;
        }

        /// <summary>
        /// Lays translucent white bands over the screen edges to mark the title-safe margin, on a
        /// 720-pixel-tall canvas.
        /// </summary>
        private void DrawTitleSafe()
        {
            if (enableWidescreen)
            {
                Color RectColor = new Color(255, 255, 255, 140);

                primitiveBatch.Begin(PrimitiveType.TriangleList);
                // The widescreen bands are 128 pixels on the left, 118 on the right and 72 at the
                // top and bottom of 1280 by 720. The four rectangles overlap at the corners, so
                // the corners are drawn twice.
                DrawRectangle(0, 128f, 0, 720f, RectColor);
                DrawRectangle(1280f - 118f, 1280f, 0, 720f, RectColor);
                DrawRectangle(0, 1280f, 0, 72f, RectColor);
                DrawRectangle(0, 1280f, 720f - 72f, 720f, RectColor);
                primitiveBatch.End();
            }
            else
            {
                Color RectColor = new Color(255, 255, 255, 140);

                primitiveBatch.Begin(PrimitiveType.TriangleList);
                // The 4:3 bands are 96 pixels on each side of 960 and 72 at the top and bottom.
                DrawRectangle(0, 96f, 0, 720f, RectColor);
                DrawRectangle(960f - 96f, 960f, 0, 720f, RectColor);
                DrawRectangle(0, 960f, 0, 72f, RectColor);
                DrawRectangle(0, 960f, 720f - 72f, 720f, RectColor);
                primitiveBatch.End();
            }
        }

        /// <summary>
        /// Draws the radial menu scaling in, scaling out or fully open. A contraction step of 0
        /// means the close has finished, so ShowRadMenu is cleared and nothing is drawn.
        /// </summary>
        private void DrawRadialMenu()
        {
            if (MenuContraction == 0)
            {
                ShowRadMenu = false;
                return;
            }

            Vector2 RadMenuLoc = new Vector2(VPW / 2f - 150f, VPH / 2f - 150f);
            // Each expansion step adds 0.2 to the scale, so step 5 is full size. An expansion of
            // -1 means no grow animation, which gives full scale.
            float Ratio = (((float)MenuExpansion) * 0.2f);

            if (MenuExpansion == -1)
            {
                Ratio = 1f;
                RadMenuLoc = new Vector2(VPW / 2f - 150f, VPH / 2f - 150f);
            }
            else
            {
                // The top-left moves 150 × Ratio left and up from the viewport centre. For
                // example, step 3 gives Ratio 0.6 and an offset of 90 pixels.
                RadMenuLoc = new Vector2(VPW / 2f - 150f * (((float)MenuExpansion) * 0.2f), VPH / 2f - 150f * (((float)MenuExpansion) * 0.2f));
            }

            // A running contraction overrides any expansion value, so closing takes priority.
            if (MenuContraction > -1)
            {
                Ratio = ((float)MenuContraction) * 0.2f;
                RadMenuLoc = new Vector2(VPW / 2.0f - 150f * (((float)MenuContraction) * 0.2f), VPH / 2.0f - 150f * (((float)MenuContraction) * 0.2f));
            }

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(RadMenu, RadMenuLoc, null, Color.White, 0.0f, Vector2.Zero, Ratio, SpriteEffects.None, 0.0f);

            // While the game selector is shown, a silver-tinted copy is drawn over the base image.
            if (ShowGameSel)
                spriteBatch.Draw(RadMenu, RadMenuLoc, null, Color.Silver, 0.0f, Vector2.Zero, Ratio, SpriteEffects.None, 0.0f);

            // The section highlights are drawn only when the menu is fully open, with both
            // animations at -1.
            if (MenuExpansion != -1 || MenuContraction != -1)
            {
                spriteBatch.End();
                return;
            }

            // RadMenuIndex 1 to 6 picks one overlay drawn at full scale over the menu; any other
            // value draws none.
            if (RadMenuIndex == 1) spriteBatch.Draw(RadType, RadMenuLoc, Color.White);
            if (RadMenuIndex == 2) spriteBatch.Draw(RadStats, RadMenuLoc, Color.White);
            if (RadMenuIndex == 3) spriteBatch.Draw(RadExit, RadMenuLoc, Color.White);
            if (RadMenuIndex == 4) spriteBatch.Draw(RadRules, RadMenuLoc, Color.White);
            if (RadMenuIndex == 5) spriteBatch.Draw(RadOptions, RadMenuLoc, Color.White);
            if (RadMenuIndex == 6) spriteBatch.Draw(RadNew, RadMenuLoc, Color.White);

            spriteBatch.End();
        }

        /// <summary>
        /// Draws the background stretched over the fixed drawing area, then the button bar and each
        /// button in its up or down image.
        /// </summary>
        private void DrawMenu()
        {
            Rectangle targetRect = new Rectangle(0, 0, Game1.FixedDrawingWidth, Game1.FixedDrawingHeight);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(Background, targetRect, Color.White);

            spriteBatch.Draw(BtnBar.TextureUp, BtnBar.Loc, Color.White);
            if (BtnNewGame.Pressed) spriteBatch.Draw(BtnNewGame.TextureDown, BtnNewGame.GetRect, Color.White);
            else spriteBatch.Draw(BtnNewGame.TextureUp, BtnNewGame.GetRect, Color.White);
            if (BtnGameType.Pressed) spriteBatch.Draw(BtnGameType.TextureDown, BtnGameType.GetRect, Color.White);
            else spriteBatch.Draw(BtnGameType.TextureUp, BtnGameType.GetRect, Color.White);
            if (BtnPause.Down) spriteBatch.Draw(BtnPause.TextureDown, BtnPause.GetRect, Color.White);
            else spriteBatch.Draw(BtnPause.TextureUp, BtnPause.GetRect, Color.White);
            if (BtnRules.Down) spriteBatch.Draw(BtnRules.TextureDown, BtnRules.GetRect, Color.White);
            else spriteBatch.Draw(BtnRules.TextureUp, BtnRules.GetRect, Color.White);
            if (BtnStats.Down) spriteBatch.Draw(BtnStats.TextureDown, BtnStats.GetRect, Color.White);
            else spriteBatch.Draw(BtnStats.TextureUp, BtnStats.GetRect, Color.White);
            if (BtnOptions.Down) spriteBatch.Draw(BtnOptions.TextureDown, BtnOptions.GetRect, Color.White);
            else spriteBatch.Draw(BtnOptions.TextureUp, BtnOptions.GetRect, Color.White);

            targetRect = new Rectangle((int)BtnAuto.Loc.X, 0, 170, 30);

            // When either Back or Auto is hidden, a 170 by 30 patch covers that part of the bar.
            // It is drawn before both buttons, so a visible one still appears on top.
            if (!BtnBack.Visible || !BtnAuto.Visible)
                spriteBatch.Draw(BtnBarPatch, targetRect, Color.White);

            if (BtnAuto.Visible)
            {
                if (BtnAuto.Down) spriteBatch.Draw(BtnAuto.TextureDown, BtnAuto.GetRect, Color.White);
                else spriteBatch.Draw(BtnAuto.TextureUp, BtnAuto.GetRect, Color.White);
            }

            if (BtnBack.Visible)
            {
                targetRect = BtnBack.GetRect;
                if (BtnBack.Pressed) spriteBatch.Draw(BtnBack.TextureDown, targetRect, Color.White);
                else spriteBatch.Draw(BtnBack.TextureUp, targetRect, Color.White);
            }

            // The last targetRect value set here is not used by any draw after it.
            if (BtnBack.Visible && BtnAuto.Visible) targetRect = new Rectangle((int)BtnAuto.Loc.X + 1, 0, 156, 30);
            else if (BtnBack.Visible || BtnAuto.Visible) targetRect = new Rectangle((int)BtnAuto.Loc.X + 78, 0, 156, 30);
            else targetRect = new Rectangle((int)BtnAuto.Loc.X + 1, 0, 156, 30);

            if (BtnAbout.Down) spriteBatch.Draw(BtnAbout.TextureDown, BtnAbout.GetRect, Color.White);
            else spriteBatch.Draw(BtnAbout.TextureUp, BtnAbout.GetRect, Color.White);

            spriteBatch.End();
        }

        /// <summary>
        /// Draws the win label, or hands over to the leaderboard once the winner timer has run out
        /// and no new medal was won.
        /// </summary>
        private void DrawGameWon()
        {
            if (WinnerTimer < 0 && ShowLeaderboard && !NewMedalWon)
            {
                DrawLeaderBoard();
                return;
            }

            Vector2 TitlePoint;

            // The widescreen x of 453 equals (1280 - 373) / 2 in integer maths, so both layouts
            // centre a 373-pixel-wide label.
            if (enableWidescreen)
                TitlePoint = new Vector2(453, 200);
            else
                TitlePoint = new Vector2((VPW - 373) / 2, 200);

            // When a new medal was won, the label moves up to y 50.
            if (NewMedalWon)
                TitlePoint.Y = 50;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(WinnerLbl, TitlePoint, Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Draws the elapsed time and the score in the top bar, or lower down and centred on an
        /// Xbox build.
        /// </summary>
        private void DrawTime()
        {
            Vector2 mySpot = new Vector2();
            Vector2 MyOrigin = new Vector2();
            float TextRotation = 0f;

            if (enableWidescreen)
                mySpot.X = 1080;
            else
                mySpot.X = 920;

            mySpot.Y = 17;

            spriteBatch.Begin();
            // The time is shown as hours with two-digit minutes and seconds, for example 1:05:07.
            // The hour shown is TimeSpan.Hours, which leaves out whole days.
            string hoursText = System.Convert.ToString(GTElapsed.Hours);
            string minutesText = System.Convert.ToString(GTElapsed.Minutes);
            if (GTElapsed.Minutes < 10) minutesText = "0" + minutesText;
            string secondsText = System.Convert.ToString(GTElapsed.Seconds);
            if (GTElapsed.Seconds < 10) secondsText = "0" + secondsText;
            string TimeString = hoursText + ":" + minutesText + ":" + secondsText;
            // The origin (43, 10) puts the text 43 pixels left of and 10 pixels above mySpot on
            // non-Xbox builds.
            MyOrigin = new Vector2(43f, 10f);

            if (IsXboxBuild)
            {
                mySpot = new Vector2(VPW / 2f - 40f, 643f);
                spriteBatch.DrawString(Tuffy, TimeString, mySpot, Color.Black);
            }
            else
                spriteBatch.DrawString(Tuffy, TimeString, mySpot, Color.Black, TextRotation, MyOrigin, 1.0f, SpriteEffects.None, 0.5f);
           
            // The score reuses the time string variable and mySpot's y of 17, placed 60 pixels
            // left of the clock.
            TimeString = GameScore.ToString();

            if (enableWidescreen)
                mySpot.X = 1020;
            else
                mySpot.X = 860;

            if (IsXboxBuild)
            {
                // On Xbox the score is centred by measuring its width, then moved 15 pixels left,
                // at y 618, just above the clock at 643.
                mySpot = new Vector2((VPW - Tuffy.MeasureString(TimeString).X) / 2f - 15f, 618f);
                spriteBatch.DrawString(Tuffy, TimeString, mySpot, Color.Black);  
            }
            else
                spriteBatch.DrawString(Tuffy, TimeString, mySpot, Color.Black, TextRotation, MyOrigin, 1.0f, SpriteEffects.None, 0.5f);

            spriteBatch.End();
        }
    }
}
