/*
 * Draws and drives every front-end screen and in-game overlay as one immediate-mode state machine
 * keyed on frontEndState. Each GUI call draws the current screen from named rectangles in
 * uiComponentHash and handles its buttons and the back and menu keys in the same pass. Screens
 * move on through SetFrontEndState, and sub-screens return to whoever opened them through
 * PushFrontEndState and PopFrontEndState. Play states watch ScoreKeeper and the basketball to spot
 * a finished shot, then save progress through DPGame, send results to the online peer, or show the
 * start and results panels. Scroll offsets, the shot-over delay and the perfect-ball state are
 * fields, so they carry across calls and across states.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;
public partial class FrontEnd : MonoBehaviour
{
	//
	//OnGui
	//
	public virtual void OnGUI()
	{
		// Until started is set, nothing is drawn and no input is read. The locals declared below
		// are shared scratch. Each case reuses them for whatever rectangle, player or text it
		// needs at that moment, so a value left by one case means nothing to another.
		if (!started) return;
		// i is the common loop index for the world, level, character, ball and score-ball loops.
		// Each loop sets it before using it, so no loop depends on a value left by an earlier one.
		int i = 0;
		string tickerUrl;
		Player player;
		UIComponent uiComponent;
		UIComponent uiComponent2;
		UIComponent uiComponent3;
		UIComponent uiComponent4;
		UIComponent uiComponent7;
		Vector2 digitSize;
		UIComponent uiComponent8;
		Vector2 digitTextSize;
		UIComponent uiComponent9;
		Player player1;
		Vector2 ball1Position;
		Vector2 ball2Position;
		UIComponent buttonPart;
		UIComponent buttonRow1Col1;
		UIComponent buttonRow1Col2;
		UIComponent buttonRow2Col1;
		UIComponent buttonRow1Col6;
		UIComponent textureRow1Col1;
		float widthDif;
		float heightDif;
		float widthDifLower;
		float heightDifLower;
		int row;
		int column;
		Rect levelButtonRect;
		Rect levelTextureRect;
		// rowCounter and columnCounter walk the 5 × 3 level grid so that page can move up once
		// every 15 buttons. Both are reset to zero at the start of each grid case.
		int rowCounter = 0;
		int columnCounter = 0;
		// ballLit is rewritten for each of a level's three target balls. unlocksNextWorld is
		// decided again each time a standard level's first target is passed, so neither keeps a
		// value from an earlier level.
		var ballLit = false;
		var unlocksNextWorld = false;
		UIComponent ballButton1;
		float ballPageWidth;
		Rect buttonRect;
		UIComponent ballAndPlayerLabel;
		AchievementNotification achievementNotification;
		AchievementInfo achievementInfo;
		AchievementInfo candidateInfo;
		AchievementNotification postedNotification;
		AchievementInfo postedInfo;
		string tweet;
		DescriptionLine descriptionLine;
		string linkDescription;
		string imageLink;
		string caption;
		string link;
		HorseStateEnum horseState;
		ShotStateEnum remoteShotState;
		HorseShotResults horseShotResults;
		ShotResults shotResults;
		string profileCheckUrl;
		WebLinkData webLinkData;
		string loginUrl;
		// The counter only runs down, once per GUI call. The share buttons refuse a new post while
		// it is above zero, so one tap cannot queue two posts.
		if (facebookCooldown >= 0f)
		{
			facebookCooldown -= Time.deltaTime;
		}
		// Each state either returns or breaks. Any code placed after the switch runs only for the
		// states that break.
		switch (frontEndState)
		{
			// The loading label is the only thing drawn, and the case returns at once. No other
			// screen logic, window or button runs while loading.
			case FrontEndStateEnum.Loading:
				// The smallest resolution gets the small text style so the label fits its
				// rectangle.
				if (DPGame.GetCurrentResolution() == ResolutionsEnum.e480x320)
				{
					// The box is 100 wide and is centred by taking half of that off the screen
					// centre. It starts 10 pixels above the vertical centre. On a 480 × 320 screen
					// it is (190, 150, 100, 80).
					GUI.Label(new Rect((screenSize.x/2) - 50, (screenSize.y/2) - 10, 100, 80), "Loading...", textGUIStyleSmall);
                    return;
				}
                GUI.Label(new Rect((screenSize.x/2) - 50, (screenSize.y/2) - 10, 100, 80), "Loading...", textGUIStyle);
			    return;
			// The first splash screen draws nothing and reacts to no input in this method.
			case FrontEndStateEnum.SplashScreen1:
			    return;
			case FrontEndStateEnum.SplashScreen2:
				// The whole-screen button uses splashScreen2GUIStyle, so the splash picture is the
				// button's own background and no separate texture is drawn. A tap anywhere counts.
				uiComponent = uiComponentHash["FullScreenButton"] as UIComponent;
				// The screen leaves on a tap, or by itself once the timer passes three seconds.
				// The timer is reset first so it starts from zero the next time the state is
				// entered.
				if (GUI.Button(uiComponent.rect, string.Empty, splashScreen2GUIStyle) || splashScreenTimer > 3f)
				{
					splashScreenTimer = 0;
					if (Application.platform == RuntimePlatform.Android)
					{
						SetFrontEndState(FrontEndStateEnum.TitleScreen);
					}
					else
					{
						SetFrontEndState(FrontEndStateEnum.TitleScreen);
					}
				}
			    return;
			case FrontEndStateEnum.TitleScreen:
				// Until titleScreenStartButtonEnabled is true, neither the start button nor the
				// key shortcuts exist, so the title cannot be skipped before it is ready.
				if (titleScreenStartButtonEnabled)
				{
					uiComponent = uiComponentHash["TitleScreenStartButton"] as UIComponent;
					uiComponent3 = uiComponentHash["TitleScreenStartButtonTexture"] as UIComponent;
					// The start image is drawn in its own rectangle, and a transparent button sits
					// on a separate hit rectangle. Most screens below use this same pattern. The
					// picture and the clickable area are two named rectangles that may differ in
					// size, so moving one does not move the other.
					GUI.DrawTexture(uiComponent3.rect, frontEndStartButtonTexture);
					// The back and menu keys act as the start button, so hardware-key devices can
					// leave the title screen.
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle) || IsBackDown() || IsMenuDown())
					{
						SetFrontEndState(FrontEndStateEnum.MainMenu);
						// The platform sign-in is asked for as the player leaves the title, so it
						// has had time to finish before the two-player button checks it.
						GameCenterBinding.authenticateLocalPlayer();
					}
				}
			    return;
			case FrontEndStateEnum.MainMenu:
				// Only the main menu checks for a missing background texture before drawing it.
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				if (frontEndBackgroundTexture != null)
				{
					GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				}
				uiComponent = uiComponentHash["MainMenuNumberOfPlayersLabel"] as UIComponent;
				// The label has no text. numberOfPlayersLabelGUIStyle supplies the header image,
				// so changing the header means changing the style, not this call.
				GUI.Label(uiComponent.rect, string.Empty, numberOfPlayersLabelGUIStyle);
				uiComponent = uiComponentHash["MainMenuSinglePlayerButton"] as UIComponent;
				uiComponent3 = uiComponentHash["MainMenuSinglePlayerButtonTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent3.rect, singlePlayerButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					// Mode 1 is the single-player value of gameMode. The two-player paths below
					// use 2 and 4.
					gameMode = (int)GameModeEnum.SinglePlayer;
					// The mode fields are all set before the state change. They therefore already
					// hold their new values on the first call that draws world select.
					numberOfPlayers = 1;
					levelSelectMode = LevelSelectModeEnum.Game;
					world = 0;
					// Every route into world select resets the world, level, page and both scroll
					// offsets. Without this, a stale offset from an earlier screen would draw the
					// carousel part-way scrolled.
					SetLevel(0);
					levelPage = 0;
					horizScrollOffset = 0;
					desiredHorizScrollOffset = 0;
					// MainMenu is pushed before switching, so the back button on world select pops
					// straight back here.
					PushFrontEndState(FrontEndStateEnum.MainMenu);
					SetFrontEndState(FrontEndStateEnum.WorldSelect);
					
				}
				// The lite build shows a locked two-player button with no click handler. Its buy
				// button opens the store page in place of a mode choice.
				if (DPGame.isLiteVersion)
				{
					uiComponent = uiComponentHash["MainMenuMultiplayerButton"] as UIComponent;
					uiComponent3 = uiComponentHash["MainMenuMultiplayerButtonTexture"] as UIComponent;
					GUI.DrawTexture(uiComponent3.rect, twoPlayerButtonLockedTexture);
					uiComponent = uiComponentHash["MainMenuBuyButton"] as UIComponent;
					uiComponent3 = uiComponentHash["MainMenuBuyButtonTexture"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, purchaseFullVersionButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						// The lite buy button only opens the page held in DPGame.iTunesURL in the
						// device browser. No state changes and no click sound plays.
						Application.OpenURL(DPGame.iTunesURL);
					}
				}
				else
				{
					uiComponent = uiComponentHash["MainMenuMultiplayerButton"] as UIComponent;
					uiComponent3 = uiComponentHash["MainMenuMultiplayerButtonTexture"] as UIComponent;
					GUI.DrawTexture(uiComponent3.rect, twoPlayerButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						PlayAudioClip(buttonPressClip);
						// The player count is set before either branch, so both the online path
						// and the local path carry two players.
						numberOfPlayers = 2;
						PushFrontEndState(FrontEndStateEnum.MainMenu);
						// Online play is offered only when the platform service exists and the
						// player is signed in. Otherwise the two-player button goes straight to
						// local pass-and-play, with gameMode 2 and world select.
						if (GameCenterBinding.isGameCenterAvailable() && GameCenterBinding.isPlayerAuthenticated())
						{
							// With the service ready, the choice between local hand-off and online
							// play is made on the next screen. World, level and scroll are reset
							// there and not here.
							SetFrontEndState(FrontEndStateEnum.MultiplayerTypeSelect);
						}
						else
						{
							gameMode = (int)GameModeEnum.Multiplayer;
							levelSelectMode = LevelSelectModeEnum.Game;
							world = 0;
							SetLevel(0);
							levelPage = 0;
							horizScrollOffset = 0;
							desiredHorizScrollOffset = 0;
							SetFrontEndState(FrontEndStateEnum.WorldSelect);
						}
					}
				}
				
				// The ticker button uses the same MainMenuTickerWindow rectangle as the ticker
				// window drawn below. A tap on the ticker area opens the link of the item being
				// shown.
				uiComponent = uiComponentHash["MainMenuTickerWindow"] as UIComponent;
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					// currentTickerNewsItemIndex picks which news item's link is fetched, so the
					// link follows whichever item the ticker is showing at the moment of the tap.
					tickerUrl = WebView.GetTickerURL(currentTickerNewsItemIndex);
					// An empty URL means the current ticker item has no link, so the tap does
					// nothing.
					if (tickerUrl != string.Empty)
					{
						Debug.Log("Launching URL:" + tickerUrl);
						Application.OpenURL(tickerUrl);
					}
				}
				
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				// GUI.Window ids must be unique within a frame. The toolbar always uses 0, the
				// ticker and info windows 1, and the pause window 2.
				GUI.Window(0, uiComponent8.rect, DoMainMenuToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				uiComponent8 = uiComponentHash["MainMenuTickerWindow"] as UIComponent;
				// The ticker window uses the toolbar's style. Each GUI.Window call takes a
				// callback that draws that window's contents inside the given rectangle.
				GUI.Window(1, uiComponent8.rect, DoMainMenuTickerWindow, string.Empty, toolbarWindowGUIStyle);
				// The popup timer eases toward onlinePopupTime while the popup is shown and back
				// toward 0 while it is hidden. It is clamped at both ends so the slide never
				// overshoots.
				if (onlinePopupShowing && onlinePopupTimer < onlinePopupTime)
				{
					onlinePopupTimer = Math.Min(onlinePopupTimer + Time.deltaTime, onlinePopupTime);
				}
				else if (!onlinePopupShowing && onlinePopupTimer > 0)
				{
					onlinePopupTimer = Math.Max(onlinePopupTimer - Time.deltaTime, 0);
				}
				// With the timer at 0 the popup is not drawn at all, so its buttons cannot be hit
				// while it is fully hidden.
				if (onlinePopupTimer > 0)
				{
					uiComponent8 = uiComponentHash["OnlinePopupWindow"] as UIComponent;
					// The panel slides up from below its resting rectangle. The offset is height ×
					// (1 − t/T). For example, at half of onlinePopupTime a 100-pixel panel sits 50
					// pixels lower, and at the full time it rests in place.
					var y = uiComponent8.rect.y + (uiComponent8.rect.height*(1f - (onlinePopupTimer/onlinePopupTime)));
					GUI.DrawTexture(new Rect(uiComponent8.rect.x, y, uiComponent8.rect.width, uiComponent8.rect.height), onlinePopupBackgroundTexture);
					// The buttons appear in turns as the panel rises: one at 25% of the slide, one
					// at 66% and one at 100%. A button is never clickable before its part of the
					// panel is on screen.
					if ((onlinePopupTimer/onlinePopupTime) >= 1.0f)
					{
						// Here the hit area and the image share one named rectangle, unlike most
						// buttons in this method, so the picture is exactly the tappable area.
						uiComponent = uiComponentHash["OnlinePopupFacebookButton"] as UIComponent;
						uiComponent7 = uiComponentHash["OnlinePopupFacebookButton"] as UIComponent;
						GUI.DrawTexture(uiComponent7.rect, facebookButtonTexture);
						// Each social button opens a fixed page in the device browser through
						// Application.OpenURL. No state changes and no click sound plays, and the
						// popup stays open.
						if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
						{
							Application.OpenURL("http://m.facebook.com/BriteTra");
						}
					}
					if ((onlinePopupTimer/onlinePopupTime) >= 0.66f)
					{
						uiComponent = uiComponentHash["OnlinePopupTwitterButton"] as UIComponent;
						uiComponent7 = uiComponentHash["OnlinePopupTwitterButton"] as UIComponent;
						GUI.DrawTexture(uiComponent7.rect, twitterButtonTexture);
						if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
						{
							Application.OpenURL("http://www.twitter.com/britetra");
						}
					}
					if ((onlinePopupTimer/onlinePopupTime) >= 0.25f)
					{
						uiComponent = uiComponentHash["OnlinePopupYouTubeButton"] as UIComponent;
						uiComponent7 = uiComponentHash["OnlinePopupYouTubeButton"] as UIComponent;
						GUI.DrawTexture(uiComponent7.rect, youTubeButtonTexture);
						if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
						{
							Application.OpenURL("http://m.youtube.com/#/samplechannel");
						}
					}
				}
				break;
			case FrontEndStateEnum.InfoState:
				// The info screen stacks the background, a panel and the credits header. It then
				// hands the text to DoInfoWindow and the back button to the toolbar window.
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				
				uiComponent = uiComponentHash["SinglePlayerStartWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, backgroundPanelTexture);

				uiComponent = uiComponentHash["InfoHeaderLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, creditsHeaderTexture);
				
				uiComponent8 = uiComponentHash["InfoWindow"] as UIComponent;
				// Using transparentGUIStyle as the window style means only what DoInfoWindow draws
				// shows over the panel. The window has no frame of its own.
				GUI.Window(1, uiComponent8.rect, DoInfoWindow, string.Empty, transparentGUIStyle);
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoBackToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				break;
			case FrontEndStateEnum.Leaderboards:
				// Leaderboards is a single labelled default-style button covering the screen. Any
				// tap sets MainMenu directly, without popping the stack.
				uiComponent = uiComponentHash["FullScreenButton"] as UIComponent;
				if (GUI.Button(uiComponent.rect, "Leaderboards(TBD)"))
				{
					SetFrontEndState(FrontEndStateEnum.MainMenu);
				}
				break;
			case FrontEndStateEnum.Store:
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				// description is reused for each of the four slots in turn and then for the
				// selected item. It always holds the slot being handled at that point in the code.
				asObjectToBuyDescription description = null;
				uiComponent = uiComponentHash["StoreHeaderComponent"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, storeHeaderTexture);
				uiComponent = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, toolbarTexture);
				uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
				// digitSize and digitTextSize are the character cell sizes given to
				// Hud.DrawHudString for the price strings. They are read from the FontDigit and
				// FontDigitText rectangles, so resizing those changes every price.
				digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
				uiComponent8 = uiComponentHash["FontDigitText"] as UIComponent;
				digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
				// -1 means nothing is selected yet. The store always opens with the first item
				// highlighted, so the purchase logic below always has a valid index.
				if (selectedStoreItemIndex == -1)
				{
					selectedStoreItemIndex = 0;
				}
				// The store has four fixed slots, 0 to 3. Slots 0 and 1 are the characters at
				// indexes 5 and 6 of the character button arrays, which is why the character
				// screen maps a locked character i to store item i − 5.
				description = appStoreObjectsArray[0] as asObjectToBuyDescription;
				// Each of the four slots runs the same steps in order. It draws the highlight if
				// selected, then the background and picture, then the price when not owned and the
				// description when selected, and last the invisible button.
				uiComponent = uiComponentHash["StoreButtonComponent1"] as UIComponent;
				uiComponent3 = uiComponentHash["StoreButtonTextureComponent1"] as UIComponent;
				if (selectedStoreItemIndex == 0)
				{
					// The highlight is drawn first, under the background and picture in the same
					// rectangle. Only the parts those two leave uncovered show.
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterSelectTexture);
				}
				// A bought item is drawn in colour with no price. An unbought one is drawn greyed
				// out with its price under the button.
				if (description._purchased)
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterBackgroundTexture);
					GUI.DrawTexture(uiComponent3.rect, charButtonTextureArray[5]);
				}
				else
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterGrayBackgroundTexture);
					GUI.DrawTexture(uiComponent3.rect, charButtonLockedTextureArray[5]);
					uiComponent8 = uiComponentHash["StorePriceComponent1"] as UIComponent;
					// The price reads "$" followed by description._price, centred on the top-left
					// point of the slot's price rectangle.
					Hud.DrawHudString("$" + description._price, new Vector2(uiComponent8.rect.x, uiComponent8.rect.y), digitSize, digitTextSize, fontTextureArray, HudStringJustificationEnum.Centered, false, true);
				}
				if (selectedStoreItemIndex == 0)
				{
					uiComponent3 = uiComponentHash["StoreDescriptionTextureComponent"] as UIComponent;
					GUI.DrawTexture(uiComponent3.rect, storeDescriptionTextureArray[0]);
				}
				// Item buttons react only while browsing. During confirm, pending or result
				// messages the selection cannot change under the dialog.
				if (storeState == StoreStateEnum.Browse)
				{
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						selectedStoreItemIndex = 0;
					}
				}
				// Slot 1 shows the character at index 6 of the character texture arrays.
				description = appStoreObjectsArray[1] as asObjectToBuyDescription;
				uiComponent = uiComponentHash["StoreButtonComponent2"] as UIComponent;
				uiComponent3 = uiComponentHash["StoreButtonTextureComponent2"] as UIComponent;
				if (selectedStoreItemIndex == 1)
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterSelectTexture);
				}
				if (description._purchased)
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterBackgroundTexture);
					GUI.DrawTexture(uiComponent3.rect, charButtonTextureArray[6]);
				}
				else
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterGrayBackgroundTexture);
					GUI.DrawTexture(uiComponent3.rect, charButtonLockedTextureArray[6]);
					uiComponent8 = uiComponentHash["StorePriceComponent2"] as UIComponent;
					Hud.DrawHudString("$" + description._price, new Vector2(uiComponent8.rect.x, uiComponent8.rect.y), digitSize, digitTextSize, fontTextureArray, HudStringJustificationEnum.Centered, false, true);
				}
				if (selectedStoreItemIndex == 1)
				{
					uiComponent3 = uiComponentHash["StoreDescriptionTextureComponent"] as UIComponent;
					GUI.DrawTexture(uiComponent3.rect, storeDescriptionTextureArray[1]);
				}
				if (storeState == StoreStateEnum.Browse)
				{
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						selectedStoreItemIndex = 1;
					}
				}
				// Slots 2 and 3 are not characters. They use the fixed level-pack and editor
				// pictures in place of the character arrays.
				description = appStoreObjectsArray[2] as asObjectToBuyDescription;
				uiComponent = uiComponentHash["StoreButtonComponent3"] as UIComponent;
				uiComponent3 = uiComponentHash["StoreButtonTextureComponent3"] as UIComponent;
				if (selectedStoreItemIndex == 2)
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterSelectTexture);
				}
				if (description._purchased)
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterBackgroundTexture);
					GUI.DrawTexture(uiComponent3.rect, storeLevelsTexture);
				}
				else
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterGrayBackgroundTexture);
					GUI.DrawTexture(uiComponent3.rect, storeLevelsLockedTexture);
					uiComponent8 = uiComponentHash["StorePriceComponent3"] as UIComponent;
					Hud.DrawHudString("$" + description._price, new Vector2(uiComponent8.rect.x, uiComponent8.rect.y), digitSize, digitTextSize, fontTextureArray, HudStringJustificationEnum.Centered, false, true);
				}
				if (selectedStoreItemIndex == 2)
				{
					uiComponent3 = uiComponentHash["StoreDescriptionTextureComponent"] as UIComponent;
					GUI.DrawTexture(uiComponent3.rect, storeDescriptionTextureArray[2]);
				}
				if (storeState == StoreStateEnum.Browse)
				{
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						selectedStoreItemIndex = 2;
					}
				}
				description = appStoreObjectsArray[3] as asObjectToBuyDescription;
				uiComponent = uiComponentHash["StoreButtonComponent4"] as UIComponent;
				uiComponent3 = uiComponentHash["StoreButtonTextureComponent4"] as UIComponent;
				if (selectedStoreItemIndex == 3)
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterSelectTexture);
				}
				if (description._purchased)
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterBackgroundTexture);
					GUI.DrawTexture(uiComponent3.rect, storeEditorTexture);
				}
				else
				{
					GUI.DrawTexture(uiComponent3.rect, ballAndCharacterGrayBackgroundTexture);
					GUI.DrawTexture(uiComponent3.rect, storeEditorLockedTexture);
					uiComponent8 = uiComponentHash["StorePriceComponent4"] as UIComponent;
					Hud.DrawHudString("$" + description._price, new Vector2(uiComponent8.rect.x, uiComponent8.rect.y), digitSize, digitTextSize, fontTextureArray, HudStringJustificationEnum.Centered, false, true);
				}
				if (selectedStoreItemIndex == 3)
				{
					uiComponent3 = uiComponentHash["StoreDescriptionTextureComponent"] as UIComponent;
					GUI.DrawTexture(uiComponent3.rect, storeDescriptionTextureArray[3]);
				}
				if (storeState == StoreStateEnum.Browse)
				{
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						selectedStoreItemIndex = 3;
					}
				}
				// The value is read once, so a state change made by a button in this frame is
				// first drawn on the next frame.
				StoreStateEnum state = storeState;
				if (state == StoreStateEnum.Browse)
				{
					if (selectedStoreItemIndex > -1)
					{
						// selectedStoreItemIndex is 0 to 3 here, because the -1 default was
						// already replaced with 0 earlier in this case.
						description = appStoreObjectsArray[selectedStoreItemIndex] as asObjectToBuyDescription;
						// The purchase button is hidden for an item that is already owned. An item
						// can therefore only be bought from the Browse state, and only when it is
						// not yet purchased.
						if (!description._purchased)
						{
							uiComponent8 = uiComponentHash["ToolbarStorePurchaseButton"] as UIComponent;
							uiComponent9 = uiComponentHash["ToolbarStorePurchaseButtonTexture"] as UIComponent;
							GUI.DrawTexture(uiComponent9.rect, storePurchaseButtonTexture);
							if (GUI.Button(uiComponent8.rect, string.Empty, transparentGUIStyle))
							{
								PlayAudioClip(buttonPressClip);
								storeState = StoreStateEnum.Confirm;
							}
						}
					}
				}
				else if (state == StoreStateEnum.Confirm)
				{
					uiComponent9 = uiComponentHash["StoreMessageComponent"] as UIComponent;
					GUI.DrawTexture(uiComponent9.rect, storeConfirmMessageTexture);
					uiComponent8 = uiComponentHash["ToolbarStoreYesButton"] as UIComponent;
					uiComponent9 = uiComponentHash["ToolbarStoreYesButtonTexture"] as UIComponent;
					GUI.DrawTexture(uiComponent9.rect, storeYesButtonTexture);
					if (GUI.Button(uiComponent8.rect, string.Empty, transparentGUIStyle))
					{
						// The description is read again at the moment of the tap, so the product
						// sent is the item selected now, not one captured earlier in the call.
						description = appStoreObjectsArray[selectedStoreItemIndex] as asObjectToBuyDescription;
						PlayAudioClip(buttonPressClip);
						var purchaseRequested = false;
						Debug.Log("==***== IABAndroid.purchaseProduct(" + description._appStoreIdSD + ")");
						// When payments are disabled the request is never sent and the store goes
						// straight to Failed. Otherwise it waits in Pending for the billing
						// callback to move it on.
						if (canMakePayments)
						{
							// The product id given to IABAndroid.purchaseProduct is the item's
							// _appStoreIdSD value.
							IABAndroid.purchaseProduct(description._appStoreIdSD);
							// Pending has no branch below. While a purchase waits, no message or
							// dialog button is drawn, and the item buttons do not react because
							// the state is not Browse. Only the back button works.
							storeState = StoreStateEnum.Pending;
							purchaseRequested = true;
						}
						if (!purchaseRequested)
						{
							storeState = StoreStateEnum.Failed;
						}
					}
					uiComponent8 = uiComponentHash["ToolbarStoreNoButton"] as UIComponent;
					uiComponent9 = uiComponentHash["ToolbarStoreNoButtonTexture"] as UIComponent;
					GUI.DrawTexture(uiComponent9.rect, storeNoButtonTexture);
					// Back cancels the confirmation as No does. In the Failed state only the
					// on-screen button returns to browsing.
					if (GUI.Button(uiComponent8.rect, string.Empty, transparentGUIStyle) || IsBackDown())
					{
						// No returns to Browse without sending anything. The selection stays as it
						// was, so pressing purchase again asks about the same item.
						storeState = StoreStateEnum.Browse;
					}
				}
				else if (state == StoreStateEnum.Failed)
				{
					uiComponent9 = uiComponentHash["StoreMessageComponent"] as UIComponent;
					GUI.DrawTexture(uiComponent9.rect, storeFailedMessageTexture);
					uiComponent8 = uiComponentHash["ToolbarStoreContinueButton"] as UIComponent;
					uiComponent9 = uiComponentHash["ToolbarStoreContinueButtonTexture"] as UIComponent;
					GUI.DrawTexture(uiComponent9.rect, storeContinueButtonTexture);
					if (GUI.Button(uiComponent8.rect, string.Empty, transparentGUIStyle))
					{
						storeState = StoreStateEnum.Browse;
					}
				}
				else if (state == StoreStateEnum.Successful)
				{
					uiComponent9 = uiComponentHash["StoreMessageComponent"] as UIComponent;
					GUI.DrawTexture(uiComponent9.rect, storeSuccessfulMessageTexture);
					uiComponent8 = uiComponentHash["ToolbarStoreContinueButton"] as UIComponent;
					uiComponent9 = uiComponentHash["ToolbarStoreContinueButtonTexture"] as UIComponent;
					GUI.DrawTexture(uiComponent9.rect, storeContinueButtonTexture);
					if (GUI.Button(uiComponent8.rect, string.Empty, transparentGUIStyle) || IsBackDown())
					{
						storeState = StoreStateEnum.Browse;
					}
				}
				// The back button is drawn after every sub-state's dialog, so its picture lies on
				// top of them.
				uiComponent8 = uiComponentHash["StoreBackButton"] as UIComponent;
				GUI.DrawTexture(uiComponent8.rect, backButtonTexture);
				// The back button works in every store sub-state, including Pending. Leaving the
				// screen does not cancel a purchase already sent.
				if (GUI.Button(uiComponent8.rect, string.Empty, transparentGUIStyle) || IsBackDown() || IsMenuDown())
				{
					PlayAudioClip(buttonPressClip);
					// The store returns to whichever state was pushed before it opened. When
					// opened from the character screen, that is the pause screen.
					SetFrontEndState(PopFrontEndState());
				}
				break;
			case FrontEndStateEnum.HelpState:
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				// Help draws the background on each call before the page, so the page texture sits
				// over it.
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				// Help pages are loaded on demand, one at a time, and released when the page
				// changes. This keeps only one full-screen texture in memory.
				if (helpScreenTextureArray[currentHelpScreenIndex] == null)
				{
					Debug.Log("Loading Help Screen");
					// The resource name has a single digit after "0". Index 0 loads page "..._01",
					// and the scheme works only for up to nine pages.
					helpScreenTextureArray[currentHelpScreenIndex] = Resources.Load("Tutorial/DP_ui_tut_screen_0" + (currentHelpScreenIndex + 1)) as Texture;
				}
				uiComponent = uiComponentHash["FullScreenButton"] as UIComponent;
				// The full-screen button also covers the continue image. A tap anywhere moves to
				// the next page.
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					// The reference is cleared before collection so the texture of the page being
					// left can be freed before the next page loads.
					helpScreenTextureArray[currentHelpScreenIndex] = null;
					ForceGarbageCollection();
					// A tap moves to the next page. A tap on the last page resets the index and
					// returns to the state that opened help.
					if (currentHelpScreenIndex < helpScreenTextureArray.Length - 1)
					{
						currentHelpScreenIndex++;
					}
					else
					{
						currentHelpScreenIndex = 0;
						SetFrontEndState(PopFrontEndState());
					}
				}
				// Menu leaves help from any page and puts the index back to 0, so the next visit
				// starts on the first page.
				if (IsMenuDown())
				{
					PlayAudioClip(buttonPressClip);
					helpScreenTextureArray[currentHelpScreenIndex] = null;
					ForceGarbageCollection();
					currentHelpScreenIndex = 0;
					SetFrontEndState(PopFrontEndState());
				}
				if (IsBackDown())
				{
					PlayAudioClip(buttonPressClip);
					helpScreenTextureArray[currentHelpScreenIndex] = null;
					ForceGarbageCollection();
					// Back steps one page back. On the first page it leaves help, the same as menu
					// does.
					if (currentHelpScreenIndex > 0)
					{
						currentHelpScreenIndex--;
					} else {
						currentHelpScreenIndex = 0;
						SetFrontEndState(PopFrontEndState());
					}
				}
				uiComponent2 = uiComponentHash["HelpScreen"] as UIComponent;
				// Drawing happens after input handling. If a tap just released the texture, that
				// frame draws a null texture once before the reload on the next frame.
				GUI.DrawTexture(uiComponent2.rect, helpScreenTextureArray[currentHelpScreenIndex]);
				uiComponent = uiComponentHash["HelpScreenContinueButton"] as UIComponent;
				// Only the continue button's image is drawn here. Pressing it is the full-screen
				// button handled earlier in the case.
				GUI.DrawTexture(uiComponent.rect, continueButtonTexture);
				break;
			case FrontEndStateEnum.CharacterAndBallHelpState:
				// These character and ball help pages load by an explicit per-index name. Indexes
				// 0 to 5 are the only ones with a name.
				if (characterAndBallHelpScreenTextureArray[currentHelpScreenIndex] == null)
				{
					// Each page's texture is loaded once on arrival and stays cached in its slot
					// until a page change clears it.
					Debug.Log("Loading Help Screen");
					String helpScreenResourceString = "";
					switch(currentHelpScreenIndex)
					{
					case 0:
						helpScreenResourceString = "DP_ui_help_screen_sam";
						break;
					case 1:
						helpScreenResourceString = "DP_ui_help_screen_max";
						break;
					case 2:
						helpScreenResourceString = "DP_ui_help_screen_lee&kai";
						break;
					case 3:
						helpScreenResourceString = "DP_ui_help_screen_jon";
						break;
					case 4:
						helpScreenResourceString = "DP_ui_help_screen_panda";
						break;
					case 5:
						helpScreenResourceString = "DP_ui_help_screen_rob";
						break;
					}
					characterAndBallHelpScreenTextureArray[currentHelpScreenIndex] = Resources.Load("Tutorial/" + helpScreenResourceString) as Texture;
				}
				uiComponent = uiComponentHash["FullScreenButton"] as UIComponent;
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);

					characterAndBallHelpScreenTextureArray[currentHelpScreenIndex] = null;
					ForceGarbageCollection();
					// The number of pages is the array's length. The last index in the array is
					// the last page shown before help closes.
					if (currentHelpScreenIndex < characterAndBallHelpScreenTextureArray.Length - 1)
					{
						currentHelpScreenIndex++;
					}
					else
					{
						currentHelpScreenIndex = 0;
						SetFrontEndState(PopFrontEndState());
					}
				}
				// Back steps to the previous page, or leaves help when already on the first page.
				if (IsBackDown())
				{
					PlayAudioClip(buttonPressClip);
					characterAndBallHelpScreenTextureArray[currentHelpScreenIndex] = null;
					ForceGarbageCollection();
					if (currentHelpScreenIndex > 0)
					{
						currentHelpScreenIndex--;
					} else {
						currentHelpScreenIndex = 0;
						SetFrontEndState(PopFrontEndState());
					}
				}
				if (IsMenuDown())
				{
					PlayAudioClip(buttonPressClip);
					characterAndBallHelpScreenTextureArray[currentHelpScreenIndex] = null;
					ForceGarbageCollection();
					currentHelpScreenIndex = 0;
					SetFrontEndState(PopFrontEndState());
				}
				// The bound check guards the draw in case the index was moved past the array this
				// frame.
				if (currentHelpScreenIndex < characterAndBallHelpScreenTextureArray.Length)
				{
					uiComponent2 = uiComponentHash["HelpScreen"] as UIComponent;
					// Each call draws the cached texture of the page now current.
					GUI.DrawTexture(uiComponent2.rect, characterAndBallHelpScreenTextureArray[currentHelpScreenIndex]);
				}
				uiComponent = uiComponentHash["HelpScreenContinueButton"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, continueButtonTexture);
				// In online games the help screen closes by itself when the local player's turn
				// time runs out, so the turn is not lost sitting on a help page.
				if(ScoreKeeper.gameMode == GameModeEnum.OnlineMultiplayer || ScoreKeeper.gameMode == GameModeEnum.OnlineHorse)
				{
					if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
					{
						if(Time.realtimeSinceStartup - DPGame.onlineTurnStartTime > DPGame.onlineMaxTurnTime)
						{
							currentHelpScreenIndex = 0;
							SetFrontEndState(PopFrontEndState());
						}
					}
				}
				break;
			case FrontEndStateEnum.TutorialState:
				// Tutorial pages come from the current level's list of help indexes, not from a
				// running page number. currentTutorialScreenIndex walks that list.
				int index = DPGame.info.worldInfoArray[world].levelInfoArray[level].helpScreenIndexArray[currentTutorialScreenIndex];
				// The cache is shared with HelpState. It is indexed by the help index from the
				// level's list, not by the tutorial position.
				if (helpScreenTextureArray[index] == null)
				{
					Debug.Log("Loading Help Screen");
					helpScreenTextureArray[index] = Resources.Load("Tutorial/DP_ui_tut_screen_0" + (index + 1)) as Texture;
				}
				uiComponent = uiComponentHash["FullScreenButton"] as UIComponent;
				// This button uses the default skin, but it is drawn before the help page, which
				// then covers it.
				if (GUI.Button(uiComponent.rect, string.Empty))
				{
					PlayAudioClip(buttonPressClip);
					helpScreenTextureArray[index] = null;
					ForceGarbageCollection();
					// The tutorial ends after the last entry in the level's help list. With a list
					// of two entries, the first tap shows the second page and the second tap
					// returns to play.
					if (currentTutorialScreenIndex < DPGame.info.worldInfoArray[world].levelInfoArray[level].helpScreenIndexArray.Length - 1)
					{
						currentTutorialScreenIndex++;
					}
					else
					{
						currentTutorialScreenIndex = 0;
						// Every way out of the tutorial applies the same perfect-ball check as a
						// fresh start. The notice is armed only if the perfect ball falls on the
						// shot the player is about to take, that is, when shotsRemaining equals 3
						// − GetPerfectBallIndex().
						if (perfectBallState == PerfectBallStateEnum.Idle && (ScoreKeeper.shotsRemaining == (3 - ScoreKeeper.GetPerfectBallIndex()))) 
						{
							SetPerfectBallState(PerfectBallStateEnum.PreNotification);
						}
						// The tutorial always returns to play directly, not by popping the stack.
						SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerPlaying);
					}
				}
				// Back walks back one tutorial page. On the first page it leaves in the same way
				// as the final tap.
				if (IsBackDown())
				{
					PlayAudioClip(buttonPressClip);
					helpScreenTextureArray[index] = null;
					ForceGarbageCollection();
					if (currentTutorialScreenIndex > 0)
					{
						currentTutorialScreenIndex--;
					} else {
						
						currentTutorialScreenIndex = 0;
						if (perfectBallState == PerfectBallStateEnum.Idle && (ScoreKeeper.shotsRemaining == (3 - ScoreKeeper.GetPerfectBallIndex()))) 
						{
							SetPerfectBallState(PerfectBallStateEnum.PreNotification);
						}
						SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerPlaying);
					}
				}
				if (IsMenuDown())
				{
					PlayAudioClip(buttonPressClip);
					helpScreenTextureArray[index] = null;
					ForceGarbageCollection();
					currentTutorialScreenIndex = 0;
					if (perfectBallState == PerfectBallStateEnum.Idle && (ScoreKeeper.shotsRemaining == (3 - ScoreKeeper.GetPerfectBallIndex()))) 
					{
						SetPerfectBallState(PerfectBallStateEnum.PreNotification);
					}
					SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerPlaying);
				}
				uiComponent2 = uiComponentHash["HelpScreen"] as UIComponent;
				GUI.DrawTexture(uiComponent2.rect, helpScreenTextureArray[index]);
				uiComponent = uiComponentHash["HelpScreenContinueButton"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, continueButtonTexture);
				break;
			case FrontEndStateEnum.MultiplayerTypeSelect:
				// Type select offers local hand-off or online play, with a back toolbar.
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				uiComponent = uiComponentHash["MultiplayerTypeLabel"] as UIComponent;
				GUI.Label(uiComponent.rect, string.Empty, gameTypeLabelGUIStyle);
				uiComponent = uiComponentHash["MultiplayerTypeMenuHandOffButton"] as UIComponent;
				uiComponent4 = uiComponentHash["MultiplayerTypeMenuHandOffButtonTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent4.rect, multiplayerHandOffButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					// Pushing this screen before leaving means a back from the mode screen returns
					// here and not to the main menu.
					PushFrontEndState(FrontEndStateEnum.MultiplayerTypeSelect);
					// gameMode is set to the battle value here, but the mode screen sets it again
					// for either choice.
					gameMode = (int)GameModeEnum.Multiplayer;
					levelSelectMode = LevelSelectModeEnum.Game;
					world = 0;
					SetLevel(0);
					levelPage = 0;
					horizScrollOffset = 0;
					desiredHorizScrollOffset = 0;
					// Hand-off goes to the mode screen. The world, level, page and scroll reset
					// here matches what the mode buttons do.
					SetFrontEndState(FrontEndStateEnum.MultiplayerModeSelect);
				}
				uiComponent = uiComponentHash["MultiplayerTypeMenuOnlineButton"] as UIComponent;
				uiComponent4 = uiComponentHash["MultiplayerTypeMenuOnlineButtonTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent4.rect, multiplayerOnlineButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					// The type screen is pushed before matchmaking, so a later pop can come back
					// here.
					PushFrontEndState(FrontEndStateEnum.MultiplayerTypeSelect);
					// The handshake number is an integer from 0 to 9990. It is drawn before the
					// matchmaker opens so it is ready when a match is found.
					handShakeNumber = (int)Math.Floor(UnityEngine.Random.Range(0f, 0.999f)*10000);
					Debug.Log("Showing matchmaker");
					// Matchmaking is fixed to exactly two players.
					GameCenterMultiplayerBinding.showMatchmakerWithMinMaxPlayers(2, 2);
					// The matchmaking state only draws a background and header in this method. It
					// offers no button of its own.
					SetFrontEndState(FrontEndStateEnum.OnlineMatchmaking);
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoBackToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				break;
			case FrontEndStateEnum.MultiplayerModeSelect:
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				uiComponent = uiComponentHash["MultiplayerModeLabel"] as UIComponent;
				GUI.Label(uiComponent.rect, string.Empty, gameModeLabelGUIStyle);
				// Battle and copy-the-shot differ only in gameMode. Both reset world, level, page
				// and offsets, then push the mode screen before going to world select.
				uiComponent = uiComponentHash["MultiplayerModeMenuBattleButton"] as UIComponent;
				uiComponent4 = uiComponentHash["MultiplayerModeMenuBattleButtonTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent4.rect, multiplayerBattleButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					gameMode = (int)GameModeEnum.Multiplayer;
					levelSelectMode = LevelSelectModeEnum.Game;
					world = 0;
					SetLevel(0);
					levelPage = 0;
					horizScrollOffset = 0;
					desiredHorizScrollOffset = 0;
					PushFrontEndState(FrontEndStateEnum.MultiplayerModeSelect);
					SetFrontEndState(FrontEndStateEnum.WorldSelect);
				}
				uiComponent = uiComponentHash["MultiplayerModeMenuHorseButton"] as UIComponent;
				uiComponent4 = uiComponentHash["MultiplayerModeMenuHorseButtonTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent4.rect, multiplayerHorseButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					// Mode 4 is the copy-the-shot game. Battle uses mode 2, the same value as
					// local two-player.
					gameMode = (int)GameModeEnum.MultiplayerHorse;
					levelSelectMode = LevelSelectModeEnum.Game;
					world = 0;
					SetLevel(0);
					levelPage = 0;
					horizScrollOffset = 0;
					desiredHorizScrollOffset = 0;
					PushFrontEndState(FrontEndStateEnum.MultiplayerModeSelect);
					SetFrontEndState(FrontEndStateEnum.WorldSelect);
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoBackToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				break;
			case FrontEndStateEnum.WorldSelect:
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				uiComponent = uiComponentHash["WorldMenuWorldButton1"] as UIComponent;
				uiComponent3 = uiComponentHash["WorldMenuWorldTexture1"] as UIComponent;
				// The first and second world buttons give the carousel pitch. World i sits at the
				// first button's position plus i × (second.x − first.x).
				Vector2 firstButtonPosition = new Vector2(uiComponent.rect.x, uiComponent.rect.y);
				// From here on, uiComponent is the second world button, so uiComponent.rect.x −
				// firstButtonPosition.x is the pitch used below. With buttons at x 40 and 240, the
				// pitch is 200 and world 2 sits at 440 before scrolling.
				uiComponent = uiComponentHash["WorldMenuWorldButton2"] as UIComponent;
				uiComponent3 = uiComponentHash["WorldMenuWorldTexture2"] as UIComponent;
				uiComponent8 = uiComponentHash["WorldSelectLabel"] as UIComponent;
				// The label text comes from chooseWorldLabelGUIStyle. The string passed is empty.
				GUI.Label(uiComponent8.rect, string.Empty, chooseWorldLabelGUIStyle);
				// Swipes are ignored while two or more fingers are down.
				if (Input.touchCount < 2)
				{
					// Input.GetMouseButton(0) also reports the first touch on touch devices, so
					// the same code handles a mouse drag and a finger swipe.
					if (Input.GetMouseButton(0))
					{
						if (!horizScrolling)
						{
							horizScrolling = true;
							// The press point and the offset at press time are kept, so the
							// carousel follows the finger by the distance dragged.
							horizScrollPosition = Input.mousePosition;
							// tapDownTime marks the press, so the release can tell a quick flick
							// from a slow drag.
							tapDownHorizScrollOffsetX = horizScrollOffset;
							tapDownTime = Time.realtimeSinceStartup;
						}
					} else {
						if (horizScrolling)
						{
							// A flick shorter than one second that moves more than 10% of the
							// screen width steps one world in the swipe's direction. Dragging
							// right goes back a world.
							if (Time.realtimeSinceStartup - tapDownTime < 1f)
							{
								// Ten percent of the width is 48 pixels on a 480-wide screen. A
								// release 50 pixels right of the press, within a second, goes back
								// one world.
								if (Input.mousePosition.x - horizScrollPosition.x > screenSize.x*0.1f)
								{
									PlayAudioClip(swipeClip);
									world--;
								}
								else if (Input.mousePosition.x - horizScrollPosition.x < -screenSize.x*0.1f)
								{
									PlayAudioClip(swipeClip);
									world++;
								}
							}
							else if (Math.Abs(Input.mousePosition.x - horizScrollPosition.x) > screenSize.x*0.1f)
							{
								PlayAudioClip(swipeClip);
								// A slow drag settles on the world nearest the current offset,
								// −round(offset / pitch). With an offset of −330 and a pitch of
								// 200, round(−1.65) is −2, so world 2 is chosen.
								world = (int)-Math.Round(horizScrollOffset/(uiComponent.rect.x - firstButtonPosition.x));
							}
							// The world is clamped to the valid range. A swipe past the last
							// world, or before the first, then settles on the end world.
							world = Mathf.Min(Mathf.Max(0, world), DPGame.info.worldInfoArray.Length - 1);
							// The target offset is the negative of world × pitch. Elsewhere the
							// current offset eases toward it.
							desiredHorizScrollOffset = (int)((0 - world)*(uiComponent.rect.x - firstButtonPosition.x));
							horizScrolling = false;
						}
					}
					if (horizScrolling && Input.GetMouseButton(0))
					{
						// While the button is held, the offset is the offset at press plus the
						// distance dragged since. A 60-pixel drag right from −200 gives −140.
						horizScrollOffset = (int)(tapDownHorizScrollOffsetX + (Input.mousePosition.x - horizScrollPosition.x));
					}
				}
				i = 0;
				while (i < DPGame.info.worldInfoArray.Length)
				{
					// Each world's home position is the first position plus i times the pitch.
					// horizScrollOffset is added to both the picture and its button so they move
					// together.
					Vector2 buttonPosition = new Vector2(firstButtonPosition.x + i*(uiComponent.rect.x - firstButtonPosition.x), firstButtonPosition.y);
					if (DPGame.status.worldStatusArray[i].locked)
					{
						// A locked world gets only its locked picture and no button, so it cannot
						// be selected and a tap on it does not scroll.
						GUI.DrawTexture(new Rect(buttonPosition.x + horizScrollOffset, buttonPosition.y, uiComponent3.rect.width, uiComponent3.rect.height), lockedWorldButtonTextureArray[i]);
					}
					else
					{
						GUI.DrawTexture(new Rect(buttonPosition.x + horizScrollOffset, buttonPosition.y, uiComponent3.rect.width, uiComponent3.rect.height), worldButtonTextureArray[i]);
						// A tap counts only when the carousel is at rest. Releasing a drag over a
						// button does not also select it.
						if (GUI.Button(new Rect(buttonPosition.x + horizScrollOffset, buttonPosition.y, uiComponent.rect.width, uiComponent.rect.height), string.Empty, transparentGUIStyle) && (horizScrollOffset == desiredHorizScrollOffset))
						{
							// A tap on the centred world opens its level list. A tap on a
							// neighbour only scrolls to it, so a world opens only after it is
							// centred.
							if (world == i)
							{
								PlayAudioClip(buttonPressClip);
								horizScrolling = false;
								// The offsets are zeroed before leaving, so the level grid opens
								// on its first page.
								horizScrollOffset = 0;
								desiredHorizScrollOffset = 0;
								PushFrontEndState(FrontEndStateEnum.WorldSelect);
								SetFrontEndState(FrontEndStateEnum.LevelSelect);
							}
							else if (world == i + 1)
							{
								PlayAudioClip(swipeClip);
								// A tap on the world just left of centre adds one pitch to the
								// target, moving the row right by one world. A tap on the right
								// neighbour subtracts one pitch. With pitch 200 and world 2
								// centred at −400, tapping world 1 sets the target to −200.
								desiredHorizScrollOffset = (int)(desiredHorizScrollOffset + (uiComponent.rect.x - firstButtonPosition.x));
								world = i;
							}
							else if (world == i - 1)
							{
								PlayAudioClip(swipeClip);
								desiredHorizScrollOffset = (int)(desiredHorizScrollOffset - (uiComponent.rect.x - firstButtonPosition.x));
								world = i;
							}
						}
					}
					i++;
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				// World select returns instead of breaking, as do level select, character select
				// and most play states.
				GUI.Window(0, uiComponent8.rect, DoBackToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				return;
			case FrontEndStateEnum.LevelSelect:
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				uiComponent = uiComponentHash["LevelSelectLabel"] as UIComponent;
				GUI.Label(uiComponent.rect, string.Empty, chooseLevelLabelGUIStyle);
				// Standard levels count firstCustomLevel − 1, and their page count is
				// (firstCustomLevel − 2) / 15 + 1. For example, with firstCustomLevel 32 there are
				// 31 levels on pages 0 to 2. Swiping is turned on only when there is more than one
				// page.
				if ((DPGame.info.worldInfoArray[world].firstCustomLevel - 2)/15 > 0)
				{
					// These lookups are made only when swiping is possible. firstButtonPosition
					// becomes row 1 column 1, and uiComponent becomes column 6, so
					// uiComponent.rect.x − firstButtonPosition.x is one page width.
					uiComponent = uiComponentHash["LevelMenuLevelButtonRow1Col1"] as UIComponent;
					uiComponent3 = uiComponentHash["LevelMenuLevelButtonTextureRow1Col1"] as UIComponent;
					firstButtonPosition = new Vector2(uiComponent.rect.x, uiComponent.rect.y);
					uiComponent = uiComponentHash["LevelMenuLevelButtonRow1Col6"] as UIComponent;
					uiComponent3 = uiComponentHash["LevelMenuLevelButtonTextureRow1Col6"] as UIComponent;
					if (Input.touchCount < 2)
					{
						if (Input.GetMouseButton(0))
						{
							if (!horizScrolling)
							{
								// Here the swipe sound plays as the press starts, and again on a
								// page change at release.
								PlayAudioClip(swipeClip);
								horizScrolling = true;
								horizScrollPosition = Input.mousePosition;
								tapDownHorizScrollOffsetX = horizScrollOffset;
								tapDownTime = Time.realtimeSinceStartup;
							}
						} else {
							if (horizScrolling)
							{
								if (Time.realtimeSinceStartup - tapDownTime < 1f)
								{
									if (Input.mousePosition.x - horizScrollPosition.x > screenSize.x*0.1f)
									{
										PlayAudioClip(swipeClip);
										levelPage--;
									}
									else if (Input.mousePosition.x - horizScrollPosition.x < -screenSize.x*0.1f)
									{
										PlayAudioClip(swipeClip);
										levelPage++;
									}
								}
								else if (Math.Abs(Input.mousePosition.x - horizScrollPosition.x) > screenSize.x*0.1f)
								{
									PlayAudioClip(swipeClip);
									// A slow drag settles on the page nearest the offset,
									// −round(offset / page width), in the same way as the world
									// carousel.
									levelPage = (int)-Math.Round(horizScrollOffset/(uiComponent.rect.x - firstButtonPosition.x));
								}
								// The page is clamped between 0 and the last page, the same value
								// as the swipe-enable test above.
								levelPage = Mathf.Min(Mathf.Max(0, levelPage), (DPGame.info.worldInfoArray[world].firstCustomLevel - 2)/15);
								desiredHorizScrollOffset = (int)((0 - levelPage)*(uiComponent.rect.x - firstButtonPosition.x));
								horizScrolling = false;
							}
						}
						if (horizScrolling && Input.GetMouseButton(0))
						{
							horizScrollOffset = (int)(tapDownHorizScrollOffsetX + (Input.mousePosition.x - horizScrollPosition.x));
						}
					}
				}
				
				// The grid counters restart at zero on every call, because the whole grid is
				// rebuilt each time.
				row = 0;
				rowCounter = 0;
				columnCounter = 0;
				// page, like pageWidth, textureRow1Col2 and firstButtonPosition, is declared in
				// one switch section. The whole switch is a single C# scope, so later cases such
				// as CustomShot assign and reuse them without declaring them again.
				var page = 0;
				column = 0;
				
				uiComponent3 = uiComponentHash["LevelMenuLevelButtonTextureRow1Col1"] as UIComponent;
				buttonPart = uiComponentHash["LevelButtonBall1"] as UIComponent;
				// Ball, logo and number positions are stored relative to the first button's
				// texture. The same offsets can then be added to every button in the grid.
				ball1Position = new Vector2(buttonPart.rect.x - uiComponent3.rect.x, buttonPart.rect.y - uiComponent3.rect.y);
				buttonPart = uiComponentHash["LevelButtonBall2"] as UIComponent;
				ball2Position = new Vector2(buttonPart.rect.x - uiComponent3.rect.x, buttonPart.rect.y - uiComponent3.rect.y);
				buttonPart = uiComponentHash["LevelButtonBall3"] as UIComponent;
				Vector2 ball3Position = new Vector2(buttonPart.rect.x - uiComponent3.rect.x, buttonPart.rect.y - uiComponent3.rect.y);
				// The ball size comes from the third ball's rectangle, and all three balls are
				// drawn at that size.
				Vector2 ballSize = new Vector2(buttonPart.rect.width, buttonPart.rect.height);
				buttonPart = uiComponentHash["LevelButtonDPLogo"] as UIComponent;
				Vector2 leftLogoPosition = new Vector2(buttonPart.rect.x - uiComponent3.rect.x, buttonPart.rect.y - uiComponent3.rect.y);
				Vector2 logoSize = new Vector2(buttonPart.rect.width, buttonPart.rect.height);
				buttonPart = uiComponentHash["LevelButtonNumber"] as UIComponent;
				Vector2 numberPosition = new Vector2(buttonPart.rect.x - uiComponent3.rect.x, buttonPart.rect.y - uiComponent3.rect.y);
				uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
				digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
				uiComponent8 = uiComponentHash["FontDigitText"] as UIComponent;
				digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
				buttonRow1Col1 = uiComponentHash["LevelMenuLevelButtonRow1Col1"] as UIComponent;
				buttonRow1Col2 = uiComponentHash["LevelMenuLevelButtonRow1Col2"] as UIComponent;
				buttonRow2Col1 = uiComponentHash["LevelMenuLevelButtonRow2Col1"] as UIComponent;
				buttonRow1Col6 = uiComponentHash["LevelMenuLevelButtonRow1Col6"] as UIComponent;
				textureRow1Col1 = uiComponentHash["LevelMenuLevelButtonTextureRow1Col1"] as UIComponent;
				UIComponent textureRow1Col2 = uiComponentHash["LevelMenuLevelButtonTextureRow1Col2"] as UIComponent;
				UIComponent textureRow2Col1 = uiComponentHash["LevelMenuLevelButtonTextureRow2Col1"] as UIComponent;
				// widthDif is the step between columns, heightDif the step between rows, and pageWidth
				// the width of a whole page (column 1 to column 6). The Lower values are the same
				// steps for the texture rectangles.
				widthDif = buttonRow1Col2.rect.x - buttonRow1Col1.rect.x;
				float pageWidth = buttonRow1Col6.rect.x - buttonRow1Col1.rect.x;
				heightDif = buttonRow2Col1.rect.y - buttonRow1Col1.rect.y;
				widthDifLower = textureRow1Col2.rect.x - textureRow1Col1.rect.x;
				heightDifLower = textureRow2Col1.rect.y - textureRow1Col1.rect.y;
				
				// Only standard levels are listed here. Custom levels start at firstCustomLevel −
				// 1 and are reached from the custom-shot screen.
				for (i = 0; i < DPGame.info.worldInfoArray[world].firstCustomLevel - 1; i++)
				{
					if (DPGame.status.worldStatusArray == null)
					{
						Debug.Log("WorldStatusArray is null");
					}
					if (DPGame.status.worldStatusArray[world] == null)
					{
						Debug.Log("World " + world + "is null");
					}
					else if(DPGame.status.worldStatusArray[world].levelStatusArray[i] == null)
					{
						Debug.Log("World " + world + ", level " + i + "is null");
					}
					// Each page is 5 columns × 3 rows. Level i sits in column i % 5 and row (i /
					// 5) % 3; level 17, for example, is column 2, row 0.
					column = i % 5;
					row = i/5%3;
					// Level 17 is on page 1, column 2, row 0, so its button x is Row1Col1.x +
					// pageWidth + 2 × widthDif + horizScrollOffset. Texture rectangles use the
					// Lower steps, so pictures and buttons may be spaced differently.
					levelButtonRect = new Rect(buttonRow1Col1.rect.x + (page*pageWidth) + (column*widthDif) + horizScrollOffset, buttonRow1Col1.rect.y + (row*heightDif), buttonRow1Col1.rect.width, buttonRow1Col1.rect.height);
					levelTextureRect = new Rect(textureRow1Col1.rect.x + (page*pageWidth) + (column*widthDifLower) + horizScrollOffset, textureRow1Col1.rect.y + (row*heightDifLower), textureRow1Col1.rect.width, textureRow1Col1.rect.height);
					// An index at or past the last status entry is drawn locked with no button.
					// The grid does not read status the array does not hold.
					if(i >= DPGame.status.worldStatusArray[world].levelStatusArray.Length-1) 
					{
						GUI.DrawTexture(levelTextureRect, lockedLevelTexture);
					}
					else if (DPGame.status.worldStatusArray[world].levelStatusArray[i].locked)
					{
						GUI.DrawTexture(levelTextureRect, lockedLevelTexture);
						// A level marked dpLevel gets the logo even while it is locked.
						if(DPGame.info.worldInfoArray[world].levelInfoArray[i].dpLevel)
						{
							GUI.DrawTexture(new Rect(levelButtonRect.x + leftLogoPosition.x, levelButtonRect.y + leftLogoPosition.y, logoSize.x, logoSize.y), levelButtonDPLogoTexture);
						}
						if (GUI.Button(levelButtonRect, string.Empty, transparentGUIStyle))
						{
							// A tap on a locked level can still scroll its page into view, but
							// never starts it.
							if (horizScrollOffset == desiredHorizScrollOffset)
							{
								// i / 15 is the page that holds level i, matching the 15 levels
								// per page.
								if (levelPage != i/15)
								{
									levelPage = i/15;
									// The target offset for a page is −page × pageWidth. For page
									// 2 with a 400-pixel page width, that is −800.
									desiredHorizScrollOffset = (int)((0 - levelPage)*pageWidth);
								}
							}
						}
					}
					else
					{
						GUI.DrawTexture(levelTextureRect, levelButtonBackgroundTexture);
						if(DPGame.info.worldInfoArray[world].levelInfoArray[i].dpLevel)
						{
							GUI.DrawTexture(new Rect(levelButtonRect.x + leftLogoPosition.x, levelButtonRect.y + leftLogoPosition.y, logoSize.x, logoSize.y), levelButtonDPLogoTexture);
						}
						// Each ball lights when the high score reaches one of the three target
						// scores, targetScore[0] to [2].
						ballLit = DPGame.status.worldStatusArray[world].levelStatusArray[i].highScore >= DPGame.info.worldInfoArray[world].levelInfoArray[i].targetScore[0];
						// A level with high score 120 and targets 100, 150 and 200 shows the first
						// ball lit and the other two unlit.
						GUI.DrawTexture(new Rect(levelTextureRect.x + ball1Position.x, levelTextureRect.y + ball1Position.y, ballSize.x, ballSize.y), ballLit ? levelButtonLitBallTexture : levelButtonUnlitBallTexture);
						ballLit = DPGame.status.worldStatusArray[world].levelStatusArray[i].highScore >= DPGame.info.worldInfoArray[world].levelInfoArray[i].targetScore[1];
						GUI.DrawTexture(new Rect(levelTextureRect.x + ball2Position.x, levelTextureRect.y + ball2Position.y, ballSize.x, ballSize.y), ballLit ? levelButtonLitBallTexture : levelButtonUnlitBallTexture);
						ballLit = DPGame.status.worldStatusArray[world].levelStatusArray[i].highScore >= DPGame.info.worldInfoArray[world].levelInfoArray[i].targetScore[2];
						GUI.DrawTexture(new Rect(levelTextureRect.x + ball3Position.x, levelTextureRect.y + ball3Position.y, ballSize.x, ballSize.y), ballLit ? levelButtonLitBallTexture : levelButtonUnlitBallTexture);
						// The number shown is i + 1, so the first level reads 1.
						Hud.DrawHudString(string.Empty + (i + 1), new Vector2(levelButtonRect.x + numberPosition.x, levelButtonRect.y + numberPosition.y), digitSize, digitTextSize, fontTextureArray, HudStringJustificationEnum.Centered, false, false);
						// Tapping a level on another page scrolls to that page. Only a tap on the
						// page already shown starts the level.
						if (GUI.Button(levelButtonRect, string.Empty, transparentGUIStyle) && (horizScrollOffset == desiredHorizScrollOffset))
						{
							if (levelPage != i/15)
							{
								levelPage = i/15;
								desiredHorizScrollOffset = (int)((0 - levelPage)*pageWidth);
							}
							else
							{
								PlayAudioClip(buttonPressClip);
								horizScrolling = false;
								// Offsets are zeroed before leaving so the next screen with a
								// carousel starts unscrolled.
								horizScrollOffset = 0;
								desiredHorizScrollOffset = 0;
								// SetLevel stores the chosen index before LevelSelected acts on
								// it.
								SetLevel(i);
								LevelSelected();
							}
						}
					}
					// This counter repeats the page maths of i / 15. page moves up once
					// every 15 buttons and positions the following pages.
					columnCounter++;
					if (columnCounter > 4)
					{
						columnCounter = 0;
						rowCounter++;
						if (rowCounter > 2)
						{
							rowCounter = 0;
							page++;
						}
					}
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoBackToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				return;
			// The character row sits above the ball row. Each scrolls by its own offset:
			// horizScrollOffset for characters and horizScrollOffsetLower for balls.
			case FrontEndStateEnum.CharacterAndBallSelect:
				ballAndPlayerLabel = uiComponentHash["BallAndPlayerSelectLabel"] as UIComponent;
				GUI.Label(ballAndPlayerLabel.rect, string.Empty, ballAndPlayerLabelGUIStyle);
				uiComponent = uiComponentHash["CharBallMenuCharButton1"] as UIComponent;
				uiComponent3 = uiComponentHash["CharBallMenuCharButtonTexture1"] as UIComponent;
				// As in the level grid, firstButtonPosition is the first slot and uiComponent the
				// sixth. Their x difference is the width used when a slow drag is settled.
				firstButtonPosition = new Vector2(uiComponent.rect.x, uiComponent.rect.y);
				uiComponent = uiComponentHash["CharBallMenuCharButton6"] as UIComponent;
				uiComponent3 = uiComponentHash["CharBallMenuCharButtonTexture6"] as UIComponent;
				if (Input.touchCount < 2)
				{
					if (Input.GetMouseButton(0))
					{
						if (!horizScrolling)
						{
							uiComponent = uiComponentHash["CharBallMenuCharButton1"] as UIComponent;
							// The split line halfway between the character row and the ball row
							// decides which row a drag scrolls. It compares against Screen.height
							// − y because mouse y runs bottom-up while GUI rects run top-down.
							var splitY = uiComponent.rect.y + uiComponent.rect.height;
							uiComponent = uiComponentHash["CharBallMenuBallButton1"] as UIComponent;
							splitY += (uiComponent.rect.y - splitY)*0.5f;
							// For example, character buttons ending at y 100 and balls starting at
							// y 160 give a split at 130, and a press at GUI y 140 scrolls the ball
							// row.
							lowerScrolling = Screen.height - Input.mousePosition.y >= splitY;
							// A row scrolls only if it holds more than 7 entries. That is when
							// (count − 1) / 7 is above zero.
							if ((!lowerScrolling && (((DPGame.info.characterInfoArray.Length - 1)/7) > 0)) || (lowerScrolling && (((DPGame.info.ballInfoArray.Length - 1)/7) > 0)))
							{
								// A press on a row that has only one page starts no scroll, so no
								// drag or release handling follows it.
								PlayAudioClip(swipeClip);
								horizScrolling = true;
								horizScrollPosition = Input.mousePosition;
								tapDownHorizScrollOffsetX = horizScrollOffset;
								tapDownTime = Time.realtimeSinceStartup;
							}
						}
					}
					else
					{
						if (horizScrolling)
						{
							if (Time.realtimeSinceStartup - tapDownTime < 1f)
							{
								if (Input.mousePosition.x - horizScrollPosition.x > screenSize.x*0.1f)
								{
									PlayAudioClip(swipeClip);
									if (!lowerScrolling)
									{
										characterTypePage--;
									}
									else
									{
										ballTypePage--;
									}
								}
								else if (Input.mousePosition.x - horizScrollPosition.x < -screenSize.x*0.1f)
								{
									PlayAudioClip(swipeClip);
									if (!lowerScrolling)
									{
										characterTypePage++;
									}
									else
									{
										ballTypePage++;
									}
								}
							}
							else if (Math.Abs(Input.mousePosition.x - horizScrollPosition.x) > screenSize.x*0.1f)
							{
								PlayAudioClip(swipeClip);
								if (!lowerScrolling)
								{
									// Characters settle from the upper offset and balls from the
									// lower one, both using the same width.
									characterTypePage = (int)-Math.Round(horizScrollOffset/(uiComponent.rect.x - firstButtonPosition.x));
								}
								else
								{
									ballTypePage = (int)-Math.Round(horizScrollOffsetLower/(uiComponent.rect.x - firstButtonPosition.x));
								}
							}
							// Both pages are clamped every time, even though only one row was
							// dragged. Then both target offsets are set.
							characterTypePage = Mathf.Min(Mathf.Max(0, characterTypePage), ((DPGame.info.characterInfoArray.Length - 1)/7));
							ballTypePage = Mathf.Min(Mathf.Max(0, ballTypePage), ((DPGame.info.ballInfoArray.Length - 1)/7));
							desiredHorizScrollOffset = (int)((0 - characterTypePage)*(uiComponent.rect.x - firstButtonPosition.x));
							desiredHorizScrollOffsetLower = (int)((0 - ballTypePage)*(uiComponent.rect.x - firstButtonPosition.x));
							horizScrolling = false;
						}
						horizScrolling = false;
					}
					if (horizScrolling && Input.GetMouseButton(0))
					{
						if (lowerScrolling)
						{
							// Only the row chosen at press time follows the finger. The other row
							// keeps its offset.
							horizScrollOffsetLower = (int)(tapDownHorizScrollOffsetX + (Input.mousePosition.x - horizScrollPosition.x));
						}
						else
						{
							horizScrollOffset = (int)(tapDownHorizScrollOffsetX + (Input.mousePosition.x - horizScrollPosition.x));
						}
					}
					// An online player cannot stay on this screen past the turn limit. It pops
					// back to the game when the local turn time runs out.
					if(ScoreKeeper.gameMode == GameModeEnum.OnlineMultiplayer || ScoreKeeper.gameMode == GameModeEnum.OnlineHorse)
					{
						if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
						{
							if(Time.realtimeSinceStartup - DPGame.onlineTurnStartTime > DPGame.onlineMaxTurnTime)
							{
								SetFrontEndState(PopFrontEndState());
							}
						}
					}
				}
				
				
				// The upper row eases toward its target by screenSize.x × 12 / 480 pixels each
				// frame. That is 12 pixels on a 480-wide screen and 24 on a 960-wide one, and the
				// target is never overshot.
				if (horizScrollOffset > desiredHorizScrollOffset)
				{
					horizScrollOffset = (int)Math.Max(horizScrollOffset - screenSize.x*(12)/480f, desiredHorizScrollOffset);
				}
				else if (horizScrollOffset < desiredHorizScrollOffset)
				{
					horizScrollOffset = (int)Math.Min(horizScrollOffset + screenSize.x*(12)/480f, desiredHorizScrollOffset);
				}
				UIComponent charButton1 = uiComponentHash["CharBallMenuCharButton1"] as UIComponent;
				UIComponent charButton2 = uiComponentHash["CharBallMenuCharButton2"] as UIComponent;
				UIComponent charButton7 = uiComponentHash["CharBallMenuCharButton7"] as UIComponent;
				UIComponent charTexture1 = uiComponentHash["CharBallMenuCharButtonTexture1"] as UIComponent;
				UIComponent charTexture2 = uiComponentHash["CharBallMenuCharButtonTexture2"] as UIComponent;
				UIComponent charTexture7 = uiComponentHash["CharBallMenuCharButtonTexture7"] as UIComponent;
				// Here widthDif is the jump from slot 1 to slot 7, one page, and widthDifLower is
				// the step between neighbouring slots. This is the reverse of how the level grid
				// uses the two names.
				widthDif = charButton7.rect.x - charButton1.rect.x;
				widthDifLower = charButton2.rect.x - charButton1.rect.x;
				ballButton1 = uiComponentHash["CharBallMenuBallButton1"] as UIComponent;
				UIComponent ballButton2 = uiComponentHash["CharBallMenuBallButton2"] as UIComponent;
				UIComponent ballButton7 = uiComponentHash["CharBallMenuBallButton7"] as UIComponent;
				UIComponent ballTexture1 = uiComponentHash["CharBallMenuBallButtonTexture1"] as UIComponent;
				UIComponent ballTexture2 = uiComponentHash["CharBallMenuBallButtonTexture2"] as UIComponent;
				UIComponent ballTexture7 = uiComponentHash["CharBallMenuBallButtonTexture7"] as UIComponent;
				// ballPageWidth and ballStep are the matching page jump and slot step for the ball
				// row.
				ballPageWidth = ballButton7.rect.x - ballButton1.rect.x;
				float ballStep = ballButton2.rect.x - ballButton1.rect.x;
				buttonRect = new Rect();
				Rect textureRect = new Rect();
				for (i = 0; i < DPGame.info.characterInfoArray.Length; i++)
				{
					// The seventh character, index 6, is not placed on a second page. It is drawn
					// in the ball row, at slot 5, using the ball row's y.
					if (i == 6)
					{
						buttonRect = new Rect(charButton1.rect.x + (5*widthDifLower) + horizScrollOffset, ballButton1.rect.y, charButton1.rect.width, charButton1.rect.height);
						textureRect = new Rect(charTexture1.rect.x + ((5*widthDifLower) + horizScrollOffset), ballTexture1.rect.y, charTexture1.rect.width, charTexture1.rect.height);
					}
					else
					{
						// Character i sits at slot i % 7 on page i / 7. Character 3 is at
						// charButton1.x + 3 × widthDifLower + horizScrollOffset.
						buttonRect = new Rect(charButton1.rect.x + (i%7*widthDifLower) + ((i/7)*widthDif) + horizScrollOffset, charButton1.rect.y, charButton1.rect.width, charButton1.rect.height);
						textureRect = new Rect(charTexture1.rect.x + ((i%7*widthDifLower) + ((i/7)*widthDif) + horizScrollOffset), charTexture1.rect.y, charTexture1.rect.width, charTexture1.rect.height);
					}
					// The highlight for the current characterType goes under the background and
					// picture in the same rectangle.
					if (characterType == i)
					{
						GUI.DrawTexture(textureRect, ballAndCharacterSelectTexture);
					}
					if (!DPGame.status.characterStatusArray[i].locked)
					{
						GUI.DrawTexture(textureRect, ballAndCharacterBackgroundTexture);
						GUI.DrawTexture(textureRect, charButtonTextureArray[i]);
						// A tap counts only when the row is at rest. A tap on another page scrolls
						// there, and only a tap on the page already shown picks the character.
						if (GUI.Button(buttonRect, string.Empty, transparentGUIStyle))
						{
							if (horizScrollOffset == desiredHorizScrollOffset)
							{
								if (characterTypePage != i/7)
								{
									characterTypePage = i/7;
									desiredHorizScrollOffset = (int)((0 - characterTypePage)*widthDif);
								}
								else
								{
									if (characterType != i)
									{
										// In the copy turn of the copy-the-shot game the character
										// cannot change. The copier must use the shot-maker's
										// setup.
										if ((ScoreKeeper.gameMode != GameModeEnum.MultiplayerHorse && ScoreKeeper.gameMode != GameModeEnum.OnlineHorse) || ScoreKeeper.horseState != HorseStateEnum.Copy)
										{
											PlayAudioClip(buttonPressClip);
											// characterType is updated before the call, and
											// ballType is passed unchanged, so the player keeps
											// their ball.
											characterType = i;
											// The choice is written to the player whose turn it
											// is, not always to player 1.
											SetPlayerCharacterAndBallTypes(ScoreKeeper.currentPlayerIndex, characterType, ballType);
										}
									}
								}
							}
						}
					}
					else
					{
						GUI.DrawTexture(textureRect, ballAndCharacterGrayBackgroundTexture);
						if (charButtonTextureArray[i] != null)
						{
							// A locked character is drawn grey with its locked picture. Tapping it
							// can scroll its page but never picks it.
							GUI.DrawTexture(textureRect, charButtonLockedTextureArray[i]);
						}
						if (GUI.Button(buttonRect, string.Empty, transparentGUIStyle) && (horizScrollOffset == desiredHorizScrollOffset))
						{
							if (characterTypePage != i/7)
							{
								characterTypePage = i/7;
								desiredHorizScrollOffset = (int)((0 - characterTypePage)*widthDif);
							}
							else if (i == 5 || i == 6)
							{
								// The store is offered only outside online battle and only in the
								// full build. In any other case, a tap on locked character 5 or 6
								// does nothing.
								if (((ScoreKeeper.gameMode != GameModeEnum.OnlineMultiplayer && !DPGame.isLiteVersion)))
								{
									// InGamePaused is pushed, so leaving the store lands on the
									// pause screen and not back here.
									PushFrontEndState(FrontEndStateEnum.InGamePaused);
									// Character 5 opens store slot 0, and character 6 opens slot
									// 1.
									selectedStoreItemIndex = i - 5;
									SetFrontEndState(FrontEndStateEnum.Store);
								}
							}
						}
					}
				}

				if (horizScrollOffsetLower > desiredHorizScrollOffsetLower)
				{
					// The ball row eases at 7 pixels per frame per 480 pixels of screen width,
					// slower than the character row.
					horizScrollOffsetLower = (int)Math.Max(horizScrollOffsetLower - screenSize.x*(7)/480f, desiredHorizScrollOffsetLower);
				}
				else if (horizScrollOffsetLower < desiredHorizScrollOffsetLower)
				{
					horizScrollOffsetLower = (int)Math.Min(horizScrollOffsetLower + screenSize.x*(7)/480f, desiredHorizScrollOffsetLower);
				}
				for (i = 0; i < DPGame.info.ballInfoArray.Length; i++)
				{
					// Ball i sits at slot i % 7 on page i / 7. Ball 9 is page 1, slot 2, at
					// ballButton1.x + 2 × ballStep + ballPageWidth + horizScrollOffsetLower.
					buttonRect = new Rect(ballButton1.rect.x + (i%7*ballStep) + ((i/7)*ballPageWidth) + horizScrollOffsetLower, ballButton1.rect.y, ballButton1.rect.width, ballButton1.rect.height);
					textureRect = new Rect(ballTexture1.rect.x + (i%7*ballStep) + ((i/7)*ballPageWidth) + horizScrollOffsetLower, ballTexture1.rect.y, ballTexture1.rect.width, ballTexture1.rect.height);
					if (ballType == i)
					{
						GUI.DrawTexture(textureRect, ballAndCharacterSelectTexture);
					}
					if (!DPGame.status.ballStatusArray[i].locked)
					{
						GUI.DrawTexture(textureRect, ballAndCharacterBackgroundTexture);
						GUI.DrawTexture(textureRect, ballButtonTextureArray[i]);
						// Unlike the character buttons, a ball tap does not wait for its row to
						// come to rest.
						if (GUI.Button(buttonRect, string.Empty, transparentGUIStyle))
						{
							// Ball pages are worked out from i / 7, the page each ball is drawn on.
							if (ballTypePage != i/7)
							{
								ballTypePage = i/7;
								desiredHorizScrollOffsetLower = (int)((0 - ballTypePage)*ballPageWidth);
							}
							else
							{
								if (ballType != i)
								{
									if ((ScoreKeeper.gameMode != GameModeEnum.MultiplayerHorse && ScoreKeeper.gameMode != GameModeEnum.OnlineHorse) || ScoreKeeper.horseState != HorseStateEnum.Copy)
									{
										PlayAudioClip(buttonPressClip);
										ballType = i;
										// The new ball is written together with the current
										// characterType, so the character choice is kept.
										SetPlayerCharacterAndBallTypes(ScoreKeeper.currentPlayerIndex, characterType, ballType);
									}
								}
							}
						}
					}
					else
					{
						GUI.DrawTexture(textureRect, ballAndCharacterGrayBackgroundTexture);
						if (ballButtonTextureArray[i] != null)
						{
							GUI.DrawTexture(textureRect, ballButtonLockedTextureArray[i]);
						}
						// A tap on a locked ball only scrolls its page into view.
						if (GUI.Button(buttonRect, string.Empty, transparentGUIStyle))
						{
							if (ballTypePage != i/7)
							{
								ballTypePage = i/7;
								desiredHorizScrollOffsetLower = (int)((0 - ballTypePage)*ballPageWidth);
							}
						}
					}
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoBackToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				return;
			// Single-player play shows only the pause button. The rest of this state watches for
			// the shot to finish and then scores it.
			case FrontEndStateEnum.InGameSinglePlayerPlaying:
				// The perfect-ball notice shows once when play begins. The state moves to
				// PostNotification at once, so the notice is not pushed again on the next frame.
				if (perfectBallState == PerfectBallStateEnum.PreNotification)
				{
					PushFrontEndState(FrontEndStateEnum.InGameSinglePlayerPlaying);
					SetFrontEndState(FrontEndStateEnum.PerfectBallNotification);
					SetPerfectBallState(PerfectBallStateEnum.PostNotification);
				}
								
				// Pause is offered before the shot and while the ball is moving, but not in the
				// settling moments after a shot ends.
				if (!ScoreKeeper.shotStarted || ScoreKeeper.shotInProgress)
				{
					uiComponent = uiComponentHash["PauseButton"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, pauseButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle) || IsBackDown() || IsMenuDown())
					{
						// Input is turned off and time is frozen before the pause screen opens.
						// This playing state is pushed, so resuming pops straight back to it.
						ScoreKeeper.SetInputEnabled(false);
						PlayAudioClip(buttonPressClip);
						Time.timeScale = 0f;
						PushFrontEndState(frontEndState);
						SetFrontEndState(FrontEndStateEnum.InGamePaused);
					}
				}
				// The Basketball component supplies the idle and flight timers used in the
				// end-of-shot test.
				Basketball basketball = DPGame.basketball.GetComponent("Basketball") as Basketball;
				// A shot counts as over when the scorer says so, when the ball has been idle for
				// over 0.2 s, or when it has been in flight for over 45 s. The last limit catches
				// a ball stuck on scenery.
				if (ScoreKeeper.shotStarted && ((!ScoreKeeper.shotInProgress || (basketball.GetIdleTimer() > 0.2f) || (basketball.GetShotTimer() > 45f))))
				{
					if (ScoreKeeper.madeBasket)
					{
						// A made basket is handled in two passes. The first starts the delay and
						// freezes the ball. A later pass, run once all timers are done, saves and
						// moves on.
						if (!bIsShotOverDelay)
						{
							if (!ScoreKeeper.cheated)
							{
								// A made shot is logged only when ScoreKeeper.cheated is false.
								LogScore(world, level, ScoreKeeper.shotTotal);
							}
							// Range(0, 0.999) times the clip count floors to a valid index. With 4
							// clips the largest product is 3.996, which becomes index 3.
							PlayAudioClip(randomSuccessClips[(int)Math.Floor(UnityEngine.Random.Range(0f, 0.999f)*randomSuccessClips.Length)]);
							if (ScoreKeeper.shotsRemaining > 0)
							{
								// While shots remain, the delay runs two seconds longer than on
								// the last shot.
								shotOverDelayTimer = shotOverDelayTime + 2f;
							}
							else
							{
								shotOverDelayTimer = shotOverDelayTime;
							}
							// The ball's Rigidbody is fetched only on this first pass, which is
							// the one that stops it.
							Rigidbody ballRigidbody = DPGame.basketball.GetComponent(typeof(Rigidbody)) as Rigidbody;
							// A force of −v / fixedDeltaTime × mass, applied in one physics step,
							// cancels the ball's velocity. The ball stops in the hoop and does not
							// bounce out during the delay.
							ballRigidbody.AddForce(((-ballRigidbody.velocity/Time.fixedDeltaTime)*ballRigidbody.mass));
							bIsShotOverDelay = true;
						}
						else if (shotOverDelayTimer <= 0 && !(ScoreKeeper.ballBonusTimer > 0) && !(ScoreKeeper.greatShotTimer > 0))
						{
							// This second pass runs only once the delay has reached 0 and neither
							// the ball-bonus timer nor the great-shot timer is above 0, so their
							// displays finish first. shotsMade counts every made basket on the
							// level, record or not.
							DPGame.status.worldStatusArray[world].levelStatusArray[level].shotsMade++;
							// The made-shot count is saved before the high-score check, so it
							// grows even when the score is not a record.
							DPGame.SaveLevelShotsMade(world, level);
							// A score equal to the old best does not count as a new high score.
							if (ScoreKeeper.shotTotal > DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore)
							{
								DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore = ScoreKeeper.shotTotal;
								DPGame.status.worldStatusArray[world].levelStatusArray[level].highScoreDate = System.DateTime.Now;
								DPGame.status.worldStatusArray[world].levelStatusArray[level].highScorePosted = false;
								// The high score is saved and read back straight away. Its posted
								// flag is cleared so the score and reward updates post it again.
								DPGame.SaveLevelHighscore(world, level);
								DPGame.LoadLevelHighscore(world, level);
								// Clearing these flags marks the new score as not yet sent, for
								// the rewards and leaderboard updates that check them.
								DPGame.updatedRealRewards = false;
								updatedGameCenterScores = false;
								// Custom levels still save high scores but never unlock levels or
								// worlds.
								if (!DPGame.info.worldInfoArray[world].levelInfoArray[level].custom)
								{
									if (ScoreKeeper.shotTotal >= DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[0])
									{
										unlocksNextWorld = false;
										Debug.Log("Level=" + level + " length=" + DPGame.info.worldInfoArray[world].levelInfoArray.Length + " world=" + world + " alllevels=" + DPGame.status.allLevelsUnlocked + " lite=" + DPGame.isLiteVersion);
										// Passing the last standard level, or any level beyond
										// world 0 in the lite build, unlocks the next world and
										// its first level in place of the next level.
										if (level + 1 > DPGame.info.worldInfoArray[world].firstCustomLevel - 2)
										{
											// With firstCustomLevel 32, the last standard level is
											// index 30. Passing it gives level + 1 = 31 > 30, so
											// the next world opens in place of a next level.
											unlocksNextWorld = true;
										}
										else if (world > 0 && DPGame.isLiteVersion)
										{
											unlocksNextWorld = true;
										}
										if (unlocksNextWorld)
										{
											// The world is only unlocked if a next world exists
											// and is still locked, so the save is never repeated
											// for a world already open.
											if (world < DPGame.info.worldInfoArray.Length - 1 && DPGame.status.worldStatusArray[world + 1].locked)
											{
												DPGame.status.worldStatusArray[world + 1].locked = false;
												DPGame.SaveWorldLockedState(world + 1);
												DPGame.status.worldStatusArray[world + 1].levelStatusArray[0].locked = false;
												DPGame.SaveLevelLockedState(world + 1, 0);
											}
										}
										else if (level + 1 < DPGame.info.worldInfoArray[world].firstCustomLevel - 1 && DPGame.status.worldStatusArray[world].levelStatusArray[level + 1].locked)
										{
											// Otherwise the next standard level opens, if it
											// exists and is still locked. With firstCustomLevel
											// 32, level 29 opens level 30, and level 30 takes the
											// world branch instead.
											DPGame.status.worldStatusArray[world].levelStatusArray[level + 1].locked = false;
											DPGame.SaveLevelLockedState(world, level + 1);
										}
										// World completion is worked out again only when the top
										// target is reached.
										if (ScoreKeeper.shotTotal >= DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[2])
										{
											DPGame.status.worldStatusArray[world].completed = DPGame.CalculateWorldCompletion(world);
										}
									}
								}
							}
							// Single player always scores as player index 0.
							player1 = ScoreKeeper.playerScoreArray[0] as Player;
							// Each character's made-basket flag is set and saved once, on that
							// character's first basket.
							if (!DPGame.status.characterStatusArray[player1.characterType].madeBasket)
							{
								DPGame.status.characterStatusArray[player1.characterType].madeBasket = true;
								DPGame.SaveCharacterMadeBasket(player1.characterType);
							}
							// Achievement checks run after the score and unlocks are saved. The
							// flag below marks achievements as needing to be sent again.
							DPGame.DetectAchievementOnBasket();
							updatedGameCenterAchievements = false;
							
							// The ball is deactivated before OnShotEnded and the replay save.
							SetBallActive(false);
							ScoreKeeper.OnShotEnded();
							// The replay is saved after the shot ends, so it holds the finished
							// attempt.
							SaveLevelReplay();
							if (perfectBallState == PerfectBallStateEnum.PostNotification)
							{
								SetPerfectBallState(PerfectBallStateEnum.PostResults);
								// The start screen is pushed under the perfect-ball result, so the
								// results panel follows when the result screen pops.
								PushFrontEndState(FrontEndStateEnum.InGameSinglePlayerStart);
								SetFrontEndState(FrontEndStateEnum.PerfectBallSuccessful);
							}
							else
							{
								// Without a perfect-ball result, the hud is put in its start state
								// and the start screen shows at once.
								hud.SetHudState(HudStateEnum.SinglePlayerStart);
								SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerStart);
							}
							bIsShotOverDelay = false;
						}
					}
					else
					{
						// No miss sound plays for the shot that arms the perfect-ball notice.
						if (perfectBallState != PerfectBallStateEnum.Idle || ScoreKeeper.shotsRemaining != (3 - ScoreKeeper.GetPerfectBallIndex()))
						{
							// The fail clip index is floor(Range(0, 0.999) × count). It is always
							// below the count, so it is a valid index.
							PlayAudioClip(randomFailClips[(int)Math.Floor(UnityEngine.Random.Range(0f, 0.999f)*randomFailClips.Length)]);
						}
						// The last miss ends the round and returns to the start screen. An earlier
						// miss only resets the ball for the next shot.
						if (ScoreKeeper.shotsRemaining == 0)
						{
							ScoreKeeper.OnShotEnded();
							bIsShotOverDelay = false;
							shotOverDelayTimer = 0;
							Time.timeScale = 1f;
							ResetShot();
							// shotsRemaining is forced to 0 after ResetShot, which may itself
							// change it.
							ScoreKeeper.shotsRemaining = 0;
							if (perfectBallState == PerfectBallStateEnum.PostNotification)
							{
								SetPerfectBallState(PerfectBallStateEnum.PostResults);
								PushFrontEndState(FrontEndStateEnum.InGameSinglePlayerStart);
								SetFrontEndState(FrontEndStateEnum.PerfectBallSuccessful);
							}
							else
							{
								SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerStart);
							}
						}
						else
						{
							// An earlier miss clears the score and resets the ball, but play stays
							// in this state.
							ScoreKeeper.ResetScore();
							ScoreKeeper.OnShotEnded();
							ResetShot();
							bIsShotOverDelay = false;
						}
					}
				}
			// This state returns, so nothing after the switch runs during single-player play.
			return;
			case FrontEndStateEnum.InGamePaused:

				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				// The pause window uses id 2, and DoPauseWindow draws its contents.
				GUI.Window(2, uiComponent8.rect, DoPauseWindow, string.Empty, toolbarWindowGUIStyle);
				
				uiComponent = uiComponentHash["RetryButton"] as UIComponent;
				// The resume area is the strip right of the retry button and above the toolbar.
				// Tapping it, or pressing menu, unpauses.
				if (GUI.Button(new Rect(uiComponent.rect.x + uiComponent.rect.width, 0, screenSize.x - uiComponent.rect.x - uiComponent.rect.width, uiComponent8.rect.y), string.Empty, transparentGUIStyle) || IsMenuDown())
				{
					PlayAudioClip(buttonPressClip);
					// Resuming restores time and input before the pop, so play continues from
					// where it was paused.
					Time.timeScale = 1f;
					ScoreKeeper.SetInputEnabled(true);
					SetFrontEndState(PopFrontEndState());
				}
				// Retry appears only in single player while shots remain. It replays the current
				// shot.
				if (ScoreKeeper.gameMode == GameModeEnum.SinglePlayer && ScoreKeeper.shotsRemaining > 0)
				{
					uiComponent = uiComponentHash["RetryButton"] as UIComponent;
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						ScoreKeeper.SetInputEnabled(true);
						// OnShotEnded and the delay fields are cleared, so the retried shot starts
						// with no made-basket delay pending.
						ScoreKeeper.OnShotEnded();
						PlayAudioClip(buttonPressClip);
						bIsShotOverDelay = false;
						shotOverDelayTimer = 0;
						Time.timeScale = 1f;
						// The paused state is popped and thrown away. The code sets the next state
						// itself in place of returning to it.
						PopFrontEndState();
						if (perfectBallState == PerfectBallStateEnum.PostNotification)
						{
							SetPerfectBallState(PerfectBallStateEnum.PostResults);
							PushFrontEndState(FrontEndStateEnum.InGameSinglePlayerPlaying);
							SetFrontEndState(FrontEndStateEnum.PerfectBallFailed);
						}
						else
						{
							SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerPlaying);
						}
						// ResetShot runs after the next state has been chosen.
						ResetShot();
					}
				}
				// The copy-the-shot retry works the same way but always returns to horse play.
				if (ScoreKeeper.gameMode == GameModeEnum.MultiplayerHorse && ScoreKeeper.shotsRemaining > 0)
				{
					uiComponent = uiComponentHash["RetryButton"] as UIComponent;
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						ScoreKeeper.SetInputEnabled(true);
						ScoreKeeper.OnShotEnded();
						PlayAudioClip(buttonPressClip);
						bIsShotOverDelay = false;
						shotOverDelayTimer = 0;
						Time.timeScale = 1f;
						PopFrontEndState();
						ResetShot();
						SetFrontEndState(FrontEndStateEnum.InGameMultiplayerHorsePlaying);
					}
				}
				if (ScoreKeeper.gameMode == GameModeEnum.SinglePlayer)
				{
					uiComponent = uiComponentHash["ResetButton"] as UIComponent;
					// Restart zeroes the remaining shots and turns input off. The relaunch state
					// then starts a fresh game.
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						PlayAudioClip(buttonPressClip);
						ScoreKeeper.OnShotEnded();
						bIsShotOverDelay = false;
						shotOverDelayTimer = 0;
						Time.timeScale = 1f;
						PopFrontEndState();
						// Restart sets remaining shots to 0 and goes through the relaunch state,
						// which counts a play and starts a new game.
						ScoreKeeper.shotsRemaining = 0;
						ScoreKeeper.SetInputEnabled(false);
						// A pending perfect-ball attempt shows the failed screen first, with the
						// relaunch state pushed under it.
						if (perfectBallState == PerfectBallStateEnum.PostNotification)
						{
							SetPerfectBallState(PerfectBallStateEnum.PostResults);
							PushFrontEndState(FrontEndStateEnum.InGameSinglePlayerRelaunching);
							SetFrontEndState(FrontEndStateEnum.PerfectBallFailed);
						}
						else
						{
							// Otherwise the perfect-ball state goes to Idle. The relaunch state
							// sets it again before picking a new perfect ball.
							SetPerfectBallState(PerfectBallStateEnum.Idle);
							SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerRelaunching);
						}

					}
				}
				// The mode is read once, so only one of the three end-turn branches below can run
				// in a call.
				GameModeEnum pausedGameMode = ScoreKeeper.gameMode;
				if (pausedGameMode == GameModeEnum.Test || pausedGameMode == GameModeEnum.SinglePlayer)
				{
					// End turn in single-player or test mode ends the round. It goes to the start
					// screen and sets the remaining shots to 0.
					uiComponent = uiComponentHash["SinglePlayerEndTurnButton"] as UIComponent;
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle) || IsBackDown())
					{
						ScoreKeeper.SetInputEnabled(true);
						ScoreKeeper.OnShotEnded();
						PlayAudioClip(buttonPressClip);
						bIsShotOverDelay = false;
						shotOverDelayTimer = 0;
						Time.timeScale = 1f;
						PopFrontEndState();
						if (perfectBallState == PerfectBallStateEnum.PostNotification)
						{
							SetPerfectBallState(PerfectBallStateEnum.PostResults);
							PushFrontEndState(FrontEndStateEnum.InGameSinglePlayerStart);
							SetFrontEndState(FrontEndStateEnum.PerfectBallFailed);
						}
						else
						{
							SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerStart);
						}
						// shotsRemaining is set to 0 after the state change but before ResetShot.
						ScoreKeeper.shotsRemaining = 0;
						ResetShot();
					}
				}
				else if (pausedGameMode == GameModeEnum.Multiplayer || pausedGameMode == GameModeEnum.OnlineMultiplayer)
				{
					uiComponent = uiComponentHash["MultiplayerEndTurnButton"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, endTurnButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle) || IsBackDown())
					{
						hud.StorePlayerTrajectoryArrow();
						ScoreKeeper.SetInputEnabled(true);
						// Ending a turn that was never shot still starts and finishes a shot. The
						// normal end-of-shot path in the playing state then hands the turn over.
						if(!ScoreKeeper.shotStarted)
						{
							ScoreKeeper.OnShotStarted();
						}
						PlayAudioClip(buttonPressClip);
						Time.timeScale = 1f;
						bIsShotOverDelay = false;
						shotOverDelayTimer = 0;
						SetFrontEndState(PopFrontEndState());
						// shotInProgress is cleared after the state is popped. With shotStarted
						// already true, the next playing call treats the shot as over.
						ScoreKeeper.shotInProgress = false;
						SetBallActive(false);
						Debug.Log("RESETTING ONLINE TURN START TIME -1-");
						// The online turn clock restarts, so the next player gets a full turn.
						DPGame.onlineTurnStartTime = Time.realtimeSinceStartup;
					}
				}
				else if (pausedGameMode == GameModeEnum.MultiplayerHorse || pausedGameMode == GameModeEnum.OnlineHorse)
				{
					// Copy-the-shot end turn zeroes the shots, pops back to play and clears
					// shotInProgress.
					uiComponent = uiComponentHash["SinglePlayerEndTurnButton"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, endTurnButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle) || IsBackDown())
					{
						PlayAudioClip(buttonPressClip);
						ScoreKeeper.SetInputEnabled(true);
						ScoreKeeper.shotsRemaining = 0;
						Time.timeScale = 1f;
						bIsShotOverDelay = false;
						shotOverDelayTimer = 0;
						Debug.Log("END TURN");
						SetFrontEndState(PopFrontEndState());
						ScoreKeeper.shotInProgress = false;
					}
				}
				// The full-width button is drawn after the pause controls, so they take the tap
				// first and this one absorbs taps that hit nothing. It reaches 4 pixels past each
				// edge so taps at the very edge are caught too.
				GUI.Button(new Rect(-4, -4, screenSize.x + 8, uiComponent8.rect.y + 4), string.Empty);
				
				// Button graphics are drawn after the invisible buttons, so the images sit on top
				// of the hit areas.
				if (ScoreKeeper.gameMode == GameModeEnum.SinglePlayer && ScoreKeeper.shotsRemaining > 0)
				{
					// The images use the same mode and shot conditions as the buttons they cover.
					uiComponent = uiComponentHash["RetryButton"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, retryButtonTexture);
				}
				if (ScoreKeeper.gameMode == GameModeEnum.MultiplayerHorse && ScoreKeeper.shotsRemaining > 0)
				{
					uiComponent = uiComponentHash["RetryButton"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, retryButtonTexture);
				}
				if (((ScoreKeeper.gameMode == GameModeEnum.Multiplayer) || (ScoreKeeper.gameMode == GameModeEnum.OnlineMultiplayer)))
				{
					uiComponent = uiComponentHash["MultiplayerEndTurnButton"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, endTurnButtonTexture);
				}
				if (ScoreKeeper.gameMode == GameModeEnum.SinglePlayer)
				{
					uiComponent = uiComponentHash["SinglePlayerEndTurnButton"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, endTurnButtonTexture);
					uiComponent = uiComponentHash["ResetButton"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, restartButtonTexture);
				}
				
				// When the local online turn times out while paused, input comes back on and the
				// game resumes so the timeout can end the turn.
				if(ScoreKeeper.gameMode == GameModeEnum.OnlineMultiplayer || ScoreKeeper.gameMode == GameModeEnum.OnlineHorse)
				{
					if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
					{
						if(Time.realtimeSinceStartup - DPGame.onlineTurnStartTime > DPGame.onlineMaxTurnTime)
						{
							// Input is turned back on before the pop, so the resumed state accepts
							// shots.
							ScoreKeeper.SetInputEnabled(true);
							SetFrontEndState(PopFrontEndState());
						}
					}
				}
				
				break;
			// The start screen is both the pre-game panel and the results panel, and
			// firstAttemptSinceLoad picks which one. A queued achievement replaces both.
			case FrontEndStateEnum.InGameSinglePlayerStart:
				
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				achievementNotification = null;
				achievementInfo = null;
				// An achievement waiting in the queue takes over the results panel. The first
				// queued notice is shown and shared.
				if (DPGame.achievementNotificationQueue.length > 0)
				{
					achievementNotification = DPGame.achievementNotificationQueue[0] as AchievementNotification;
					var indexTemp = 0;
					// The queued notice's name is matched against the achievement list, and the
					// first match is kept.
					while (indexTemp < DPGame.info.achievementInfoArray.Length)
					{
						candidateInfo = DPGame.info.achievementInfoArray[indexTemp] as AchievementInfo;
						if (candidateInfo.name == achievementNotification.name)
						{
							achievementInfo = candidateInfo;
							break;
						}
						indexTemp++;
					}
					// When no achievement matches the name, the share buttons are not made, and
					// the panel below draws nothing for the achievement.
					if (achievementInfo != null)
					{
						uiComponent = uiComponentHash["SinglePlayerResultsScreenTwitterButton"] as UIComponent;
						if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
						{
							Debug.Log("Twitter");
							// At tap time the notice at the front of the queue is read again, and
							// its info is looked up with GetAchievementInfoByName.
							postedNotification = DPGame.achievementNotificationQueue[0] as AchievementNotification;
							postedInfo = DPGame.GetAchievementInfoByName(postedNotification.name);
							// The post text is the name plus all description lines, then a link.
							tweet = "#BriteTraGame: " + postedNotification.name + "- ";
							if (postedInfo != null)
							{
								indexTemp = 0;
								while (indexTemp < postedInfo.descriptionLineArray.Length)
								{
									descriptionLine = postedInfo.descriptionLineArray[indexTemp] as DescriptionLine;
									// Description lines are joined with no separator between them.
									tweet += descriptionLine.line;
									indexTemp++;
								}
								tweet += " http://t.co/dJEqE8c";
								DPGame.twitterMessageQueue.push(new TwitterMessage(tweet));
								Debug.Log("TWITTER: Adding Message:" + postedNotification.name);
								// The prompt opens only when the share flow is idle. Otherwise the
								// message waits in the queue.
								if (DPGame.GetTwitterState() == TwitterStateEnum.Idle)
								{
									DPGame.SetTwitterState(TwitterStateEnum.AskingForAchievementPost);
								}
							}
						}
						uiComponent = uiComponentHash["SinglePlayerResultsScreenFacebookButton"] as UIComponent;
						// A tap is ignored while facebookCooldown is above 0. A post that goes
						// through starts a 3-second cooldown.
						if ((GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle) && !(facebookCooldown > 0f)))
						{
							Debug.Log("FACEBOOK");
							facebookCooldown = 3f;
							postedNotification = DPGame.achievementNotificationQueue[0] as AchievementNotification;
							postedInfo = DPGame.GetAchievementInfoByName(postedNotification.name);
							// caption starts as null. In C#, adding a string to null gives that
							// string, so the first line becomes the start of the caption.
							linkDescription = null;
							imageLink = null;
							caption = null;
							indexTemp = 0;
							while (indexTemp < postedInfo.descriptionLineArray.Length)
							{
								descriptionLine = postedInfo.descriptionLineArray[indexTemp] as DescriptionLine;
								caption += descriptionLine.line;
								indexTemp++;
							}
							link = "https://market.android.com/details?id=com.selterio.test.britetra";
							linkDescription = "BriteTra - " + postedNotification.name;
							imageLink = "http://www.rewards.example/images/app_icons/dp_app_icon_72.png";
							// The queue is cleared first so it only ever holds the latest post.
							DPGame.facebookMessageQueue.Clear();
							DPGame.facebookMessageQueue.push(new FacebookMessage(string.Empty, link, linkDescription, imageLink, caption));
							// With no valid session the flow logs in first and then sends.
							// Otherwise it sends at once.
							if (!FacebookAndroid.isSessionValid())
							{
								DPGame.SetFacebookState(FacebookStateEnum.LoggingIn);
							}
							else
							{
								DPGame.SetFacebookState(FacebookStateEnum.SendingMessage);
							}
						}
					}
				}
				else if (!firstAttemptSinceLoad)
				{
					// With no achievement queued, the share buttons post the high score, but only
					// once an attempt has been made since the level loaded.
					uiComponent = uiComponentHash["SinglePlayerResultsScreenTwitterButton"] as UIComponent;
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
					{
						Debug.Log("Twitter");
						// The post names this attempt's score, the world's display name and the
						// 1-based level number.
						DPGame.twitterMessageQueue.push(new TwitterMessage("#BriteTraGame:" + "High Score- " + ScoreKeeper.shotTotal + " points on " + DPGame.info.worldInfoArray[world].displayName + " Level " + (level + 1) + "! http://t.co/dJEqE8c"));
						if (DPGame.GetTwitterState() == TwitterStateEnum.Idle)
						{
							DPGame.SetTwitterState(TwitterStateEnum.AskingForHighScorePost);
						}
					}
					uiComponent = uiComponentHash["SinglePlayerResultsScreenFacebookButton"] as UIComponent;
					if ((GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle) && !(facebookCooldown > 0f)))
					{
						Debug.Log("Facebook");
						facebookCooldown = 3f;
						// The caption uses the saved high score, not this attempt's score.
						caption = DPGame.info.worldInfoArray[world].displayName + " Level " + (level + 1) + " - " + DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore;
						link = "https://market.android.com/details?id=com.selterio.test.britetra";
						linkDescription = "BriteTra - High Score!";
						imageLink = "http://www.rewards.example/images/app_icons/dp_app_icon_72.png";
						DPGame.facebookMessageQueue.Clear();
						DPGame.facebookMessageQueue.push(new FacebookMessage(string.Empty, link, linkDescription, imageLink, caption));
						if (!FacebookAndroid.isSessionValid())
						{
							DPGame.SetFacebookState(FacebookStateEnum.LoggingIn);
						}
						else
						{
							DPGame.SetFacebookState(FacebookStateEnum.SendingMessage);
						}
					}
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				// The full-screen button does nothing itself. It absorbs taps on the panel so they
				// do not reach the game behind.
				if (GUI.Button(new Rect(-4, -4, screenSize.x + 8, uiComponent8.rect.y + 4), string.Empty))
				{
				}
				uiComponent8 = uiComponentHash["SinglePlayerStartWindow"] as UIComponent;
				uiComponent = uiComponentHash["SinglePlayerStartWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent8.rect, backgroundPanelTexture);
				if (DPGame.achievementNotificationQueue.length > 0)
				{
					if (achievementInfo != null)
					{
						uiComponent = uiComponentHash["AchievementHeader"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, achievementHeaderTexture);
						// At 480 × 320 the small styles are used and up to three description lines
						// are shown. Larger screens show up to two lines.
						if (DPGame.GetCurrentResolution() == ResolutionsEnum.e480x320)
						{
							uiComponent = uiComponentHash["AchievementName"] as UIComponent;
							GUI.Label(uiComponent.rect, achievementInfo.name, headerTextGUIStyleSmall);
							uiComponent = uiComponentHash["AchievementDescriptionLine1"] as UIComponent;
							GUI.Label(uiComponent.rect, achievementInfo.descriptionLineArray[0].line, textGUIStyleSmall);
							if (achievementInfo.descriptionLineArray.Length > 1)
							{
								uiComponent = uiComponentHash["AchievementDescriptionLine2"] as UIComponent;
								GUI.Label(uiComponent.rect, achievementInfo.descriptionLineArray[1].line, textGUIStyleSmall);
								if (achievementInfo.descriptionLineArray.Length > 2)
								{
									uiComponent = uiComponentHash["AchievementDescriptionLine3"] as UIComponent;
									GUI.Label(uiComponent.rect, achievementInfo.descriptionLineArray[2].line, textGUIStyleSmall);
								}
							}
						}
						else
						{
							uiComponent = uiComponentHash["AchievementName"] as UIComponent;
							GUI.Label(uiComponent.rect, achievementInfo.name, headerTextGUIStyle);
							uiComponent = uiComponentHash["AchievementDescriptionLine1"] as UIComponent;
							GUI.Label(uiComponent.rect, achievementInfo.descriptionLineArray[0].line, textGUIStyle);
							if (achievementInfo.descriptionLineArray.Length > 1)
							{
								uiComponent = uiComponentHash["AchievementDescriptionLine2"] as UIComponent;
								GUI.Label(uiComponent.rect, achievementInfo.descriptionLineArray[1].line, textGUIStyle);
							}
						}
						uiComponent = uiComponentHash["SinglePlayerResultsScreenTwitterButton"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, twitterButtonTexture);
						uiComponent = uiComponentHash["SinglePlayerResultsScreenFacebookButton"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, facebookButtonTexture);
					}
				}
				else
				{
					if (!firstAttemptSinceLoad)
					{
						uiComponent = uiComponentHash["ResultsHeaderLabel"] as UIComponent;
						GUI.Label(uiComponent.rect, string.Empty, resultsLabelGUIStyle);
					}
					uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
					digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
					uiComponent8 = uiComponentHash["FontDigitText"] as UIComponent;
					digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
					uiComponent3 = uiComponentHash["StartScreenScore"] as UIComponent;
					// The old-high-score label shows on the first visit, and when this attempt did
					// not beat the score saved at relaunch.
					if (firstAttemptSinceLoad || (oldHighScore > ScoreKeeper.shotTotal))
					{
						uiComponent = uiComponentHash["HighScoreLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, startScreenOldHighScoreTexture);
						// The score is right-justified at the score column's x, on the label's y.
						// The old-score path uses fontTextureArray, and the new-score path uses
						// fontTextureArray2.
						Hud.DrawHudString(string.Empty + DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore, new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, false, true);
					}
					else
					{
						uiComponent = uiComponentHash["NewHighScoreLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, startScreenNewHighScoreTexture);
						Hud.DrawHudString(string.Empty + DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore, new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray2, HudStringJustificationEnum.Right, false, true);
					}
					if (!firstAttemptSinceLoad)
					{
						uiComponent = uiComponentHash["YourScoreLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, startScreenScoreTexture);
						Hud.DrawHudString(string.Empty + ScoreKeeper.shotTotal, new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, false, true);
					}
					if (!firstAttemptSinceLoad && !DPGame.currentLevelInfo.custom)
					{
						uiComponent = uiComponentHash["StartScreenStar1"] as UIComponent;
						// The stars run in reverse: star 1 needs targetScore[2], the hardest, and
						// star 3 needs targetScore[0].
						GUI.DrawTexture(uiComponent.rect, (ScoreKeeper.shotTotal < DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[2]) ? startScreenUnlitStarTexture : startScreenLitStarTexture);
						uiComponent = uiComponentHash["StartScreenStar2"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, (ScoreKeeper.shotTotal < DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[1]) ? startScreenUnlitStarTexture : startScreenLitStarTexture);
						uiComponent = uiComponentHash["StartScreenStar3"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, (ScoreKeeper.shotTotal < DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[0]) ? startScreenUnlitStarTexture : startScreenLitStarTexture);
					}
					// The message is picked in this order: good luck before any attempt, try again
					// below the first target, congratulations on the last standard level of the
					// last world, and great shot otherwise.
					if (firstAttemptSinceLoad)
					{
						uiComponent = uiComponentHash["SinglePlayerStartScreenGoodLuckMessage"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, goodLuckMessageTexture);
					}
					else if (!DPGame.currentLevelInfo.custom && (ScoreKeeper.shotTotal < DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[0]))
					{
						uiComponent = uiComponentHash["SinglePlayerResultsScreenTryAgainMessage"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, tryAgainMessageTexture);
					}
					else if (!DPGame.currentLevelInfo.custom && (world == (DPGame.info.worldInfoArray.Length - 1)) && (level == (DPGame.info.worldInfoArray[world].firstCustomLevel - 2)))
					{
						// The condition uses firstCustomLevel − 2 as the index of the last
						// standard level.
						uiComponent = uiComponentHash["SinglePlayerResultsScreenCongratsMessage"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, congratsMessageTexture);
					}
					else
					{
						uiComponent = uiComponentHash["SinglePlayerResultsScreenGreatShotMessage"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, greatShotMessageTexture);
					}
					if (!DPGame.currentLevelInfo.custom)
					{
						// Before any attempt, or below the first target, the first target is shown
						// as the goal.
						if (firstAttemptSinceLoad || (ScoreKeeper.shotTotal < DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[0]))
						{
							if (firstAttemptSinceLoad)
							{
								uiComponent = uiComponentHash["SinglePlayerStartScreenTargetLabel"] as UIComponent;
								uiComponent3 = uiComponentHash["SinglePlayerStartScreenTargetScore"] as UIComponent;
							}
							else
							{
								uiComponent = uiComponentHash["SinglePlayerResultsScreenTargetLabel"] as UIComponent;
								uiComponent3 = uiComponentHash["SinglePlayerResultsScreenTargetScore"] as UIComponent;
							}
							GUI.DrawTexture(uiComponent.rect, targetScoreTexture);
							Hud.DrawHudString(string.Empty + DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[0], new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, false, true);
						}
						else
						{
							// Below the last standard level, the next level's first target is
							// shown. In the lite build this applies only in world 0.
							if (level < DPGame.info.worldInfoArray[world].firstCustomLevel - 2)
							{
								if (!DPGame.isLiteVersion || world == 0)
								{
									uiComponent = uiComponentHash["SinglePlayerResultsScreenNextTargetLabel"] as UIComponent;
									GUI.DrawTexture(uiComponent.rect, nextTargetScoreTexture);
									uiComponent3 = uiComponentHash["SinglePlayerResultsScreenNextTargetScore"] as UIComponent;
									// The next level's first target is read at index level + 1.
									Hud.DrawHudString(string.Empty + DPGame.info.worldInfoArray[world].levelInfoArray[level + 1].targetScore[0], new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, false, true);
								}
								else if (!DPGame.isLiteVersion || world != (DPGame.info.worldInfoArray.Length - 1))
								{
									// Lite builds outside world 0 reach this branch instead of
									// seeing the next target.
									if (world == (DPGame.info.worldInfoArray.Length - 1) && level == (DPGame.info.worldInfoArray[world].firstCustomLevel - 2))
									{
										uiComponent = uiComponentHash["SinglePlayerResultsScreenBeatYourHighScoreMessage"] as UIComponent;
										GUI.DrawTexture(uiComponent.rect, beatYourHighScoreMessageTexture);
									}
									else
									{
										uiComponent = uiComponentHash["SinglePlayerResultsScreenOnToTheNextMessage"] as UIComponent;
										GUI.DrawTexture(uiComponent.rect, onToTheNextWorldTexture);
									}
								}
							}
							else if (!DPGame.isLiteVersion || world != (DPGame.info.worldInfoArray.Length - 1))
							{
								if (world == (DPGame.info.worldInfoArray.Length - 1) && level == (DPGame.info.worldInfoArray[world].firstCustomLevel - 2))
								{
									uiComponent = uiComponentHash["SinglePlayerResultsScreenBeatYourHighScoreMessage"] as UIComponent;
									GUI.DrawTexture(uiComponent.rect, beatYourHighScoreMessageTexture);
								}
								else
								{
									uiComponent = uiComponentHash["SinglePlayerResultsScreenOnToTheNextMessage"] as UIComponent;
									GUI.DrawTexture(uiComponent.rect, onToTheNextWorldTexture);
								}
							}
						}
					}
					if (!firstAttemptSinceLoad)
					{
						uiComponent = uiComponentHash["SinglePlayerResultsScreenTwitterButton"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, twitterButtonTexture);
						uiComponent = uiComponentHash["SinglePlayerResultsScreenFacebookButton"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, facebookButtonTexture);
					}
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				// The toolbar window is drawn last, with DoSinglePlayerStartToolbarWindow.
				GUI.Window(0, uiComponent8.rect, DoSinglePlayerStartToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				break;
			case FrontEndStateEnum.InGameMultiplayerStart:
				// In every two-player screen here, index 0 is player 1 and index 1 is player 2.
				player1 = ScoreKeeper.playerScoreArray[0] as Player;
				player = ScoreKeeper.playerScoreArray[1] as Player;
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				// The tap area covers the screen above the toolbar and reaches 4 pixels past the
				// left, top and right edges.
				if (GUI.Button(new Rect(-4, -4, screenSize.x + 8, uiComponent8.rect.y + 4), string.Empty))
				{
					PlayAudioClip(buttonPressClip);
					// While shots remain, a tap starts the next player's shot. Otherwise it starts
					// a new match with a fresh level recording.
					if (ScoreKeeper.shotsRemaining > 0)
					{
						if (!firstAttemptSinceLoad)
						{
							// The level is relaunched with recording on, except for the very first
							// attempt, which was already launched.
							RelaunchLevel(VCRINITMODE.RECORD);
						}
						if (ScoreKeeper.viewingInstantReplay)
						{
							ScoreKeeper.viewingInstantReplay = false;
						}
						ScoreKeeper.instantReplayAvailable = false;
						firstAttemptSinceLoad = false;
						ScoreKeeper.SetInputEnabled(true);
						SetFrontEndState(FrontEndStateEnum.InGameMultiplayerPlaying);
					}
					else
					{
						ScoreKeeper.instantReplayAvailable = false;
						// A finished match restarts the game and the level. firstAttemptSinceLoad
						// is set so the next tap does not relaunch the level a second time.
						ScoreKeeper.StartGame(GameModeEnum.Multiplayer);
						RelaunchLevel(VCRINITMODE.RECORD);
						firstAttemptSinceLoad = true;
					}
				}
				uiComponent8 = uiComponentHash["MultiplayerStartWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent8.rect, backgroundPanelTexture);
				// The header shows results when no shots remain, and otherwise shows whose turn it
				// is.
				if (ScoreKeeper.shotsRemaining == 0)
				{
					uiComponent = uiComponentHash["ResultsHeaderLabel"] as UIComponent;
					GUI.Label(uiComponent.rect, string.Empty, resultsLabelGUIStyle);
				}
				else if (ScoreKeeper.currentPlayerIndex == 0)
				{
					uiComponent = uiComponentHash["MultiplayerPlayer1HeaderLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player1HeaderTexture);
				}
				else
				{
					uiComponent = uiComponentHash["MultiplayerPlayer2HeaderLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player2HeaderTexture);
				}
				uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
				digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
				uiComponent8 = uiComponentHash["FontDigitText"] as UIComponent;
				digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
				uiComponent3 = uiComponentHash["MultiplayerStartScreenScore"] as UIComponent;
				uiComponent = uiComponentHash["MultiplayerPlayer1ScoreLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, player1Texture);
				Hud.DrawHudString(string.Empty + player1.totalScore, new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, false, true);
				uiComponent = uiComponentHash["MultiplayerPlayer1ShotsLeftLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, shotsRemainingTexture);
				// When it is player 2's turn, player 1 has already shot this round and shows one
				// ball fewer. For example, with 3 remaining on player 2's turn, player 1 shows 2.
				var player1BallsLeft = ScoreKeeper.currentPlayerIndex != 0 ? ScoreKeeper.shotsRemaining - 1 :ScoreKeeper.shotsRemaining;
				// There are three ball slots per player, and slot i is lit while i is below the
				// balls left. With 2 left, slots 0 and 1 are lit and slot 2 is grey.
				for (i = 0; i < 3; i++)
				{
					uiComponent = uiComponentHash["MultiplayerPlayer1Ball" + (i + 1)] as UIComponent;
					if (i < player1BallsLeft)
					{
						GUI.DrawTexture(uiComponent.rect, startScreenBallTexture);
					}
					else
					{
						GUI.DrawTexture(uiComponent.rect, startScreenGrayBallTexture);
					}
				}
				uiComponent = uiComponentHash["MultiplayerPlayer2ScoreLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, player2Texture);
				Hud.DrawHudString(string.Empty + player.totalScore, new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, false, true);
				uiComponent = uiComponentHash["MultiplayerPlayer2ShotsLeftLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, shotsRemainingTexture);
				for (i = 0; i < 3; i++)
				{
					uiComponent = uiComponentHash["MultiplayerPlayer2Ball" + (i + 1)] as UIComponent;
					if (i < ScoreKeeper.shotsRemaining)
					{
						GUI.DrawTexture(uiComponent.rect, startScreenBallTexture);
					}
					else
					{
						GUI.DrawTexture(uiComponent.rect, startScreenGrayBallTexture);
					}
				}
				// These lookups repeat the values read above. No rectangle has changed in between.
				uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
				digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
				uiComponent8 = uiComponentHash["FontDigitText"] as UIComponent;
				digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
				uiComponent3 = uiComponentHash["MultiplayerStartScreenScore"] as UIComponent;
				uiComponent8 = uiComponentHash["MultiplayerStartWindow"] as UIComponent;
				if (ScoreKeeper.shotsRemaining == 0)
				{
					// The winner is chosen only once no shots remain. Equal totals show a tie.
					if (player1.totalScore > player.totalScore)
					{
						uiComponent = uiComponentHash["Player1WinsLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, player1WinsTexture);
					}
					else if (player.totalScore > player1.totalScore)
					{
						uiComponent = uiComponentHash["Player2WinsLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, player2WinsTexture);
					}
					else
					{
						uiComponent = uiComponentHash["TieLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, tieTexture);
					}
				}
				else if (ScoreKeeper.currentPlayerIndex == 0)
				{
					uiComponent = uiComponentHash["MultiplayerPlayer1Shot"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player1ShotTexture);
				}
				else
				{
					uiComponent = uiComponentHash["MultiplayerPlayer2Shot"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player2ShotTexture);
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				// The toolbar window is drawn last, with DoMultiplayerStartToolbarWindow.
				GUI.Window(0, uiComponent8.rect, DoMultiplayerStartToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				break;
			case FrontEndStateEnum.InGameMultiplayerPlaying:
				// Pause in battle play works as in single player, including the back and menu
				// keys.
				if (!ScoreKeeper.shotStarted || ScoreKeeper.shotInProgress)
				{
					uiComponent = uiComponentHash["PauseButton"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, pauseButtonTexture);
					if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle) || IsBackDown() || IsMenuDown())
					{
						ScoreKeeper.SetInputEnabled(false);
						PlayAudioClip(buttonPressClip);
						Time.timeScale = 0f;
						PushFrontEndState(frontEndState);
						SetFrontEndState(FrontEndStateEnum.InGamePaused);
					}
				}
				basketball = DPGame.basketball.GetComponent("Basketball") as Basketball;
				if (ScoreKeeper.shotStarted && ((!ScoreKeeper.shotInProgress || (basketball.GetIdleTimer() > 0.2f) || (basketball.GetShotTimer() > 45f))))
				{
					// The player whose turn it is has their arrow reset on a made basket.
					player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;
					if (ScoreKeeper.madeBasket)
					{
						if (!bIsShotOverDelay)
						{
							// Zero scales and identity rotations clear this player's stored
							// previous aim arrow.
							player.prevArrowHeadScale = Vector3.zero;
							player.prevArrowHeadRotation = Quaternion.identity;
							player.prevArrowShaftScale = Vector3.zero;
							player.prevArrowShaftRotation = Quaternion.identity;
							// Range with integer bounds never returns the upper bound, so the clip
							// index is valid.
							PlayAudioClip(randomSuccessClips[UnityEngine.Random.Range(0, randomSuccessClips.Length)]);
							shotOverDelayTimer = shotOverDelayTime;
							Rigidbody ballRigidbody = DPGame.basketball.GetComponent(typeof(Rigidbody)) as Rigidbody;
							ballRigidbody.AddForce(((-ballRigidbody.velocity/Time.fixedDeltaTime)*ballRigidbody.mass));
							bIsShotOverDelay = true;
						}
						else if (shotOverDelayTimer <= 0 && !(ScoreKeeper.ballBonusTimer > 0) && !(ScoreKeeper.greatShotTimer > 0))
						{
							SetBallActive(false);
							ScoreKeeper.OnShotEnded();
							ScoreKeeper.SetInputEnabled(false);
							ScoreKeeper.ResetScore();
							SetFrontEndState(FrontEndStateEnum.InGameMultiplayerStart);
							bIsShotOverDelay = false;
						}
					}
					else
					{
						PlayAudioClip(randomFailClips[(int)Math.Floor(UnityEngine.Random.Range(0f, 0.999f)*randomFailClips.Length)]);
						// On a miss the aim arrow is stored, not cleared.
						hud.StorePlayerTrajectoryArrow();
						SetBallActive(false);
						ScoreKeeper.OnShotEnded();
						ScoreKeeper.SetInputEnabled(false);
						ScoreKeeper.ResetScore();
						SetFrontEndState(FrontEndStateEnum.InGameMultiplayerStart);
					}
				}
				return;
			case FrontEndStateEnum.InGameMultiplayerHorseStart:
				player1 = ScoreKeeper.playerScoreArray[0] as Player;
				player = ScoreKeeper.playerScoreArray[1] as Player;
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				if (GUI.Button(new Rect(-4, -4, screenSize.x + 8, uiComponent8.rect.y + 4), string.Empty))
				{
					PlayAudioClip(buttonPressClip);
					// When a replay is owed, the tap plays the shot to be copied first. The start
					// state is pushed so the replay returns here.
					if (ScoreKeeper.horseReplayRequired)
					{
						ScoreKeeper.horseReplayRequired = false;
						ScoreKeeper.viewingInstantReplay = true;
						ScoreKeeper.SetInputEnabled(false);
						ScoreKeeper.ResetScore();
						RelaunchLevel(VCRINITMODE.PLAY);
						PushFrontEndState(frontEndState);
						SetFrontEndState(FrontEndStateEnum.InGameInstantReplay);
					}
					else if (player1.horseLetters < 4 && player.horseLetters < 4)
					{
						PlayAudioClip(buttonPressClip);
						// The game goes on while both players have fewer than 4 letters. The first
						// visit skips the relaunch because the level is already loaded.
						if (!firstAttemptSinceLoad)
						{
							if (ScoreKeeper.horseState == HorseStateEnum.Copy)
							{
								// For a copy turn the level is relaunched paused, not recording,
								// so the recorded shot stays the one being copied.
								RelaunchLevel(VCRINITMODE.PAUSE);
							}
							else
							{
								RelaunchLevel(VCRINITMODE.RECORD);
							}
						}
						if (ScoreKeeper.viewingInstantReplay)
						{
							ScoreKeeper.viewingInstantReplay = false;
						}
						// Replay stays available during a copy turn so the shot can be watched
						// again.
						if (ScoreKeeper.horseState != HorseStateEnum.Copy)
						{
							Debug.Log("NO Instant Replay Available");
							ScoreKeeper.instantReplayAvailable = false;
						}
						firstAttemptSinceLoad = false;
						ScoreKeeper.SetInputEnabled(true);
						SetFrontEndState(FrontEndStateEnum.InGameMultiplayerHorsePlaying);
					}
					else
					{
						// Once a player has 4 letters, the tap starts a new copy-the-shot game and
						// stays on this start screen.
						ScoreKeeper.instantReplayAvailable = false;
						ScoreKeeper.StartGame(GameModeEnum.MultiplayerHorse);
						RelaunchLevel(VCRINITMODE.RECORD);
						ScoreKeeper.SetInputEnabled(false);
						SetFrontEndState(FrontEndStateEnum.InGameMultiplayerHorseStart);
					}
				}
				uiComponent8 = uiComponentHash["MultiplayerHorseStartWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent8.rect, backgroundPanelTexture);
				if (player1.horseLetters >= 4 || player.horseLetters >= 4)
				{
					uiComponent = uiComponentHash["ResultsHeaderLabel"] as UIComponent;
					GUI.Label(uiComponent.rect, string.Empty, resultsLabelGUIStyle);
				}
				else if (ScoreKeeper.currentPlayerIndex == 0)
				{
					uiComponent = uiComponentHash["MultiplayerPlayer1HeaderLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player1HeaderTexture);
				}
				else
				{
					uiComponent = uiComponentHash["MultiplayerPlayer2HeaderLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player2HeaderTexture);
				}
				player1 = ScoreKeeper.playerScoreArray[0] as Player;
				player = ScoreKeeper.playerScoreArray[1] as Player;
				// Reaching 4 letters loses, so player 1 at 4 means player 2 wins.
				if (player1.horseLetters >= 4)
				{
					uiComponent = uiComponentHash["Player2WinsLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player2WinsTexture);
				}
				else if (player.horseLetters >= 4)
				{
					uiComponent = uiComponentHash["Player1WinsLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player1WinsTexture);
				}
				else
				{
					// Free means the current player may take any shot. Copy means they must copy
					// the other player's last shot.
					horseState = ScoreKeeper.horseState;
					if (horseState == HorseStateEnum.Free)
					{
						uiComponent = uiComponentHash["MakeAnyShotLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, makeAnyShotTexture);
					}
					else if (horseState == HorseStateEnum.Copy)
					{
						if (ScoreKeeper.currentPlayerIndex == 0)
						{
							uiComponent = uiComponentHash["CopyPlayer2ShotLabel"] as UIComponent;
							GUI.DrawTexture(uiComponent.rect, copyPlayer2ShotTexture);
						}
						else
						{
							uiComponent = uiComponentHash["CopyPlayer1ShotLabel"] as UIComponent;
							GUI.DrawTexture(uiComponent.rect, copyPlayer1ShotTexture);
						}
					}
				}
				uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
				digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
				uiComponent8 = uiComponentHash["HorseFontDigitText"] as UIComponent;
				digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
				uiComponent3 = uiComponentHash["MultiplayerHorseStartScreenScore"] as UIComponent;
				uiComponent = uiComponentHash["MultiplayerHorsePlayer1ScoreLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, player1Texture);
				// Each player's letters come from CreateHorseLettersString with that player's
				// index.
				Hud.DrawHudString(CreateHorseLettersString(0), new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, true, true);
				uiComponent = uiComponentHash["MultiplayerHorsePlayer2ScoreLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, player2Texture);
				Hud.DrawHudString(CreateHorseLettersString(1), new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, true, true);
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoMultiplayerHorseStartToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				break;
			case FrontEndStateEnum.InGameMultiplayerHorsePlaying:
				// Horse play has a pause button but no back or menu key shortcut.
				uiComponent = uiComponentHash["PauseButton"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, pauseButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					Time.timeScale = 0f;
					PushFrontEndState(frontEndState);
					ScoreKeeper.SetInputEnabled(false);
					SetFrontEndState(FrontEndStateEnum.InGamePaused);
				}
				basketball = DPGame.basketball.GetComponent("Basketball") as Basketball;
				if (ScoreKeeper.shotStarted && ((!ScoreKeeper.shotInProgress || (basketball.GetIdleTimer() > 0.2f) || (basketball.GetShotTimer() > 45f))))
				{
					player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;
					if (ScoreKeeper.madeBasket)
					{
						if (!bIsShotOverDelay)
						{
							player.prevArrowHeadScale = Vector3.zero;
							player.prevArrowHeadRotation = Quaternion.identity;
							player.prevArrowShaftScale = Vector3.zero;
							player.prevArrowShaftRotation = Quaternion.identity;
							shotOverDelayTimer = shotOverDelayTime;
							Rigidbody ballRigidbody = DPGame.basketball.GetComponent(typeof(Rigidbody)) as Rigidbody;
							ballRigidbody.AddForce(((-ballRigidbody.velocity/Time.fixedDeltaTime)*ballRigidbody.mass));
							bIsShotOverDelay = true;
						}
						else if (shotOverDelayTimer <= 0 && !(ScoreKeeper.ballBonusTimer > 0) && !(ScoreKeeper.greatShotTimer > 0))
						{
							SetBallActive(false);
							ScoreKeeper.OnShotEnded();
							ScoreKeeper.ResetScore();
							ScoreKeeper.SetInputEnabled(false);
							SetFrontEndState(FrontEndStateEnum.InGameMultiplayerHorseStart);
							bIsShotOverDelay = false;
						}
					}
					else
					{
						PlayAudioClip(randomFailClips[UnityEngine.Random.Range(0, randomFailClips.Length)]);
						// In the copy-the-shot game a miss ends the turn only when no shots
						// remain. Otherwise the ball resets for another try.
						if (ScoreKeeper.shotsRemaining == 0)
						{
							hud.StorePlayerTrajectoryArrow();
							SetBallActive(false);
							ScoreKeeper.OnShotEnded();
							ScoreKeeper.ResetScore();
							bIsShotOverDelay = false;
							shotOverDelayTimer = 0;
							ResetShot();
							// shotsRemaining is set to 0 again after ResetShot, as in single
							// player.
							ScoreKeeper.shotsRemaining = 0;
							SetFrontEndState(FrontEndStateEnum.InGameMultiplayerHorseStart);
						}
						else
						{
							ScoreKeeper.OnShotEnded();
							ScoreKeeper.ResetScore();
							ResetShot();
							bIsShotOverDelay = false;
						}
					}
				}
				return;
			case FrontEndStateEnum.OnlineHorseLocalPlayerStart:
				player1 = ScoreKeeper.playerScoreArray[0] as Player;
				player = ScoreKeeper.playerScoreArray[1] as Player;
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				// Only the player whose turn it is may start play. The other side just sees the
				// status messages.
				if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
				{
					if(GUI.Button(new Rect(-4, -4, screenSize.x + 8, uiComponent8.rect.y + 4), string.Empty))
					{
						PlayAudioClip(buttonPressClip);
						if (ScoreKeeper.horseReplayRequired)
						{
							ScoreKeeper.horseReplayRequired = false;
							ScoreKeeper.viewingInstantReplay = true;
							ScoreKeeper.SetInputEnabled(false);
							ScoreKeeper.ResetScore();
							RelaunchLevel(VCRINITMODE.PLAY);
							PushFrontEndState(frontEndState);
							SetFrontEndState(FrontEndStateEnum.InGameInstantReplay);
						}
						else if (player1.horseLetters < 4 && player.horseLetters < 4)
						{
							PlayAudioClip(buttonPressClip);
							// Online copy play resets the score before it relaunches the level.
							ScoreKeeper.ResetScore();
							if (!firstAttemptSinceLoad)
							{
								if (ScoreKeeper.horseState == HorseStateEnum.Copy)
								{
									RelaunchLevel(VCRINITMODE.PAUSE);
								}
								else
								{
									RelaunchLevel(VCRINITMODE.RECORD);
								}
							}
							if (ScoreKeeper.viewingInstantReplay)
							{
								ScoreKeeper.viewingInstantReplay = false;
							}
							if (ScoreKeeper.horseState != HorseStateEnum.Copy)
							{
								Debug.Log("NO Instant Replay Available");
								ScoreKeeper.instantReplayAvailable = false;
							}
							firstAttemptSinceLoad = false;
							ScoreKeeper.SetInputEnabled(true);
							SetFrontEndState(FrontEndStateEnum.OnlineHorseLocalPlayerPlaying);
						}
						else
						{
							ScoreKeeper.instantReplayAvailable = false;
							ScoreKeeper.StartGame(GameModeEnum.MultiplayerHorse);
							RelaunchLevel(VCRINITMODE.RECORD);
							ScoreKeeper.SetInputEnabled(false);
							SetFrontEndState(FrontEndStateEnum.InGameMultiplayerHorseStart);
						}
					}
				}
				uiComponent8 = uiComponentHash["MultiplayerHorseStartWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent8.rect, backgroundPanelTexture);
				// On the first visit, the start screen tells the local player which side they are
				// on.
				if(firstAttemptSinceLoad)
				{
					if(localPlayerIsPlayer1)
					{
						uiComponent = uiComponentHash["YouArePlayer1Header"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, onlineYouArePlayer1Texture);
					}
					else
					{
						uiComponent8 = uiComponentHash["YouArePlayer2Header"] as UIComponent;
						GUI.DrawTexture(uiComponent8.rect, onlineYouArePlayer2Texture);
					}
				}
				else
				{
					if (player1.horseLetters >= 4 || player.horseLetters >= 4)
					{
						uiComponent = uiComponentHash["ResultsHeaderLabel"] as UIComponent;
						GUI.Label(uiComponent.rect, string.Empty, resultsLabelGUIStyle);
					}
					else if (ScoreKeeper.currentPlayerIndex == 0)
					{
						uiComponent = uiComponentHash["MultiplayerPlayer1HeaderLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, player1HeaderTexture);
					}
					else
					{
						uiComponent = uiComponentHash["MultiplayerPlayer2HeaderLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, player2HeaderTexture);
					}
				}
				player1 = ScoreKeeper.playerScoreArray[0] as Player;
				player = ScoreKeeper.playerScoreArray[1] as Player;
				// A quit confirmation replaces the winner and turn messages.
				if(confirmingQuit)
				{
					uiComponent = uiComponentHash["OnlineQuitConfirmationLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, onlineQuitConfirmationTexture);
				}
				else if(player1.horseLetters >= 4)
				{
					uiComponent = uiComponentHash["Player2WinsLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player2WinsTexture);
				}
				else if(player.horseLetters >= 4)
				{
					uiComponent = uiComponentHash["Player1WinsLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, player1WinsTexture);
				}
				else
				{
					if (ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
					{
						horseState = ScoreKeeper.horseState;
						if (horseState == HorseStateEnum.Free)
						{
							uiComponent8 = uiComponentHash["MakeAnyShotLabel"] as UIComponent;
							GUI.DrawTexture(uiComponent8.rect, makeAnyShotTexture);
						}
						else if (horseState == HorseStateEnum.Copy)
						{
							if (ScoreKeeper.currentPlayerIndex == 0)
							{
								uiComponent = uiComponentHash["CopyPlayer2ShotLabel"] as UIComponent;
								GUI.DrawTexture(uiComponent.rect, copyPlayer2ShotTexture);
							}
							else
							{
								uiComponent8 = uiComponentHash["CopyPlayer1ShotLabel"] as UIComponent;
								GUI.DrawTexture(uiComponent8.rect, copyPlayer1ShotTexture);
							}
						}
					}
					else
					{
						// The remote player's last sent shot state picks the waiting, in-air,
						// missed, made or disconnected message.
						remoteShotState = remotePlayerShotState;
						if (remoteShotState == ShotStateEnum.Aiming)
						{
							uiComponent8 = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							// The waiting message names the other player: player 1 when the local
							// player is player 2, and the reverse.
							GUI.DrawTexture(uiComponent8.rect, !localPlayerIsPlayer1 ? onlineWaitingForPlayer1Texture : onlineWaitingForPlayer2Texture);
						}
						else if (remoteShotState == ShotStateEnum.Airborne)
						{
							uiComponent8 = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							GUI.Label(uiComponent8.rect, onlineBallInAirTexture);
						}
						else if (remoteShotState == ShotStateEnum.Missed)
						{
							uiComponent8 = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							GUI.Label(uiComponent8.rect, !localPlayerIsPlayer1 ? onlinePlayer1MissedShotTexture : onlinePlayer2MissedShotTexture);
						}
						else if (remoteShotState == ShotStateEnum.Made)
						{
							uiComponent = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							GUI.Label(uiComponent.rect, !localPlayerIsPlayer1 ? onlinePlayer1MadeShotTexture : onlinePlayer2MadeShotTexture);
						}
						else if (remoteShotState == ShotStateEnum.Disconnected)
						{
							uiComponent8 = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							GUI.Label(uiComponent8.rect, !localPlayerIsPlayer1 ? onlinePlayer1DisconnectedTexture : onlinePlayer2DisconnectedTexture);
						}
					}
				}
				uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
				digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
				uiComponent8 = uiComponentHash["HorseFontDigitText"] as UIComponent;
				digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
				uiComponent3 = uiComponentHash["MultiplayerHorseStartScreenScore"] as UIComponent;
				uiComponent = uiComponentHash["MultiplayerHorsePlayer1ScoreLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, player1Texture);
				Hud.DrawHudString(CreateHorseLettersString(0), new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, true, true);
				uiComponent = uiComponentHash["MultiplayerHorsePlayer2ScoreLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, player2Texture);
				Hud.DrawHudString(CreateHorseLettersString(1), new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, true, true);
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoOnlineHorseStartToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				return;
			case FrontEndStateEnum.OnlineHorseLocalPlayerPlaying:
				uiComponent = uiComponentHash["PauseButton"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, pauseButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					Time.timeScale = 0f;
					PushFrontEndState(frontEndState);
					ScoreKeeper.SetInputEnabled(false);
					SetFrontEndState(FrontEndStateEnum.InGamePaused);
				}
				// A lost connection is set first but is overwritten by the shot-progress checks
				// below, which always assign a state.
				if(!remotePlayerConnected)
				{
					ScoreKeeper.shotState = ShotStateEnum.Disconnected;
				}
				// The shot state is Aiming before the shot, and Airborne while in flight with a
				// collision step other than −1. After that it is Made or Missed.
				if(!ScoreKeeper.shotStarted)
				{
					ScoreKeeper.shotState = ShotStateEnum.Aiming;
				}
				else if(ScoreKeeper.shotInProgress && ScoreKeeper.horseCurrentCollisionStep != -1)
				{
					ScoreKeeper.shotState = ShotStateEnum.Airborne;
				}
				else
				{
					if(ScoreKeeper.madeBasket)
					{
						ScoreKeeper.shotState = ShotStateEnum.Made;
					}
					else
					{
						ScoreKeeper.shotState = ShotStateEnum.Missed;
					}
				}
				// The shot state is sent to the peer only when it changes, not every frame.
				if(ScoreKeeper.shotState != oldShotState)
				{
					// The state goes to the FrontEnd object's OnlineHandleShotStateUpdateMessage
					// on the peer, as the enum's name in text.
					GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHandleShotStateUpdateMessage", "" + ScoreKeeper.shotState, true);
					oldShotState = ScoreKeeper.shotState;
				}
				if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
				{
					// A timeout marks the shot as started and finished, so the block below then
					// sends the turn result.
					if(Time.realtimeSinceStartup - DPGame.onlineTurnStartTime > DPGame.onlineMaxTurnTime)
					{
						bIsShotOverDelay = false;
						shotOverDelayTimer = 0;
						ScoreKeeper.shotStarted = true;
						ScoreKeeper.shotInProgress = false;
						SetBallActive(false);
						Debug.Log("ONLINE TIMEOUT");
					}
				}
				basketball = DPGame.basketball.GetComponent("Basketball") as Basketball;
				if(ScoreKeeper.shotStarted && ((!ScoreKeeper.shotInProgress || (basketball.GetIdleTimer() > 0.2f) || (basketball.GetShotTimer() > 45f))))
				{
					Debug.Log("SHOT ENDED");
					Debug.Log("RESETTING ONLINE TURN START TIME -2-");
					// The turn clock restarts as the shot ends, so the other player's turn is
					// timed from here.
					DPGame.onlineTurnStartTime = Time.realtimeSinceStartup;
					// The turn clock is reset on every call that passes this test, including the
					// calls spent waiting out the made-basket delay.
					player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;
					horseShotResults = null;
					string horseShotResultsString = null;
					if (ScoreKeeper.madeBasket)
					{
						if (!bIsShotOverDelay)
						{
							player.prevArrowHeadScale = Vector3.zero;
							player.prevArrowHeadRotation = Quaternion.identity;
							player.prevArrowShaftScale = Vector3.zero;
							player.prevArrowShaftRotation = Quaternion.identity;
							shotOverDelayTimer = shotOverDelayTime;
							Rigidbody ballRigidbody = DPGame.basketball.GetComponent(typeof(Rigidbody)) as Rigidbody;
							ballRigidbody.AddForce(((-ballRigidbody.velocity/Time.fixedDeltaTime)*ballRigidbody.mass));
							bIsShotOverDelay = true;
						}
						else if (shotOverDelayTimer <= 0 && !(ScoreKeeper.ballBonusTimer > 0) && !(ScoreKeeper.greatShotTimer > 0))
						{
							SetBallActive(false);
							ScoreKeeper.OnShotEnded();
							ScoreKeeper.ResetScore();
							// oldShotState is set back to Aiming ready for the next turn, so only
							// a change away from Aiming is sent then.
							oldShotState = ShotStateEnum.Aiming;
							ScoreKeeper.SetInputEnabled(false);
							horseShotResults = new HorseShotResults();
							horseShotResults.shotMade = true;
							if (ScoreKeeper.horseState == HorseStateEnum.Copy)
							{
								// In a copy turn the result carries the local player's setup for
								// the peer.
								player = ScoreKeeper.playerScoreArray[localPlayerIsPlayer1 ? 0 : 1] as Player;
								horseShotResults.characterType = player.characterType;
								horseShotResults.ballType = player.ballType;
							}
							// The breadcrumb and collision lists are sent as arrays inside the
							// XML, so the peer can replay the path.
							horseShotResults.horseBreadcrumbArray = ScoreKeeper.horseBreadcrumbArray.ToBuiltin(typeof(HorseBreadcrumb)) as HorseBreadcrumb[];
							horseShotResults.horseCollisionArray = ScoreKeeper.horseCollisionArray.ToBuiltin(typeof(HorseCollision)) as HorseCollision[];
							// The results object is turned into a string with
							// BLEEDXML.SerializeObject and goes to the peer's
							// OnlineHorseHandleEndTurnMessage.
							horseShotResultsString = BLEEDXML.SerializeObject(horseShotResults);
							GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHorseHandleEndTurnMessage", horseShotResultsString, true);
							SetFrontEndState(FrontEndStateEnum.OnlineHorseLocalPlayerStart);
							bIsShotOverDelay = false;
						}
					}
					else
					{
						PlayAudioClip(randomFailClips[UnityEngine.Random.Range(0, randomFailClips.Length)]);
						hud.StorePlayerTrajectoryArrow();
						SetBallActive(false);
						ScoreKeeper.OnShotEnded();
						ScoreKeeper.ResetScore();
						oldShotState = ShotStateEnum.Aiming;
						ScoreKeeper.SetInputEnabled(false);
						// A miss sends only the made flag and the path. No character or ball is
						// set.
						horseShotResults = new HorseShotResults();
						horseShotResults.shotMade = false;
						horseShotResults.horseBreadcrumbArray = ScoreKeeper.horseBreadcrumbArray.ToBuiltin(typeof(HorseBreadcrumb)) as HorseBreadcrumb[];
						horseShotResults.horseCollisionArray = ScoreKeeper.horseCollisionArray.ToBuiltin(typeof(HorseCollision)) as HorseCollision[];
						horseShotResultsString = BLEEDXML.SerializeObject(horseShotResults);
						GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHorseHandleEndTurnMessage", horseShotResultsString, true);
						SetFrontEndState(FrontEndStateEnum.OnlineHorseLocalPlayerStart);
					}
				}
				break;
			case FrontEndStateEnum.OnlineLocalPlayerStart:
				player1 = ScoreKeeper.playerScoreArray[0] as Player;
				player = ScoreKeeper.playerScoreArray[1] as Player;
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				if (GUI.Button(new Rect(-4, -4, screenSize.x + 8, uiComponent8.rect.y + 4), string.Empty))
				{
					// Only the local player's turn, with shots left, can start play from this
					// screen. Other taps are absorbed.
					if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
					{
						if(ScoreKeeper.shotsRemaining > 0)
						{
							PlayAudioClip(buttonPressClip);
							if (!firstAttemptSinceLoad)
							{
								RelaunchLevel(VCRINITMODE.RECORD);
							}
							if (ScoreKeeper.viewingInstantReplay)
							{
								ScoreKeeper.viewingInstantReplay = false;
							}
							ScoreKeeper.instantReplayAvailable = false;
							firstAttemptSinceLoad = false;
							ScoreKeeper.SetInputEnabled(true);
							SetFrontEndState(FrontEndStateEnum.OnlineLocalPlayerPlaying);
						}
					}
				}
				uiComponent8 = uiComponentHash["MultiplayerStartWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent8.rect, backgroundPanelTexture);
				if(firstAttemptSinceLoad)
				{
					if(localPlayerIsPlayer1)
					{
						uiComponent = uiComponentHash["YouArePlayer1Header"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, onlineYouArePlayer1Texture);
					}
					else
					{
						uiComponent8 = uiComponentHash["YouArePlayer2Header"] as UIComponent;
						GUI.DrawTexture(uiComponent8.rect, onlineYouArePlayer2Texture);
					}
				}
				else
				{
					if (ScoreKeeper.shotsRemaining == 0)
					{
						uiComponent = uiComponentHash["ResultsHeaderLabel"] as UIComponent;
						GUI.Label(uiComponent.rect, string.Empty, resultsLabelGUIStyle);
					}
					else if (ScoreKeeper.currentPlayerIndex == 0)
					{
						uiComponent = uiComponentHash["MultiplayerPlayer1HeaderLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, player1HeaderTexture);
					}
					else
					{
						uiComponent = uiComponentHash["MultiplayerPlayer2HeaderLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, player2HeaderTexture);
					}
				}
				uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
				digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
				uiComponent8 = uiComponentHash["FontDigitText"] as UIComponent;
				digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
				uiComponent3 = uiComponentHash["MultiplayerStartScreenScore"] as UIComponent;
				uiComponent = uiComponentHash["MultiplayerPlayer1ScoreLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, player1Texture);
				Hud.DrawHudString(string.Empty + player1.totalScore, new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, false, true);
				uiComponent = uiComponentHash["MultiplayerPlayer1ShotsLeftLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, shotsRemainingTexture);
				// player1BallsLeft reuses the variable declared in the local battle case, because
				// the switch is one scope.
				player1BallsLeft = ScoreKeeper.currentPlayerIndex != 0 ? ScoreKeeper.shotsRemaining - 1 : ScoreKeeper.shotsRemaining;
				// Online start screens draw only the balls still left. Local play draws grey balls
				// for the ones used.
				for (i = 0; i < player1BallsLeft; i++)
				{
					uiComponent = uiComponentHash["MultiplayerPlayer1Ball" + (i + 1)] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, startScreenBallTexture);
				}
				uiComponent = uiComponentHash["MultiplayerPlayer2ScoreLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, player2Texture);
				Hud.DrawHudString(string.Empty + player.totalScore, new Vector2(uiComponent3.rect.x, uiComponent.rect.y), digitSize, digitTextSize, hud.fontTextureArray, HudStringJustificationEnum.Right, false, true);
				uiComponent = uiComponentHash["MultiplayerPlayer2ShotsLeftLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, shotsRemainingTexture);
				for (i = 0; i < ScoreKeeper.shotsRemaining; i++)
				{
					uiComponent = uiComponentHash["MultiplayerPlayer2Ball" + (i + 1)] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, startScreenBallTexture);
				}
				uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
				digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
				uiComponent8 = uiComponentHash["FontDigitText"] as UIComponent;
				digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
				uiComponent3 = uiComponentHash["MultiplayerStartScreenScore"] as UIComponent;
				uiComponent8 = uiComponentHash["MultiplayerStartWindow"] as UIComponent;
				// A quit confirmation takes the place of the winner and turn messages here too.
				if (confirmingQuit)
				{
					uiComponent = uiComponentHash["OnlineQuitConfirmationLabel"] as UIComponent;
					GUI.DrawTexture(uiComponent.rect, onlineQuitConfirmationTexture);
				}
				else if (ScoreKeeper.shotsRemaining == 0)
				{
					if (player1.totalScore > player.totalScore)
					{
						uiComponent = uiComponentHash["Player1WinsLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, player1WinsTexture);
					}
					else if (player.totalScore > player1.totalScore)
					{
						uiComponent = uiComponentHash["Player2WinsLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, player2WinsTexture);
					}
					else
					{
						uiComponent = uiComponentHash["TieLabel"] as UIComponent;
						GUI.DrawTexture(uiComponent.rect, tieTexture);
					}
				}
				else
				{
					if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
					{
						if (ScoreKeeper.currentPlayerIndex == 0)
						{
							uiComponent8 = uiComponentHash["MultiplayerPlayer1Shot"] as UIComponent;
							GUI.DrawTexture(uiComponent8.rect, player1ShotTexture);
						}
						else
						{
							uiComponent8 = uiComponentHash["MultiplayerPlayer2Shot"] as UIComponent;
							GUI.DrawTexture(uiComponent8.rect, player2ShotTexture);
						}
					}
					else
					{
						remoteShotState = remotePlayerShotState;
						if (remoteShotState == ShotStateEnum.Aiming)
						{
							uiComponent = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							GUI.DrawTexture(uiComponent.rect, !localPlayerIsPlayer1 ? onlineWaitingForPlayer1Texture : onlineWaitingForPlayer2Texture);
						}
						else if (remoteShotState == ShotStateEnum.Airborne)
						{
							uiComponent8 = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							GUI.Label(uiComponent8.rect, onlineBallInAirTexture);
						}
						else if (remoteShotState == ShotStateEnum.Missed)
						{
							uiComponent8 = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							GUI.Label(uiComponent8.rect, !localPlayerIsPlayer1 ? onlinePlayer1MissedShotTexture : onlinePlayer2MissedShotTexture);
						}
						else if (remoteShotState == ShotStateEnum.Made)
						{
							uiComponent = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							GUI.Label(uiComponent.rect, !localPlayerIsPlayer1 ? onlinePlayer1MadeShotTexture : onlinePlayer2MadeShotTexture);
						}
						else if (remoteShotState == ShotStateEnum.Disconnected)
						{
							uiComponent8 = uiComponentHash["OnlineMessageLabel"] as UIComponent;
							GUI.Label(uiComponent8.rect, !localPlayerIsPlayer1 ? onlinePlayer1DisconnectedTexture : onlinePlayer2DisconnectedTexture);
						}
					}
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoOnlineMultiplayerStartToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				
				// When the turn time runs out on the start screen, play begins by itself, so a
				// player who is away still takes the turn.
				if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
				{
					if(ScoreKeeper.shotsRemaining > 0)
					{
						if(Time.realtimeSinceStartup - DPGame.onlineTurnStartTime > DPGame.onlineMaxTurnTime)
						{
							// firstAttemptSinceLoad is cleared, so the first-visit header does not
							// show on the next start screen.
							firstAttemptSinceLoad = false;
							SetFrontEndState(FrontEndStateEnum.OnlineLocalPlayerPlaying);
						}
					}
				}
				break;
			// Online battle play follows online copy-the-shot play, but what it sends at the end
			// is a ShotResults with the score and setup.
			case FrontEndStateEnum.OnlineLocalPlayerPlaying:
				uiComponent = uiComponentHash["PauseButton"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, pauseButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					Time.timeScale = 0f;
					PushFrontEndState(frontEndState);
					ScoreKeeper.SetInputEnabled(false);
					SetFrontEndState(FrontEndStateEnum.InGamePaused);
				}
				if(!remotePlayerConnected)
				{
					ScoreKeeper.shotState = ShotStateEnum.Disconnected;
				}
				if(!ScoreKeeper.shotStarted)
				{
					ScoreKeeper.shotState = ShotStateEnum.Aiming;
				}
				else if(ScoreKeeper.shotInProgress && ScoreKeeper.horseCurrentCollisionStep != -1)
				{
					ScoreKeeper.shotState = ShotStateEnum.Airborne;
				}
				else
				{
					if(ScoreKeeper.madeBasket)
					{
						ScoreKeeper.shotState = ShotStateEnum.Made;
					}
					else
					{
						ScoreKeeper.shotState = ShotStateEnum.Missed;
					}
				}
				if(ScoreKeeper.shotState != oldShotState)
				{
					GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHandleShotStateUpdateMessage", "" + ScoreKeeper.shotState, true);
					oldShotState = ScoreKeeper.shotState;
				}
				if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
				{
					if(Time.realtimeSinceStartup - DPGame.onlineTurnStartTime > DPGame.onlineMaxTurnTime)
					{
						bIsShotOverDelay = false;
						shotOverDelayTimer = 0;
						// A timeout marks the shot as started and finished, so the end-of-shot
						// block sends a result this same frame.
						ScoreKeeper.shotStarted = true;
						ScoreKeeper.shotInProgress = false;
						SetBallActive(false);
						Debug.Log("ONLINE TIMEOUT");
					}
				}
				basketball = DPGame.basketball.GetComponent("Basketball") as Basketball;
				shotResults = null;
				string xml = null;
				if(ScoreKeeper.shotStarted && ((!ScoreKeeper.shotInProgress || (basketball.GetIdleTimer() > 0.2f) || (basketball.GetShotTimer() > 45f))))
				{
					Debug.Log("RESETTING ONLINE TURN START TIME -3-");
					// The turn clock restarts on every call that passes the end-of-shot test, as
					// in online copy play.
					DPGame.onlineTurnStartTime = Time.realtimeSinceStartup;
					player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;
					if (ScoreKeeper.madeBasket)
					{
						if (!bIsShotOverDelay)
						{
							player.prevArrowHeadScale = Vector3.zero;
							player.prevArrowHeadRotation = Quaternion.identity;
							player.prevArrowShaftScale = Vector3.zero;
							player.prevArrowShaftRotation = Quaternion.identity;
							PlayAudioClip(randomSuccessClips[UnityEngine.Random.Range(0, randomSuccessClips.Length)]);
							shotOverDelayTimer = shotOverDelayTime;
							Rigidbody ballRigidbody = DPGame.basketball.GetComponent(typeof(Rigidbody)) as Rigidbody;
							ballRigidbody.AddForce(((-ballRigidbody.velocity/Time.fixedDeltaTime)*ballRigidbody.mass));
							bIsShotOverDelay = true;
						}
						else if (shotOverDelayTimer <= 0 && !(ScoreKeeper.ballBonusTimer > 0) && !(ScoreKeeper.greatShotTimer > 0))
						{
							shotResults = new ShotResults();
							shotResults.shotMade = true;
							// The total is read from the current player before the variable is
							// reused for the local player's setup.
							shotResults.totalScore = player.totalScore;
							// The character and ball come from the local player's entry, not from
							// the player whose total was just read.
							player = ScoreKeeper.playerScoreArray[localPlayerIsPlayer1 ? 0 : 1] as Player;
							shotResults.characterType = player.characterType;
							shotResults.ballType = player.ballType;
							xml = BLEEDXML.SerializeObject(shotResults);
							GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHandleEndTurnMessage", xml, true);
							SetBallActive(false);
							ScoreKeeper.OnShotEnded();
							ScoreKeeper.SetInputEnabled(false);
							ScoreKeeper.ResetScore();
							SetFrontEndState(FrontEndStateEnum.OnlineLocalPlayerStart);
							bIsShotOverDelay = false;
						}
					}
					else
					{
						PlayAudioClip(randomFailClips[(int)Math.Floor(UnityEngine.Random.Range(0f, 0.999f)*randomFailClips.Length)]);
						hud.StorePlayerTrajectoryArrow();
						SetBallActive(false);
						ScoreKeeper.OnShotEnded();
						ScoreKeeper.SetInputEnabled(false);
			
						// A miss sends only shotMade as false, with no score or setup.
						shotResults = new ShotResults();
						shotResults.shotMade = false;
						xml = BLEEDXML.SerializeObject(shotResults);
						GameCenterMultiplayerBinding.sendMessageToAllPeers("FrontEnd", "OnlineHandleEndTurnMessage", xml, true);
						ScoreKeeper.ResetScore();
						SetFrontEndState(FrontEndStateEnum.OnlineLocalPlayerStart);
					}
				}
				break;
			// The leaderboard screen uses fixed pixel rectangles 480 wide, at y 160 and 240,
			// whatever the screen size.
			case FrontEndStateEnum.LevelLeaderboard:
				if (leaderboardView == LeaderboardViewEnum.All)
				{
					if (GUI.Button(new Rect(0, 160, 480, 80), "Show Friends Only"))
					{
						leaderboardView = LeaderboardViewEnum.FriendsOnly;
					}
				}
				else
				{
					if (GUI.Button(new Rect(0, 160, 480, 80), "Show All"))
					{
						leaderboardView = LeaderboardViewEnum.All;
					}
				}
				if (GUI.Button(new Rect(0, 240, 480, 80), "Back"))
				{
					SetFrontEndState(FrontEndStateEnum.MainMenu);
				}
				break;
			case FrontEndStateEnum.InGameInstantReplay:
				uiComponent = uiComponentHash["FullScreenButton"] as UIComponent;
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle) || IsBackDown() || IsMenuDown())
				{
					PlayAudioClip(buttonPressClip);
					// Replay playback is stopped before the pop returns to the state pushed when
					// the replay began.
					VCRManager.VCR_Stop();
					SetFrontEndState(PopFrontEndState());
				}
				uiComponent = uiComponentHash["ReplayActiveIcon"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, replayActiveTexture);
				if(ScoreKeeper.gameMode == GameModeEnum.OnlineMultiplayer || ScoreKeeper.gameMode == GameModeEnum.OnlineHorse)
				{
					if(ScoreKeeper.currentPlayerIndex == (localPlayerIsPlayer1 ? 0 : 1))
					{
						if(Time.realtimeSinceStartup - DPGame.onlineTurnStartTime > DPGame.onlineMaxTurnTime)
						{
							VCRManager.VCR_Stop();
							SetFrontEndState(PopFrontEndState());
						}
					}
				}
				break;
			case FrontEndStateEnum.ScoreMetricsView:
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				uiComponent8 = uiComponentHash["ScoreMetricsWindow"] as UIComponent;
				// The metrics window uses id 1 and the default window style.
				GUI.Window(1, uiComponent8.rect, DoScoreMetricsWindow, string.Empty);
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoBackToolbarWindow, string.Empty, toolbarWindowGUIStyle);
				break;
			// The hand-shaking screen only draws a background, a header and a connecting message,
			// and takes no input here.
			case FrontEndStateEnum.OnlineHandShaking:
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				uiComponent = uiComponentHash["OnlineHeader"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, onlineHeaderTexture);
				uiComponent = uiComponentHash["OnlineConnectingMessage"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, onlineConnectingMessageTexture);
				break;
			case FrontEndStateEnum.OnlineMatchmaking:
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				uiComponent = uiComponentHash["OnlineHeader"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, onlineHeaderTexture);
				break;
			case FrontEndStateEnum.MainAd1:
				uiComponent8 = uiComponentHash["AdScreen"] as UIComponent;
				
				if(DPGame.GetCurrentResolution() == ResolutionsEnum.e1024x768)
				{
					// A Unity object converts to false when it is null or destroyed, so a missing
					// ad image is skipped.
					if(adTexture2IPad) GUI.DrawTexture(uiComponent8.rect, adTexture2IPad);
				}
				else
				{
					if(adTexture2IPhone) GUI.DrawTexture(uiComponent8.rect, adTexture2IPhone);
				}
				
				webLinkData = new WebLinkData();
				
				if(DPGame.GetCurrentResolution() == ResolutionsEnum.e1024x768)
				{
					// The link area is set in pixels for each resolution, because it matches a
					// spot on a fixed ad image.
					webLinkData.rect = new Rect(649, 585, 278, 127);
				}
				else if(DPGame.GetCurrentResolution() == ResolutionsEnum.e960x640)
				{
					// The 480 × 320 link area is exactly half the 960 × 640 one: 305, 257, 133, 52
					// against 610, 514, 266, 104.
					webLinkData.rect = new Rect(610, 514, 266, 104);
				}
				else
				{
					webLinkData.rect = new Rect(305, 257, 133, 52);
				}
				
				
				if (GUI.Button(webLinkData.rect, string.Empty, transparentGUIStyle))
				{
					// The profile-check address carries the rewards UUID, device ID and hash from
					// DPGame.
					profileCheckUrl = "https://www.rewards.example/register/profilecheck.ashx?vars=/uuid/" + DPGame.realRewardsUUID + "/udid/" + DPGame.uniqueDeviceID + "/hash/" + DPGame.realRewardsHashPassword + "/channel_id/YOUR_CHANNEL_ID";
					// The page opens only when the network is reachable. Otherwise a cannot-open
					// message is shown.
					if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
					{
						LaunchWebView(profileCheckUrl);
					}
					else
					{
						WebView.showCannotOpenWebPage();
					}
				}
				uiComponent = uiComponentHash["AdContinueButton"] as UIComponent;
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					// Continue goes to the title screen directly, not by popping the stack.
					SetFrontEndState(FrontEndStateEnum.TitleScreen);
				}
				break;
			// MainAd2 draws the same ad textures as MainAd1 but has no link area and no null
			// checks.
			case FrontEndStateEnum.MainAd2:
				uiComponent8 = uiComponentHash["AdScreen"] as UIComponent;
				
				if(DPGame.GetCurrentResolution() == ResolutionsEnum.e1024x768)
				{
					GUI.DrawTexture(uiComponent8.rect, adTexture2IPad);
				}
				else
				{
					GUI.DrawTexture(uiComponent8.rect, adTexture2IPhone);
				}
				
				
				uiComponent = uiComponentHash["AdContinueButton"] as UIComponent;
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					PlayAudioClip(buttonPressClip);
					SetFrontEndState(FrontEndStateEnum.TitleScreen);
				}
				break;
			// The post-world-select screen draws only the loading image and has no button.
			case FrontEndStateEnum.PostWorldSelectAd:
				uiComponent8 = uiComponentHash["AdScreen"] as UIComponent;
				
				if(DPGame.GetCurrentResolution() == ResolutionsEnum.e1024x768)
				{
					GUI.DrawTexture(uiComponent8.rect, loadingScreenIPadTexture);
				}
				else
				{
					GUI.DrawTexture(uiComponent8.rect, loadingScreenIPhoneTexture);
				}
				
				break;
			// The notice draws the panel, messages, ad, ball and header. A tap anywhere pops back
			// to the play state pushed before it.
			case FrontEndStateEnum.PerfectBallNotification:
				uiComponent8 = uiComponentHash["SinglePlayerStartWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent8.rect, backgroundPanelTexture);
				uiComponent = uiComponentHash["PerfectBallScreenReceivedMessage"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallScreenReceivedTexture);
				uiComponent = uiComponentHash["PerfectBallScreenInstructionMessage"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallScreenInstructionsTexture);
				uiComponent = uiComponentHash["PerfectBallScreenAdBorder"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallAdBorderTexture);
				uiComponent = uiComponentHash["PerfectBallScreenAd"] as UIComponent;
				if(DPGame.GetCurrentResolution() == ResolutionsEnum.e1024x768)
				{
					GUI.DrawTexture(uiComponent.rect, perfectBallAdTextureIPad);
				}
				else
				{
					GUI.DrawTexture(uiComponent.rect, perfectBallAdTextureIPhone);
				}
				uiComponent = uiComponentHash["PerfectBallScreenBall"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallScreenBallTexture);
				uiComponent = uiComponentHash["PerfectBallScreenNextButton"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, continueButtonTexture);
				uiComponent = uiComponentHash["PerfectBallScreenCongratsMessage"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallScreenCongratsTexture);
				uiComponent = uiComponentHash["PerfectBallScreenHeader"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallHeaderTexture);
				uiComponent = uiComponentHash["FullScreenButton"] as UIComponent;
				if(GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					SetFrontEndState(PopFrontEndState());
				}
				
				break;
			// The success screen offers a login button that opens the profile page, and a cancel
			// button. Both pop back to the pushed state.
			case FrontEndStateEnum.PerfectBallSuccessful:
				uiComponent8 = uiComponentHash["SinglePlayerStartWindow"] as UIComponent;
				uiComponent = uiComponentHash["SinglePlayerStartWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent8.rect, backgroundPanelTexture);
				uiComponent = uiComponentHash["PerfectBallScreenLoginMessage"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallLogInTexture);
				uiComponent = uiComponentHash["PerfectBallScreenOutstandingShotMessage"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallOutstandingTexture);
				uiComponent = uiComponentHash["PerfectBallScreenHeader"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallHeaderTexture);
				uiComponent = uiComponentHash["PerfectBallLoginButton"] as UIComponent;
				uiComponent7 = uiComponentHash["PerfectBallLoginButtonTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent7.rect, perfectBallLoginButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					loginUrl = "https://www.rewards.example/register/profilecheck.ashx?vars=/uuid/" + DPGame.realRewardsUUID + "/udid/" + DPGame.uniqueDeviceID + "/hash/" + DPGame.realRewardsHashPassword + "/channel_id/YOUR_CHANNEL_ID";
					// The login address, without the hash, is also appended to
					// DPGame.globalErrorString.
					DPGame.globalErrorString += "Login URL:" + "https://www.rewards.example/register/profilecheck.ashx?vars=/uuid/" + DPGame.realRewardsUUID + "/udid/" + DPGame.uniqueDeviceID;
					LaunchWebView(loginUrl);
					SetFrontEndState(PopFrontEndState());
				}
				uiComponent = uiComponentHash["PerfectBallCancelButton"] as UIComponent;
				uiComponent7 = uiComponentHash["PerfectBallCancelButtonTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent7.rect, perfectBallCancelButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					SetFrontEndState(PopFrontEndState());
				}

				break;
			// Continuing from the failed screen sets PostResults again and then pops.
			case FrontEndStateEnum.PerfectBallFailed:
				uiComponent8 = uiComponentHash["SinglePlayerStartWindow"] as UIComponent;
				uiComponent = uiComponentHash["SinglePlayerStartWindow"] as UIComponent;
				GUI.DrawTexture(uiComponent8.rect, backgroundPanelTexture);
				uiComponent = uiComponentHash["PerfectBallScreenNiceTryMessage"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallNiceTryTexture);
				uiComponent = uiComponentHash["PerfectBallScreenBetterLuckMessage"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallBetterLuckTexture);
				uiComponent = uiComponentHash["PerfectBallScreenNextButton"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, continueButtonTexture);
				uiComponent = uiComponentHash["PerfectBallScreenHeader"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, perfectBallHeaderTexture);
				
				uiComponent = uiComponentHash["FullScreenButton"] as UIComponent;
				if(GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					SetPerfectBallState(PerfectBallStateEnum.PostResults);
					SetFrontEndState(PopFrontEndState());
				}
				
				break;
			// These three states draw nothing and take no input in this method.
			case FrontEndStateEnum.RealRewardsChooseID:
			    return;
			case FrontEndStateEnum.RealRewardsRequestLogin:
			    return;
			case FrontEndStateEnum.FacebookPostRequest:
			    return;
			// The relaunch state lasts for one call only. Both of its exits set another state
			// before returning.
			case FrontEndStateEnum.InGameSinglePlayerRelaunching:
				// A relaunch counts one play and saves it before resetting.
				DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount++;
				
				// The unlock offer appears exactly on the 15th play of a level whose first target
				// has never been reached, unless every level is already unlocked.
				if(DPGame.status.worldStatusArray[world].levelStatusArray[level].playCount == 15 &&
				DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore < DPGame.info.worldInfoArray[world].levelInfoArray[level].targetScore[0] && !DPGame.status.allLevelsUnlocked) 
				{
					WebView.showPayToUnlock();
				}
				
				
				// On every relaunch the play count is saved and the retry achievements are
				// checked.
				DPGame.SaveLevelPlayedState(world, level);
				DPGame.DetectAchievementOnRetry(world, level);
				updatedGameCenterAchievements = false;
				ScoreKeeper.instantReplayAvailable = false;
				// Both paths relaunch with recording on. Only the normal path resets the score.
				if (ScoreKeeper.viewingInstantReplay)
				{
					RelaunchLevel(VCRINITMODE.RECORD);
					ScoreKeeper.viewingInstantReplay = false;
				}
				else
				{
					RelaunchLevel(VCRINITMODE.RECORD);
					ScoreKeeper.ResetScore();
				}
				// Perfect-ball state is reset before DeterminePerfectBall picks a new shot for
				// this game.
				SetPerfectBallState(PerfectBallStateEnum.Idle);
				DeterminePerfectBall();
				ScoreKeeper.StartGame(GameModeEnum.SinglePlayer);
				
				// oldHighScore holds the best score at the start of this game. The results panel
				// tests against it to decide whether to show the new-high-score label.
				oldHighScore = DPGame.status.worldStatusArray[world].levelStatusArray[level].highScore;
				// Index 0 means the perfect ball is the first shot. The notice is shown straight
				// away and play comes back from it.
				if (ScoreKeeper.GetPerfectBallIndex() == 0)
				{
					SetPerfectBallState(PerfectBallStateEnum.PostNotification);
					PushFrontEndState(FrontEndStateEnum.InGameSinglePlayerPlaying);
					SetFrontEndState(FrontEndStateEnum.PerfectBallNotification);
				}
				else
				{
					SetFrontEndState(FrontEndStateEnum.InGameSinglePlayerPlaying);
				}
			return;
			// On the sell screen, buy opens the store page and continue returns to the main menu.
			case FrontEndStateEnum.LiteVersionEndGameSellScreen:
				uiComponent8 = uiComponentHash["FrontEndBackground"] as UIComponent;
				// The background and panel are drawn only if their textures exist, using Unity's
				// object-to-bool test.
				if(frontEndBackgroundTexture) GUI.DrawTexture(uiComponent8.rect, frontEndBackgroundTexture);
				uiComponent = uiComponentHash["SinglePlayerStartWindow"] as UIComponent;
				if(backgroundPanelTexture) GUI.DrawTexture(uiComponent.rect, backgroundPanelTexture);
				uiComponent = uiComponentHash["SellScreenBuyButton"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, purchaseFullVersionButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					Application.OpenURL(DPGame.iTunesURL);
				}
				uiComponent = uiComponentHash["SellScreenCancelButton"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, continueButtonTexture);
				if (GUI.Button(uiComponent.rect, string.Empty, transparentGUIStyle))
				{
					// Continue clears the whole stack, so back cannot return into the finished
					// game.
					frontEndStateStack.Clear();
					SetFrontEndState(FrontEndStateEnum.MainMenu);
				}
				uiComponent = uiComponentHash["SellScreenEndGameText"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, sellScreenEndGameText);
				uiComponent = uiComponentHash["SellScreenRanchTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, worldButtonTextureArray[2]);
				uiComponent = uiComponentHash["SellScreenBackyardTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, worldButtonTextureArray[1]);
				uiComponent = uiComponentHash["SellScreenCampTexture"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, worldButtonTextureArray[3]);
				break;
			// Custom shot lists 15 numbered slots, and each opens the editor on one custom level.
			case FrontEndStateEnum.CustomShot:
				uiComponent = uiComponentHash["FrontEndBackground"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, frontEndBackgroundTexture);
				uiComponent = uiComponentHash["CustomShotLabel"] as UIComponent;
				GUI.DrawTexture(uiComponent.rect, customShotHeaderTexture);
				row = 0;
				rowCounter = 0;
				columnCounter = 0;
				page = 0;
				column = 0;
				uiComponent3 = uiComponentHash["LevelMenuLevelButtonTextureRow1Col1"] as UIComponent;
				buttonPart = uiComponentHash["LevelButtonNumber"] as UIComponent;
				numberPosition = new Vector2(buttonPart.rect.x - uiComponent3.rect.x, buttonPart.rect.y - uiComponent3.rect.y);
				uiComponent2 = uiComponentHash["FontDigit"] as UIComponent;
				digitSize = new Vector2(uiComponent2.rect.width, uiComponent2.rect.height);
				uiComponent8 = uiComponentHash["FontDigitText"] as UIComponent;
				digitTextSize = new Vector2(uiComponent8.rect.width, uiComponent8.rect.height);
				buttonRow1Col1 = uiComponentHash["LevelMenuLevelButtonRow1Col1"] as UIComponent;
				buttonRow1Col2 = uiComponentHash["LevelMenuLevelButtonRow1Col2"] as UIComponent;
				buttonRow2Col1 = uiComponentHash["LevelMenuLevelButtonRow2Col1"] as UIComponent;
				buttonRow1Col6 = uiComponentHash["LevelMenuLevelButtonRow1Col6"] as UIComponent;
				textureRow1Col1 = uiComponentHash["LevelMenuLevelButtonTextureRow1Col1"] as UIComponent;
				textureRow1Col2 = uiComponentHash["LevelMenuLevelButtonTextureRow1Col2"] as UIComponent;
				textureRow2Col1 = uiComponentHash["LevelMenuLevelButtonTextureRow2Col1"] as UIComponent;
				widthDif = buttonRow1Col2.rect.x - buttonRow1Col1.rect.x;
				pageWidth = buttonRow1Col6.rect.x - buttonRow1Col1.rect.x;
				heightDif = buttonRow2Col1.rect.y - buttonRow1Col1.rect.y;
				widthDifLower = textureRow1Col2.rect.x - textureRow1Col1.rect.x;
				heightDifLower = textureRow2Col1.rect.y - textureRow1Col1.rect.y;
				// There are always 15 custom slots on one page. Slot i opens level
				// firstCustomLevel − 1 + i in the editor.
				for (i = 0; i < 15; i++)
				{
					column = i % 5;
					row = i/5%3;
					// Fifteen slots fill exactly one page, so page stays 0 for every slot and only
					// becomes 1 after the last.
					levelButtonRect = new Rect(buttonRow1Col1.rect.x + (page*pageWidth) + (column*widthDif) + horizScrollOffset, buttonRow1Col1.rect.y + (row*heightDif), buttonRow1Col1.rect.width, buttonRow1Col1.rect.height);
					levelTextureRect = new Rect(textureRow1Col1.rect.x + (page*pageWidth) + (column*widthDifLower) + horizScrollOffset, textureRow1Col1.rect.y + (row*heightDifLower), textureRow1Col1.rect.width, textureRow1Col1.rect.height);
					GUI.DrawTexture(levelTextureRect, levelButtonBackgroundTexture);
					Hud.DrawHudString(string.Empty + (i + 1), new Vector2(levelButtonRect.x + numberPosition.x, levelButtonRect.y + numberPosition.y), digitSize, digitTextSize, fontTextureArray, HudStringJustificationEnum.Centered, false, false);
					if (GUI.Button(levelButtonRect, string.Empty, transparentGUIStyle))
					{
						PlayAudioClip(buttonPressClip);
						// With firstCustomLevel 32, slot 0 opens level 31 and slot 14 opens level
						// 45.
						SetLevel((DPGame.info.worldInfoArray[world].firstCustomLevel - 1) + i);
						Debug.Log("Selected level=" + level);
						// The custom screen is pushed, so leaving the editor can pop back to it.
						PushFrontEndState(frontEndState);
						SetFrontEndState(FrontEndStateEnum.InGameEditor);
					}
					columnCounter++;
					if (columnCounter > 4)
					{
						columnCounter = 0;
						rowCounter++;
						if (rowCounter > 2)
						{
							rowCounter = 0;
							page++;
						}
					}
				}
				uiComponent8 = uiComponentHash["ToolbarWindow"] as UIComponent;
				GUI.Window(0, uiComponent8.rect, DoBackToolbarWindow, string.Empty, toolbarWindowGUIStyle);
			break;
		}
	}
}
