/*
 * Paints every frame of a card game and maps pile names to the pile fields that hold them. Draw
 * walks a fixed back-to-front order: it clears the screen, shows a splash, start or buy page and
 * returns early, or else draws the background, the menu and time strip, the current game, a pause
 * dimmer and the overlay pages, then the cursor, an Xbox radial menu, a title-safe frame and any
 * new-medal model. The game layer branches into a memory layout of sprites plus 3D flipping cards,
 * or a solitaire layout built from tableau, stock, waste, foundation, storage, reserve and held
 * piles. Many shared fields steer the drawing: view flags, selection indexes, held-pile names and
 * counts, and the two spin angles that DrawSpin advances.
 */
#region Using Statements
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace WinSolitaire
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        //*** Next are Game Helper functions
        private CardPile GetPile(string pilename)
        {
            // Compares pilename against each known name in turn and returns the matching field.
            // Any name that matches nothing, such as "Position14" or a misspelling, falls through
            // and returns Waste, so the lookup never yields null just because the name is unknown.
            if (pilename == "Position1") { return Position1; }
            else if (pilename == "Position2") { return Position2; }
            else if (pilename == "Position3") { return Position3; }
            else if (pilename == "Position4") { return Position4; }
            else if (pilename == "Position5") { return Position5; }
            else if (pilename == "Position6") { return Position6; }
            else if (pilename == "Position7") { return Position7; }
            else if (pilename == "Position8") { return Position8; }
            else if (pilename == "Position9") { return Position9; }
            else if (pilename == "Position10") { return Position10; }
            else if (pilename == "Position11") { return Position11; }
            else if (pilename == "Position12") { return Position12; }
            else if (pilename == "Position13") { return Position13; }
            else if (pilename == "Storage1") { return Storage1; }
            else if (pilename == "Storage2") { return Storage2; }
            else if (pilename == "Storage3") { return Storage3; }
            else if (pilename == "Storage4") { return Storage4; }
            else if (pilename == "Reserve") { return Reserve; }
            else if (pilename == "F1Pile") { return F1Pile; }
            else if (pilename == "F2Pile") { return F2Pile; }
            else if (pilename == "F3Pile") { return F3Pile; }
            else if (pilename == "F4Pile") { return F4Pile; }
            else if (pilename == "F5Pile") { return F5Pile; }
            else if (pilename == "F6Pile") { return F6Pile; }
            else if (pilename == "F7Pile") { return F7Pile; }
            else if (pilename == "F8Pile") { return F8Pile; }
            else if (pilename == "Stock") { return Stock; }
            // "Waste" itself has no branch of its own and is reached through this fallthrough.
            return Waste;
        }
        /// <summary>
        /// Writes myPile into the field named by pilename. The ref parameter is only read here and
        /// is never assigned to.
        /// </summary>
        private void SetPile(string pilename, ref CardPile myPile)
        {
            // Unlike GetPile, a name that matches nothing leaves every field unchanged instead of
            // defaulting to Waste.
            if (pilename == "Position1") { Position1 = myPile; }
            else if (pilename == "Position2") { Position2 = myPile; }
            else if (pilename == "Position3") { Position3 = myPile; }
            else if (pilename == "Position4") { Position4 = myPile; }
            else if (pilename == "Position5") { Position5 = myPile; }
            else if (pilename == "Position6") { Position6 = myPile; }
            else if (pilename == "Position7") { Position7 = myPile; }
            else if (pilename == "Position8") { Position8 = myPile; }
            else if (pilename == "Position9") { Position9 = myPile; }
            else if (pilename == "Position10") { Position10 = myPile; }
            else if (pilename == "Position11") { Position11 = myPile; }
            else if (pilename == "Position12") { Position12 = myPile; }
            else if (pilename == "Position13") { Position13 = myPile; }
            else if (pilename == "F1Pile") { F1Pile = myPile; }
            else if (pilename == "F2Pile") { F2Pile = myPile; }
            else if (pilename == "F3Pile") { F3Pile = myPile; }
            else if (pilename == "F4Pile") { F4Pile = myPile; }
            else if (pilename == "F5Pile") { F5Pile = myPile; }
            else if (pilename == "F6Pile") { F6Pile = myPile; }
            else if (pilename == "F7Pile") { F7Pile = myPile; }
            else if (pilename == "F8Pile") { F8Pile = myPile; }
            else if (pilename == "Waste") { Waste = myPile; }
            else if (pilename == "Stock") { Stock = myPile; }
            else if (pilename == "Reserve") { Reserve = myPile; }
            else if (pilename == "Storage1") { Storage1 = myPile; }
            else if (pilename == "Storage2") { Storage2 = myPile; }
            else if (pilename == "Storage3") { Storage3 = myPile; }
            else if (pilename == "Storage4") { Storage4 = myPile; }
        }
        // *** GAME DRAW FUNCTION ***
        protected override void Draw(GameTime gameTime)
        {
            // The clear colour shows only where no later layer paints over it.
            graphics.GraphicsDevice.Clear(DebugColor);
            // Pixel row of the Xbox mini menu strip, used by both mini-menu passes below.
            int CardOptionsShowY = 610;
           
            // The splash replaces the whole frame with no background or cursor, but base.Draw is
            // still called before returning so the Game base class runs its own drawing for this
            // frame.
            if (ShowSplash == true)
            {
                DrawSplash();
                base.Draw(gameTime);
                return;
            }
            // The background texture is stretched to the fixed drawing size, whatever its own
            // size.
            Rectangle Fill = new Rectangle(0, 0, FixedDrawingWidth, FixedDrawingHeight);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(Background, Fill, Color.White);
            spriteBatch.End();
            // The start screen is centred horizontally at a fixed height of 150. For example, VPW
            // 1280 and a texture 600 wide give x = 340. It is checked before the buy page, so it
            // wins when both flags are set.
            if (ShowStart == true)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(StartScreen, new Vector2((((VPW - StartScreen.Width) / 2)), 150f), Color.White);
                spriteBatch.End();
                base.Draw(gameTime);
                return;
            }
            // Centred the same way as the start screen, and also ends the frame before any game
            // content is drawn.
            if (ShowBuyItPage == true)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(BuyItPage, new Vector2((((VPW - BuyItPage.Width) / 2)), 150f), Color.White);
                spriteBatch.End();
                base.Draw(gameTime);
                return;
            }
            // On PC the menu and time are drawn before the cards, so the game layer paints over
            // them where they overlap.
            if (!IsXboxBuild) //PC version
            {
                // *** Pause and Auto buttons ***
              
                DrawMenu();
                DrawTime();
            }
            else  //xbox version
            {
                // The Xbox mini menu is drawn twice: here fully opaque beneath the game layer, and
                // again after the overlay pages with translucent tints. It is shown only while no
                // menu is open or the leaderboard is up, and never while paused.
                if (!MenuIsOpen() || ShowLeaderboard == true)
                {
                    if (GamePaused == false)
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        // (VPW - 310) / 2 centres a 310-pixel strip. With VPW 1280 the menu starts
                        // at x 485, and the MiniMenuLeft marker at 1280 / 2 - 151 = 489 sits 4
                        // pixels inside its left edge.
                        spriteBatch.Draw(MiniMenu, new Vector2((VPW - 310f) / 2, CardOptionsShowY), Color.White);
                        if (AutoMode == true)
                        {
                            spriteBatch.Draw(MiniMenuLeft, new Vector2((VPW / 2) - 151f, CardOptionsShowY), Color.White);
                        }
                        spriteBatch.End();
                    }
                }
            }
            // ***********************************
            if (ShowGameSel == false)
            {
                // The three memory-family game types take the memory renderer. Any other type
                // except "none" takes the solitaire renderer. Nothing is drawn while game
                // selection is showing.
                if (GameType == "Memory" || GameType == "Memory Hard" || GameType == "Ace to King")
                {
                    DrawMemoryGame();
                }
                else if (GameType != "none")
                {
                    DrawSolitaire();
                }
            }
            // The dark, mostly opaque rectangle comes after the cards so it hides them, but before
            // the overlay pages so those stay readable while paused.
            if (GamePaused == true)
            {
                primitiveBatch.Begin(PrimitiveType.TriangleList);
                DrawRectangle(0.0f, FixedDrawingWidth, 0.0f, FixedDrawingHeight, new Color(30, 30, 30, 220));
                primitiveBatch.End();
            }

            // Overlays that follow are drawn in this order, so a later page paints over an earlier
            // one when several flags are set.
            if (GameWon == true)
            {
                DrawGameWon();
            }
            if (ShowGameSel == true && ShowStart == false)
            {
                DrawGameSelection();
            }
            // ShowLeaderboard chooses between the statistics page and the leaderboard; both need
            // ShowStatistics.
            if (ShowStatistics == true && ShowLeaderboard == false)
            {
                DrawStatistics();
            }
            if (ShowStatistics == true && ShowLeaderboard == true)
            {
                DrawLeaderBoard();
            }
            if (ShowProfilePage == true && ShowStart == false)
            {
                DrawProfilePage();
            }
            if (ShowOptionsPage == true)
            {
                DrawOptionsPage();
            }
            if (ShowRulesPage == true)
            {
                DrawRulesPage();
            }
            if (ShowAboutPage == true)
            {
                DrawAboutPage();
            }
            // ********************************************************
            
            if (IsXboxBuild == true)
            {
                // This second Xbox pass lays a translucent mini menu over the pages. An AutoMode
                // highlight is drawn at low alpha, and when AllowAutoMode is false the same left
                // area gets a grey tint; both are drawn if both conditions hold. On Xbox the time
                // is drawn here, on top of the pages.
                if (!MenuIsOpen() || ShowLeaderboard == true)
                {
                    if (GamePaused == false)
                    {
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        Color TempColor = new Color(255, 255, 255, 205);
                        spriteBatch.Draw(MiniMenu, new Vector2((VPW - 310f) / 2, CardOptionsShowY), new Color(255, 255, 255, 180));
                        if (AutoMode == true)
                        {
                            spriteBatch.Draw(MiniMenuLeft, new Vector2((VPW / 2) - 151f, CardOptionsShowY), new Color(255, 255, 255, 105));
                        }
                        if (AllowAutoMode == false)
                        {
                            spriteBatch.Draw(MiniMenuLeft, new Vector2((VPW / 2) - 151f, CardOptionsShowY), new Color(105, 105, 105, 135));
                        }
                        spriteBatch.End();
                        DrawTime();
                    }
                }

            }
            // The cursor goes above the game and pages at 1.3 scale. With a zero origin, the
            // Cursor position marks the texture's top-left corner.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(CursorTexture, Cursor,
                null, Color.White, 0, Vector2.Zero, 1.3f,
                SpriteEffects.None, 0);
            spriteBatch.End();
            // The radial menu only appears on Xbox and is drawn over the cursor.
            if (IsXboxBuild == true && ShowRadMenu == true)
            {
                DrawRadialMenu();
            }
            if (ShowTitleSafeArea == true)
            {
                DrawTitleSafe();
            }
            // MedalTicker advances once per drawn frame and drives the model animation.
            // NewMedalWon is cleared once MedalTimer has passed, but the model is still drawn in
            // that final frame. The depth buffer is switched on for the 3D model.
            if (NewMedalWon == true)
            {
                MedalTicker++;
                if (MedalTimer <= DateTime.Now)
                {
                    NewMedalWon = false;
                }
                this.GraphicsDevice.RenderState.DepthBufferEnable = true;
                // The medal state picks one model: 3 draws GoldMedal, 2 SilverMedal and 1
                // BronzeMedal. Any other value draws none.
                if (Player1.GetMedalState(-1) == 3)
                {
                    GoldMedal.Update(MedalTicker, enableWidescreen);
                    GoldMedal.DrawModel();
                }
                if (Player1.GetMedalState(-1) == 2)
                {
                    SilverMedal.Update(MedalTicker, enableWidescreen);
                    SilverMedal.DrawModel();
                }
                if (Player1.GetMedalState(-1) == 1)
                {
                    BronzeMedal.Update(MedalTicker, enableWidescreen);
                    BronzeMedal.DrawModel();
                }
            }
            // Depth buffering is left enabled at the end of every frame, whether or not a medal
            // was drawn.
            this.GraphicsDevice.RenderState.DepthBufferEnable = true;
            
            base.Draw(gameTime);
        }
        

        // *** NOW COME THE DRAW STATEMENTS ***
        private void DrawMemoryGame()
        {
            // Flat sprites go first so the 3D spinning cards appear over them.
            DrawMemCards();
            DrawCardSpin();
        }
        private void DrawCardSpin()
        {
            // The cut-offs match DrawMemCards: 13 cards for "Ace to King", 20 for "Memory", and
            // all 32 otherwise. DrawMemCard skips spinning cards, so this loop is the only place
            // they appear.
            for (int i = 0; i < 32; i++)
            {
                if (GameType == "Ace to King" && i >= 13)
                {
                    return;
                }
                if (GameType == "Memory" && i >= 20)
                {
                    return;
                }
                if (MemDeck[i].Spinning > 0)
                {
                    DrawSpin(ref MemDeck[i]);
                }
            }
        }
        /// <summary>
        /// A Spinning value of 1 or 2 chooses which of two shared angles advances by RotSpeed each
        /// drawn frame, so two cards can flip at once, each on its own angle. Only those two values
        /// update SpinWorld here.
        /// </summary>
        private void DrawSpin(ref MemoryCard myCard)
        {
            // sets whether card is deck 1 or deck 2
            int Spins = myCard.Spinning;
            if (Spins == 1)
            {
                Spin1Rot = Spin1Rot + RotSpeed;
                SpinWorld = Matrix.CreateRotationY(Spin1Rot);
            }
            if (Spins == 2)
            {
                Spin2Rot = Spin2Rot + RotSpeed;
                SpinWorld = Matrix.CreateRotationY(Spin2Rot);
            }
            // Converts the card's screen pixel position to an offset around the viewport centre,
            // with Y flipped so up is positive. For example, viewport width 1280 and Location
            // (600, 200) give MX = 600 - (640 - 36) = -4 and MY = 360 - 200 - 48 = 112, before
            // both are turned into world units.
            float MX = myCard.Location.X - ((graphics.GraphicsDevice.Viewport.Width / 2) - 36);
            float MY = 360 - myCard.Location.Y - 48;
            // The face is drawn with the two-triangle index list, then the back with the
            // four-triangle list. Both use the same world matrix, so they turn together.
            basicEffect.Texture = myCard.Face;
            // Fixed Drawing rules to fit 1280x720 widescreen test setup
            SpinWorld = SpinWorld * Matrix.CreateTranslation(HorizPixelToPersp(MX), VertPixelToPersp(MY), 0f);
            // The vertex declaration must be set before the passes, because
            // DrawUserIndexedPrimitives relies on it to read the VertexPositionNormalTexture data.
            graphics.GraphicsDevice.VertexDeclaration = vertexDeclaration;
            basicEffect.World = SpinWorld;
            basicEffect.Begin();
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Begin();
                this.DrawTriangleList2();
                pass.End();
            }
            basicEffect.End();
            basicEffect.Texture = CardBackFlip;
            basicEffect.Begin();
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Begin();
                this.DrawTriangleList();
                pass.End();
            }
            basicEffect.End();
            // The flip ends once its angle reaches 180 degrees (pi radians). The card then stops
            // spinning, is marked face up, and its completion flag is set. The angle is not reset
            // here. For example, RotSpeed 0.1 needs 32 frames, since 31 steps reach only 3.1.
            if ((Spin1Rot >= MathHelper.ToRadians(180) && (Spins == 1)) == true)
            {
                myCard.Spinning = 0;
                myCard.FaceDown = false;
                Spin1Comp = true;
            }
            if ((Spin2Rot >= MathHelper.ToRadians(180) && (Spins == 2)) == true)
            {
                myCard.Spinning = 0;
                myCard.FaceDown = false;
                Spin2Comp = true;
            }
        }
        private void DrawTriangleList()
        {
            // Draws 4 triangles from the 8 vertices in pointList using triangleListIndices.
            graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList, pointList, 0, 8, triangleListIndices, 0, 4);
        }
        private void DrawTriangleList2()
        {
            // Uses the same 8 vertices but triangleListIndices2, drawing 2 triangles.
            graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList, pointList, 0, 8, triangleListIndices2, 0, 2);
        }
        /// <summary>
        /// One sprite batch wraps every flat memory card. The per-type card counts must stay in
        /// step with DrawCardSpin.
        /// </summary>
        private void DrawMemCards()
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            if (GameType == "Memory")
            {
                for (int i = 0; i < 20; i++)
                {
                    DrawMemCard(ref MemDeck[i]);
                }
            }
            if (GameType == "Memory Hard")
            {
                for (int i = 0; i < 32; i++)
                {
                    DrawMemCard(ref MemDeck[i]);
                }
            }
            if (GameType == "Ace to King")
            {
                for (int i = 0; i < 13; i++)
                {
                    DrawMemCard(ref MemDeck[i]);
                }
            }
            spriteBatch.End();
        }

        private void DrawMemCard(ref MemoryCard myCard)
        {
            // Spinning cards are left to the 3D pass and paired cards are not drawn at all.
            if (myCard.Spinning == 0 && myCard.Paired == false)
            {
                if (myCard.FaceDown == true)
                {
                    spriteBatch.Draw(CardBack, myCard.Location, Color.White);
                }
                else
                {
                    spriteBatch.Draw(myCard.Face, myCard.Location, Color.White);
                }
            }
        }
        /// <summary>
        /// Tableau piles are drawn from the highest position down to Position1, so lower-numbered
        /// piles paint over higher ones where they overlap. Positions 1 to 3 are drawn in every
        /// solitaire game; 4 to 13 only up to TableauPositions.
        /// </summary>
        private void DrawSolitaire()
        {
            if (TableauPositions >= 13)
            {
                DrawCardPile(ref Position13);
            }
            if (TableauPositions >= 12)
            {
                DrawCardPile(ref Position12);
            }
            if (TableauPositions >= 11)
            {
                DrawCardPile(ref Position11);
            }
            if (TableauPositions >= 10)
            {
                DrawCardPile(ref Position10);
            }
            if (TableauPositions >= 9)
            {
                DrawCardPile(ref Position9);
            }
            if (TableauPositions >= 8)
            {
                DrawCardPile(ref Position8);
            }
            if (TableauPositions >= 7)
            {
                DrawCardPile(ref Position7);
            }
            if (TableauPositions >= 6)
            {
                DrawCardPile(ref Position6);
            }
            if (TableauPositions >= 5)
            {
                DrawCardPile(ref Position5);
            }
            if (TableauPositions >= 4)
            {
                DrawCardPile(ref Position4);
            }
            DrawCardPile(ref Position3);
            DrawCardPile(ref Position2);
            DrawCardPile(ref Position1);
            // Stock and waste are drawn only for games that report having them.
            if (CurrentGame.GetStockExists() == true)
            {
                DrawStock();
            }
            if (CurrentGame.GetWasteExists() == true)
            {
                DrawWaste();
            }
            // A WasteSeperator.X of 0 means no marker. Otherwise a bar 3 pixels wide runs from 6
            // pixels above to 106 pixels below the Y value.
            if (WasteSeperator.X != 0)
            {
                // Mark the start of where talon in Pyramid changes
                primitiveBatch.Begin(PrimitiveType.TriangleList);
                DrawRectangle(WasteSeperator.X, WasteSeperator.X + 3, WasteSeperator.Y - 6f, WasteSeperator.Y + 106f, Color.White);
                primitiveBatch.End();
            }
            DrawFoundation(ref F1Pile);
            DrawFoundation(ref F2Pile);
            DrawFoundation(ref F3Pile);
            DrawFoundation(ref F4Pile);
            // Foundations 5 to 8 appear only when FoundationPositions is exactly 8.
            if (FoundationPositions == 8)
            {
                DrawFoundation(ref F5Pile);
                DrawFoundation(ref F6Pile);
                DrawFoundation(ref F7Pile);
                DrawFoundation(ref F8Pile);
            }
            if (StoragePositions >= 1)
            {
                DrawStorage(ref Storage1);
            }
            if (StoragePositions >= 2)
            {
                DrawStorage(ref Storage2);
            }
            if (StoragePositions >= 3)
            {
                DrawStorage(ref Storage3);
            }
            if (StoragePositions >= 4)
            {
                DrawStorage(ref Storage4);
            }
            if (CurrentGame.GetReserveExists() == true)
            {
                DrawReserve();
            }
            // Held piles are drawn last so cards being moved appear above every other pile.
            if (MCardNum > 0)
            {
                DrawMPile();
            }
            if (M2CardNum > 0)
            {
                DrawM2Pile();
            }
        }
        

        private void DrawCardPile(ref CardPile myCardPile)
        {
            // Y is shifted by ViewY so the layout scrolls vertically.
            Vector2 myVec = new Vector2(myCardPile.Location.X, myCardPile.Location.Y - ViewY);
            Color TContColor = Color.Black;
            if (GameOptions.Background == "Winter" || GameOptions.Background == "Wood" || GameOptions.Background == "Simple Blue" || GameOptions.Background == "Autumn")
            {
                TContColor = Color.White;
            }
            int lastSelectedIndex = PileSelection;
            // The pile is drawn as an empty space when it has no cards, or when every card in it
            // is currently held by MPile or M2Pile, since the held count then equals its total.
            if (myCardPile.TotalCards == 0 || (MPile == myCardPile.Name && myCardPile.TotalCards == MCardNum) || (M2Pile == myCardPile.Name && myCardPile.TotalCards == M2CardNum))
            {
                // Draw blank Card space
                if (HighlightTest(ref myCardPile, GetPileIndex(myCardPile.Name)) == true)
                {
                    // The highlight is inset 5 pixels, giving a 61 by 86 rectangle behind the
                    // placeholder.
                    primitiveBatch.Begin(PrimitiveType.TriangleList);
                    DrawRectangle(myVec.X + 5, myVec.X + 66, myVec.Y + 5, myVec.Y + 91, new Color(173, 214, 218, 255));
                    primitiveBatch.End();
                }
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                // The King space rule shows the king placeholder; otherwise the plain card space
                // is shown.
                if (SpaceRule == "King")
                {
                    spriteBatch.Draw(CardSpaceKing, myVec, Color.White);
                    if (GameOptions.Background == "Winter" || GameOptions.Background == "Wood" || GameOptions.Background == "Simple Blue" || GameOptions.Background == "Autumn")
                    {
                        spriteBatch.Draw(CardSpaceKing, myVec, Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(CardSpaceKing, myVec, Color.White);
                    }
                }
                else
                {
                    spriteBatch.Draw(CardSpace, myVec, Color.White);
                    
                }
                spriteBatch.End();
                return;
            }

            else
            {
                // figure out how many cards to draw
                int CardIndex = myCardPile.TotalCards - 1;
                // Indexes below LimNum are held cards and are left to the held-pile renderers.
                // Cards go from the highest index down with growing offsets, so index 0 is the
                // front card. For example, 5 cards with MCardNum 2 draw indexes 4, 3 and 2.
                int LimNum = 0;
                if (myCardPile.Name == MPile)
                {
                    LimNum = MCardNum;
                    // In drag-and-drop mode the held count comes from HeldNum rather than
                    // MCardNum.
                    if (DragNDrop)
                    {
                        LimNum = HeldNum;
                    }
                }
                if (myCardPile.Name == M2Pile)
                {
                    LimNum = M2CardNum;
                }
                int TableauCardOffset = TableauCardSpacing;
                if (myCardPile.Selected == false)
                {
                    // Interaction/Selected: If card with game cursor then hilight it
                    bool isHighlighted = HighlightTest(ref myCardPile, GetPileIndex(myCardPile.Name));
                    // Only the front-most visible card, at index LimNum, takes the cursor
                    // highlight. The rest pass Selected, which is false in this branch.
                    while (CardIndex >= LimNum)
                    {
                        if (CardIndex == LimNum)
                        {
                            // this is selected card
                            DrawCard(myCardPile.PackOrder[CardIndex], myCardPile.PackStatus[CardIndex], myVec, isHighlighted);
                        }
                        else
                        {
                            DrawCard(myCardPile.PackOrder[CardIndex], myCardPile.PackStatus[CardIndex], myVec, myCardPile.Selected);
                        }
                        // The "Right" tableau style fans cards horizontally; any other style fans
                        // them downward.
                        if (CurrentGame.GetTableauStyle() == "Right")
                        {
                            myVec.X = myVec.X + TableauCardOffset;
                        }
                        else
                        {
                            myVec.Y = myVec.Y + TableauCardOffset;
                        }
                        CardIndex--;
                        
                    }
                }
                else
                {
                    // In drag-and-drop mode the held cards are left out of a selected pile and
                    // nothing is tinted.
                    if (DragNDrop)
                    {
                         while (CardIndex >= LimNum)
                        {
                            DrawCard(myCardPile.PackOrder[CardIndex], myCardPile.PackStatus[CardIndex], myVec, false);
                            if (CurrentGame.GetTableauStyle() == "Right")
                            {
                                myVec.X = myVec.X + TableauCardOffset;
                            }
                            else
                            {
                                myVec.Y = myVec.Y + TableauCardOffset;
                            }
                            CardIndex--;
                            
                        }
                    }
                    else
                    {
                        // In click mode every card is drawn and those with index up to
                        // PileSelection are tinted. For example, PileSelection 2 in a 6-card pile
                        // tints indexes 2, 1 and 0, the front three.
                        while (CardIndex >= 0)
                        {
                            if (CardIndex <= lastSelectedIndex)
                            {
                                DrawCard(myCardPile.PackOrder[CardIndex], myCardPile.PackStatus[CardIndex], myVec, myCardPile.Selected);
                            }
                            else
                            {
                                DrawCard(myCardPile.PackOrder[CardIndex], myCardPile.PackStatus[CardIndex], myVec, false);
                            }
                            if (CurrentGame.GetTableauStyle() == "Right")
                            {
                                myVec.X = myVec.X + TableauCardOffset;
                            }
                            else
                            {
                                myVec.Y = myVec.Y + TableauCardOffset;
                            }
                            CardIndex--;
                            
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Status 0 or 1 shows the card back. Any other status shows the face, tinted light blue
        /// when selected. Each call opens and closes its own sprite batch.
        /// </summary>
        private void DrawCard(string myCardType, int myCardStatus, Vector2 myVec, bool mySelected)
        {
            DeckCard TargetCard = ChooseCard(myCardType);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            if (myCardStatus == 0 || myCardStatus == 1)
            {
                TargetCard.Texture = CardBack;
                spriteBatch.Draw(TargetCard.Texture, myVec, Color.White);
            }
            else
            {
                if (mySelected == true)
                {
                    spriteBatch.Draw(TargetCard.Texture, myVec, Color.LightBlue);
                }
                else
                {
                    spriteBatch.Draw(TargetCard.Texture, myVec, Color.White);
                }
            }
            spriteBatch.End();
        }
        /// <summary>
        /// Reserve slots holding "none" are empty and skipped. Every other slot is drawn face up by
        /// passing status 3. "HorizontalSpread" spaces slots 40 pixels apart; any other layout
        /// stacks them 24 pixels down.
        /// </summary>
        private void DrawReserve()
        {
            Vector2 myVec;
            int slotIndex = 0;
            if (CurrentGame.GetReserveLayout() == "HorizontalSpread")
            {
                while (slotIndex < ReserveSize)
                {
                    // For example, slot 2 is drawn at Reserve.Location.X + 80.
                    myVec = new Vector2(Reserve.Location.X + (slotIndex * 40), Reserve.Location.Y - ViewY);
                    if (ReserveNumber == slotIndex)
                    {
                        // In the horizontal layout the selected slot is drawn tinted only without
                        // drag-and-drop; with drag-and-drop it is not drawn at all.
                        if (Reserve.PackOrder[slotIndex] != "none" && GameOptions.UseDragNDrop == false)
                        {
                            DrawCard(Reserve.PackOrder[slotIndex], 3, myVec, true);
                        }
                    }
                    else
                    {
                        if (Reserve.PackOrder[slotIndex] != "none")
                        {
                            DrawCard(Reserve.PackOrder[slotIndex], 3, myVec, false);
                        }
                    }
                    slotIndex++;

                }
            }
            else
            {
                while (slotIndex < ReserveSize)
                {
                    // For example, slot 3 is drawn 72 pixels below the reserve's scrolled top.
                    myVec = new Vector2(Reserve.Location.X, Reserve.Location.Y - ViewY + (slotIndex * 24));
                    if (Reserve.PackOrder[slotIndex] != "none")
                    {
                        if (ReserveNumber == slotIndex)
                        {
                            if (GameOptions.UseDragNDrop == false)
                            {
                                DrawCard(Reserve.PackOrder[slotIndex], 3, myVec, true);
                            }
                            else
                            {
                                // In the vertical layout with drag-and-drop, the selected slot
                                // shows untinted until a drag begins and is hidden while it is
                                // being dragged.
                                if (DragNDrop == false)
                                {
                                    DrawCard(Reserve.PackOrder[slotIndex], 3, myVec, false);
                                }
                            }
                        }
                        else
                        {
                            if (Reserve.PackOrder[slotIndex] != "none")
                            {
                                DrawCard(Reserve.PackOrder[slotIndex], 3, myVec, false);
                            }
                        }
                    }
                    slotIndex++;

                }
            }
        }
        /// <summary>
        /// An empty stock shows a ban placeholder when there is nothing to redeal or the redeal
        /// limit is reached; a limit of -1 means unlimited. Otherwise it shows a redeal
        /// placeholder. A non-empty stock stacks extra backs shifted up and left past 5, 10, 15 and
        /// 20 cards to suggest thickness, so 12 cards draw 3 backs.
        /// </summary>
        private void DrawStock()
        {
            Vector2 myVec = Stock.Location;
            myVec.Y = myVec.Y - ViewY;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            
            if (Stock.TotalCards == 0)
            {
                // For example, StockTurnsAllowed 3 with StockCounter 3 shows the ban placeholder
                // even when the waste still holds cards.
                if (Waste.TotalCards == 0 || ((StockCounter >= StockTurnsAllowed) && (StockTurnsAllowed != -1)))
                {
                    spriteBatch.Draw(CardSpaceBan, myVec, Color.White);
                    spriteBatch.End();
                    return;
                }
                spriteBatch.Draw(StockSpaceAllow, myVec, Color.White);
                spriteBatch.End();
                return;
            }
            spriteBatch.Draw(CardBack, myVec, Color.White);
            if (Stock.TotalCards > 5)
            {
                myVec.X = Stock.Location.X;
                myVec.Y = Stock.Location.Y - 1f - ViewY;
                spriteBatch.Draw(CardBack, myVec, Color.White);
            }
            if (Stock.TotalCards > 10)
            {
                myVec.X = Stock.Location.X - 2f;
                myVec.Y = Stock.Location.Y - 2f - ViewY;
                spriteBatch.Draw(CardBack, myVec, Color.White);
            }
            if (Stock.TotalCards > 15)
            {
                myVec.X = Stock.Location.X - 4f;
                myVec.Y = Stock.Location.Y - 3f - ViewY;
                spriteBatch.Draw(CardBack, myVec, Color.White);
            }
            if (Stock.TotalCards > 20)
            {
                myVec.X = Stock.Location.X - 6f;
                myVec.Y = Stock.Location.Y - 4f - ViewY;
                spriteBatch.Draw(CardBack, myVec, Color.White);
            }
            spriteBatch.End();
        }
        /// <summary>
        /// Only one waste card is shown. Index 0 is the top card and index 1 the card beneath it.
        /// The empty space also appears while the last remaining card is being dragged.
        /// </summary>
        private void DrawWaste() 
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            Vector2 myVec = new Vector2(Waste.Location.X, Waste.Location.Y - ViewY);
            if (Waste.TotalCards == 0 || ((Waste.Selected == true) && Waste.TotalCards == 1 && DragNDrop))
            {
                spriteBatch.Draw(CardSpace, myVec, Color.White);
                spriteBatch.End();
                return;
            }
            // While dragging, the card under the held one is shown, and nothing at all is drawn if
            // there is none. In click mode the top card is tinted light blue.
            if (Waste.Selected == true)
            {
                if (DragNDrop)
                {
                    if (Waste.TotalCards > 1)
                    {
                        spriteBatch.Draw(ChooseCard(Waste.PackOrder[1]).Texture, myVec, Color.White);
                    }
                }
                else
                {
                    spriteBatch.Draw(Waste.TopCard.Texture, myVec, Color.LightBlue);
                }
             }
            else
            {
                // When the waste is the source of a held move, the card under the held one is
                // shown. If both held piles come from the waste, index 2 is drawn over index 1.
                if (MPile == "Waste" || M2Pile == "Waste")
                {
                    
                        spriteBatch.Draw(ChooseCard(Waste.PackOrder[1]).Texture, myVec, Color.White);
                        if (MPile == "Waste" && M2Pile == "Waste")
                        {
                            spriteBatch.Draw(ChooseCard(Waste.PackOrder[2]).Texture, myVec, Color.White);
                        }
                }
                else
                {
                    spriteBatch.Draw(Waste.TopCard.Texture, myVec, Color.White);
                }
            }
            spriteBatch.End();
        }
    }
}
