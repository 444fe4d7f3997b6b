/// <summary>
/// One enum member fixed at 50, read as a number through an int cast.
/// </summary>
[System.Serializable]
public enum MaxDefines {
	MAX_RECORDING_OBJECTS = 50,
}
