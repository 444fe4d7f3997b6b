/// <summary>
/// Three serializable enums numbered from zero. In PressedStateEnum, pressed is zero and therefore
/// the default.
/// </summary>
[System.Serializable]
public enum PerfectBallStateEnum {
	Idle,
	PreNotification,
	PostNotification,
	PostResults,
}

[System.Serializable]
public enum PressedStateEnum {
	pressed,
	unpressed,
	justPressed,
	justUnpressed,
}

[System.Serializable]
public enum ShotStateEnum {
	Aiming,
	Airborne,
	Missed,
	Made,
	Disconnected,
}
