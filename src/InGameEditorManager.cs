/*
 * Declares enumerations shared by the game's scripts, with no logic of their own; what each value
 * means comes from the code that reads it. Among these files, only VisualTrajectoryArrow reads one
 * of them: in Awake it checks GameModeEnum for Multiplayer or OnlineMultiplayer and, if so, keeps
 * its arrow quads when disabled.
 */
using UnityEngine;

#region ENUMS

public enum InGameEditorUIStateEnum
{
	Edit,
	Help,
	SaveBeforeQuit,
}

public enum IntroDirectionEnum
{
	FromLeft,
	FromRight,
	FromBottom,
	
	/// <summary>
	/// None comes after the three directions, so its implicit value is 3 and the directions keep 0
	/// to 2.
	/// </summary>
	None,
}

public enum HorseStateEnum
{
	Free,
	Copy,
};

public enum FacebookStateEnum
{
	Idle,
	LoggingIn,
	RetrievingUserName,
	SendingMessage
}

public enum ForceDirectionEnum
{
	PositiveX,
	NegativeX,
	PositiveY,
}

/// <summary>
/// Members get implicit integers in declaration order, so inserting a value here shifts every later
/// one wherever these are stored or compared as numbers.
/// </summary>
public enum FrontEndStateEnum
{
	Loading,
	SplashScreen1,
	SplashScreen2,
	TitleScreen,
	MainAd1,
	MainAd2,
	MainMenu,
	InfoState,
	HelpState,
	CharacterAndBallHelpState,
	TutorialState,
	CharacterAndBallSelect,
	WorldSelect,
	PostWorldSelectAd,
	LevelSelect,
	MultiplayerTypeSelect,
	MultiplayerModeSelect,
	Store,
	Leaderboards,
	LevelLeaderboard,
	InGameSinglePlayerStart,
	InGameSinglePlayerRelaunching,
	InGameSinglePlayerPlaying,
	InGamePaused,
	InGameMultiplayerStart,
	InGameMultiplayerPlaying,
	InGameMultiplayerHorseStart,
	InGameMultiplayerHorsePlaying,
	InGameInstantReplay,
	OnlineMatchmaking,
	OnlineHandShaking,
	OnlineHorseLocalPlayerStart,
	OnlineHorseLocalPlayerPlaying,
	OnlineLocalPlayerStart,
	OnlineLocalPlayerPlaying,
	PerfectBallNotification,
	PerfectBallFailed,
	PerfectBallSuccessful,
	RealRewardsChooseID,
	RealRewardsRequestLogin,
	FacebookPostRequest,
	ScoreMetricsView,
	LiteVersionEndGameSellScreen,
	InGameEditor,
	CustomShot,
}

/// <summary>
/// Multiplayer and OnlineMultiplayer turn off destroyOnDisable in VisualTrajectoryArrow.Awake;
/// every other mode leaves it on.
/// </summary>
public enum GameModeEnum
{
	Test,
	SinglePlayer,
	Multiplayer,
	OnlineMultiplayer,
	MultiplayerHorse,
	OnlineHorse,
}

public enum HudStateEnum
{
	Undefined,
	TestResults,
	TestPlaying,
	SinglePlayerStart,
	SinglePlayerPlaying,
	MultiplayerStart,
	MultiplayerPlaying,
	MultiplayerHorseStart,
	MultiplayerHorsePlaying,
	InstantReplay,
	OnlineHorseLocalPlayerPlaying,
	OnlineHorseLocalPlayerStart,
	OnlineLocalPlayerPlaying,
	OnlineLocalPlayerStart,
}

public enum HudStringJustificationEnum
{
	Left,
	Right,
	Centered,
}

public enum InGameEditorScrollbarModeEnum
{
	Baskets,
	Characters,
	Other,
}

#endregion
