/*
 * Update runs the game one frame at a time through a chain of early exits: the splash screen with
 * its storage-device prompt, a pending profile-name prompt, and the trial purchase page, then
 * normal play. In normal play it advances the menu animation counters and fires any due timed
 * event through DoWaitEvents. It then services the load/save and sound queues, keeps the game
 * clock, and shifts the chosen pad's state into OldPadState before reading a new PadState.
 * GamePadEvents, the trigger handlers and ABtnHeld compare those two states to find presses, holds
 * and releases, and they share HoldTimer to pace repeated scrolling at one step per 200 ms.
 * Delayed actions are queued by setting WaitEvent and WaitTimer; DoWaitEvents runs the matching
 * action and then clears both.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System;

namespace WinSolitaire
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Update()

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // While the splash shows, SplashTimer counts frames whenever the Guide is hidden. A
            // value of -1 stops the count.
            if (ShowSplash)
            {
                if (!Guide.IsVisible && SplashTimer > -1)
                {
                    SplashTimer++;
                }

                // While the Guide covers the splash, the count runs back one per frame and stops
                // at 100. For example, 150 falls to 100 after 50 frames with the Guide open.
                if (Guide.IsVisible && SplashTimer > 100)
                    SplashTimer--;

                // Clearing device first leaves it null until the GetDevice callback supplies one.
                // Resetting GetStorage makes the selector open once per request rather than on
                // every frame.
                if (GetStorage && !Guide.IsVisible)
                {
                    device = null;
                    AsyncCallback GetDev = new AsyncCallback(GetDevice);
                    stateobj = "GetDevice for Player One";
                    Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, GetDev, stateobj);
                    GetStorage = false;
                }

                // After 300 counted frames a storage request is raised for the next frame, and the
                // timer is parked at -1 so the count stops.
                if (SplashTimer > 300)
                {
                    GetStorage = true;
                    SplashTimer = -1;
                }

                // base.Update still runs on the splash path; the return skips all game logic for
                // this frame.
                base.Update(gameTime);

                return;
            }

            // EnableKeys opens the name prompt once, and CheckName receives the typed result. The
            // flag is cleared straight away so the prompt is not reopened on later frames.
            if (EnableKeys)
            {
                stateobj = "GetName for Player One";
                Guide.BeginShowKeyboardInput(PlayerIndex.One,
                            "New Profile",
                            "Enter a name for your profile. The name may not contain symbols",
                            "Player1",
                            CheckName,
                            stateobj);

                EnableKeys = false;

                return;
            }

            // Reading device here relies on the splash path having chosen one. Losing the device
            // sends the game back to the splash with a storage request already raised, so the
            // selector reopens as soon as the Guide is hidden.
            if (!device.IsConnected)
            {
                ShowSplash = true;
                GetStorage = true;
            }

            // The purchase page takes all input, and only while the window is active.
            if (ShowBuyItPage && this.IsActive)
            {
                // Disable this function if no Guide privlidge for this signed in gamer
                if (!Gamer.SignedInGamers[PIndex].Privileges.AllowPurchaseContent)
                {
                    // A gamer without purchase privilege has the page dismissed rather than shown.
                    ShowBuyItPage = false;

                    base.Update(gameTime);

                    return;
                }

                // On this page B exits the game and X opens the marketplace for the controlling
                // pad. The page closes itself once the game is no longer in trial mode.
                GamePadState pad = GamePad.GetState(PIndex);

                if (pad.Buttons.B == ButtonState.Pressed)
                    this.Exit();

                pad = GamePad.GetState(PIndex);

                if (pad.Buttons.X == ButtonState.Pressed)
                    Guide.ShowMarketplace(PIndex);

                if(!Guide.IsTrialMode)
                    ShowBuyItPage = false;

                base.Update(gameTime);

                return;
            }

            foreach (SignedInGamer signedInGamer in Gamer.SignedInGamers)
                signedInGamer.Presence.PresenceMode = (GamerPresenceMode)37;

            // The opening animation counts 0, 1, 2, 3, 4 and resets to -1 when it reaches 5. A
            // closing count set to 5 steps down once per frame until it reaches -1.
            if (MenuExpansion > -1)
                MenuExpansion++;

            if (MenuExpansion == 5)
                MenuExpansion = -1;

            if (MenuContraction > -1)
                MenuContraction--;

            // DoWaitEvents pushes WaitTimer a month ahead after each run, so it fires here only
            // when some caller has set a nearer time.
            if (WaitTimer < DateTime.Now)
                DoWaitEvents();

            CheckLoadSaveRequest();

            PlaySoundCue();


            // "Start" stamps the current real time and switches the clock to "Running". While
            // running and not won, the elapsed time is the time since that stamp plus GTCurrent,
            // the total banked at the last pause. For example, with 60 s banked and a resume at
            // 500 s, the clock reads 90 s at 530 s.
            if (GTStatus == "Start")
            {
                GTStart = gameTime.TotalRealTime;
                GTStatus = "Running";
            }

            if (GTStatus == "Running" && !GameWon)
                GTElapsed = (gameTime.TotalRealTime - GTStart) + GTCurrent;

            if (EnableKeys)
            {
                OldKeyState = KeyState;
                KeyState = Keyboard.GetState();

                if (KeyState.GetPressedKeys() != OldKeyState.GetPressedKeys())
                    KeyChange();
            }

            // On the start screen, any pad pressing Start becomes the controlling pad. The pads
            // are checked One to Four, so the last pressed one wins within a frame.
            if (ShowStart)
            {
                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                    PIndex = PlayerIndex.One;

                if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed)
                    PIndex = PlayerIndex.Two;

                if (GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed)
                    PIndex = PlayerIndex.Three;

                if (GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed)
                    PIndex = PlayerIndex.Four;
            }

            // If the controlling pad disconnects, the same pause toggle used by the Start button
            // runs here once: PadState, last read while the pad was connected, is read again here
            // and then below while it stays disconnected.
            if (GamePad.GetState(PIndex).IsConnected == false && PadState.IsConnected)
            {
                PadState = GamePad.GetState(PIndex);
                // These four branches repeat the Start-button toggle below: no menu opens the
                // paused radial menu, an open radial menu closes, game select gets the radial menu
                // at entry 3, and any other page closes back to entry 0.
                if (MenuIsOpen() == false)
                {
                    ShowRadMenu = true;
                    MenuExpansion = 0;
                    RadMenuIndex = 0;
                    GTCurrent = GTElapsed;
                    GamePaused = true;
                    GTStatus = "Stopped";
                }
                else if (ShowRadMenu)
                {
                    MenuContraction = 5;
                    GTStatus = "Start";
                    GamePaused = false;
                }
                else if (ShowGameSel && ShowRadMenu == false)
                {
                    ShowRadMenu = true;
                    RadMenuIndex = 3;
                }
                else
                {
                    ShowRadMenu = true;
                    RadMenuIndex = 0;
                    ShowOptionsPage = false;
                    ShowRulesPage = false;
                    // An open board closes with the pages, and the current game's table is read back as
                    // OK does.
                    if (ShowLeaderboard) { ShowLeaderboard = false; HighScoreList = new LBStorage().Load(GameType, device); }
                    ShowStatistics = false;
                }

                // The rest of the frame's game logic is skipped after the toggle.
                base.Update(gameTime);
            }
            else
            {
                // An "ending" moving-pile state lasts until the next frame that reaches here,
                // which sets it back to "none".
                if (MPile == "ending")
                    MPile = "none";

                if (M2Pile == "ending")
                    M2Pile = "none";

                // Input and game logic run only while the window is active. The pad states must be
                // shifted before the cursor, menu and button handlers run, because they all
                // compare PadState against OldPadState.
                if (this.IsActive)
                {
                    OldPadState = PadState;
                    PadState = GamePad.GetState(PIndex);

                    if (ShowStart)
                    {
                        // On the start screen, releasing Start schedules "CloseStart" 300 ms
                        // later. DoWaitEvents then hides the screen and calls
                        // EndStartScreen("FirstTime").
                        if (OldPadState.Buttons.Start == ButtonState.Pressed)
                        {
                            if (PadState.Buttons.Start == ButtonState.Released)
                            {
                                WaitEvent = "CloseStart";
                                WaitTimer = DateTime.Now.AddMilliseconds(300d);
                            }
                        }

                        base.Update(gameTime);

                        return;
                    }

                    // Music plays at half the option value, so an option of 0.8 gives a volume of
                    // 0.4.
                    MediaPlayer.Volume = GameOptions.MusicVolume * .5f;

                    // Pad input moves the cursor unless the radial menu is shown, in which case
                    // the menu takes it.
                    if (ShowRadMenu == false)
                        CursorUpdate();
                    else
                        RadMenuUpdate();

                    // The pause toggle acts on the release of Start, not on the press, and only
                    // when IsXboxBuild is set.
                    if (OldPadState.Buttons.Start == ButtonState.Pressed)
                    {
                        if (PadState.Buttons.Start == ButtonState.Released)
                        {
                            // Start game has a pause menu, bring it up
                            if (IsXboxBuild)
                            {
                                if(MenuIsOpen() == false)
                                {
                                    // Opening the menu starts the five-frame expansion count and
                                    // pauses the game. Elapsed time is banked in GTCurrent so the
                                    // clock resumes from it.
                                    ShowRadMenu = true;
                                    MenuExpansion = 0;
                                    RadMenuIndex = 0;
                                    GTCurrent = GTElapsed;
                                    GamePaused = true;
                                    GTStatus = "Stopped";
                                }
                                else if (ShowRadMenu)
                                {
                                    // Closing starts the contraction count from 5. Setting "Start"
                                    // makes the clock take a fresh stamp on the next frame and add
                                    // the banked time.
                                    MenuContraction = 5;
                                    GTStatus = "Start";
                                    GamePaused = false;
                                }
                                else if (ShowGameSel && ShowRadMenu == false)
                                {
                                    // From game select, Start brings the radial menu up at entry 3
                                    // while game select stays open.
                                    ShowRadMenu = true;
                                    RadMenuIndex = 3;
                                }
                                else
                                {
                                    // From any other page, Start closes that page and returns to
                                    // the radial menu at entry 0.
                                    ShowRadMenu = true;
                                    RadMenuIndex = 0;
                                    ShowOptionsPage = false;
                                    ShowRulesPage = false;
                                    // An open board closes with the pages, and the current game's table is read back as
                                    // OK does.
                                    if (ShowLeaderboard) { ShowLeaderboard = false; HighScoreList = new LBStorage().Load(GameType, device); }
                                    ShowStatistics = false;
                                }
                            }
                        }
                    }

                    // Both timers count down once per active frame, paused or not, and stop at -1.
                    if(WinnerTimer >= 0)
                        WinnerTimer--;

                    if (DblClickTimer >= 0)
                        DblClickTimer--;

                    // Moving piles, automatic play and the pair checks advance only while the game
                    // is unpaused.
                    if (!GamePaused)
                    {
                        // A non-null first slot marks a moving pile in progress.
                        if (M1Deck[0] != null)
                            UpdateMPile();

                        if (M2Deck[0] != null)
                            UpdateM2Pile();

                        if (AutoMode)
                            RShoulderHeld();

                        if (ARStatus)
                            AutoReserveTransfer();

                        // The waste pile's base card follows its top card whenever the pile has
                        // any cards.
                        if (Waste.TotalCards != 0)
                            Waste.BaseCard = Waste.TopCard;

                        // In "Ace to King", once the first spin completes, SpinCompTimer counts up
                        // to 20 frames and AceToKingTest then runs. This code does not reset the
                        // timer, so the test is called on each frame while it stays at 20.
                        if (CurrentGame.GameType == "Ace to King" && Spin1Comp)
                        {
                            if (SpinCompTimer == 20)
                            {
                                AceToKingTest();
                            }
                            else
                                SpinCompTimer++;
                        }

                        // Once both spins are complete, the same 20-frame delay comes before
                        // PairTest.
                        if (Spin1Comp && Spin2Comp)
                        {
                            if (SpinCompTimer == 20)
                            {
                                PairTest();
                            }
                            else
                                SpinCompTimer++;
                        }
                    }

                    // Button handling runs after the unpaused game updates within the same frame.
                    GamePadEvents();

                    // A view pushed past ViewYMax slides back one unit per frame. A dragged card's
                    // offset moves the opposite way, as it does during trigger scrolling.
                    if (ViewY > ViewYMax)
                    {
                        ViewY--;
                        if (DragNDrop)
                            DnDPos.Y++;
                    }
                }

                base.Update(gameTime);
            }
        }
        #endregion

        #region MouseEvents

        private void MouseEvents()
        {

        }
        #endregion

        #region GamePadEvents
        /// <summary>
        /// Provides Xbox 360 Controller interaction for game play
        /// </summary>
        private void GamePadEvents()
        {
            // Each A-button phase is found by comparing last frame's state with this frame's. A
            // new press calls ABtnPress and sets QuickClick to 7. Each held frame calls ABtnHeld
            // and counts QuickClick down toward -1, so it reaches -1 after 8 held frames.
            if (OldPadState.Buttons.A == ButtonState.Released && PadState.Buttons.A == ButtonState.Pressed)
            {
                ABtnPress();
                QuickClick = 7;
            }

            if (OldPadState.Buttons.A == ButtonState.Pressed && PadState.Buttons.A == ButtonState.Pressed)
            {
                 ABtnHeld();

                if (QuickClick > -1)
                    QuickClick--;
            }

            if (OldPadState.Buttons.A == ButtonState.Pressed)
                if (PadState.Buttons.A == ButtonState.Released)
                {
                     // ABtnRelease runs before QuickClick is reset. A release within 8 held frames
                     // therefore still sees QuickClick at 0 or above.
                     ABtnRelease();
                    QuickClick = -1;
                }

            if (OldPadState.Buttons.X == ButtonState.Pressed)
                if (PadState.Buttons.X == ButtonState.Released)
                {
                    // On release of X, automatic mode flips, but only if the game allows it and
                    // its foundation rule is not "FullSuit". The button's drawn state flips with
                    // it, and a down or up click sound marks the new mode.
                    if (AllowAutoMode && FoundationRule != "FullSuit")
                    {
                        if (AutoMode)
                        {
                            AutoMode = false;
                            AddSoundCue("BtnUp", DateTime.Now);
                        }
                        else
                        {
                            AutoMode = true;
                            AddSoundCue("BtnDown", DateTime.Now);
                        }

                        if (BtnAuto.Down)
                            BtnAuto.Down = false;
                        else
                            BtnAuto.Down = true;
                    }
                }

            // Tableau spacing follows the current stick-button state on every frame: 28 while
            // held, 22 otherwise.
            if (PadState.Buttons.LeftStick == ButtonState.Pressed) // Increase tableau layout when holding this button
                TableauCardSpacing = 28;

            if (PadState.Buttons.LeftStick == ButtonState.Released) // Normal tableau layout
                TableauCardSpacing = 22;

            if (AllowBBtn)
                if (OldPadState.Buttons.B == ButtonState.Pressed)
                    if (PadState.Buttons.B == ButtonState.Released)
                    {
                        // Releasing B closes the radial menu and restarts the clock. With no menu
                        // shown, it clears the pile selection instead.
                        if (ShowRadMenu)
                        {
                            ShowRadMenu = false;
                            GTStatus = "Start";
                            GamePaused = false;
                        }
                        else
                            UpdateSelected("none");
                    }

            if (AllowYBtn)
                if (OldPadState.Buttons.Y == ButtonState.Pressed)
                    if (PadState.Buttons.Y == ButtonState.Released)
                    {
                            YBtnRelease();
                    }

            // A trigger counts as pulled at 0.1 or more. The held check comes before the
            // first-pull check, so the first frame of a pull only stamps HoldTimer with the
            // current time. On the next frame the held handler acts at once, because the current
            // time is already past that stamp.
            if (OldPadState.Triggers.Right >= 0.1)
                if (PadState.Triggers.Right >= 0.1)
                {
                    RightTriggerHeld();
                }

            if (OldPadState.Triggers.Right < 0.1)
                if (PadState.Triggers.Right >= 0.1)
                {
                    HoldTimer = DateTime.Now;
                }

            if (OldPadState.Triggers.Left >= 0.1)
                if (PadState.Triggers.Left >= 0.1)
                {
                    LeftTriggerHeld();
                }

            if (OldPadState.Triggers.Left < 0.1)
                if (PadState.Triggers.Left >= 0.1)
                {
                    HoldTimer = DateTime.Now;
                }

            // While the left shoulder is held, LShoulderHold counts down and BackTest runs on each
            // held frame once it is below zero. From 3, for example, BackTest first runs on the
            // fifth held frame. Releasing the shoulder resets the counter to -1.
            if (OldPadState.Buttons.LeftShoulder == ButtonState.Pressed)
                if (PadState.Buttons.LeftShoulder == ButtonState.Pressed)
                {
                    if (LShoulderHold < 0)
                        BackTest();
                    else
                        LShoulderHold--;
                }

            if (OldPadState.Buttons.LeftShoulder == ButtonState.Pressed)
                if (PadState.Buttons.LeftShoulder == ButtonState.Released)
                {
                    LShoulderHold = -1;
                }

            // The right shoulder uses the same delay scheme with RShoulderHold, gated by
            // AllowRShoulder.
            if (AllowRShoulder)
                if (OldPadState.Buttons.RightShoulder == ButtonState.Pressed)
                    if (PadState.Buttons.RightShoulder == ButtonState.Pressed)
                    {
                        if (RShoulderHold < 0)
                            RShoulderHeld();
                        else
                            RShoulderHold--;
                    }

            if (AllowRShoulder)
                if (OldPadState.Buttons.RightShoulder == ButtonState.Pressed)
                    if (PadState.Buttons.RightShoulder == ButtonState.Released)
                    {
                        RShoulderHold = -1;
                    }
        }
        #endregion

        #region TriggerHeld
        /// <summary>
        /// The left trigger steps the first open list back, checking game select, options,
        /// statistics and rules in that order, and paces steps at 200 ms through HoldTimer. With
        /// none of those open and no menu, it scrolls the table view instead.
        /// </summary>
        private void LeftTriggerHeld()
        {
            if (ShowGameSel && DateTime.Now > HoldTimer)
            {
                GameSelIndex--;

                // The game list clamps at its first entry, and the sound plays only when the index
                // actually moved.
                if (GameSelIndex < 0)
                    GameSelIndex = 0;
                else
                    AddSoundCue("ScrollUp", DateTime.Now);

                HoldTimer = DateTime.Now.AddMilliseconds(200d);

                return;
            }

            if (ShowOptionsPage && DateTime.Now > HoldTimer)
            {
                OptionsPageNum--;

                // Options pages are numbered from 1, and SnapOptionsPage realigns the cursor after
                // every step, including a clamped one.
                if (OptionsPageNum < 1)
                    OptionsPageNum = 1;
                else
                    AddSoundCue("ScrollDown", DateTime.Now);

                SnapOptionsPage();

                HoldTimer = DateTime.Now.AddMilliseconds(200d);

                return;
            }

            if (ShowStatistics && DateTime.Now > HoldTimer)
            {
                StatsPageNum--;

                // Statistics pages wrap round: stepping back from page 0 goes to NoOfGameTypes -
                // 1, the last page the forward step allows.
                if (StatsPageNum < 0)
                    StatsPageNum = NoOfGameTypes - 1;

                AddSoundCue("ScrollDown", DateTime.Now);

                HoldTimer = DateTime.Now.AddMilliseconds(200d);

                return;
            }

            if (ShowRulesPage && DateTime.Now > HoldTimer)
            {
                RulesScrollNum--;

                if (RulesScrollNum < 0)
                    RulesScrollNum = 0;
                else
                    AddSoundCue("ScrollUp", DateTime.Now);

                HoldTimer = DateTime.Now.AddMilliseconds(200d);

                return;
            }

            // An open menu blocks view scrolling.
            if (MenuOpenTest())
                return;

            // The view moves 2 units per frame up to ViewYMax. When the limit clamps it, the
            // cursor and the drag offset are left alone.
            ViewY += 2f;
            if (ViewY > ViewYMax)
                ViewY = ViewYMax;
            else
            {
                if (!GameOptions.UseFreeCursor)
                {
                    // A fixed cursor moves against the view so it stays over the same card. The
                    // mouse is placed at the cursor scaled by ScaleRatio; for example, a cursor at
                    // (100, 200) with a ratio of 1.5 puts the mouse at (150, 300).
                    Cursor.Y -= 2;
                    Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                }

                if (DragNDrop)
                    DnDPos.Y -= 2;
            }
        }

        /// <summary>
        /// Scrolls the open page or list down by one step; game select stops at NoOfGameTypes - 10,
        /// which keeps a full screen of entries in view.
        /// </summary>
        private void RightTriggerHeld()
        {
            if (ShowGameSel && DateTime.Now > HoldTimer)
            {
                GameSelIndex++;

                // With 25 game types, for example, the index stops at 15.
                if (GameSelIndex > NoOfGameTypes - 10)
                    GameSelIndex = NoOfGameTypes - 10;
                else
                    AddSoundCue("ScrollDown", DateTime.Now);

                HoldTimer = DateTime.Now.AddMilliseconds(200d);

                return;
            }

            if (ShowOptionsPage && DateTime.Now > HoldTimer)
            {
                OptionsPageNum++;

                // The page number stops at MaxOptionsPageNum, and the sound plays only when the
                // page changed.
                if (OptionsPageNum > MaxOptionsPageNum)
                    OptionsPageNum = MaxOptionsPageNum;
                else
                    AddSoundCue("ScrollDown", DateTime.Now);

                SnapOptionsPage();

                HoldTimer = DateTime.Now.AddMilliseconds(200d);

                return;
            }

            if (ShowRulesPage && DateTime.Now > HoldTimer)
            {
                RulesScrollNum++;

                // Rules scroll until ten lines remain in view. With 30 lines the largest value is
                // 20, and a step past it is undone.
                if (RulesScrollNum > CurrentGame.GetLines().GetLength(0) - 10)
                    RulesScrollNum--;
                else
                    AddSoundCue("ScrollDown", DateTime.Now);

                HoldTimer = DateTime.Now.AddMilliseconds(200d);

                return;
            }

            if (ShowStatistics && DateTime.Now > HoldTimer)
            {
                StatsPageNum++;

                // Statistics pages run from 0 to NoOfGameTypes - 1 and wrap to 0 after the last.
                if (StatsPageNum >= NoOfGameTypes)
                    StatsPageNum = 0;

                AddSoundCue("ScrollDown", DateTime.Now);

                HoldTimer = DateTime.Now.AddMilliseconds(200d);

                return;
            }

            if (MenuOpenTest())
                return;

            // Scrolling this way stops at a view offset of 0, and the cursor and drag offset move
            // only when the view did.
            ViewY -= 2f;
            if (ViewY < 0f)
                ViewY = 0f;
            else
            {
                if (!GameOptions.UseFreeCursor)
                {
                    Cursor.Y += 2;
                    Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                }

                if (DragNDrop)
                    DnDPos.Y += 2;
            }
        }
        #endregion

        #region WaitEvents()
        /// <summary>
        /// WaitEvent is matched against each name in turn, and at most one block applies.
        /// Afterwards the event is cleared and WaitTimer is pushed a month ahead, so Update does
        /// not call here again until a caller schedules a nearer time.
        /// </summary>
        private void DoWaitEvents()
        {
            if (WaitEvent == "Auto New Game")
            {
                NewGame();
            }

            if (WaitEvent == "CloseStart")
            {
                ShowStart = false;
                EndStartScreen("FirstTime");
            }

            if (WaitEvent == "New Player")
            {
                SetNewPlayer();
            }

            // Closing options while paused resumes play. A won game keeps its clock stopped;
            // otherwise the clock restarts and the cursor is re-placed with the mouse moved to
            // match. The statistics and rules exits below follow the same steps.
            if (WaitEvent == "ExitOptions")
            {
                ShowOptionsPage = false;
                BtnOptions.Down = false;
                if (GamePaused)
                {
                    GamePaused = false;
                    if (GameWon)
                        GTStatus = "Stopped";
                    else
                    {
                        GTStatus = "Start";
                        SetNoCurPos();
                        Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                    }
                }
            }

            if (WaitEvent == "ExitAbout")
            {
                ShowAboutPage = false;
                BtnAbout.Down = false;
            }

            if (WaitEvent == "ExitGameSel")
            {
                // The chosen game becomes the current type for the game and for Player1 before a
                // new game is dealt.
                ShowGameSel = false;
                GameType = GameSel;
                Player1.CurrentType = GameType;
                NewGame();
            }

            if (WaitEvent == "ExitStats")
            {
                ShowStatistics = false;
                BtnStats.Down = false;
                if (GamePaused)
                {
                    GamePaused = false;
                    if (GameWon)
                        GTStatus = "Stopped";
                    else
                    {
                        GTStatus = "Start";
                        SetNoCurPos();
                        Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                    }
                }
            }

            if (WaitEvent == "ExitRules")
            {
                ShowRulesPage = false;
                BtnRules.Down = false;
                if (GamePaused)
                {
                    GamePaused = false;
                    if (GameWon)
                        GTStatus = "Stopped";
                    else
                    {
                        GTStatus = "Start";
                        SetNoCurPos();
                        Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                    }

                }
            }

            if (WaitEvent == "ExitLB")
            {
                ShowLeaderboard = false;
                // Closing the board reloads the current game type's high-score table from the
                // storage device.
                HighScoreList = new LBStorage().Load(GameType, device);

                // With automatic new games on and no menu open, a new event is queued for one
                // second later. The return skips the reset at the end so that event survives.
                if (GameOptions.AutoNewGame && MenuOpenTest() == false)
                {
                    WaitEvent = "Auto New Game";
                    WaitTimer = DateTime.Now.AddMilliseconds(1000d);
                    return;
                }
            }

            if (WaitEvent == "OpenLB")
            {
                ShowLeaderboard = true;
                if (ShowStatistics)
                {
                    SnapMenuIndex = 3;
                    SnapStats(0);
                    Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                }
                else
                {
                    // In widescreen the panel starts at a fixed X of 390; otherwise a 500-wide
                    // panel is centred. With VPW at 640 the panel starts at 70, so the cursor
                    // lands at (317, 410).
                    Vector2 panelOrigin = (enableWidescreen) ? new Vector2(390f, 124f) : new Vector2((VPW - 500f) / 2f, 124f);
                    Cursor = new Vector2(panelOrigin.X + 247f, 410f);
                    Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                }
            }

            if (WaitEvent == "OpenRules")
            {
                ShowRulesPage = true;
                SnapMenuIndex = 3;
                SnapRules(0);
                Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                BtnRules.Down = true;
            }

            if (WaitEvent == "OpenOptions")
            {
                ShowOptionsPage = true;
                BtnOptions.Down = true;
                SnapMenuIndex = 3;
                SnapStats(0);
                Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
            }

            if (WaitEvent == "OpenStats")
            {
                ShowStatistics = true;
                SnapMenuIndex = 3;
                SnapStats(0);
                Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                BtnStats.Down = true;
            }

            if (WaitEvent == "OpenGameSel")
            {
                ShowGameSel = true;
                // Game select snaps the cursor through SnapGameSel with SnapMenuIndex set to 5,
                // while the other pages use 3.
                SnapMenuIndex = 5;
                SnapGameSel(0);
                Mouse.SetPosition((int)(Cursor.X * ScaleRatio), (int)(Cursor.Y * ScaleRatio));
                BtnGameType.Down = true;
            }

            if (WaitEvent == "Exit")
            {
                this.Exit();
            }

            WaitEvent = "none";
            WaitTimer = DateTime.Now.AddMonths(1);
        }
        #endregion

        #region ABtnHeld()
        /// <summary>
        /// This function determins the duration of the A button being held down.
        /// </summary>
        private void ABtnHeld()
        {
            // In game select, holding A on a scroll arrow repeats the scroll at the same 200 ms
            // pace and limits as the triggers.
            if (ShowGameSel)
            {
                if (ScrollDownPressed && DateTime.Now > HoldTimer)
                {
                    GameSelIndex++;

                    if (GameSelIndex > NoOfGameTypes - 10)
                        GameSelIndex = NoOfGameTypes - 10;
                    else
                        AddSoundCue("ScrollDown", DateTime.Now);

                    HoldTimer = DateTime.Now.AddMilliseconds(200d);
                    return;
                }

                if (ScrollUpPressed && DateTime.Now > HoldTimer)
                {
                    GameSelIndex--;

                    if (GameSelIndex < 0)
                        GameSelIndex = 0;
                    else
                        AddSoundCue("ScrollUp", DateTime.Now);

                    HoldTimer = DateTime.Now.AddMilliseconds(200d);
                    return;
                }
            }

            // Dragging cannot start while a menu is open, while the held item is the menu, or
            // while a drag is already under way.
            if (MenuIsOpen())
                return;

            if (HeldPile == "menu")
                return;

            if (DragNDrop)
                return;

            // With drag-and-drop enabled, DnDCounter counts held frames. The drag starts on the
            // frame after the count passes 2.
            if (DnDCounter > 2) // Delay before drag and drop 
            {
                // Neither the stock nor an empty hold can be dragged.
                if (HeldPile != "none" && HeldPile != "Stock")
                {
                    UpdateSelected(HeldPile);

                    DragNDrop = true;
                    MPile = HeldPile;
                    MCardNum = HeldNum;

                    // The source pile is the last flagged one in this list order; Waste is used if
                    // none is flagged.
                    CardPile pile = Waste;

                    if (Position1.Selected)
                        pile = Position1;

                    if (Position2.Selected)
                        pile = Position2;

                    if (Position3.Selected)
                        pile = Position3;

                    if (Position4.Selected)
                        pile = Position4;

                    if (Position5.Selected)
                        pile = Position5;

                    if (Position6.Selected)
                        pile = Position6;

                    if (Position7.Selected)
                        pile = Position7;

                    if (Position8.Selected)
                        pile = Position8;

                    if (Position9.Selected)
                        pile = Position9;

                    if (Position10.Selected)
                        pile = Position10;

                    if (Position11.Selected)
                        pile = Position11;

                    if (Position12.Selected)
                        pile = Position12;

                    if (Position13.Selected)
                        pile = Position13;

                    if (Storage1.Selected)
                        pile = Storage1;

                    if (Storage2.Selected)
                        pile = Storage2;

                    if (Storage3.Selected)
                        pile = Storage3;

                    if (Storage4.Selected)
                        pile = Storage4;

                    if (F1Pile.Selected)
                        pile = F1Pile;

                    if (F2Pile.Selected)
                        pile = F2Pile;

                    if (F3Pile.Selected)
                        pile = F3Pile;

                    if (F4Pile.Selected)
                        pile = F4Pile;

                    if (F5Pile.Selected)
                        pile = F5Pile;

                    if (F6Pile.Selected)
                        pile = F6Pile;

                    if (F7Pile.Selected)
                        pile = F7Pile;

                    if (F8Pile.Selected)
                        pile = F8Pile;

                    int slotIndex = 0;

                    // Reserve and Waste drags carry one card.
                    if (HeldPile == "Reserve" || HeldPile == "Waste")
                        MCardNum = 1;

                    // A reserve drag carries the card at ReserveNumber. DnDPos stores the cursor's
                    // offset from that card, which sits 40 units across in a horizontal spread and
                    // 24 down otherwise. For example, card 2 of a reserve at (100, 50) under a
                    // cursor at (190, 60) gives an offset of (10, 10) when spread horizontally.
                    if (HeldPile == "Reserve" && ReserveNumber != -1)
                    {
                        HeldNum = 1;
                        DeckCard deckCard = ChooseCard(Reserve.PackOrder[ReserveNumber]);
                        myMCard = new MovingCard(new Vector2(0f, 0f), new Vector2(1f, 1f), deckCard.Texture, new Vector2(-1f, -1f));

                        if (CurrentGame.GetReserveLayout() == "HorizontalSpread")
                            DnDPos = new Vector2(Cursor.X - (Reserve.Location.X + (ReserveNumber * 40)), Cursor.Y - Reserve.Location.Y);
                        else
                            DnDPos = new Vector2(Cursor.X - Reserve.Location.X, Cursor.Y - (Reserve.Location.Y + (ReserveNumber * 24)));

                        M1Deck[0] = myMCard;
                        UpdateMPile();

                        return;
                    }

                    // The moving pile is filled from the top of PackOrder down. With MCardNum at
                    // 3, slots 0, 1 and 2 take PackOrder[2], [1] and [0]. Cards beyond M1DeckSize
                    // are not stored.
                    while (slotIndex < MCardNum)
                    {
                        DeckCard deckCard = ChooseCard(pile.PackOrder[(MCardNum - (slotIndex + 1))]);
                        myMCard = new MovingCard(new Vector2(0f, 0f), new Vector2(1f, 1f), deckCard.Texture, new Vector2(-1f, -1f));

                        for (int i = 0; i < M1DeckSize; i++)
                        {
                            if (slotIndex == i)
                                M1Deck[i] = myMCard;
                        }

                        slotIndex++;
                    }

                    // The moving pile is positioned once its first slot holds a card.
                    if (M1Deck[0] != null)
                        UpdateMPile();
                }
            }
            else if (GameOptions.UseDragNDrop)
                DnDCounter++;
        }
        #endregion
    }
}
