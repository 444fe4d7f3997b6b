/*
 * Runs the front end's screen state machine and resets a shot between attempts. SetFrontEndState
 * first tears down whatever the outgoing state loaded, keyed on the old frontEndState. It then
 * stores the new state, calls VerifyTexturesAreLoadedForState, and sets up the incoming state:
 * music, scroll offsets, HUD state, textures or instantiated prefabs. ResetShot puts the ball,
 * characters and replay back to the start of a shot. In single player it also advances the
 * perfect-ball sequence, which can push the current state and switch to the PerfectBallFailed
 * screen. PushFrontEndState and PopFrontEndState keep a stack of states so a caller can return to
 * an earlier screen.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class FrontEnd : MonoBehaviour
{
	/// <summary>
	/// Order matters: the cleanup switch must read frontEndState before it is overwritten.
	/// Re-entering the same state still runs its cleanup before its setup, so that state's
	/// resources are released and then loaded again.
	/// </summary>
	public virtual void SetFrontEndState(FrontEndStateEnum state)
	{
		// In this checked block, an integer overflow, or a float-to-int cast of an out-of-range
		// scroll offset, throws instead of wrapping.
		checked
		{
			switch (frontEndState)
			{
			case FrontEndStateEnum.MainAd1:
				// Dropping the references lets the forced collection reclaim these textures.
				adTexture2IPad = null;
				adTexture2IPhone = null;
				ForceGarbageCollection();
				break;
			case FrontEndStateEnum.TitleScreen:
				// Destroys the instance that the TitleScreen setup below creates, so each visit
				// makes a fresh copy.
				UnityEngine.Object.Destroy(titleStartScreen);
				ForceGarbageCollection();
				DPGame.PostAdTimes();
				break;
			case FrontEndStateEnum.PostWorldSelectAd:
				perfectBallAdTextureIPad = null;
				perfectBallAdTextureIPhone = null;
				ForceGarbageCollection();
				break;
			case FrontEndStateEnum.PerfectBallNotification:
				perfectBallAdTextureIPad = null;
				perfectBallAdTextureIPhone = null;
				ForceGarbageCollection();
				break;
			case FrontEndStateEnum.MainMenu:
				// Clearing these restarts the popup timing on the next visit to the main menu.
				onlinePopupTimer = 0f;
				onlinePopupShowing = false;
				break;
			case FrontEndStateEnum.WorldSelect:
			{
				// Empties both texture arrays, which the WorldSelect setup below refills on entry.
				int j = 0;
				int count = worldButtonTextureArray.Length;
				while (j < count)
				{
					worldButtonTextureArray[j] = null;
					j++;
				}
				j = 0;
				count = lockedWorldButtonTextureArray.Length;
				while (j < count)
				{
					lockedWorldButtonTextureArray[j] = null;
					j++;
				}
				ForceGarbageCollection();
				break;
			}
			// Only the world textures are cleared here, and no collection is forced, unlike
			// WorldSelect.
			case FrontEndStateEnum.LiteVersionEndGameSellScreen:
			{
				int i = 0;
				int count = worldButtonTextureArray.Length;
				while (i < count)
				{
					worldButtonTextureArray[i] = null;
					i++;
				}
				break;
			}
			case FrontEndStateEnum.InGameEditor:
			{
				// The editor teardown runs in this order: UI cleanup, then deleting placed
				// objects, dumping the level, deleting BLEED objects, and destroying the UI
				// instance. The field is nulled only after the instance is destroyed.
				InGameEditorUI editorUI = inGameEditorUIInstance.GetComponent(typeof(InGameEditorUI)) as InGameEditorUI;
				editorUI.CleanUp();
				BLEEDLevelSaveLoad.DeleteAllPlacedObjects();
				BLEEDLevelSaveLoad.DumpLevel(true);
				BLEEDLevelSaveLoad.DeleteAllBLEEDObjects();
				UnityEngine.Object.Destroy(inGameEditorUIInstance);
				Resources.UnloadUnusedAssets();
				inGameEditorUIInstance = null;
				ForceGarbageCollection();
				Debug.Log(" =*= Destroying Editor");
				break;
			}
			}
			// Set only after the cleanup switch, which had to see the outgoing state.
			frontEndState = state;
			Debug.Log(RuntimeServices.op_Addition("Switching frontEndState to", state));
			VerifyTexturesAreLoadedForState(state);
			switch (state)
			{
			case FrontEndStateEnum.SplashScreen1:
				Debug.Log("BEFORE MOVIE");
				iPhoneUtils.PlayMovie("IMG_0720.mov", Color.black, iPhoneMovieControlMode.Hidden, iPhoneMovieScalingMode.AspectFill);
				Debug.Log("AFTER MOVIE");
				break;
			case FrontEndStateEnum.TitleScreen:
			{
				titleStartScreen = (UnityEngine.Object.Instantiate(Resources.Load("GamePrefabs/StartScreen")) as GameObject);
				titleStartScreen.transform.position = new Vector3(0f, 1.415844f, -24.5f);
				// Scales width relative to a 4:3 screen. At 1024x768 the ratio is 1.333, so the
				// scale is about 1.0. At 960x640 the ratio is 1.5, so the scale is about 0.889.
				// Height stays fixed at 1.07.
				double aspectScale = 1.333333f / ((float)Screen.width / (float)Screen.height);
				titleStartScreen.transform.localScale = new Vector3((float)aspectScale, 1.07f, 1f);
				musicPlayer.PlayStinger();
				break;
			}
			case FrontEndStateEnum.MainMenu:
				musicPlayer.SetWorld(-1);
				gameMode = 0;
				world = 0;
				numberOfPlayers = 1;
				break;
			case FrontEndStateEnum.WorldSelect:
			{
				musicPlayer.SetWorld(-1);
				SetLevel(0);
				levelPage = 0;
				DPGame.characterTypeOverride = -1;
				DPGame.ballTypeOverride = -1;
				// Spacing is measured from the first two world buttons' rects, so both keys must
				// exist in uiComponentHash.
				UIComponent firstWorldButton = uiComponentHash["WorldMenuWorldButton1"] as UIComponent;
				UIComponent secondWorldButton = uiComponentHash["WorldMenuWorldButton2"] as UIComponent;
				float buttonSpacing = secondWorldButton.rect.x - firstWorldButton.rect.x;
				// Scrolls left by one spacing per world. For example, world 2 with a spacing of
				// 300 gives an offset of -600. Snapping both the current and desired offsets with
				// horizScrolling off means the view starts there without animating.
				desiredHorizScrollOffset = (horizScrollOffset = (int)((0 - world) * buttonSpacing));
				horizScrolling = false;
				worldButtonTextureArray[0] = (Resources.Load("UI/DP_ui_location_basics") as Texture);
				worldButtonTextureArray[1] = (Resources.Load("UI/DP_ui_location_backyard") as Texture);
				worldButtonTextureArray[2] = (Resources.Load("UI/DP_ui_location_ranch") as Texture);
				worldButtonTextureArray[3] = (Resources.Load("UI/DP_ui_location_camp") as Texture);
				worldButtonTextureArray[4] = (Resources.Load("UI/DP_ui_location_amusement") as Texture);
				worldButtonTextureArray[5] = (Resources.Load("UI/DP_ui_location_city") as Texture);
				worldButtonTextureArray[6] = (Resources.Load("UI/DP_ui_location_space") as Texture);
				// Locked index 0 is never loaded, so the first world has no locked texture.
				lockedWorldButtonTextureArray[1] = (Resources.Load("UI/DP_ui_location_backyard_locked") as Texture);
				lockedWorldButtonTextureArray[2] = (Resources.Load("UI/DP_ui_location_ranch_locked") as Texture);
				lockedWorldButtonTextureArray[3] = (Resources.Load("UI/DP_ui_location_camp_locked") as Texture);
				lockedWorldButtonTextureArray[4] = (Resources.Load("UI/DP_ui_location_amusement_locked") as Texture);
				lockedWorldButtonTextureArray[5] = (Resources.Load("UI/DP_ui_location_city_locked") as Texture);
				lockedWorldButtonTextureArray[6] = (Resources.Load("UI/DP_ui_location_space_locked") as Texture);
				break;
			}
			case FrontEndStateEnum.LevelSelect:
				musicPlayer.SetWorld(-1);
				// Each page is one screen width. levelPage 1 on a 480-wide screen gives -480 for
				// both the upper and lower rows.
				desiredHorizScrollOffset = (horizScrollOffset = (int)((0 - levelPage) * screenSize.x));
				desiredHorizScrollOffsetLower = (horizScrollOffsetLower = (int)((0 - levelPage) * screenSize.x));
				horizScrolling = false;
				break;
			case FrontEndStateEnum.MultiplayerModeSelect:
				gameMode = 0;
				break;
			case FrontEndStateEnum.CharacterAndBallSelect:
			{
				Player player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;
				characterType = player.characterType;
				ballType = player.ballType;
				// Ball types are paged five at a time and characters seven at a time, counting
				// from 1. ballType 6 gives page 1, and characterType 8 gives page 1. A type of 0
				// still gives page 0, because C# division truncates toward zero.
				ballTypePage = (ballType - 1) / 5;
				characterTypePage = (characterType - 1) / 7;
				desiredHorizScrollOffset = (horizScrollOffset = (int)((0 - characterTypePage) * screenSize.x));
				desiredHorizScrollOffsetLower = (horizScrollOffsetLower = (int)((0 - ballTypePage) * screenSize.x));
				horizScrolling = false;
				relaunchLevelNeeded = true;
				break;
			}
			case FrontEndStateEnum.InGameSinglePlayerPlaying:
				hud.SetHudState(HudStateEnum.SinglePlayerPlaying);
				break;
			case FrontEndStateEnum.InGameMultiplayerPlaying:
				hud.SetHudState(HudStateEnum.MultiplayerPlaying);
				break;
			case FrontEndStateEnum.InGameMultiplayerHorsePlaying:
				hud.SetHudState(HudStateEnum.MultiplayerHorsePlaying);
				break;
			case FrontEndStateEnum.InGamePaused:
				// Freezes time-scaled updates. Nothing in this method sets the time scale back
				// when the paused state is left.
				Time.timeScale = 0f;
				break;
			case FrontEndStateEnum.InGameSinglePlayerStart:
				hud.SetHudState(HudStateEnum.SinglePlayerStart);
				// Clears a finished perfect-ball round when a new single-player attempt starts:
				// the state returns to Idle and the index to -1.
				if (perfectBallState == PerfectBallStateEnum.PostResults)
				{
					SetPerfectBallState(PerfectBallStateEnum.Idle);
					ScoreKeeper.SetPerfectBallIndex(-1);
				}
				break;
			case FrontEndStateEnum.InGameMultiplayerStart:
				hud.SetHudState(HudStateEnum.MultiplayerStart);
				// Zero shots left marks the end of the game, so achievements are checked and
				// updatedGameCenterAchievements is cleared.
				if (ScoreKeeper.shotsRemaining == 0)
				{
					DPGame.DetectAchievementOnMultiplayerGameFinished();
					updatedGameCenterAchievements = false;
				}
				break;
			case FrontEndStateEnum.InGameMultiplayerHorseStart:
			{
				hud.SetHudState(HudStateEnum.MultiplayerHorseStart);
				Player firstPlayer = ScoreKeeper.playerScoreArray[0] as Player;
				Player secondPlayer = ScoreKeeper.playerScoreArray[1] as Player;
				// Either of the two players reaching 4 letters triggers the same end-of-game
				// achievement check.
				if (firstPlayer.horseLetters >= 4 || secondPlayer.horseLetters >= 4)
				{
					DPGame.DetectAchievementOnMultiplayerGameFinished();
					updatedGameCenterAchievements = false;
				}
				break;
			}
			case FrontEndStateEnum.InfoState:
				infoWindowTimer = 0f;
				break;
			case FrontEndStateEnum.InGameInstantReplay:
				hud.SetHudState(HudStateEnum.InstantReplay);
				break;
			case FrontEndStateEnum.Store:
				storeState = StoreStateEnum.Browse;
				// Resets the selection to a placeholder with empty strings and false, so no
				// previous purchase stays selected.
				currentlySelectedAppstoreObj = new asObjectToBuyDescription(string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty);
				break;
			case FrontEndStateEnum.OnlineHorseLocalPlayerPlaying:
				hud.SetHudState(HudStateEnum.OnlineHorseLocalPlayerPlaying);
				break;
			case FrontEndStateEnum.OnlineHorseLocalPlayerStart:
				hud.SetHudState(HudStateEnum.OnlineHorseLocalPlayerStart);
				break;
			case FrontEndStateEnum.OnlineLocalPlayerPlaying:
				hud.SetHudState(HudStateEnum.OnlineLocalPlayerPlaying);
				break;
			case FrontEndStateEnum.OnlineLocalPlayerStart:
				hud.SetHudState(HudStateEnum.OnlineLocalPlayerStart);
				break;
			case FrontEndStateEnum.HelpState:
				currentHelpScreenIndex = 0;
				break;
			case FrontEndStateEnum.OnlineHandShaking:
				handShakeTimer = 0f;
				break;
			case FrontEndStateEnum.LiteVersionEndGameSellScreen:
				// Only indices 1 to 3 are loaded. Other slots keep their current contents, which
				// are null if WorldSelect cleanup ran before this.
				worldButtonTextureArray[1] = (Resources.Load("UI/DP_ui_location_backyard") as Texture);
				worldButtonTextureArray[2] = (Resources.Load("UI/DP_ui_location_ranch") as Texture);
				worldButtonTextureArray[3] = (Resources.Load("UI/DP_ui_location_camp") as Texture);
				break;
			case FrontEndStateEnum.InGameEditor:
				// This instance is destroyed by the InGameEditor branch of the cleanup switch when
				// the state is left.
				inGameEditorUIInstance = (UnityEngine.Object.Instantiate(Resources.Load("FrontEndPrefabs/InGameEditorUI")) as GameObject);
				break;
			}
		}
	}

	/// <summary>
	/// The second character returns the ball before the score reset. The ball is reactivated before
	/// its timers are stopped and its simulation reset. SendMessage resolves these method names at
	/// runtime.
	/// </summary>
	public virtual void ResetShot()
	{
		checked
		{
			if (DPGame.scrCharacter2)
			{
				DPGame.scrCharacter2.ReturnBall();
			}
			ScoreKeeper.ResetScore();
			SetBallActive(true);
			DPGame.basketball.SendMessage("StopShotTimer");
			DPGame.basketball.SendMessage("StopInAirTimer");
			DPGame.basketball.SendMessage("StopIdleTimer");
			DPGame.basketball.SendMessage("ResetSimulation", 0);
			GameObject globalScripts = GameObject.Find("GlobalScripts");
			// GlobalScripts is optional. When the object is absent, its simulation reset is
			// skipped.
			if (globalScripts)
			{
				globalScripts.SendMessage("ResetSimulation", 0);
			}
			VCRManager.VCR_Rewind();
			DPGame.scrCharacter.ResetSimulation();
			if (DPGame.scrCharacter2)
			{
				DPGame.scrCharacter2.ResetSimulation();
			}
			if (ScoreKeeper.gameMode == GameModeEnum.SinglePlayer)
			{
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ShotsRemaining = ", ScoreKeeper.shotsRemaining), ",PerfectBallIndex="), ScoreKeeper.GetPerfectBallIndex()));
				// The round is announced once shotsRemaining reaches 3 minus the perfect-ball
				// index. Index 1 triggers at 2 shots. Index -1 would need 4 shots.
				if (perfectBallState == PerfectBallStateEnum.Idle && ScoreKeeper.shotsRemaining == 3 - ScoreKeeper.GetPerfectBallIndex())
				{
					SetPerfectBallState(PerfectBallStateEnum.PreNotification);
				}
				else if (perfectBallState == PerfectBallStateEnum.PostNotification)
				{
					// Pushing the current state first lets the failure screen pop back to it.
					PushFrontEndState(frontEndState);
					SetFrontEndState(FrontEndStateEnum.PerfectBallFailed);
					SetPerfectBallState(PerfectBallStateEnum.Idle);
					ScoreKeeper.SetPerfectBallIndex(-1);
				}
				else if (perfectBallState == PerfectBallStateEnum.PostResults)
				{
					SetPerfectBallState(PerfectBallStateEnum.Idle);
					ScoreKeeper.SetPerfectBallIndex(-1);
				}
			}
		}
	}

	public virtual void SetBallActive(bool active)
	{
		Debug.Log(RuntimeServices.op_Addition("FrontEnd: BallActive=", active));
		DPGame.basketball.active = active;
	}

	public virtual void PushFrontEndState(FrontEndStateEnum state)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("FrontEnd.PushFrontEndState(", state), "), stacksize="), frontEndStateStack.length));
		// InGamePaused is only logged here and is still pushed.
		if (state == FrontEndStateEnum.InGamePaused)
		{
			Debug.Log("NO INGAME PAUSED ALLOWED!");
		}
		frontEndStateStack.Push(new FrontEndStateStackItem(state));
	}

	public virtual FrontEndStateEnum PopFrontEndState()
	{
		FrontEndStateStackItem frontEndStateStackItem = frontEndStateStack.Pop() as FrontEndStateStackItem;
		// The logged size is taken after the pop, so it is one less than before the call.
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("FrontEnd.PopFrontEndState(", frontEndStateStackItem.state), "), stacksize="), frontEndStateStack.length));
		return frontEndStateStackItem.state;
	}
}
