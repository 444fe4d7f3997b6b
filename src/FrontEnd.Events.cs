public partial class FrontEnd : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Turning mute on stores the current listener volume before zeroing it, and turning it off
    /// restores that stored value. LaunchWebView shares oldAudioVolume with this method.
    /// </summary>
    private void SetMuteOption(bool on)
	{
        DPGame.status.muteOptionOn = on;
        if (DPGame.status.muteOptionOn)
        {
            // Saved first because the next line overwrites the volume; without it, unmuting would
            // have only zero to restore.
            oldAudioVolume = UnityEngine.AudioListener.volume;
            UnityEngine.AudioListener.volume = 0f;
        }
        else
            UnityEngine.AudioListener.volume = oldAudioVolume;
    }
    
	
	/// <summary>
	/// Rebuilds the store list from scratch with four entries. Each entry carries a name, a price
	/// string and two store product identifiers, and OnPurchaseSuccessful accepts either
	/// identifier. Each entry's _purchased flag is seeded from the saved unlock status, so items
	/// already owned show as bought. The names must match the strings OnStoreUpdated compares
	/// against, and character slots 5 and 6 here must match the slots it unlocks.
	/// </summary>
	public virtual void PopulateFakeAppStoreData()
	{
        appStoreObjectsArray = new UnityScript.Lang.Array();
        asObjectToBuyDescription item = null;
        item = new asObjectToBuyDescription("Panda", string.Empty, "0.99", false, "com.dalnerix.britetra.panda1", "com.dalnerix.britetrahd.panda2");
        item._purchased = !DPGame.status.characterStatusArray[5].locked;
        appStoreObjectsArray.Push(item);
        item = new asObjectToBuyDescription("Corwin", string.Empty, "0.99", false, "com.dalnerix.britetra.corwin1a", "com.dalnerix.britetrahd.corwin2");
        item._purchased = !DPGame.status.characterStatusArray[6].locked;
        appStoreObjectsArray.Push(item);
        item = new asObjectToBuyDescription("Levels", string.Empty, "0.99", false, "com.dalnerix.britetra.levelunlock1a", "com.dalnerix.britetrahd.levelunlock2");
        item._purchased = DPGame.status.allLevelsUnlocked;
        appStoreObjectsArray.Push(item);
        item = new asObjectToBuyDescription("Level Editor", string.Empty, "1.99", false, "com.dalnerix.britetra.leveleditor1", "com.dalnerix.britetrahd.leveleditor2");
        item._purchased = DPGame.status.inGameEditorUnlocked;
        appStoreObjectsArray.Push(item);
        UnityEngine.Debug.Log(" =*POPULATING*= appStoreObjectsArray.length" + appStoreObjectsArray.length);
	}
	
	public virtual void PlayCelebrationClip()
	{
		// Random.Range(0, 0.999f) never reaches 1, so the floored product stays below the clip
		// count. With four clips, 0.998 * 4 = 3.992 floors to 3, the last index.
		PlayAudioClip(randomSuccessClips[(int)System.Math.Floor(UnityEngine.Random.Range(0, 0.999f) * UnityScript.Lang.Extensions.get_length(randomSuccessClips))]);
	}
	
	/// <summary>
	/// Reuses the single audioSource, so starting a new clip replaces any clip it is still playing.
	/// </summary>
	public virtual void PlayAudioClip(UnityEngine.AudioClip clip)
	{
		audioSource.clip = clip;
		audioSource.Play();
	}
	
	public virtual bool IsPlayingClip()
	{
		return audioSource.isPlaying;
	}
	
	public virtual void LogScore(int world, int level, int score)
	{
	}
	
	/// <summary>
	/// Draws the score metrics list with immediate-mode GUI, so it runs on every GUI pass and keeps
	/// only the scroll offset between calls, in storeScrollViewVector. The window spans the screen
	/// width from the top down to the toolbar's top edge. Row placement comes from the positions of
	/// named UI components in uiComponentHash.
	/// </summary>
	public virtual void DoScoreMetricsWindow(int windowID)
	{
		UIComponent toolbarComponent = null;
		UIComponent levelLabel2Component = null;
		int titleHeight = 25;
		float scrollRectHeight = default(float);
		float scrollWidth = default(float);
		float scrollWindowHeight = default(float);
		float scrollWindowY = default(float);
		float scrollWindowX = default(float);
		toolbarComponent = uiComponentHash["ToolbarWindow"] as UIComponent;
		// The height is the toolbar's y, so the window fills everything above the toolbar.
		UnityEngine.Rect scoreMetricsWindowRect = new UnityEngine.Rect(0, 0, screenSize.x, toolbarComponent.rect.y);
		UnityEngine.GUIStyle titleLabelStyle = new UnityEngine.GUIStyle();
		titleLabelStyle.alignment = UnityEngine.TextAnchor.UpperCenter;
		titleLabelStyle.fontStyle = UnityEngine.FontStyle.Bold;
		titleLabelStyle.normal.textColor = UnityEngine.Color.white;
		// Computed while titleHeight is still 25, so each metric reserves 50 units of scroll
		// content; ten metrics give a content height of 500.
		scrollRectHeight = DPGame.scoreMetricsArray.length * titleHeight * 2;
		scrollWidth = scoreMetricsWindowRect.width - 20;
		scrollWindowHeight = scoreMetricsWindowRect.height - 100;
		scrollWindowY = 50 + scoreMetricsWindowRect.y;
		scrollWindowX = 10 + scoreMetricsWindowRect.x;
		UnityEngine.GUI.Box(new UnityEngine.Rect(scrollWindowX, scrollWindowY, scrollWidth, scrollWindowHeight), string.Empty);
		UnityEngine.GUI.Label(new UnityEngine.Rect(scrollWindowX, scrollWindowY, scrollWidth, 25), "BriteTra Score Metrics", titleLabelStyle);
		// toolbarComponent is reused here to hold the first level label, whose y becomes the first
		// row's y.
		toolbarComponent = uiComponentHash["ScoreMetricsLevelLabel1"] as UIComponent;
		levelLabel2Component = uiComponentHash["ScoreMetricsLevelLabel2"] as UIComponent;
		// From here on, titleHeight is the vertical gap between the two level labels. It serves
		// both as the row pitch and as the space cut from the top and bottom of the scroll
		// viewport.
		titleHeight = (int)(levelLabel2Component.rect.y - toolbarComponent.rect.y);
		storeScrollViewVector = UnityEngine.GUI.BeginScrollView(new UnityEngine.Rect(scrollWindowX, scrollWindowY + titleHeight, scrollWidth, scrollWindowHeight-titleHeight-titleHeight), storeScrollViewVector, new UnityEngine.Rect(0, 0, scrollWidth - 20, scrollRectHeight));
		float currentY = toolbarComponent.rect.y;
		int counter = 0;
		UIComponent scoreMetricsLevelLabelComponent = uiComponentHash["ScoreMetricsLevelLabel1"] as UIComponent;
		UIComponent scoreMetricsScoreLabelComponent = uiComponentHash["ScoreMetricsScoreLabel"] as UIComponent;
		UIComponent scoreMetricsTimesLabelComponent = uiComponentHash["ScoreMetricsTimesLabel"] as UIComponent;
		UIComponent scoreMetricsClearButtonComponent = uiComponentHash["ScoreMetricsClearButton"] as UIComponent;
		object entry;
		ScoreMetric scoreMetric;
		// Each entry is cast with as. Each row then places world-level, score and times text at
		// the x and size of its matching label component, and moves down by the row pitch.
		System.Collections.IEnumerator iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(DPGame.scoreMetricsArray);
		while (iterator.MoveNext())
		{
    		entry = iterator.Current;
    		scoreMetric = entry as ScoreMetric;
    		UnityEngine.GUI.Label(new UnityEngine.Rect(scoreMetricsLevelLabelComponent.rect.x, currentY, scoreMetricsLevelLabelComponent.rect.width, scoreMetricsLevelLabelComponent.rect.height), Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(scoreMetric.world, "-"), scoreMetric.level));
    		UnityEngine.GUI.Label(new UnityEngine.Rect(scoreMetricsScoreLabelComponent.rect.x, currentY, scoreMetricsScoreLabelComponent.rect.width, scoreMetricsScoreLabelComponent.rect.height), Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, scoreMetric.score));
    		UnityEngine.GUI.Label(new UnityEngine.Rect(scoreMetricsTimesLabelComponent.rect.x, currentY, scoreMetricsTimesLabelComponent.rect.width, scoreMetricsTimesLabelComponent.rect.height), Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, scoreMetric.times));
		    currentY += titleHeight;
		    counter = counter + 1;
		}
		UnityEngine.GUI.EndScrollView();
	}
	
	public virtual void OnlineMatchmakerFoundMatch(GameCenterMatch match)
	{
		// Random.Range(0, 0.999f) * 10000 floors to a number from 0 to 9989. The peers compare
		// these numbers in OnlineHandleHandShakeMessage to decide who is player 1.
		handShakeNumber = (int)System.Math.Floor(UnityEngine.Random.Range(0, 0.999f) * 10000);
		UnityEngine.Debug.Log("OnlineMatchmakerFoundMatch");
		// Both groups clear the navigation stack, send the handshake number to every peer and
		// enter OnlineHandShaking. States not listed, including OnlineHandShaking itself, leave
		// the state as it is, though handShakeNumber has already been redrawn.
		switch(frontEndState)
		{
			case FrontEndStateEnum.MainMenu:
			case FrontEndStateEnum.InfoState:
			case FrontEndStateEnum.HelpState:
			case FrontEndStateEnum.WorldSelect:
			case FrontEndStateEnum.PostWorldSelectAd:
			case FrontEndStateEnum.LevelSelect:
			case FrontEndStateEnum.MultiplayerTypeSelect:
			case FrontEndStateEnum.MultiplayerModeSelect:
			case FrontEndStateEnum.Store:
			case FrontEndStateEnum.RealRewardsChooseID:
			case FrontEndStateEnum.RealRewardsRequestLogin:
			case FrontEndStateEnum.FacebookPostRequest:
			case FrontEndStateEnum.ScoreMetricsView:
			case FrontEndStateEnum.OnlineMatchmaking:
    			frontEndStateStack.clear();
    			GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHandleHandShakeMessage", "" + handShakeNumber, true);
    			SetFrontEndState(FrontEndStateEnum.OnlineHandShaking);
			break;
			case FrontEndStateEnum.CharacterAndBallHelpState:
			case FrontEndStateEnum.TutorialState:
			case FrontEndStateEnum.CharacterAndBallSelect:
			case FrontEndStateEnum.InGameSinglePlayerStart:
			case FrontEndStateEnum.InGameSinglePlayerRelaunching:
			case FrontEndStateEnum.InGameSinglePlayerPlaying:
			case FrontEndStateEnum.InGamePaused:
			case FrontEndStateEnum.InGameMultiplayerStart:
			case FrontEndStateEnum.InGameMultiplayerPlaying:
			case FrontEndStateEnum.InGameMultiplayerHorseStart:
			case FrontEndStateEnum.InGameMultiplayerHorsePlaying:
			case FrontEndStateEnum.InGameInstantReplay:
			case FrontEndStateEnum.OnlineHorseLocalPlayerStart:
			case FrontEndStateEnum.OnlineHorseLocalPlayerPlaying:
			case FrontEndStateEnum.OnlineLocalPlayerStart:
			case FrontEndStateEnum.OnlineLocalPlayerPlaying:
			case FrontEndStateEnum.PerfectBallNotification:
            case FrontEndStateEnum.PerfectBallFailed:
			case FrontEndStateEnum.PerfectBallSuccessful:
    			// A match found during play also drops the instant replay, resets the score and
    			// dumps the loaded level before the handshake.
    			frontEndStateStack.clear();
    			ScoreKeeper.instantReplayAvailable = false;
    			ScoreKeeper.ResetScore();
    			BLEEDLevelSaveLoad.DumpLevel(true);
    			GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHandleHandShakeMessage", "" + handShakeNumber, true);
    			SetFrontEndState(FrontEndStateEnum.OnlineHandShaking);
			break;
		}
	}
	
	public virtual void OnlinePlayerConnected(string playerId)
	{
		UnityEngine.Debug.Log("OnlinePlayerConnected" + playerId);
		// Only records the peer; remotePlayerId stays set until a disconnect clears it.
		remotePlayerConnected = true;
		remotePlayerId = playerId;
	}
	
	public virtual void OnlinePlayerDisconnected(string playerId)
	{
		UnityEngine.Debug.Log("OnlinePlayerDisconnected" + playerId);
		// Setting the remote shot state to Disconnected lets code reading remotePlayerShotState
		// tell a dropped peer from one still aiming.
		remotePlayerShotState = ShotStateEnum.Disconnected;
		remotePlayerConnected = false;
		remotePlayerId = string.Empty;
	}
	
	public virtual void OnlinePlayerConnectionFailed(string reason)
	{
		UnityEngine.Debug.Log("Connection Failed: " + reason);
	}
	
	public virtual void OnlineHandleHandShakeMessage(string paramString)
	{
		// Only the peer whose handshake number is strictly greater becomes player 1, picks a level
		// and tells the other peer which one to load; the other side waits for
		// OnlineHandleLoadLevelMessage. For example, local 7342 against remote 1200 makes the
		// local player player 1. Messages arriving in any state other than OnlineHandShaking are
		// ignored.
		if(frontEndState == FrontEndStateEnum.OnlineHandShaking)
		{
			int remoteHandShakeNumber = UnityScript.Lang.UnityBuiltins.parseInt(paramString);
			UnityEngine.Debug.Log("HandleHandShakeMessage");
			if(handShakeNumber > 0 && handShakeNumber > remoteHandShakeNumber)
			{
				localPlayerIsPlayer1 = true;
				int attempts = 0;
				int i;
				int j;
				for (i = 0; i < 100; i += 1)
				{
    				world = (int)(UnityEngine.Random.Range(0, 0.999f) * UnityScript.Lang.Extensions.get_length(DPGame.info.worldInfoArray));
    				// The level is drawn from 0 up to firstCustomLevel - 2, so only built-in
    				// levels below the custom ones are candidates.
    				SetLevel((int)(UnityEngine.Random.Range(0, 0.999f) * (DPGame.info.worldInfoArray[world].firstCustomLevel - 1)));
    				if(DPGame.info.worldInfoArray[world].levelInfoArray[level].onlineAllowed) {
    					break;
    				}
				}
				// i is 100 only when all 100 random draws failed, since a break on the last try
				// leaves i at 99. The fallback then scans every world in order and takes the first
				// level allowed online.
				if(i == 100) {
					// -1 marks nothing found. The scan reads level back after each SetLevel, so it
					// relies on SetLevel storing its argument in level.
					SetLevel(-1);
					for (i = 0; i < UnityScript.Lang.Extensions.get_length(DPGame.info.worldInfoArray); i += 1)
					{
						for (j = 0; j < DPGame.info.worldInfoArray[i].firstCustomLevel - 1; j += 1)
						{
        					if(DPGame.info.worldInfoArray[i].levelInfoArray[j].onlineAllowed)
        					{
        						world = i;
        						SetLevel(j);
        						break;
        					}
						}
						// The inner break leaves only the level loop; this check stops the world
						// loop once a level has been chosen.
						if(level != -1)
						{
    						break;
						}
					}
					// No built-in level in any world allows online play, so the match is abandoned
					// and the player is sent to the main menu.
					if(level == -1)
					{
    					frontEndStateStack.clear();
    					SetFrontEndState(FrontEndStateEnum.MainMenu);
    					return;
					}
				}
				UnityEngine.Debug.Log("Sending OnlineHandleLoadLevelMessage:" + world + "-" + level);
				// The payload is "world-level", for example "2-7", which
				// OnlineHandleLoadLevelMessage splits at the first dash.
				GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHandleLoadLevelMessage", "" + world + "-" + level, true);
				levelSelectMode = LevelSelectModeEnum.Game;
				LaunchLevel();
				UnityEngine.GameObject briteTraGameObject = UnityEngine.GameObject.Find("BriteTraGamePrefab");
				hud = briteTraGameObject.GetComponent("Hud") as Hud;
				firstAttemptSinceLoad = true;
				ScoreKeeper.StartGame(GameModeEnum.OnlineMultiplayer);
				// Input starts disabled, and the remote player is set to Aiming.
				ScoreKeeper.SetInputEnabled(false);
				SetFrontEndState(FrontEndStateEnum.OnlineLocalPlayerStart);
				remotePlayerShotState = ShotStateEnum.Aiming;
			}
			UnityEngine.Debug.Log("RESETTING ONLINE TURN START TIME -4-");
			// The turn timer restarts whenever a handshake message arrives in this state, whether
			// or not this side became player 1.
			DPGame.onlineTurnStartTime = UnityEngine.Time.realtimeSinceStartup;
		}
	}
	
	public virtual void OnlineHandleLoadLevelMessage(string messageParams)
	{
		UnityEngine.Debug.Log("HandleLoadLevelMessage" + messageParams);
		// Runs only on the side that did not become player 1. It splits the payload at the first
		// dash, so "3-12" gives world 3 and level 12. It returns to the main menu when there is no
		// dash, or when the numbers fall outside the known worlds or that world's built-in levels.
		if(!localPlayerIsPlayer1)
		{
			int index = messageParams.IndexOf("-");
			if(index < 0)
			{
				frontEndStateStack.clear();
				SetFrontEndState(FrontEndStateEnum.MainMenu);
				return;
			}
			int remoteWorld = UnityScript.Lang.UnityBuiltins.parseInt(messageParams.Substring(0, index));
			int remoteLevel = UnityScript.Lang.UnityBuiltins.parseInt(messageParams.Substring(index + 1, UnityScript.Lang.Extensions.get_length(messageParams) - (index + 1)));
			// The world bounds are checked first, so worldInfoArray[remoteWorld] is only indexed
			// with a valid world.
			if(remoteWorld < 0 || remoteWorld >= UnityScript.Lang.Extensions.get_length(DPGame.info.worldInfoArray) || remoteLevel < 0 || remoteLevel >= DPGame.info.worldInfoArray[remoteWorld].firstCustomLevel)
			{
				frontEndStateStack.clear();
				SetFrontEndState(FrontEndStateEnum.MainMenu);
				return;
			}
			world = remoteWorld;
			SetLevel(remoteLevel);
			UnityEngine.Debug.Log("Loading Level: World=" + world + " level=" + level);
			levelSelectMode = LevelSelectModeEnum.Game;
			LaunchLevel();
			UnityEngine.GameObject briteTraGameObject = UnityEngine.GameObject.Find("BriteTraGamePrefab");
			hud = briteTraGameObject.GetComponent("Hud") as Hud;
			firstAttemptSinceLoad = true;
			remotePlayerShotState = ShotStateEnum.Aiming;
			ScoreKeeper.StartGame(GameModeEnum.OnlineMultiplayer);
			ScoreKeeper.SetInputEnabled(false);
			SetFrontEndState(FrontEndStateEnum.OnlineLocalPlayerStart);
		}
	}
	
	/// <summary>
	/// Applies the remote player's finished turn in horse mode. The XML payload is deserialized
	/// into HorseShotResults, and the remote player's breadcrumbs and collisions replace
	/// ScoreKeeper's arrays. The remote player is index 1 when the local player is player 1, and
	/// index 0 otherwise.
	/// </summary>
	public virtual void OnlineHorseHandleEndTurnMessage(string messageParams)
	{
		UnityEngine.Debug.Log("HandleEndTurnMessage" + messageParams);
		HorseShotResults results = new HorseShotResults();
		results = BLEEDXML.DeserializeObject(messageParams, results) as HorseShotResults;
		ScoreKeeper.madeBasket = results.shotMade;
		// The remote character and ball are copied only when the horse state is Free and the shot
		// was made.
		if(ScoreKeeper.horseState == HorseStateEnum.Free && results.shotMade)
		{
			Player remotePlayer = ScoreKeeper.playerScoreArray[!localPlayerIsPlayer1 ? 0 : 1] as Player;
			remotePlayer.characterType = results.characterType;
			remotePlayer.ballType = results.ballType;
		}
		ScoreKeeper.horseBreadcrumbArray = new UnityScript.Lang.Array(results.horseBreadcrumbArray);
		ScoreKeeper.horseCollisionArray = new UnityScript.Lang.Array(results.horseCollisionArray);
		// madeBasket and the replaced arrays are set before this start-and-end pair, so they are
		// in place when ScoreKeeper's shot start and end run.
		ScoreKeeper.OnShotStarted();
		ScoreKeeper.OnShotEnded();
		// Both shot states go back to Aiming and the turn timer restarts for the next turn.
		oldShotState = ShotStateEnum.Aiming;
		remotePlayerShotState = ShotStateEnum.Aiming;
		UnityEngine.Debug.Log("RESETTING ONLINE TURN START TIME -5-");
		DPGame.onlineTurnStartTime = UnityEngine.Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Applies the remote player's finished turn in normal online mode; only a made shot changes
	/// the remote player's character, ball and total score.
	/// </summary>
	public virtual void OnlineHandleEndTurnMessage(string messageParams)
	{
		UnityEngine.Debug.Log("HandleEndTurnMessage" + messageParams);
		ShotResults results = new ShotResults();
		results = BLEEDXML.DeserializeObject(messageParams, results) as ShotResults;
		ScoreKeeper.madeBasket = results.shotMade;
		if(results.shotMade)
		{
			Player player = ScoreKeeper.playerScoreArray[!localPlayerIsPlayer1 ? 0 : 1] as Player;
			player.characterType = results.characterType;
			player.ballType = results.ballType;
			// Logged before the assignment, so the log shows the score the remote player had
			// before this update.
			UnityEngine.Debug.Log("Updating Remote Player Score:" + player.totalScore);
			player.totalScore = results.totalScore;
		}
		ScoreKeeper.OnShotStarted();
		ScoreKeeper.OnShotEnded();
		// ResetScore runs only after OnShotEnded, once the remote score has already been copied.
		ScoreKeeper.ResetScore();
		oldShotState = ShotStateEnum.Aiming;
		remotePlayerShotState = ShotStateEnum.Aiming;
		UnityEngine.Debug.Log("RESETTING ONLINE TURN START TIME -6-");
		DPGame.onlineTurnStartTime = UnityEngine.Time.realtimeSinceStartup;
	}
	
	public virtual void OnlineHandleShotStateUpdateMessage(string messageParams)
	{
		UnityEngine.Debug.Log("HandleShotStateUpdate:" + messageParams);
		// Compares against the enum names as strings. Any text that is not Aiming, Airborne or
		// Made, including unknown or empty text, counts as Missed.
		if (messageParams == "" + ShotStateEnum.Aiming)
		{
    		remotePlayerShotState = ShotStateEnum.Aiming;
		}
		else if (messageParams == "" + ShotStateEnum.Airborne)
		{
    		remotePlayerShotState = ShotStateEnum.Airborne;
		}
		else if (messageParams == "" + ShotStateEnum.Made)
		{
    		remotePlayerShotState = ShotStateEnum.Made;
		}
		else
		{
    		remotePlayerShotState = ShotStateEnum.Missed;
		}
	}
	
	public virtual void OnlineMatchmakerCancelled()
	{
		// The stack is cleared first so that navigating back cannot return into the matchmaking
		// screens.
		frontEndStateStack.clear();
		SetFrontEndState(FrontEndStateEnum.MainMenu);
	}
	
	/// <summary>
	/// Simulates a remote peer without the network. fakeGameCenterTimer counts down by the frame
	/// time, and once it reaches zero or below it is reset to 1 and one fake event fires. Events
	/// therefore come about once a second, roughly every 60 frames at 60 frames per second.
	/// </summary>
	public virtual void UpdateFakeGameCenter()
	{
		if(!(fakeGameCenterTimer <= 0))
		{
			fakeGameCenterTimer -= UnityEngine.Time.deltaTime;
		}
		if(!(fakeGameCenterTimer > 0))
		{
			fakeGameCenterTimer = 1;
			switch(frontEndState)
			{
				case FrontEndStateEnum.OnlineMatchmaking:
				{
    				OnlinePlayerConnected("FakePlayer");
				}
				break;
				case FrontEndStateEnum.OnlineHandShaking:
				{
					// 10001 exceeds the largest real handshake number of 9989, so the fake peer
					// always wins the handshake and this side does not become player 1. "0-0" then
					// loads world 0, level 0, as long as localPlayerIsPlayer1 is false.
					int fakeHandShakeNumber = 10001;
					if(fakeHandShakeNumber > handShakeNumber)
					{
    					OnlineHandleHandShakeMessage("10001");
    					OnlineHandleLoadLevelMessage("0-0");
					}
				}
				break;
				case FrontEndStateEnum.OnlineHorseLocalPlayerStart:
				{
					// Acts only on the remote player's turn. Each tick advances the fake remote
					// shot one step, from Aiming to Airborne to Missed, and the third tick sends a
					// missed end-turn message, so a fake turn takes three ticks.
					if(ScoreKeeper.currentPlayerIndex == (!localPlayerIsPlayer1 ? 0 : 1))
					{
						UnityEngine.Debug.Log("currentPlayerIndex=" + ScoreKeeper.currentPlayerIndex + ", localPlayerIsPlayer1=" + localPlayerIsPlayer1);
						if(remotePlayerShotState == ShotStateEnum.Aiming)
						{
    						OnlineHandleShotStateUpdateMessage("" + ShotStateEnum.Airborne);
						}
						else if(remotePlayerShotState == ShotStateEnum.Airborne)
						{
    						OnlineHandleShotStateUpdateMessage("" + ShotStateEnum.Missed);
						}
						else
						{
							HorseShotResults results = new HorseShotResults();
							results.shotMade = false;
							// The fake result sends back ScoreKeeper's current breadcrumb and
							// collision arrays, which the handler then copies into new arrays.
							results.horseCollisionArray = (HorseCollision[])ScoreKeeper.horseCollisionArray.ToBuiltin(typeof(HorseCollision));
							results.horseBreadcrumbArray = (HorseBreadcrumb[])ScoreKeeper.horseBreadcrumbArray.ToBuiltin(typeof(HorseBreadcrumb));
							string resultsString = BLEEDXML.SerializeObject(results);
							UnityEngine.Debug.Log("END TURN MESSAGE: ResultsString=\"" + resultsString + "\"");
							OnlineHorseHandleEndTurnMessage(resultsString);
						}
					}
				}
				break;
				case FrontEndStateEnum.OnlineLocalPlayerStart:
				{
					if(ScoreKeeper.currentPlayerIndex == (!localPlayerIsPlayer1 ? 0 : 1))
					{
						UnityEngine.Debug.Log("currentPlayerIndex=" + ScoreKeeper.currentPlayerIndex + ", localPlayerIsPlayer1=" + localPlayerIsPlayer1);
						if(remotePlayerShotState == ShotStateEnum.Aiming)
						{
    						OnlineHandleShotStateUpdateMessage("" + ShotStateEnum.Airborne);
						}
						else if(remotePlayerShotState == ShotStateEnum.Airborne)
						{
    						OnlineHandleShotStateUpdateMessage("" + ShotStateEnum.Missed);
						}
						else
						{
							ShotResults results = new ShotResults();
							results.shotMade = false;
							string resultsString = BLEEDXML.SerializeObject(results);
							UnityEngine.Debug.Log("END TURN MESSAGE: ResultsString=\"" + resultsString + "\"");
							OnlineHandleEndTurnMessage(resultsString);
						}
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Reads the same AdData XML from the read-only path three times. mainAd1, mainAd2 and
	/// postWorldSelectAd thus get separate objects with identical content at load.
	/// </summary>
	public virtual void LoadAdData()
	{
		string path = BLEEDIO.GetReadOnlyPath(string.Empty);
		UnityEngine.Debug.Log("path=" + path);
		mainAd1 = new AdData();
		mainAd1 = BLEEDXML.ReadObjectFromXML(mainAd1, path, "AdData") as AdData;
		mainAd2 = new AdData();
		mainAd2 = BLEEDXML.ReadObjectFromXML(mainAd2, path, "AdData") as AdData;
		postWorldSelectAd = new AdData();
		postWorldSelectAd = BLEEDXML.ReadObjectFromXML(postWorldSelectAd, path, "AdData") as AdData;
	}
	
	/// <summary>
	/// Applies purchases to the saved unlock status, matching each entry by its name. A purchased
	/// entry changes something only while its content is still locked, so running this again is
	/// harmless. PlayerPrefs.Save runs once after the loop to write all changes.
	/// </summary>
	public virtual void OnStoreUpdated()
	{
		for (int i = 0; i < appStoreObjectsArray.length; i += 1)
		{
			asObjectToBuyDescription objToBuy = appStoreObjectsArray[i] as asObjectToBuyDescription;
			if(objToBuy._name == "Panda")
			{
				if(objToBuy._purchased && DPGame.status.characterStatusArray[5].locked)
				{
					DPGame.status.characterStatusArray[5].locked = false;
					DPGame.SaveCharacterLockedState(5);
				}
			}
			else if(objToBuy._name == "Corwin")
			{
				if(objToBuy._purchased && DPGame.status.characterStatusArray[6].locked)
				{
					UnityEngine.Debug.Log("CorwinPurchased");
					DPGame.status.characterStatusArray[6].locked = false;
					DPGame.SaveCharacterLockedState(6);
				}
			}
			else if(objToBuy._name == "Levels")
			{
				if(objToBuy._purchased && !DPGame.status.allLevelsUnlocked)
				{
					UnityEngine.Debug.Log("LevelsPurchased");
					DPGame.status.allLevelsUnlocked = true;
					DPGame.SaveAllLevelsUnlockedState();
					// The flag is set and saved before UnlockAllLevels is called.
					DPGame.UnlockAllLevels();
				}
			}
			else if(objToBuy._name == "Level Editor")
			{
				if(objToBuy._purchased && !DPGame.status.inGameEditorUnlocked)
				{
					UnityEngine.Debug.Log("LevelEditorPurchased");
					DPGame.status.inGameEditorUnlocked = true;
					DPGame.SaveInGameEditorUnlockedState();
				}
			}
		}
		UnityEngine.PlayerPrefs.Save();
	}
	
	public virtual void DeterminePerfectBall()
	{
		// -1 leaves no ball chosen as the perfect ball.
		ScoreKeeper.SetPerfectBallIndex(-1);
	}
	
	public virtual void OnVCRFinished()
	{
		// Returns to whatever state was pushed onto the stack before the replay.
		SetFrontEndState(PopFrontEndState());
	}
	
	/// <summary>
	/// Finds the first store entry where either product identifier matches, marks it bought and
	/// runs OnStoreUpdated to unlock and save the content. An unmatched identifier leaves
	/// storeState unchanged.
	/// </summary>
	public virtual void OnPurchaseSuccessful(string productId, string receipt, int quantity)
	{
		asObjectToBuyDescription desc = null;
		for (int i = 0; i < appStoreObjectsArray.length; i += 1)
		{
			desc = appStoreObjectsArray[i] as asObjectToBuyDescription;
			if(productId == desc._appStoreIdSD || productId == desc._appStoreIdHD)
			{
				desc._purchased = true;
				storeState = StoreStateEnum.Successful;
				OnStoreUpdated();
				break;
			}
		}
	}
	
	public virtual void OnPurchaseFailed(string error)
	{
		// Failure and cancellation both end in the Failed store state; the error text is not kept.
		storeState = StoreStateEnum.Failed;
	}
	
	public virtual void OnPurchaseCancelled(string error)
	{
		storeState = StoreStateEnum.Failed;
	}
	
	private static string GetRandomHexDigit()
	{
		string digits = "0123456789ABCDEF";
		// Random.Range(0, 0.999f) * 16 floors to 0 through 15, one index into the sixteen
		// characters; 0.5 gives 8 and the character '8'.
		int index = (int)System.Math.Floor(UnityEngine.Random.Range(0, 0.999f) * 16);
		return Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, digits[index]);
	}
	
	private static string FourHexDigits()
	{
		return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(GetRandomHexDigit(), GetRandomHexDigit()), GetRandomHexDigit()), GetRandomHexDigit());
	}
	
	private static string ThreeHexDigits()
	{
		return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(GetRandomHexDigit(), GetRandomHexDigit()), GetRandomHexDigit());
	}
	
	/// <summary>
	/// Builds a 36-character string in the 8-4-4-4-12 layout of a version-4 UUID. '4' is fixed at
	/// the start of the third group and 'A' at the start of the fourth. Every other character is a
	/// random hex digit drawn from UnityEngine.Random.
	/// </summary>
	public static string CreateUUID()
	{
		return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(FourHexDigits(), FourHexDigits()), "-"), FourHexDigits()), "-4"), ThreeHexDigits()), "-A"), ThreeHexDigits()), "-"), FourHexDigits()), FourHexDigits()), FourHexDigits());
	}
	
	private void LaunchWebView(string url)
	{
		UnityEngine.Debug.Log("Showing Web Page: " + url);
		WebView.ShowWebPage(url);
		// Mutes audio while the web page is shown. When the mute option is already on, the volume
		// is already zero and oldAudioVolume already holds the level to restore, so it is not
		// overwritten.
		if(!DPGame.status.muteOptionOn)
		{
			oldAudioVolume = UnityEngine.AudioListener.volume;
			UnityEngine.AudioListener.volume = 0f;
		}
		// Set in both cases so that whatever closes the web view can tell that audio was taken
		// down for it.
		audioOffForWebView = true;
	}
	
	public virtual void OnGameCenterReportScoreFailed(string error)
	{
		// The callbacks act only while a post is pending, so a late or repeated callback changes
		// nothing. A failure clears the pending post and raises updatedGameCenterScores, but
		// leaves highScorePosted false for that level.
		if(scorePostPending)
		{
			UnityEngine.Debug.Log("GameCenter reportScore() failed.");
			scorePostPending = false;
			updatedGameCenterScores = true;
		}
	}
	
	public virtual void OnGameCenterReportScoreFinished()
	{
		if(scorePostPending)
		{
			UnityEngine.Debug.Log("GameCenter reportScore() succeeded.");
			// scorePostWorld and scorePostLevel identify the level whose score was sent; its
			// posted flag is set and saved.
			DPGame.status.worldStatusArray[scorePostWorld].levelStatusArray[scorePostLevel].highScorePosted = true;
			DPGame.SaveLevelHighscore(scorePostWorld, scorePostLevel);
			scorePostPending = false;
		}
	}
	
	public virtual void OnGameCenterReportAchievementFailed(string error)
	{
		// Same pattern as for scores. A failure clears the pending flag and raises
		// updatedGameCenterAchievements, while success marks the achievement at
		// achievementPostIndex as posted and saves it.
		if(achievementPostPending)
		{
			UnityEngine.Debug.Log("GameCenter reportAchievement() failed.");
			achievementPostPending = false;
			updatedGameCenterAchievements = true;
		}
	}
	
	public virtual void OnGameCenterReportAchievementFinished()
	{
		if(achievementPostPending)
		{
			UnityEngine.Debug.Log("GameCenter reportAchievement() succeeded.");
			Achievement achievement = DPGame.achievementArray[achievementPostIndex] as Achievement;
			achievement.postedToGameCenter = true;
			DPGame.SaveAchievementPostedToGameCenter(achievementPostIndex);
			achievementPostPending = false;
		}
	}
	
	/// <summary>
	/// Scans the text for button entries without a JSON parser. Each round finds the next "x", "y",
	/// "width", "height" and "url" keys after the current position, and skips a fixed number of
	/// characters past each key. It reads the numbers up to the next comma and the address up to
	/// the next quote, then appends a WebLinkData to adData. It stops at the first round where any
	/// key or end marker is missing.
	/// </summary>
	public virtual void ParseWebLinkData(AdData adData, string dataString)
	{
		bool bFailed = false;
		int buttonIndex = dataString.IndexOf("\"buttons\"", 0);
		// 9 is the length of the quoted buttons key, so the search starts just after it.
		int index = buttonIndex + 9;
		while(!bFailed)
		{
			int xIndex = dataString.IndexOf("\"x\"", index);
			int yIndex = dataString.IndexOf("\"y\"", index);
			int widthIndex = dataString.IndexOf("\"width\"", index);
			int heightIndex = dataString.IndexOf("\"height\"", index);
			int urlIndex = dataString.IndexOf("\"url\"", index);
			if(xIndex > -1 && yIndex > -1 && widthIndex > -1 && heightIndex > -1 && urlIndex > -1)
			{
				// Each offset is the quoted key's length plus its separator characters. For x, 3 +
				// 2 skips text such as a colon and a space, so in "x": 12, the value starts at '1'
				// and ends at the comma, giving 12.
				xIndex += 5;
				yIndex += 5;
				widthIndex += 9;
				heightIndex += 9;
				urlIndex += 8;
				int xEndIndex = dataString.IndexOf(",", xIndex);
				int yEndIndex = dataString.IndexOf(",", yIndex);
				int widthEndIndex = dataString.IndexOf(",", widthIndex);
				int heightEndIndex = dataString.IndexOf(",", heightIndex);
				int urlEndIndex = dataString.IndexOf("\"", urlIndex);
				// Every numeric value must be followed by a comma, and the url by a closing quote,
				// or parsing stops.
				if(xEndIndex > -1 && yEndIndex > -1 && widthEndIndex > -1 && heightEndIndex > -1 && urlEndIndex > -1)
				{
					WebLinkData webLinkData = new WebLinkData();
					webLinkData.rect = new UnityEngine.Rect(UnityScript.Lang.UnityBuiltins.parseInt(dataString.Substring(xIndex, xEndIndex - xIndex)), UnityScript.Lang.UnityBuiltins.parseInt(dataString.Substring(yIndex, yEndIndex - yIndex)), UnityScript.Lang.UnityBuiltins.parseInt(dataString.Substring(widthIndex, widthEndIndex - widthIndex)), UnityScript.Lang.UnityBuiltins.parseInt(dataString.Substring(heightIndex, heightEndIndex - heightIndex)));
					webLinkData.address = dataString.Substring(urlIndex, urlEndIndex - urlIndex);
					adData.webLinkDataArray.push(webLinkData);
					// Moving past the url's closing quote makes the next round find the next
					// button's keys. Keys are searched independently, so their order within a
					// button is not checked.
					index = urlEndIndex + 1;
				}
				else
				{
					bFailed = true;
				}
			}
			else
			{
				bFailed = true;
			}
		}
	}
	
	public virtual void SetPerfectBallState( PerfectBallStateEnum state)
	{
		// Logs every change before storing it in perfectBallState.
		UnityEngine.Debug.Log("NEW PERFECT BALL STATE=" + state);
		perfectBallState = state;
	}
}
