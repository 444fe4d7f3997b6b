/// <summary>
/// Declares seven serializable enums. Each numbers its members from zero in declaration order, so
/// inserting or reordering members changes the stored numbers.
/// </summary>
[System.Serializable]
public enum LaunchModeEnum {
	LaunchMode_BLEED,
	LaunchMode_Game,
	LaunchMode_ScreenTest,
}

[System.Serializable]
public enum LeaderboardViewEnum {
	All,
	FriendsOnly,
}

[System.Serializable]
public enum LevelSelectModeEnum {
	None,
	Game,
	Leaderboards,
}

[System.Serializable]
public enum ResolutionsEnum {
	/// <summary>
	/// Undefined is 0, so an unset field of this type reads as Undefined.
	/// </summary>
	Undefined,
	e480x320,
	e960x640,
	e1024x768,
}

[System.Serializable]
public enum StoreStateEnum {
	Browse,
	Confirm,
	Failed,
	Successful,
	Pending,
}

[System.Serializable]
public enum TextureSetEnum {
	None,
	FrontEndTextures,
	InGameTextures,
}

[System.Serializable]
public enum TwitterStateEnum {
	Idle,
	AskingForUsernameAndPassword,
	LoggingIn,
	AskingForHighScorePost,
	AskingForAchievementPost,
	SendingMessage,
}
