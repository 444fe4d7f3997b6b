/*
 * Runs the game's front end as a MonoBehaviour. Awake registers the instance with DPGame. Start
 * initializes the social and billing plugins and attaches their events to DPGame or to this
 * class's handlers, then builds UI components for the current resolution, loads saved game and
 * achievement data, seeds the news ticker and picks the first front-end state by platform.
 * OnDisable runs the matching -= calls, destroys the spawned manager objects and stops the billing
 * service. Back and menu presses are held in flags that IsBackDown and IsMenuDown clear as they
 * report them. Most fields are inspector-assigned textures, styles, materials and clips.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class FrontEnd : MonoBehaviour {
	public Screen scrn;
	public Texture frontEndBackgroundTexture;
	public Texture frontEndStartButtonTexture;
	public Texture singlePlayerButtonTexture;
	public Texture twoPlayerButtonTexture;
	public Texture twoPlayerButtonLockedTexture;
	public Texture infoButtonTexture;
	public Texture achievementsButtonTexture;
	public Texture facebookButtonTexture;
	public Texture twitterButtonTexture;
	public Texture youTubeButtonTexture;
	public Texture realRewardsButtonTexture;
	public Texture onlinePopupButtonUpTexture;
	public Texture onlinePopupButtonDownTexture;
	public Texture onlinePopupBackgroundTexture;
	public Texture storeButtonTexture;
	public Texture leaderboardsButtonTexture;
	public Texture muteOnButtonTexture;
	public Texture muteOffButtonTexture;
	public GUIStyle toolbarWindowGUIStyle;
	public Texture backButtonTexture;
	public Texture levelsButtonTexture;
	public Texture charBallButtonTexture;
	public Texture replayButtonTexture;
	public Texture continueButtonTexture;
	public Texture helpButtonTexture;
	public Texture retryButtonTexture;
	public Texture restartButtonTexture;
	public Texture levelEditButtonTexture;
	public Texture levelButtonBackgroundTexture;
	public Texture levelButtonDPLogoTexture;
	public Texture levelButtonLitBallTexture;
	public Texture levelButtonUnlitBallTexture;
	public Texture[] charButtonTextureArray;
	public Texture[] charButtonLockedTextureArray;
	public Texture ballAndCharacterBackgroundTexture;
	public Texture ballAndCharacterGrayBackgroundTexture;
	public Texture[] ballButtonTextureArray;
	public Texture[] ballButtonLockedTextureArray;
	public Texture[] worldButtonTextureArray;
	public Texture[] lockedWorldButtonTextureArray;
	public Texture lockedLevelTexture;
	public Texture pauseButtonTexture;
	public Texture unpauseButtonTexture;
	public GUIStyle splashScreen2GUIStyle;
	public GUIStyle startScreenGUIStyle;
	public Texture multiplayerBattleButtonTexture;
	public Texture multiplayerHorseButtonTexture;
	public GUIStyle nextLevelButtonGUIStyle;
	public Texture endTurnButtonTexture;
	public GUIStyle numberOfPlayersLabelGUIStyle;
	public GUIStyle gameModeLabelGUIStyle;
	public GUIStyle gameTypeLabelGUIStyle;
	public GUIStyle chooseWorldLabelGUIStyle;
	public GUIStyle chooseLevelLabelGUIStyle;
	public GUIStyle ballAndPlayerLabelGUIStyle;
	public GUIStyle resultsLabelGUIStyle;
	public Texture currentPageSelectedTexture;
	public Texture currentPageUnselectedTexture;
	public Texture backgroundPanelTexture;
	public Texture ballAndCharacterSelectTexture;
	public GUIStyle textGUIStyle;
	public GUIStyle headerTextGUIStyle;
	public GUIStyle textGUIStyleSmall;
	public GUIStyle headerTextGUIStyleSmall;
	public GUIStyle tickerTextGUIStyle;
	public GUIStyle tickerTextGUIStyleSmall;
	public Texture startScreenBallTexture;
	public Texture startScreenGrayBallTexture;
	public Texture startScreenOldHighScoreTexture;
	public Texture startScreenNewHighScoreTexture;
	public Texture startScreenScoreTexture;
	public Texture congratsMessageTexture;
	public Texture beatYourHighScoreMessageTexture;
	public Texture player1HeaderTexture;
	public Texture player2HeaderTexture;
	public Texture player1WinsTexture;
	public Texture player2WinsTexture;
	public Texture player1Texture;
	public Texture player2Texture;
	public Texture tieTexture;
	public Texture shotsRemainingTexture;
	public Texture makeAnyShotTexture;
	public Texture copyPlayer2ShotTexture;
	public Texture copyPlayer1ShotTexture;
	public Texture player1ShotTexture;
	public Texture player2ShotTexture;
	public Texture adTexture;
	public Texture adTexture2IPad;
	public Texture adTexture2IPhone;
	public Texture loadingScreenIPadTexture;
	public Texture loadingScreenIPhoneTexture;
	public Texture multiplayerHandOffButtonTexture;
	public Texture multiplayerOnlineButtonTexture;
	public Texture onlineWaitingForPlayer1Texture;
	public Texture onlinePlayer1MadeShotTexture;
	public Texture onlinePlayer1MissedShotTexture;
	public Texture onlinePlayer1DisconnectedTexture;
	public Texture onlineWaitingForPlayer2Texture;
	public Texture onlinePlayer2MadeShotTexture;
	public Texture onlinePlayer2MissedShotTexture;
	public Texture onlinePlayer2DisconnectedTexture;
	public Texture onlineQuitConfirmationTexture;
	public Texture onlineBallInAirTexture;
	public Texture onlineYouArePlayer1Texture;
	public Texture onlineYouArePlayer2Texture;
	public Texture[] helpScreenTextureArray;
	public Texture[] characterAndBallHelpScreenTextureArray;
	public Texture replayActiveTexture;
	public Texture storePurchaseButtonTexture;
	public Texture storeConfirmMessageTexture;
	public Texture storeSuccessfulMessageTexture;
	public Texture storeYesButtonTexture;
	public Texture storeFailedMessageTexture;
	public Texture storeNoButtonTexture;
	public Texture storeContinueButtonTexture;
	public Texture[] storeDescriptionTextureArray;
	public Texture storeHeaderTexture;
	public Texture storeEditorTexture;
	public Texture storeEditorLockedTexture;
	public Texture storeLevelsTexture;
	public Texture storeLevelsLockedTexture;
	public Texture goodLuckMessageTexture;
	public Texture tryAgainMessageTexture;
	public Texture greatShotMessageTexture;
	public Texture nextTargetScoreTexture;
	public Texture targetScoreTexture;	
	public Texture startScreenLitStarTexture;
	public Texture startScreenUnlitStarTexture;
	public Texture perfectBallScreenCongratsTexture;
	public Texture perfectBallScreenReceivedTexture;
	public Texture perfectBallScreenInstructionsTexture;
	public Texture perfectBallScreenBallTexture;
	public Texture perfectBallAdTextureIPad;
	public Texture perfectBallAdTextureIPhone;
	public Texture perfectBallAdBorderTexture;
	public Texture perfectBallNiceTryTexture;
	public Texture perfectBallBetterLuckTexture;
	public Texture perfectBallOutstandingTexture;
	public Texture perfectBallLogInTexture;
	public Texture perfectBallHeaderTexture;
	public Texture perfectBallLoginButtonTexture;
	public Texture perfectBallCancelButtonTexture;
	public Material perfectBallMaterial;
	public Material normalBallMaterial;
	public Material bowlingBallMaterial;
	public Material beachBallMaterial;
	public Material fireballMaterial;
	public Texture onToTheNextWorldTexture;
	public Texture onlineHeaderTexture;
	public Texture onlineConnectingMessageTexture;
	public Texture toolbarTexture;
	public Texture sellScreenEndGameText;
	public Texture purchaseFullVersionButtonTexture;
	public Texture achievementHeaderTexture;
	public Texture creditsHeaderTexture;
	public Texture customShotHeaderTexture;
	public Texture[] fontTextureArray;
	public AudioClip[] randomSuccessClips;
	public AudioClip[] randomFailClips;
	public AudioClip swipeClip;
	public AudioClip buttonPressClip;
	float tickerWindowTimer;
	int currentTickerNewsItemIndex;
	int[] tickerTitlePixelWidthArray;
	int[] tickerDescriptionPixelWidthArray;
	/// <summary>
	/// Set to true as the first step of Start.
	/// </summary>
	bool started;
	bool scorePostPending;
	/// <summary>
	/// Starts at -1 from the constructor, as does achievementPostIndex, while the matching pending
	/// flag starts false.
	/// </summary>
	int scorePostWorld;
	int scorePostLevel;
	bool achievementPostPending;
	int achievementPostIndex;
	UnityEngine.GameObject titleStartScreen;
	float titleScreenStartButtonTimer;
	float loadingScreenTimer;
	/// <summary>
	/// Starts as Loading from the constructor; Start moves it to SplashScreen2 or TitleScreen
	/// through SetFrontEndState.
	/// </summary>
	FrontEndStateEnum frontEndState;
	bool titleScreenStartButtonEnabled;
	int world;
	int level;
	int levelPage;
	/// <summary>
	/// gameMode and numberOfPlayers start at -1 from the constructor, before any menu choice has
	/// set them.
	/// </summary>
	int gameMode;
	int characterType;
	int characterTypePage;
	int ballType;
	int ballTypePage;
	int numberOfPlayers;
	LevelSelectModeEnum levelSelectMode;
	LeaderboardViewEnum leaderboardView;
	Hud hud;
	int horizScrollOffset;
	int horizScrollOffsetLower;
	int desiredHorizScrollOffset;
	int desiredHorizScrollOffsetLower;
	bool lowerScrolling;
	UnityEngine.Vector2 horizScrollPosition;
	int tapDownHorizScrollOffsetX;
	float tapDownTime;
	bool horizScrolling;
	int oldHighScore;
	bool firstAttemptSinceLoad;
	/// <summary>
	/// Untyped UnityScript Array created empty in the constructor, so its elements come back as
	/// object and need casts.
	/// </summary>
	UnityScript.Lang.Array frontEndStateStack;
	/// <summary>
	/// Non-generic Hashtable created empty in the constructor, so keys and values are object-typed.
	/// </summary>
	public Hashtable uiComponentHash;
	UnityEngine.Vector2 screenSize;
	float infoWindowTimer;
	float splashScreenTimer;
	GUIStyle transparentGUIStyle;
	UnityEngine.Vector2 storeScrollViewVector;
	bool bIsShotOverDelay;
	/// <summary>
	/// The constructor sets this to 2 seconds; shotOverDelayTimer and bIsShotOverDelay start at
	/// their defaults, 0 and false.
	/// </summary>
	float shotOverDelayTime;
	float shotOverDelayTimer;
	AudioSource audioSource;
	UnityEngine.GameObject gameCenterManagerInstance;
	UnityEngine.GameObject gameCenterMultiplayerManagerInstance;
	UnityEngine.GameObject socialNetworkingManagerInstance;
	UnityEngine.GameObject storeKitManagerInstance;
	bool remotePlayerConnected;
	string remotePlayerId;
	bool localPlayerIsPlayer1;
	int handShakeNumber;
	ShotStateEnum oldShotState;
	ShotStateEnum remotePlayerShotState;
	bool confirmingQuit;
	float onlinePopupTimer;
	bool onlinePopupShowing;
	/// <summary>
	/// Set to 0.75 seconds in the constructor.
	/// </summary>
	float onlinePopupTime;
	int currentHelpScreenIndex;
	int currentTutorialScreenIndex;
	bool relaunchLevelNeeded;
	bool audioOffForWebView;
	float oldAudioVolume;
	bool updatedGameCenterScores;
	bool updatedGameCenterAchievements;
	/// <summary>
	/// Starts at 3 seconds from the constructor.
	/// </summary>
	float fakeGameCenterTimer;
	StoreStateEnum storeState;
	/// <summary>
	/// -1 from the constructor, below the first index of any array.
	/// </summary>
	int selectedStoreItemIndex;
	MusicPlayer musicPlayer;
	float handShakeTimer;
	TextureSetEnum currentTextureSet;
	UnityEngine.GameObject inGameEditorUIInstance;
	float tempTimer;
	/// <summary>
	/// Latched press flags that IsBackDown and IsMenuDown read and reset.
	/// </summary>
	bool m_bBackPressed;
	bool m_bMenuPressed;
	UnityScript.Lang.Array appStoreObjectsArray;
	/// <summary>
	/// Built in the constructor with five empty strings and false, so it is never null before a
	/// store item is chosen.
	/// </summary>
	asObjectToBuyDescription currentlySelectedAppstoreObj;
	bool canMakePayments;
	AdData mainAd1;
	AdData mainAd2;
	AdData postWorldSelectAd;
	PerfectBallStateEnum perfectBallState;
	/// <summary>
	/// Public double, so the inspector's serialized value can replace this 0.0 start value.
	/// </summary>
	public double facebookCooldown = 0.0;
	
	/// <summary>
	/// Gives every field its starting value. For public serialized fields such as the text
	/// GUIStyles, Unity's deserialization later overwrites what is assigned here with the
	/// inspector's data.
	/// </summary>
	public FrontEnd() {
		textGUIStyle=new UnityEngine.GUIStyle();
		headerTextGUIStyle=new UnityEngine.GUIStyle();
		textGUIStyleSmall=new UnityEngine.GUIStyle();
		headerTextGUIStyleSmall=new UnityEngine.GUIStyle();
		tickerTextGUIStyle=new UnityEngine.GUIStyle();
		tickerTextGUIStyleSmall=new UnityEngine.GUIStyle();
		scorePostWorld=-1;
		scorePostLevel=-1;
		achievementPostIndex=-1;
		frontEndState=FrontEndStateEnum.Loading;
		gameMode=-1;
		numberOfPlayers=-1;
		levelSelectMode=LevelSelectModeEnum.@None;
		leaderboardView=LeaderboardViewEnum.@All;
		firstAttemptSinceLoad=true;
		frontEndStateStack=new UnityScript.Lang.Array();
		uiComponentHash=new Hashtable();
		transparentGUIStyle=new UnityEngine.GUIStyle();
		storeScrollViewVector=UnityEngine.Vector2.zero;
		shotOverDelayTime=2f;
		oldShotState=ShotStateEnum.@Aiming;
		remotePlayerShotState=ShotStateEnum.@Aiming;
		onlinePopupTime=0.75f;
		fakeGameCenterTimer=3f;
		storeState=StoreStateEnum.@Browse;
		selectedStoreItemIndex=-1;
		currentTextureSet=TextureSetEnum.@None;
		currentlySelectedAppstoreObj=new asObjectToBuyDescription(string.Empty,string.Empty,string.Empty,false,string.Empty,string.Empty);
		mainAd1=new AdData();
		mainAd2=new AdData();
		postWorldSelectAd=new AdData();
		perfectBallState=PerfectBallStateEnum.@Idle;
	}
	
	/// <summary>
	/// Awake runs before any Start in the scene, so DPGame.gFronEnd is set before other components'
	/// Start methods could read it.
	/// </summary>
	public virtual void  Awake () {
		DPGame.gFronEnd=this;
		// Renames the GameObject to the runtime type name, which is FrontEnd unless a subclass
		// runs this.
		gameObject.name=this.GetType().ToString();
	}
	
	/// <summary>
	/// The order matters: plugins are initialized and events attached first. UI components, saved
	/// data and ticker text all exist before SetFrontEndState picks the first screen.
	/// </summary>
	public virtual void  Start () {
		started=true;
		UnityEngine.Debug.Log("BriteTra started");
		FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY","YOUR_TWITTER_CONSUMER_SECRET");
		IABAndroid.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		// The reply to this billing check is handled by OnAndroidPurchaseSupportEvent, which is
		// attached further down in this method.
		IABAndroid.startCheckBillingAvailableRequest();
		
		// A scene object named MusicPlayer must exist. Find returns null otherwise, and the
		// GetComponent call on the next line then throws.
		UnityEngine.GameObject musicPlayerObject=UnityEngine.GameObject.Find("MusicPlayer");
		// The as cast leaves musicPlayer null if that object has no MusicPlayer component.
		musicPlayer=musicPlayerObject.GetComponent(typeof(MusicPlayer)) as MusicPlayer;
		// The Game Center managers are created, and their events attached, only when Game Center
		// is available. OnDisable destroys them under the same check.
		if(GameCenterBinding.isGameCenterAvailable()) {
			gameCenterManagerInstance=UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("FrontEndPrefabs/FrontEndGameCenterManager")) as UnityEngine.GameObject;
			gameCenterMultiplayerManagerInstance=UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("FrontEndPrefabs/FrontEndGameCenterMultiplayerManager")) as UnityEngine.GameObject;
			GameCenterMultiplayerManager.playerConnected+=OnlinePlayerConnected;
			GameCenterMultiplayerManager.playerDisconnected+=OnlinePlayerDisconnected;
			GameCenterMultiplayerManager.playerConnectionFailed+=OnlinePlayerConnectionFailed;
			GameCenterMultiplayerManager.matchmakerCancelled+=OnlineMatchmakerCancelled;
			// The match event passes a GameCenterMatch, which the anonymous delegate forwards to
			// OnlineMatchmakerFoundMatch.
			GameCenterMultiplayerManager.matchmakerFoundMatch+=delegate(GameCenterMatch match) {
				OnlineMatchmakerFoundMatch(match);
			};
			// The failure events carry a string that the wrapper forwards. The finished events
			// attach the named methods directly.
			GameCenterManager.reportScoreFailed+=delegate(string n) {
				OnGameCenterReportScoreFailed(n);
			};
			GameCenterManager.reportScoreFinished+=OnGameCenterReportScoreFinished;
			GameCenterManager.reportAchievementFailed+=delegate(string n) {
				OnGameCenterReportAchievementFailed(n);
			};
			GameCenterManager.reportAchievementFinished+=OnGameCenterReportAchievementFinished;
		}
		// Each Twitter event's string payload is dropped, and a parameterless static DPGame
		// handler is called in its place.
		TwitterAndroidManager.loginDidSucceedEvent+=delegate(string result) {
				DPGame.OnTwitterLogin();
			};
		TwitterAndroidManager.loginDidFailEvent+=delegate(string result) {
				DPGame.OnTwitterLoginFailed();
			};
		TwitterAndroidManager.requestSucceededEvent+=delegate(string result) {
				DPGame.OnTwitterPost();
			};
		TwitterAndroidManager.requestFailedEvent+=delegate(string error) {
				DPGame.OnTwitterPostFailed();
			};

		// Listens for all alert button clicks
		EtceteraAndroidManager.alertButtonClickedEvent+=DPGame.alertButtonClickedEvent;

		// Listens for alert  cancellations due to heardware back button click or outside click
		EtceteraAndroidManager.alertCancelledEvent+=DPGame.alertCancelledEvent;
		
		// Auth success goes straight to DPGame.OnFacebookLogin. Failure and dialog events are
		// wrapped, and their string argument is dropped.
		FacebookAndroidManager.authDidSucceedEvent+=DPGame.OnFacebookLogin;
		FacebookAndroidManager.authDidFailEvent+=delegate(string error) {
				DPGame.OnFacebookLoginFailed();
			};
		FacebookAndroidManager.dialogDidSucceedEvent+=delegate(string result) {
				DPGame.OnFacebookDialogCompleted();
			};
		// A successful graph request is handled the same way as a completed dialog.
		FacebookAndroidManager.graphRequestDidSucceedEvent+=delegate(string result) {
				DPGame.OnFacebookDialogCompleted();
			};
		FacebookAndroidManager.dialogWasCancelledEvent+=DPGame.OnFacebookDialogDidntComplete;
		FacebookAndroidManager.dialogDidFailEvent+=delegate(string error) {
				DPGame.OnFacebookDialogFailed();
			};
		
		// Purchase events go to instance methods of this class. Cancel and fail pass the error
		// string through.
		IABAndroidManager.billingSupportedEvent+=OnAndroidPurchaseSupportEvent;
		IABAndroidManager.purchaseSucceededEvent+=OnAndroidPurchaseSuccessful;
		IABAndroidManager.purchaseCancelledEvent+=delegate(string error) {
				OnPurchaseCancelled(error);
			};
		IABAndroidManager.purchaseFailedEvent+=delegate(string error) {
				OnPurchaseFailed(error);
			};
		
		// Null when this GameObject has no AudioSource component.
		audioSource=GetComponent(typeof(AudioSource)) as AudioSource;
		
		// UI components are built for the resolution DPGame reports at startup.
		CreateUIComponents(DPGame.GetCurrentResolution());
			
		// Saved game info and achievement status load before the first SetFrontEndState call
		// below.
		DPGame.LoadGameInfo();		
		DPGame.LoadAchievementStatus();		
		
		PopulateFakeAppStoreData();
		
		// Seeds the ticker with one built-in message: total_entries 1 and an empty description and
		// url. The next line then measures its pixel widths.
		WebView.ParseTickerJSONString("{\"total_entries\":1,\"messages\":[{\"title\":\"Connect to the Internet for the latest BriteTra news!\",\"description\":\"\",\"url\":\"\"}]}");
		PrecalculateTickerMessagePixelWidths();
		// The Windows player and editor start at SplashScreen2. Android and every other platform
		// start at TitleScreen, since both remaining branches are the same.
		if(UnityEngine.Application.platform==UnityEngine.RuntimePlatform.WindowsPlayer||UnityEngine.Application.platform==UnityEngine.RuntimePlatform.WindowsEditor) {
			SetFrontEndState(FrontEndStateEnum.@SplashScreen2);
		} else if(UnityEngine.Application.platform==UnityEngine.RuntimePlatform.Android) {
			SetFrontEndState(FrontEndStateEnum.@TitleScreen);
		} else {
			SetFrontEndState(FrontEndStateEnum.@TitleScreen);
		}
	}
	
	/// <summary>
	/// Reverses Start's setup: the Game Center teardown sits under the same availability check, and
	/// the store events and billing service come after it.
	/// </summary>
	public virtual void  OnDisable () {
		if(GameCenterBinding.isGameCenterAvailable()) {
			// The named-method handlers are detached by passing the same methods that Start added.
			GameCenterMultiplayerManager.playerConnected-=OnlinePlayerConnected;
			GameCenterMultiplayerManager.playerDisconnected-=OnlinePlayerDisconnected;
			GameCenterMultiplayerManager.playerConnectionFailed-=OnlinePlayerConnectionFailed;
			GameCenterMultiplayerManager.matchmakerCancelled-=OnlineMatchmakerCancelled;
			GameCenterMultiplayerManager.matchmakerFoundMatch-=delegate(GameCenterMatch match) {
				OnlineMatchmakerFoundMatch(match);
			};
			GameCenterManager.reportScoreFailed-=delegate(string n) {
				OnGameCenterReportScoreFailed(n);
			};
			GameCenterManager.reportScoreFinished-=OnGameCenterReportScoreFinished;
			GameCenterManager.reportAchievementFailed-=delegate(string n) {
				OnGameCenterReportAchievementFailed(n);
			};
			GameCenterManager.reportAchievementFinished-=OnGameCenterReportAchievementFinished;
			
			// UnityEngine.Object's bool conversion is false for null or already destroyed objects,
			// so Destroy only sees live instances.
			if(gameCenterManagerInstance)
				UnityEngine.Object.Destroy(gameCenterManagerInstance);
			if(gameCenterMultiplayerManagerInstance)
				UnityEngine.Object.Destroy(gameCenterMultiplayerManagerInstance);
			if(storeKitManagerInstance)
				UnityEngine.Object.Destroy(storeKitManagerInstance);
		}
		
		// The store events are handled before the billing service is stopped on the last line.
		IABAndroidManager.billingSupportedEvent-=OnAndroidPurchaseSupportEvent;
		IABAndroidManager.purchaseSucceededEvent-=OnAndroidPurchaseSuccessful;
		IABAndroidManager.purchaseCancelledEvent-=delegate(string error) {
				OnPurchaseCancelled(error);
			};
		IABAndroidManager.purchaseFailedEvent-=delegate(string error) {
				OnPurchaseFailed(error);
			};
		IABAndroid.stopBillingService();
	}
	
	/// <summary>
	/// Reads and clears the back flag in one step. If a press set it, the first call returns true
	/// and a second call in the same frame returns false, so only one caller handles each press.
	/// </summary>
	public virtual bool IsBackDown() {
		bool result=false;
		if(m_bBackPressed) {
			result=true;
			m_bBackPressed=false;
		}
		return result;
	}
	
	/// <summary>
	/// Same read-and-clear as IsBackDown, for the menu flag. Each press reports true once.
	/// </summary>
	public virtual bool IsMenuDown() {
		bool result=false;
		if(m_bMenuPressed) {
			result=true;
			m_bMenuPressed=false;
		}
		return result;
	}
}
