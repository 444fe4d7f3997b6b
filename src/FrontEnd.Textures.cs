/*
 * Keeps one of two texture sets in memory for the front end, switching between them as the
 * front-end state changes. VerifyTexturesAreLoadedForState maps each state to a set and passes it
 * to VerifyTextureSetIsLoaded. That method drops the front-end references, forces asset unloading
 * and garbage collection, then loads the new set through Resources.Load, with currentTextureSet
 * recording what is held. The rest of the class caches ticker text widths, picks a random purchase
 * prompt and handles Android billing callbacks.
 */
using System;
using UnityEngine;

public partial class FrontEnd : MonoBehaviour
{
	/// <summary>
	/// Unloads assets that are no longer referenced and then runs a full collection, so texture
	/// fields must be cleared before this call for their textures to be released.
	/// </summary>
	public virtual void ForceGarbageCollection()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	
	/// <summary>
	/// States not listed in either group fall through without changing the loaded set.
	/// </summary>
	public virtual void VerifyTexturesAreLoadedForState(FrontEndStateEnum state)
	{
		switch ( state )
		{
		case FrontEndStateEnum.InfoState:
		case FrontEndStateEnum.HelpState:
		case FrontEndStateEnum.Loading:
		case FrontEndStateEnum.LevelLeaderboard:
		case FrontEndStateEnum.LevelSelect:
		case FrontEndStateEnum.Leaderboards:
		case FrontEndStateEnum.LiteVersionEndGameSellScreen:
		case FrontEndStateEnum.MainAd1:
		case FrontEndStateEnum.MainAd2:
		case FrontEndStateEnum.MainMenu:
		case FrontEndStateEnum.MultiplayerModeSelect:
		case FrontEndStateEnum.MultiplayerTypeSelect:
		case FrontEndStateEnum.OnlineHandShaking:
		case FrontEndStateEnum.OnlineMatchmaking:
		case FrontEndStateEnum.ScoreMetricsView:
		case FrontEndStateEnum.SplashScreen1:
		case FrontEndStateEnum.SplashScreen2:
		case FrontEndStateEnum.Store:
		case FrontEndStateEnum.RealRewardsChooseID:
		case FrontEndStateEnum.RealRewardsRequestLogin:
		case FrontEndStateEnum.CustomShot:
		case FrontEndStateEnum.FacebookPostRequest:
		case FrontEndStateEnum.TitleScreen:
		case FrontEndStateEnum.WorldSelect:
		case FrontEndStateEnum.PostWorldSelectAd:
			VerifyTextureSetIsLoaded( TextureSetEnum.FrontEndTextures );
			break;
		case FrontEndStateEnum.CharacterAndBallHelpState:
		case FrontEndStateEnum.CharacterAndBallSelect:
		case FrontEndStateEnum.InGameInstantReplay:
		case FrontEndStateEnum.InGameMultiplayerHorsePlaying:
		case FrontEndStateEnum.InGameMultiplayerHorseStart:
		case FrontEndStateEnum.InGameMultiplayerPlaying:
		case FrontEndStateEnum.InGameMultiplayerStart:
		case FrontEndStateEnum.InGamePaused:
		case FrontEndStateEnum.InGameSinglePlayerPlaying:
		case FrontEndStateEnum.InGameSinglePlayerRelaunching:
		case FrontEndStateEnum.InGameSinglePlayerStart:
		case FrontEndStateEnum.OnlineHorseLocalPlayerPlaying:
		case FrontEndStateEnum.OnlineHorseLocalPlayerStart:
		case FrontEndStateEnum.OnlineLocalPlayerPlaying:
		case FrontEndStateEnum.OnlineLocalPlayerStart:
		case FrontEndStateEnum.PerfectBallFailed:
		case FrontEndStateEnum.PerfectBallNotification:
		case FrontEndStateEnum.PerfectBallSuccessful:
		case FrontEndStateEnum.TutorialState:
			VerifyTextureSetIsLoaded( TextureSetEnum.InGameTextures );
			break;
		}
	}
	
	public virtual void VerifyTextureSetIsLoaded(TextureSetEnum textureSet)
	{
		if ( textureSet != currentTextureSet )	// Only unload / load as is neccessary, to avoid memory hit
		{
			// Unload Previously Loaded Textures
			switch ( currentTextureSet )
			{
			// These references are cleared before the unload pass below so their textures can be
			// released.
			case TextureSetEnum.FrontEndTextures:
				Debug.Log( "UNLOADING FRONT END TEXTURES" );
				frontEndBackgroundTexture = null;
				singlePlayerButtonTexture = null;
				twoPlayerButtonTexture = null;
				twoPlayerButtonLockedTexture = null;
				multiplayerHandOffButtonTexture = null;
				multiplayerOnlineButtonTexture = null;
				storeDescriptionTextureArray[0] = null;
				storeDescriptionTextureArray[1] = null;
				storeDescriptionTextureArray[2] = null;
				storeDescriptionTextureArray[3] = null;
				realRewardsButtonTexture = null;
				break;
			case TextureSetEnum.InGameTextures:
				break;
			}
			ForceGarbageCollection();	// Make it go!
			
			// This is set before loading so the load switch reads the new set; asking for the set
			// already held skips everything and reloads nothing.
			currentTextureSet = textureSet;


			// Load Textures
			switch ( currentTextureSet )
			{
			case TextureSetEnum.FrontEndTextures:
				Debug.Log( "LOADING FRONT END TEXTURES" );
				frontEndBackgroundTexture = Resources.Load("UI/DP_hud_background") as Texture;
				singlePlayerButtonTexture = Resources.Load("UI/DP_ui_numplayers1") as Texture;
				// Only one of the two two-player textures is loaded, and the other field stays
				// null while this set is held.
				if ( DPGame.isLiteVersion )
					twoPlayerButtonLockedTexture = Resources.Load("UI/DP_ui_numplayers2_locked") as Texture;
				else
					twoPlayerButtonTexture = Resources.Load("UI/DP_ui_numplayers2") as Texture;
				
				multiplayerHandOffButtonTexture = Resources.Load("UI/DP_ui_pass&play") as Texture;
				multiplayerOnlineButtonTexture = Resources.Load("UI/DP_ui_online") as Texture;

				// The slot order matches the selectedStoreItemIndex values in
				// ShowRandomStorePrompt: 1 for tyreke, 2 for level unlock, 3 for the editor.
				storeDescriptionTextureArray[0] = Resources.Load("UI/DP_ui_store_description_panda") as Texture;
				storeDescriptionTextureArray[1] = Resources.Load("UI/DP_ui_store_description_tyreke") as Texture;
				storeDescriptionTextureArray[2] = Resources.Load("UI/DP_ui_store_description_levelunlock") as Texture;
				storeDescriptionTextureArray[3] = Resources.Load("UI/DP_ui_store_description_editor") as Texture;
				realRewardsButtonTexture = Resources.Load("UI/DP_ui_real_rewards") as Texture;
				break;
			}
		}
	}

	public virtual int GetWorld() { return world; }
	public virtual int GetLevel() { return level; }
	public virtual FrontEndStateEnum GetFrontEndState() { return frontEndState; }
	public virtual void SetLevel(int newLevel) { level = newLevel; }

	/// <summary>
	/// Caches the pixel width of each ticker message's title and description, indexed like
	/// WebView's messages; the arrays are rebuilt at the current count, so zero messages gives
	/// empty arrays.
	/// </summary>
	public virtual void PrecalculateTickerMessagePixelWidths()
	{
		int numTickerMessages = WebView.GetTotalTickerMessages();
		
		tickerTitlePixelWidthArray = new int[WebView.GetTotalTickerMessages()];
		tickerDescriptionPixelWidthArray = new int[WebView.GetTotalTickerMessages()];
		
		for ( int i = 0; i < numTickerMessages; i++ )
		{
			// Use A Smaller Font For 480x320 resolution
			if ( DPGame.GetCurrentResolution() == ResolutionsEnum.e480x320 )
			{
				// The title is measured with an ellipsis appended, so its cached width includes
				// the trailing dots.
				tickerTitlePixelWidthArray[i] = (int)tickerTextGUIStyleSmall.CalcSize( new GUIContent(WebView.GetTickerTitle(i) + "...") ).x;
				tickerDescriptionPixelWidthArray[i] = (int)tickerTextGUIStyleSmall.CalcSize( new GUIContent(WebView.GetTickerDescription(i)) ).x;
			}
			else
			{
				tickerTitlePixelWidthArray[i] = (int)tickerTextGUIStyle.CalcSize( new GUIContent(WebView.GetTickerTitle(i) + "...") ).x;
				tickerDescriptionPixelWidthArray[i] = (int)tickerTextGUIStyle.CalcSize( new GUIContent(WebView.GetTickerDescription(i)) ).x;
			}
		}
	}

	/// <summary>
	/// Counts the prompts still relevant, rolls one at random, then walks the same conditions in
	/// the same order, decrementing the roll until it reaches zero; if nothing is left to buy, no
	/// prompt is shown.
	/// </summary>
	public virtual void ShowRandomStorePrompt()
	{
		bool locked = true;
		int numPromptsToShow = 0;
		// just increment a count each time not unlocked or purchased
		// then do a bunch of if--else until you get to the selected one
		// yay!
		if ( DPGame.status.allLevelsUnlocked == false )
			numPromptsToShow++;
		
		if ( DPGame.status.inGameEditorUnlocked == false )
			numPromptsToShow++;
		
		if ( DPGame.status.characterStatusArray[6].locked == locked )
			numPromptsToShow++;

		// Scaling by 0.999 keeps the roll below numPromptsToShow. Example with all three counted:
		// 0.7 times 3 is 2.1, floored to 2; the levels check and the editor check each decrement
		// it, so the third prompt is shown.
		int roll = (int)Math.Floor( UnityEngine.Random.Range( 0f, 0.999f ) * numPromptsToShow );
		if ( DPGame.status.allLevelsUnlocked == false )
		{
			if (roll == 0)
			{
				Debug.Log( "Showing Purchase all levels prompt" );
				selectedStoreItemIndex = 2;
				WebView.showRandomPurchasePromptUnlockAllLevels();
				return;
			}
			else
			{
				roll--;
			}
		}
		
		if ( DPGame.status.inGameEditorUnlocked == false )
		{
			if (roll == 0)
			{
				Debug.Log( "Showing Purchase editor prompt" );
				selectedStoreItemIndex = 3;
				WebView.showRandomPurchasePromptUnlockEditor();
				return;
			}
			else
			{
				roll--;
			}
		}
		
		// No roll check is needed here, because reaching this point with the condition true means
		// every earlier counted prompt was skipped and roll is zero.
		if ( DPGame.status.characterStatusArray[6].locked == locked )
		{
			Debug.Log( "Showing Purchase Tyreke" );
			selectedStoreItemIndex = 1;
			WebView.showRandomPurchasePromptUnlockTyreke();
			return;
		}
	}

	/// <summary>
	/// Clears the state stack and pushes MainMenu before switching to Store, so MainMenu is the
	/// only state this call pushes.
	/// </summary>
	public virtual void randomPurchasePromptCallback()
	{
		frontEndStateStack.Clear();
		PushFrontEndState( FrontEndStateEnum.MainMenu );
		SetFrontEndState( FrontEndStateEnum.Store );
	}

	public virtual void OnAndroidPurchaseSupportEvent(bool enable)
	{
		canMakePayments = enable;
		// The PlayerPrefs flag limits the restore request to the first time billing is reported
		// available; it is written right after the request, so later calls skip the restore
		// whatever its result.
		int itemsPurchased = PlayerPrefs.GetInt("HasRestoredPurchases", 0);
		if (enable && itemsPurchased == 0)
		{
			IABAndroid.restoreTransactions();
			PlayerPrefs.SetInt("HasRestoredPurchases", 1);
		}
	}

	public virtual void OnAndroidPurchaseSuccessful(string productId)
	{
		asObjectToBuyDescription item = null;
		for (int i = 0; i < appStoreObjectsArray.length; i++)
		{
			item = appStoreObjectsArray[i] as asObjectToBuyDescription;
			// A product ID matches either the SD or the HD store ID; only the first match is
			// marked, and an unknown ID changes nothing.
			if (productId == item._appStoreIdSD || productId == item._appStoreIdHD)
			{
				item._purchased = true;
				storeState = StoreStateEnum.Successful;
				OnStoreUpdated();
				break;
			}
		}
	}

}
