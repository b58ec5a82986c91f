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
		private void DrawOptionsPage()
		{
			Vector2 vector;
			if (this.enableWidescreen)
			{
				vector = new Vector2(390f, 100f);
			}
			else
			{
				// Without widescreen, the 500-pixel-wide panel is centred horizontally.
				vector = new Vector2((this.VPW - 500f) / 2f, 100f);
			}
			this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			if (this.OptionsPageNum == 2 || this.OptionsPageNum == 3 || this.OptionsPageNum == 4)
			{
				this.spriteBatch.Draw(this.BasicMenuTex, vector, Color.White);
			}
			if (this.OptionsPageNum == 5)
			{
				this.spriteBatch.Draw(this.content.Load<Texture2D>("MenuImages/DeckSel"), vector, Color.White);
			}
			if (this.OptionsPageNum == 6)
			{
				this.spriteBatch.Draw(this.content.Load<Texture2D>("MenuImages/BackgroundSel"), vector, Color.White);
			}
			if (this.OptionsPageNum == 1)
			{
				this.spriteBatch.Draw(this.content.Load<Texture2D>("MenuImages/ControlsPage"), vector, Color.White);
			}
			if (this.OptionsPageNum == 7)
			{
				this.spriteBatch.Draw(this.CreditsPage, vector, Color.White);
			}
			// Pages 5 and 6 carry preview art on the right, so their page counter is placed
			// further left.
			if (this.OptionsPageNum == 5 || this.OptionsPageNum == 6)
			{
				this.spriteBatch.DrawString(this.Tuffy, this.OptionsPageNum.ToString() + "/" + this.MaxOptionsPageNum.ToString(), new Vector2(vector.X + 214f, vector.Y + 20f), Color.Black);
			}
			else
			{
				this.spriteBatch.DrawString(this.Tuffy, this.OptionsPageNum.ToString() + "/" + this.MaxOptionsPageNum.ToString(), new Vector2(vector.X + 440f, vector.Y + 20f), Color.Black);
			}
			if (this.ScrollUpPressed)
			{
				this.spriteBatch.Draw(this.ScrollLeftBtnPress, new Vector2(vector.X + 60f, 400f), Color.White);
			}
			else
			{
				this.spriteBatch.Draw(this.ScrollLeftBtn, new Vector2(vector.X + 60f, 400f), Color.White);
			}
			if (this.ScrollDownPressed)
			{
				this.spriteBatch.Draw(this.ScrollRightBtnPress, new Vector2(vector.X + 120f, 400f), Color.White);
			}
			else
			{
				this.spriteBatch.Draw(this.ScrollRightBtn, new Vector2(vector.X + 120f, 400f), Color.White);
			}
			if (this.LeaderBtnDown)
			{
				this.spriteBatch.Draw(this.LeaderBoardPress, new Vector2(vector.X + 215f, vector.Y + 292f), Color.White);
			}
			this.spriteBatch.End();
			Vector2 vector2 = new Vector2(vector.X + 220f, vector.Y + 20f);
			Vector2 zero = new Vector2(0f, 0f);
			if (this.OptionsPageNum == 2)
			{
				this.spriteBatch.Begin();
				this.spriteBatch.DrawString(this.Tuffy, "OPTIONS", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.X = vector.X + 36f;
				vector2.Y = vector2.Y + 23f;
				if (!this.GameOptions.UseDragNDrop)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", vector2, Color.Red);
				}
				vector2.Y = vector2.Y + 48f;
				if (this.enableWidescreen)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", vector2, Color.Red);
				}
				vector2.Y = vector2.Y + 48f;
				if (this.GameOptions.DisableAutoAtEnd)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", vector2, Color.Red);
				}
				vector2.Y = vector2.Y + 48f;
				if (this.GameOptions.AutoNewGame)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", vector2, Color.Red);
				}
				vector2.Y = vector2.Y + 48f;
				if (!this.IsXboxBuild)
				{
					if (this.GameOptions.UseAutoLogin)
					{
						this.spriteBatch.DrawString(this.Tuffy, "X", vector2, Color.Red);
					}
				}
				else if (this.GameOptions.DndVision)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", vector2, Color.Red);
				}
				vector2.Y = vector2.Y + 48f;
				// The five rows above each advanced Y by 48, so subtracting 240 (5 × 48) returns
				// to the first row. The labels can then be drawn beside their X marks.
				vector2.Y = vector2.Y - 240f;
				vector2.X = vector.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Disable Drag and Drop", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				// The first label takes two 24-pixel lines, the second holding a hint on non-Xbox
				// builds. Together they keep the 48-pixel row pitch used by the X marks.
				vector2.Y = vector2.Y + 24f;
				if (!this.IsXboxBuild)
				{
					this.spriteBatch.DrawString(this.Tuffy, "      (Recommended for Laptops)", vector2, Color.Black);
				}
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Enable Widescreen", vector2, Color.Black);
				vector2.Y = vector2.Y + 48f;
				this.spriteBatch.DrawString(this.Tuffy, "Disable Auto Mode at end of game", vector2, Color.Black);
				vector2.Y = vector2.Y + 48f;
				this.spriteBatch.DrawString(this.Tuffy, "Automatically start new game", vector2, Color.Black);
				vector2.Y = vector2.Y + 48f;
				if (!this.IsXboxBuild)
				{
					this.spriteBatch.DrawString(this.Tuffy, "Automatically use this profile", vector2, Color.Black);
				}
				else
				{
					this.spriteBatch.DrawString(this.Tuffy, "Use Drag and Drop Highlighting", vector2, Color.Black);
				}
				this.spriteBatch.End();
				// Primitives are drawn after the sprite batch ends, so the boxes and knobs land on
				// top of the page text.
				this.primitiveBatch.Begin(PrimitiveType.TriangleList);
				// When the current game forces widescreen, a translucent box is drawn over the
				// widescreen row.
				if (this.CurrentGame.ForceWidescreen())
				{
					Color c = new Color(210, 210, 180, 150);
					this.DrawRectangle(490f, 630f, 192f, 210f, c);
				}
				// The tick boxes sit at Y 144, 192, 240, 288 and 336, 48 apart. This matches the
				// row spacing of the X marks drawn above.
				this.DrawTickBox(vector.X + 31f, vector.X + 51f, 144f, 162f, 2f, Color.DimGray);
				this.DrawTickBox(vector.X + 31f, vector.X + 51f, 192f, 210f, 2f, Color.DimGray);
				this.DrawTickBox(vector.X + 31f, vector.X + 51f, 240f, 258f, 2f, Color.DimGray);
				this.DrawTickBox(vector.X + 31f, vector.X + 51f, 288f, 306f, 2f, Color.DimGray);
				this.DrawTickBox(vector.X + 31f, vector.X + 51f, 336f, 354f, 2f, Color.DimGray);
				this.primitiveBatch.End();
			}
			if (this.OptionsPageNum == 3)
			{
				this.spriteBatch.Begin();
				this.spriteBatch.DrawString(this.Tuffy, "OPTIONS", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.X = vector.X + 37f;
				vector2.Y = vector2.Y + 23f;
				if (this.GameOptions.UseFreeCursor)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", vector2, Color.Red, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				}
				vector2.Y = vector2.Y + 1f;
				vector2.X = vector.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Free Cursor with Left Stick", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.Y = vector2.Y + 48f;
				vector2.X = vector.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Cursor Speed", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.Y = vector2.Y - 6f;
				vector2.X = vector.X + 210f;
				this.spriteBatch.DrawString(this.LargeFont, "|                   |", vector2, Color.Black, 0f, zero, 0.8f, SpriteEffects.None, 0.5f);
				vector2.Y = vector2.Y - 13f;
				vector2.X = vector2.X + 2f;
				this.spriteBatch.DrawString(this.LargeFont, " . . . . . . . . .", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				this.spriteBatch.End();
				this.primitiveBatch.Begin(PrimitiveType.TriangleList);
				this.DrawTickBox(vector.X + 31f, vector.X + 51f, 144f, 162f, 2f, Color.DimGray);
				// This maps cursor speed onto the slider track, 16 pixels per unit from speed 10.
				// For example, speed 10 puts the knob at X+206 and speed 20 at X+366, the same
				// span as the volume sliders.
				vector2.X = (this.CurSpeed - 10f) * 16f + vector.X + 206f;
				this.DrawRectangle(vector2.X, vector2.X + 8f, 194f, 208f, Color.DimGray);
				this.primitiveBatch.End();
			}
			if (this.OptionsPageNum == 4)
			{
				this.spriteBatch.Begin();
				this.spriteBatch.DrawString(this.Tuffy, "OPTIONS", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.X = vector.X + 37f;
				vector2.Y = vector2.Y + 23f;
				if (this.GameOptions.UseSoundFX)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", vector2, Color.Red, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				}
				vector2.X = vector.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Play Sound Effects", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.Y = vector2.Y + 48f;
				vector2.X = vector.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Effects Volume", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.Y = vector2.Y - 6f;
				vector2.X = vector.X + 210f;
				this.spriteBatch.DrawString(this.LargeFont, "|                   |", vector2, Color.Black, 0f, zero, 0.8f, SpriteEffects.None, 0.5f);
				vector2.Y = vector2.Y - 13f;
				vector2.X = vector2.X + 2f;
				this.spriteBatch.DrawString(this.LargeFont, " . . . . . . . . .", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.X = vector.X + 37f;
				vector2.Y = vector2.Y + 67f;
				if (this.GameOptions.UseMusic)
				{
					this.spriteBatch.DrawString(this.Tuffy, "X", vector2, Color.Red, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				}
				vector2.X = vector.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Play Music From Library", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.Y = vector2.Y + 48f;
				vector2.X = vector.X + 60f;
				this.spriteBatch.DrawString(this.Tuffy, "Music Volume", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				vector2.Y = vector2.Y - 6f;
				vector2.X = vector.X + 210f;
				this.spriteBatch.DrawString(this.LargeFont, "|                   |", vector2, Color.Black, 0f, zero, 0.8f, SpriteEffects.None, 0.5f);
				vector2.Y = vector2.Y - 13f;
				vector2.X = vector2.X + 2f;
				this.spriteBatch.DrawString(this.LargeFont, " . . . . . . . . .", vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
				this.spriteBatch.End();
				this.primitiveBatch.Begin(PrimitiveType.TriangleList);
				this.DrawTickBox(vector.X + 31f, vector.X + 51f, 144f, 162f, 2f, Color.DimGray);
				this.DrawTickBox(vector.X + 31f, vector.X + 51f, 240f, 258f, 2f, Color.DimGray);
				// Volume in the range 0 to 1 spans 160 pixels starting at X+206. A volume of 0.5
				// places the 8-pixel knob at X+286.
				vector2.X = this.FXVolume * 160f + vector.X + 206f;
				this.DrawRectangle(vector2.X, vector2.X + 8f, 194f, 208f, Color.DimGray);
				vector2.X = this.MusicVolume * 160f + vector.X + 206f;
				this.DrawRectangle(vector2.X, vector2.X + 8f, 290f, 304f, Color.DimGray);
				this.primitiveBatch.End();
			}
			// This block calls Begin but not End. The batch stays open into the shared block for
			// pages 5 and 6 below, which ends it at line 291. Any new page number added here must
			// also reach that End, or the next Begin will throw.
			if (this.OptionsPageNum == 5)
			{
				this.spriteBatch.Begin();
				vector2.Y = 143f;
				vector2.X = (vector2.X = vector.X + 40f);
				this.spriteBatch.DrawString(this.Tuffy, "Renveto", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Simple Blue", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Simple Red", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Green Glow", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Pebbles", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Palm", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Daisy", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Sunset", vector2, Color.Black);
			}
			if (this.OptionsPageNum == 6)
			{
				this.spriteBatch.Begin();
				vector2.Y = 143f;
				vector2.X = (vector2.X = vector.X + 40f);
				this.spriteBatch.DrawString(this.Tuffy, "Green Canvas", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Simple Green", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Simple Blue", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Autumn", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Winter", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Wood", vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Clouds", vector2, Color.Black);
			}
			// This block assumes the batch was opened by the page 5 or page 6 block above. It
			// draws the current card and background summary, then closes that batch.
			if (this.OptionsPageNum == 5 || this.OptionsPageNum == 6)
			{
				vector2.X = vector.X + 260f;
				vector2.Y = 264f;
				this.spriteBatch.DrawString(this.Tuffy, "Card Type:  " + this.CardName, vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, "Background:  " + this.GameOptions.Background, vector2, Color.Black);
				vector2.Y = vector2.Y + 24f;
				// BackSel may be null, in which case no background preview is drawn.
				if (this.BackSel != null)
				{
					this.spriteBatch.Draw(this.BackSel, new Vector2(vector.X + 251f, vector.Y + 20f), Color.White);
				}
				this.spriteBatch.Draw(this.CardBack, new Vector2(vector.X + 385f, vector.Y + 30f), Color.White);
				this.spriteBatch.Draw(this.Deck.AceS.Texture, new Vector2(vector.X + 385f, vector.Y + 48f), Color.White);
				this.spriteBatch.Draw(this.CardBack, new Vector2(vector.X + 275f, vector.Y + 30f), Color.White);
				this.spriteBatch.End();
			}
		}

		private void DrawLeaderBoard()
		{
			Vector2 vector;
			if (this.enableWidescreen)
			{
				vector = new Vector2(390f, 100f);
			}
			else
			{
				vector = new Vector2((this.VPW - 500f) / 2f, 100f);
			}
			this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			this.spriteBatch.Draw(this.LeaderBoard, vector, Color.White);
			if (this.LeaderBtnDown)
			{
				this.spriteBatch.Draw(this.LeaderBoardPress, new Vector2(vector.X + 213f, vector.Y + 292f), Color.White);
			}
			this.spriteBatch.End();
			Vector2 vector2 = new Vector2(vector.X + 80f, vector.Y + 19f);
			Vector2 zero = new Vector2(0f, 0f);
			this.spriteBatch.Begin();
			// Exactly ten rows are read, so Name, HiScore, HMSTime and Date must each hold at
			// least ten entries.
			for (int i = 0; i < 10; i++)
			{
				// Only the row matching NewLBPos is highlighted. A value outside 0 to 9 highlights
				// nothing.
				if (i == this.NewLBPos)
				{
					// Odd rows get the green bar and even rows the yellow one. The two textures
					// use offsets one pixel apart.
					if (i == 1 || i == 3 || i == 5 || i == 7 || i == 9)
					{
						this.spriteBatch.Draw(this.LBGreen, new Vector2(vector.X + 10f, vector2.Y + 22f), Color.White);
					}
					else
					{
						this.spriteBatch.Draw(this.LBYellow, new Vector2(vector.X + 9f, vector2.Y + 23f), Color.White);
					}
				}
				vector2.X = vector.X + 30f;
				string text = this.HighScoreList.Name[i];
				vector2.Y = vector2.Y + 24f;
				this.spriteBatch.DrawString(this.Tuffy, text, vector2, Color.Black);
				vector2.X = vector2.X + 240f;
				text = this.HighScoreList.HiScore[i].ToString();
				this.spriteBatch.DrawString(this.Tuffy, text, vector2, Color.Black);
				vector2.X = vector2.X + 65f;
				text = this.HighScoreList.HMSTime[i];
				float num = this.Tuffy.MeasureString(text).X;
				// Wide time strings are nudged 6 pixels left. Line 346 undoes the nudge, so the
				// date column that follows keeps its position.
				if (num > 41f)
				{
					vector2.X = vector2.X - 6f;
				}
				this.spriteBatch.DrawString(this.Tuffy, text, vector2, Color.Black);
				if (num > 41f)
				{
					vector2.X = vector2.X + 6f;
				}
				vector2.X = vector2.X + 62f;
				text = this.HighScoreList.Date[i].ToShortDateString();
				// The century, the two characters before the last two, is cut from the short date,
				// so a four-digit year shows as two digits. A string shorter than 4 characters
				// makes Remove throw.
				text = text.Remove(text.Length - 4, 2);
				this.spriteBatch.DrawString(this.Tuffy, text, vector2, Color.Black, 0f, zero, 1f, SpriteEffects.None, 0.5f);
			}
			this.spriteBatch.End();
		}

		private void DrawProfilePage()
		{
			this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			// The profile panel is 260 pixels wide and centred horizontally.
			Vector2 vector = new Vector2((this.VPW - 260f) / 2f, 100f);
			this.spriteBatch.Draw(this.content.Load<Texture2D>("MenuImages/Profile Page"), vector, Color.White);
			if (this.LeaderBtnDown)
			{
				this.spriteBatch.Draw(this.LeaderBoardPress, new Vector2(vector.X + 95f, vector.Y + 198f), Color.White);
			}
			Vector2 vector2 = new Vector2(vector.X + 80f, vector.Y + 22f);
			string text;
			if (this.NewProfileInput)
			{
				// The cursor counts down once per draw. On reaching -1 it toggles and resets to
				// 10, so the bar blinks every 11 frames.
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
				text = this.NewProfileString + this.KeyCursor;
			}
			else
			{
				text = "[ new profile ]";
			}
			// This equals vector.X + 80, the same column used for the other profile text.
			vector2.X = (this.VPW - 260f) / 2f + 80f;
			vector2.Y = vector2.Y + 24f;
			this.spriteBatch.DrawString(this.Tuffy, text, vector2, Color.Black);
			// The container is disposed as soon as the file list is read. Only the returned path
			// strings are used afterwards.
			StorageContainer storageContainer = this.device.OpenContainer("WSProfiles");
			string[] files = Directory.GetFiles(storageContainer.Path);
			storageContainer.Dispose();
			string[] array = files;
			for (int i = 0; i < array.Length; i++)
			{
				string text3 = array[i];
				// The folder part of the path, whatever its length, is stripped.
				text = Path.GetFileName(text3);
				// The last 7 characters are dropped only from names longer than 7. Shorter names
				// are shown whole.
				if (text.Length > 7)
				{
					text = text.Remove(text.Length - 7, 7);
				}
				Vector2 vector4 = this.Tuffy.MeasureString(text);
				// The name is centred on the panel's midpoint, 130 pixels into the 260-wide panel.
				vector2.X = (this.VPW - 260f) / 2f + 130f - vector4.X / 2f;
				vector2.Y = vector2.Y + 24f;
				// Y still advances for every file, but rows at or below 275 are not drawn. The
				// list is therefore clipped to what fits in the panel.
				if (vector2.Y < 275f)
				{
					// The active profile is shown in red.
					if (this.ProfileName == text)
					{
						this.spriteBatch.DrawString(this.Tuffy, text, vector2, Color.Red);
					}
					else
					{
						this.spriteBatch.DrawString(this.Tuffy, text, vector2, Color.Black);
					}
				}
			}
			this.spriteBatch.End();
		}
	}
}
