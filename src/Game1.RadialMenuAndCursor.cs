/*
 * Turns gamepad and cursor input into menu and card actions. The left stick and d-pad are read
 * from PadState (and OldPadState for repeats) and turned into a clockwise angle from straight up.
 * That angle picks a radial-menu sector or a four-way direction, or the stick moves a free cursor.
 * MenuBtnTest hit-tests the cursor against overlay-page controls and on-screen push buttons.
 * ABtnTest and YBtnRelease use SelectionTest's pile name to select a pile or move cards from the
 * selected pile. The pile handlers share one selection, read with GetCurrentSelected and set with
 * UpdateSelected, and they use ReserveNumber as the reserve index, with -1 meaning no reserve card
 * is chosen.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace WinSolitaire
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Sets RadMenuIndex to one of six 60-degree sectors (1 to 6) from the stick or d-pad, and
        /// queues the "BtnDown" cue only when the sector changes. If the stick is inside the dead
        /// zone and no d-pad direction is held, it returns at once and the current sector stays as
        /// it is.
        /// </summary>
        private void RadMenuUpdate()
        {

            // Starts as the centre value, but once past the early return the six angle ranges
            // below cover 0 to 360 with no gaps.
            int pressedSector = 0; // Center

            float MyLeftX;
            float MyLeftY;

            // Absolute values feed the arctangent ratios, and each quadrant adds its own base
            // angle.
            MyLeftX = Math.Abs(PadState.ThumbSticks.Left.X);
            MyLeftY = Math.Abs(PadState.ThumbSticks.Left.Y);

            // The dead zone uses the sum of the absolute axes, so (0.2, 0.05) gives 0.25 and is
            // ignored, while (0.2, 0.2) gives 0.4 and counts.
            if ((MyLeftY + MyLeftX) < 0.3 && (DPadIsPressed() == false)) return;
            else
            {
       
                // The angle is measured clockwise from up: 0 is up, 90 right, 180 down and 270
                // left.
                double MyAngle = 0;

                // Upper right: atan(X/Y) is the offset from up toward right. For example, (0.5,
                // 0.5) gives 45 degrees.
                if ((PadState.ThumbSticks.Left.Y >= 0) && (PadState.ThumbSticks.Left.X >= 0))
                    MyAngle = Math.Atan(MyLeftX / MyLeftY);

                // Lower right: 90 plus the offset below the right axis. For example, (0.5, -0.5)
                // gives 90 + 45 = 135, which is sector 2.
                if ((PadState.ThumbSticks.Left.Y < 0) && (PadState.ThumbSticks.Left.X >= 0))
                    MyAngle = MathHelper.PiOver2 + Math.Atan(MyLeftY / MyLeftX);

                // Lower left: 180 plus the offset from down toward left.
                if ((PadState.ThumbSticks.Left.Y < 0) && (PadState.ThumbSticks.Left.X < 0))
                    MyAngle = MathHelper.Pi + Math.Atan(MyLeftX / MyLeftY);

                // Upper left: 270 plus the offset from left toward up. This is always below 360
                // because the arctangent stays under 90 degrees.
                if ((PadState.ThumbSticks.Left.Y >= 0) && (PadState.ThumbSticks.Left.X < 0))
                    MyAngle = ((3 * MathHelper.Pi) / 2) + Math.Atan(MyLeftY / MyLeftX);

                // The cast to float is needed because MathHelper.ToDegrees takes a float.
                MyAngle = MathHelper.ToDegrees((float)MyAngle);

                // A zero component makes the quadrant formulas divide by zero, giving infinity or
                // NaN. These overrides set exact axis angles instead. The X == 0 override runs
                // after the Y == 0 one, so a centred stick (both zero, reached only via the d-pad)
                // ends at 0 before the d-pad overrides.
                if (PadState.ThumbSticks.Left.Y == 0 && PadState.ThumbSticks.Left.X >= 0) MyAngle = 90;
                if (PadState.ThumbSticks.Left.Y == 0 && PadState.ThumbSticks.Left.X < 0) MyAngle = 270;
                if (PadState.ThumbSticks.Left.Y >= 0 && PadState.ThumbSticks.Left.X == 0) MyAngle = 0;
                if (PadState.ThumbSticks.Left.Y < 0 && PadState.ThumbSticks.Left.X == 0) MyAngle = 180;

                // D-pad directions replace any stick angle. Right and Left use 89 and 271 so they
                // land inside sectors 1 and 5; an exact 90 would fall into sector 2. The diagonal
                // checks run last so they win over single directions: Right+Down gives 120 (sector
                // 2), Left+Down gives 240 (sector 4), Right+Up gives 60 (sector 1) and Left+Up
                // gives 300 (sector 5).
                if (PadState.DPad.Down == ButtonState.Pressed) MyAngle = 180;
                if (PadState.DPad.Up == ButtonState.Pressed) MyAngle = 0;
                if (PadState.DPad.Right == ButtonState.Pressed) MyAngle = 89;
                if (PadState.DPad.Left == ButtonState.Pressed) MyAngle = 271;
                if (PadState.DPad.Left == ButtonState.Pressed && PadState.DPad.Down == ButtonState.Pressed) MyAngle = 240;
                if (PadState.DPad.Right == ButtonState.Pressed && PadState.DPad.Down == ButtonState.Pressed) MyAngle = 120;
                if (PadState.DPad.Right == ButtonState.Pressed && PadState.DPad.Up == ButtonState.Pressed) MyAngle = 60;
                if (PadState.DPad.Left == ButtonState.Pressed && PadState.DPad.Up == ButtonState.Pressed) MyAngle = 300;


                // Each range includes its lower bound and excludes its upper one, so 30 goes to
                // sector 1 and 90 to sector 2. Sector 6 wraps around 0 with an OR test.
                if (MyAngle >= 30 && MyAngle < 90) pressedSector = 1; // Right
                if (MyAngle >= 90 && MyAngle < 150) pressedSector = 2; // Down Right
                if (MyAngle >= 150 && MyAngle < 210) pressedSector = 3; // Down
                if (MyAngle >= 210 && MyAngle < 270) pressedSector = 4; // Down Left
                if (MyAngle >= 270 && MyAngle < 330) pressedSector = 5; // Left
                if (MyAngle >= 330 || MyAngle < 30) pressedSector = 6; // Up

                // While game selection is shown, the menu is held on sector 3 whatever the input
                // is, and no sound is played.
                if (ShowGameSel == true) 
                {
                    RadMenuIndex = 3;
                    return;
                }

                // The cue plays only on a change of sector, so holding the stick still does not
                // repeat the sound every update.
                if (pressedSector != RadMenuIndex)
                {
                    AddSoundCue("BtnDown", DateTime.Now);
                    RadMenuIndex = pressedSector;
                }


            }
        }

        /// <summary>
        /// Hit-tests the cursor against overlay-page controls, then on-screen push buttons, and
        /// sets the flag for the first control hit. It returns true when a control took the press.
        /// The checks run in order and the first match returns, so moving a test changes which
        /// control wins where regions or pages overlap. Page controls use strict pixel bounds; push
        /// buttons include their Loc and Extent edges.
        /// </summary>
        private bool MenuBtnTest()
        {
            Vector2 PageTab;
            // PageTab.X is the horizontal anchor that every page control below is offset from. It
            // is fixed at 640 in widescreen and is half the viewport width otherwise. Only
            // OptionsPageTest receives its Y value.
            if (enableWidescreen) PageTab = new Vector2(640, 100);
            else PageTab = new Vector2(VPW / 2f, 100);

            // The options page gets first claim on the press through its own hit test, before any
            // shared page control is checked.
            if (ShowOptionsPage == true && OptionsPageTest(PageTab))
                return true;

            // A button 47 pixels wide, centred on the anchor and 399 to 420 down, is shared by
            // every overlay page and sets LeaderBtnDown.
            if (ShowLeaderboard == true || ShowStatistics == true ||
                ShowGameSel == true || ShowOptionsPage == true ||
                ShowRulesPage == true || ShowAboutPage == true)
            {
                if (Cursor.X > PageTab.X - 23 &&
                    Cursor.X < PageTab.X + 24 &&
                    Cursor.Y > 399 && Cursor.Y < 420)
                {
                    LeaderBtnDown = true;
                    AddSoundCue("BtnDown", DateTime.Now);
                    return true;
                }
            }
            // On the rules page, scroll up sits 204 to 162 pixels left of the anchor. That is
            // further left than the scroll-up button used on the other pages below.
            if (ShowRulesPage == true && Cursor.X > PageTab.X - 204 && Cursor.X < PageTab.X - 162 && Cursor.Y > 402 && Cursor.Y < 422)
            {
                ScrollUpPressed = true;
                return true;
            }
            // The statistics button and the trial buy button both use the region 118 to 158 pixels
            // right of the anchor. They are told apart only by which page is open.
            if (ShowStatistics == true && Cursor.X > PageTab.X + 118 && Cursor.X < PageTab.X + 158 && Cursor.Y > 402 && Cursor.Y < 422)
            {
                StatsLBDown = true;
                AddSoundCue("BtnDown", DateTime.Now);
                return true;
            }
            if (ShowRulesPage == true && Cursor.X > PageTab.X - 144 && Cursor.X < PageTab.X - 101 && Cursor.Y > 402 && Cursor.Y < 422)
            {
                ScrollDownPressed = true;
                return true;
            }
            // The same scroll-up region serves game selection, options and statistics, but
            // statistics only while the leaderboard is closed.
            if ((ShowGameSel == true || (ShowStatistics == true && ShowLeaderboard == false) || ShowOptionsPage == true))
            {
                if (Cursor.X > PageTab.X - 182 && Cursor.X < PageTab.X - 144 && Cursor.Y > 402 && Cursor.Y < 422)
                {
                    ScrollUpPressed = true;
                    return true;
                }
            }
            if ((ShowGameSel == true || (ShowStatistics == true && ShowLeaderboard == false) || ShowOptionsPage == true))
            {
                if (Cursor.X > PageTab.X - 122 && Cursor.X < PageTab.X - 82 && Cursor.Y > 402 && Cursor.Y < 422)
                {
                    ScrollDownPressed = true;
                    return true;
                }
            }
            if (Guide.IsTrialMode == true && ShowGameSel == true && Cursor.X > PageTab.X + 118 && Cursor.X < PageTab.X + 158 && Cursor.Y > 402 && Cursor.Y < 422)
            {
                BuyBtnPressed = true;
                AddSoundCue("BtnDown", DateTime.Now);
                return true;
            }
            // The profile page button is the only page control at 306 to 329 down, not near 400.
            if (ShowProfilePage == true && Cursor.X > PageTab.X - 27 && Cursor.X < PageTab.X + 27 && Cursor.Y > 306 && Cursor.Y < 329)
            {
                LeaderBtnDown = true;
                AddSoundCue("BtnDown", DateTime.Now);
                return true;
            }

            // Push Buttons

            if (IsXboxBuild == false)
            {
                // Push buttons are checked only when the build is not for Xbox. If a button is hit
                // while MenuOpenTest reports an open menu, the method returns false at once, so no
                // button further down is tried.
                if (Cursor.X >= BtnPause.Loc.X && Cursor.X <= BtnPause.Extent.X && Cursor.Y >= BtnPause.Loc.Y && Cursor.Y <= BtnPause.Extent.Y)
                {
                    if (MenuOpenTest()) return false;
                    BtnPause.Pressed = true;
                    AddSoundCue("BtnDown", DateTime.Now);
                    return true;
                }

                if (Cursor.X >= BtnNewGame.Loc.X && Cursor.X <= BtnNewGame.Extent.X && Cursor.Y >= BtnNewGame.Loc.Y && Cursor.Y <= BtnNewGame.Extent.Y)
                {
                    if (MenuOpenTest()) return false;
                    BtnNewGame.Pressed = true;
                    AddSoundCue("BtnDown", DateTime.Now);
                    return true;
                }
                // Opening the game-type chooser copies the player's current game type into GameSel
                // so the chooser starts on it.
                if (Cursor.X >= BtnGameType.Loc.X && Cursor.X <= BtnGameType.Extent.X && Cursor.Y >= BtnGameType.Loc.Y && Cursor.Y <= BtnGameType.Extent.Y)
                {
                    if (MenuOpenTest()) return false;
                    BtnGameType.Pressed = true;
                    GameSel = Player1.CurrentType;
                    AddSoundCue("BtnDown", DateTime.Now);
                    return true;
                }
                // Rules, Stats, Options and About set Down and open their page directly, while the
                // other buttons only set Pressed. These four, Auto and Back also need Visible to
                // be true.
                if (Cursor.X >= BtnRules.Loc.X && Cursor.X <= BtnRules.Extent.X && Cursor.Y >= BtnRules.Loc.Y && Cursor.Y <= BtnRules.Extent.Y && BtnRules.Visible == true)
                {
                    if (MenuOpenTest()) return false;
                    BtnRules.Down = true;
                    ShowRulesPage = true;
                    AddSoundCue("BtnDown", DateTime.Now);
                    return true;
                }
                if (Cursor.X >= BtnStats.Loc.X && Cursor.X <= BtnStats.Extent.X && Cursor.Y >= BtnStats.Loc.Y && Cursor.Y <= BtnStats.Extent.Y && BtnStats.Visible == true)
                {
                    if (MenuOpenTest()) return false;
                    BtnStats.Down = true;
                    ShowStatistics = true;
                    // The statistics page opens on the entry given by the current game's index.
                    StatsPageNum = CurrentGame.GetIndex();
                    AddSoundCue("BtnDown", DateTime.Now);
                    return true;
                }
                if (Cursor.X >= BtnOptions.Loc.X && Cursor.X <= BtnOptions.Extent.X && Cursor.Y >= BtnOptions.Loc.Y && Cursor.Y <= BtnOptions.Extent.Y && BtnOptions.Visible == true)
                {
                    if (MenuOpenTest()) return false;
                    BtnOptions.Down = true;
                    ShowOptionsPage = true;
                    AddSoundCue("BtnDown", DateTime.Now);
                    return true;
                }
                if (Cursor.X >= BtnAuto.Loc.X && Cursor.X <= BtnAuto.Extent.X && Cursor.Y >= BtnAuto.Loc.Y && Cursor.Y <= BtnAuto.Extent.Y && BtnAuto.Visible == true)
                {
                    if (MenuOpenTest()) return false;
                    BtnAuto.Pressed = true;
                    AddSoundCue("BtnDown", DateTime.Now);
                    return true;
                }
                if (Cursor.X >= BtnAbout.Loc.X && Cursor.X <= BtnAbout.Extent.X && Cursor.Y >= BtnAbout.Loc.Y && Cursor.Y <= BtnAbout.Extent.Y && BtnAbout.Visible == true)
                {
                    if (MenuOpenTest()) return false;
                    BtnAbout.Down = true;
                    ShowAboutPage = true;
                    AddSoundCue("BtnDown", DateTime.Now);
                    return true;
                }
                // Back is ignored while the game is paused, and it queues no sound, unlike the
                // other buttons.
                if (Cursor.X >= BtnBack.Loc.X && Cursor.X <= BtnBack.Extent.X && Cursor.Y >= BtnBack.Loc.Y && Cursor.Y <= BtnBack.Extent.Y && BtnBack.Visible == true && GamePaused == false)
                {
                    if (MenuOpenTest()) return false;
                    BtnBack.Pressed = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles an A press on the pile under the cursor. On an empty spot it clears the
        /// selection. On the stock it calls StockClick. On other piles it either selects the pile
        /// or moves cards from the already selected pile onto it. Pile names are tested in order
        /// and the first match handles the press; a name that none of the tests match leaves
        /// everything as it was.
        /// </summary>
        private void ABtnTest()
        {
            string pressedPile;

            pressedPile = SelectionTest();

            if (pressedPile == "none")
            {
                ReserveNumber = -1;
                UpdateSelected("none");
                return;
            }
            if (pressedPile == "Stock")
            {
                ReserveNumber = -1;
                StockClick();
                return;
            }
            // With drag-and-drop on and no drag in progress, an A press on any pile except the
            // stock just clears the selection. Only a press that ends a drag goes on to the
            // transfer logic below.
            if (GameOptions.UseDragNDrop && DragNDrop == false)
            {
                PileSelection = 0;
                UpdateSelected("none");
                ReserveNumber = -1;
                return;
            }
            if (pressedPile == "Waste")
            {
                ReserveNumber = -1;
                // When a different pile is already selected, the press is a move onto the waste.
                // Otherwise, including a press on the waste while it is already selected, the
                // waste becomes the selection.
                if (GetCurrentSelected() != "none" && GetCurrentSelected() != "Waste")
                {
                    TransferTest("Waste");
                    return;
                }
                else
                {
                    PileSelection = 0;
                    UpdateSelected("Waste");
                    return;
                }
            }
            if (CursorPosTest(pressedPile, "Position1") == true) return;
            if (CursorPosTest(pressedPile, "Position2") == true) return;
            if (CursorPosTest(pressedPile, "Position3") == true) return;
            if (CursorPosTest(pressedPile, "Position4") == true) return;
            if (CursorPosTest(pressedPile, "Position5") == true) return;
            if (CursorPosTest(pressedPile, "Position6") == true) return;
            if (CursorPosTest(pressedPile, "Position7") == true) return;
            if (CursorPosTest(pressedPile, "Position8") == true) return;
            if (CursorPosTest(pressedPile, "Position9") == true) return;
            if (CursorPosTest(pressedPile, "Position10") == true) return;
            if (CursorPosTest(pressedPile, "Position11") == true) return;
            if (CursorPosTest(pressedPile, "Position12") == true) return;
            if (CursorPosTest(pressedPile, "Position13") == true) return;
            if (CursorStoreTest(pressedPile, "Storage1") == true) return;
            if (CursorStoreTest(pressedPile, "Storage2") == true) return;
            if (CursorStoreTest(pressedPile, "Storage3") == true) return;
            if (CursorStoreTest(pressedPile, "Storage4") == true) return;
            if (CursorFTest(pressedPile, "F1Pile") == true) return;
            if (CursorFTest(pressedPile, "F2Pile") == true) return;
            if (CursorFTest(pressedPile, "F3Pile") == true) return;
            if (CursorFTest(pressedPile, "F4Pile") == true) return;
            if (CursorFTest(pressedPile, "F5Pile") == true) return;
            if (CursorFTest(pressedPile, "F6Pile") == true) return;
            if (CursorFTest(pressedPile, "F7Pile") == true) return;
            if (CursorFTest(pressedPile, "F8Pile") == true) return;
        }

        /// <summary>
        /// Handles a tableau column named myTestPos when the cursor is on it. It moves cards there
        /// if another pile is selected, or selects it otherwise. It returns true whenever the names
        /// match, even if TransferTest moves nothing, so ABtnTest stops at the first matching name.
        /// </summary>
        private bool CursorPosTest(string myPos, string myTestPos)
        {
            if (myPos == myTestPos)
            {
                if (GetCurrentSelected() != "none" && GetCurrentSelected() != myTestPos)
                {
                    TransferTest(myTestPos);
                }
                else
                {
                    UpdateSelected(myTestPos);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works like CursorPosTest for storage cells, but an empty cell cannot become the
        /// selection. Only the one TotalCards check that matches myTestPos can apply. A press on an
        /// empty cell with nothing selected still returns true and changes nothing.
        /// </summary>
        private bool CursorStoreTest(string myPos, string myTestPos)
        {
            if (myPos == myTestPos)
            {
                if (GetCurrentSelected() != "none" && GetCurrentSelected() != myTestPos)
                {
                    TransferTest(myTestPos);
                }
                else
                {
                    if (Storage1.TotalCards > 0 && myTestPos == "Storage1")
                        UpdateSelected(myTestPos);
                    if (Storage2.TotalCards > 0 && myTestPos == "Storage2")
                        UpdateSelected(myTestPos);
                    if (Storage3.TotalCards > 0 && myTestPos == "Storage3")
                        UpdateSelected(myTestPos);
                    if (Storage4.TotalCards > 0 && myTestPos == "Storage4")
                        UpdateSelected(myTestPos);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Foundations can only receive cards: with a different pile selected, FoundationTransfer
        /// moves from it; otherwise the press does nothing. Either way a name match returns true.
        /// </summary>
        private bool CursorFTest(string myPos, string myTestPos)
        {
            if (myPos == myTestPos)
            {
                if (GetCurrentSelected() != "none" && GetCurrentSelected() != myTestPos)
                {
                    FoundationTransfer(GetCurrentSelected(), myTestPos);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the card under the cursor to a foundation. If none accepts it, and right-click
        /// tableau moves are allowed, it tries each tableau column in order. The first move that
        /// succeeds returns with the selection left as the transfer left it. If nothing moves, the
        /// selection is cleared at the end.
        /// </summary>
        private void YBtnRelease()
        {
            if (GamePaused == true) return;

            // The loop runs exactly once. It serves as a block that break can leave, so any break
            // skips straight to the tableau attempts.
            for (int i = 0; i < 1; i++)
            {
                // A FullSuit foundation rule skips the foundation attempts. Pointing at a
                // foundation or an empty spot does the same.
                if (FoundationRule == "FullSuit") break;
                string CurrentTransferPile = SelectionTest();
                if (PileIsFoundation(CurrentTransferPile)) break;
                if (CurrentTransferPile == "none") break;
                if (CurrentTransferPile != "Reserve")
                {
                    if (FoundationTransfer(CurrentTransferPile, "F1Pile")) return;
                    if (FoundationTransfer(CurrentTransferPile, "F2Pile")) return;
                    if (FoundationTransfer(CurrentTransferPile, "F3Pile")) return;
                    if (FoundationTransfer(CurrentTransferPile, "F4Pile")) return;
                    // Foundations F5 to F8 are tried only when the layout has eight of them.
                    if (FoundationPositions == 8 )
                    {
                        if (FoundationTransfer(CurrentTransferPile, "F5Pile")) return;
                        if (FoundationTransfer(CurrentTransferPile, "F6Pile")) return;
                        if (FoundationTransfer(CurrentTransferPile, "F7Pile")) return;
                        if (FoundationTransfer(CurrentTransferPile, "F8Pile")) return;
                    }
                }
                else
                {
                    // Under the "Bottom" reserve rule, a reserve card goes to a foundation only
                    // when ReserveNumber is the top index, TotalCards - 1. For example, with 5
                    // cards only index 4 qualifies. Other reserve rules allow any chosen card.
                    if ((CurrentGame.GetReserveRule() != "Bottom") || (ReserveNumber == Reserve.TotalCards - 1))
                    {
                        if (FoundationTransfer(CurrentTransferPile, "F1Pile")) return;
                        if (FoundationTransfer(CurrentTransferPile, "F2Pile")) return;
                        if (FoundationTransfer(CurrentTransferPile, "F3Pile")) return;
                        if (FoundationTransfer(CurrentTransferPile, "F4Pile")) return;
                        if (FoundationPositions == 8)
                        {
                            if (FoundationTransfer(CurrentTransferPile, "F5Pile")) return;
                            if (FoundationTransfer(CurrentTransferPile, "F6Pile")) return;
                            if (FoundationTransfer(CurrentTransferPile, "F7Pile")) return;
                            if (FoundationTransfer(CurrentTransferPile, "F8Pile")) return;
                        }
                    }
                }
            }
            if (AllowTableauRClick == true)
            {
                // This reads SelectionTest again because the loop above may have left on a break
                // before getting the pile name.
                string CurrentTransferPile = SelectionTest();
                if (CurrentTransferPile == "none") return;
                // The source pile is selected again before each column, so every TransferTest
                // starts from the same selected pile whatever the previous attempt did. A column
                // whose Selected flag is set, such as the source itself, is skipped. Columns at or
                // beyond TableauPositions are never tried.
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 0 && Position1.Selected == false)
                {
                    if (TransferTest("Position1")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 1 && Position2.Selected == false)
                {
                    if (TransferTest("Position2")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 2 && Position3.Selected == false)
                {
                    if (TransferTest("Position3")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 3 && Position4.Selected == false)
                {
                    if (TransferTest("Position4")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 4 && Position5.Selected == false)
                {
                    if (TransferTest("Position5")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 5 && Position6.Selected == false)
                {
                    if (TransferTest("Position6")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 6 && Position7.Selected == false)
                {
                    if (TransferTest("Position7")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 7 && Position8.Selected == false)
                {
                    if (TransferTest("Position8")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 8 && Position9.Selected == false)
                {
                    if (TransferTest("Position9")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 9 && Position10.Selected == false)
                {
                    if (TransferTest("Position10")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 10 && Position11.Selected == false)
                {
                    if (TransferTest("Position11")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 11 && Position12.Selected == false)
                {
                    if (TransferTest("Position12")) return;
                }
                UpdateSelected(CurrentTransferPile);
                if (TableauPositions > 12 && Position13.Selected == false)
                {
                    if (TransferTest("Position13")) return;
                }
            }
            // Reached only when no foundation or tableau move succeeded. It drops the selection
            // that the tableau attempts set up.
            UpdateSelected("none");
        }

        /// <summary>
        /// Moves the free cursor with the left stick. X is clamped to the viewport, and pushing
        /// past the top or bottom edge scrolls the view one step per update. It does nothing when
        /// UpdateNoCursor returns true, which is when cursor-free navigation handles the input.
        /// </summary>
        private void CursorUpdate()
        {

            if (UpdateNoCursor() == true) return;
            
            float tmpMoveX;
            float tmpMoveY;


            // Cubing keeps the axis sign and makes small deflections much slower for fine aiming.
            // Half deflection gives 0.125, while full deflection gives 1.0 before the clamp.
            tmpMoveX = (float)Math.Pow(PadState.ThumbSticks.Left.X, 3);
            tmpMoveY = (float)Math.Pow(PadState.ThumbSticks.Left.Y, 3);

            // Once cubed, the 0.1 threshold means a raw axis beyond about 0.464 marks the cursor
            // as stick-driven rather than d-pad-driven.
            if (tmpMoveX > 0.1 || tmpMoveX < -0.1 || tmpMoveY > 0.1 || tmpMoveY < -0.1)
                LastByDPad = false;

            // The clamp caps movement at half of CurSpeed per update. Any raw axis above about
            // 0.794 already moves at this full speed.
            if (tmpMoveX > 0.5) tmpMoveX = 0.5f;
            if (tmpMoveY > 0.5) tmpMoveY = 0.5f;
            if (tmpMoveX < -0.5) tmpMoveX = -0.5f;
            if (tmpMoveY < -0.5) tmpMoveY = -0.5f;

            Cursor.X += tmpMoveX * CurSpeed;
            // Y is subtracted because stick-up is positive while screen Y grows downward.
            Cursor.Y -= tmpMoveY * CurSpeed;

            if (Cursor.X < 0) Cursor.X = 0;
            if (Cursor.X > VPW) Cursor.X = VPW;

            // While the leaderboard is shown, the cursor is held at a fixed point, half the
            // viewport width across and 410 down, whatever the stick did.
            if (ShowLeaderboard == true)
                Cursor = new Vector2((VPW / 2f), 410);

            // Pushing above the top edge scrolls ViewY down by one until it reaches 0. DnDPos
            // moves one step the other way so a dragged card keeps the same offset, and the cursor
            // is then pinned to the edge.
            if (Cursor.Y < 0)
            {
                if (ViewY > 0)
                {
                    ViewY--;
                    if (DragNDrop == true) DnDPos.Y += 1;
                }
                Cursor.Y = 0;
            }

            // Pushing below the bottom edge scrolls toward ViewYMax in the same way, with DnDPos
            // moving opposite to ViewY.
            if (Cursor.Y > VPH)
            {
                if (ViewY < ViewYMax)
                {
                    ViewY++;
                    if (DragNDrop == true) DnDPos.Y -= 1;
                }
                Cursor.Y = VPH;
            }
        }

        /// <summary>
        /// Turns the given pad's left stick into one of four directions, or "none". It uses the
        /// same dead zone and the same clockwise-from-up angle as RadMenuUpdate, but ignores the
        /// d-pad.
        /// </summary>
        private string GetNoCurDirection(GamePadState myPad)
        {
            float MyLeftX;
            float MyLeftY;

            MyLeftX = Math.Abs(myPad.ThumbSticks.Left.X);
            MyLeftY = Math.Abs(myPad.ThumbSticks.Left.Y);

            if ((MyLeftY + MyLeftX) < 0.3) return "none";

            double MyAngle = 0;

            if ((myPad.ThumbSticks.Left.Y >= 0) && (myPad.ThumbSticks.Left.X >= 0))
                MyAngle = Math.Atan(MyLeftX / MyLeftY);

            if ((myPad.ThumbSticks.Left.Y < 0) && (myPad.ThumbSticks.Left.X >= 0))
                MyAngle = MathHelper.PiOver2 + Math.Atan(MyLeftY / MyLeftX);

            if ((myPad.ThumbSticks.Left.Y < 0) && (myPad.ThumbSticks.Left.X < 0))
                MyAngle = MathHelper.Pi + Math.Atan(MyLeftX / MyLeftY);

            if ((myPad.ThumbSticks.Left.Y >= 0) && (myPad.ThumbSticks.Left.X < 0))
                MyAngle = ((3 * MathHelper.Pi) / 2) + Math.Atan(MyLeftY / MyLeftX);

            MyAngle = MathHelper.ToDegrees((float)MyAngle);

            if (myPad.ThumbSticks.Left.Y == 0 && myPad.ThumbSticks.Left.X >= 0) MyAngle = 90;
            if (myPad.ThumbSticks.Left.Y == 0 && myPad.ThumbSticks.Left.X < 0) MyAngle = 270;
            if (myPad.ThumbSticks.Left.Y >= 0 && myPad.ThumbSticks.Left.X == 0) MyAngle = 0;
            if (myPad.ThumbSticks.Left.Y < 0 && myPad.ThumbSticks.Left.X == 0) MyAngle = 180;

            // Each direction has a 70-degree window with exclusive bounds, and there are 20-degree
            // gaps between the windows. Diagonals such as (0.7, 0.7) give 45 degrees and return
            // "none", and so does an angle of exactly 55.
            if (MyAngle > 55 && MyAngle < 125) return "Right";
            if (MyAngle > 145 && MyAngle < 215) return "Down";
            if (MyAngle > 235 && MyAngle < 305) return "Left";
            if (MyAngle < 35 || MyAngle > 325) return "Up";

            return "none";

        }

        /// <summary>
        /// Gives at most one d-pad direction per call, with auto-repeat. A fresh press fires at
        /// once. While it is held, the call returns "Used" until DPadCounter passes DPadSensitivty,
        /// then fires again and resets. With a threshold of 15, a held button fires on the first
        /// call, returns "Used" on the next 15 calls, and fires again on the 17th. Directions are
        /// checked in the order Down, Up, Right, Left, and all four share one counter.
        /// </summary>
        private string GetDPadResult()
        {
            // The threshold is reset on every call, so any value set elsewhere is replaced here
            // before use.
            DPadSensitivty = 15; // How many loop's to wait until fire.
            // A fresh press is detected by comparing PadState with OldPadState. When the button is
            // down now and was up before, the direction fires and the counter restarts.
            if (PadState.DPad.Down == ButtonState.Pressed && OldPadState.DPad.Down == ButtonState.Released)
            {
                DPadCounter = 0;
                return "Down";
            }
            if (PadState.DPad.Down == ButtonState.Pressed && OldPadState.DPad.Down == ButtonState.Pressed)
            {
                DPadCounter += 1;
                if (DPadCounter > DPadSensitivty)
                {
                    DPadCounter = 0;
                    return "Down";
                }
                else
                    return "Used";
            }
            if (PadState.DPad.Up == ButtonState.Pressed && OldPadState.DPad.Up == ButtonState.Released)
            {
                DPadCounter = 0;
                return "Up";
            }
            if (PadState.DPad.Up == ButtonState.Pressed && OldPadState.DPad.Up == ButtonState.Pressed)
            {
                DPadCounter += 1;
                if (DPadCounter > DPadSensitivty)
                {
                    DPadCounter = 0;
                    return "Up";
                }
                else
                    return "Used";
            }
            if (PadState.DPad.Right == ButtonState.Pressed && OldPadState.DPad.Right == ButtonState.Released)
            {
                DPadCounter = 0;
                return "Right";
            }
            if (PadState.DPad.Right == ButtonState.Pressed && OldPadState.DPad.Right == ButtonState.Pressed)
            {
                DPadCounter += 1;
                if (DPadCounter > DPadSensitivty)
                {
                    DPadCounter = 0;
                    return "Right";
                }
                else
                    return "Used";
            }
            if (PadState.DPad.Left == ButtonState.Pressed && OldPadState.DPad.Left == ButtonState.Released)
            {
                DPadCounter = 0;
                return "Left";
            }
            if (PadState.DPad.Left == ButtonState.Pressed && OldPadState.DPad.Left == ButtonState.Pressed)
            {
                DPadCounter += 1;
                if (DPadCounter > DPadSensitivty)
                {
                    DPadCounter = 0;
                    return "Left";
                }
                else
                    return "Used";
            }
            else
            {
                DPadCounter = 0;
                return "none";
            }
        }

        /// <summary>
        /// Returns true when any of the four d-pad directions is held. RadMenuUpdate uses it to let
        /// the d-pad get past the stick dead zone.
        /// </summary>
        private bool DPadIsPressed()
        {
            if (PadState.DPad.Left == ButtonState.Pressed)
                return true;
            if (PadState.DPad.Up == ButtonState.Pressed)
                return true;
            if (PadState.DPad.Down == ButtonState.Pressed)
                return true;
            if (PadState.DPad.Right == ButtonState.Pressed)
                return true;
            else
                return false;
        }
    }
}
