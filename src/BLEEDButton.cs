/*
 * Tracks touch state through four values. OnTouchDown and OnTouchUp set the "just" states, and
 * BLEEDGuiFrameInit settles them into plain pressed or unpressed once per frame. IsPressed counts
 * both pressed states, and buttonEnabled is kept apart from the component's own enabled flag.
 */
using UnityEngine;

[System.Serializable]
public class BLEEDButton : UnityEngine.MonoBehaviour {

	private bool buttonEnabled;
	
	private PressedStateEnum pressedState;

	
	public virtual void BLEEDGuiFrameInit()
	{
		// Disables this component on every frame init, separately from buttonEnabled.
		this.enabled = false;
		if(pressedState == PressedStateEnum.justPressed) pressedState = PressedStateEnum.pressed;
		if(pressedState == PressedStateEnum.justUnpressed) pressedState = PressedStateEnum.unpressed;
	}
	
	public virtual void OnTouchDown() {
		// A second touch-down while already pressed does not restart the justPressed state.
		if(pressedState == PressedStateEnum.unpressed || pressedState == PressedStateEnum.justUnpressed)
			pressedState = PressedStateEnum.justPressed;
	}
	
	public virtual void OnTouchUp() {
		if(pressedState == PressedStateEnum.pressed || pressedState == PressedStateEnum.justPressed)
			pressedState = PressedStateEnum.justUnpressed;
	}
	
	public virtual void SetButtonEnabled(bool enabledChange) {
		buttonEnabled = enabledChange;
	}
	
	public virtual bool IsButtonEnabled() {
		return buttonEnabled;
	}
	
	public virtual bool IsPressed() {
		return pressedState == PressedStateEnum.pressed || pressedState == PressedStateEnum.justPressed;
	}
	
}
