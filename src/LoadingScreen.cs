/*
 * Shows a full-screen loading texture while the scene BLEEDScene loads additively in the
 * background. It also keeps the screen orientation matched to a landscape device orientation.
 * Update requests the load once a quarter second has passed. OnGUI draws the texture until the
 * operation reports done, then destroys this component. Before the load is requested, OnGUI clears
 * the screen to black.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LoadingScreen : MonoBehaviour
{
	public Texture loadingScreenTexture;

	public Texture loadingLabelTexture;

	private bool levelLoaded;

	private AsyncOperation operation;

	private float timer;

	private bool startedLoad;

	public virtual void Awake()
	{
		// If the device is held in a landscape orientation that the screen does not match, the
		// screen is rotated to follow it; other device orientations change nothing. The same check
		// is repeated in Start, Update and OnGUI.
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeLeft && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeLeft)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
		}
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeRight && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeRight)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeRight;
		}
	}

	public virtual void Start()
	{
		// Keeps this object alive across level loads.
		DontDestroyOnLoad(this);
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeLeft && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeLeft)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
		}
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeRight && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeRight)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeRight;
		}
	}

	public virtual void Update()
	{
		timer += Time.deltaTime;
		// The load is requested on the first frame where at least 0.25 seconds have accumulated;
		// startedLoad makes sure it is requested only once.
		if (!startedLoad && !(timer < 0.25f))
		{
			operation = Application.LoadLevelAdditiveAsync("BLEEDScene");
			startedLoad = true;
		}
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeLeft && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeLeft)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
		}
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeRight && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeRight)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeRight;
		}
	}

	public virtual void OnGUI()
	{
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeLeft && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeLeft)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
		}
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeRight && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeRight)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeRight;
		}
		if (startedLoad && !levelLoaded)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), loadingScreenTexture);
			// Destroy takes effect at the end of the frame, so levelLoaded is still set below.
			if (startedLoad && operation.isDone)
			{
				UnityEngine.Object.Destroy(this);
				levelLoaded = true;
			}
		}
		else
		{
			// Runs until the load starts, so the screen shows black instead of the texture for
			// those first frames.
			GL.Clear(true, true, new Color(0f, 0f, 0f, 1f));
		}
	}

	public virtual void Main()
	{
	}
}
