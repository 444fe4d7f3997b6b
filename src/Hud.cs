/*
 * Draws the in-game HUD for the shooting modes and keeps the scene markers it needs in step with
 * the static ScoreKeeper state. Update counts down the bonus timers, projects floating scores to
 * screen points and syncs the trajectory-preview quads. FixedUpdate lays HORSE breadcrumbs and
 * shows them as quads. OnGUI then reads the same timers, scores and hudState to draw textures and
 * glyph strings through DrawHudString, taking every screen position from uiComponentHash, which
 * Awake builds once for the current resolution. The GUI lists are kept index-parallel with
 * ScoreKeeper's lists and are rebuilt whenever a source list shrinks, while SetHudState picks the
 * OnGUI branch and toggles player input.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Hud : UnityEngine.MonoBehaviour
{
	public UnityEngine.Screen scrn;

	/// <summary>
	/// Records the screen size in pixels at the moment CreateUIComponents runs; the drawing code
	/// reads Screen.width and Screen.height directly.
	/// </summary>
	public UnityEngine.Vector2 screenSize;

	/// <summary>
	/// Four-character strings from FormatHorseLetters. UpdateScoreGui rebuilds them every frame in
	/// MultiplayerHorsePlaying, and OnGUI shows the one for whichever player's turn it is.
	/// </summary>
	public string player1HorseLetters = string.Empty;
	public string player2HorseLetters = string.Empty;

	/// <summary>
	/// Holds HorseCollisionGui items whose text and screenPos DrawHorseCollisions draws. Clearing
	/// it only drops the references.
	/// </summary>
	public UnityScript.Lang.Array horseCollisionGuiArray = new UnityScript.Lang.Array();
	/// <summary>
	/// Index-parallel with ScoreKeeper.floatingScoreArray: entry i displays score i, and
	/// UpdateFloatingScoreGui adds, moves and removes entries in both lists together.
	/// </summary>
	public UnityScript.Lang.Array floatingScoreGuiArray = new UnityScript.Lang.Array();

	/// <summary>
	/// One HorseBreadcrumbGui quad per ScoreKeeper.horseBreadcrumbArray entry, in the same order.
	/// The quads are scene objects, so ClearHorseBreadcrumbGuiArray destroys them before emptying
	/// the list.
	/// </summary>
	public UnityScript.Lang.Array horseBreadcrumbGuiArray = new UnityScript.Lang.Array();
	/// <summary>
	/// One SimulatedTrajectoryGui quad per point of RubberBandLaunch.sim_trajectory, rebuilt
	/// whenever the point count changes.
	/// </summary>
	public UnityScript.Lang.Array simulatedTrajectoryGuiArray = new UnityScript.Lang.Array();

	public UnityEngine.GUIStyle transparentButtonGUIStyle;

	public float updateDelay = 1;

	/// <summary>
	/// Palette for breadcrumb and trajectory quads, picked by position along the path. It must hold
	/// at least one material, or the Min(Length - 1, ...) index becomes -1.
	/// </summary>
	public UnityEngine.Material[] breadcrumbMaterialArray;

	/// <summary>
	/// Glyph textures for DrawHudString, indexed by a character's position in
	/// charToTextureIndexMap. fontTextureArray2 is the alternate set, used for the multiplier and
	/// for floating scores while the multiplier is above 1.
	/// </summary>
	public UnityEngine.Texture[] fontTextureArray;
	public UnityEngine.Texture[] fontTextureArray2;
	public UnityEngine.Texture scoreTexture;
	public UnityEngine.Texture highScoreTexture;
	public UnityEngine.Texture perfectScoreTexture;
	public UnityEngine.Texture briteTraScoreTexture;

	public UnityEngine.Texture goodAirTexture;
	public UnityEngine.Texture greatAirTexture;
	public UnityEngine.Texture perfectAirTexture;
	public UnityEngine.Texture greatShotTexture;
	public UnityEngine.Texture twinBonusTexture;
	public UnityEngine.Texture ballBonus1Texture;
	public UnityEngine.Texture ballBonus2Texture;

	/// <summary>
	/// Lit textures mark the player whose turn it is. The HORSE branch draws only the lit texture
	/// of the current player.
	/// </summary>
	public UnityEngine.Texture player1UnlitTexture;
	public UnityEngine.Texture player2UnlitTexture;
	public UnityEngine.Texture player1LitTexture;
	public UnityEngine.Texture player2LitTexture;
	public UnityEngine.Texture ballLitTexture;
	public UnityEngine.Texture ballUnlitTexture;
	public UnityEngine.Texture perfectBallTexture;
	public UnityEngine.Texture horseFailedTexture;

	public UnityEngine.Texture player1ScoreArrowTexture;
	public UnityEngine.Texture player2ScoreArrowTexture;
	public UnityEngine.Texture offScreenArrowTexture;

	/// <summary>
	/// Selects the branch that UpdateScoreGui and OnGUI take. Change it through SetHudState so that
	/// input enabling follows.
	/// </summary>
	private HudStateEnum hudState = HudStateEnum.TestPlaying;

	/// <summary>
	/// Character-to-glyph lookup for DrawHudString: '0' to '9' map to indices 0 to 9, '+' to 10,
	/// 'x' to 11, '.' to 12, and so on through all 22 characters. A font array therefore needs its
	/// textures in this same order.
	/// </summary>
	private static string charToTextureIndexMap = "0123456789+x.DUEdue*$/";

	/// <summary>
	/// Starts true, so Update calls RestorePlayerTrajectoryArrow every frame until one call gets
	/// through all its assignments without throwing.
	/// </summary>
	private bool waitingToRestoreArrow = true;
	/// <summary>
	/// Time built up since the last breadcrumb spawn in UpdateHorseCollisionGui. It is reset to
	/// zero on each spawn and by ResetShot.
	/// </summary>
	private float breadcrumbIntervalTimer;

	/// <summary>
	/// Layout table from keys such as "HudScore" to UIComponent rects, filled once by
	/// CreateUIComponents. OnGUI and the draw helpers look up every position and glyph size here by
	/// key.
	/// </summary>
	private System.Collections.Hashtable uiComponentHash = new System.Collections.Hashtable();
	/// <summary>
	/// The inAirBonusTimer value seen on the previous OnGUI pass. A current value above it means
	/// the timer was set again, which plays bigAirClip.
	/// </summary>
	private float oldInAirBonusTimer;

	public UnityEngine.AudioClip bigAirClip;
	/// <summary>
	/// Taken from this GameObject in Awake. PlayAudioClip swaps the clip on it.
	/// </summary>
	private UnityEngine.AudioSource audioSource;

	/// <summary>
	/// Awake runs before any Update or OnGUI, so the audio source and the layout table are in place
	/// before the first draw. CreateUIComponents uses Hashtable.Add, which throws on a repeated
	/// key, so it may run only once per instance.
	/// </summary>
	public virtual void  Awake()
	{
		this.audioSource = (this.GetComponent(typeof(UnityEngine.AudioSource)) as UnityEngine.AudioSource);

		this.CreateUIComponents(DPGame.GetCurrentResolution());

		if (this.hudState == HudStateEnum.Undefined && ScoreKeeper.gameMode == GameModeEnum.Test)
			ScoreKeeper.SetInputEnabled(true);
	}

	public virtual void  OnDestroy()
	{
		// Empties all four GUI lists when the HUD is destroyed. The breadcrumb and trajectory
		// clears also destroy their quads, which would otherwise stay in the scene.
		ClearHorseCollisionGuiArray();
		ClearHorseBreadcrumbGuiArray ();
		ClearFloatingScoreGuiArray();
		ClearSimulatedTrajectoryGuiArray();
	}

	public virtual void Update()
	{
		// Runs once per rendered frame, before OnGUI. It retries the saved-arrow restore until
		// that succeeds, moves floating scores to their current screen points, ticks the timers
		// that OnGUI animates, and then shows or removes the trajectory preview.
		if (this.waitingToRestoreArrow)
			RestorePlayerTrajectoryArrow();

		UpdateFloatingScoreGui();
		UpdateScoreGui();

		// Show the simulated trajectory only for characters that use it,
		// otherwise clear the one stored in simulatedTrajectoryGuiArray.
		Player player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;
		int charType = player.characterType;
		// For a characterType of -1, the level's defaultCharacterType is used as the index into
		// characterInfoArray.
		if (player.characterType == -1)
		 	charType = DPGame.currentLevelInfo.defaultCharacterType;

    	// The else branch destroys any preview quads left over from a character that used the
    	// preview.
    	if (DPGame.info.characterInfoArray[charType].simulateTrajectory)
			UpdateSimulatedTrajectoryGui();
		else
			ClearSimulatedTrajectoryGuiArray();
	}

	public virtual void FixedUpdate()
	{
		// FixedUpdate runs once per physics step, so Time.deltaTime inside UpdateHorseCollisionGui
		// is the fixed step, and breadcrumb timing follows physics time rather than frame rate.
		// Only the two HORSE modes get breadcrumbs.
		if ( ScoreKeeper.gameMode == GameModeEnum.MultiplayerHorse
			|| ScoreKeeper.gameMode == GameModeEnum.OnlineHorse)
		    UpdateHorseCollisionGui();
	}

	public virtual void UpdateScoreGui()
	{
		// Counts ScoreKeeper's display timers down by the frame time. OnGUI shows a bonus while
		// its timer is above zero and shapes the animation from the remaining value. The start
		// states and TestResults leave every timer untouched.
		switch (this.hudState)
		{
			case HudStateEnum.TestResults:			 break;
			case HudStateEnum.SinglePlayerStart:     break;
			case HudStateEnum.MultiplayerStart:      break;
			case HudStateEnum.OnlineLocalPlayerStart:break;
			case HudStateEnum.MultiplayerHorseStart: break;
            case HudStateEnum.OnlineHorseLocalPlayerStart: break;

			case HudStateEnum.SinglePlayerPlaying:
				// Each timer is decremented only while it is positive, so it stops just at or
				// below zero and stays there until something sets it again.
				if (ScoreKeeper.inAirBonusTimer > 0)
					ScoreKeeper.inAirBonusTimer -= UnityEngine.Time.deltaTime;

				if (ScoreKeeper.twinBonusTimer > 0)
					ScoreKeeper.twinBonusTimer -= UnityEngine.Time.deltaTime;
				
				if (ScoreKeeper.greatShotTimer > 0)
				{
					ScoreKeeper.greatShotTimer -= UnityEngine.Time.deltaTime;
					// Fires only on the frame the countdown crosses below zero, so
					// ScoreRemainingBallBonus runs once per great-shot display, after the label
					// has finished showing.
					if (ScoreKeeper.greatShotTimer < 0) {
						ScoreKeeper.ScoreRemainingBallBonus();
					}
				}

				if (ScoreKeeper.ballBonusTimer > 0)
					ScoreKeeper.ballBonusTimer -= UnityEngine.Time.deltaTime;

				break;

			case HudStateEnum.TestPlaying:
			case HudStateEnum.MultiplayerPlaying:
			case HudStateEnum.OnlineLocalPlayerPlaying:

				// These states run the same countdowns as single player, except that there is no
				// ball-bonus timer and nothing is scored when the great-shot timer runs out.
				if (ScoreKeeper.inAirBonusTimer > 0)
					ScoreKeeper.inAirBonusTimer -= UnityEngine.Time.deltaTime;

				if (ScoreKeeper.twinBonusTimer > 0)
					ScoreKeeper.twinBonusTimer -= UnityEngine.Time.deltaTime;
				
				if (ScoreKeeper.greatShotTimer > 0)
					ScoreKeeper.greatShotTimer -= UnityEngine.Time.deltaTime;

				break;

			case HudStateEnum.MultiplayerHorsePlaying:

				// HORSE play ticks the great-shot and failed timers and rebuilds both players'
				// letter strings from their horseLetters counts every frame.
				if (ScoreKeeper.greatShotTimer > 0)
					ScoreKeeper.greatShotTimer -= UnityEngine.Time.deltaTime;

				if (ScoreKeeper.horseFailedTimer > 0)
					ScoreKeeper.horseFailedTimer -= UnityEngine.Time.deltaTime;

				// Reads playerScoreArray entries 0 and 1, so this state needs both of them
				// present.
				Player player =   ScoreKeeper.playerScoreArray[0] as Player;
				this.player1HorseLetters = FormatHorseLetters(player.horseLetters);

				player = ScoreKeeper.playerScoreArray[1] as Player;
				this.player2HorseLetters = FormatHorseLetters(player.horseLetters);
				
				break;
		}
	}

	public virtual void UpdateHorseCollisionGui()
	{
		// Keeps horseBreadcrumbGuiArray in step with ScoreKeeper.horseBreadcrumbArray, places the
		// newest quad while the shot is free, and lays new breadcrumbs during a shot. Each quad is
		// positioned when it is created. Afterwards only the newest one is repositioned, and only
		// in Free state with the ball active.
		if (ScoreKeeper.horseBreadcrumbArray != null)
		{
			// Once ScoreKeeper's list is shorter, the lists can no longer pair by index. All quads
			// are therefore destroyed, and the loop below rebuilds one for every breadcrumb.
			if (ScoreKeeper.horseBreadcrumbArray.length < this.horseBreadcrumbGuiArray.length)
				ClearHorseBreadcrumbGuiArray();
		
			// Only indices the GUI list does not cover yet get a quad, so a typical call adds just
			// the breadcrumbs spawned since the previous call.
			for (int i = 0; i < ScoreKeeper.horseBreadcrumbArray.length; i ++)
				if (this.horseBreadcrumbGuiArray.length <= i)
				{
					HorseBreadcrumbGui breadcrumb = new HorseBreadcrumbGui();

					int breadcrumbMaterialIndex = 0;
					
					// In Copy state, colour is spread by index: 4 materials and 10 breadcrumbs
					// give i = 7 the index 4*7/10 = 2. Otherwise colour follows how far the
					// breadcrumb timer has run: a timer of 1.5 with a max of 3 gives 4*0.5 = 2.
					// Min keeps the result at or below the last index.
					if (ScoreKeeper.horseState == HorseStateEnum.Copy)
					    breadcrumbMaterialIndex = System.Math.Min(((this.breadcrumbMaterialArray.Length)) - 1, ((this.breadcrumbMaterialArray.Length)) * i / ScoreKeeper.horseBreadcrumbArray.length);
					else
					    breadcrumbMaterialIndex = (int)System.Math.Min(((this.breadcrumbMaterialArray.Length)) - 1, ((this.breadcrumbMaterialArray.Length)) * (ScoreKeeper.horseBreadcrumbTimer / ScoreKeeper.horseMaxBreadcrumbTime));

					
					UnityEngine.Material mat = this.breadcrumbMaterialArray[breadcrumbMaterialIndex];
					breadcrumb.quad = PrimitiveHelpers.CreateQuad(mat, new UnityEngine.Vector3(0.0f, -0.5f, 0.0f));
					this.horseBreadcrumbGuiArray.push(breadcrumb);

					// Calculate scale and array and pass it to the breadcrumb.
					if (i < ScoreKeeper.horseBreadcrumbArray.length - 1)
					{
						 HorseBreadcrumb endBreadcrumb = (ScoreKeeper.horseBreadcrumbArray[i + 1] as HorseBreadcrumb);
						 HorseBreadcrumb startBreadcrumb = (ScoreKeeper.horseBreadcrumbArray[i] as HorseBreadcrumb);
						 this.UpdateBreadcrumbGui(breadcrumb, startBreadcrumb.pos, endBreadcrumb.pos);
					}
				}

			// While the ball is active in a HORSE mode and the shot is free, the newest quad is
			// moved onto the last recorded breadcrumb every step, and the ball's current position
			// is passed as the end point.
			if (DPGame.basketball.active)
			if (ScoreKeeper.gameMode == GameModeEnum.MultiplayerHorse ||
			    ScoreKeeper.gameMode == GameModeEnum.OnlineHorse)
    			if (ScoreKeeper.horseState == HorseStateEnum.Free
    				&& this.horseBreadcrumbGuiArray.length > 0)
    			{
    				HorseBreadcrumbGui breadcrumb = (this.horseBreadcrumbGuiArray[this.horseBreadcrumbGuiArray.length - 1] as HorseBreadcrumbGui);
    				// Indexed by the GUI list length, which equals ScoreKeeper's list length after
    				// the loop above: either the list was cleared and rebuilt, or it was filled up
    				// to that length.
    				HorseBreadcrumb endBreadcrumb = (ScoreKeeper.horseBreadcrumbArray[ this.horseBreadcrumbGuiArray.length - 1] as HorseBreadcrumb);
    				this.UpdateBreadcrumbGui(breadcrumb, endBreadcrumb.pos, DPGame.basketball.transform.position);
    			}
		}
		
		// Breadcrumbs are laid only during a live, free shot outside instant replay, and only
		// until horseBreadcrumbTimer reaches horseMaxBreadcrumbTime, which caps how long a
		// recorded path runs.
		if (ScoreKeeper.shotInProgress
			&& ScoreKeeper.horseState == HorseStateEnum.Free
			&& !ScoreKeeper.viewingInstantReplay
			&& ScoreKeeper.horseBreadcrumbTimer < ScoreKeeper.horseMaxBreadcrumbTime)
		{
			ScoreKeeper.horseBreadcrumbTimer += UnityEngine.Time.deltaTime;
			breadcrumbIntervalTimer += UnityEngine.Time.deltaTime;

			// Spawns at most one breadcrumb per call once more than 1/60 s has built up. Resetting
			// to zero drops any surplus, so when the fixed step is longer than 1/60 s, exactly one
			// breadcrumb is laid per step.
			if (breadcrumbIntervalTimer > 1/60f)
			{
				// Records the ball's world position. A later call of this method picks up the new
				// entry and gives it a quad.
				ScoreKeeper.SpawnBreadcrumb(DPGame.basketball.transform.position);
				breadcrumbIntervalTimer = 0;
			}
		}
	}

	public virtual void UpdateBreadcrumbGui(HorseBreadcrumbGui breadcrumb, UnityEngine.Vector3 startPos, UnityEngine.Vector3 endPos)
	{
		// Gives a breadcrumb quad its fixed 0.1 by 0.1 size and places it at startPos in its
		// parent's local space.
		breadcrumb.quad.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 1);
		breadcrumb.quad.transform.localPosition = startPos;
	}

	public virtual void UpdateFloatingScoreGui()
	{
		// Mirrors ScoreKeeper.floatingScoreArray into floatingScoreGuiArray, turns each score into
		// display text, projects its world point to GUI coordinates, and removes expired scores
		// from both lists at the same index. Because it runs in Update, DrawFloatingScores in
		// OnGUI sees this frame's positions and timers.
		FloatingScoreGui floatingScoreGui = null;

		if (ScoreKeeper.floatingScoreArray != null)
		{
			// A shorter source list breaks the index pairing, so the GUI list is emptied. Every
			// score then gets a fresh entry below, with its timer restarted at 1.
			if (ScoreKeeper.floatingScoreArray.length < this.floatingScoreGuiArray.length)
				this.ClearFloatingScoreGuiArray();

			// Uses the first camera in Camera.allCameras for every projection here.
			UnityEngine.Camera currentCamera = UnityEngine.Camera.allCameras[0];

			// Add new floating scores.

			for (int i = 0; i < ScoreKeeper.floatingScoreArray.length; i ++)
				if (this.floatingScoreGuiArray.length <= i)
				{
					FloatingScore floatScore = ScoreKeeper.floatingScoreArray[i] as FloatingScore;

					floatingScoreGui = new FloatingScoreGui();

					// The camera's world position when the score appears. Later frames add the
					// camera's movement since then to the score's point, so the number stays at a
					// fixed place on screen instead of sliding with the scene.
					floatingScoreGui.initialCameraPosition = currentCamera.cameraToWorldMatrix.GetColumn(3);

					floatingScoreGui.pos = floatScore.collisionPos;
					// Gives each score one second of life. The timer counts down below, and
					// DrawFloatingScores drives size and rise from it.
					floatingScoreGui.timer = 1;

					// Multipliers keep one truncated decimal: 2.5 gives "x2.5", and 1.25 gives
					// floor 1 and (int)(0.25*10) = 2, so "x1.2". Plain scores are floored, so 37.9
					// gives "+37". Only digits, '+', 'x' and '.' appear, all of which
					// DrawHudString can map.
					if (floatScore.isMultiply)
					{
						Int32 iPart = (Int32)System.Math.Floor(floatScore.score);
						Int32 fPart = (Int32)((floatScore.score - iPart)*10);

						floatingScoreGui.text = "x" + iPart + "." + fPart;
					}
					else
					{
						Int32 iPart = (Int32)System.Math.Floor(floatScore.score);
						floatingScoreGui.text = "+" + iPart;
					}

					this.floatingScoreGuiArray.push(floatingScoreGui);
				}

			for (int i = 0; i < this.floatingScoreGuiArray.length; i ++)
			{
				floatingScoreGui = this.floatingScoreGuiArray[i] as FloatingScoreGui;

				// Update each floating score's timer and position.
				UnityEngine.Vector3 screenPos = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
				float screenHeight = 0;

				UnityEngine.Vector3 cameraOffset = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);

				// The timer is decremented before the check, so an entry's last position update
				// happens on the frame before it reaches zero.
				floatingScoreGui.timer -= UnityEngine.Time.deltaTime;

				if (floatingScoreGui.timer > 0)
				{
					// Column 3 of cameraToWorldMatrix holds the camera's world translation.
					cameraOffset = currentCamera.cameraToWorldMatrix.GetColumn(3) - (UnityEngine.Vector4) floatingScoreGui.initialCameraPosition;
					screenPos = currentCamera.WorldToScreenPoint(floatingScoreGui.pos + cameraOffset);

					screenHeight = UnityEngine.Screen.height;

					floatingScoreGui.screenPos.x = screenPos.x;
					// WorldToScreenPoint measures y up from the bottom, while GUI rects measure
					// down from the top, hence the flip: y 300 on a 320-pixel screen becomes 20.
					floatingScoreGui.screenPos.y = screenHeight - screenPos.y;
				}
			}

			// Delete any old floating scores.
			for (int i = this.floatingScoreGuiArray.length - 1; i >= 0; i --)
			{
				// Walking backwards lets RemoveAt run without skipping the entry that slides into
				// the freed index. Removing at the same i from both lists keeps them paired.
				floatingScoreGui = this.floatingScoreGuiArray[i] as FloatingScoreGui;
				if (floatingScoreGui.timer <= 0)
				{
					ScoreKeeper.floatingScoreArray.RemoveAt(i);
					this.floatingScoreGuiArray.RemoveAt(i);
				}
			}
		}
	}

	public virtual void UpdateSimulatedTrajectoryGui()
	{
		// Shows RubberBandLaunch.sim_trajectory as a row of small quads. Quads are rebuilt only
		// when the point count changes; otherwise the existing quads are moved onto the new points
		// every frame. With a null trajectory nothing is touched, and the last quads stay where
		// they were.
		int i = 0;

		if (RubberBandLaunch.sim_trajectory != null)
		{
			// Recreate simulatedTrajectoryGuiArray if necessary.
			if (RubberBandLaunch.sim_trajectory.Length != this.simulatedTrajectoryGuiArray.length)
			{
				this.ClearSimulatedTrajectoryGuiArray();

				for (i = 0; i < RubberBandLaunch.sim_trajectory.Length; i ++)
				{
					    SimulatedTrajectoryGui simulatedTrajectoryGui = new SimulatedTrajectoryGui();

					    // Colours by position along the path. With 4 materials and 20 points,
					    // points 0 to 4 get material 0, points 5 to 9 get material 1, and points
					    // 15 to 19 get material 3.
					    int breadcrumbMaterialIndex = System.Math.Min(((this.breadcrumbMaterialArray.Length)) - 1, ((this.breadcrumbMaterialArray.Length)) * i / RubberBandLaunch.sim_trajectory.Length);
					    UnityEngine.Material mat = this.breadcrumbMaterialArray[breadcrumbMaterialIndex];
					    simulatedTrajectoryGui.quad = PrimitiveHelpers.CreateQuad(mat, new UnityEngine.Vector3(0.0f, -0.5f, 0.0f));
					    this.simulatedTrajectoryGuiArray.push(simulatedTrajectoryGui);
				}
			}

			// Update the Gui trajectory.
			for (i = 0; i < this.simulatedTrajectoryGuiArray.length; i ++)
			{
				UnityEngine.Vector3 simTrajectoryPos = RubberBandLaunch.sim_trajectory[i];
				SimulatedTrajectoryGui simulatedTrajectory = (this.simulatedTrajectoryGuiArray[i] as SimulatedTrajectoryGui);

				simulatedTrajectory.quad.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 1);
				simulatedTrajectory.quad.transform.localPosition = simTrajectoryPos;
			}
		}
	}

	public virtual void DrawSimulatedTrajectoryGui()
	{
	}

	/// <summary>
	/// Immediate-mode drawing, which Unity may call several times per frame for its GUI events. It
	/// reads ScoreKeeper state and draws with rects from uiComponentHash. Shared overlays come
	/// first (the online turn timer and the off-screen ball arrow), then the branch for hudState,
	/// then the Test-mode buttons.
	/// </summary>
	public virtual void  OnGUI()
	{
		// Set up a default font string size. This will change for various
		// size strings and other miscellaneous items.
		UIComponent uiComponent = this.uiComponentHash["HudFontDigit"] as UIComponent;
		// HudFontDigit gives the drawn size of one glyph, while the HudFontDigitText width is the
		// advance between characters. Glyphs can therefore be wider than their spacing and overlap
		// slightly.
		UnityEngine.Vector2 digitSize = new UnityEngine.Vector2(uiComponent.rect.width, uiComponent.rect.height);
		int i = 0;

		// Draw the timer
		if (ScoreKeeper.gameMode == GameModeEnum.OnlineMultiplayer 
			|| ScoreKeeper.gameMode == GameModeEnum.OnlineHorse)
		{
			 // Seconds left in the online turn, truncated toward zero: a start of 100.0, a limit
			 // of 30 and a current time of 112.6 give (int)17.4 = 17. realtimeSinceStartup ignores
			 // Time.timeScale. Nothing is drawn once the value reaches 0.
			 int timer = (Int32) (DPGame.onlineMaxTurnTime + DPGame.onlineTurnStartTime - UnityEngine.Time.realtimeSinceStartup);
			 
			if (timer > 0)
			{
				UIComponent textComponent = this.uiComponentHash["HudFontDigitText"] as UIComponent;
				UnityEngine.Vector2 digitTextSize = new UnityEngine.Vector2(textComponent.rect.width, textComponent.rect.height);

				UIComponent uiComponentTimer = this.uiComponentHash["HudOnlineTimer"] as UIComponent;
				
				Hud.DrawHudString("" + timer, new UnityEngine.Vector2(uiComponentTimer.rect.x, uiComponentTimer.rect.y), digitSize, digitTextSize, this.fontTextureArray, HudStringJustificationEnum.Centered, false, true);
			}
			
		}

		// Draw an off screen indicator when the ball goes above the screen
		if (ScoreKeeper.shotInProgress)
		{
			UnityEngine.Camera currentCamera = UnityEngine.Camera.allCameras[0];
			UIComponent arrowUiComp = this.uiComponentHash["HudOffScreenArrow"] as UIComponent;
			UnityEngine.Vector3 ballScreenPos = currentCamera.WorldToScreenPoint(DPGame.basketball.transform.position);
			// Flips to GUI coordinates, where y grows downward. A negative value means the ball is
			// above the top edge.
			ballScreenPos.y = UnityEngine.Screen.height - ballScreenPos.y;

			if (ballScreenPos.y < 0)
			{
				// The arrow is pinned to the top edge and centred on the ball's horizontal screen
				// position.
				ballScreenPos.y = 0;
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(ballScreenPos.x - arrowUiComp.rect.width/2, ballScreenPos.y, arrowUiComp.rect.width, arrowUiComp.rect.height), this.offScreenArrowTexture);
			}
		}

		switch (this.hudState)
		{
			case HudStateEnum.TestPlaying:
			case HudStateEnum.SinglePlayerPlaying:
			{
				UIComponent textComponent = this.uiComponentHash["HudFontDigitText"] as UIComponent;
				UnityEngine.Vector2 digitTextSize = new UnityEngine.Vector2(textComponent.rect.width, textComponent.rect.height);
				String multiplierString = null;

				// Draw score items
				UIComponent uiScoreLabel = this.uiComponentHash["HudScoreLabel"] as UIComponent;
				UnityEngine.GUI.DrawTexture(uiScoreLabel.rect, this.scoreTexture);

				UIComponent uiScore = this.uiComponentHash["HudScore"] as UIComponent;
				// Right-justified at the HudScore rect's x, so the number's last digit ends there
				// whatever its length.
				Int32 total = DrawHudString("" + ScoreKeeper.shotTotal, new UnityEngine.Vector2(uiScore.rect.x, uiScore.rect.y), digitSize, digitTextSize, this.fontTextureArray, HudStringJustificationEnum.Right, false, true);

				// Draw the multiplier once it exceeds 1
				if (ScoreKeeper.multiplier > 1)
				{
					// Uses the same one-decimal truncation as floating scores, so 1.5 draws
					// "x1.5".
					Int32 intPart = (Int32)System.Math.Floor(ScoreKeeper.multiplier);
					Int32 fracPart = (Int32)((ScoreKeeper.multiplier - intPart)*10);
					multiplierString = "x" + intPart + "." + fracPart;

					UIComponent uiMultiplier = this.uiComponentHash["HudMultiplier"] as UIComponent;
					Hud.DrawHudString(multiplierString, new UnityEngine.Vector2(uiMultiplier.rect.x, uiMultiplier.rect.y), digitSize, digitTextSize, this.fontTextureArray2, HudStringJustificationEnum.Right, false, true);
				}

				// Draw balls
				for (i = 0; i < 3; i ++)
				{
					// Ball slots HudBall1 to HudBall3 match i = 0 to 2. Slot i is lit while
					// shotsRemaining > i, so 2 shots left lights HudBall1 and HudBall2.
					UIComponent uiBall = this.uiComponentHash["HudBall" + (i + 1)] as UIComponent;

					if (ScoreKeeper.shotsRemaining > i)
					{
						// The perfect-ball slot is counted from the other end: a
						// GetPerfectBallIndex of 0 marks i = 2, and an index of 2 marks i = 0. The
						// perfect texture only replaces a lit ball, never an unlit one.
						if ((2 - ScoreKeeper.GetPerfectBallIndex()) == i)
							UnityEngine.GUI.DrawTexture(uiBall.rect, this.perfectBallTexture);
						else
							UnityEngine.GUI.DrawTexture(uiBall.rect, this.ballLitTexture);
					}
					else
						UnityEngine.GUI.DrawTexture(uiBall.rect, this.ballUnlitTexture);
				}

				// Bonus texts -------------------------------------------------------------
				float timeFrac;
				int lerpOffset;

				if (ScoreKeeper.inAirBonusTimer > 0)
				{

					// OnGUI may run several times per frame while the timer changes only in
					// Update, so repeat calls see equal values and never replay the clip. Only a
					// value larger than the last one seen triggers it.
					if (ScoreKeeper.inAirBonusTimer > oldInAirBonusTimer)
						this.PlayAudioClip(this.bigAirClip);

					oldInAirBonusTimer = ScoreKeeper.inAirBonusTimer;

					// A pop-in animation shared by every bonus label. As the timer falls from 2 to
					// 1, timeFrac rises from 0 to 1; below 1 it holds at 1. The scale (1 + 2t -
					// t*t)/2 eases from 0.5 to 1, and the lift 2h*t - h*t*t eases from 0 to h, the
					// digit height. With h = 22 and t = 0.5 the lift is 22 - 5.5 = 16.5, cast to
					// 16 pixels.
					timeFrac = ScoreKeeper.inAirBonusTimer >= 1 ? (2 - ScoreKeeper.inAirBonusTimer) : 1;
					float bonusTextScale = (1 + ((2 * timeFrac) - (1 * timeFrac * timeFrac))) * 0.5f;

					lerpOffset = (Int32) (2*digitSize.y * timeFrac - 0.5f * ( (2*digitSize.y) ) * timeFrac * timeFrac);

					string inAirBonusString = "+" + ScoreKeeper.inAirBonus;

					UnityEngine.Vector2 goodGreatPerfectRectSize = new UnityEngine.Vector2(0,0);
					UnityEngine.Texture textureToUse = null;

					// Picks the tier by bonus value: 425 or more uses the perfect label, exactly
					// 325 uses the great label, and any other value uses the good label.
					if (ScoreKeeper.inAirBonus >= 425)
					{
						uiComponent = this.uiComponentHash["HudPerfectAirLabel"] as UIComponent;
						textComponent = this.uiComponentHash["HudPerfectAirText"] as UIComponent;
						goodGreatPerfectRectSize = new UnityEngine.Vector2(textComponent.rect.width*bonusTextScale, uiComponent.rect.height*bonusTextScale);
						// The line width is the label's text part plus the bonus digits. For
						// "+325" at scale 1 on the small layout, that is 80 + 4*15 = 140 pixels.
						goodGreatPerfectRectSize.x = goodGreatPerfectRectSize.x + (Extensions.get_length(inAirBonusString) * digitTextSize.x *bonusTextScale);
						textureToUse = this.perfectAirTexture;
					}
					else if (ScoreKeeper.inAirBonus == 325)
					{
						uiComponent = this.uiComponentHash["HudGreatAirLabel"] as UIComponent;
						textComponent = this.uiComponentHash["HudGreatAirText"] as UIComponent;
						goodGreatPerfectRectSize = new UnityEngine.Vector2(textComponent.rect.width*bonusTextScale, uiComponent.rect.height*bonusTextScale);
						goodGreatPerfectRectSize.x = goodGreatPerfectRectSize.x + (Extensions.get_length(inAirBonusString) * digitTextSize.x *bonusTextScale);
						textureToUse = this.greatAirTexture;
					}
					else
					{
						uiComponent = this.uiComponentHash["HudGoodAirLabel"] as UIComponent;
						textComponent = this.uiComponentHash["HudGoodAirText"] as UIComponent;
						goodGreatPerfectRectSize = new UnityEngine.Vector2(textComponent.rect.width*bonusTextScale, uiComponent.rect.height*bonusTextScale);
						goodGreatPerfectRectSize.x = goodGreatPerfectRectSize.x + (Extensions.get_length(inAirBonusString) * digitTextSize.x *bonusTextScale);
						textureToUse = this.goodAirTexture;
					}

					// Label and number form one line centred on the label rect's x. The texture is
					// shifted left by half the line width and by the text part's x offset inside
					// the texture, so its text starts at the line's left edge. The number then
					// starts right after the text part's width.
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(uiComponent.rect.x - goodGreatPerfectRectSize.x*0.5f - textComponent.rect.x*bonusTextScale, uiComponent.rect.y - lerpOffset, uiComponent.rect.width * bonusTextScale, uiComponent.rect.height * bonusTextScale), textureToUse);

					Hud.DrawHudString(inAirBonusString, new UnityEngine.Vector2(uiComponent.rect.x - goodGreatPerfectRectSize.x*0.5f + textComponent.rect.width*bonusTextScale, uiComponent.rect.y - lerpOffset), digitSize * bonusTextScale, digitTextSize * bonusTextScale, this.fontTextureArray, HudStringJustificationEnum.Left, false, true);
				}

				if (ScoreKeeper.greatShotTimer > 0)
				{
					// Uses the same timer-driven scale and lift as the air bonus, centred on the
					// HudGreatShotLabel x.
					timeFrac = ScoreKeeper.greatShotTimer >= 1 ? (2 - ScoreKeeper.greatShotTimer) : 1;
					float scale = (1 + ((2 * timeFrac) - (1 * timeFrac * timeFrac))) * 0.5f;

					lerpOffset = (Int32) (digitSize.y*2 * timeFrac - 0.5f * (digitSize.y*2) * timeFrac * timeFrac);

					uiComponent = this.uiComponentHash["HudGreatShotLabel"] as UIComponent;

					UnityEngine.Vector2 labelSize = new UnityEngine.Vector2(uiComponent.rect.width*scale, uiComponent.rect.height*scale);

					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(uiComponent.rect.x - labelSize.x*0.5f, uiComponent.rect.y - lerpOffset, uiComponent.rect.width * scale, uiComponent.rect.height * scale), this.greatShotTexture);
				}

				if (ScoreKeeper.twinBonusTimer > 0)
				{
					timeFrac = ScoreKeeper.twinBonusTimer >= 1 ? (2 - ScoreKeeper.twinBonusTimer) : 1;
					float scale = (1 + ((2 * timeFrac) - (1 * timeFrac * timeFrac))) * 0.5f;

					lerpOffset = (Int32) (digitSize.y*2 * timeFrac - 0.5f * (digitSize.y*2) * timeFrac * timeFrac);

					uiComponent = this.uiComponentHash["HudTwinBonusLabel"] as UIComponent;

					UnityEngine.Vector2 labelSize = new UnityEngine.Vector2(uiComponent.rect.width*scale, uiComponent.rect.height*scale);

					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(uiComponent.rect.x - labelSize.x*0.5f, uiComponent.rect.y - lerpOffset, uiComponent.rect.width * scale, uiComponent.rect.height * scale), this.twinBonusTexture);
				}

				// Another instance of bonus texts: this one is for 'ballBonusTimer'
				if (ScoreKeeper.ballBonusTimer > 0)
				{
					timeFrac = ScoreKeeper.ballBonusTimer >= 1 ? (2 - ScoreKeeper.ballBonusTimer) : 1;
					float scale = (1 + ((2 * timeFrac) - (1 * timeFrac * timeFrac))) * 0.5f;

					lerpOffset = (Int32) (digitSize.y*2 * timeFrac - 0.5f * (digitSize.y*2) * timeFrac * timeFrac);

					uiComponent = this.uiComponentHash["HudBallBonusLabel"] as UIComponent;

					UnityEngine.Vector2 labelSize = new UnityEngine.Vector2(uiComponent.rect.width*scale, uiComponent.rect.height*scale);

					UnityEngine.Texture texture = null;
					
					// Picks the texture by shots left: 1 shows ballBonus1Texture, and 2 or more
					// shows ballBonus2Texture. With no shots left the texture stays null.
					if (ScoreKeeper.shotsRemaining > 0)
						texture = (ScoreKeeper.shotsRemaining<=1) ? this.ballBonus1Texture : this.ballBonus2Texture;

					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(uiComponent.rect.x - labelSize.x*0.5f, uiComponent.rect.y - lerpOffset, uiComponent.rect.width * scale, uiComponent.rect.height * scale), texture);
				}

				// Drawn last in this branch, so floating scores appear on top of the HUD items
				// drawn earlier in this pass.
				this.DrawFloatingScores();
				break;
			}
		
			case HudStateEnum.MultiplayerPlaying:
			case HudStateEnum.OnlineLocalPlayerPlaying:
			{
				// Two-player scoring. The current player's label is lit and their figure includes
				// shotTotal from the shot in progress, while the other player shows only their
				// banked totalScore.
				UIComponent textComponent = this.uiComponentHash["HudFontDigitText"] as UIComponent;
				UnityEngine.Vector2 digitTextSize = new UnityEngine.Vector2(textComponent.rect.width, textComponent.rect.height);

				UIComponent uiScoreLabel =this.uiComponentHash["HudPlayer1ScoreLabel"] as UIComponent;
				UnityEngine.GUI.DrawTexture(uiScoreLabel.rect, ScoreKeeper.currentPlayerIndex != 0 ? this.player1UnlitTexture : this.player1LitTexture);
				uiScoreLabel =this.uiComponentHash["HudPlayer2ScoreLabel"] as UIComponent;
				UnityEngine.GUI.DrawTexture(uiScoreLabel.rect, ScoreKeeper.currentPlayerIndex != 1 ? this.player2UnlitTexture : this.player2LitTexture);

				UIComponent uiScore;
				Int32 total;
				Player player1 = ScoreKeeper.playerScoreArray[0] as Player;
				Player player2 = ScoreKeeper.playerScoreArray[1] as Player;

				// Player 1 
				uiScoreLabel =this.uiComponentHash["HudPlayer1ScoreLabel"] as UIComponent;
				UnityEngine.GUI.DrawTexture(uiScoreLabel.rect, ScoreKeeper.currentPlayerIndex != 0 ? this.player1UnlitTexture : this.player1LitTexture);
				uiScore = this.uiComponentHash["HudPlayer1Score"] as UIComponent;

				if (ScoreKeeper.currentPlayerIndex == 0)
				{
					UIComponent uiScoreArrow = this.uiComponentHash["HudPlayer1ScoreArrow"] as UIComponent;
					UnityEngine.GUI.DrawTexture(uiScoreArrow.rect, this.player1ScoreArrowTexture);

					// The current player's shown score adds the shot in progress: a banked 1200
					// plus a shotTotal of 350 draws 1550.
					total = DrawHudString("" + (ScoreKeeper.shotTotal + player1.totalScore), new UnityEngine.Vector2(uiScore.rect.x, uiScore.rect.y), digitSize, digitTextSize, this.fontTextureArray, HudStringJustificationEnum.Right, false, true);
				}
				else
					total = DrawHudString("" + player1.totalScore, new UnityEngine.Vector2(uiScore.rect.x, uiScore.rect.y), digitSize, digitTextSize, this.fontTextureArray, HudStringJustificationEnum.Right, false, true);

				// Player 2
				uiScoreLabel =this.uiComponentHash["HudPlayer2ScoreLabel"] as UIComponent;
				uiScore = this.uiComponentHash["HudPlayer2Score"] as UIComponent;

				if (ScoreKeeper.currentPlayerIndex == 1)
				{
					UIComponent uiScoreArrow = this.uiComponentHash["HudPlayer2ScoreArrow"] as UIComponent;
					UnityEngine.GUI.DrawTexture(uiScoreArrow.rect, this.player2ScoreArrowTexture);

					total = DrawHudString("" + (ScoreKeeper.shotTotal + player2.totalScore), new UnityEngine.Vector2(uiScore.rect.x, uiScore.rect.y), digitSize, digitTextSize, this.fontTextureArray, HudStringJustificationEnum.Right, false, true);
				}
				else
					total = DrawHudString("" + player2.totalScore, new UnityEngine.Vector2(uiScore.rect.x, uiScore.rect.y), digitSize, digitTextSize, this.fontTextureArray, HudStringJustificationEnum.Right, false, true);

				// Bonus texts -------------------------------------------------------------
				float timeFrac;
				int lerpOffset;

				// Uses the same air-bonus sound trigger, pop-in and tiering as the single-player
				// branch.
				if (ScoreKeeper.inAirBonusTimer > 0)
				{

					if (ScoreKeeper.inAirBonusTimer > oldInAirBonusTimer)
						this.PlayAudioClip(this.bigAirClip);

					oldInAirBonusTimer = ScoreKeeper.inAirBonusTimer;

					timeFrac = ScoreKeeper.inAirBonusTimer >= 1 ? (2 - ScoreKeeper.inAirBonusTimer) : 1;
					float bonusTextScale = (1 + ((2 * timeFrac) - (1 * timeFrac * timeFrac))) * 0.5f;
					lerpOffset = (Int32) (2*digitSize.y * timeFrac - 0.5f * ( (2*digitSize.y) ) * timeFrac * timeFrac);

					string inAirBonusString = "+" + ScoreKeeper.inAirBonus;

					UnityEngine.Vector2 goodGreatPerfectRectSize = new UnityEngine.Vector2(0,0);
					UnityEngine.Texture texture = null;

					if (ScoreKeeper.inAirBonus >= 425)
					{
						uiComponent = this.uiComponentHash["HudPerfectAirLabel"] as UIComponent;
						textComponent = this.uiComponentHash["HudPerfectAirText"] as UIComponent;
						goodGreatPerfectRectSize = new UnityEngine.Vector2(textComponent.rect.width*bonusTextScale, uiComponent.rect.height*bonusTextScale);
						goodGreatPerfectRectSize.x = goodGreatPerfectRectSize.x + (Extensions.get_length(inAirBonusString) * digitTextSize.x *bonusTextScale);
						texture = this.perfectAirTexture;
					}
					else if (ScoreKeeper.inAirBonus == 325)
					{
						uiComponent = this.uiComponentHash["HudGreatAirLabel"] as UIComponent;
						textComponent = this.uiComponentHash["HudGreatAirText"] as UIComponent;
						goodGreatPerfectRectSize = new UnityEngine.Vector2(textComponent.rect.width*bonusTextScale, uiComponent.rect.height*bonusTextScale);
						goodGreatPerfectRectSize.x = goodGreatPerfectRectSize.x + (Extensions.get_length(inAirBonusString) * digitTextSize.x *bonusTextScale);
						texture = this.greatAirTexture;
					}
					else
					{
						uiComponent = this.uiComponentHash["HudGoodAirLabel"] as UIComponent;
						textComponent = this.uiComponentHash["HudGoodAirText"] as UIComponent;
						goodGreatPerfectRectSize = new UnityEngine.Vector2(textComponent.rect.width*bonusTextScale, uiComponent.rect.height*bonusTextScale);
						goodGreatPerfectRectSize.x = goodGreatPerfectRectSize.x + (Extensions.get_length(inAirBonusString) * digitTextSize.x *bonusTextScale);
						texture = this.goodAirTexture;
					}
					
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(uiComponent.rect.x - goodGreatPerfectRectSize.x*0.5f - textComponent.rect.x*bonusTextScale, uiComponent.rect.y - lerpOffset, uiComponent.rect.width * bonusTextScale, uiComponent.rect.height * bonusTextScale), texture);
					
					Hud.DrawHudString(inAirBonusString, new UnityEngine.Vector2(uiComponent.rect.x - goodGreatPerfectRectSize.x*0.5f + textComponent.rect.width*bonusTextScale, uiComponent.rect.y - lerpOffset), digitSize * bonusTextScale, digitTextSize * bonusTextScale, this.fontTextureArray, HudStringJustificationEnum.Left, false, true);	

				}

				if (ScoreKeeper.greatShotTimer > 0)
				{
					timeFrac = ScoreKeeper.greatShotTimer >= 1 ? (2 - ScoreKeeper.greatShotTimer) : 1;
					float scale = (1 + ((2 * timeFrac) - (1 * timeFrac * timeFrac))) * 0.5f;

					lerpOffset = (Int32) (digitSize.y*2 * timeFrac - 0.5f * (digitSize.y*2) * timeFrac * timeFrac);

					uiComponent = this.uiComponentHash["HudGreatShotLabel"] as UIComponent;

					UnityEngine.Vector2 labelSize = new UnityEngine.Vector2(uiComponent.rect.width*scale, uiComponent.rect.height*scale);

					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(uiComponent.rect.x - labelSize.x*0.5f, uiComponent.rect.y - lerpOffset, uiComponent.rect.width * scale, uiComponent.rect.height * scale), this.greatShotTexture);
				}

				this.DrawFloatingScores();
				break;
			}
			
			case HudStateEnum.MultiplayerHorsePlaying:
			case HudStateEnum.OnlineHorseLocalPlayerPlaying:
			{
				// HORSE display: one label and one letter string for the player whose turn it is,
				// the three ball slots without a perfect-ball marker, the collision texts, and the
				// failed and great-shot pop-ins.
				UIComponent textComponent = this.uiComponentHash["HudHorseFontDigitText"] as UIComponent;
				UnityEngine.Vector2 digitTextSize = new UnityEngine.Vector2(textComponent.rect.width, textComponent.rect.height);

				float letterSpacing = digitTextSize.x * 4; // 4 letters.

				// Player 1/Player 2 turn depiction
				UIComponent uiScoreLabel =this.uiComponentHash["HudHorseScoreLabel"] as UIComponent;
				UnityEngine.GUI.DrawTexture(uiScoreLabel.rect, ScoreKeeper.currentPlayerIndex != 0 ? this.player2LitTexture : this.player1LitTexture);
				UIComponent uiScore = this.uiComponentHash["HudHorseScore"] as UIComponent;
				// drawRightToLeft only changes the order in which glyphs are drawn, not where they
				// land, so right justification still ends "DUde" at the rect's x. The spacing
				// comes from the HORSE font's text width.
				Hud.DrawHudString(ScoreKeeper.currentPlayerIndex != 0 ? this.player2HorseLetters : this.player1HorseLetters, new UnityEngine.Vector2(uiScore.rect.x, uiScore.rect.y), digitSize, digitTextSize, this.fontTextureArray, HudStringJustificationEnum.Right, true, true);

				for (i = 0; i < 3; i ++)
				{
					UIComponent uiBall = this.uiComponentHash["HudBall" + (i + 1)] as UIComponent;

					if (ScoreKeeper.shotsRemaining > i)
						UnityEngine.GUI.DrawTexture(uiBall.rect, this.ballLitTexture);
					else
						UnityEngine.GUI.DrawTexture(uiBall.rect, this.ballUnlitTexture);
				}

				this.DrawHorseCollisions();

				// Dude failed
				if (ScoreKeeper.horseFailedTimer > 0)
				{
					// Uses the same 2-to-1 timer pop-in as the other labels, centred on
					// HudHorseFailedLabel.
					float timeFrac = ScoreKeeper.horseFailedTimer >= 1 ? (2 - ScoreKeeper.horseFailedTimer) : 1;
					float scale = (1 + ((2 * timeFrac) - (1 * timeFrac * timeFrac))) * 0.5f;

					int lerpOffset = (Int32) (digitSize.y*2 * timeFrac - 0.5f * (digitSize.y*2) * timeFrac * timeFrac);

					uiComponent = this.uiComponentHash["HudHorseFailedLabel"] as UIComponent;

					UnityEngine.Vector2 labelSize = new UnityEngine.Vector2(uiComponent.rect.width*scale, uiComponent.rect.height*scale);

					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(uiComponent.rect.x - labelSize.x*0.5f, uiComponent.rect.y - lerpOffset, uiComponent.rect.width * scale, uiComponent.rect.height * scale), this.horseFailedTexture);
				}

				// Close call
				if (ScoreKeeper.greatShotTimer > 0)
				{
					float timeFrac = ScoreKeeper.greatShotTimer >= 1 ? (2 - ScoreKeeper.greatShotTimer) : 1;
					float scale = (1 + ((2 * timeFrac) - (1 * timeFrac * timeFrac))) * 0.5f;

					int lerpOffset = (Int32) (digitSize.y*2 * timeFrac - 0.5f * (digitSize.y*2) * timeFrac * timeFrac);

					uiComponent = this.uiComponentHash["HudGreatShotLabel"] as UIComponent;

					UnityEngine.Vector2 labelSize = new UnityEngine.Vector2(uiComponent.rect.width*scale, uiComponent.rect.height*scale);

					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(uiComponent.rect.x - labelSize.x*0.5f, uiComponent.rect.y - lerpOffset, uiComponent.rect.width * scale, uiComponent.rect.height * scale), this.greatShotTexture);
				}

				break;
			}
		}

		// -------------------------------------------------------------------------------------

		if (ScoreKeeper.gameMode == GameModeEnum.Test)
		{
			// Tester gui stuff attached to hud.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 110, 70, 100, 20), "Retry"))
			{
				// Saves the current arrow's transforms into the player before score and shot state
				// are reset.
				this.StorePlayerTrajectoryArrow();

				UnityEngine.Debug.Log("TEST RETRY!");
				ScoreKeeper.ResetScore();
				ResetShot();
				// Setting TestPlaying also re-enables input through SetHudState.
				this.SetHudState(HudStateEnum.TestPlaying);
			}

			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 110, 150, 100, 20), "Cheat"))
			{
				UnityEngine.Debug.Log("TEST CHEAT");
				this.Cheat();
			}

			if (ScoreKeeper.madeBasket)
			{
				// Checked on every OnGUI call. While madeBasket stays true, each pass deactivates
				// the ball, calls OnShotEnded again and draws the results window with
				// DoTestResultsWindow as its content.
				DPGame.basketball.active = false;
				ScoreKeeper.OnShotEnded();
				UnityEngine.GUI.Window(0, new UnityEngine.Rect(UnityEngine.Screen.width/ 2 - 150, UnityEngine.Screen.height / 2 - 150, 300, 220), windowId => this.DoTestResultsWindow(), "");
			}
		}
	}
	
	public virtual void Cheat()
	{
		// Counts the current shot as made without it being played, but only while a shot is both
		// started and in progress. shotInProgress is cleared in every case, which also stops
		// breadcrumb laying and the off-screen arrow.
		if (ScoreKeeper.shotStarted && ScoreKeeper.shotInProgress)
		{
			ScoreKeeper.cheated = true;

			DPGame.basketball.active = false;
			ScoreKeeper.madeBasket = true;

				switch (ScoreKeeper.gameMode)
				{
					case GameModeEnum.Test:
						ScoreKeeper.score += 1000;
						// Recomputes the shot total from the raised score and the current
						// multiplier: a score of 250 with x1.5 becomes 1250 * 1.5 = 1875.
						ScoreKeeper.shotTotal = (int)(ScoreKeeper.score * ScoreKeeper.multiplier);
						ScoreKeeper.TotalScore();

						DPGame.basketball.active = false;
						ScoreKeeper.instantReplayAvailable = true;
						break;

					case GameModeEnum.SinglePlayer:
					case GameModeEnum.Multiplayer:
					case GameModeEnum.OnlineMultiplayer:
					{
						ScoreKeeper.score += 1000;
						ScoreKeeper.shotTotal = (int) (ScoreKeeper.score * ScoreKeeper.multiplier);
						ScoreKeeper.TotalScore();

						ScoreKeeper.instantReplayAvailable = true;
					}
					break;

					case GameModeEnum.MultiplayerHorse:
					case GameModeEnum.OnlineHorse:
					{
						ScoreKeeper.instantReplayAvailable = true;

						// In HORSE modes the cheat counts as made only if
						// horseCurrentCollisionStep has reached the length of horseCollisionArray;
						// otherwise madeBasket is reverted.
						if (ScoreKeeper.horseCurrentCollisionStep != ScoreKeeper.horseCollisionArray.length)
							ScoreKeeper.madeBasket = false;

						if (ScoreKeeper.madeBasket)
							ScoreKeeper.instantReplayAvailable = true;
					}
					break;
				}
		}

		ScoreKeeper.shotInProgress = false;
	}

	public virtual void DoTestResultsWindow()
	{
		// Content of the Test results window, run by GUI.Window from OnGUI, so these Rect
		// coordinates are relative to the window. Retry resets the score and restarts the level
		// through BLEEDLevelSaveLoad.RestartTempLevel.
		UnityEngine.GUI.Label(new UnityEngine.Rect(100, 10, 100, 20), "Results");

		UnityEngine.GUI.Label(new UnityEngine.Rect(20, 30, 100, 20), "Score:" + ScoreKeeper.score);
		UnityEngine.GUI.Label(new UnityEngine.Rect(20, 50, 100, 20), "x:" + ScoreKeeper.multiplier);
		UnityEngine.GUI.Label(new UnityEngine.Rect(20, 70, 100, 20), "Total:" + ScoreKeeper.shotTotal);

		if (UnityEngine.GUI.Button(new UnityEngine.Rect(10, 120, 100, 20), "Retry"))
		{
			ScoreKeeper.ResetScore();

			BLEEDLevelSaveLoad.RestartTempLevel();
		}
	}

	public virtual void  ResetShot()
	{
		// Returns score, ball and simulation to a fresh shot. The ball is reactivated and told by
		// SendMessage to stop its timers and reset, and the character simulation is reset. If the
		// scene has a GlobalScripts object, it receives ResetSimulation as well. SendMessage
		// reaches every component on an object that has a matching method.
		ScoreKeeper.ResetScore();
		DPGame.basketball.active = true;
		DPGame.basketball.SendMessage("StopShotTimer");
		DPGame.basketball.SendMessage("StopInAirTimer");
		DPGame.basketball.SendMessage("StopIdleTimer");
		DPGame.basketball.SendMessage("ResetSimulation", 0);
		DPGame.scrCharacter.ResetSimulation();

		// Zeroed so that the first breadcrumb of the next shot waits a full 1/60 s.
		this.breadcrumbIntervalTimer = 0;

		UnityEngine.GameObject go = UnityEngine.GameObject.Find("GlobalScripts");
		if (go)
		{
			go.SendMessage("ResetSimulation", 0);
		}
	}

	public virtual void ClearFloatingScoreGuiArray()
	{
		// Only empties the list; no objects are destroyed.
		this.floatingScoreGuiArray.Clear();
	}

	public virtual void ClearHorseCollisionGuiArray()
	{
		// Only empties the list; no objects are destroyed.
		this.horseCollisionGuiArray.Clear();
	}

	public virtual void ClearHorseBreadcrumbGuiArray()
	{
		int i = 0;

		// Each quad is a scene object, so it is destroyed before the list is emptied; clearing
		// alone would leave the quads in the scene.
		for (i = 0; i < this.horseBreadcrumbGuiArray.length; i ++)
		{
			HorseBreadcrumbGui horseBreadcrumbGui = this.horseBreadcrumbGuiArray[i] as HorseBreadcrumbGui;
			UnityEngine.Object.Destroy(horseBreadcrumbGui.quad);
		}

		this.horseBreadcrumbGuiArray.Clear();
	}

	public virtual void ClearSimulatedTrajectoryGuiArray()
	{
		int i = 0;

		// Uses the same destroy-then-clear order as ClearHorseBreadcrumbGuiArray, here for the
		// trajectory-preview quads.
		for (i = 0; i < this.simulatedTrajectoryGuiArray.length; i ++)
		{
			SimulatedTrajectoryGui simulatedTrajectoryGui = this.simulatedTrajectoryGuiArray[i] as SimulatedTrajectoryGui;
			UnityEngine.Object.Destroy(simulatedTrajectoryGui.quad);
		}

		this.simulatedTrajectoryGuiArray.Clear();
	}

	// ---------------------------------------
	
	public virtual void SetHudState(HudStateEnum state)
	{
		// Switching state also sets whether ScoreKeeper accepts input. The listed playing states
		// and any state not named enable it, while the start states, TestResults and InstantReplay
		// disable it.
		this.hudState = state;
		UnityEngine.Debug.Log("Switching Hud state to " + state);

		switch (state)
		{
			case HudStateEnum.TestPlaying:
			case HudStateEnum.MultiplayerPlaying:
			case HudStateEnum.MultiplayerHorsePlaying:
				ScoreKeeper.SetInputEnabled(true);
				break;

			case HudStateEnum.TestResults:
			case HudStateEnum.SinglePlayerStart:
			case HudStateEnum.MultiplayerStart:
			case HudStateEnum.MultiplayerHorseStart:
			case HudStateEnum.InstantReplay:
			 	ScoreKeeper.SetInputEnabled(false);
				break;

			case HudStateEnum.OnlineHorseLocalPlayerStart:
			case HudStateEnum.OnlineLocalPlayerStart:
				ScoreKeeper.SetInputEnabled(false);
				break;

			default:
				ScoreKeeper.SetInputEnabled(true);
				break;
		}
	}

	public virtual void StorePlayerTrajectoryArrow()
	{
		// stores the current trajectory arrow that's onscreen, so we can remember what the trajectory arrow looks like next time
		// this player uses the trajectory arrow ...
		Player player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;

		// Looks the arrow up by component name on the ball. If the component is missing or has no
		// head transform, nothing is stored.
		VisualTrajectoryArrow visualTrajectoryArrow = (VisualTrajectoryArrow)DPGame.basketball.GetComponent("VisualTrajectoryArrow");

		if (visualTrajectoryArrow&&visualTrajectoryArrow.GetArrowHeadTransform())
		{
			// Copies the local scale, rotation and position of the arrow's head and shaft into the
			// current Player, so each player entry keeps its own copy.
			player.prevArrowHeadScale = visualTrajectoryArrow.GetArrowHeadTransform().localScale;
			player.prevArrowHeadRotation = visualTrajectoryArrow.GetArrowHeadTransform().localRotation;
			player.prevArrowHeadPosition = visualTrajectoryArrow.GetArrowHeadTransform().localPosition;

 	     	
     		player.prevArrowShaftScale = visualTrajectoryArrow.GetArrowShaftTransform().localScale;
     		player.prevArrowShaftRotation = visualTrajectoryArrow.GetArrowShaftTransform().localRotation;
     		player.prevArrowShaftPosition = visualTrajectoryArrow.GetArrowShaftTransform().localPosition;

     		
     		// destroy the visualtrajectoryarrow when it's disabled, since it's going to momentarily become enabled to restore
     		// the previous state
     		visualTrajectoryArrow.destroyOnDisable = true;
     		
			// With destroyOnDisable set, an arrow that is already disabled is torn down right away
			// by calling its OnDestroy directly.
			if (!visualTrajectoryArrow.enabled)
				visualTrajectoryArrow.OnDestroy();
		}
	}

	public virtual void RestorePlayerTrajectoryArrow()
	{
		// Writes the current player's saved arrow transforms into the arrow's "prev" transforms,
		// then calls SetPrevLaunch(true) and resets its simulation. Any exception, such as one
		// from a missing component or transform, is swallowed and waitingToRestoreArrow stays
		// true, so Update tries again next frame.
		Player player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;

		VisualTrajectoryArrow visualTrajectoryArrow = (VisualTrajectoryArrow)DPGame.basketball.GetComponent("VisualTrajectoryArrow");

		try {

		visualTrajectoryArrow.GetPrevArrowHeadTransform().localScale = player.prevArrowHeadScale;
		visualTrajectoryArrow.GetPrevArrowHeadTransform().localRotation = player.prevArrowHeadRotation;
		visualTrajectoryArrow.GetPrevArrowHeadTransform().localPosition = player.prevArrowHeadPosition;

		visualTrajectoryArrow.GetPrevArrowShaftTransform().localScale = player.prevArrowShaftScale;
		visualTrajectoryArrow.GetPrevArrowShaftTransform().localRotation = player.prevArrowShaftRotation;
		visualTrajectoryArrow.GetPrevArrowShaftTransform().localPosition = player.prevArrowShaftPosition;

		// Cleared only after all six assignments have succeeded; an exception above skips it.
		this.waitingToRestoreArrow = false;
		visualTrajectoryArrow.SetPrevLaunch(true);
		visualTrajectoryArrow.ResetSimulation(0);

		} catch (System.Exception) {}
	}


	// ---------------------- Hud numbers....

	public static int DrawHudString(string hudString, UnityEngine.Vector2 screenPos, UnityEngine.Vector2 digitSize, UnityEngine.Vector2 digitTextSize, UnityEngine.Texture[] textureArray, HudStringJustificationEnum justification, bool drawRightToLeft, bool clamp)
	{
		// Draws hudString as one glyph texture per character and returns its width, which is the
		// length times the per-character advance: "123" with an advance of 15 gives 45. digitSize
		// sets each glyph's drawn size, digitTextSize.x the spacing, and digitTextSize.y the
		// height used for clamping.
		int hudStringSize = (Int32) (Extensions.get_length(hudString) * digitTextSize.x);

		int x = 0;
		int offsetX = 0;
		int y = 0;
		int i = 0;

		if (clamp)
		{
			// With clamp on, the string is nudged back onto the screen vertically. A string that
			// fits shifts by 0, a top above 0 shifts down by -y, and a bottom past the edge gives
			// a negative shift: y 310 with height 22 on a 320-pixel screen gives 320 - 332 = -12.
			y = (Int32) (screenPos.y >= 0 ? (screenPos.y + digitTextSize.y <= UnityEngine.Screen.height ? 0 : UnityEngine.Screen.height - (screenPos.y + digitTextSize.y)) : -screenPos.y);
			switch (justification)
			{
				case HudStringJustificationEnum.Left:
					offsetX = (Int32) (screenPos.x >= 0 ? (screenPos.x + hudStringSize <= UnityEngine.Screen.width ? 0 : UnityEngine.Screen.width - (screenPos.x + hudStringSize)) : -screenPos.x);
				break;

				case HudStringJustificationEnum.Right:
					// Right justification puts the string's end at screenPos.x, so it overflows to
					// the left when x is less than the width: x 30 with width 45 gives an offsetX
					// of 15. A string past the right edge is pulled back by the excess.
					offsetX = (Int32) (screenPos.x - hudStringSize >= 0 ? (screenPos.x <= UnityEngine.Screen.width ? 0 : UnityEngine.Screen.width - screenPos.x) : -(screenPos.x - hudStringSize));
				break;

				case HudStringJustificationEnum.Centered:
					// Centred strings take half the width on each side, with integer division, so
					// a width of 45 is checked as 22 pixels either way.
					offsetX = (Int32) (screenPos.x - hudStringSize/2 >= 0 ? (screenPos.x + hudStringSize/2 <= UnityEngine.Screen.width ? 0 : UnityEngine.Screen.width - (screenPos.x + hudStringSize/2)) : -(screenPos.x - hudStringSize/2));
				break;
			}
		}
		
		for (i = 0; i < Extensions.get_length(hudString); i ++)
		{
			// j is the index of the character actually drawn. Reversing the loop order leaves
			// every glyph in the same place.
			int j = (!drawRightToLeft) ? i : Extensions.get_length(hudString) - 1 - i;
			int charIndex = 0;

			x = 0;

			switch (justification)
			{
				case HudStringJustificationEnum.Left:
					x = (int)  (j * digitTextSize.x);
				break;

				case HudStringJustificationEnum.Right:
					// For right justification, glyph j starts (length - j) advances left of
					// screenPos.x. In "123" with an advance of 15, '1' starts at -45 and '3' at
					// -15, so the last advance ends exactly at the anchor.
					x = (int)  ((0 - (Extensions.get_length(hudString) - j)) * digitTextSize.x);
				break;

				case HudStringJustificationEnum.Centered:
					// Centred strings start half the width left of screenPos.x. A width of 45
					// gives -22.5 + 15j, cast toward zero to -22, -7 and 7.
					x = (int)  ((0 - hudStringSize)*0.5f + (j * digitTextSize.x));
				break;
			}

			// Every character must appear in charToTextureIndexMap. For any other character
			// IndexOf returns -1, and indexing textureArray with it throws. textureArray also
			// needs an entry at every index that is reached.
			charIndex = charToTextureIndexMap.IndexOf(hudString[j]);

			// The vertical shift y and horizontal shift offsetX apply to every glyph alike, so the
			// string moves as a whole.
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenPos.x + x + offsetX, screenPos.y + y, digitSize.x, digitSize.y), textureArray[charIndex]);
		}

		return hudStringSize;
	}

	public virtual void DrawFloatingScores()
	{
		// Set up a default font string size. This will change for various
		// size strings and other miscellaneous items.
		UIComponent uiComponent = this.uiComponentHash["HudFontDigit"] as UIComponent;
		UIComponent textComponent = this.uiComponentHash["HudFontDigitText"] as UIComponent;
		// Floating scores start at half the standard glyph size and advance, then grow by the
		// scale below.
		UnityEngine.Vector2 bigDigitSize = new UnityEngine.Vector2(uiComponent.rect.width*0.5f, uiComponent.rect.height*0.5f);
		UnityEngine.Vector2 bigDigitTextSize = new UnityEngine.Vector2(textComponent.rect.width*0.5f, textComponent.rect.width*0.5f);
		int lerpOffset = 0;

		for (int i = 0; i < this.floatingScoreGuiArray.length; i ++)
			if (i < ScoreKeeper.floatingScoreArray.length)
			{
				FloatingScoreGui floatingScoreGui = this.floatingScoreGuiArray[i] as FloatingScoreGui;
				FloatingScore floatingScore = ScoreKeeper.floatingScoreArray[i] as FloatingScore;

				// The timer starts at 1, so timeFrac runs from 0 to 1 across a score's life. The
				// size scale grows from 1x to 2x, and the score rises up to an eighth of the screen
				// height.
				float timeFrac = 1.0f - floatingScoreGui.timer;
				float scale = (1 + ((2 * timeFrac) - (1 * timeFrac * timeFrac)));

				lerpOffset = (Int32) ((UnityEngine.Screen.height * 0.25f) * timeFrac - 0.5f * ( UnityEngine.Screen.height * 0.25f ) * timeFrac * timeFrac);

				// With a multiplier above 1, the alternate font set is used for every floating
				// score, plain "+" scores included.
				if (ScoreKeeper.multiplier > 1)
					Hud.DrawHudString(floatingScoreGui.text, new UnityEngine.Vector2(floatingScoreGui.screenPos.x, floatingScoreGui.screenPos.y - lerpOffset), bigDigitSize*scale, bigDigitTextSize*scale, this.fontTextureArray2, HudStringJustificationEnum.Centered, false, true);
				else
					Hud.DrawHudString(floatingScoreGui.text, new UnityEngine.Vector2(floatingScoreGui.screenPos.x, floatingScoreGui.screenPos.y - lerpOffset), bigDigitSize*scale, bigDigitTextSize*scale, this.fontTextureArray, HudStringJustificationEnum.Centered, false, true);
			}
	}

	public virtual void DrawHorseCollisions()
	{
		// Set up a default font string size. This will change for various
		// size strings and other miscellaneous items.
		UIComponent uiComponent = this.uiComponentHash["HudFontDigit"] as UIComponent;
		UIComponent textComponent = this.uiComponentHash["HudFontDigitText"] as UIComponent;
		// Uses the same half-size glyphs as floating scores. Clamping is off, so a collision text
		// near an edge can be drawn partly off screen.
		UnityEngine.Vector2 bigDigitSize = new UnityEngine.Vector2(uiComponent.rect.width*0.5f, uiComponent.rect.height*0.5f);
		UnityEngine.Vector2 bigDigitTextSize = new UnityEngine.Vector2(textComponent.rect.width*0.5f, textComponent.rect.width*0.5f);

		for (int i = 0; i < this.horseCollisionGuiArray.length; i ++)
		{
			HorseCollisionGui horseCollisionGui = this.horseCollisionGuiArray[i] as HorseCollisionGui;

			Hud.DrawHudString(horseCollisionGui.text, horseCollisionGui.screenPos, bigDigitSize, bigDigitTextSize, this.fontTextureArray, HudStringJustificationEnum.Centered, false, false);
		}
	}

	public virtual string FormatHorseLetters(int numLetters)
	{
		// Builds the four-letter string with the first numLetters letters in uppercase: 2 gives
		// "DUde", 0 gives "dude", and 4 or more gives "DUDE"; negative counts act as 0. All of
		// these letters are in the glyph map.
		string formattedString = string.Empty;
		string letters = "dude";
		string HORSELETTERS = "DUDE";

		for (int i = 0; i < 4; i ++)
		{
			if (i < numLetters)
				formattedString += HORSELETTERS[i];
			else
				formattedString += letters[i];
		}

		return formattedString;
	}

	/// <summary>
	/// Fills uiComponentHash with pixel rects for one of the listed resolutions. Label, score and
	/// timer entries supply positions; font entries supply glyph size and advance; the *Text
	/// entries give where the text sits inside a label texture. Rects of width 0 serve only as x
	/// and y anchors. For a resolution not listed, nothing is added.
	/// </summary>
	private void CreateUIComponents(ResolutionsEnum resolution)
	{
		UnityEngine.Debug.Log("Resolution=" + resolution);
		this.screenSize = new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);

		switch (resolution)
		{
			// 480x320 and 960x640 share the same small-screen layout.
			case ResolutionsEnum.e480x320:
			case ResolutionsEnum.e960x640:
			{
				// Score-related components ---------------------------------------------
				this.uiComponentHash.Add("HudScoreLabel", new UIComponent(new UnityEngine.Rect(330, 5, 64, 32)));
				this.uiComponentHash.Add("HudScore", new UIComponent(new UnityEngine.Rect(471, 5, 64, 32)));

				// HudBall1 is the rightmost slot and HudBall3 the leftmost.
				this.uiComponentHash.Add("HudBall1", new UIComponent(new UnityEngine.Rect(452, 28, 32, 32)));
				this.uiComponentHash.Add("HudBall2", new UIComponent(new UnityEngine.Rect(429, 28, 32, 32)));
				this.uiComponentHash.Add("HudBall3", new UIComponent(new UnityEngine.Rect(405, 28, 32, 32)));

				this.uiComponentHash.Add("HudMultiplier", new UIComponent(new UnityEngine.Rect(474, 54, 0, 32)));

				// A glyph is drawn 18 pixels wide but advanced by 15, so neighbouring digits
				// overlap by 3 pixels.
				this.uiComponentHash.Add("HudFontDigit", new UIComponent(new UnityEngine.Rect(0, 0, 18, 22)));
				this.uiComponentHash.Add("HudFontDigitText", new UIComponent(new UnityEngine.Rect(0, 0, 15, 22)));

				this.uiComponentHash.Add("HudGoodAirLabel", new UIComponent(new UnityEngine.Rect(240, 90, 128, 32)));
				// x 53 is where the text part begins inside the 128-wide good-air label texture,
				// and 75 is its width, so the two fill the texture. OnGUI uses both to centre the
				// label together with its number.
				this.uiComponentHash.Add("HudGoodAirText", new UIComponent(new UnityEngine.Rect(53, 0, 75, 32)));
				this.uiComponentHash.Add("HudGreatAirLabel", new UIComponent(new UnityEngine.Rect(240, 90, 128, 32)));
				this.uiComponentHash.Add("HudGreatAirText", new UIComponent(new UnityEngine.Rect(48, 0, 80, 32)));
				this.uiComponentHash.Add("HudPerfectAirLabel", new UIComponent(new UnityEngine.Rect(240, 90, 256, 32)));
				this.uiComponentHash.Add("HudPerfectAirText", new UIComponent(new UnityEngine.Rect(169, 0, 87, 32)));

				this.uiComponentHash.Add("HudHorseScoreLabel", new UIComponent(new UnityEngine.Rect(299, 5, 128, 32)));
				this.uiComponentHash.Add("HudHorseScore", new UIComponent(new UnityEngine.Rect(470, 5, 0, 32)));
				this.uiComponentHash.Add("HudHorseScoreArrow", new UIComponent(new UnityEngine.Rect(279, 5, 32, 32)));
				this.uiComponentHash.Add("HudHorseFontDigitText", new UIComponent(new UnityEngine.Rect(0, 0, 17, 32)));

				this.uiComponentHash.Add("HudPlayer1ScoreLabel", new UIComponent(new UnityEngine.Rect(300, 5, 128, 32)));
				this.uiComponentHash.Add("HudPlayer2ScoreLabel", new UIComponent(new UnityEngine.Rect(300, 29, 128, 32)));
				this.uiComponentHash.Add("HudPlayer1Score", new UIComponent(new UnityEngine.Rect(470, 5, 0, 32)));
				this.uiComponentHash.Add("HudPlayer2Score", new UIComponent(new UnityEngine.Rect(470, 29, 0, 32)));
				this.uiComponentHash.Add("HudPlayer1ScoreArrow", new UIComponent(new UnityEngine.Rect(279, 5, 32, 32)));
				this.uiComponentHash.Add("HudPlayer2ScoreArrow", new UIComponent(new UnityEngine.Rect(279, 29, 32, 32)));
				this.uiComponentHash.Add("HudGreatShotLabel", new UIComponent(new UnityEngine.Rect(240, 130, 128, 32)));
				this.uiComponentHash.Add("HudTwinBonusLabel", new UIComponent(new UnityEngine.Rect(240, 130, 256, 32)));
				this.uiComponentHash.Add("HudHorseFailedLabel", new UIComponent(new UnityEngine.Rect(240, 90, 256, 32)));

				this.uiComponentHash.Add("HudOnlineTimer", new UIComponent(new UnityEngine.Rect(120, 12, 0, 64)));

				this.uiComponentHash.Add("HudOffScreenArrow", new UIComponent(new UnityEngine.Rect(0, 0, 32, 32)));
				
				this.uiComponentHash.Add("HudBallBonusLabel", new UIComponent(new UnityEngine.Rect(240, 130, 512, 32)));
			}

			break;

			// The large-screen layout draws glyphs 36 pixels wide and advances them by 30.
			case ResolutionsEnum.e1024x768:
			{
				// Score-related components ---------------------------------------------
				this.uiComponentHash.Add("HudScoreLabel", new UIComponent(new UnityEngine.Rect(734, 17, 128, 64)));
				this.uiComponentHash.Add("HudScore", new UIComponent(new UnityEngine.Rect(1000, 18, 0, 64)));

				this.uiComponentHash.Add("HudBall1", new UIComponent(new UnityEngine.Rect(964, 65, 65, 64)));
				this.uiComponentHash.Add("HudBall2", new UIComponent(new UnityEngine.Rect(918, 65, 65, 64)));
				this.uiComponentHash.Add("HudBall3", new UIComponent(new UnityEngine.Rect(871, 64, 65, 64)));

				this.uiComponentHash.Add("HudFontDigit", new UIComponent(new UnityEngine.Rect(0, 0, 36, 45)));
				this.uiComponentHash.Add("HudFontDigitText", new UIComponent(new UnityEngine.Rect(0, 0, 30, 45)));

				this.uiComponentHash.Add("HudMultiplier", new UIComponent(new UnityEngine.Rect(1000, 113, 0, 64)));

				this.uiComponentHash.Add("HudGoodAirLabel", new UIComponent(new UnityEngine.Rect(480, 180, 256, 64)));
				this.uiComponentHash.Add("HudGoodAirText", new UIComponent(new UnityEngine.Rect(62, 0, 194, 64)));

				this.uiComponentHash.Add("HudGreatAirLabel", new UIComponent(new UnityEngine.Rect(480, 180, 256, 64)));
				this.uiComponentHash.Add("HudGreatAirText", new UIComponent(new UnityEngine.Rect(50, 0, 206, 64)));

				this.uiComponentHash.Add("HudPerfectAirLabel", new UIComponent(new UnityEngine.Rect(480, 180, 512, 64)));
				this.uiComponentHash.Add("HudPerfectAirText", new UIComponent(new UnityEngine.Rect(262, 0, 250, 64)));

				this.uiComponentHash.Add("HudHorseScoreLabel", new UIComponent(new UnityEngine.Rect(658, 17, 256, 64)));
				this.uiComponentHash.Add("HudHorseScore", new UIComponent(new UnityEngine.Rect(1002, 18, 0, 64)));

				this.uiComponentHash.Add("HudPlayer1ScoreLabel", new UIComponent(new UnityEngine.Rect(658, 17, 256, 64)));
				this.uiComponentHash.Add("HudPlayer2ScoreLabel", new UIComponent(new UnityEngine.Rect(658, 64, 256, 64)));
				this.uiComponentHash.Add("HudPlayer1Score", new UIComponent(new UnityEngine.Rect(1000, 18, 0, 64)));
				this.uiComponentHash.Add("HudPlayer2Score", new UIComponent(new UnityEngine.Rect(1000, 65, 0, 64)));
				this.uiComponentHash.Add("HudPlayer1ScoreArrow", new UIComponent(new UnityEngine.Rect(615, 17, 64, 64)));
				this.uiComponentHash.Add("HudPlayer2ScoreArrow", new UIComponent(new UnityEngine.Rect(615, 64, 64, 64)));

				this.uiComponentHash.Add("HudHorseFontDigitText", new UIComponent(new UnityEngine.Rect(0, 0, 34, 64)));

				this.uiComponentHash.Add("HudGreatShotLabel", new UIComponent(new UnityEngine.Rect(512, 280, 256, 64)));
				this.uiComponentHash.Add("HudTwinBonusLabel", new UIComponent(new UnityEngine.Rect(512, 280, 512, 64)));
				this.uiComponentHash.Add("HudHorseFailedLabel", new UIComponent(new UnityEngine.Rect(512, 180, 512, 64)));

				this.uiComponentHash.Add("HudOnlineTimer", new UIComponent(new UnityEngine.Rect(256, 12, 0, 64)));

				this.uiComponentHash.Add("HudOffScreenArrow", new UIComponent(new UnityEngine.Rect(0, 0, 64, 64)));
				
				this.uiComponentHash.Add("HudBallBonusLabel", new UIComponent(new UnityEngine.Rect(512, 280, 1024, 64)));
			}

			break;
		}
	}

	public virtual void PlayAudioClip(UnityEngine.AudioClip clip)
	{
		// All clips share one AudioSource, so starting a clip replaces and restarts whatever it
		// was playing.
		this.audioSource.clip = clip;
		this.audioSource.Play();
	}
}
