/*
 * Runs the front end's per-frame work: it records Back and Menu key presses, reacts to web view
 * results (purchase prompt, ticker download, closed web view), and posts at most one Game Center
 * score and one achievement at a time. It then keeps screen orientation in line with the device
 * and advances the timers and scroll offsets of the current front-end state. Score and achievement
 * posting each rely on a pending flag and an updated flag that persist across frames, so the
 * unposted entries are worked through one report at a time over later frames.
 */
using System;
using System.Linq;

public partial class FrontEnd : UnityEngine.MonoBehaviour
{
	public virtual void Update()
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			// These flags hold only for the single frame in which the key went down, since they
			// are rewritten every frame.
			m_bBackPressed = true;
		}
		else
		{
			m_bBackPressed = false;
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Menu))
		{
			m_bMenuPressed = true;
		}
		else
		{
			m_bMenuPressed = false;
		}
		// Clearing the stack before pushing MainMenu leaves MainMenu as the only state under
		// Store, so popping out of the store lands on the main menu.
		if (WebView.getPurchasePromptState() == 2)
		{
			frontEndStateStack.clear();
			PushFrontEndState(FrontEndStateEnum.MainMenu);
			SetFrontEndState(FrontEndStateEnum.Store);
			WebView.setThePurchasePromptState(0);
		}
		if (DPGame.tickerWWW != null && DPGame.waitingForTickerResponse && DPGame.tickerWWW.isDone)
		{
			// The wait flag is cleared before parsing, so a response that throws is logged once
			// and not parsed again on later frames.
			DPGame.waitingForTickerResponse = false;
			try
			{
				WebView.ParseTickerXMLString(DPGame.tickerWWW.text);
				PrecalculateTickerMessagePixelWidths();
			}
			catch (Exception)
			{
				UnityEngine.Debug.Log("Invalid Ticker String");
			}
		}
		int i, j;
		string category;
		// The updated flag is set first and set back to false only if an unposted score is found,
		// so the scan runs again on a later frame once the pending flag is clear and stops for
		// good when every level is posted.
		if (!updatedGameCenterScores && GameCenterBinding.isPlayerAuthenticated() && !scorePostPending)
		{
			UnityEngine.Debug.Log("**==** Updating GameCenter high scores.");
			updatedGameCenterScores = true;
			i = 0;
			// Both loops stop once a score is reported, so scorePostWorld and scorePostLevel name
			// the one score that the pending flag waits for.
			for (; i < UnityScript.Lang.Extensions.get_length(DPGame.status.worldStatusArray) && !scorePostPending; i = checked(i + 1))
			{
				j = 0;
				for (; j < UnityScript.Lang.Extensions.get_length(DPGame.status.worldStatusArray[i].levelStatusArray) && !scorePostPending; j = checked(j + 1))
				{
					if (!DPGame.status.worldStatusArray[i].levelStatusArray[j].highScorePosted)
					{
						updatedGameCenterScores = false;
						scorePostWorld = i;
						scorePostLevel = j;
						category = null;
						// Lite builds always put "_Level_0" before the level number, so level
						// index 10 gives "_Level_011", while full builds drop the 0 from index 10
						// on and give "_Level_11".
						if (DPGame.isLiteVersion)
						{
							if (DPGame.GetCurrentResolution() == ResolutionsEnum.e1024x768)
							{
								category = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("DPHDLT_", DPGame.info.worldInfoArray[scorePostWorld].displayName), "_Level_0"), (object)checked(scorePostLevel + 1));
							}
							else if (scorePostWorld == 1)
							{
								// Non-HD lite builds use a fixed name for world 1 and ignore that
								// world's display name.
								category = Boo.Lang.Runtime.RuntimeServices.op_Addition("DPLT_BackYard_Level_0", (object)checked(scorePostLevel + 1));
							}
							else
							{
								category = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("DPLT_", DPGame.info.worldInfoArray[scorePostWorld].displayName), "_Level_0"), (object)checked(scorePostLevel + 1));
							}
						}
						else if (DPGame.GetCurrentResolution() == ResolutionsEnum.e1024x768)
						{
							// Level numbers are one-based: index 0 gives "_Level_01" and index 9
							// gives "_Level_010".
							if (scorePostLevel < 10)
							{
								category = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("DPHD_", DPGame.info.worldInfoArray[scorePostWorld].displayName), "_Level_0"), (object)checked(scorePostLevel + 1));
							}
							else
							{
								category = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("DPHD_", DPGame.info.worldInfoArray[scorePostWorld].displayName), "_Level_"), (object)checked(scorePostLevel + 1));
							}
						}
						else if (scorePostLevel < 10)
						{
							category = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("DP_", DPGame.info.worldInfoArray[scorePostWorld].displayName), "_Level_0"), (object)checked(scorePostLevel + 1));
						}
						else
						{
							category = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("DP_", DPGame.info.worldInfoArray[scorePostWorld].displayName), "_Level_"), (object)checked(scorePostLevel + 1));
						}
						UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("POSTING SCORE: Category=", category), ", Score="), (object)DPGame.status.worldStatusArray[scorePostWorld].levelStatusArray[scorePostLevel].highScore));
						GameCenterBinding.reportScore(DPGame.status.worldStatusArray[scorePostWorld].levelStatusArray[scorePostLevel].highScore, category);
						// This method never clears the pending flag, so no further score is
						// reported until it is reset elsewhere.
						scorePostPending = true;
					}
				}
			}
		}
		Achievement achievement;
		if (!updatedGameCenterAchievements && GameCenterBinding.isPlayerAuthenticated() && !achievementPostPending)
		{
			// Works like the score scan: the break reports only the first unposted completed
			// achievement, and the updated flag goes back to false so a later frame looks again.
			updatedGameCenterAchievements = true;
			i = 0;
			for (; i < DPGame.achievementArray.length; i = checked(i + 1))
			{
				achievement = DPGame.achievementArray[i] as Achievement;
				if (achievement.completed && !achievement.postedToGameCenter)
				{
					UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("POSTING ACHIEVEMENT TO GAMECENTER:", achievement.gameCenterId));
					achievementPostPending = true;
					updatedGameCenterAchievements = false;
					achievementPostIndex = i;
					if (DPGame.GetCurrentResolution() == ResolutionsEnum.e1024x768)
					{
						// The achievement is reported at 100, as fully complete, with a prefix
						// chosen by resolution.
						GameCenterBinding.reportAchievement(Boo.Lang.Runtime.RuntimeServices.op_Addition("DPHD_", achievement.gameCenterId), 100f);
					}
					else
					{
						GameCenterBinding.reportAchievement(Boo.Lang.Runtime.RuntimeServices.op_Addition("DP_", achievement.gameCenterId), 100f);
					}
					break;
				}
			}
		}
		// Once the web view has closed, sound comes back at the saved volume, or stays at zero if
		// the player has muted the game.
		if (audioOffForWebView && !WebView.isWebViewOn())
		{
			audioOffForWebView = false;
			if (DPGame.status.muteOptionOn)
			{
				UnityEngine.AudioListener.volume = 0f;
			}
			else
			{
				UnityEngine.AudioListener.volume = oldAudioVolume;
			}
		}
		// The screen follows the device between the two landscape orientations and is set only
		// when it differs.
		if (UnityEngine.iPhoneInput.orientation == UnityEngine.iPhoneOrientation.LandscapeLeft && UnityEngine.iPhoneSettings.screenOrientation != UnityEngine.iPhoneScreenOrientation.LandscapeLeft)
		{
			UnityEngine.iPhoneSettings.screenOrientation = UnityEngine.iPhoneScreenOrientation.LandscapeLeft;
		}
		if (UnityEngine.iPhoneInput.orientation == UnityEngine.iPhoneOrientation.LandscapeRight && UnityEngine.iPhoneSettings.screenOrientation != UnityEngine.iPhoneScreenOrientation.LandscapeRight)
		{
			UnityEngine.iPhoneSettings.screenOrientation = UnityEngine.iPhoneScreenOrientation.LandscapeRight;
		}
		DPGame.UpdateTwitter();
		FrontEndStateEnum state = frontEndState;
		if (state == FrontEndStateEnum.SplashScreen1)
		{

		}
		else if (state == FrontEndStateEnum.SplashScreen2)
		{
			splashScreenTimer += UnityEngine.Time.deltaTime;
		}
		else if (state == FrontEndStateEnum.TitleScreen)
		{
			titleScreenStartButtonTimer += UnityEngine.Time.deltaTime;
			// Between 3.975 and 4.075 seconds SetWorld(-1) is called on every frame; once 4.075
			// seconds have passed the button is enabled, and that flag stops both this call and
			// the rating prompt from happening again.
			if (!titleScreenStartButtonEnabled && !(titleScreenStartButtonTimer <= 3.975f))
			{
				musicPlayer.SetWorld(-1);
				if (!(titleScreenStartButtonTimer <= 4.075f))
				{
					titleScreenStartButtonEnabled = true;
					if (WebView.shouldAskForRatingReviewAtLaunch())
					{
						WebView.askForRatingReview();
					}
				}
			}
		}
		else if (state == FrontEndStateEnum.MainMenu)
		{
			tickerWindowTimer += UnityEngine.Time.deltaTime;
		}
		else if (state == FrontEndStateEnum.WorldSelect)
		{
			if (horizScrollOffset > desiredHorizScrollOffset)
			{
				// The offset moves toward the target at two screen widths per second and is
				// clamped so it never passes the target. For example, with width 480 and a frame
				// time of 0.016 the step is 15.36, so 100 goes to max(84.64, 0) and is truncated
				// to 84.
				horizScrollOffset = checked((int)Math.Max(horizScrollOffset - screenSize.x * UnityEngine.Time.deltaTime * 2f, (float)desiredHorizScrollOffset));
			}
			else if (horizScrollOffset < desiredHorizScrollOffset)
			{
				horizScrollOffset = checked((int)Math.Min(horizScrollOffset + screenSize.x * UnityEngine.Time.deltaTime * 2f, (float)desiredHorizScrollOffset));
			}
		}
		else if (state == FrontEndStateEnum.LevelSelect)
		{
			if (horizScrollOffset > desiredHorizScrollOffset)
			{
				// Same move as in WorldSelect, with the arguments in the other order.
				horizScrollOffset = checked((int)Math.Max((float)desiredHorizScrollOffset, horizScrollOffset - screenSize.x * 2f * UnityEngine.Time.deltaTime));
			}
			else if (horizScrollOffset < desiredHorizScrollOffset)
			{
				horizScrollOffset = checked((int)Math.Min((float)desiredHorizScrollOffset, horizScrollOffset + screenSize.x * 2f * UnityEngine.Time.deltaTime));
			}
		}
		else if (state == FrontEndStateEnum.OnlineHandShaking)
		{
			handShakeTimer += UnityEngine.Time.deltaTime;
			// The handshake number is sent to all peers at most once per second while handshaking
			// lasts.
			if (!(handShakeTimer <= 1f))
			{
				handShakeTimer = 0;
				GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHandleHandShakeMessage", Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, (object)handShakeNumber), true);
			}
		}
		else if (state == FrontEndStateEnum.PostWorldSelectAd)
		{
			loadingScreenTimer += UnityEngine.Time.deltaTime;
			if (!(loadingScreenTimer <= 3f))
			{
				// After three seconds the front end goes back to the state that was pushed before
				// the ad screen.
				SetFrontEndState(PopFrontEndState());
				loadingScreenTimer = 0;
			}
		}
		else if (state == FrontEndStateEnum.InGameSinglePlayerPlaying)
		{
			// Shot time builds up only while a shot has both started and is still in progress.
			if (ScoreKeeper.shotStarted && ScoreKeeper.shotInProgress)
			{
				ScoreKeeper.shotTimer += UnityEngine.Time.deltaTime;
			}
			if (ScoreKeeper.aimStarted)
			{
				ScoreKeeper.aimTimer += UnityEngine.Time.deltaTime;
			}
		}
		if (bIsShotOverDelay)
		{
			// The delay counts down while the flag is set; this method neither clears the flag nor
			// stops the count at zero.
			shotOverDelayTimer -= UnityEngine.Time.deltaTime;
		}
	}
}
