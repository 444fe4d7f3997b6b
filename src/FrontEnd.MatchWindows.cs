/*
 * Draws the in-match toolbars for local HORSE, online HORSE and online multiplayer play, plus a
 * scrolling credits-style info window, and launches or reloads the selected level. Each toolbar
 * method runs as an immediate-mode GUI window callback. Button presses change shared static
 * ScoreKeeper flags (replay availability, replay viewing, input enabled) and then switch the
 * front-end state. Going into replay or character selection pushes the current state first so it
 * can be returned to. LevelSelected loads a level through LaunchLevel and sets
 * firstAttemptSinceLoad, so the first Continue press after a load skips RelaunchLevel, while later
 * presses reload the level through it.
 */
using System;
using Boo.Lang;
using UnityEngine;
public partial class FrontEnd : MonoBehaviour
{
	/// <summary>
	/// Builds the letter display for a player's HORSE count: each letter earned turns one more
	/// lowercase letter uppercase, left to right. For example, 2 letters gives "DUde". Any count
	/// outside 0 to 4 matches no branch and returns null.
	/// </summary>
	private string CreateHorseLettersString(int playerIndex)
	{
		string letters = null;
		Player player = (ScoreKeeper.playerScoreArray[playerIndex] as Player);
		int horseLetters = player.horseLetters;
		if (horseLetters == 0)
		{
			letters = "dude";
		}
		else
		{
			if (horseLetters == 1)
			{
				letters = "Dude";
			}
			else
			{
				if (horseLetters == 2)
				{
					letters = "DUde";
				}
				else
				{
					if (horseLetters == 3)
					{
						letters = "DUDe";
					}
					else
					{
						if (horseLetters == 4)
						{
							letters = "DUDE";
						}
					}
				}
			}
		}
		return letters;
	}
	/// <summary>
	/// Toolbar for local two-player HORSE between turns, drawn every GUI pass while that start
	/// state is active. The Continue and character/ball buttons are hidden while a replay is
	/// required, so the player must watch it first.
	/// </summary>
	public virtual void DoMultiplayerHorseStartToolbarWindow(int windowID)
	{
		UIComponent uiComponent = null;
		Player player1 = (ScoreKeeper.playerScoreArray[0] as Player);
		Player player2 = (ScoreKeeper.playerScoreArray[1] as Player);
		Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("ReplayRequired=", ScoreKeeper.horseReplayRequired));
		if (!ScoreKeeper.horseReplayRequired)
		{
			uiComponent = (this.uiComponentHash["ToolbarContinueButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, this.continueButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsMenuDown())
			{
				this.PlayAudioClip(this.buttonPressClip);
				// Both players under 4 letters means the match is still running and Continue
				// starts the next turn. Otherwise someone has all four letters, and Continue
				// starts a fresh HORSE game on the same level.
				if (player1.horseLetters < 4 && player2.horseLetters < 4)
				{
					// Right after LevelSelected the level is already freshly loaded, so it is only
					// reloaded on later attempts. In the Copy state the reload uses PAUSE, and in
					// any other state it records a new shot.
					if (!this.firstAttemptSinceLoad)
					{
						VCRINITMODE vcrInitMode = (ScoreKeeper.horseState == HorseStateEnum.Copy) ? VCRINITMODE.PAUSE : VCRINITMODE.RECORD;
						RelaunchLevel(vcrInitMode);
					}
					if (ScoreKeeper.viewingInstantReplay)
					{
						ScoreKeeper.viewingInstantReplay = false;
					}
					// Outside Copy, the new shot will be recorded, so the old replay is dropped.
					// During Copy, the replay of the shot being copied stays available.
					if (ScoreKeeper.horseState != HorseStateEnum.Copy)
					{
						Debug.Log("NO Instant Replay Available");
						ScoreKeeper.instantReplayAvailable = false;
					}
					this.firstAttemptSinceLoad = false;
					ScoreKeeper.SetInputEnabled(true);
					ScoreKeeper.StartMultiplayerHorseTurn();
					this.SetFrontEndState(FrontEndStateEnum.InGameMultiplayerHorsePlaying);
				}
				else
				{
					// Game-over path: clears the replay, restarts scoring in HORSE mode, reloads
					// the level in record mode and disables input until Continue is pressed again
					// in the start state.
					ScoreKeeper.instantReplayAvailable = false;
					ScoreKeeper.StartGame(GameModeEnum.MultiplayerHorse);
					RelaunchLevel(VCRINITMODE.RECORD);
					ScoreKeeper.SetInputEnabled(false);
					this.SetFrontEndState(FrontEndStateEnum.InGameMultiplayerHorseStart);
				}
			}
		}
		uiComponent = (this.uiComponentHash["ToolbarLevelsButton"] as UIComponent);
		GUI.DrawTexture(uiComponent.rect, this.levelsButtonTexture);
		// Leaving for level select tears down the whole match: scores, multiplayer data, the
		// loaded level and the HUD's collision markers.
		if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsBackDown())
		{
			this.PlayAudioClip(this.buttonPressClip);
			ScoreKeeper.instantReplayAvailable = false;
			ScoreKeeper.ResetScore();
			ScoreKeeper.ResetMultiplayer();
			BLEEDLevelSaveLoad.DumpLevel(true);
			this.hud.ClearHorseCollisionGuiArray();
			this.SetFrontEndState(FrontEndStateEnum.LevelSelect);
		}
		if (!ScoreKeeper.horseReplayRequired)
		{
			uiComponent = (this.uiComponentHash["ToolbarCharacterAndBallSelectButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, this.charBallButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle))
			{
				this.PlayAudioClip(this.buttonPressClip);
				this.PushFrontEndState(this.frontEndState);
				this.SetFrontEndState(FrontEndStateEnum.CharacterAndBallSelect);
			}
		}
		// Watching the replay reloads the level in PLAY mode from the read-only path. It also
		// clears horseReplayRequired, which makes Continue reappear once the replay returns to the
		// pushed state.
		if (ScoreKeeper.instantReplayAvailable)
		{
			uiComponent = (this.uiComponentHash["ToolbarReplayButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, this.replayButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle))
			{
				ScoreKeeper.horseReplayRequired = false;
				this.PlayAudioClip(this.buttonPressClip);
				ScoreKeeper.viewingInstantReplay = true;
				ScoreKeeper.SetInputEnabled(false);
				ScoreKeeper.ResetScore();
				BLEEDLevelSaveLoad.DumpLevel(true);
				BLEEDLevelSaveLoad.PlaySavedLevel(DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].fileName, BLEEDIO.GetReadOnlyPath("LevelData/"), VCRINITMODE.PLAY);
				this.PushFrontEndState(this.frontEndState);
				this.SetFrontEndState(FrontEndStateEnum.InGameInstantReplay);
			}
		}
		uiComponent = (this.uiComponentHash["ToolbarMuteButton"] as UIComponent);
		// The texture shows the current mute setting, and pressing it flips the setting.
		GUI.DrawTexture(uiComponent.rect, (!DPGame.status.muteOptionOn) ? this.muteOffButtonTexture : this.muteOnButtonTexture);
		if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle))
		{
			this.PlayAudioClip(this.buttonPressClip);
			SetMuteOption(!DPGame.status.muteOptionOn);
		}
	}
	/// <summary>
	/// Online HORSE toolbar. Quitting takes two steps: Levels or Back only sets confirmingQuit, and
	/// the next draw shows Back (cancel) and Continue (leave the match) instead of the normal
	/// buttons.
	/// </summary>
	public virtual void DoOnlineHorseStartToolbarWindow(int windowID)
	{
		UIComponent uiComponent = null;
		Player player1 = (ScoreKeeper.playerScoreArray[0] as Player);
		Player player2 = (ScoreKeeper.playerScoreArray[1] as Player);
		if (this.confirmingQuit)
		{
			uiComponent = (this.uiComponentHash["ToolbarBackButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, this.backButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsBackDown())
			{
				this.confirmingQuit = false;
			}
			uiComponent = (this.uiComponentHash["ToolbarContinueButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, this.continueButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsMenuDown())
			{
				this.PlayAudioClip(this.buttonPressClip);
				// Confirmed quit: disconnects from the match, resets scores and the level, and
				// clears every piece of per-match online state. The state stack is emptied so
				// nothing can return into the abandoned match.
				GameCenterMultiplayerBinding.disconnectFromMatch();
				ScoreKeeper.instantReplayAvailable = false;
				ScoreKeeper.ResetScore();
				ScoreKeeper.ResetMultiplayer();
				BLEEDLevelSaveLoad.DumpLevel(true);
				this.remotePlayerId = string.Empty;
				this.localPlayerIsPlayer1 = false;
				this.handShakeNumber = 0;
				this.oldShotState = ShotStateEnum.Aiming;
				this.remotePlayerShotState = ShotStateEnum.Aiming;
				this.confirmingQuit = false;
				this.hud.ClearHorseCollisionGuiArray();
				this.frontEndStateStack.clear();
				this.SetFrontEndState(FrontEndStateEnum.MainMenu);
			}
		}
		else
		{
			// Only the player whose index matches currentPlayerIndex gets Continue. The local
			// index is 0 when localPlayerIsPlayer1 is true, otherwise 1.
			if (ScoreKeeper.currentPlayerIndex == (this.localPlayerIsPlayer1 ? 0 : 1))
			{
				if (player1.horseLetters < 4 && player2.horseLetters < 4)
				{
					uiComponent = (this.uiComponentHash["ToolbarContinueButton"] as UIComponent);
					GUI.DrawTexture(uiComponent.rect, this.continueButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsMenuDown())
					{
						this.PlayAudioClip(this.buttonPressClip);
						// A required replay sends the player to the instant replay state first;
						// the turn starts on the next press, once the replay is back here.
						if (ScoreKeeper.horseReplayRequired)
						{
							ScoreKeeper.horseReplayRequired = false;
							ScoreKeeper.viewingInstantReplay = true;
							ScoreKeeper.SetInputEnabled(false);
							ScoreKeeper.ResetScore();
							RelaunchLevel(VCRINITMODE.PLAY);
							this.PushFrontEndState(this.frontEndState);
							this.SetFrontEndState(FrontEndStateEnum.InGameInstantReplay);
							return;
						}
						ScoreKeeper.ResetScore();
						if (!this.firstAttemptSinceLoad)
						{
							// Unlike the local version, the Copy state relaunches in PLAY mode
							// here.
							VCRINITMODE vcrInitMode = (ScoreKeeper.horseState == HorseStateEnum.Copy) ? VCRINITMODE.PLAY : VCRINITMODE.RECORD;
							RelaunchLevel(vcrInitMode);
						}
						if (ScoreKeeper.viewingInstantReplay)
						{
							ScoreKeeper.viewingInstantReplay = false;
						}
						// Outside Copy, the replay is marked unavailable because a new shot will
						// be recorded.
						if (ScoreKeeper.horseState != HorseStateEnum.Copy)
						{
							Debug.Log("NO Instant Replay Available");
							ScoreKeeper.instantReplayAvailable = false;
						}
						this.firstAttemptSinceLoad = false;
						ScoreKeeper.SetInputEnabled(true);
						this.SetFrontEndState(FrontEndStateEnum.OnlineHorseLocalPlayerPlaying);
					}
				}
			}
			uiComponent = (this.uiComponentHash["ToolbarLevelsButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, this.levelsButtonTexture);
			// Does not leave the match directly; it only arms the quit confirmation shown on the
			// next GUI pass.
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsBackDown())
			{
				this.confirmingQuit = true;
			}
			// Character/ball selection and the replay button appear only on the local player's
			// turn while nobody has all four letters.
			if (player1.horseLetters < 4 && player2.horseLetters < 4)
			{
				if (ScoreKeeper.currentPlayerIndex == (this.localPlayerIsPlayer1 ? 0 : 1))
				{
					uiComponent = (this.uiComponentHash["ToolbarCharacterAndBallSelectButton"] as UIComponent);
					GUI.DrawTexture(uiComponent.rect, this.charBallButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle))
					{
						this.PlayAudioClip(this.buttonPressClip);
						this.PushFrontEndState(this.frontEndState);
						this.SetFrontEndState(FrontEndStateEnum.CharacterAndBallSelect);
					}
				}
			}
			if (player1.horseLetters < 4 && player2.horseLetters < 4)
			{
				if (ScoreKeeper.currentPlayerIndex == (this.localPlayerIsPlayer1 ? 0 : 1))
				{
					if (ScoreKeeper.instantReplayAvailable)
					{
						uiComponent = (this.uiComponentHash["ToolbarReplayButton"] as UIComponent);
						GUI.DrawTexture(uiComponent.rect, this.replayButtonTexture);
						if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle))
						{
							this.PlayAudioClip(this.buttonPressClip);
							ScoreKeeper.viewingInstantReplay = true;
							ScoreKeeper.SetInputEnabled(false);
							ScoreKeeper.ResetScore();
							BLEEDLevelSaveLoad.DumpLevel(true);
							BLEEDLevelSaveLoad.PlaySavedLevel(DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].fileName, BLEEDIO.GetReadOnlyPath("LevelData/"), VCRINITMODE.PLAY);
							this.PushFrontEndState(this.frontEndState);
							this.SetFrontEndState(FrontEndStateEnum.InGameInstantReplay);
						}
					}
				}
			}
			uiComponent = (this.uiComponentHash["ToolbarMuteButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, (!DPGame.status.muteOptionOn) ? this.muteOffButtonTexture : this.muteOnButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle))
			{
				this.PlayAudioClip(this.buttonPressClip);
				SetMuteOption(!DPGame.status.muteOptionOn);
			}
		}
	}
	/// <summary>
	/// Online non-HORSE toolbar with the same two-step quit as online HORSE. Here Continue depends
	/// on shotsRemaining instead of letter counts.
	/// </summary>
	public virtual void DoOnlineMultiplayerStartToolbarWindow(int windowID)
	{
		UIComponent uiComponent = null;
		if (this.confirmingQuit)
		{
			uiComponent = (this.uiComponentHash["ToolbarBackButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, this.backButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsBackDown())
			{
				this.confirmingQuit = false;
			}
			uiComponent = (this.uiComponentHash["ToolbarContinueButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, this.continueButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsMenuDown())
			{
				// Same teardown as the online HORSE quit, except the HUD's HORSE collision markers
				// are not cleared and no press sound is played.
				GameCenterMultiplayerBinding.disconnectFromMatch();
				ScoreKeeper.instantReplayAvailable = false;
				ScoreKeeper.ResetScore();
				ScoreKeeper.ResetMultiplayer();
				BLEEDLevelSaveLoad.DumpLevel(true);
				this.remotePlayerId = string.Empty;
				this.localPlayerIsPlayer1 = false;
				this.handShakeNumber = 0;
				this.oldShotState = ShotStateEnum.Aiming;
				this.remotePlayerShotState = ShotStateEnum.Aiming;
				this.confirmingQuit = false;
				this.frontEndStateStack.clear();
				this.SetFrontEndState(FrontEndStateEnum.MainMenu);
			}
		}
		else
		{
			if (ScoreKeeper.currentPlayerIndex == (this.localPlayerIsPlayer1 ? 0 : 1))
			{
				// Continue is drawn only while shots remain. The count is checked again after the
				// press.
				if (ScoreKeeper.shotsRemaining > 0)
				{
					uiComponent = (this.uiComponentHash["ToolbarContinueButton"] as UIComponent);
					GUI.DrawTexture(uiComponent.rect, this.continueButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsMenuDown())
					{
						if (ScoreKeeper.shotsRemaining > 0)
						{
							// The first Continue after loading skips the reload, as in the HORSE
							// toolbars. Later presses reload the level in record mode.
							if (!this.firstAttemptSinceLoad)
							{
								this.PlayAudioClip(this.buttonPressClip);
								RelaunchLevel(VCRINITMODE.RECORD);
							}
							if (ScoreKeeper.viewingInstantReplay)
							{
								ScoreKeeper.viewingInstantReplay = false;
							}
							// Each new attempt discards the previous replay, with no Copy
							// exception in this mode.
							ScoreKeeper.instantReplayAvailable = false;
							this.firstAttemptSinceLoad = false;
							ScoreKeeper.SetInputEnabled(true);
							this.SetFrontEndState(FrontEndStateEnum.OnlineLocalPlayerPlaying);
						}
					}
				}
			}
			uiComponent = (this.uiComponentHash["ToolbarLevelsButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, this.levelsButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle) || this.IsBackDown())
			{
				this.PlayAudioClip(this.buttonPressClip);
				this.confirmingQuit = true;
			}
			if (ScoreKeeper.currentPlayerIndex == (this.localPlayerIsPlayer1 ? 0 : 1))
			{
				uiComponent = (this.uiComponentHash["ToolbarCharacterAndBallSelectButton"] as UIComponent);
				GUI.DrawTexture(uiComponent.rect, this.charBallButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle))
				{
					this.PlayAudioClip(this.buttonPressClip);
					this.PushFrontEndState(this.frontEndState);
					this.SetFrontEndState(FrontEndStateEnum.CharacterAndBallSelect);
				}
			}
			if (ScoreKeeper.currentPlayerIndex == (this.localPlayerIsPlayer1 ? 0 : 1))
			{
				if (ScoreKeeper.instantReplayAvailable)
				{
					uiComponent = (this.uiComponentHash["ToolbarReplayButton"] as UIComponent);
					GUI.DrawTexture(uiComponent.rect, this.replayButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle))
					{
						this.PlayAudioClip(this.buttonPressClip);
						ScoreKeeper.viewingInstantReplay = true;
						ScoreKeeper.SetInputEnabled(false);
						ScoreKeeper.ResetScore();
						BLEEDLevelSaveLoad.DumpLevel(true);
						BLEEDLevelSaveLoad.PlaySavedLevel(DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].fileName, BLEEDIO.GetReadOnlyPath("LevelData/"), VCRINITMODE.PLAY);
						this.PushFrontEndState(this.frontEndState);
						this.SetFrontEndState(FrontEndStateEnum.InGameInstantReplay);
					}
				}
			}
			uiComponent = (this.uiComponentHash["ToolbarMuteButton"] as UIComponent);
			GUI.DrawTexture(uiComponent.rect, (!DPGame.status.muteOptionOn) ? this.muteOffButtonTexture : this.muteOnButtonTexture);
			if (GUI.Button(uiComponent.rect, string.Empty, this.transparentGUIStyle))
			{
				this.PlayAudioClip(this.buttonPressClip);
				SetMuteOption(!DPGame.status.muteOptionOn);
			}
		}
	}
	/// <summary>
	/// Draws DPGame.info.infoLineArray as text that scrolls upward, calling Time.deltaTime each
	/// pass to advance infoWindowTimer. The layout is built for a 960-pixel-wide screen (480 on the
	/// small resolution) and scaled horizontally through GUI.matrix.
	/// </summary>
	public virtual void DoInfoWindow(int windowID)
	{
		this.infoWindowTimer += Time.deltaTime;
		// The offset stays 0 for the first 2 seconds, then moves up 20 pixels per second. For
		// example, at infoWindowTimer 5 it is -(5 - 2) * 20 = -60. The checked conversion throws
		// OverflowException if the value leaves the int range.
		int scrollOffset = checked((int)(-Math.Max(0f, this.infoWindowTimer - 2f) * 20f));
		int lineY = 0;
		UIComponent infoLine1 = (this.uiComponentHash["InfoLine1"] as UIComponent);
		UIComponent infoLine2 = (this.uiComponentHash["InfoLine2"] as UIComponent);
		UIComponent infoWindow = (this.uiComponentHash["InfoWindow"] as UIComponent);
		// The line step is the vertical gap between the InfoLine1 and InfoLine2 layout rects.
		int lineSpacing = checked((int)(infoLine2.rect.y - infoLine1.rect.y));
		GUIStyle headerStyle = this.headerTextGUIStyle;
		GUIStyle lineStyle = this.textGUIStyle;
		// Only X is scaled, so scaleY stays 1 and offsetY is 0. For example, a 1920-wide screen
		// gives scaleX 2 and offsetX 1920 * 1 * 0.5 = 960.
		double scaleX = (double)Screen.width / 960.0;
		double scaleY = 1.0;
		if (DPGame.GetCurrentResolution() == ResolutionsEnum.e480x320)
		{
			scaleX = (double)Screen.width / 480.0;
			headerStyle = this.headerTextGUIStyleSmall;
			lineStyle = this.textGUIStyleSmall;
		}
		double offsetX = (double)Screen.width * (scaleX - 1.0) * 0.5;
		double offsetY = (double)Screen.height * (scaleY - 1.0) * 0.5;
		Vector3 position = new Vector3(-(float)offsetX, -(float)offsetY, 0f);
		Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);
		Vector3 scale = new Vector3((float)scaleX, (float)scaleY, 1f);
		Matrix4x4 scaleMatrix = Matrix4x4.TRS(position, rotation, scale);
		lineSpacing = (int)checked((float)lineSpacing * (float)scaleY);
		// The previous matrix is saved so it can be restored at the end. Otherwise later GUI
		// drawing would stay scaled.
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = oldMatrix * scaleMatrix;
		float windowX = 0f;
		float width = infoWindow.rect.width;
		float windowY = 0f;
		float height = infoWindow.rect.height;
		if (DPGame.info.infoLineArray != null)
		{
			for (int i = 0; i < DPGame.info.infoLineArray.Length; i = checked(i + 1))
			{
				bool isHeader = false;
				string text = DPGame.info.infoLineArray[i].line;
				// A line beginning with "=" is a header: the "=" is stripped and the line is drawn
				// in the header style.
				int equalsIndex = text.IndexOf("=");
				if (equalsIndex == 0)
				{
					text = text.Substring(1, checked(text.Length - 1));
					isHeader = true;
				}
				// Draws only lines that are on screen. A line is skipped once it has scrolled past
				// two line spacings above the top, or while it is still at or below the window
				// height.
				if (!((double)lineY + (double)scrollOffset * scaleY <= checked((0 - (float)lineSpacing) * 2f)) && !((double)lineY + (double)scrollOffset * scaleY >= (double)height))
				{
					if (isHeader)
					{
						GUI.Label(new Rect(windowX, (float)lineY / (float)scaleY + windowY + (float)scrollOffset, width, height), text, headerStyle);
					}
					else
					{
						GUI.Label(new Rect(windowX, (float)lineY / (float)scaleY + windowY + (float)scrollOffset, width, height), text, lineStyle);
					}
				}
				// Headers take 1.5 line spacings, truncated to int. For example, spacing 25
				// advances lineY by 37 after a header and by 25 after a normal line.
				if (isHeader)
				{
					lineY = checked((int)checked((float)lineY + checked((float)lineSpacing * 1.5f)));
				}
				else
				{
					lineY = checked(lineY + lineSpacing);
				}
			}
		}
		GUI.matrix = oldMatrix;
	}
	/// <summary>
	/// Handles a level chosen from level select. In Game mode it loads the level only if it is
	/// unlocked and goes to the start state for the current game mode. In Leaderboards mode it only
	/// opens that level's leaderboard.
	/// </summary>
	public virtual void LevelSelected()
	{
		LevelSelectModeEnum levelSelectModeEnum = this.levelSelectMode;
		if (levelSelectModeEnum == LevelSelectModeEnum.Game)
		{
			if (!DPGame.status.worldStatusArray[this.world].levelStatusArray[this.level].locked)
			{
				this.LaunchLevel();
				GameObject gamePrefab = GameObject.Find("BriteTraGamePrefab");
				// The Hud is fetched again after loading so this.hud points at the component on
				// the game prefab that is now in the scene.
				this.hud = (gamePrefab.GetComponent("Hud") as Hud);
				// Makes the first Continue press skip RelaunchLevel, because the level was just
				// loaded.
				this.firstAttemptSinceLoad = true;
				ScoreKeeper.SetInputEnabled(false);
				int currentGameMode = this.gameMode;
				// gameMode is stored as an int and compared against the enum values. A
				// single-player start also picks the perfect ball and saves the current high score
				// before the state changes.
				if (currentGameMode == (int)GameModeEnum.SinglePlayer)
				{
					this.DeterminePerfectBall();
					this.oldHighScore = DPGame.status.worldStatusArray[this.world].levelStatusArray[this.level].highScore;
					this.SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerStart);
					return;
				}
				if (currentGameMode == (int)GameModeEnum.Multiplayer)
				{
					this.SetFrontEndState(FrontEndStateEnum.InGameMultiplayerStart);
					return;
				}
				if (currentGameMode == (int)GameModeEnum.MultiplayerHorse)
				{
					this.SetFrontEndState(FrontEndStateEnum.InGameMultiplayerHorseStart);
				}
			}
		}
		else
		{
			if (levelSelectModeEnum == LevelSelectModeEnum.Leaderboards)
			{
				this.SetFrontEndState(FrontEndStateEnum.LevelLeaderboard);
			}
		}
	}
	/// <summary>
	/// Does nothing unless level select is in Game mode. Sets the current level info and starts
	/// scoring before loading the level in record mode.
	/// </summary>
	private void LaunchLevel()
	{
		if (this.levelSelectMode == LevelSelectModeEnum.Game)
		{
			DPGame.currentLevelInfo = DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level];
			ScoreKeeper.StartGame((GameModeEnum)this.gameMode);
			Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Launching level", DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].fileName));
			try
			{
				// Custom levels are read from the read-write LevelData folder and built-in levels
				// from the read-only one.
				if (DPGame.currentLevelInfo.custom)
				{
					BLEEDLevelSaveLoad.PlaySavedLevel(DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].fileName, BLEEDIO.GetReadWritePath("LevelData/"), VCRINITMODE.RECORD);
				}
				else
				{
					BLEEDLevelSaveLoad.PlaySavedLevel(DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].fileName, BLEEDIO.GetReadOnlyPath("LevelData/"), VCRINITMODE.RECORD);
				}
				// Only the Y component of physics gravity is replaced by the level's override. X
				// and Z are kept.
				float gravityOverride = DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].gravityOverride;
				Vector3 gravity = Physics.gravity;
				gravity.y = gravityOverride;
				Physics.gravity = gravity;
			}
			catch (Exception ex)
			{
				// A load failure is stored as text in globalErrorString instead of being thrown.
				// Music is still switched to the world afterwards.
				DPGame.globalErrorString = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, ex);
			}
			this.musicPlayer.SetWorld(this.world);
		}
	}
	/// <summary>
	/// Writes the VCR recording as XML into the read-write Replays folder, named after the level
	/// file plus "_replay". Errors are logged and stored in globalErrorString.
	/// </summary>
	private void SaveLevelReplay()
	{
		Debug.Log("SaveLevelReplay()");
		try
		{
			string name = Boo.Lang.Runtime.RuntimeServices.op_Addition(DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].fileName, "_replay");
			BLEEDXML.WriteObjectToXML(VCRManager.VCR_GetRData(), BLEEDIO.GetReadWritePath("Replays/"), name);
		}
		catch (Exception ex)
		{
			Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Error saving level replay: ", ex));
			DPGame.globalErrorString = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, ex);
		}
	}
	/// <summary>
	/// Reloads the current level for another attempt by dumping the loaded level and loading the
	/// same file again.
	/// </summary>
	private void RelaunchLevel(VCRINITMODE vcrInitMode)
	{
		Debug.Log("RelaunchLevel()");
		try
		{
			BLEEDLevelSaveLoad.DumpLevel(true);
			// Custom levels are always reloaded in RECORD mode, whatever vcrInitMode was passed.
			// Built-in levels use the mode the caller passed.
			if (DPGame.currentLevelInfo.custom)
			{
				BLEEDLevelSaveLoad.PlaySavedLevel(DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].fileName, BLEEDIO.GetReadWritePath("LevelData/"), VCRINITMODE.RECORD);
			}
			else
			{
				BLEEDLevelSaveLoad.PlaySavedLevel(DPGame.info.worldInfoArray[this.world].levelInfoArray[this.level].fileName, BLEEDIO.GetReadOnlyPath("LevelData/"), vcrInitMode);
			}
		}
		catch (Exception)
		{
		}
		// Runs even if the reload threw, re-fetching the Hud from the game prefab so this.hud
		// refers to the component present after the reload.
		GameObject gamePrefab = GameObject.Find("BriteTraGamePrefab");
		this.hud = (gamePrefab.GetComponent("Hud") as Hud);
	}
}
