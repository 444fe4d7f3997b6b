[System.Serializable]
public enum UISTATE {
	EDIT,
	FILE,
	LOAD,
	SAVEAS,
	SETTINGS,
	PLAY,
}

[System.Serializable]
public enum UNDOTYPE {
	POSITION,			// move
	SCALE,				// scale
	ROTATION,			// rotate
	FLIP,				// flip
	PARAM,				// changes to parameters
	DELETE,				// delete
	NEW,				// create
}

/// <summary>
/// PAUSE is 0, so an unset mode defaults to paused.
/// </summary>
[System.Serializable]
public enum VCRINITMODE {
	PAUSE,
	RECORD,
	PLAY,
}
