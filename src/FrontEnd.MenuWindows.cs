/*
 * Draws the front end's toolbar, ticker and pause windows with Unity's immediate-mode GUI, and
 * acts on presses in the same pass that draws them. Each method takes a window ID, as GUI window
 * callbacks do. Each button is a texture drawn at a rect looked up by name in uiComponentHash,
 * covered by an invisible GUI.Button of the same rect; the hardware back and menu keys
 * (IsBackDown, IsMenuDown) double as shortcuts. Navigation uses a state stack: PushFrontEndState
 * records where to return, SetFrontEndState switches, and PopFrontEndState returns. Level flow
 * relies on shared fields such as world, level and firstAttemptSinceLoad, and on per-level
 * counters in DPGame.status that are updated and saved when a level is replayed or advanced.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class FrontEnd : MonoBehaviour {
	/// <summary>
	/// Stores the chosen character and ball indices on the Player entry at playerIndex. An index at
	/// or beyond playerScoreArray's length changes nothing. In single-player mode the choice is
	/// also copied to DPGame's overrides; in other modes only the player entry changes.
	/// </summary>
	public virtual void SetPlayerCharacterAndBallTypes(int playerIndex, int characterIndex, int ballIndex) {
		// Set the player character and ball type
		if (ScoreKeeper.playerScoreArray.length > playerIndex) {
			var player = ScoreKeeper.playerScoreArray[ playerIndex ] as Player;
			
			player.characterType = characterIndex;
			player.ballType = ballIndex;
			if (ScoreKeeper.gameMode == GameModeEnum.SinglePlayer) {
				DPGame.characterTypeOverride = characterIndex;
				DPGame.ballTypeOverride = ballIndex;
			}
			
			// The cached previous arrow scales are zeroed and the rotations set to identity before
			// the HUD restores the trajectory arrow, so the restored arrow does not start from
			// transforms cached for the earlier selection.
			player.prevArrowHeadScale = Vector3.zero;
			player.prevArrowHeadRotation = Quaternion.identity;
			player.prevArrowShaftScale = Vector3.zero;
			player.prevArrowShaftRotation = Quaternion.identity;
			
			hud.RestorePlayerTrajectoryArrow();
		}
	}

	/// <summary>
	/// Main menu toolbar. Some buttons are drawn only when their condition holds: achievements need
	/// a non-lite build with GameCenterBinding reporting availability, the store needs a non-lite
	/// build, and leaderboards need only availability. The remaining buttons are drawn on every
	/// pass.
	/// </summary>
	public virtual void DoMainMenuToolbarWindow (int windowID) {
		UIComponent comp = null;

		// Achievements if game center is available
		// Note: it would be preferred to wrap this in ifdefs as it's iOS specific
		//		but seems to do nothing on other platforms
		if (!DPGame.isLiteVersion && GameCenterBinding.isGameCenterAvailable()) {
			comp = uiComponentHash[ "ToolbarAchievementsButton"] as UIComponent;
			GUI.DrawTexture( comp.rect, achievementsButtonTexture );
			
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				GameCenterBinding.showAchievements ( );
			}
		}

		comp = uiComponentHash[ "ToolbarInfoButton" ] as UIComponent;
		GUI.DrawTexture( comp.rect, infoButtonTexture );
		
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
			PlayAudioClip( buttonPressClip );
			// The current state is pushed, so leaving the info screen pops back to this menu.
			PushFrontEndState( frontEndState );
			SetFrontEndState( FrontEndStateEnum.InfoState );
		}
		
		// Store
		if (!DPGame.isLiteVersion) {
			comp = uiComponentHash[ "ToolbarStoreButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, storeButtonTexture );
			
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				
				// Reset state
				gameMode = (int)GameModeEnum.SinglePlayer;
				numberOfPlayers = 1;
				
				// MainMenu is pushed explicitly rather than the current state, and the mode is
				// forced to one single player, so backing out of the store lands on the main menu
				// in a known mode.
				PushFrontEndState( FrontEndStateEnum.MainMenu );
				SetFrontEndState( FrontEndStateEnum.Store );
			}
		}
		
		// Leaderboards
		if (GameCenterBinding.isGameCenterAvailable()) {
			comp = uiComponentHash[ "ToolbarLeaderboardsButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, leaderboardsButtonTexture );
			
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				GameCenterBinding.showLeaderboardWithTimeScope ( GameCenterLeaderboardTimeScope.AllTime );
			}
		}

		comp = uiComponentHash[ "ToolbarMuteButton"] as UIComponent;
		// The texture shows the current mute setting, and a press flips it through SetMuteOption.
		GUI.DrawTexture( comp.rect, !DPGame.status.muteOptionOn ? muteOffButtonTexture : muteOnButtonTexture );
		
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
			PlayAudioClip( buttonPressClip );
			SetMuteOption ( !DPGame.status.muteOptionOn );
		}
		
		comp = uiComponentHash[ "ToolbarHelpButton" ] as UIComponent;
		GUI.DrawTexture( comp.rect, helpButtonTexture );
		
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
			PlayAudioClip( buttonPressClip );
			PushFrontEndState( frontEndState );
			SetFrontEndState( FrontEndStateEnum.HelpState );
		}
		
		comp = uiComponentHash[ "ToolbarContinueButton" ] as UIComponent;
		GUI.DrawTexture( comp.rect, endTurnButtonTexture );

		// Both the button and the back key only raise a Quit/Cancel alert; this method does not
		// act on the answer.
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) || IsBackDown()) {
			PlayAudioClip( buttonPressClip );
			EtceteraAndroid.showAlert( "Quit?", "Are you sure you want to quit?", "Quit", "Cancel" );
		}

		comp = uiComponentHash[ "ToolbarOnlinePopupButton" ] as UIComponent;

		// The popup flag decides which of the two button textures is shown. A click or the menu
		// key flips the flag from either state, so the menu key toggles the popup open and closed.
		if (onlinePopupShowing) {
			GUI.DrawTexture( comp.rect, onlinePopupButtonDownTexture );

			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) || IsMenuDown()) {
				PlayAudioClip( buttonPressClip );
				onlinePopupShowing = false;
			}
		} else {
			GUI.DrawTexture( comp.rect, onlinePopupButtonUpTexture );
			
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) || IsMenuDown()) {
				PlayAudioClip( buttonPressClip );
				onlinePopupShowing = true;
			}
		}

	}
	
	/// <summary>
	/// Toolbar for screens that navigate back: it handles the back and menu keys, draws the help
	/// and level editor buttons for specific states, and draws page indicator dots for paged
	/// screens.
	/// </summary>
	public virtual void DoBackToolbarWindow(int windowID) {	
		UIComponent comp = null;

		// On the menu key, level select, world select and custom shot jump straight to the main
		// menu and discard the whole state stack. Any other state only sets m_bBackPressed,
		// leaving the response to code that reads that flag.
		if ( IsMenuDown() ) {
			switch ( frontEndState ) {
				case (FrontEndStateEnum.LevelSelect):
				case (FrontEndStateEnum.WorldSelect):
				case (FrontEndStateEnum.CustomShot): {
					PlayAudioClip( buttonPressClip );
					frontEndStateStack.Clear();
					SetFrontEndState( FrontEndStateEnum.MainMenu );
					break;
				}
				default: {
					m_bBackPressed = true;
					break;
				}
			}
		}
		
		comp = uiComponentHash[ "ToolbarBackButton" ] as UIComponent;
		GUI.DrawTexture( comp.rect, backButtonTexture );
		
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) || IsBackDown()) {
			PlayAudioClip( buttonPressClip );
			// Back returns to whatever state was last pushed. If relaunchLevelNeeded is set, the
			// level is relaunched in record mode once, and both that flag and instant replay
			// availability are cleared.
			SetFrontEndState( PopFrontEndState( ) );
			
			// Level needs to be reset
			if ( relaunchLevelNeeded ) {
				RelaunchLevel( VCRINITMODE.RECORD );
				relaunchLevelNeeded = false;
				ScoreKeeper.instantReplayAvailable = false;
			}
		}
	
		// The help button appears only on the character and ball select screen. The current state
		// is pushed so closing help returns there.
		if ( frontEndState == FrontEndStateEnum.CharacterAndBallSelect ) {
			comp = uiComponentHash[ "ToolbarHelpButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, helpButtonTexture );
			
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				
				PushFrontEndState( frontEndState );
				SetFrontEndState( FrontEndStateEnum.CharacterAndBallHelpState );
			}
		}
		
		// Level Editing
		if ( DPGame.status.inGameEditorUnlocked && frontEndState == FrontEndStateEnum.LevelSelect && world > 0 && numberOfPlayers == 1 ) {
			// The editor button is offered only on level select, for a world index above 0 and
			// with one player. When the editor is unlocked, it opens custom shot with the timer
			// and both scroll offsets reset to 0.
			comp = uiComponentHash[ "ToolbarLevelEditButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, levelEditButtonTexture );
			
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				
				PushFrontEndState( frontEndState );
				tempTimer = 0;
				horizScrollOffset = 0;
				desiredHorizScrollOffset = 0;
				SetFrontEndState( FrontEndStateEnum.CustomShot );
			}
		} else if ( frontEndState == FrontEndStateEnum.LevelSelect && world > 0 && numberOfPlayers == 1 ) {
			comp = uiComponentHash[ "ToolbarLevelEditButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, storeEditorLockedTexture );
			
			// With the editor locked, the same slot shows a locked texture that opens the store
			// with item index 3 selected. No state is pushed here, so back from the store pops
			// whatever is already on the stack.
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				// Index 3
				SetFrontEndState( FrontEndStateEnum.Store );
				selectedStoreItemIndex = 3;
			}
		}

		// Calculate pages
		var numxPages = 0;
		// The x row counts pages of levels, worlds or characters; the y row is used only for
		// balls. xPage and yPage are the dots drawn as selected.
		var numyPages = 0;
		var xPage = 0;
		var yPage = 0;

		if ( frontEndState == FrontEndStateEnum.LevelSelect ) {
			// Levels 0 through firstCustomLevel - 2 are the regular ones, and they are shown 15
			// per page. For example, firstCustomLevel 17 gives a last index of 15, and 15 / 15 + 1
			// = 2 pages.
			numxPages = (DPGame.info.worldInfoArray[ world ].firstCustomLevel - 2) / 15 + 1;
			
			xPage = levelPage;
		} else if ( frontEndState == FrontEndStateEnum.WorldSelect ) {
			numxPages = DPGame.info.worldInfoArray.Length;
			
			xPage = world;
		} else if ( frontEndState == FrontEndStateEnum.CharacterAndBallSelect ) {
			// Characters and balls are shown 7 per page. For example, 8 characters give (8 - 1) /
			// 7 + 1 = 2 pages, and 7 give 1.
			numxPages = (DPGame.info.characterInfoArray.Length - 1) / 7 + 1;
			
			xPage = characterTypePage;
			
			numyPages = (DPGame.info.ballInfoArray.Length - 1) / 7 + 1;
			
			yPage = ballTypePage;
		}
		
		// Dots are drawn only when some row has more than one page. Each row is centred on the
		// indicator's x: with a width of 20, 3 pages and x = 100, halfDotWidth is 10, offset is
		// 70, and the dots sit at 70, 90 and 110.
		if ( numxPages > 1 || numyPages > 1 ) {
			UIComponent pageComp = uiComponentHash[ "CurrentPageIndicator" ] as UIComponent;
			int halfDotWidth = (int)(pageComp.rect.width / 2);
			
			float offset = pageComp.rect.x - (halfDotWidth * numxPages);
			
			// When a ball row exists, the character row is raised by half a dot height and the
			// ball row lowered by the same amount, giving two stacked rows. Otherwise the single
			// row sits at the indicator's y, and the second loop does not run.
			float yOffset = numyPages > 0 ? pageComp.rect.y - pageComp.rect.height / 2 : pageComp.rect.y;
			
			for ( var i = 0; i < numxPages; i++ ) {
				if ( xPage == i ) {
					GUI.DrawTexture( new Rect( offset + pageComp.rect.width * i, 
							yOffset,
							pageComp.rect.width, pageComp.rect.height), currentPageSelectedTexture );
				} else {
					GUI.DrawTexture( new Rect( offset + pageComp.rect.width * i, 
							yOffset,
							pageComp.rect.width, pageComp.rect.height), currentPageUnselectedTexture );					
				}
			}
			
			offset = pageComp.rect.x - (halfDotWidth * numyPages);
			
			yOffset = numyPages > 0 ? pageComp.rect.y + pageComp.rect.height / 2 : pageComp.rect.y;
			
			for ( var i = 0; i < numyPages; i++ ) {
				if ( yPage == i ) {
					GUI.DrawTexture( new Rect( offset + pageComp.rect.width * i, 
							yOffset,
							pageComp.rect.width, pageComp.rect.height), currentPageSelectedTexture );
				} else {
					GUI.DrawTexture( new Rect( offset + pageComp.rect.width * i, 
							yOffset,
							pageComp.rect.width, pageComp.rect.height), currentPageUnselectedTexture );					
				}
			}
		}
	}
	
	/// <summary>
	/// Scrolls one ticker title at a time from right to left across the ticker line. It returns
	/// without drawing when WebView reports no messages.
	/// </summary>
	public virtual void DoMainMenuTickerWindow(int windowID) {
		// Ensure there are news messages to display
		if ( WebView.GetTotalTickerMessages() == 0) {
			return;
		}

		var lineComp = uiComponentHash[ "MainMenuTickerLine" ] as UIComponent;
		
		// The offset starts at the line's right edge and moves left by a fifth of the line width
		// per timer unit. For example, with a width of 500 and a timer of 2.5, the offset is 500 -
		// 250 = 250. This method reads tickerWindowTimer but never advances it.
		float pixelsPerTick = lineComp.rect.width / 5;
		
		int currentOffset = (int)(lineComp.rect.width - tickerWindowTimer * pixelsPerTick);
		
		// Once the title has moved further left than its own pixel width, it is fully off screen.
		// The index then advances and wraps to 0 past the last message, and the timer and offset
		// restart at the right edge.
		if (0 - currentOffset >  tickerTitlePixelWidthArray[currentTickerNewsItemIndex]) {		
			++currentTickerNewsItemIndex;
			
			// Loop back around if need be
			if (currentTickerNewsItemIndex >= WebView.GetTotalTickerMessages()) {
				currentTickerNewsItemIndex = 0;
			}
			
			tickerWindowTimer = 0; // Reset ticker timer
			currentOffset = (int)lineComp.rect.width;
		}       
		
		var horOffset = currentOffset;      
		
		// Compete title
		var title = WebView.GetTickerTitle(currentTickerNewsItemIndex) + "...";
		// The label width comes from the same per-message width array that the scroll-off test
		// above uses.
		var titleWidth = tickerTitlePixelWidthArray[currentTickerNewsItemIndex];

		// The 480x320 resolution uses the smaller text style.
		if ( DPGame.GetCurrentResolution() == ResolutionsEnum.e480x320 ) {
			GUI.Label( new Rect(horOffset, 0, titleWidth, 60), title + " ", tickerTextGUIStyleSmall );
		} else {
			GUI.Label( new Rect(horOffset, 0, titleWidth, 60), title + " ", tickerTextGUIStyle );
		}
	}

	/// <summary>
	/// Post-shot toolbar for single player. Queued achievement notifications come first; after that
	/// it offers continue, retry, the editor, levels, replay, character select and mute, each of
	/// which may reload the level and change state.
	/// </summary>
	public virtual void DoSinglePlayerStartToolbarWindow(int windowID) {
		UIComponent comp = null;

		// While notifications are queued, only a continue button is drawn. Each press, or the back
		// or menu key, removes one notification without a sound, so the normal toolbar appears
		// once the queue is empty.
		if ( DPGame.achievementNotificationQueue.length > 0 ) {
			comp = uiComponentHash[ "ToolbarContinueButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, continueButtonTexture );

			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) || IsBackDown() || IsMenuDown()) {
				DPGame.achievementNotificationQueue.Shift( );
			}
		} else {
			// Continue is shown on the first attempt since loading, or on a non-custom level once
			// shotTotal reaches the level's first target score.
			if ( firstAttemptSinceLoad || (!DPGame.currentLevelInfo.custom && ScoreKeeper.shotTotal >= DPGame.info.worldInfoArray[ world ].levelInfoArray[ level ].targetScore[0] )) {
				comp = uiComponentHash[ "ToolbarContinueButton" ] as UIComponent;
				GUI.DrawTexture( comp.rect, continueButtonTexture );
			
				if ( GUI.Button( comp.rect, "", transparentGUIStyle ) || IsMenuDown()) {
					PlayAudioClip( buttonPressClip );
					
					// Once a level has been played, continue advances. Otherwise the level loaded
					// earlier simply starts being played, which is handled in the else branch
					// further down.
					if ( !firstAttemptSinceLoad ) {
						var lastLevel = false;
						
						// A world ends after its last regular level (index firstCustomLevel - 2).
						// In the lite build, any world above index 0 ends after one level.
						if ( level + 1 > DPGame.info.worldInfoArray[ world ].firstCustomLevel - 2 ) {
							lastLevel = true;
						} else if (DPGame.isLiteVersion && world > 0) {
							lastLevel = true;
						}
						
						if ( lastLevel ) {
							// Finishing the last world clears the stack and pushes MainMenu, then
							// shows the lite sell screen, with a rating prompt if WebView allows
							// one, or else the info screen.
							if ( ( world + 1 ) == DPGame.status.worldStatusArray.Length ) {						
								
								ScoreKeeper.instantReplayAvailable = false;
								ScoreKeeper.ResetScore( );
								
								// Release level memory
								BLEEDLevelSaveLoad.DumpLevel(true);
								
								frontEndStateStack.clear();
								PushFrontEndState( FrontEndStateEnum.MainMenu );
								if (DPGame.isLiteVersion) {
									SetFrontEndState( FrontEndStateEnum.LiteVersionEndGameSellScreen );
									
									// Display a rating modal
									if ( WebView.shouldAskForRatingReview() )
									{
										WebView.askForRatingReview();
									}
								} else {
									SetFrontEndState( FrontEndStateEnum.InfoState );
								}
							} else {
								ScoreKeeper.instantReplayAvailable = false;
								ScoreKeeper.ResetScore( );
								
								// Release level memory
								BLEEDLevelSaveLoad.DumpLevel(true);
								
								// For a world that is not the last, the state pushed earlier is
								// popped and world is advanced before world select is shown. A
								// store prompt appears when the new world index is odd, such as 1
								// or 3.
								PopFrontEndState();
								world++;
								SetFrontEndState( FrontEndStateEnum.WorldSelect );
								
								if ( (world % 2) == 1) {
									ShowRandomStorePrompt();	
								}
							}
						} else {
							ScoreKeeper.instantReplayAvailable = false;
							ScoreKeeper.ResetScore( );
							
							// Release level memory
							BLEEDLevelSaveLoad.DumpLevel(true);
							
							level++;
							
							// The next level is launched after the previous one is dumped and
							// level is incremented. hud is then looked up again on the
							// BriteTraGamePrefab object, so it refers to the component present
							// after the launch.
							LaunchLevel();	
							
							GameObject gameObj = GameObject.Find( "BriteTraGamePrefab" );
							hud = gameObj.GetComponent( "Hud" ) as Hud;
							
							firstAttemptSinceLoad = false;
							ScoreKeeper.SetInputEnabled (true);
							DeterminePerfectBall();
							// oldHighScore is captured before this play's counters change. The
							// play count then rises by one, and the aim and shot timers are added
							// to secondsPlayed with truncation: for example, 40 + 12.7 gives 52.
							oldHighScore = DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore;
							
							// Play count
							DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount += 1;
							
							// Update time in seconds played on this level
							DPGame.status.worldStatusArray[world].levelStatusArray[level].secondsPlayed = 
									(int)(DPGame.status.worldStatusArray[world].levelStatusArray[level].secondsPlayed + (ScoreKeeper.aimTimer + ScoreKeeper.shotTimer));
									
							DPGame.SaveLevelPlayedState( world, level );
							
							DPGame.DetectAchievementOnLoad( world, level );
							
							Debug.Log( "Checking pay to unlock: Attempts=" + DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount);
							// Because the count rises by exactly one per play, the pay-to-unlock
							// offer appears when the 20th play starts below the first target
							// score. It is skipped when all levels are already unlocked.
							if ( DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount == 20 && 
									DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore < 
									DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[0] && !DPGame.status.allLevelsUnlocked ) {
								Debug.Log("SHOWING PAY TO UNLOCK");
								WebView.showPayToUnlock();
							}
							
							updatedGameCenterAchievements = false;
							
							// Only do Tutorial on up the first attempt
							if ( DPGame.info.worldInfoArray[ world ].levelInfoArray[ level ].helpScreenIndexArray != null
									&& DPGame.info.worldInfoArray[ world ].levelInfoArray[ level ].helpScreenIndexArray.Length > 0
									&& DPGame.status.worldStatusArray[ world ].levelStatusArray[ level ].playCount == 1) {
								// The tutorial runs only on a level's first recorded play
								// (playCount 1) and only when the level lists help screens.
								DPGame.SaveLevelPlayedState( world, level );
								currentTutorialScreenIndex = 0;
								SetFrontEndState(FrontEndStateEnum.TutorialState);
							} else {
								ScoreKeeper.instantReplayAvailable = false;
								ScoreKeeper.ResetScore( );
								
								// Perfect ball anim
								if (perfectBallState == PerfectBallStateEnum.Idle && ScoreKeeper.shotsRemaining == (3 - ScoreKeeper.GetPerfectBallIndex())) {
									// The perfect ball pre-notification starts only from the idle
									// state, and only when shotsRemaining equals 3 minus the
									// perfect ball index; for example, index 0 requires 3 shots
									// remaining.
									perfectBallState = PerfectBallStateEnum.PreNotification;
								}
								oldHighScore = DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore;
								SetFrontEndState( FrontEndStateEnum.InGameSinglePlayerPlaying );
							}
							
							//checks if the user has won the Lite Version so we can let him decide to download the full version
							if ((DPGame.isLiteVersion && world == 3) || (!DPGame.isLiteVersion && world == 1 && level == 7))
							{
								//gives us a chance to ask the user to rate the game in the app store
								if ( WebView.shouldAskForRatingReview() ) {
									// A rating prompt may be shown after reaching lite world 3, or
									// world 1 level 7 in the full build, if WebView allows it.
									WebView.askForRatingReview();
								}
							}
						}
					} else {
						// Play count
						DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount +=1;
						
						// Update time in seconds played on this level
						DPGame.status.worldStatusArray[world].levelStatusArray[level].secondsPlayed = 
									(int)(DPGame.status.worldStatusArray[world].levelStatusArray[level].secondsPlayed + (ScoreKeeper.aimTimer + ScoreKeeper.shotTimer));
						// The level is already loaded on the first attempt, so this branch only
						// counts the play, saves, and checks achievements, pay-to-unlock and the
						// tutorial before play starts.
						DPGame.SaveLevelPlayedState( world, level );
						
						DPGame.DetectAchievementOnLoad( world, level );
						
						Debug.Log( "Checking pay to unlock: Attempts=" + DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount);
						if ( DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount == 20 && 
								DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore < 
								DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[0] && !DPGame.status.allLevelsUnlocked) {
							Debug.Log("SHOWING PAY TO UNLOCK");
							WebView.showPayToUnlock();
						}
						
						updatedGameCenterAchievements = false;
						
						// Only do Tutorial on up the first attempt
						if ( DPGame.info.worldInfoArray[ world ].levelInfoArray[ level ].helpScreenIndexArray != null
								&& DPGame.info.worldInfoArray[ world ].levelInfoArray[ level ].helpScreenIndexArray.Length > 0
								&& DPGame.status.worldStatusArray[ world ].levelStatusArray[ level ].playCount == 1) {
							DPGame.SaveLevelPlayedState( world, level );
							currentTutorialScreenIndex = 0;
							SetFrontEndState(FrontEndStateEnum.TutorialState);
							firstAttemptSinceLoad = false;
						} else {
							ScoreKeeper.instantReplayAvailable = false;
							firstAttemptSinceLoad = false;

							// If a replay was being watched, the level is relaunched in record
							// mode. Otherwise the score and shot are reset in place.
							if (ScoreKeeper.viewingInstantReplay) {
								RelaunchLevel( VCRINITMODE.RECORD );
								ScoreKeeper.viewingInstantReplay = false;
							} else {
								ScoreKeeper.ResetScore( );
								ResetShot();
							}

							oldHighScore = DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore;
							SetFrontEndState( FrontEndStateEnum.InGameSinglePlayerPlaying );
						}							
					}
				}
			}
			
			comp = uiComponentHash[ "RetryButton" ] as UIComponent;			
			// Retry is available only after the first attempt. It counts the play and saves it
			// before relaunching, so the saved play time includes the attempt just finished.
			if ( !firstAttemptSinceLoad ) {
				GUI.DrawTexture( comp.rect, restartButtonTexture );
			
				if ( GUI.Button( comp.rect, "", transparentGUIStyle ) || IsMenuDown()) {
					PlayAudioClip( buttonPressClip );
					
					DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount += 1;
					
					// Update time in seconds played on this level
					DPGame.status.worldStatusArray[world].levelStatusArray[level].secondsPlayed = 
									(int)(DPGame.status.worldStatusArray[world].levelStatusArray[level].secondsPlayed + (ScoreKeeper.aimTimer + ScoreKeeper.shotTimer));
					// Save status with updated play time
					DPGame.SaveLevelPlayedState( world, level );
					Debug.Log( "Checking pay to unlock: Attempts=" + DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount);
					if ( DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount == 20 && 
							DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore < 
							DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[0] && !DPGame.status.allLevelsUnlocked) {
						Debug.Log("SHOWING PAY TO UNLOCK");
						WebView.showPayToUnlock();
					}
					
					DPGame.DetectAchievementOnRetry( world, level );
					
					updatedGameCenterAchievements = false;

					ScoreKeeper.instantReplayAvailable = false;
					
					// Both paths relaunch in record mode; only the non-replay path resets the
					// score afterwards, while the replay path clears the viewing flag instead.
					if (ScoreKeeper.viewingInstantReplay) {
						RelaunchLevel( VCRINITMODE.RECORD );
						ScoreKeeper.viewingInstantReplay = false;
					} else {
						RelaunchLevel( VCRINITMODE.RECORD );	
						ScoreKeeper.ResetScore( );
					}
					
					DeterminePerfectBall();
					
					ScoreKeeper.StartGame (GameModeEnum.SinglePlayer);
					
					oldHighScore = DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore;

					// With perfect ball index 0, the playing state is pushed beneath the
					// notification, so dismissing the notification resumes play.
					if (ScoreKeeper.GetPerfectBallIndex() == 0) {
						perfectBallState = PerfectBallStateEnum.PostNotification;
						PushFrontEndState( FrontEndStateEnum.InGameSinglePlayerPlaying );
						SetFrontEndState(FrontEndStateEnum.PerfectBallNotification);
					} else {
						SetFrontEndState( FrontEndStateEnum.InGameSinglePlayerPlaying );
					}
				}
			}

			// Level editing
			if ( DPGame.currentLevelInfo.custom ) {
				// Returning to the editor pushes LevelSelect and then CustomShot, so successive
				// back presses from the editor pass through custom shot and then level select.
				comp = uiComponentHash[ "ToolbarBackToEditorButton" ] as UIComponent;
				GUI.DrawTexture( comp.rect, levelEditButtonTexture );
				
				if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
					ScoreKeeper.instantReplayAvailable = false;		

					ScoreKeeper.ResetScore( );
	
					// Release level memory
					BLEEDLevelSaveLoad.DumpLevel(true);
					
					PushFrontEndState( FrontEndStateEnum.LevelSelect );
					PushFrontEndState( FrontEndStateEnum.CustomShot );

					SetFrontEndState( FrontEndStateEnum.InGameEditor );
				}
			}
			
			comp = uiComponentHash[ "ToolbarLevelsButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, levelsButtonTexture );
			
			// A custom level returns to custom shot with level select pushed beneath it; other
			// levels go straight to level select without pushing.
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) || IsBackDown()) {
				PlayAudioClip( buttonPressClip );
				
				ScoreKeeper.instantReplayAvailable = false;
				ScoreKeeper.ResetScore( );
				
				// Release level memory
				BLEEDLevelSaveLoad.DumpLevel(true);
				
				Debug.Log( " =*= Launching Level List" );
				
				// Go back to the level editor if playing that level
				if ( DPGame.currentLevelInfo.custom ) {
					PushFrontEndState( FrontEndStateEnum.LevelSelect );
					SetFrontEndState( FrontEndStateEnum.CustomShot );
				} else {
					SetFrontEndState( FrontEndStateEnum.LevelSelect );
				}
			}
			
			// Replay dumps the level and reloads its saved file in play mode rather than record
			// mode, with input disabled. Custom levels are read from the read/write LevelData
			// folder and others from the read-only one.
			if (ScoreKeeper.instantReplayAvailable) {
				comp = uiComponentHash[ "ToolbarReplayButton" ] as UIComponent;
				GUI.DrawTexture( comp.rect, replayButtonTexture );
			
				if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
					PlayAudioClip( buttonPressClip );
					
					ScoreKeeper.viewingInstantReplay = true;
					
					ScoreKeeper.SetInputEnabled(false);
				
					// Release level memory
					BLEEDLevelSaveLoad.DumpLevel(true);
					
					// Refresh editor info load from json, load the shot data, and enable play mode (don't record)
					if ( DPGame.info.worldInfoArray[world].levelInfoArray[level].custom ) {
						BLEEDLevelSaveLoad.PlaySavedLevel( DPGame.info.worldInfoArray[world].levelInfoArray[level].fileName, BLEEDIO.GetReadWritePath("LevelData/"), VCRINITMODE.PLAY );
					} else {
						BLEEDLevelSaveLoad.PlaySavedLevel( DPGame.info.worldInfoArray[world].levelInfoArray[level].fileName, BLEEDIO.GetReadOnlyPath("LevelData/"), VCRINITMODE.PLAY );
					}
					
					// The current toolbar state is pushed so that leaving the replay returns here.
					PushFrontEndState( frontEndState );
					
					SetFrontEndState( FrontEndStateEnum.InGameInstantReplay );
				}		
			}
			
			//Talent Ball/Character Select
			comp = uiComponentHash[ "ToolbarCharacterAndBallSelectButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, charBallButtonTexture );
			
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				
				// The current state is pushed so that closing character and ball select returns to
				// this toolbar.
				PushFrontEndState( frontEndState );
				SetFrontEndState( FrontEndStateEnum.CharacterAndBallSelect );
			}
			
			comp = uiComponentHash[ "ToolbarMuteButton"] as UIComponent;
			GUI.DrawTexture( comp.rect, !DPGame.status.muteOptionOn ? muteOffButtonTexture : muteOnButtonTexture );
			
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				SetMuteOption ( !DPGame.status.muteOptionOn );
			}
		}
	}
	
	/// <summary>
	/// Pause toolbar: mute on every pass, plus replay when one is available and no shot is in
	/// progress. The replay follows the same dump, load, push and switch sequence as the
	/// single-player toolbar.
	/// </summary>
	public virtual void DoPauseWindow(int windowID) {
		UIComponent comp = null;

		comp = uiComponentHash[ "ToolbarMuteButton"] as UIComponent;
		GUI.DrawTexture( comp.rect, !DPGame.status.muteOptionOn ? muteOffButtonTexture : muteOnButtonTexture );
		
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
			PlayAudioClip( buttonPressClip );
			SetMuteOption ( !DPGame.status.muteOptionOn );
		}
		

		if (ScoreKeeper.instantReplayAvailable && !ScoreKeeper.shotInProgress) {
			// REPLAY
			comp = uiComponentHash[ "ToolbarReplayButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, replayButtonTexture );
		
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				
				ScoreKeeper.viewingInstantReplay = true;
				
				ScoreKeeper.SetInputEnabled(false);
			
				// Release level memory
				BLEEDLevelSaveLoad.DumpLevel(true);
				
				// A custom level is read from the read/write folder, as the toolbar's replay does.
				BLEEDLevelSaveLoad.PlaySavedLevel( DPGame.info.worldInfoArray[world].levelInfoArray[level].fileName, DPGame.info.worldInfoArray[world].levelInfoArray[level].custom ? BLEEDIO.GetReadWritePath("LevelData/") : BLEEDIO.GetReadOnlyPath("LevelData/"), VCRINITMODE.PLAY );
				
				PushFrontEndState( frontEndState );
				
				SetFrontEndState( FrontEndStateEnum.InGameInstantReplay );
			}	
		}
	}
	
	/// <summary>
	/// Multiplayer toolbar between turns: continue or restart, levels, character select, replay and
	/// mute.
	/// </summary>
	public virtual void DoMultiplayerStartToolbarWindow(int windowID) {
		UIComponent comp = null;
		
		comp = uiComponentHash[ "ToolbarContinueButton" ] as UIComponent;
		GUI.DrawTexture( comp.rect, continueButtonTexture );
	
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
			// While shots remain, continue resumes play. The level is relaunched in record mode,
			// and the press sound played, only when this is not the first attempt since loading.
			if ( ScoreKeeper.shotsRemaining > 0) {
				if ( !firstAttemptSinceLoad ) {
					PlayAudioClip( buttonPressClip );
					RelaunchLevel( VCRINITMODE.RECORD );
				}
				
				if (ScoreKeeper.viewingInstantReplay) {
					ScoreKeeper.viewingInstantReplay = false;
				}
				
				ScoreKeeper.instantReplayAvailable = false;	
				
				firstAttemptSinceLoad = false;
				
				ScoreKeeper.SetInputEnabled( true );
				
				SetFrontEndState( FrontEndStateEnum.InGameMultiplayerPlaying );
			} else {
				PlayAudioClip( buttonPressClip );
				ScoreKeeper.instantReplayAvailable = false;	
				
				// With no shots left, a new multiplayer game starts and the level is relaunched.
				// firstAttemptSinceLoad is set so that the next continue press starts play without
				// relaunching again; the state is not changed, so this toolbar stays up.
				ScoreKeeper.StartGame( GameModeEnum.Multiplayer );
					
				RelaunchLevel( VCRINITMODE.RECORD );
				
				firstAttemptSinceLoad = true;
				

			}
		}
		
		comp = uiComponentHash[ "ToolbarLevelsButton" ] as UIComponent;
		GUI.DrawTexture( comp.rect, levelsButtonTexture );
		
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) || IsBackDown()) {
			PlayAudioClip( buttonPressClip );
			
			// Leaving for level select resets both the score and the multiplayer state, and dumps
			// the loaded level.
			ScoreKeeper.ResetScore( );
			ScoreKeeper.ResetMultiplayer();
			
			// Release level memory
			BLEEDLevelSaveLoad.DumpLevel(true);
				
			SetFrontEndState ( FrontEndStateEnum.LevelSelect );
		}
		
		//Talent Ball/Character Select
		comp = uiComponentHash[ "ToolbarCharacterAndBallSelectButton" ] as UIComponent;
		GUI.DrawTexture( comp.rect, charBallButtonTexture );
		
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {

			PlayAudioClip( buttonPressClip );
			Debug.Log ("CHARACTER SELECT");
			
			PushFrontEndState( frontEndState );
			SetFrontEndState( FrontEndStateEnum.CharacterAndBallSelect );
		}
		
		if (ScoreKeeper.instantReplayAvailable) {
			// REPLAY
			comp = uiComponentHash[ "ToolbarReplayButton" ] as UIComponent;
			GUI.DrawTexture( comp.rect, replayButtonTexture );
		
			if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
				PlayAudioClip( buttonPressClip );
				
				ScoreKeeper.viewingInstantReplay = true;
				
				ScoreKeeper.SetInputEnabled(false);	
				
				// This replay resets the score first and always loads from the read-only LevelData
				// folder.
				ScoreKeeper.ResetScore( );			
			
				// Release level memory
				BLEEDLevelSaveLoad.DumpLevel(true);
				
				BLEEDLevelSaveLoad.PlaySavedLevel( DPGame.info.worldInfoArray[world].levelInfoArray[level].fileName, BLEEDIO.GetReadOnlyPath("LevelData/"), VCRINITMODE.PLAY );
				
				PushFrontEndState( frontEndState );

				SetFrontEndState( FrontEndStateEnum.InGameInstantReplay );
			}	
		}
		
		comp = uiComponentHash[ "ToolbarMuteButton"] as UIComponent;
		GUI.DrawTexture( comp.rect, !DPGame.status.muteOptionOn ? muteOffButtonTexture : muteOnButtonTexture );
		
		if ( GUI.Button( comp.rect, "", transparentGUIStyle ) ) {
			PlayAudioClip( buttonPressClip );
			SetMuteOption ( !DPGame.status.muteOptionOn );
		}
	}
}
