/*
 * Draws three menu screens: a multi-page options panel, a ten-row leaderboard and a profile
 * picker. Each method picks a panel origin, draws background and button art in one alpha-blended
 * sprite batch, ends it, then opens another batch for text. On options pages 2 to 4, tick boxes
 * and slider knobs follow in a primitiveBatch Begin/End pair. OptionsPageNum, the press flags,
 * GameOptions, HighScoreList and the profile storage folder decide what appears. Many row and box
 * Y values are absolute screen coordinates that line up with the panel only because panelPos.Y is
 * 100 in every branch.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

namespace WinSolitaire
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Draws the background for the current page, the page counter, the scroll and press
		/// buttons, and then the text and controls for that page number. Pages 1 and 7 get only a
		/// background and a counter; a number outside 1 to 7 draws no background.
		/// </summary>
		private void DrawOptionsPage()
		{
			Vector2 panelPos;
			// Widescreen pins the 500-wide panel at x 390. Otherwise it is centred, so VPW 800
			// gives (800 - 500) / 2 = 150.
			if (this.enableWidescreen)
			{
				panelPos = new Vector2(390f, 100f);
			}
			else
			{
				panelPos = new Vector2((this.VPW - 500f) / 2f, 100f);
			}
			this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			if (this.OptionsPageNum == 2 || this.OptionsPageNum == 3 || this.OptionsPageNum == 4)
			{
				this.spriteBatch.Draw(this.BasicMenuTex, panelPos, Color.White);
			}
			if (this.OptionsPageNum == 5)
			{
				this.spriteBatch.Draw(this.content.Load<Texture2D>("MenuImages/DeckSel"), panelPos, Color.White);
			}
			if (this.OptionsPageNum == 6)
			{
				this.spriteBatch.Draw(this.content.Load<Texture2D>("MenuImages/BackgroundSel"), panelPos, Color.White);
			}
			if (this.OptionsPageNum == 1)
			{
				this.spriteBatch.Draw(this.content.Load<Texture2D>("MenuImages/ControlsPage"), panelPos, Color.White);
			}
			if (this.OptionsPageNum == 7)
			{
				this.spriteBatch.Draw(this.CreditsPage, panelPos, Color.White);
			}
			// The deck and background pages move the "n/max" counter to x + 214, since their
			// artwork differs from the basic menu panel.
			if (this.OptionsPageNum == 5 || this.OptionsPageNum == 6)
			{
				this.spriteBatch.DrawString(this.Tuffy, this.OptionsPageNum.ToString() + "/" + this.MaxOptionsPageNum.ToString(), new Vector2(panelPos.X + 214f, panelPos.Y + 20f), Color.Black);
			}
			else
			{
				this.spriteBatch.DrawString(this.Tuffy, this.OptionsPageNum.ToString() + "/" + this.MaxOptionsPageNum.ToString(), new Vector2(panelPos.X + 440f, panelPos.Y + 20f), Color.Black);
			}
			// Both scroll buttons sit at a fixed screen Y of 400 rather than relative to
			// panelPos.Y; the pressed flag only swaps the texture.
			if (this.ScrollUpPressed)
			{
				this.spriteBatch.Draw(this.ScrollLeftBtnPress, new Vector2(panelPos.X + 60f, 400f), Color.White);
			}
			else
			{
				this.spriteBatch.Draw(this.ScrollLeftBtn, new Vector2(panelPos.X + 60f, 400f), Color.White);
			}
			if (this.ScrollDownPressed)
			{
				this.spriteBatch.Draw(this.ScrollRightBtnPress, new Vector2(panelPos.X + 120f, 400f), Color.White);
			}
			else
			{
				this.spriteBatch.Draw(this.ScrollRightBtn, new Vector2(panelPos.X + 120f, 400f), Color.White);
			}
			if (this.LeaderBtnDown)
			{
				this.spriteBatch.Draw(this.LeaderBoardPress, new Vector2(panelPos.X + 215f, panelPos.Y + 292f), Color.White);
			}
			this.spriteBatch.End();
			// Text starts at panelPos.Y + 20 = 120; each page moves this one cursor step by step,
			// so the order of the adjustments below sets every row's position.
			Vector2 textPos = new Vector2(panelPos.X + 220f, panelPos.Y + 20f);
			Vector2 textOrigin = new Vector2(0f, 0f);
			if (this.OptionsPageNum == 2)
			{
				this.spriteBatch.Begin();
				this.spriteBatch.DrawString(this.Tuffy, "OPTIONS", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				// Check marks fall on rows at Y 143, 191, 239, 287 and 335, 48 apart, each lined
				// up with a tick box spanning that row plus one to about 19 pixels.
				textPos.X = panelPos.X + 36f;
				textPos.Y = textPos.Y + 23f;
				// The first label reads "Disable", so its mark shows when UseDragNDrop is false,
				// the reverse of the flag.
				if (!this.GameOptions.UseDragNDrop)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", textPos, Color.Red);
				}
				textPos.Y = textPos.Y + 48f;
				if (this.enableWidescreen)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", textPos, Color.Red);
				}
				textPos.Y = textPos.Y + 48f;
				if (this.GameOptions.DisableAutoAtEnd)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", textPos, Color.Red);
				}
				textPos.Y = textPos.Y + 48f;
				if (this.GameOptions.AutoNewGame)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", textPos, Color.Red);
				}
				textPos.Y = textPos.Y + 48f;
				// The fifth row is shared: on Xbox builds it shows DndVision, on others
				// UseAutoLogin. The label chosen at the end of this page must stay in step with
				// this branch.
				if (!this.IsXboxBuild)
				{
					if (this.GameOptions.UseAutoLogin)
					{
						this.spriteBatch.DrawString(this.Tuffy, "X", textPos, Color.Red);
					}
				}
				else if (this.GameOptions.DndVision)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", textPos, Color.Red);
				}
				textPos.Y = textPos.Y + 48f;
				// After the marks the cursor is at 383; subtracting 240 returns it to 143 so the
				// labels start on the first row.
				textPos.Y = textPos.Y - 240f;
				textPos.X = panelPos.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Disable Drag and Drop", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				textPos.Y = textPos.Y + 24f;
				// The hint line takes the 24-pixel half-row between labels, so "Enable Widescreen"
				// still lands on 191 on every build.
				if (!this.IsXboxBuild)
				{
					this.spriteBatch.DrawString(this.Tuffy, "      (Recommended for Laptops)", textPos, Color.Black);
				}
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Enable Widescreen", textPos, Color.Black);
				textPos.Y = textPos.Y + 48f;
				this.spriteBatch.DrawString(this.Tuffy, "Disable Auto Mode at end of game", textPos, Color.Black);
				textPos.Y = textPos.Y + 48f;
				this.spriteBatch.DrawString(this.Tuffy, "Automatically start new game", textPos, Color.Black);
				textPos.Y = textPos.Y + 48f;
				if (!this.IsXboxBuild)
				{
					this.spriteBatch.DrawString(this.Tuffy, "Automatically use this profile", textPos, Color.Black);
				}
				else
				{
					this.spriteBatch.DrawString(this.Tuffy, "Use Drag and Drop Highlighting", textPos, Color.Black);
				}
				this.spriteBatch.End();
				this.primitiveBatch.Begin(PrimitiveType.TriangleList);
				// When the current game forces widescreen, a half-transparent fill at fixed screen
				// coordinates covers the widescreen row (Y 192 to 210).
				if (this.CurrentGame.ForceWidescreen())
				{
					this.DrawRectangle(490f, 630f, 192f, 210f, new Color(210, 210, 180, 150));
				}
				// Box Y spans are absolute; moving panelPos.Y would separate them from the text
				// rows.
				this.DrawTickBox(panelPos.X + 31f, panelPos.X + 51f, 144f, 162f, 2f, Color.DimGray);
				this.DrawTickBox(panelPos.X + 31f, panelPos.X + 51f, 192f, 210f, 2f, Color.DimGray);
				this.DrawTickBox(panelPos.X + 31f, panelPos.X + 51f, 240f, 258f, 2f, Color.DimGray);
				this.DrawTickBox(panelPos.X + 31f, panelPos.X + 51f, 288f, 306f, 2f, Color.DimGray);
				this.DrawTickBox(panelPos.X + 31f, panelPos.X + 51f, 336f, 354f, 2f, Color.DimGray);
				this.primitiveBatch.End();
			}
			if (this.OptionsPageNum == 3)
			{
				this.spriteBatch.Begin();
				this.spriteBatch.DrawString(this.Tuffy, "OPTIONS", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				textPos.X = panelPos.X + 37f;
				textPos.Y = textPos.Y + 23f;
				if (this.GameOptions.UseFreeCursor)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", textPos, Color.Red, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				}
				textPos.Y = textPos.Y + 1f;
				textPos.X = panelPos.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Free Cursor with Left Stick", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				textPos.Y = textPos.Y + 48f;
				textPos.X = panelPos.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Cursor Speed", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				// The slider track is drawn as text: bars at Y 186 and dots at 173, with X from
				// panelPos.X + 210 and the dots 2 pixels to the right.
				textPos.Y = textPos.Y - 6f;
				textPos.X = panelPos.X + 210f;
				this.spriteBatch.DrawString(this.LargeFont, "|                   |", textPos, Color.Black, 0f, textOrigin, 0.8f, SpriteEffects.None, 0.5f);
				textPos.Y = textPos.Y - 13f;
				textPos.X = textPos.X + 2f;
				this.spriteBatch.DrawString(this.LargeFont, " . . . . . . . . .", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				this.spriteBatch.End();
				this.primitiveBatch.Begin(PrimitiveType.TriangleList);
				this.DrawTickBox(panelPos.X + 31f, panelPos.X + 51f, 144f, 162f, 2f, Color.DimGray);
				// The knob moves 16 pixels per unit of CurSpeed above 10. With CurSpeed 15: (15 -
				// 10) * 16 = 80, so the knob's left edge is panelPos.X + 286, 8 pixels wide.
				textPos.X = (this.CurSpeed - 10f) * 16f + panelPos.X + 206f;
				this.DrawRectangle(textPos.X, textPos.X + 8f, 194f, 208f, Color.DimGray);
				this.primitiveBatch.End();
			}
			if (this.OptionsPageNum == 4)
			{
				this.spriteBatch.Begin();
				this.spriteBatch.DrawString(this.Tuffy, "OPTIONS", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				textPos.X = panelPos.X + 37f;
				textPos.Y = textPos.Y + 23f;
				if (this.GameOptions.UseSoundFX)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", textPos, Color.Red, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				}
				textPos.X = panelPos.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Play Sound Effects", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				textPos.Y = textPos.Y + 48f;
				textPos.X = panelPos.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Effects Volume", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				textPos.Y = textPos.Y - 6f;
				textPos.X = panelPos.X + 210f;
				this.spriteBatch.DrawString(this.LargeFont, "|                   |", textPos, Color.Black, 0f, textOrigin, 0.8f, SpriteEffects.None, 0.5f);
				textPos.Y = textPos.Y - 13f;
				textPos.X = textPos.X + 2f;
				this.spriteBatch.DrawString(this.LargeFont, " . . . . . . . . .", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				textPos.X = panelPos.X + 37f;
				// After the effects slider the cursor is at 172; adding 67 puts the music check
				// mark on row 239, lined up with the second tick box.
				textPos.Y = textPos.Y + 67f;
				if (this.GameOptions.UseMusic)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", textPos, Color.Red, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				}
				textPos.X = panelPos.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Play Music From Library", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				textPos.Y = textPos.Y + 48f;
				textPos.X = panelPos.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Music Volume", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				textPos.Y = textPos.Y - 6f;
				textPos.X = panelPos.X + 210f;
				this.spriteBatch.DrawString(this.LargeFont, "|                   |", textPos, Color.Black, 0f, textOrigin, 0.8f, SpriteEffects.None, 0.5f);
				textPos.Y = textPos.Y - 13f;
				textPos.X = textPos.X + 2f;
				this.spriteBatch.DrawString(this.LargeFont, " . . . . . . . . .", textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
				this.spriteBatch.End();
				this.primitiveBatch.Begin(PrimitiveType.TriangleList);
				this.DrawTickBox(panelPos.X + 31f, panelPos.X + 51f, 144f, 162f, 2f, Color.DimGray);
				this.DrawTickBox(panelPos.X + 31f, panelPos.X + 51f, 240f, 258f, 2f, Color.DimGray);
				// Volumes are scaled over 160 pixels. FXVolume 0.5 gives 80, so the knob starts at
				// panelPos.X + 286 in the Y band 194 to 208; the music knob uses 290 to 304.
				textPos.X = this.FXVolume * 160f + panelPos.X + 206f;
				this.DrawRectangle(textPos.X, textPos.X + 8f, 194f, 208f, Color.DimGray);
				textPos.X = this.MusicVolume * 160f + panelPos.X + 206f;
				this.DrawRectangle(textPos.X, textPos.X + 8f, 290f, 304f, Color.DimGray);
				this.primitiveBatch.End();
			}
			// This block calls Begin but not End. The batch stays open into the shared block for
			// pages 5 and 6 below, which ends it. Any new page number added here must
			// also reach that End, or the next Begin will throw.
			if (this.OptionsPageNum == 5)
			{
				this.spriteBatch.Begin();
				textPos.Y = 143f;
				textPos.X = panelPos.X + 40f;
				this.spriteBatch.DrawString(this.Tuffy, "Renveto", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Simple Blue", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Simple Red", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Green Glow", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Pebbles", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Palm", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Daisy", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Sunset", textPos, Color.Black);
			}
			// Background names use the same column and 24-pixel steps from Y 143 as the deck list;
			// this batch, like the deck one, is ended in the shared block below.
			if (this.OptionsPageNum == 6)
			{
				this.spriteBatch.Begin();
				textPos.Y = 143f;
				textPos.X = panelPos.X + 40f;
				this.spriteBatch.DrawString(this.Tuffy, "Green Canvas", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Simple Green", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Simple Blue", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Autumn", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Winter", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Wood", textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Clouds", textPos, Color.Black);
			}
			// Shared by both pages: the current card and background names, then previews. The
			// background preview is drawn only when BackSel is set.
			if (this.OptionsPageNum == 5 || this.OptionsPageNum == 6)
			{
				textPos.X = panelPos.X + 260f;
				textPos.Y = 264f;
				this.spriteBatch.DrawString(this.Tuffy, "Card Type:  " + this.CardName, textPos, Color.Black);
				// Two steps of 24 leave an empty line between the card type and background rows
				// (264, then 312).
				textPos.Y = textPos.Y + 24f;
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Background:  " + this.GameOptions.Background, textPos, Color.Black);
				textPos.Y = textPos.Y + 24f;
				if (this.BackSel != null)
				{
					this.spriteBatch.Draw(this.BackSel, new Vector2(panelPos.X + 251f, panelPos.Y + 20f), Color.White);
				}
				// The ace of spades texture is drawn 18 pixels below the right card back, so it
				// overlaps it; draw order keeps the ace on top.
				this.spriteBatch.Draw(this.CardBack, new Vector2(panelPos.X + 385f, panelPos.Y + 30f), Color.White);
				this.spriteBatch.Draw(this.Deck.AceS.Texture, new Vector2(panelPos.X + 385f, panelPos.Y + 48f), Color.White);
				this.spriteBatch.Draw(this.CardBack, new Vector2(panelPos.X + 275f, panelPos.Y + 30f), Color.White);
				this.spriteBatch.End();
			}
		}

		/// <summary>
		/// Draws the leaderboard panel and ten rows of name, score, time and date from
		/// HighScoreList. Row index NewLBPos gets a coloured band behind it.
		/// </summary>
		private void DrawLeaderBoard()
		{
			Vector2 panelPos;
			if (this.enableWidescreen)
			{
				panelPos = new Vector2(390f, 100f);
			}
			else
			{
				panelPos = new Vector2((this.VPW - 500f) / 2f, 100f);
			}
			this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			this.spriteBatch.Draw(this.LeaderBoard, panelPos, Color.White);
			// The pressed button art sits at panelPos.X + 213, two pixels left of the options
			// page's copy.
			if (this.LeaderBtnDown)
			{
				this.spriteBatch.Draw(this.LeaderBoardPress, new Vector2(panelPos.X + 213f, panelPos.Y + 292f), Color.White);
			}
			this.spriteBatch.End();
			Vector2 textPos = new Vector2(panelPos.X + 80f, panelPos.Y + 19f);
			Vector2 textOrigin = new Vector2(0f, 0f);
			this.spriteBatch.Begin();
			// Row i is drawn at Y panelPos.Y + 19 + 24 * (i + 1), so row 0 is at 143 and row 9 at
			// 359. Each HighScoreList array must hold at least ten entries.
			for (int i = 0; i < 10; i++)
			{
				// The band is drawn before textPos.Y advances, so it sits at the new row's Y minus
				// 2 or minus 1. Odd rows use green, even rows yellow, and a NewLBPos outside 0 to
				// 9 draws no band.
				if (i == this.NewLBPos)
				{
					if (i == 1 || i == 3 || i == 5 || i == 7 || i == 9)
					{
						this.spriteBatch.Draw(this.LBGreen, new Vector2(panelPos.X + 10f, textPos.Y + 22f), Color.White);
					}
					else
					{
						this.spriteBatch.Draw(this.LBYellow, new Vector2(panelPos.X + 9f, textPos.Y + 23f), Color.White);
					}
				}
				// Columns relative to panelPos.X: name at 30, score at 270, time at 335 and date
				// at 397.
				textPos.X = panelPos.X + 30f;
				string cellText = this.HighScoreList.Name[i];
				textPos.Y = textPos.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, cellText, textPos, Color.Black);
				textPos.X = textPos.X + 240f;
				cellText = this.HighScoreList.HiScore[i].ToString();
				this.spriteBatch.DrawString(this.Tuffy, cellText, textPos, Color.Black);
				textPos.X = textPos.X + 65f;
				cellText = this.HighScoreList.HMSTime[i];
				float timeWidth = this.Tuffy.MeasureString(cellText).X;
				// Wide time strings are nudged 6 pixels left. The check after the draw undoes the nudge, so the
				// date column that follows keeps its position.
				if (timeWidth > 41f)
				{
					textPos.X = textPos.X - 6f;
				}
				this.spriteBatch.DrawString(this.Tuffy, cellText, textPos, Color.Black);
				if (timeWidth > 41f)
				{
					textPos.X = textPos.X + 6f;
				}
				textPos.X = textPos.X + 62f;
				// For a short date string of length 10, Remove(6, 2) leaves 8 characters.
				cellText = this.HighScoreList.Date[i].ToShortDateString();
				// The century, the two characters before the last two, is cut from the short date,
				// so a four-digit year shows as two digits. A string shorter than 4 characters
				// makes Remove throw.
				cellText = cellText.Remove(cellText.Length - 4, 2);
				this.spriteBatch.DrawString(this.Tuffy, cellText, textPos, Color.Black, 0f, textOrigin, 1f, SpriteEffects.None, 0.5f);
			}
			this.spriteBatch.End();
		}

		/// <summary>
		/// Draws the profile panel: a name entry line with a blinking cursor or a placeholder, then
		/// the names of the saved profiles, with the active one in red.
		/// </summary>
		private void DrawProfilePage()
		{
			this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			// The panel is 260 wide and centred: VPW 800 gives x 270, and the centre line used for
			// the names is x + 130.
			Vector2 panelPos = new Vector2((this.VPW - 260f) / 2f, 100f);
			this.spriteBatch.Draw(this.content.Load<Texture2D>("MenuImages/Profile Page"), panelPos, Color.White);
			if (this.LeaderBtnDown)
			{
				this.spriteBatch.Draw(this.LeaderBoardPress, new Vector2(panelPos.X + 95f, panelPos.Y + 198f), Color.White);
			}
			Vector2 textPos = new Vector2(panelPos.X + 80f, panelPos.Y + 22f);
			string displayName;
			if (this.NewProfileInput)
			{
				// The countdown runs once per call. At -1 the cursor flips between "" and "|" and
				// resets to 10, so each state lasts 11 calls.
				this.KeyCursorTimer--;
				if (this.KeyCursorTimer == -1)
				{
					if (this.KeyCursor == "")
					{
						this.KeyCursor = "|";
					}
					else
					{
						this.KeyCursor = "";
					}
					this.KeyCursorTimer = 10;
				}
				displayName = this.NewProfileString + this.KeyCursor;
			}
			else
			{
				displayName = "[ new profile ]";
			}
			// This equals panelPos.X + 80, the same column used for the other profile text.
			textPos.X = (this.VPW - 260f) / 2f + 80f;
			textPos.Y = textPos.Y + 24f;
			this.spriteBatch.DrawString(this.Tuffy, displayName, textPos, Color.Black);
			// The storage folder is opened and listed on every call; only the file paths are kept,
			// and the container is disposed before drawing.
			StorageContainer storageContainer = this.device.OpenContainer("WSProfiles");
			string[] files = Directory.GetFiles(storageContainer.Path);
			storageContainer.Dispose();
			for (int i = 0; i < files.Length; i++)
			{
				// The folder part of the path, whatever its length, is stripped.
				displayName = Path.GetFileName(files[i]);
				// The last 7 characters of each file name are dropped; names of 7 characters or
				// fewer are shown whole.
				if (displayName.Length > 7)
				{
					displayName = displayName.Remove(displayName.Length - 7, 7);
				}
				Vector2 nameSize = this.Tuffy.MeasureString(displayName);
				// Names are centred by subtracting half their measured width from the panel's
				// centre x.
				textPos.X = (this.VPW - 260f) / 2f + 130f - nameSize.X / 2f;
				textPos.Y = textPos.Y + 24f;
				// Names land at Y 170, 194, 218, 242 and 266; the sixth would be at 290, so at
				// most five are shown. Later files are still measured but not drawn.
				if (textPos.Y < 275f)
				{
					// The comparison is an exact, case-sensitive string match against the trimmed
					// name.
					if (this.ProfileName == displayName)
					{
						this.spriteBatch.DrawString(this.Tuffy, displayName, textPos, Color.Red);
					}
					else
					{
						this.spriteBatch.DrawString(this.Tuffy, displayName, textPos, Color.Black);
					}
				}
			}
			this.spriteBatch.End();
		}
	}
}
