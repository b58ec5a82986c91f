/*
 * Draws the solitaire program's menu screens (game selection, statistics, rules, about, splash),
 * fits an offscreen render target onto the screen, and plays music from the device media library.
 * Each menu method picks a panel origin, either fixed for widescreen or centred on VPW. It then
 * draws the background, pressed or unpressed button images and text inside one spriteBatch
 * Begin/End pair. When scaling is enabled and drawBuffer exists, BeginDraw points rendering at
 * drawBuffer and EndDraw copies it back to the back buffer. GetMediaLibrary starts a random album,
 * and LibraryMusicCheck and MediaPlayer_ActiveSongChanged then advance tracks through the shared
 * currenttrack, MusicLibrayAlbum and SongTimer.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace WinSolitaire
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Draws the game-selection panel: a background, a preview for GameSel, a ten-row list
		/// starting at GameSelIndex with a mark beside the selected game, and the selected game's
		/// name, win ratio and difficulty.
		/// </summary>
		private void DrawGameSelection()
		{
			Vector2 MenuVpos;
			// Widescreen uses a fixed x of 390; otherwise the 500-pixel-wide panel is centred,
			// e.g. VPW 800 gives x = (800 - 500) / 2 = 150.
			if (enableWidescreen)
			{
				MenuVpos = new Vector2(390, 100);
			}
			else
			{
				MenuVpos = new Vector2((VPW - 500) / 2, 100);
			}
			spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			// ContentManager caches loaded assets by name, so loading by path every frame returns
			// the same texture after the first load.
			spriteBatch.Draw(content.Load<Texture2D>("MenuImages/GameSel Memory"), MenuVpos, Color.White);
			Texture2D GameSelTemp = null;
			// The checks are separate ifs, not else-ifs, so all of them run each frame, and some
			// games share a preview (Spiderette uses the Klondike image). A name matching none of
			// them leaves GameSelTemp null and no preview is drawn.
			if ((GameSel == "Klondike") || (GameSel == "Spiderette"))
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Klondike");
			}
			if (GameSel == "Klondike by Threes")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Klondike");
			}
			if (GameSel == "Legion")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Legion");
			}
			if (GameSel == "FreeCell")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel FreeCell");
			}
			if (GameSel == "Memory Hard")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel MemoryHard");
			}
			if (GameSel == "Stonewall")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Stonewall");
			}
			if ((GameSel == "Canfield") || (GameSel == "Rainbow"))
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Canfield");
			}
			if (GameSel == "Board")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Board");
			}
			if (GameSel == "Whitehead")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Board");
			}
			if (GameSel == "Maria")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Maria");
			}
			if (GameSel == "Batsford")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Batsford");
			}
			if (GameSel == "Easthaven")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Easthaven");
			}
			if ((GameSel == "Spider") || (GameSel == "Spider Two Suit"))
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Spider");
			}
			if (GameSel == "Spider One Suit")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel SpiderOne");
			}
			if (GameSel == "Osmosis")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Osmosis");
			}
			if (GameSel == "Peek")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Peek");
			}
			if (GameSel == "King Albert")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel King Albert");
			}
			if ((GameSel == "Forty Thieves") || (GameSel == "Joker Forty Thieves"))
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Forty Thieves");
			}
			if (GameSel == "Beleaguered Castle")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Beleaguered");
			}
			if (GameSel == "Yukon")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Yukon");
			}
			if (GameSel == "Mrs Mop")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Mrs Mop");
			}
			if (GameSel == "Streets and Alleys")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Streets and Alleys");
			}
			if (GameSel == "Scorpion")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Scorpion");
			}
			if (GameSel == "Ace to King")
			{
				GameSelTemp = content.Load<Texture2D>("MenuImages/GameSel Ace to King");
			}
			if (GameSelTemp != null)
			{
				// The preview sits 253 pixels right of and 20 pixels below the panel origin.
				spriteBatch.Draw(GameSelTemp, new Vector2(MenuVpos.X + 253, MenuVpos.Y + 20), Color.White);
			}
			if (LeaderBtnDown)
			{
				// The button row uses absolute y values (392 and 400) rather than offsets from
				// MenuVpos.Y.
				spriteBatch.Draw(LeaderBoardPress, new Vector2(MenuVpos.X + 213, 392), Color.White);
			}
			if (ScrollUpPressed)
			{
				spriteBatch.Draw(ScrollUpBtnPress, new Vector2(MenuVpos.X + 60, 400), Color.White);
			}
			else
			{
				spriteBatch.Draw(ScrollUpBtn, new Vector2(MenuVpos.X + 60, 400), Color.White);
			}
			if (ScrollDownPressed)
			{
				spriteBatch.Draw(ScrollDownBtnPress, new Vector2(MenuVpos.X + 120, 400), Color.White);
			}
			else
			{
				spriteBatch.Draw(ScrollDownBtn, new Vector2(MenuVpos.X + 120, 400), Color.White);
			}
			// The buy button is drawn only while Guide reports trial mode.
			if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
			{
				if (BuyBtnPressed)
				{
					spriteBatch.Draw(BuyBtnDown, new Vector2(MenuVpos.X + 360, 400), Color.White);
				}
				else
				{
					spriteBatch.Draw(BuyBtn, new Vector2(MenuVpos.X + 360, 400), Color.White);
				}

			}


			Vector2 GameSelPos = new Vector2(MenuVpos.X + 30, 121);
			string RenderText;
			Vector2 TuffyCenter = new Vector2(0, 0);
			GameSelPos.Y = 120;
			GameSelPos.X = MenuVpos.X + 60;
			// Only this last assignment counts: rows start at x offset 30, y 119, and each row
			// adds 24 before drawing, so the first row lands at y 143.
			GameSelPos = new Vector2(MenuVpos.X + 30, 119);
			// Row n shows the game at GameSelIndex + n, e.g. GameSelIndex 3 lists games 3 to 12;
			// the selected row also gets a mark 180 pixels right and 5 down.
			for (int n = 0; n < 10; n++)
			{
				RenderText = CurrentGame.GetGameType(GameSelIndex + n);
				GameSelPos.Y += 24;
				if (GameSel == RenderText)
				{
					spriteBatch.Draw(content.Load<Texture2D>("MenuImages/GameSelMark"), new Vector2(GameSelPos.X + 180, GameSelPos.Y + 5), Color.White);
				}
				spriteBatch.DrawString(Tuffy, RenderText, GameSelPos, Color.Black, 0, TuffyCenter, 1, SpriteEffects.None, 0.5f);
			}
			// The details column starts 260 pixels right of the panel origin.
			GameSelPos.X = MenuVpos.X + 260;

			// The default label pads the name with six spaces; the longer names below get fewer,
			// and "Joker Forty Thieves" gets none after the colon.
			RenderText = "Game:      " + GameSel;
			if (GameSel == "Klondike by Threes")
			{
				RenderText = "Game: " + GameSel;
			}
			if (GameSel == "Beleaguered Castle")
			{
				RenderText = "Game: " + GameSel;
			}
			if (GameSel == "Streets and Alleys")
			{
				RenderText = "Game: " + GameSel;
			}
			if (GameSel == "Joker Forty Thieves")
			{
				RenderText = "Game:" + GameSel;
			}
			if (GameSel == "Spider Two Suit")
			{
				RenderText = "Game:   " + GameSel;
			}
			if (GameSel == "Spider One Suit")
			{
				RenderText = "Game:   " + GameSel;
			}
			// The three detail rows fall at y 264, 288 and 312.
			GameSelPos.Y = 264;
			spriteBatch.DrawString(Tuffy, RenderText, GameSelPos, Color.Black, 0, TuffyCenter, 1, SpriteEffects.None, 0.5f);

			RenderText = "Win Ratio:  " + CurrentGame.GetWinRatio(GameSel);
			GameSelPos.Y += 24;
			spriteBatch.DrawString(Tuffy, RenderText, GameSelPos, Color.Black, 0, TuffyCenter, 1, SpriteEffects.None, 0.5f);

			RenderText = "Difficulty:  " + CurrentGame.GetDifficulty(GameSel);
			GameSelPos.Y += 24;
			spriteBatch.DrawString(Tuffy, RenderText, GameSelPos, Color.Black, 0, TuffyCenter, 1, SpriteEffects.None, 0.5f);
			spriteBatch.End();

		}

		/// <summary>
		/// Draws the statistics page for the game at StatsPageNum. Counts from Player1 are centred
		/// on column offsets 160 and 425, followed by the game title and challenge text. A 3D medal
		/// model is drawn after the sprite batch ends.
		/// </summary>
		private void DrawStatistics()
		{
			Vector2 MenuVpos;
			if (enableWidescreen)
			{
				MenuVpos = new Vector2(390, 100);
			}
			else
			{
				MenuVpos = new Vector2((VPW - 500) / 2, 100);
			}
			spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			spriteBatch.Draw(content.Load<Texture2D>("MenuImages/StatsPage"), MenuVpos, Color.White);
			// This page reuses the ScrollUpPressed and ScrollDownPressed flags but draws left and
			// right arrows for them.
			if (ScrollUpPressed)
			{
				spriteBatch.Draw(ScrollLeftBtnPress, new Vector2(MenuVpos.X + 60, 400), Color.White);
			}
			else
			{
				spriteBatch.Draw(ScrollLeftBtn, new Vector2(MenuVpos.X + 60, 400), Color.White);
			}
			if (ScrollDownPressed)
			{
				spriteBatch.Draw(ScrollRightBtnPress, new Vector2(MenuVpos.X + 120, 400), Color.White);
			}
			else
			{
				spriteBatch.Draw(ScrollRightBtn, new Vector2(MenuVpos.X + 120, 400), Color.White);
			}
			if (StatsLBDown)
			{
				spriteBatch.Draw(StatsLBBtnDown, new Vector2(MenuVpos.X + 360, 400), Color.White);
			}
			else
			{
				spriteBatch.Draw(StatsLBBtn, new Vector2(MenuVpos.X + 360, 400), Color.White);
			}
			if (LeaderBtnDown)
			{
				spriteBatch.Draw(LeaderBoardPress, new Vector2(MenuVpos.X + 213, MenuVpos.Y + 292), Color.White);
			}
			Vector2 TextPos = new Vector2(MenuVpos.X + 60, MenuVpos.Y + 31);
			string RenderText;

			Vector2 TuffyCenter = new Vector2(0, 0);
			TextPos.X += 100;
			TextPos.Y = 168;
			RenderText = Player1.GetGamesPlayed(StatsPageNum).ToString();
			// Each value is centred on x offset 160 by subtracting half its measured width; e.g. a
			// 40-pixel-wide string starts at MenuVpos.X + 140.
			TextPos.X = MenuVpos.X + 160 - Tuffy.MeasureString(RenderText).X / 2;
			spriteBatch.DrawString(Tuffy, RenderText, TextPos, Color.Red);
			RenderText = Player1.GetGamesWon(StatsPageNum).ToString();
			TextPos.Y = 191;
			TextPos.X = MenuVpos.X + 160 - Tuffy.MeasureString(RenderText).X / 2;
			spriteBatch.DrawString(Tuffy, RenderText, TextPos, Color.Red);
			RenderText = Player1.GetStreak(StatsPageNum).ToString();
			TextPos.Y = 216;
			TextPos.X = MenuVpos.X + 160 - Tuffy.MeasureString(RenderText).X / 2;
			spriteBatch.DrawString(Tuffy, RenderText, TextPos, Color.Red, 0, TuffyCenter, 1, SpriteEffects.None, 0.5f);
			TextPos.X += 260;
			// The percentage is guarded against zero games played, which shows "-". The value is
			// cut to its first four characters, not rounded: 2 won of 3 gives 66.66667, shown as
			// "66.6", while 100 stays "100".
			if (Player1.GetGamesPlayed(StatsPageNum) != 0)
			{
				RenderText = ((float)Player1.GetGamesWon(StatsPageNum) / (float)Player1.GetGamesPlayed(StatsPageNum) * 100).ToString();
				if (RenderText.Length > 4)
				{
					RenderText = RenderText.Remove(4, RenderText.Length - 4);
				}
			}
			else
			{
				RenderText = "-";
			}

			TextPos.Y = 191;
			// The percentage shares row y 191 with games won but is centred on x offset 425.
			TextPos.X = MenuVpos.X + 425 - Tuffy.MeasureString(RenderText).X / 2;
			spriteBatch.DrawString(Tuffy, RenderText, TextPos, Color.Red);
			RenderText = Player1.GetMaxStreak(StatsPageNum).ToString();
			TextPos.Y = 216;
			TextPos.X = MenuVpos.X + 425 - Tuffy.MeasureString(RenderText).X / 2;
			spriteBatch.DrawString(Tuffy, RenderText, TextPos, Color.Red);

			RenderText = CurrentGame.GetGameTypeCaps(StatsPageNum);
			TextPos.Y = 120;
			TextPos.X = MenuVpos.X + 250 - Tuffy.MeasureString(RenderText).X / 2;
			TuffyCenter = Tuffy.MeasureString(RenderText) / 2;
			spriteBatch.DrawString(Tuffy, RenderText, TextPos, Color.Black);
			// The challenge is set for StatsPageNum before GetChallengeL1 and GetChallengeL2 are
			// read, so both lines describe this page's game.
			CurrentGame.SetChallenge(StatsPageNum);
			TextPos.X = MenuVpos.X + 190 - Tuffy.MeasureString(CurrentGame.GetChallengeL1).X / 2;
			TuffyCenter = Tuffy.MeasureString(CurrentGame.GetChallengeL1) / 2;
			TextPos.Y = 310;
			spriteBatch.DrawString(Tuffy, CurrentGame.GetChallengeL1, TextPos, Color.Red);
			TextPos.X = MenuVpos.X + 190 - Tuffy.MeasureString(CurrentGame.GetChallengeL2).X / 2;
			TuffyCenter = Tuffy.MeasureString(CurrentGame.GetChallengeL2) / 2;
			TextPos.Y = 335;
			spriteBatch.DrawString(Tuffy, CurrentGame.GetChallengeL2, TextPos, Color.Red);

			// A third line appears only for the percentage challenge; otherwise an empty string is
			// drawn, which shows nothing.
			RenderText = "";
			if (CurrentGame.GetChallengeL1 == "Achieve a Percentage Won of")
			{
				RenderText = " 30 Game Minimum ";
				TextPos.X = MenuVpos.X + 190 - Tuffy.MeasureString(RenderText).X / 2;
			}
			TextPos.Y = 357;
			spriteBatch.DrawString(Tuffy, RenderText, TextPos, Color.Red);
			spriteBatch.End();
			// SpriteBatch turns depth buffering off while it draws, so the batch is ended and
			// depth is switched back on before the 3D medal is drawn.
			GraphicsDevice.RenderState.DepthBufferEnable = true;
			// Medal state 3 draws gold, 2 silver and 1 bronze; any other value draws no medal.
			// Each medal is updated, placed for the current layout by StatsLoc, and then drawn.
			if (Player1.GetMedalState(StatsPageNum) == 3)
			{
				GoldMedal.Update(10, false);
				GoldMedal.StatsLoc(enableWidescreen);
				GoldMedal.DrawModel();
			}
			if (Player1.GetMedalState(StatsPageNum) == 2)
			{
				SilverMedal.Update(10, false);
				SilverMedal.StatsLoc(enableWidescreen);
				SilverMedal.DrawModel();
			}
			if (Player1.GetMedalState(StatsPageNum) == 1)
			{
				BronzeMedal.Update(10, false);
				BronzeMedal.StatsLoc(enableWidescreen);
				BronzeMedal.DrawModel();
			}
		}

		/// <summary>
		/// Draws the rules page: a 640-pixel-wide panel, scroll buttons and the current game's
		/// title centred on x offset 316, then up to ten rule lines from RulesScrollNum onward.
		/// </summary>
		private void DrawRulesPage()
		{
			Vector2 MenuVpos;
			if (enableWidescreen)
			{
				MenuVpos = new Vector2(320, 100);
			}
			else
			{
				MenuVpos = new Vector2((VPW - 640) / 2, 100);

			}
			spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			spriteBatch.Draw(RulesMenuTex, MenuVpos, Color.White);
			if (LeaderBtnDown)
			{
				spriteBatch.Draw(LeaderBoardPress, new Vector2(MenuVpos.X + 285, MenuVpos.Y + 292), Color.White);
			}
			if (ScrollUpPressed)
			{
				spriteBatch.Draw(ScrollUpBtnPress, new Vector2(MenuVpos.X + 110, 400), Color.White);
			}
			else
			{
				spriteBatch.Draw(ScrollUpBtn, new Vector2(MenuVpos.X + 110, 400), Color.White);
			}
			if (ScrollDownPressed)
			{
				spriteBatch.Draw(ScrollDownBtnPress, new Vector2(MenuVpos.X + 170, 400), Color.White);
			}
			else
			{
				spriteBatch.Draw(ScrollDownBtn, new Vector2(MenuVpos.X + 170, 400), Color.White);
			}
			Vector2 TextPos = new Vector2(MenuVpos.X + 316, MenuVpos.Y + 21);
			Vector2 TuffyCenter = new Vector2(0, 0);
			// Centring subtracts half the title's measured width from the panel's x offset of 316.
			TextPos.X -= Tuffy.MeasureString(CurrentGame.GetGameTypeCaps(CurrentGame.GetIndex())).X / 2;
			spriteBatch.DrawString(Tuffy, CurrentGame.GetGameTypeCaps(CurrentGame.GetIndex()), TextPos, Color.Black);
			TextPos.X = MenuVpos.X + 70;
			// Text starts at y = MenuVpos.Y + 21 - 2 = 119, and each drawn line adds 24 first, so
			// the first visible line is at y 143.
			TextPos.Y -= 2;
			string[] ruleLines = CurrentGame.GetLines();
			int lineIndex = 0;
			// lineIndex counts every line, including skipped ones. Lines before RulesScrollNum are
			// skipped and at most 10 lines are drawn. From the second line on, X moves 50 pixels
			// left, so only the first line keeps the wider indent.
			foreach (string myline in ruleLines)
			{
				if (lineIndex == 1)
				{
					TextPos.X -= 50;
				}
				if (RulesScrollNum > lineIndex)
				{
					lineIndex++;
					continue;
				}
				// This break stops after ten drawn lines, at offsets 0 to 9 from RulesScrollNum.
				if ((lineIndex - RulesScrollNum) > 9)
				{
					break;
				}
				TextPos.Y += 24;
				spriteBatch.DrawString(Tuffy, myline, TextPos, Color.Black, 0, TuffyCenter, 1, SpriteEffects.None, 0.5f);
				lineIndex ++;
			}
			spriteBatch.End();
		}

		/// <summary>
		/// Draws the about panel, 420 pixels wide, with only a leaderboard press highlight on top.
		/// </summary>
		private void DrawAboutPage()
		{
			Vector2 MenuVpos;
			if (enableWidescreen)
			{
				MenuVpos = new Vector2(430, 100);
			}
			else
			{
				MenuVpos = new Vector2((VPW - 420) / 2, 100);
			}
			spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			spriteBatch.Draw(AboutMenu, MenuVpos, Color.White);
			if (LeaderBtnDown)
			{
				spriteBatch.Draw(LeaderBoardPress, new Vector2(MenuVpos.X + 175, MenuVpos.Y + 292), Color.White);
			}
			spriteBatch.End();
		}

		/// <summary>
		/// Centres the splash star and logo horizontally at fixed heights of 90 and 420.
		/// </summary>
		private void DrawSplash()
		{
			spriteBatch.Begin();
			spriteBatch.Draw(SplashStar, new Vector2((VPW - SplashStar.Width) / 2, 90), Color.White);
			spriteBatch.Draw(SplashLogo, new Vector2((VPW - SplashLogo.Width) / 2, 420), Color.White);
			spriteBatch.End();

		}

		/// <summary>
		/// Queues six vertices on primitiveBatch as two triangles sharing the diagonal from the top
		/// left to the bottom right corner; it draws nothing directly.
		/// </summary>
		private void DrawRectangle(float myLeft,
								   float myRight,
								   float myTop,
								   float myBottom,
								   Color myColour)
		{

			// Draw the top left triangle.
			primitiveBatch.AddVertex(new Vector2(myLeft, myTop), myColour);
			primitiveBatch.AddVertex(new Vector2(myRight, myTop), myColour);
			primitiveBatch.AddVertex(new Vector2(myRight, myBottom), myColour);

			// Draw the bottom right triangle.
			primitiveBatch.AddVertex(new Vector2(myRight, myBottom), myColour);
			primitiveBatch.AddVertex(new Vector2(myLeft, myBottom), myColour);
			primitiveBatch.AddVertex(new Vector2(myLeft, myTop), myColour);
		}

		/// <summary>
		/// Builds a hollow frame from four strips of width Border inside the given bounds, with
		/// corners covered twice. For example, left 10, right 30 and Border 2 give side strips from
		/// 10 to 12 and from 28 to 30.
		/// </summary>
		private void DrawTickBox(float myLeft,
								 float myRight,
								 float myTop,
								 float myBottom,
								 float Border,
								 Color myColour)
		{
			DrawRectangle(myLeft, myLeft + Border, myTop, myBottom, myColour);
			DrawRectangle(myRight - Border, myRight, myTop, myBottom, myColour);
			DrawRectangle(myLeft, myRight, myTop, myTop + Border, myColour);
			DrawRectangle(myLeft, myRight, myBottom - Border, myBottom, myColour);
		}

		protected override bool BeginDraw()
		{
			// If the base class skips this frame, scaling is not started, so EndDrawScaling has
			// nothing to undo.
			if (!base.BeginDraw())
				return false;

			BeginDrawScaling();

			return true;
		}

		protected override void EndDraw()
		{
			// The offscreen buffer is copied to the back buffer before base.EndDraw presents the
			// frame.
			EndDrawScaling();
			base.EndDraw();
		}

		private void ToggleFullScreen()
		{
			// The presentation parameters are read before the toggle, so IsFullScreen reflects the
			// mode being left. Leaving full screen restores the preferred window size, and
			// entering it uses the adapter's current display size.
			PresentationParameters pp = graphics.GraphicsDevice.PresentationParameters;

			if (pp.IsFullScreen)
			{
				graphics.PreferredBackBufferWidth = preferredWindowWidth;
				graphics.PreferredBackBufferHeight = preferredWindowHeight;
			}
			else
			{
				GraphicsAdapter adap = graphics.GraphicsDevice.CreationParameters.Adapter;

				graphics.PreferredBackBufferWidth = adap.CurrentDisplayMode.Width;
				graphics.PreferredBackBufferHeight = adap.CurrentDisplayMode.Height;
			}

			graphics.ToggleFullScreen();
		}


		private void BeginDrawScaling()
		{
			PresentationParameters pp = graphics.GraphicsDevice.PresentationParameters;

			// Only with scaling enabled and a buffer present are render target 0 and the depth
			// buffer redirected; otherwise drawing goes straight to the back buffer.
			if (enableDrawScaling && drawBuffer != null)
			{
				graphics.GraphicsDevice.SetRenderTarget(0, drawBuffer);
				graphics.GraphicsDevice.DepthStencilBuffer = drawDepthBuffer;
			}
		}

		private void EndDrawScaling()
		{
			// This returns under the opposite of BeginDrawScaling's condition, so the target is
			// restored only when it was redirected.
			if (!enableDrawScaling || drawBuffer == null)
				return;

			// The depth buffer and render target are released before drawBuffer.GetTexture reads
			// the rendered image.
			graphics.GraphicsDevice.DepthStencilBuffer = null;
			graphics.GraphicsDevice.SetRenderTarget(0, null);

			PresentationParameters pp = graphics.GraphicsDevice.PresentationParameters;
			// Fits a 16:9 area into the back buffer. For 1280x1024 (ratio 1.25), height =
			// (int)(1280 / 1.7778 + 0.5) = 720 and offset = (1024 - 720) / 2 = 152. For 1920x800
			// (ratio 2.4), width = (int)(800 * 1.7778 + 0.5) = 1422 and offset = (1920 - 1422) / 2
			// = 249.
			float screenRatio = (float)pp.BackBufferWidth / (float)pp.BackBufferHeight;
			float drawRatio = (float)(16) / (float)(9);
			Rectangle destinationRectangle;

			if (screenRatio <= drawRatio)
			{
				int fittedSize = (int)((float)pp.BackBufferWidth / drawRatio + 0.5f);
				int offset = (pp.BackBufferHeight - fittedSize) / 2;
				destinationRectangle = new Rectangle(0, offset,
													 pp.BackBufferWidth, fittedSize);
			}
			else
			{
				int fittedSize = (int)((float)pp.BackBufferHeight * drawRatio + 0.5f);
				int offset = (pp.BackBufferWidth - fittedSize) / 2;
				destinationRectangle = new Rectangle(offset, 0,
													 fittedSize, pp.BackBufferHeight);

			}

			// In standard-screen mode the fitted rectangle is discarded. The top-left
			// preferredWindowWidth by preferredWindowHeight region of the buffer is copied 1:1,
			// using the same rectangle as source and destination, and the method returns before
			// the depth clear.
			if (enableWidescreen == false)
			{
				destinationRectangle = new Rectangle(0, 0,
													 preferredWindowWidth,
													 preferredWindowHeight);
				Texture2D bufferTexture = drawBuffer.GetTexture();
				spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.None);
				spriteBatch.Draw(bufferTexture,
					 destinationRectangle,
					 destinationRectangle,
					 Color.White);
				spriteBatch.End();
				return;
			}
			// In widescreen mode the depth buffer is cleared and the whole buffer texture is
			// stretched into the fitted rectangle; this code draws nothing outside it.
			graphics.GraphicsDevice.Clear(ClearOptions.DepthBuffer, Color.Black, 1, 0);
			spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.None);

			spriteBatch.Draw(drawBuffer.GetTexture(),
							 destinationRectangle,
							 Color.White);
			spriteBatch.End();
		}

		private void GoStandardscreen()
		{
			// Standard mode calls ChangeRes before StandardscreenShift, while GoWidescreen shifts
			// first. In both, ScaleRatio is computed from preferredWindowHeight after ChangeRes,
			// and SetupMenuBtns runs last.
			enableWidescreen = false;
			ChangeRes();
			StandardscreenShift();
			ScaleRatio = (float)preferredWindowHeight / FixedDrawingHeight;
			SetupMenuBtns();
		}

		private void GoWidescreen()
		{
			enableWidescreen = true;
			WidescreenShift();
			ChangeRes();
			ScaleRatio = (float)preferredWindowHeight / FixedDrawingHeight;
			SetupMenuBtns();

		}

		/// <summary>
		/// Returns how far the view may scroll down: 0 for the "Right" tableau style, otherwise
		/// (TableauCardSpacing + 3) for each card beyond 20 in the largest of the thirteen
		/// positions. For example, 25 cards with spacing 17 give 5 * 20 = 100.
		/// </summary>
		private int GetViewYMax()
		{
			if (CurrentGame.GetTableauStyle() == "Right")
			{
				return 0;
			}
			int largest = 0;
			if (Position1.TotalCards > largest)
			{
				largest = Position1.TotalCards;
			}
			if (Position2.TotalCards > largest)
			{
				largest = Position2.TotalCards;
			}
			if (Position3.TotalCards > largest)
			{
				largest = Position3.TotalCards;
			}
			if (Position4.TotalCards > largest)
			{
				largest = Position4.TotalCards;
			}
			if (Position5.TotalCards > largest)
			{
				largest = Position5.TotalCards;
			}
			if (Position6.TotalCards > largest)
			{
				largest = Position6.TotalCards;
			}
			if (Position7.TotalCards > largest)
			{
				largest = Position7.TotalCards;
			}
			if (Position8.TotalCards > largest)
			{
				largest = Position8.TotalCards;
			}
			if (Position9.TotalCards > largest)
			{
				largest = Position9.TotalCards;
			}
			if (Position10.TotalCards > largest)
			{
				largest = Position10.TotalCards;
			}
			if (Position11.TotalCards > largest)
			{
				largest = Position11.TotalCards;
			}
			if (Position12.TotalCards > largest)
			{
				largest = Position12.TotalCards;
			}
			if (Position13.TotalCards > largest)
			{
				largest = Position13.TotalCards;
			}
			if (largest > 20)
			{
				return (largest - 20) * (TableauCardSpacing + 3);
			}
			return 0;
		}

		private void GetMediaLibrary()
		{
			// The loop keeps the last LocalDevice source it finds; with none, index 0 is used.
			var sources = MediaSource.GetAvailableMediaSources();
			if (sources.Count > 0)
			{
				int localMediaIndex = 0;
				int index = 0;
				foreach (var source in sources)
				{
					// Check for a local media source indicating the media collection
					if (source.MediaSourceType == MediaSourceType.LocalDevice)
					{
						// Cache the index of the local source
						localMediaIndex = index;
					}

					index++;
				}

				// Instantiate the media library with the local source
				sampleMediaLibrary = new MediaLibrary(sources[localMediaIndex]);
                // A library with no albums turns music off and stops here.
                if (sampleMediaLibrary.Albums.Count < 1)
                {
                    GameOptions.UseMusic = false;
                    return;
                }
				// The player's volume is half the music volume option.
				MediaPlayer.Volume = GameOptions.MusicVolume * 0.5f;
				bool searching = true;
				int trial = 0;
				// Up to 10 random picks look for an album with at least one song. If all ten fail,
				// searching stays true and nothing is played.
				while (searching)
				{
					// Random.Next excludes its upper bound, so the pick is always a valid album
					// index.
					MusicLibrayAlbum = rand.Next(0, sampleMediaLibrary.Albums.Count);

					if (sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs.Count > 0)
					{
						searching = false;
					}
					trial++;
					if (trial == 10)
					{
						break;

					}
				}
				if ((!searching) && (GameOptions.UseMusic))
				{
					if (sampleMediaLibrary.Albums.Count == 0)
					{
						return;

					}

					// Playback starts with the album's first song. SongTimer is set 5 seconds
					// ahead, so song-change events and checks before then are ignored.
					currenttrack = 0;
					MediaPlayer.Play(sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs[currenttrack]);
					SongTimer = DateTime.Now.AddSeconds(5);
					MediaPlayer.ActiveSongChanged += new EventHandler(MediaPlayer_ActiveSongChanged);
				}
			}
			else
			{
				GameOptions.UseMusic = false;
			}
		}

		/// <summary>
		/// Polled check that moves on once SongTimer has passed. It plays the next song in the
		/// album, or a random album's first song after the last track, and sets SongTimer to that
		/// song's duration. It relies on sampleMediaLibrary having been set by GetMediaLibrary
		/// while UseMusic is on.
		/// </summary>
		private void LibraryMusicCheck()
		{
			if (!GameOptions.UseMusic)
			{
				return;
			}

			if (SongTimer > DateTime.Now)
			{
				return;
			}
			
			// Comparing with Songs.Count - 1 keeps currenttrack within the album's last index.
			if (currenttrack < sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs.Count - 1)
			{
				currenttrack++;
			}
			else
			{
				if (sampleMediaLibrary.Albums.Count == 0)
				{
					return;
				}
				bool searching = true;
				int limiter = 0;
				while (searching)
				{
					MusicLibrayAlbum = rand.Next(0, sampleMediaLibrary.Albums.Count);

					if (sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs.Count > 0)
					{
						searching = false;

					}
					limiter++;
					// After ten failed picks the method returns without playing or moving
					// SongTimer, so the next call tries again.
					if (limiter == 10)
					{
						return;

					}
				}

				currenttrack = 0;
			}

			MediaPlayer.Play(sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs[currenttrack]);
			SongTimer = DateTime.Now.Add(sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs[currenttrack].Duration);

		}

		/// <summary>
		/// Handles MediaPlayer song changes and shares the timer with LibraryMusicCheck: events
		/// before SongTimer are ignored. Each Play here pushes the timer 15 seconds ahead, and
		/// whichever path runs first after it expires advances the track.
		/// </summary>
		void MediaPlayer_ActiveSongChanged(object sender, EventArgs e)
		{
			if (!GameOptions.UseMusic)
			{
				return;
			}

			if (SongTimer > DateTime.Now)
			{
				return;
			}

			if (currenttrack < sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs.Count - 1)
			{
				currenttrack++;
			}
			else
			{
				// Past the last track a new album with songs is picked; the album just played has
				// some, so the pick ends.
				do
				{
					MusicLibrayAlbum = rand.Next(0, sampleMediaLibrary.Albums.Count);
				} while (sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs.Count == 0);
				currenttrack = 0;
			}
			MediaPlayer.Play(sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs[currenttrack]);
			SongTimer = DateTime.Now.AddSeconds(15);

		}

		/// <summary>
		/// Queues a cue in the first slot of the parallel SoundCueStore and SoundTimeStore arrays
		/// whose name is "none". When every slot is taken the cue is dropped, and a null
		/// GameOptions still lets cues through.
		/// </summary>
		private void AddSoundCue(string cueName, DateTime cueTime)
		{
			// With sound effects off nothing is queued, so nothing done meanwhile sounds later.
			if (GameOptions != null && GameOptions.UseSoundFX == false) { return; }
			for (int n = 0; n < SoundTimeStore.GetLength(0); n++)
			{
				if (SoundCueStore[n] == "none")
				{
					SoundTimeStore[n] = cueTime;
					SoundCueStore[n] = cueName;
					break;
				}
			}
		}
	}


}
