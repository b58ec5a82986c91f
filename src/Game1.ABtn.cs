/*
 * Handles the A button for the solitaire game, sending each press and release to whichever screen,
 * overlay or card area is active. ABtnPress runs on press and records what was grabbed: either the
 * menu, marked by HeldPile "menu", or a card pile with a card count in HeldNum. ABtnRelease runs
 * on release and works down a fixed priority chain: radial menu, game select, rules, leaderboard,
 * statistics, about, options, profile, toolbar buttons, then a drag-and-drop drop and finally the
 * game-specific card tests. Most screen changes are not done here; they are queued by setting
 * WaitEvent and a WaitTimer 300 ms ahead. The hit tests compare Cursor against fixed pixel
 * rectangles, and flags such as LeaderBtnDown or ScrollDownPressed are cleared once the release
 * has acted on them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
namespace WinSolitaire
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Returns at once while the radial menu shows, because that menu acts on release through
        /// RadMenuTest in ABtnRelease.
        /// </summary>
        private void ABtnPress()
        {
            if (ShowRadMenu)
                return;

            // A menu-button hit marks the hold as "menu" and clears MPile and M2Pile so no card
            // pile stays marked. On the game select, statistics or options pages with a scroll
            // arrow down, HoldTimer is set 500 ms ahead; the scroll branches of ABtnRelease move
            // it a day ahead again.
            if (MenuBtnTest())
            {
                HeldPile = "menu";
                MPile = "none";
                M2Pile = "none";
                if ((ShowGameSel || ShowStatistics || ShowOptionsPage) && (ScrollDownPressed || ScrollUpPressed))
                    HoldTimer = DateTime.Now.AddMilliseconds(500);
                return;
            }

            // When MenuOpenTest is true, the press stops here with nothing picked up.
            if (MenuOpenTest())
                return;

            // A pile is picked up only when nothing is already selected. HeldNum starts one above
            // PileSelection, so a PileSelection of 2 gives a HeldNum of 3.
            if (GetCurrentSelected() == "none")
            {
                HeldPile = SelectionTest();
                HeldNum = PileSelection + 1;

                // Single-card piles only ever hold their top card.
                Game1.CardPile? SinglePile = null;
                switch (HeldPile)
                {
                    case "Waste": SinglePile = Waste; break;
                    case "Storage1": SinglePile = Storage1; break;
                    case "Storage2": SinglePile = Storage2; break;
                    case "Storage3": SinglePile = Storage3; break;
                    case "Storage4": SinglePile = Storage4; break;
                }
                // For Waste and the four Storage piles, HeldNum is replaced by 1 if the pile has
                // any card and 0 if it is empty, whatever PileSelection held.
                if (SinglePile != null)
                    HeldNum = SinglePile.Value.TotalCards > 0 ? 1 : 0;

                // The tick cue plays only when SelectionTest found a pile.
                if (HeldPile != "none")
                    AddSoundCue("Card Tick", DateTime.Now);
            }

            // A press above Cursor.Y 32 drops whatever is held, including a pile just picked up
            // above.
            if (Cursor.Y < 32f)
            {
                HeldNum = 0;
                HeldPile = "none";
            }

            // Without drag-and-drop, a press on any F1Pile to F8Pile or Storage pile clears the
            // current selection; other piles keep it.
            if (!GameOptions.UseDragNDrop)
            {
                switch (HeldPile)
                {
                    case "F1Pile":
                    case "F2Pile":
                    case "F3Pile":
                    case "F4Pile":
                    case "F5Pile":
                    case "F6Pile":
                    case "F7Pile":
                    case "F8Pile":
                    case "Storage1":
                    case "Storage2":
                    case "Storage3":
                    case "Storage4":
                        UpdateSelected("none");
                        break;
                }
            }
        }

        /// <summary>
        /// Maps RadMenuIndex 1 to 6 to an action and returns true after a BtnUp cue; any other
        /// index returns false, so ABtnRelease leaves the radial menu open. Choices 1 and 6 end the
        /// player's streak unless the current game was won. Choice 2 sets StatsPageNum to the
        /// current game's index, so statistics open on that game. In trial mode choice 3 shows the
        /// buy page instead of queuing an exit.
        /// </summary>
        private bool RadMenuTest()
        {
            switch (RadMenuIndex)
            {
                case 1:
                    WaitEvent = "OpenGameSel";
                    WaitTimer = DateTime.Now.AddMilliseconds(300);
                    if (!GameWon)
                        Player1.EndStreak();
                    break;
                case 2:
                    WaitEvent = "OpenStats";
                    WaitTimer = DateTime.Now.AddMilliseconds(300);
                    StatsPageNum = CurrentGame.GetIndex();
                    break;
                case 3:
                    if (Guide.IsTrialMode)
                    {
                        ShowBuyItPage = true;
                    }
                    else
                    {
                        WaitEvent = "Exit";
                        WaitTimer = DateTime.Now.AddMilliseconds(300);
                    }
                    break;
                case 4:
                    WaitEvent = "OpenRules";
                    WaitTimer = DateTime.Now.AddMilliseconds(300);
                    break;
                case 5:
                    WaitEvent = "OpenOptions";
                    WaitTimer = DateTime.Now.AddMilliseconds(300);
                    break;
                case 6:
                    if (!GameWon)
                        Player1.EndStreak();
                    NewGame();
                    break;
                default:
                    return false;
            }
            AddSoundCue("BtnUp", DateTime.Now);
            return true;
        }

        /// <summary>
        /// The game list is a column 199 px wide ending at ListX, which is 640 in widescreen and
        /// half of VPW otherwise. A hit in row i selects game type i + GameSelIndex; with
        /// GameSelIndex 3, a click at Y 150 (row 0) selects type 3. The tests are strict, so the
        /// gaps between rows and the exact row edges hit nothing, and GameSel then stays as it was.
        /// </summary>
        private void GameSelLocTest()
        {
            float ListX = enableWidescreen ? 640f : VPW / 2f;
            float[] RowTops = { 143f, 167f, 191f, 215f, 239f, 263f, 287f, 311f, 335f, 359f };
            float[] RowBottoms = { 164f, 187f, 212f, 236f, 260f, 284f, 308f, 333f, 356f, 379f };

            int Row = -1;
            if (Cursor.X > ListX - 199f && Cursor.X < ListX)
            {
                for (int i = 0; i < RowTops.Length; i++)
                {
                    if (Cursor.Y > RowTops[i] && Cursor.Y < RowBottoms[i])
                        Row = i;
                }
            }

            if (Row != -1)
                GameSel = CurrentGame.GetGameType(Row + GameSelIndex);
        }

        private void ProfileLocTest()
        {
            // Nothing is hit-tested while a new profile name is being typed.
            if (NewProfileInput)
                return;

            // Profile names are read from the "WSProfiles" container on every call; only the paths
            // are kept, so the container is disposed before they are used.
            StorageContainer Container = device.OpenContainer("WSProfiles");
            string[] ProfileFiles = Directory.GetFiles(Container.Path);
            Container.Dispose();

            // Each profile path loses its folder part and, when longer than seven characters, its
            // last seven characters, so only the bare profile name is listed and stored in
            // ProfileName.
            for (int i = 0; i < ProfileFiles.Length; i++)
            {
                ProfileFiles[i] = Path.GetFileName(ProfileFiles[i]);
                if (ProfileFiles[i].Length > 7)
                    ProfileFiles[i] = ProfileFiles[i].Remove(ProfileFiles[i].Length - 7, 7);
            }

            // The profile panel is 260 px wide and centred on VPW, with an 11 px inset on each
            // side; with VPW 1280 a hit needs X between 521 and 759.
            float Left = (VPW - 260f) / 2f + 11f;
            float Right = (VPW + 260f) / 2f - 11f;
            if (!(Cursor.X > Left && Cursor.X < Right))
                return;

            // The row from Y 144 to 163 starts entry of a new profile with an empty name and
            // keyboard input turned on.
            if (Cursor.Y > 144f && Cursor.Y < 163f)
            {
                NewProfileInput = true;
                NewProfileString = "";
                EnableKeys = true;
                return;
            }

            // At most the first five names can be picked. Each row is 19 px tall on a 24 px pitch
            // starting at 168, so the second row covers Y 192 to 211.
            for (int i = 0; i < 5 && i < ProfileFiles.Length; i++)
            {
                float Top = 168f + 24f * i;
                if (Cursor.Y > Top && Cursor.Y < Top + 19f)
                    ProfileName = ProfileFiles[i];
            }
        }

        /// <summary>
        /// Hit-tests the current options page relative to myOrigin and returns true when a toggle
        /// or slider on pages 2 to 4 changed. InWideRow is a 460 px band centred on myOrigin.X.
        /// Pages 5 and 6 always end at the final return false.
        /// </summary>
        private bool OptionsPageTest(Microsoft.Xna.Framework.Vector2 myOrigin)
        {
            bool InWideRow = Cursor.X > myOrigin.X - 230f && Cursor.X < myOrigin.X + 230f;
            float SliderLeft = myOrigin.X - 32f;

            // Page 2 has five toggle rows, each 17 px tall on a 48 px pitch from Y 145.
            if (OptionsPageNum == 2 && InWideRow)
            {
                if (Cursor.Y > 145f && Cursor.Y < 162f)
                {
                    GameOptions.UseDragNDrop = !GameOptions.UseDragNDrop;
                    return true;
                }
                if (Cursor.Y > 193f && Cursor.Y < 210f)
                {
                    // The widescreen row does nothing while the current game forces widescreen,
                    // but it still returns true. Otherwise it switches the screen mode and keeps
                    // GameOptions.UseWidescreen and preferWidescreen in step with it.
                    if (!CurrentGame.ForceWidescreen())
                    {
                        if (enableWidescreen)
                        {
                            GoStandardscreen();
                            GameOptions.UseWidescreen = false;
                            preferWidescreen = false;
                        }
                        else
                        {
                            GoWidescreen();
                            GameOptions.UseWidescreen = true;
                            preferWidescreen = true;
                        }
                    }
                    return true;
                }
                if (Cursor.Y > 241f && Cursor.Y < 258f)
                {
                    GameOptions.DisableAutoAtEnd = !GameOptions.DisableAutoAtEnd;
                    return true;
                }
                if (Cursor.Y > 289f && Cursor.Y < 306f)
                {
                    GameOptions.AutoNewGame = !GameOptions.AutoNewGame;
                    return true;
                }
                if (Cursor.Y > 337f && Cursor.Y < 354f)
                {
                    // On the Xbox build the fifth row toggles DndVision. Elsewhere it toggles auto
                    // login, and turning auto login on stores the current ProfileName as the login
                    // name.
                    if (IsXboxBuild)
                    {
                        GameOptions.DndVision = !GameOptions.DndVision;
                    }
                    else if (GameOptions.UseAutoLogin)
                    {
                        GameOptions.UseAutoLogin = false;
                    }
                    else
                    {
                        GameOptions.UseAutoLogin = true;
                        GameOptions.AutoLoginName = ProfileName;
                    }
                    return true;
                }
            }

            if (OptionsPageNum == 3)
            {
                if (InWideRow && Cursor.Y > 145f && Cursor.Y < 162f)
                    GameOptions.UseFreeCursor = !GameOptions.UseFreeCursor;

                // The speed slider has nine cells 16 px wide from SliderLeft, 32 px left of the
                // origin, on Y 196 to 206, and sets CurSpeed to 10 + Step, from 11 to 19. A cursor
                // 40 px right of SliderLeft lies in cell 3 (32 to 48), so CurSpeed becomes 13.
                for (float Step = 1f; Step < 10f; Step++)
                {
                    if (Cursor.X > SliderLeft + (Step - 1f) * 16f && Cursor.X < SliderLeft + Step * 16f && Cursor.Y > 196f && Cursor.Y < 206f)
                    {
                        CurSpeed = 10f + Step;
                        GameOptions.GamePadSpeed = CurSpeed;
                        return true;
                    }
                }
            }

            if (OptionsPageNum == 4)
            {
                if (InWideRow && Cursor.Y > 145f && Cursor.Y < 162f)
                {
                    GameOptions.UseSoundFX = !GameOptions.UseSoundFX;
                    return true;
                }
                if (InWideRow && Cursor.Y > 241f && Cursor.Y < 257f)
                {
                    // Turning music off also stops the player. When turning it on, UseMusic is
                    // checked again after GetMediaLibrary, so playback starts only if it is still
                    // true. SongTimer is then set 5 s ahead and the current track of the chosen
                    // album is played.
                    if (GameOptions.UseMusic)
                    {
                        GameOptions.UseMusic = false;
                        MediaPlayer.Stop();
                    }
                    else
                    {
                        GameOptions.UseMusic = true;
                        GetMediaLibrary();
                        if (GameOptions.UseMusic)
                        {
                            SongTimer = DateTime.Now.AddSeconds(5);
                            MediaPlayer.Play(sampleMediaLibrary.Albums[MusicLibrayAlbum].Songs[currenttrack]);
                        }
                    }
                    return true;
                }

                // The FX slider maps Step to Step / 10, so cells 1 to 9 give 0.1 to 0.9.
                for (float Step = 1f; Step < 10f; Step++)
                {
                    if (Cursor.X > SliderLeft + (Step - 1f) * 16f && Cursor.X < SliderLeft + Step * 16f && Cursor.Y > 196f && Cursor.Y < 206f)
                    {
                        FXVolume = Step / 10f;
                        GameOptions.FXVolume = FXVolume;
                        return true;
                    }
                }

                // The music slider sits on Y 292 to 302, and the player receives half the stored
                // volume: Step 4 stores 0.4 and sets MediaPlayer.Volume to 0.2.
                for (float Step = 1f; Step < 10f; Step++)
                {
                    if (Cursor.X > SliderLeft + (Step - 1f) * 16f && Cursor.X < SliderLeft + Step * 16f && Cursor.Y > 292f && Cursor.Y < 302f)
                    {
                        MusicVolume = Step / 10f;
                        MediaPlayer.Volume = MusicVolume * 0.5f;
                        GameOptions.MusicVolume = MusicVolume;
                        return true;
                    }
                }
            }

            if (OptionsPageNum == 5)
            {
                // The eight card-back rows are 20 px tall on a 24 px pitch from Y 144 and end 5 px
                // left of the origin. The third row starts 180 px left of the origin instead of
                // 230. CardBackSelect runs whether or not a row matched.
                string[] CardBackNames = { "Renveto", "TorvaTroBlue", "TorvaTroRed", "Green Glow", "Pebbles", "Palm", "Daisy", "Sunset" };
                for (int i = 0; i < CardBackNames.Length; i++)
                {
                    float RowLeft = myOrigin.X - (i == 2 ? 180f : 230f);
                    float Top = 144f + 24f * i;
                    if (Cursor.X > RowLeft && Cursor.X < myOrigin.X - 5f && Cursor.Y > Top && Cursor.Y < Top + 20f)
                        GameOptions.CardBack = CardBackNames[i];
                }
                CardBackSelect();
            }

            if (OptionsPageNum == 6)
            {
                // The seven background rows use the same geometry as the card-back list, with the
                // same narrower third row, and BackgroundSelect always runs.
                string[] BackgroundNames = { "Green Canvas", "Simple Green", "Simple Blue", "Autumn", "Winter", "Wood", "Clouds" };
                for (int i = 0; i < BackgroundNames.Length; i++)
                {
                    float RowLeft = myOrigin.X - (i == 2 ? 180f : 230f);
                    float Top = 144f + 24f * i;
                    if (Cursor.X > RowLeft && Cursor.X < myOrigin.X - 5f && Cursor.Y > Top && Cursor.Y < Top + 20f)
                        GameOptions.Background = BackgroundNames[i];
                }
                BackgroundSelect();
            }

            return false;
        }

        /// <summary>
        /// Each branch below ends the release once it matches, so the order decides which screen
        /// wins when several flags are set.
        /// </summary>
        private void ABtnRelease()
        {
            // The radial menu closes only when RadMenuTest handled a valid index, and the release
            // ends either way so nothing under the menu reacts.
            if (ShowRadMenu)
            {
                if (RadMenuTest())
                    ShowRadMenu = false;
                return;
            }

            if (ShowGameSel)
            {
                // As in the other exit branches, the BtnUp cue plays only when QuickClick is -1,
                // and leaving the page is queued through WaitEvent.
                if (LeaderBtnDown)
                {
                    LeaderBtnDown = false;
                    if (QuickClick == -1)
                        AddSoundCue("BtnUp", DateTime.Now);
                    WaitEvent = "ExitGameSel";
                    WaitTimer = DateTime.Now.AddMilliseconds(300);
                    return;
                }
                if (ScrollDownPressed)
                {
                    ScrollDownPressed = false;
                    AddSoundCue("ScrollDown", DateTime.Now);
                    // The scroll index stops at NoOfGameTypes - 10, so the list never scrolls past
                    // its last full page of rows.
                    GameSelIndex = Math.Min(GameSelIndex + 1, NoOfGameTypes - 10);
                    HoldTimer = DateTime.Now.AddDays(1);
                    return;
                }
                if (ScrollUpPressed)
                {
                    ScrollUpPressed = false;
                    AddSoundCue("ScrollUp", DateTime.Now);
                    GameSelIndex = Math.Max(GameSelIndex - 1, 0);
                    HoldTimer = DateTime.Now.AddDays(1);
                    return;
                }
                // The purchase needs a signed-in gamer at PIndex whose privileges allow buying
                // content. Without one, the flag is cleared and nothing else happens.
                if (Guide.IsTrialMode && BuyBtnPressed)
                {
                    SignedInGamer Buyer = Gamer.SignedInGamers[PIndex];
                    BuyBtnPressed = false;
                    if (Buyer == null || !Buyer.Privileges.AllowPurchaseContent)
                        return;
                    AddSoundCue("ScrollUp", DateTime.Now);
                    Guide.ShowMarketplace(PIndex);
                    return;
                }
                // Any other release on the game select screen is treated as a click on the list.
                GameSelLocTest();
                return;
            }

            if (ShowRulesPage)
            {
                if (LeaderBtnDown)
                {
                    LeaderBtnDown = false;
                    if (QuickClick == -1)
                        AddSoundCue("BtnUp", DateTime.Now);
                    WaitEvent = "ExitRules";
                    WaitTimer = DateTime.Now.AddMilliseconds(300);
                    return;
                }
                // The step is undone when it passes the rules line count minus 10, which keeps ten
                // lines showing; with 25 lines RulesScrollNum stops at 15.
                if (ScrollDownPressed)
                {
                    ScrollDownPressed = false;
                    AddSoundCue("ScrollDown", DateTime.Now);
                    RulesScrollNum++;
                    if (RulesScrollNum > CurrentGame.GetLines().GetLength(0) - 10)
                        RulesScrollNum--;
                    HoldTimer = DateTime.Now.AddDays(1);
                    return;
                }
                if (ScrollUpPressed)
                {
                    ScrollUpPressed = false;
                    AddSoundCue("ScrollUp", DateTime.Now);
                    RulesScrollNum = Math.Max(RulesScrollNum - 1, 0);
                    HoldTimer = DateTime.Now.AddDays(1);
                }
                return;
            }

            // This check comes before the statistics branch, which excludes the leaderboard.
            if (LeaderBtnDown && ShowLeaderboard)
            {
                LeaderBtnDown = false;
                if (QuickClick == -1)
                    AddSoundCue("BtnUp", DateTime.Now);
                WaitEvent = "ExitLB";
                WaitTimer = DateTime.Now.AddMilliseconds(300);
                return;
            }

            if (ShowStatistics && !ShowLeaderboard)
            {
                if (LeaderBtnDown)
                {
                    LeaderBtnDown = false;
                    WaitEvent = "ExitStats";
                    WaitTimer = DateTime.Now.AddMilliseconds(300);
                    if (QuickClick == -1)
                        AddSoundCue("BtnUp", DateTime.Now);
                    return;
                }
                // Before the leaderboard opens, the saved high scores for the game type on the
                // current stats page are loaded, and NewLBPos is reset to -1.
                if (StatsLBDown)
                {
                    StatsLBDown = false;
                    if (QuickClick == -1)
                        AddSoundCue("BtnUp", DateTime.Now);
                    WaitEvent = "OpenLB";
                    HighScoreList = new LBStorage().Load(CurrentGame.GetGameType(StatsPageNum), device);
                    NewLBPos = -1;
                    WaitTimer = DateTime.Now.AddMilliseconds(300);
                    return;
                }
                if (ScrollDownPressed)
                {
                    ScrollDownPressed = false;
                    AddSoundCue("ScrollUp", DateTime.Now);
                    StatsPageNum++;
                    // Stats pages wrap over indexes 0 to NoOfGameTypes - 1; with 29 types, page 28
                    // steps forward to 0.
                    if (StatsPageNum >= NoOfGameTypes)
                        StatsPageNum = 0;
                    HoldTimer = DateTime.Now.AddDays(1);
                    return;
                }
                if (ScrollUpPressed)
                {
                    ScrollUpPressed = false;
                    AddSoundCue("ScrollDown", DateTime.Now);
                    StatsPageNum--;
                    // Stepping back from page 0 wraps to the last stats page, NoOfGameTypes - 1,
                    // matching the forward wrap.
                    if (StatsPageNum < 0)
                        StatsPageNum = NoOfGameTypes - 1;
                    HoldTimer = DateTime.Now.AddDays(1);
                    return;
                }
            }

            if (LeaderBtnDown && ShowAboutPage)
            {
                WaitEvent = "ExitAbout";
                WaitTimer = DateTime.Now.AddMilliseconds(300);
                LeaderBtnDown = false;
                if (QuickClick == -1)
                    AddSoundCue("BtnUp", DateTime.Now);
                return;
            }

            if (ShowOptionsPage)
            {
                if (LeaderBtnDown)
                {
                    WaitEvent = "ExitOptions";
                    WaitTimer = DateTime.Now.AddMilliseconds(300);
                    LeaderBtnDown = false;
                    if (QuickClick == -1)
                        AddSoundCue("BtnUp", DateTime.Now);
                    return;
                }
                // Options paging is clamped to 1 through MaxOptionsPageNum, and unlike the other
                // scroll branches it leaves HoldTimer alone.
                if (ScrollDownPressed)
                {
                    ScrollDownPressed = false;
                    AddSoundCue("ScrollUp", DateTime.Now);
                    OptionsPageNum = Math.Min(OptionsPageNum + 1, MaxOptionsPageNum);
                    return;
                }
                if (ScrollUpPressed)
                {
                    ScrollUpPressed = false;
                    AddSoundCue("ScrollDown", DateTime.Now);
                    OptionsPageNum = Math.Max(OptionsPageNum - 1, 1);
                    return;
                }
            }

            // LeaderBtnDown is cleared first, so a rejected empty or single-space name still uses
            // up the press. A new name builds a new Player through the constructor with the extra
            // true argument. ProfileName is then no longer "none" unless the typed name was
            // "none", so the next block runs too and builds Player1 again with the other
            // constructor.
            if (LeaderBtnDown && ShowProfilePage)
            {
                LeaderBtnDown = false;
                if (NewProfileInput)
                {
                    if (NewProfileString == "" || NewProfileString == " ")
                        return;
                    EnableKeys = false;
                    ProfileName = NewProfileString;
                    Player1 = new Player(ProfileName, true, NoOfGameTypes, device);
                    ShowProfilePage = false;
                    ShowGameSel = true;
                }
                if (ProfileName != "none")
                {
                    Player1 = new Player(ProfileName, NoOfGameTypes, device);
                    ShowProfilePage = false;
                    ShowGameSel = true;
                }
                if (QuickClick == -1)
                    AddSoundCue("BtnUp", DateTime.Now);
                return;
            }

            // Other releases on the profile page are hit tests on the profile list.
            if (ShowProfilePage)
            {
                ProfileLocTest();
                return;
            }

            // This point is reached by statistics releases that hit none of the branches above,
            // including those made while the leaderboard shows.
            if (ShowStatistics)
            {
                StatLocTest();
                return;
            }

            // Pausing stores GTElapsed in GTCurrent and sets GTStatus to "Stopped"; resuming sets
            // it to "Start". BtnPause.Down follows the paused state.
            if (BtnPause.Pressed)
            {
                if (GamePaused)
                {
                    GamePaused = false;
                    GTStatus = "Start";
                }
                else
                {
                    GamePaused = true;
                    GTStatus = "Stopped";
                    GTCurrent = GTElapsed;
                }
                BtnPause.Down = GamePaused;
                BtnPause.Pressed = false;
                if (QuickClick == -1)
                    AddSoundCue("BtnUp", DateTime.Now);
                return;
            }

            // A new game ends the streak unless the current game was won, the same as choice 6 of
            // the radial menu.
            if (BtnNewGame.Pressed)
            {
                if (!GameWon)
                    Player1.EndStreak();
                NewGame();
                BtnNewGame.Pressed = false;
                if (QuickClick == -1)
                    AddSoundCue("BtnUp", DateTime.Now);
                return;
            }

            if (BtnGameType.Pressed)
            {
                if (!GameWon)
                    Player1.EndStreak();
                ShowGameSel = true;
                BtnGameType.Pressed = false;
                if (QuickClick == -1)
                    AddSoundCue("BtnUp", DateTime.Now);
                return;
            }

            // While paused, the auto and back buttons and all card moves below are ignored.
            if (GamePaused)
                return;

            // The drag counter and the pile recorded by ABtnPress are reset before the toolbar and
            // card handling below.
            DnDCounter = 0;
            HeldPile = "none";
            HeldNum = 0;

            // AutoMode and BtnAuto.Down are each flipped, not set from each other.
            if (BtnAuto.Pressed)
            {
                AutoMode = !AutoMode;
                BtnAuto.Down = !BtnAuto.Down;
                BtnAuto.Pressed = false;
                if (QuickClick == -1)
                    AddSoundCue("BtnUp", DateTime.Now);
                return;
            }

            // The back cue plays whatever QuickClick holds.
            if (BtnBack.Pressed)
            {
                BackTest();
                BtnBack.Pressed = false;
                AddSoundCue("ScrollDown", DateTime.Now);
                return;
            }

            // A drop runs ABtnTest first, so GetPile reads the pile after the move. The cursor
            // snaps to the target only without a free cursor or after a d-pad move, and never for
            // a foundation, Waste or Stock pile.
            if (DragNDrop && GameOptions.UseDragNDrop)
            {
                ABtnTest();
                AddSoundCue("Card Tick Low", DateTime.Now);
                DragNDrop = false;
                Game1.CardPile DropPile = GetPile(NoCursLoc);
                if ((!GameOptions.UseFreeCursor || LastByDPad)
                    && !PileIsFoundation(DropPile.Name) && DropPile.Name != "Waste" && DropPile.Name != "Stock")
                {
                    // Reserve positions depend on the layout. A vertical spread uses 24 px per
                    // card, so ReserveNumber 3 puts the cursor 77 px below the reserve and 36 px
                    // right of it. A horizontal spread uses 40 px per card, so ReserveNumber 3
                    // gives X + 145. Any other layout leaves the cursor where it is.
                    if (NoCursLoc == "Reserve")
                    {
                        NoCursYLoc = ReserveNumber;
                        string ReserveLayout = CurrentGame.GetReserveLayout();
                        if (ReserveLayout == "VerticalSpread")
                        {
                            Cursor.X = Reserve.Location.X + 36f;
                            Cursor.Y = Reserve.Location.Y + 24 * ReserveNumber + 5f;
                        }
                        if (ReserveLayout == "HorizontalSpread")
                        {
                            Cursor.X = Reserve.Location.X + 40 * ReserveNumber + 25f;
                            Cursor.Y = Reserve.Location.Y + 36f;
                        }
                    }
                    else
                    {
                        // Other piles aim the cursor at the pile's card count, recompute its X
                        // through UpdateNoCurX and set NoCursLvl to 2.
                        NoCursYLoc = DropPile.TotalCards;
                        NoCursLoc = DropPile.Name;
                        UpdateNoCurX(ref DropPile);
                        NoCursLvl = 2;
                    }
                    // Cursor coordinates are multiplied by ScaleRatio before they are applied to
                    // the system mouse.
                    Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                }
                UpdateSelected("none");
                MPile = "none";
                return;
            }

            // The Memory branch does not return, so after SpinTest the final ABtnTest also runs
            // for these types. Ace to King returns and skips it.
            if (GameType == "Memory" || GameType == "Memory Hard")
            {
                if (MenuIsOpen())
                    return;
                SpinTest(MemLocTest());
            }

            if (GameType == "Ace to King")
            {
                if (MenuIsOpen())
                    return;
                SpinTest(MemLocTest());
                return;
            }

            ABtnTest();
        }

        /// <summary>
        /// Steps StatsPageNum with the two arrows on the statistics page. The origin is at X 430 in
        /// widescreen, and otherwise it centres a 420 px panel. With VPW 800 the origin is at 190,
        /// so the left arrow covers X 215 to 235 on Y 121 to 135.
        /// </summary>
        private void StatLocTest()
        {
            Vector2 Origin = enableWidescreen ? new Vector2(430f, 100f) : new Vector2((VPW - 420f) / 2f, 100f);
            bool InArrowRow = Cursor.Y > 121f && Cursor.Y < 135f;

            if (InArrowRow && Cursor.X > Origin.X + 25f && Cursor.X < Origin.X + 45f)
                StatsPageNum--;
            // The wrap checks run even when no arrow was hit, so they also pull an out-of-range
            // page number back into 0 to NoOfGameTypes - 1.
            if (StatsPageNum < 0)
                StatsPageNum = NoOfGameTypes - 1;

            // The right arrow covers 370 to 395 px right of the origin, and past the last type the
            // page number wraps to 0.
            if (InArrowRow && Cursor.X > Origin.X + 370f && Cursor.X < Origin.X + 395f)
                StatsPageNum++;
            if (StatsPageNum > NoOfGameTypes - 1)
                StatsPageNum = 0;
        }
    }
}
