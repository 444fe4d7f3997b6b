/*
 * Fills the front end's table of named screen rectangles with fixed pixel layouts for its buttons,
 * button art, labels, windows and editor areas, picking one set of numbers per supported
 * resolution. CreateUIComponents logs the live screen size, stores Screen.width and Screen.height
 * in screenSize, then adds one UIComponent per string key to uiComponentHash. The 480x320 and
 * 960x640 cases share one set of values laid out in 480x320 units, and 1024x768 has its own set.
 * Keys are plain strings, so whatever reads the table must use the exact spelling given here. An
 * enum value with no case adds nothing.
 */
using UnityEngine;

using Boo.Lang.Runtime;

public partial class FrontEnd : MonoBehaviour
{
	/// <summary>
	/// Each call adds entries on top of whatever uiComponentHash already holds, because nothing
	/// here clears it first. Every rect is written as literals or small sums of literals, so moving
	/// one element means editing its number in both resolution cases by hand.
	/// </summary>
	private void CreateUIComponents (ResolutionsEnum resolution)
	{
		// The three log lines record the window size, the display mode with its full-screen flag,
		// and the layout chosen, so a mismatch between the chosen layout and the real screen can
		// be read from the log. Screen.currentResolution is the display's mode and can differ from
		// Screen.width and Screen.height when the game runs in a window.
		Debug.Log ("width=" + Screen.width + "height=" + Screen.height);
		Debug.Log ("crw:" + Screen.currentResolution.width + " crh:" + Screen.currentResolution.height + " fs:" + Screen.fullScreen);
		Debug.Log (("Resolution=" + resolution));
		// screenSize is taken from the live Screen values and not from the resolution argument, so
		// on a 960x640 screen it holds 960x640 while every rect added in that case stays in
		// 480x320 units.
		this.screenSize = new Vector2 (((float)Screen.width), ((float)Screen.height));
		// There is no default case: a ResolutionsEnum value other than the three listed adds no
		// entries, and only screenSize has been set by the time the method returns.
		switch (resolution) {
		case ResolutionsEnum.e480x320:
		// e960x640 falls through to the same values as e480x320. Nothing in this method doubles
		// them, so any scaling to the larger screen has to happen where the rects are used.
		case ResolutionsEnum.e960x640:
			// The background is 512x512, larger than the 480x320 layout space, so 32 columns spill
			// past the right edge and 192 rows past the bottom. FullScreenTexture below uses the
			// same size.
			this.uiComponentHash.Add ("FrontEndBackground", new UIComponent (new Rect (((float)0), ((float)0), ((float)512), ((float)512))));
			// The clickable button is 122x46 and its art is 128x64, starting 3 pixels left and 9
			// up. Both are centered on x 240, the middle of a 480-wide screen: 179 + 61 = 240 and
			// 176 + 64 = 240.
			this.uiComponentHash.Add ("TitleScreenStartButton", new UIComponent (new Rect (((float)179), ((float)252), ((float)122), ((float)46))));
			this.uiComponentHash.Add ("TitleScreenStartButtonTexture", new UIComponent (new Rect (((float)176), ((float)243), ((float)128), ((float)64))));
			// 280 - 20 = 260, and with a height of 60 the toolbar runs from y 260 to 320, the
			// bottom of a 480x320 screen. EditorEditableArea and ScoreMetricsWindow further down
			// both end at y 260, this toolbar's top.
			this.uiComponentHash.Add ("ToolbarWindow", new UIComponent (new Rect (((float)0), ((float)280 - 20), ((float)480), ((float)60))));
			// Toolbar buttons are all 64x64 at y -2 and differ only in x, which steps by 60 (0,
			// 60, 120 up to 420), so neighbouring slots overlap by 4 pixels. Several keys share a
			// slot: Back, EndTurn, Retry, Facebook and EditQuit all sit at x 0, and any two of
			// them drawn together would cover each other exactly.
			this.uiComponentHash.Add ("ToolbarBackButton", new UIComponent (new Rect (((float)0), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarEndTurnButton", new UIComponent (new Rect (((float)0), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarRetryButton", new UIComponent (new Rect (((float)0), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarFacebookButton", new UIComponent (new Rect (((float)0), ((float)0-2), ((float)64), ((float)64))));
			// The x 60 slot is shared by Twitter, BackToEditor, Achievements and EditSave. Moving
			// one of them changes where it lands relative to its slot-mates on every screen that
			// uses it.
			this.uiComponentHash.Add ("ToolbarTwitterButton", new UIComponent (new Rect (((float)60), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarBackToEditorButton", new UIComponent (new Rect (((float)60), ((float)0-2), ((float)64), ((float)64))));
			// The x 120 slot holds Levels, Info and EditNew. The x 180 slot holds
			// CharacterAndBallSelect, Store and EditLeft.
			this.uiComponentHash.Add ("ToolbarLevelsButton", new UIComponent (new Rect (((float)120), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarInfoButton", new UIComponent (new Rect (((float)120), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarAchievementsButton", new UIComponent (new Rect (((float)60), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarCharacterAndBallSelectButton", new UIComponent (new Rect (((float)180), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarStoreButton", new UIComponent (new Rect (((float)180), ((float)0-2), ((float)64), ((float)64))));
			// The x 240 slot is shared by Leaderboards, Replay, EditRight and EditPlay. The x 300
			// slot holds Mute and EditDelete, and Help alone sits at 360.
			this.uiComponentHash.Add ("ToolbarLeaderboardsButton", new UIComponent (new Rect (((float)240), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarReplayButton", new UIComponent (new Rect (((float)240), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarMuteButton", new UIComponent (new Rect (((float)300), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarHelpButton", new UIComponent (new Rect (((float)360), ((float)0-2), ((float)64), ((float)64))));
			// The x 420 slot holds Continue, EditHelp and LevelEdit. With a width of 64 it ends at
			// 484, 4 pixels past a 480 width.
			this.uiComponentHash.Add ("ToolbarContinueButton", new UIComponent (new Rect (((float)420), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarEditQuitButton", new UIComponent (new Rect (((float)0), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarEditSaveButton", new UIComponent (new Rect (((float)60), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarEditNewButton", new UIComponent (new Rect (((float)120), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarEditLeftButton", new UIComponent (new Rect (((float)180), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarEditRightButton", new UIComponent (new Rect (((float)240), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarEditDeleteButton", new UIComponent (new Rect (((float)300), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarEditPlayButton", new UIComponent (new Rect (((float)240), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarEditHelpButton", new UIComponent (new Rect (((float)420), ((float)0-2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarLevelEditButton", new UIComponent (new Rect (((float)420), ((float)0-2), ((float)64), ((float)64))));
			// The two arrows sit at the same y, 128. The left one is flush at x 0 and the right
			// one at 416 = 480 - 64, so it ends exactly at the right edge.
			this.uiComponentHash.Add ("EditNewObjectLeftButton", new UIComponent (new Rect (((float)0), ((float)128), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("EditNewObjectRightButton", new UIComponent (new Rect (((float)416), ((float)128), ((float)64), ((float)64))));
			// 208 + 32 = 240, so the cancel button is centered horizontally instead of using one
			// of the 60-pixel toolbar slots.
			this.uiComponentHash.Add ("ToolbarEditNewObjectCancelButton", new UIComponent (new Rect (((float)208), ((float)0-2), ((float)64), ((float)64))));
			// -32 - 2 = -34, which lifts the trash button 32 pixels above the other toolbar
			// buttons at -2 while keeping it in the 420 slot.
			this.uiComponentHash.Add ("ToolbarEditTrashButton", new UIComponent (new Rect (((float)420), ((float)-32-2), ((float)64), ((float)64))));
			// The rect spans x -2 to 480 and y -2 to 320, a 482x322 area. It covers the whole
			// 480x320 screen with a 2-pixel overhang at the left and top, matching the -2 offset
			// used on the toolbar buttons.
			this.uiComponentHash.Add ("FullScreenButton", new UIComponent (new Rect (((float)0-2), ((float)0-2), ((float)480 + 2), ((float)320 + 2))));
			this.uiComponentHash.Add ("FullScreenTexture", new UIComponent (new Rect (((float)0), ((float)0), ((float)512), ((float)512))));
			// Most labels are centered with x = 240 - width / 2: 112 + 128 = 240 for the 256-wide
			// ones, 176 for 128 wide, and -16 for 512 wide. Keep this when changing a label's
			// width, or it drifts off center.
			this.uiComponentHash.Add ("MainMenuNumberOfPlayersLabel", new UIComponent (new Rect (((float)112), ((float)35), ((float)256), ((float)32))));
			// The main-menu art is drawn 6 pixels left of and above its button (108 - 102 and 92 -
			// 86). The single-player hit area is 128 square while the multiplayer one is 116, so
			// their art overhangs differently.
			this.uiComponentHash.Add ("MainMenuSinglePlayerButton", new UIComponent (new Rect (((float)108), ((float)92), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("MainMenuSinglePlayerButtonTexture", new UIComponent (new Rect (((float)102), ((float)86), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("MainMenuMultiplayerButton", new UIComponent (new Rect (((float)262), ((float)92), ((float)116), ((float)116))));
			this.uiComponentHash.Add ("MainMenuMultiplayerButtonTexture", new UIComponent (new Rect (((float)256), ((float)86), ((float)128), ((float)128))));
			// The multiplayer type and mode menus reuse the same 6-pixel art offset and the same
			// two columns as the main menu, at 108/102 and 262/256, but start 15 pixels higher at
			// y 77.
			this.uiComponentHash.Add ("MultiplayerTypeMenuHandOffButton", new UIComponent (new Rect (((float)108), ((float)77), ((float)116), ((float)116))));
			this.uiComponentHash.Add ("MultiplayerTypeMenuHandOffButtonTexture", new UIComponent (new Rect (((float)102), ((float)71), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("MultiplayerTypeMenuOnlineButton", new UIComponent (new Rect (((float)262), ((float)77), ((float)116), ((float)116))));
			this.uiComponentHash.Add ("MultiplayerTypeMenuOnlineButtonTexture", new UIComponent (new Rect (((float)256), ((float)71), ((float)128), ((float)128))));
			// Only this case adds MultiplayerTypeMenuBackButton and MultiplayerModeMenuBackButton,
			// so the table has no such keys after 1024x768 setup. Both start at y 240 and end at
			// 320; the type menu's is 320 wide and the mode menu's 80.
			this.uiComponentHash.Add ("MultiplayerTypeMenuBackButton", new UIComponent (new Rect (((float)0), ((float)240), ((float)320), ((float)80))));
			this.uiComponentHash.Add ("MultiplayerModeMenuHorseButton", new UIComponent (new Rect (((float)108), ((float)77), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("MultiplayerModeMenuHorseButtonTexture", new UIComponent (new Rect (((float)102), ((float)71), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("MultiplayerModeMenuBattleButton", new UIComponent (new Rect (((float)262), ((float)77), ((float)116), ((float)116))));
			this.uiComponentHash.Add ("MultiplayerModeMenuBattleButtonTexture", new UIComponent (new Rect (((float)256), ((float)71), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("MultiplayerModeMenuBackButton", new UIComponent (new Rect (((float)0), ((float)240), ((float)80), ((float)80))));
			// Each world's art is 251x166 against a 250x160 hit area, overhanging 1 pixel right
			// and 6 below. World 2 starts at x 449, only 31 pixels inside a 480 width, and its art
			// sits at y 48 rather than the button's 65.
			this.uiComponentHash.Add ("WorldMenuWorldButton1", new UIComponent (new Rect (((float)115), ((float)65), ((float)250), ((float)160))));
			this.uiComponentHash.Add ("WorldMenuWorldTexture1", new UIComponent (new Rect (((float)115), ((float)65), ((float)251), ((float)166))));
			this.uiComponentHash.Add ("WorldMenuWorldButton2", new UIComponent (new Rect (((float)449), ((float)65), ((float)250), ((float)160))));
			this.uiComponentHash.Add ("WorldMenuWorldTexture2", new UIComponent (new Rect (((float)449), ((float)48), ((float)251), ((float)165))));
			// The level grid steps 74 pixels across (66, 140) and 67 down (50, 117), with 55x55
			// buttons, which leaves a 19-pixel gap between columns and 12 between rows.
			this.uiComponentHash.Add ("LevelMenuLevelButtonRow1Col1", new UIComponent (new Rect (((float)66), ((float)50), ((float)55), ((float)55))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonRow1Col2", new UIComponent (new Rect (((float)66 + 74), ((float)50), ((float)55), ((float)55))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonRow2Col1", new UIComponent (new Rect (((float)66), ((float)50 + 67), ((float)55), ((float)55))));
			// Column 6 is given a literal x of 546 rather than one built from the 74-pixel step;
			// five steps from 66 would give 436.
			this.uiComponentHash.Add ("LevelMenuLevelButtonRow1Col6", new UIComponent (new Rect (((float)546), ((float)50), ((float)55), ((float)55))));
			// Level art is 64x64, placed 2 pixels left of and above its 55x55 button, so it
			// overhangs by 7 on the right and bottom: 64 - 55 - 2 = 7. Column 6's art is also a
			// literal, 463.
			this.uiComponentHash.Add ("LevelMenuLevelButtonTextureRow1Col1", new UIComponent (new Rect (((float)66 - 2), ((float)50 - 2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonTextureRow1Col2", new UIComponent (new Rect (((float)66 + 74 - 2), ((float)50 - 2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonTextureRow2Col1", new UIComponent (new Rect (((float)66 - 2), ((float)50 + 67 - 2), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonTextureRow1Col6", new UIComponent (new Rect (((float)463), ((float)50 - 2), ((float)64), ((float)64))));
			// The three result balls are 16x16 at y 93 (50 + 43), near the bottom of the first
			// level button. Their x values are 70, 87 and 103, steps of 17 then 16, so the first
			// two leave a 1-pixel gap and the last two touch.
			this.uiComponentHash.Add ("LevelButtonBall1", new UIComponent (new Rect (((float)66 + 4), ((float)50 + 43), ((float)16), ((float)16))));
			this.uiComponentHash.Add ("LevelButtonBall2", new UIComponent (new Rect (((float)66 + 4 + 17), ((float)50 + 43), ((float)16), ((float)16))));
			this.uiComponentHash.Add ("LevelButtonBall3", new UIComponent (new Rect (((float)66 + 4 + 17 + 16), ((float)50 + 43), ((float)16), ((float)16))));
			// The logo sits 7 pixels left of and 9 above the first level button (66 - 59, 50 - 41)
			// and is larger than it, 64 against 55.
			this.uiComponentHash.Add ("LevelButtonDPLogo", new UIComponent (new Rect (((float)59), ((float)50 - 9), ((float)64), ((float)64))));
			// Only a position is given here, x 90 (66 + 24) and y 62 (50 + 12); the width is 0.
			// StartScreenScore and the other 0-width score entries follow the same pattern.
			this.uiComponentHash.Add ("LevelButtonNumber", new UIComponent (new Rect (((float)66 + 24), ((float)50 + 12), ((float)0), ((float)32))));
			// Character and ball buttons are 66x66, stepping 73 across (24, 97) with a 7-pixel
			// gap. The ball row sits 110 pixels below the character row, at 179 against 69.
			this.uiComponentHash.Add ("CharBallMenuCharButton1", new UIComponent (new Rect (((float)24), ((float)69), ((float)66), ((float)66))));
			this.uiComponentHash.Add ("CharBallMenuCharButton2", new UIComponent (new Rect (((float)24 + 73), ((float)69), ((float)66), ((float)66))));
			// Column 7 is a literal 448, not 24 + 6 * 73 = 462, for both the character and the
			// ball row.
			this.uiComponentHash.Add ("CharBallMenuCharButton7", new UIComponent (new Rect (((float)448), ((float)69), ((float)66), ((float)66))));
			this.uiComponentHash.Add ("CharBallMenuBallButton1", new UIComponent (new Rect (((float)24), ((float)179), ((float)66), ((float)66))));
			this.uiComponentHash.Add ("CharBallMenuBallButton2", new UIComponent (new Rect (((float)24 + 73), ((float)179), ((float)66), ((float)66))));
			this.uiComponentHash.Add ("CharBallMenuBallButton7", new UIComponent (new Rect (((float)448), ((float)179), ((float)66), ((float)66))));
			// Character and ball art is 128x128, starting 5 pixels left of and 28 above its 66x66
			// button, so the art reaches well past the button on every side except the left.
			this.uiComponentHash.Add ("CharBallMenuCharButtonTexture1", new UIComponent (new Rect (((float)24 - 5), ((float)69 - 28), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("CharBallMenuCharButtonTexture2", new UIComponent (new Rect (((float)24 + 73 - 5), ((float)69 - 28), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("CharBallMenuCharButtonTexture7", new UIComponent (new Rect (((float)443), ((float)69 - 28), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("CharBallMenuBallButtonTexture1", new UIComponent (new Rect (((float)24 - 5), ((float)179 - 28), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("CharBallMenuBallButtonTexture2", new UIComponent (new Rect (((float)24 + 73 - 5), ((float)179 - 28), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("CharBallMenuBallButtonTexture7", new UIComponent (new Rect (((float)443), ((float)179 - 28), ((float)128), ((float)128))));
			// The three start windows share one rect, spanning x 44 to 442 and y 24 to 250, which
			// ends just above the toolbar's top at 260.
			this.uiComponentHash.Add ("SinglePlayerStartWindow", new UIComponent (new Rect (((float)44), ((float)24), ((float)398), ((float)226))));
			this.uiComponentHash.Add ("MultiplayerStartWindow", new UIComponent (new Rect (((float)44), ((float)24), ((float)398), ((float)226))));
			this.uiComponentHash.Add ("MultiplayerHorseStartWindow", new UIComponent (new Rect (((float)44), ((float)24), ((float)398), ((float)226))));
			// The in-game buttons stack down the left edge in 64-pixel steps equal to their
			// height, at y 0, 64 and 128, so they touch without overlapping. Pause, Retry and
			// MultiplayerEndTurn all share the top cell.
			this.uiComponentHash.Add ("PauseButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("RetryButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ResetButton", new UIComponent (new Rect (((float)0), ((float)0 + 64), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerEndTurnButton", new UIComponent (new Rect (((float)0), ((float)0 + 128), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerEndTurnButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)64), ((float)64))));
			// InfoWindow spans 80 to 420 across and 40 to 226 down. The info lines start at x 40
			// and are 280 wide, ending at 320, within the window's 340 width when measured from
			// its left edge; the second line is 20 below the first.
			this.uiComponentHash.Add ("InfoWindow", new UIComponent (new Rect (((float)80), ((float)40), ((float)340), ((float)186))));
			this.uiComponentHash.Add ("InfoLine1", new UIComponent (new Rect (((float)40), ((float)20), ((float)280), ((float)20))));
			this.uiComponentHash.Add ("InfoLine2", new UIComponent (new Rect (((float)40), ((float)40), ((float)280), ((float)20))));
			// The 23x23 indicator is centered near x 240: 228 + 11.5 = 239.5.
			this.uiComponentHash.Add ("CurrentPageIndicator", new UIComponent (new Rect (((float)228), ((float)20), ((float)23), ((float)23))));
			// 214 + 27.5 = 241.5, so the play button sits roughly at the horizontal center, 104
			// pixels down.
			this.uiComponentHash.Add ("PauseWindowPlayButton", new UIComponent (new Rect (((float)214), ((float)104), ((float)55), ((float)56))));
			// The menu headers sit at y 5, the results, player and perfect-ball headers at y 9,
			// and all of them are centered on x 240.
			this.uiComponentHash.Add ("MultiplayerModeLabel", new UIComponent (new Rect (((float)112), ((float)5), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerTypeLabel", new UIComponent (new Rect (((float)112), ((float)5), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("WorldSelectLabel", new UIComponent (new Rect (((float)112), ((float)5), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("LevelSelectLabel", new UIComponent (new Rect (((float)112), ((float)5), ((float)256), ((float)32))));
			// At 512 wide and x -16 this label runs from -16 to 496, overhanging both edges of a
			// 480 width by 16 while staying centered.
			this.uiComponentHash.Add ("BallAndPlayerSelectLabel", new UIComponent (new Rect (((float)0 - 16), ((float)5), ((float)512), ((float)32))));
			this.uiComponentHash.Add ("InfoHeaderLabel", new UIComponent (new Rect (((float)176), ((float)5), ((float)128), ((float)32))));
			// These score labels are not centered: the high-score labels start at 80 and 132 and
			// YourScoreLabel at 152, which leaves room for the score digits at x 341 on the same
			// rows. YourScoreLabel and StartScreenScore share y 92.
			this.uiComponentHash.Add ("NewHighScoreLabel", new UIComponent (new Rect (((float)80), ((float)66), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("HighScoreLabel", new UIComponent (new Rect (((float)132), ((float)66), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("YourScoreLabel", new UIComponent (new Rect (((float)152), ((float)92), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("ResultsHeaderLabel", new UIComponent (new Rect (((float)176), ((float)9), ((float)128), ((float)32))));
			// The two players' rows are 60 pixels apart: score labels at 65 and 125, shots-left
			// labels at 88 and 148, and the ball icons on the same 88 and 148 rows as the
			// shots-left labels.
			this.uiComponentHash.Add ("MultiplayerPlayer1ScoreLabel", new UIComponent (new Rect (((float)142), ((float)65), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer2ScoreLabel", new UIComponent (new Rect (((float)142), ((float)125), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("StartScreenScore", new UIComponent (new Rect (((float)341), ((float)92), ((float)0), ((float)32))));
			// Digit cells are 18x22 for FontDigit and 15x22 for FontDigitText. HorseFontDigitText
			// matches FontDigitText here but not in the 1024x768 case, where it is 34 wide against
			// 30.
			this.uiComponentHash.Add ("FontDigit", new UIComponent (new Rect (((float)0), ((float)0), ((float)18), ((float)22))));
			this.uiComponentHash.Add ("FontDigitText", new UIComponent (new Rect (((float)0), ((float)0), ((float)15), ((float)22))));
			this.uiComponentHash.Add ("MultiplayerPlayer1HeaderLabel", new UIComponent (new Rect (((float)112), ((float)9), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer2HeaderLabel", new UIComponent (new Rect (((float)112), ((float)9), ((float)256), ((float)32))));
			// The bottom message row at y 197 is used by many keys. The 256-wide ones start at 112
			// and the 128-wide ones at 176, both centered, so shot, win, tie and online messages
			// all land in the same place.
			this.uiComponentHash.Add ("MakeAnyShotLabel", new UIComponent (new Rect (((float)176), ((float)197), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("CopyPlayer1ShotLabel", new UIComponent (new Rect (((float)112), ((float)197), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("CopyPlayer2ShotLabel", new UIComponent (new Rect (((float)112), ((float)197), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("Player1WinsLabel", new UIComponent (new Rect (((float)112), ((float)197), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("Player2WinsLabel", new UIComponent (new Rect (((float)112), ((float)197), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("TieLabel", new UIComponent (new Rect (((float)176), ((float)197), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("HorseFontDigitText", new UIComponent (new Rect (((float)0), ((float)0), ((float)15), ((float)22))));
			// 110 + 230 = 340, one pixel left of the single-player StartScreenScore at 341.
			this.uiComponentHash.Add ("MultiplayerStartScreenScore", new UIComponent (new Rect (((float)110 + 230), ((float)65), ((float)0), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer1ShotsLeftLabel", new UIComponent (new Rect (((float)142), ((float)88), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer2ShotsLeftLabel", new UIComponent (new Rect (((float)142), ((float)148), ((float)128), ((float)32))));
			// The shot balls are 32 wide at x 321 (28 + 293), 293 and 265 (293 - 28). Each is 28
			// left of the previous one, so they overlap by 4, and Ball1 is the rightmost.
			this.uiComponentHash.Add ("MultiplayerPlayer1Ball1", new UIComponent (new Rect (((float)28 + 293), ((float)88), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer1Ball2", new UIComponent (new Rect (((float)293), ((float)88), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer1Ball3", new UIComponent (new Rect (((float)293 - 28), ((float)88), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer2Ball1", new UIComponent (new Rect (((float)28 + 293), ((float)148), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer2Ball2", new UIComponent (new Rect (((float)293), ((float)148), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer2Ball3", new UIComponent (new Rect (((float)293 - 28), ((float)148), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer1Shot", new UIComponent (new Rect (((float)112), ((float)197), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerPlayer2Shot", new UIComponent (new Rect (((float)112), ((float)197), ((float)256), ((float)32))));
			// The HORSE score rows are 36 apart (88 and 124), not 60 like the other multiplayer
			// rows. Their score digits start at 323 (115 + 208).
			this.uiComponentHash.Add ("MultiplayerHorsePlayer1ScoreLabel", new UIComponent (new Rect (((float)142), ((float)88), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerHorsePlayer2ScoreLabel", new UIComponent (new Rect (((float)142), ((float)124), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("MultiplayerHorseStartScreenScore", new UIComponent (new Rect (((float)115 + 208), ((float)88), ((float)0), ((float)32))));
			this.uiComponentHash.Add ("OnlineMessageLabel", new UIComponent (new Rect (((float)112), ((float)197), ((float)256), ((float)32))));
			// 512 wide at x -16 keeps the quit-confirmation text centered on 240 while letting it
			// run past both edges.
			this.uiComponentHash.Add ("OnlineQuitConfirmationLabel", new UIComponent (new Rect (((float)0 - 16), ((float)197), ((float)512), ((float)32))));
			this.uiComponentHash.Add ("YouArePlayer1Header", new UIComponent (new Rect (((float)112), ((float)9), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("YouArePlayer2Header", new UIComponent (new Rect (((float)112), ((float)9), ((float)256), ((float)32))));
			// The help screen runs from y 15 to 320 (15 + 305), the bottom of the screen, so it
			// covers the toolbar's area as well.
			this.uiComponentHash.Add ("HelpScreen", new UIComponent (new Rect (((float)0 - 16), ((float)15), ((float)512), ((float)305))));
			// The continue button spans 404 to 468 and 251 to 315, inside the bottom-right corner
			// of the help screen.
			this.uiComponentHash.Add ("HelpScreenContinueButton", new UIComponent (new Rect (((float)404), ((float)251), ((float)64), ((float)64))));
			// The replay icon shares the top-left 64x64 cell with PauseButton and RetryButton.
			this.uiComponentHash.Add ("ReplayActiveIcon", new UIComponent (new Rect (((float)0), ((float)0), ((float)64), ((float)64))));
			// Store items are 128 wide and step 120 (21, 141, 261, 381), so neighbours overlap by
			// 8 and the fourth ends at 509, past a 480 width. Each item's art uses exactly the
			// same rect as its button.
			this.uiComponentHash.Add ("StoreButtonComponent1", new UIComponent (new Rect (((float)21), ((float)21), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("StoreButtonTextureComponent1", new UIComponent (new Rect (((float)21), ((float)21), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("StoreButtonComponent2", new UIComponent (new Rect (((float)141), ((float)21), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("StoreButtonTextureComponent2", new UIComponent (new Rect (((float)141), ((float)21), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("StoreButtonComponent3", new UIComponent (new Rect (((float)261), ((float)21), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("StoreButtonTextureComponent3", new UIComponent (new Rect (((float)261), ((float)21), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("StoreButtonComponent4", new UIComponent (new Rect (((float)381), ((float)21), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("StoreButtonTextureComponent4", new UIComponent (new Rect (((float)381), ((float)21), ((float)128), ((float)128))));
			// The description spans 143 to 271 down and is centered on 240. StoreMessageComponent
			// at y 232 lies inside that band, so both draw over the same area.
			this.uiComponentHash.Add ("StoreDescriptionTextureComponent", new UIComponent (new Rect (((float)112), ((float)143), ((float)256), ((float)128))));
			this.uiComponentHash.Add ("StoreMessageComponent", new UIComponent (new Rect (((float)112), ((float)232), ((float)256), ((float)32))));
			// The purchase and continue buttons share one 88x33 hit area at 196, and their
			// 128-wide art at 176 shares its center, 240: 196 + 44 = 240 and 176 + 64 = 240.
			this.uiComponentHash.Add ("ToolbarStorePurchaseButton", new UIComponent (new Rect (((float)196), ((float)254), ((float)88), ((float)33))));
			this.uiComponentHash.Add ("ToolbarStorePurchaseButtonTexture", new UIComponent (new Rect (((float)176), ((float)254), ((float)128), ((float)128))));
			// Yes is at 181 and No at 249, 68 apart. Their 96-wide hit areas overlap by 28 pixels,
			// while their 64-wide art leaves a 4-pixel gap (245 to 249).
			this.uiComponentHash.Add ("ToolbarStoreYesButton", new UIComponent (new Rect (((float)181), ((float)254), ((float)96), ((float)66))));
			this.uiComponentHash.Add ("ToolbarStoreYesButtonTexture", new UIComponent (new Rect (((float)181), ((float)254), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarStoreNoButton", new UIComponent (new Rect (((float)249), ((float)254), ((float)96), ((float)66))));
			this.uiComponentHash.Add ("ToolbarStoreNoButtonTexture", new UIComponent (new Rect (((float)249), ((float)254), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarStoreContinueButton", new UIComponent (new Rect (((float)196), ((float)254), ((float)88), ((float)33))));
			this.uiComponentHash.Add ("ToolbarStoreContinueButtonTexture", new UIComponent (new Rect (((float)176), ((float)254), ((float)128), ((float)128))));
			// At y 256 with a height of 64 the back button ends at 320, flush with the bottom-left
			// corner.
			this.uiComponentHash.Add ("StoreBackButton", new UIComponent (new Rect (((float)0), ((float)256), ((float)64), ((float)64))));
			// Each price point is 39 right of its store item's x and 100 below its y (21 + 39 =
			// 60, 21 + 100 = 121). Widths and heights are 0, so only the point is stored; the
			// 120-pixel step matches the items'.
			this.uiComponentHash.Add ("StorePriceComponent1", new UIComponent (new Rect (((float)60), ((float)121), ((float)0), ((float)0))));
			this.uiComponentHash.Add ("StorePriceComponent2", new UIComponent (new Rect (((float)60 + 120), ((float)121), ((float)0), ((float)0))));
			this.uiComponentHash.Add ("StorePriceComponent3", new UIComponent (new Rect (((float)60 + 120 + 120), ((float)121), ((float)0), ((float)0))));
			this.uiComponentHash.Add ("StorePriceComponent4", new UIComponent (new Rect (((float)60 + 120 + 120 + 120), ((float)121), ((float)0), ((float)0))));
			this.uiComponentHash.Add ("StoreHeaderComponent", new UIComponent (new Rect (((float)176), ((float)5), ((float)128), ((float)32))));
			// The stars are 32 wide at 226, 200 and 174, stepping 26 leftward, so they overlap by
			// 6 and Star1 is the rightmost.
			this.uiComponentHash.Add ("StartScreenStar1", new UIComponent (new Rect (((float)50 + 176), ((float)119), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("StartScreenStar2", new UIComponent (new Rect (((float)50 + 150), ((float)119), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("StartScreenStar3", new UIComponent (new Rect (((float)50 + 124), ((float)119), ((float)32), ((float)32))));
			// The y 166 row sits just above the y 197 row and holds the good-luck, try-again,
			// great-shot and congrats messages, so only one of them fits in that space at a time.
			this.uiComponentHash.Add ("SinglePlayerStartScreenGoodLuckMessage", new UIComponent (new Rect (((float)112), ((float)166), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenTryAgainMessage", new UIComponent (new Rect (((float)112), ((float)166), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenGreatShotMessage", new UIComponent (new Rect (((float)176), ((float)166), ((float)128), ((float)32))));
			// Next-target text starts at 100 with its score point at 376. The start-screen target
			// uses x 138 (115 + 23) at y 201, 4 pixels lower than the matching results-screen
			// entries at 197.
			this.uiComponentHash.Add ("SinglePlayerResultsScreenNextTargetLabel", new UIComponent (new Rect (((float)100), ((float)197), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenNextTargetScore", new UIComponent (new Rect (((float)376), ((float)197), ((float)0), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerStartScreenTargetLabel", new UIComponent (new Rect (((float)115 + 23), ((float)201), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerStartScreenTargetScore", new UIComponent (new Rect (((float)341), ((float)201), ((float)0), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenTargetLabel", new UIComponent (new Rect (((float)115 + 23), ((float)197), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenTargetScore", new UIComponent (new Rect (((float)341), ((float)197), ((float)0), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenOnToTheNextMessage", new UIComponent (new Rect (((float)112), ((float)197), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenCongratsMessage", new UIComponent (new Rect (((float)112), ((float)166), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenBeatYourHighScoreMessage", new UIComponent (new Rect (((float)0 - 16), ((float)197), ((float)512), ((float)32))));
			// The popup window starts at 68 (25 + 43) and ends at 260, the toolbar's top. Its
			// buttons are 57 tall at 25, 82 and 139, so they touch, and their 64-tall art overlaps
			// the next button by 7.
			this.uiComponentHash.Add ("OnlinePopupWindow", new UIComponent (new Rect (((float)0), ((float)25 + 43), ((float)64), ((float)192))));
			this.uiComponentHash.Add ("ToolbarOnlinePopupButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ToolbarOnlinePopupButtonTexture", new UIComponent (new Rect (((float)0), ((float)0), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("OnlinePopupRealRewardsButton", new UIComponent (new Rect (((float)0), ((float)25), ((float)64), ((float)57))));
			this.uiComponentHash.Add ("OnlinePopupRealRewardsButtonTexture", new UIComponent (new Rect (((float)0), ((float)25), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("OnlinePopupFacebookButton", new UIComponent (new Rect (((float)0), ((float)25 + 57), ((float)64), ((float)57))));
			this.uiComponentHash.Add ("OnlinePopupFacebookButtonTexture", new UIComponent (new Rect (((float)0), ((float)25 + 57), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("OnlinePopupTwitterButton", new UIComponent (new Rect (((float)0), ((float)25 + 57 + 57), ((float)64), ((float)57))));
			this.uiComponentHash.Add ("OnlinePopupTwitterButtonTexture", new UIComponent (new Rect (((float)0), ((float)25 + 57 + 57), ((float)64), ((float)64))));
			// YouTube breaks the 57 step: its button is at 200 rather than 196, and its art at
			// 224, 24 pixels below the button.
			this.uiComponentHash.Add ("OnlinePopupYouTubeButton", new UIComponent (new Rect (((float)0), ((float)200), ((float)64), ((float)57))));
			this.uiComponentHash.Add ("OnlinePopupYouTubeButtonTexture", new UIComponent (new Rect (((float)0), ((float)224), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("OnlineHeader", new UIComponent (new Rect (((float)176), ((float)5), ((float)128), ((float)32))));
			// The connecting message is 512 wide at x -16, centered like the other full-width
			// messages, at mid-height 144.
			this.uiComponentHash.Add ("OnlineConnectingMessage", new UIComponent (new Rect (((float)0 - 16), ((float)144), ((float)512), ((float)32))));
			// The perfect-ball headlines share y 53 and are centered. The received and instruction
			// blocks start at x 72, the left side of the window.
			this.uiComponentHash.Add ("PerfectBallScreenCongratsMessage", new UIComponent (new Rect (((float)112), ((float)53), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("PerfectBallScreenReceivedMessage", new UIComponent (new Rect (((float)72), ((float)86), ((float)155), ((float)45))));
			this.uiComponentHash.Add ("PerfectBallScreenInstructionMessage", new UIComponent (new Rect (((float)72), ((float)145), ((float)256), ((float)128))));
			// 225 - 16 = 209 and 129 - 25 = 104, which places the 64x64 ball just right of the
			// received message, which ends at 227.
			this.uiComponentHash.Add ("PerfectBallScreenBall", new UIComponent (new Rect (((float)225 - 16), ((float)129 - 25), ((float)64), ((float)64))));
			// The ad starts at y -38 (0 - 38), so its 256-pixel image begins above the top edge
			// and ends at 218. Its border at 258, 77 is 144 square.
			this.uiComponentHash.Add ("PerfectBallScreenAd", new UIComponent (new Rect (((float)275 - 14), ((float)0 - 38), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("PerfectBallScreenAdBorder", new UIComponent (new Rect (((float)272 - 14), ((float)77), ((float)144), ((float)144))));
			// 359 - 14 = 345; the next button runs to 409 across and from 196 to 260 down, ending
			// at the toolbar's top.
			this.uiComponentHash.Add ("PerfectBallScreenNextButton", new UIComponent (new Rect (((float)359 - 14), ((float)196), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("PerfectBallScreenNiceTryMessage", new UIComponent (new Rect (((float)176), ((float)53), ((float)128), ((float)32))));
			this.uiComponentHash.Add ("PerfectBallScreenBetterLuckMessage", new UIComponent (new Rect (((float)112), ((float)190), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("PerfectBallScreenOutstandingShotMessage", new UIComponent (new Rect (((float)112), ((float)53), ((float)256), ((float)32))));
			this.uiComponentHash.Add ("PerfectBallScreenLoginMessage", new UIComponent (new Rect (((float)112), ((float)109), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("PerfectBallScreenHeader", new UIComponent (new Rect (((float)112), ((float)9), ((float)256), ((float)32))));
			// Login and cancel hit areas are 73 wide at 336 and 247, 89 apart with a 16-pixel gap.
			// Their 128-wide art is wider than the step, so the two images overlap.
			this.uiComponentHash.Add ("PerfectBallLoginButton", new UIComponent (new Rect (((float)336), ((float)215), ((float)73), ((float)33))));
			this.uiComponentHash.Add ("PerfectBallLoginButtonTexture", new UIComponent (new Rect (((float)336), ((float)215), ((float)128), ((float)64))));
			this.uiComponentHash.Add ("PerfectBallCancelButton", new UIComponent (new Rect (((float)247), ((float)215), ((float)73), ((float)33))));
			this.uiComponentHash.Add ("PerfectBallCancelButtonTexture", new UIComponent (new Rect (((float)247), ((float)215), ((float)128), ((float)64))));
			// The int literals convert to float, giving a button over the whole 480x320 screen, so
			// a tap anywhere counts.
			this.uiComponentHash.Add ("AdContinueButton", new UIComponent (new Rect (0, 0, 480, 320)));
			// 165 - 357 = -192, and with a height of 512 the ad ends at 320, so its bottom edge
			// meets the screen's bottom and its top 192 rows sit above the screen.
			this.uiComponentHash.Add ("AdScreen", new UIComponent (new Rect (((float)0), ((float)165 - 357), ((float)512), ((float)512))));
			this.uiComponentHash.Add ("AchievementHeader", new UIComponent (new Rect (((float)112), ((float)9), ((float)256), ((float)32))));
			// The name line is at 92 and the description lines at 117, 137 and 157. They step 20,
			// the same as their height, so they touch, and each spans the full 480 width.
			this.uiComponentHash.Add ("AchievementName", new UIComponent (new Rect (((float)0), ((float)92), ((float)480), ((float)20))));
			this.uiComponentHash.Add ("AchievementDescriptionLine1", new UIComponent (new Rect (((float)0), ((float)117), ((float)480), ((float)20))));
			this.uiComponentHash.Add ("AchievementDescriptionLine2", new UIComponent (new Rect (((float)0), ((float)137), ((float)480), ((float)20))));
			this.uiComponentHash.Add ("AchievementDescriptionLine3", new UIComponent (new Rect (((float)0), ((float)157), ((float)480), ((float)20))));
			// Facebook sits at 358, 131 and Twitter at 358, 73 (0 + 38 + 35), so Twitter is above.
			// Their 64-pixel height overlaps by 6 rows.
			this.uiComponentHash.Add ("SinglePlayerResultsScreenFacebookButton", new UIComponent (new Rect (((float)341 + 17), ((float)96 + 35), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenTwitterButton", new UIComponent (new Rect (((float)341 + 17), ((float)0 + 38 + 35), ((float)64), ((float)64))));
			// 148 + 60 = 208. The buy button and its art share one rect, so the art and the hit
			// area match exactly.
			this.uiComponentHash.Add ("SellScreenBuyButton", new UIComponent (new Rect (((float)22), ((float)148 + 60), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("SellScreenBuyButtonTexture", new UIComponent (new Rect (((float)22), ((float)148 + 60), ((float)256), ((float)64))));
			// 112 + 90 = 202; the cancel button spans 348 to 412 and 202 to 266, crossing the
			// toolbar's top at 260.
			this.uiComponentHash.Add ("SellScreenCancelButton", new UIComponent (new Rect (((float)348), ((float)112 + 90), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("SellScreenEndGameText", new UIComponent (new Rect (((float)70), ((float)52), ((float)256), ((float)256))));
			// The three world thumbnails are 125x83 each at 246,95, 288,128 and 287,45. The camp
			// and ranch rects overlap the backyard one, so their draw order decides which shows on
			// top.
			this.uiComponentHash.Add ("SellScreenBackyardTexture", new UIComponent (new Rect (((float)246), ((float)95), ((float)125), ((float)83))));
			this.uiComponentHash.Add ("SellScreenRanchTexture", new UIComponent (new Rect (((float)288), ((float)128), ((float)125), ((float)83))));
			this.uiComponentHash.Add ("SellScreenCampTexture", new UIComponent (new Rect (((float)287), ((float)45), ((float)125), ((float)83))));
			// 112 + 92 = 204; the buy button and its art share one 256x64 rect centered on 240.
			this.uiComponentHash.Add ("MainMenuBuyButton", new UIComponent (new Rect (((float)112), ((float)112 + 92), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("MainMenuBuyButtonTexture", new UIComponent (new Rect (((float)112), ((float)112 + 92), ((float)256), ((float)64))));
			// EditorNumSoFar stores only a point, x 240 (the center) and y 5, with zero size.
			this.uiComponentHash.Add ("EditorNumSoFar", new UIComponent (new Rect (((float)240), ((float)5), ((float)0), ((float)0))));
			// 32 - 32 = 0 puts the ticker at the top edge. The window is 25 tall and the line
			// inside it 30, so the line reaches 5 pixels below the window.
			this.uiComponentHash.Add ("MainMenuTickerWindow", new UIComponent (new Rect (((float)0), ((float)32 - 32), ((float)480), ((float)25))));
			this.uiComponentHash.Add ("MainMenuTickerLine", new UIComponent (new Rect (((float)0), ((float)32 - 32), ((float)480), ((float)30))));
			// Scrollbar items step 96, equal to their width, so they touch. At y 290 with a height
			// of 60 they end at 350, below a 320-tall screen.
			this.uiComponentHash.Add ("EditorScrollbarItem1", new UIComponent (new Rect (((float)96), ((float)290), ((float)96), ((float)60))));
			this.uiComponentHash.Add ("EditorScrollbarItem2", new UIComponent (new Rect (((float)192), ((float)290), ((float)96), ((float)60))));
			// The editable area spans x 5 to 480 and y 60 to 260, ending exactly at the toolbar's
			// top so that edits never reach into it.
			this.uiComponentHash.Add ("EditorEditableArea", new UIComponent (new Rect (((float)5), ((float)60), ((float)475), ((float)200))));
			this.uiComponentHash.Add ("CustomShotLabel", new UIComponent (new Rect (((float)115 - 3), ((float)5), ((float)256), ((float)32))));
			// x 240 is the screen's center. The 2 and 1.7 are far smaller than any other size
			// here, and 1.7 is the only fractional value in either case.
			this.uiComponentHash.Add ("EditorScrollbar", new UIComponent (new Rect (((float)240), ((float)293), ((float)2), ((float)1.7))));
			// 416 = 480 - 64 puts the metrics button flush in the top-right corner. The metrics
			// window ends at 260, the toolbar's top.
			this.uiComponentHash.Add ("ScoreMetricsButton", new UIComponent (new Rect (((float)416), ((float)0), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ScoreMetricsWindow", new UIComponent (new Rect (((float)0), ((float)0), ((float)480), ((float)260))));
			// The metrics columns start at 10, 140 and 310 (250 + 60), with the two level labels
			// stacked 20 apart. The per-row clear button is at 360 (300 + 60).
			this.uiComponentHash.Add ("ScoreMetricsLevelLabel1", new UIComponent (new Rect (((float)10), ((float)0), ((float)120), ((float)20))));
			this.uiComponentHash.Add ("ScoreMetricsLevelLabel2", new UIComponent (new Rect (((float)10), ((float)20), ((float)120), ((float)20))));
			this.uiComponentHash.Add ("ScoreMetricsScoreLabel", new UIComponent (new Rect (((float)140), ((float)0), ((float)160), ((float)20))));
			this.uiComponentHash.Add ("ScoreMetricsTimesLabel", new UIComponent (new Rect (((float)250 + 60), ((float)0), ((float)140), ((float)20))));
			this.uiComponentHash.Add ("ScoreMetricsClearButton", new UIComponent (new Rect (((float)300 + 60), ((float)0), ((float)80), ((float)20))));
			// 430 + 50 = 480, so clear-all is flush with the right edge, 200 pixels down.
			this.uiComponentHash.Add ("ScoreMetricsClearAllButton", new UIComponent (new Rect (((float)430), ((float)200), ((float)50), ((float)20))));
			break;
		// Most sizes here are twice the 480x320 ones (64 becomes 128, 32 becomes 64), but
		// positions are set one by one rather than scaled. TitleScreenStartButton moves from 179
		// to 390, not 358, and centered items use x = 512 - width / 2.
		case ResolutionsEnum.e1024x768:
			// The 1024x1024 background overhangs a 768-tall screen by 256 rows at the bottom;
			// FullScreenTexture matches it.
			this.uiComponentHash.Add ("FrontEndBackground", new UIComponent (new Rect (((float)0), ((float)0), ((float)1024), ((float)1024))));
			// 390 + 122 = 512 and 384 + 128 = 512, so the button and its art are centered. The hit
			// area sits 6 pixels in and 18 down inside the art.
			this.uiComponentHash.Add ("TitleScreenStartButton", new UIComponent (new Rect (((float)390), ((float)602), ((float)244), ((float)92))));
			this.uiComponentHash.Add ("TitleScreenStartButtonTexture", new UIComponent (new Rect (((float)384), ((float)584), ((float)256), ((float)128))));
			// The toolbar runs from 640 to 768, the bottom of the screen. EditorEditableArea,
			// OnlinePopupWindow and ScoreMetricsWindow all end at 640.
			this.uiComponentHash.Add ("ToolbarWindow", new UIComponent (new Rect (((float)0), ((float)640), ((float)1024), ((float)128))));
			// Toolbar buttons here sit at y 0, not -2, and use x slots of 0, 128, 136, 256, 272,
			// 384, 512, 640, 768 and 896. These are not one even step, so slot-mates differ from
			// the 480x320 case: Info at 256 no longer shares with Levels at 272.
			this.uiComponentHash.Add ("ToolbarBackButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEndTurnButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarRetryButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarFacebookButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarTwitterButton", new UIComponent (new Rect (((float)136), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarBackToEditorButton", new UIComponent (new Rect (((float)136), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarLevelsButton", new UIComponent (new Rect (((float)272), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarInfoButton", new UIComponent (new Rect (((float)256), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarAchievementsButton", new UIComponent (new Rect (((float)128), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarCharacterAndBallSelectButton", new UIComponent (new Rect (((float)384), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarLeaderboardsButton", new UIComponent (new Rect (((float)512), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarStoreButton", new UIComponent (new Rect (((float)384), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarReplayButton", new UIComponent (new Rect (((float)512), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarMuteButton", new UIComponent (new Rect (((float)640), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarHelpButton", new UIComponent (new Rect (((float)768), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarContinueButton", new UIComponent (new Rect (((float)896), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEditQuitButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEditSaveButton", new UIComponent (new Rect (((float)136), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEditNewButton", new UIComponent (new Rect (((float)272), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEditLeftButton", new UIComponent (new Rect (((float)384), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEditRightButton", new UIComponent (new Rect (((float)512), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEditDeleteButton", new UIComponent (new Rect (((float)640), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEditPlayButton", new UIComponent (new Rect (((float)512), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEditHelpButton", new UIComponent (new Rect (((float)896), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarLevelEditButton", new UIComponent (new Rect (((float)896), ((float)0), ((float)128), ((float)128))));
			// The new-object arrows sit at 0 and 896 (1024 - 128), at y 320. Cancel's 448 + 64 =
			// 512 centers it.
			this.uiComponentHash.Add ("EditNewObjectLeftButton", new UIComponent (new Rect (((float)0), ((float)320), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("EditNewObjectRightButton", new UIComponent (new Rect (((float)896), ((float)320), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarEditNewObjectCancelButton", new UIComponent (new Rect (((float)448), ((float)0), ((float)128), ((float)128))));
			// -32 - 32 = -64 lifts the trash button by half its 128 height above the toolbar row.
			this.uiComponentHash.Add ("ToolbarEditTrashButton", new UIComponent (new Rect (((float)896), ((float)-32-32), ((float)128), ((float)128))));
			// The rect spans -4 to 1024 across and -4 to 768 down, covering the whole 1024x768
			// screen with a 4-pixel overhang at the left and top.
			this.uiComponentHash.Add ("FullScreenButton", new UIComponent (new Rect (((float)0-4), ((float)0-4), ((float)1024 + 4), ((float)768 + 4))));
			this.uiComponentHash.Add ("FullScreenTexture", new UIComponent (new Rect (((float)0), ((float)0), ((float)1024), ((float)1024))));
			// 256 + 256 = 512 centers the 512-wide label.
			this.uiComponentHash.Add ("MainMenuNumberOfPlayersLabel", new UIComponent (new Rect (((float)256), ((float)122), ((float)512), ((float)64))));
			// Both main-menu hit areas are 231 square, inside 256-square art drawn 6 pixels up and
			// left (240 - 234, 243 - 237). The second column is 308 pixels to the right.
			this.uiComponentHash.Add ("MainMenuSinglePlayerButton", new UIComponent (new Rect (((float)240), ((float)243), ((float)231), ((float)231))));
			this.uiComponentHash.Add ("MainMenuSinglePlayerButtonTexture", new UIComponent (new Rect (((float)234), ((float)237), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("MainMenuMultiplayerButton", new UIComponent (new Rect (((float)548), ((float)243), ((float)231), ((float)231))));
			this.uiComponentHash.Add ("MainMenuMultiplayerButtonTexture", new UIComponent (new Rect (((float)542), ((float)237), ((float)256), ((float)256))));
			// Hit-area-to-art offsets are not uniform in these menus: HandOff and Battle sit 8
			// pixels in from their art, while Online and Horse sit 6 in across and 6 down.
			this.uiComponentHash.Add ("MultiplayerTypeMenuHandOffButton", new UIComponent (new Rect (((float)242), ((float)213), ((float)231), ((float)231))));
			this.uiComponentHash.Add ("MultiplayerTypeMenuHandOffButtonTexture", new UIComponent (new Rect (((float)234), ((float)205), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("MultiplayerTypeMenuOnlineButton", new UIComponent (new Rect (((float)548), ((float)211), ((float)231), ((float)231))));
			this.uiComponentHash.Add ("MultiplayerTypeMenuOnlineButtonTexture", new UIComponent (new Rect (((float)542), ((float)205), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("MultiplayerModeMenuHorseButton", new UIComponent (new Rect (((float)240), ((float)211), ((float)231), ((float)231))));
			this.uiComponentHash.Add ("MultiplayerModeMenuHorseButtonTexture", new UIComponent (new Rect (((float)234), ((float)205), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("MultiplayerModeMenuBattleButton", new UIComponent (new Rect (((float)550), ((float)213), ((float)231), ((float)231))));
			this.uiComponentHash.Add ("MultiplayerModeMenuBattleButtonTexture", new UIComponent (new Rect (((float)542), ((float)205), ((float)256), ((float)256))));
			// World hit areas are 501x318 and their art 502x332 or 502x330. World 2 starts at 928,
			// leaving only 96 pixels inside a 1024 width.
			this.uiComponentHash.Add ("WorldMenuWorldButton1", new UIComponent (new Rect (((float)261), ((float)202), ((float)501), ((float)318))));
			this.uiComponentHash.Add ("WorldMenuWorldTexture1", new UIComponent (new Rect (((float)261), ((float)202), ((float)502), ((float)332))));
			this.uiComponentHash.Add ("WorldMenuWorldButton2", new UIComponent (new Rect (((float)928), ((float)202), ((float)501), ((float)318))));
			this.uiComponentHash.Add ("WorldMenuWorldTexture2", new UIComponent (new Rect (((float)928), ((float)202), ((float)502), ((float)330))));
			// The level grid steps 154 across (149, 303) and 153 down (156, 309) with 111-pixel
			// buttons. Column 6 is a literal, 970 (944 + 26).
			this.uiComponentHash.Add ("LevelMenuLevelButtonRow1Col1", new UIComponent (new Rect (((float)149), ((float)156), ((float)111), ((float)111))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonRow1Col2", new UIComponent (new Rect (((float)303), ((float)156), ((float)111), ((float)111))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonRow2Col1", new UIComponent (new Rect (((float)149), ((float)309), ((float)111), ((float)111))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonRow1Col6", new UIComponent (new Rect (((float)944 + 26), ((float)156), ((float)111), ((float)111))));
			// Level art is 128 square, placed 5 up and left of each 111 button, so it overhangs by
			// 12 on the right and bottom: 128 - 111 - 5 = 12.
			this.uiComponentHash.Add ("LevelMenuLevelButtonTextureRow1Col1", new UIComponent (new Rect (((float)149 - 5), ((float)156 - 5), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonTextureRow1Col2", new UIComponent (new Rect (((float)303 - 5), ((float)156 - 5), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonTextureRow2Col1", new UIComponent (new Rect (((float)149 - 5), ((float)309 - 5), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("LevelMenuLevelButtonTextureRow1Col6", new UIComponent (new Rect (((float)944 + 26 - 5), ((float)156 - 5), ((float)128), ((float)128))));
			// The result balls are 32 wide at 155, 187 and 219 on row 241. They step 32, so they
			// touch exactly, unlike the 17 and 16 steps in the 480x320 case.
			this.uiComponentHash.Add ("LevelButtonBall1", new UIComponent (new Rect (((float)155), ((float)241), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("LevelButtonBall2", new UIComponent (new Rect (((float)155 + 32), ((float)241), ((float)32), ((float)32))));
			this.uiComponentHash.Add ("LevelButtonBall3", new UIComponent (new Rect (((float)155 + 32 + 32), ((float)241), ((float)32), ((float)32))));
			// 149 + 64 + 1 = 214 and 156 - 40 = 116, which puts the logo over the right half of
			// the first level button and 40 pixels above it.
			this.uiComponentHash.Add ("LevelButtonDPLogo", new UIComponent (new Rect (((float)149 + 64 + 1), ((float)156 - 40), ((float)128), ((float)128))));
			// Only a point, 196 by 178, and a height of 64; the width is 0 as in the smaller
			// layout.
			this.uiComponentHash.Add ("LevelButtonNumber", new UIComponent (new Rect (((float)196), ((float)178), ((float)0), ((float)64))));
			// Character and ball buttons are 130 square, stepping 147 across (80, 227) with column
			// 7 as a literal 980. The ball row is 220 pixels below the character row (417 against
			// 197).
			this.uiComponentHash.Add ("CharBallMenuCharButton1", new UIComponent (new Rect (((float)80), ((float)197), ((float)130), ((float)130))));
			this.uiComponentHash.Add ("CharBallMenuCharButton2", new UIComponent (new Rect (((float)80 + 147), ((float)197), ((float)130), ((float)130))));
			this.uiComponentHash.Add ("CharBallMenuCharButton7", new UIComponent (new Rect (((float)980), ((float)197), ((float)130), ((float)130))));
			this.uiComponentHash.Add ("CharBallMenuBallButton1", new UIComponent (new Rect (((float)80), ((float)417), ((float)130), ((float)130))));
			this.uiComponentHash.Add ("CharBallMenuBallButton2", new UIComponent (new Rect (((float)80 + 147), ((float)417), ((float)130), ((float)130))));
			this.uiComponentHash.Add ("CharBallMenuBallButton7", new UIComponent (new Rect (((float)980), ((float)417), ((float)130), ((float)130))));
			// The art is 256 square, starting 12 left of and 57 above each 130 button, keeping the
			// button in the art's lower-left area.
			this.uiComponentHash.Add ("CharBallMenuCharButtonTexture1", new UIComponent (new Rect (((float)80 - 12), ((float)197 - 57), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("CharBallMenuCharButtonTexture2", new UIComponent (new Rect (((float)80 + 147 - 12), ((float)197 - 57), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("CharBallMenuCharButtonTexture7", new UIComponent (new Rect (((float)980 - 12), ((float)197 - 57), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("CharBallMenuBallButtonTexture1", new UIComponent (new Rect (((float)80 - 12), ((float)417 - 57), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("CharBallMenuBallButtonTexture2", new UIComponent (new Rect (((float)80 + 147 - 12), ((float)417 - 57), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("CharBallMenuBallButtonTexture7", new UIComponent (new Rect (((float)980 - 12), ((float)417 - 57), ((float)256), ((float)256))));
			// All three start windows span 146 to 885 across and 124 to 540 down.
			this.uiComponentHash.Add ("SinglePlayerStartWindow", new UIComponent (new Rect (((float)146), ((float)124), ((float)739), ((float)416))));
			this.uiComponentHash.Add ("MultiplayerStartWindow", new UIComponent (new Rect (((float)146), ((float)124), ((float)739), ((float)416))));
			this.uiComponentHash.Add ("MultiplayerHorseStartWindow", new UIComponent (new Rect (((float)146), ((float)124), ((float)739), ((float)416))));
			// The left column steps 128, the button height, at y 0, 128 and 256. Pause, Retry and
			// MultiplayerEndTurn share the top cell.
			this.uiComponentHash.Add ("PauseButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("RetryButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ResetButton", new UIComponent (new Rect (((float)0), ((float)0 + 128), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("SinglePlayerEndTurnButton", new UIComponent (new Rect (((float)0), ((float)0 + 256), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("MultiplayerEndTurnButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			// The rect given here never survives the method, because the indexer assignment that
			// follows replaces it under the same key.
			this.uiComponentHash.Add ("InfoWindow", new UIComponent (new Rect (((float)160), ((float)80), ((float)680), ((float)372))));
			// The second rect given for the InfoWindow key replaces the first: 180,136 and 600x374,
			// inside the start window panel drawn behind the info lines.
			this.uiComponentHash ["InfoWindow"] = new UIComponent (new Rect (((float)160 + 20), ((float)80 + 56), ((float)600), ((float)374)));
			// The info lines start 80 in, are 560 wide and sit 40 apart, at 40 and 80.
			this.uiComponentHash.Add ("InfoLine1", new UIComponent (new Rect (((float)80), ((float)40), ((float)560), ((float)20))));
			this.uiComponentHash.Add ("InfoLine2", new UIComponent (new Rect (((float)80), ((float)40 + 40), ((float)560), ((float)20))));
			// 492 + 21 = 513, which centers the 42-pixel indicator one pixel right of 512.
			this.uiComponentHash.Add ("CurrentPageIndicator", new UIComponent (new Rect (((float)492), ((float)44), ((float)42), ((float)42))));
			this.uiComponentHash.Add ("PauseWindowPlayButton", new UIComponent (new Rect (((float)465), ((float)271), ((float)101), ((float)102))));
			// The menu headers are 512x64 at y 58, centered on 512. The results and player headers
			// use the same width at y 91.
			this.uiComponentHash.Add ("MultiplayerModeLabel", new UIComponent (new Rect (((float)256), ((float)58), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerTypeLabel", new UIComponent (new Rect (((float)256), ((float)58), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("WorldSelectLabel", new UIComponent (new Rect (((float)256), ((float)58), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("LevelSelectLabel", new UIComponent (new Rect (((float)256), ((float)58), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("BallAndPlayerSelectLabel", new UIComponent (new Rect (((float)0), ((float)58), ((float)1024), ((float)64))));
			this.uiComponentHash.Add ("InfoHeaderLabel", new UIComponent (new Rect (((float)384), ((float)58), ((float)256), ((float)64))));
			// As in the smaller layout, the score labels start left of center at 195, 289 and 337,
			// leaving room for the score digits at x 714. YourScoreLabel and StartScreenScore
			// share row 227.
			this.uiComponentHash.Add ("NewHighScoreLabel", new UIComponent (new Rect (((float)195), ((float)173), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("HighScoreLabel", new UIComponent (new Rect (((float)289), ((float)173), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("YourScoreLabel", new UIComponent (new Rect (((float)337), ((float)227), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("ResultsHeaderLabel", new UIComponent (new Rect (((float)384), ((float)91), ((float)256), ((float)64))));
			// Player score rows are at 173 and 292 (119 apart) and shots-left rows at 220 and 338
			// (118 apart). The ball icons use rows 219 and 338.
			this.uiComponentHash.Add ("MultiplayerPlayer1ScoreLabel", new UIComponent (new Rect (((float)319), ((float)173), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer2ScoreLabel", new UIComponent (new Rect (((float)319), ((float)292), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("StartScreenScore", new UIComponent (new Rect (((float)714), ((float)227), ((float)0), ((float)64))));
			// Digit cells are 36x45 and 30x45. HorseFontDigitText at 34 is wider than
			// FontDigitText here, unlike the smaller layout where both are 15.
			this.uiComponentHash.Add ("FontDigit", new UIComponent (new Rect (((float)0), ((float)0), ((float)36), ((float)45))));
			this.uiComponentHash.Add ("FontDigitText", new UIComponent (new Rect (((float)0), ((float)0), ((float)30), ((float)45))));
			this.uiComponentHash.Add ("MultiplayerPlayer1HeaderLabel", new UIComponent (new Rect (((float)256), ((float)91), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer2HeaderLabel", new UIComponent (new Rect (((float)256), ((float)91), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("MakeAnyShotLabel", new UIComponent (new Rect (((float)384), ((float)422), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("CopyPlayer1ShotLabel", new UIComponent (new Rect (((float)256), ((float)422), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("CopyPlayer2ShotLabel", new UIComponent (new Rect (((float)256), ((float)422), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("Player1WinsLabel", new UIComponent (new Rect (((float)256), ((float)421), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("Player2WinsLabel", new UIComponent (new Rect (((float)256), ((float)421), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("TieLabel", new UIComponent (new Rect (((float)384), ((float)421), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("HorseFontDigitText", new UIComponent (new Rect (((float)0), ((float)0), ((float)34), ((float)45))));
			this.uiComponentHash.Add ("MultiplayerStartScreenScore", new UIComponent (new Rect (((float)714), ((float)173), ((float)0), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer1ShotsLeftLabel", new UIComponent (new Rect (((float)319), ((float)220), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer2ShotsLeftLabel", new UIComponent (new Rect (((float)319), ((float)338), ((float)256), ((float)64))));
			// The balls are 64 wide at 677, 622 and 565. The steps of 55 and 57 are uneven, so the
			// overlaps are 9 and 7 pixels, and Ball1 is the rightmost.
			this.uiComponentHash.Add ("MultiplayerPlayer1Ball1", new UIComponent (new Rect (((float)677), ((float)219), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer1Ball2", new UIComponent (new Rect (((float)622), ((float)219), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer1Ball3", new UIComponent (new Rect (((float)565), ((float)219), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer2Ball1", new UIComponent (new Rect (((float)677), ((float)338), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer2Ball2", new UIComponent (new Rect (((float)622), ((float)338), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer2Ball3", new UIComponent (new Rect (((float)565), ((float)338), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer1Shot", new UIComponent (new Rect (((float)256), ((float)421), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerPlayer2Shot", new UIComponent (new Rect (((float)256), ((float)421), ((float)512), ((float)64))));
			// HORSE score rows are at 220 and 292, 72 apart, and start at 317 rather than the 319
			// of the other score labels. Their digits start at 700 (212 + 488).
			this.uiComponentHash.Add ("MultiplayerHorsePlayer1ScoreLabel", new UIComponent (new Rect (((float)317), ((float)220), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerHorsePlayer2ScoreLabel", new UIComponent (new Rect (((float)317), ((float)292), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("MultiplayerHorseStartScreenScore", new UIComponent (new Rect (((float)212 + 488), ((float)220), ((float)0), ((float)64))));
			this.uiComponentHash.Add ("OnlineMessageLabel", new UIComponent (new Rect (((float)256), ((float)422), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("OnlineQuitConfirmationLabel", new UIComponent (new Rect (((float)0), ((float)422), ((float)1024), ((float)64))));
			this.uiComponentHash.Add ("YouArePlayer1Header", new UIComponent (new Rect (((float)256), ((float)91), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("YouArePlayer2Header", new UIComponent (new Rect (((float)256), ((float)91), ((float)512), ((float)64))));
			// The help screen runs from y 90 to 700, past the toolbar's top at 640. Its continue
			// button spans 808 to 936 and 563 to 691.
			this.uiComponentHash.Add ("HelpScreen", new UIComponent (new Rect (((float)0), ((float)90), ((float)1024), ((float)610))));
			this.uiComponentHash.Add ("HelpScreenContinueButton", new UIComponent (new Rect (((float)808), ((float)563), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ReplayActiveIcon", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			// Store items are 256 wide and step 256 (55, 311, 567, 823), so they touch without
			// overlap, and the fourth ends at 1079, past the 1024 width. Each item's art shares
			// its button's rect.
			this.uiComponentHash.Add ("StoreButtonComponent1", new UIComponent (new Rect (((float)55), ((float)99), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("StoreButtonTextureComponent1", new UIComponent (new Rect (((float)55), ((float)99), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("StoreButtonComponent2", new UIComponent (new Rect (((float)56 + 255), ((float)99), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("StoreButtonTextureComponent2", new UIComponent (new Rect (((float)56 + 255), ((float)99), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("StoreButtonComponent3", new UIComponent (new Rect (((float)567), ((float)99), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("StoreButtonTextureComponent3", new UIComponent (new Rect (((float)567), ((float)99), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("StoreButtonComponent4", new UIComponent (new Rect (((float)823), ((float)99), ((float)256), ((float)256))));
			this.uiComponentHash.Add ("StoreButtonTextureComponent4", new UIComponent (new Rect (((float)823), ((float)99), ((float)256), ((float)256))));
			// The description spans 366 to 622 down, centered on 512. The message at 569 falls
			// inside that band, as in the smaller layout.
			this.uiComponentHash.Add ("StoreDescriptionTextureComponent", new UIComponent (new Rect (((float)256), ((float)366), ((float)512), ((float)256))));
			this.uiComponentHash.Add ("StoreMessageComponent", new UIComponent (new Rect (((float)256), ((float)569), ((float)512), ((float)64))));
			// The 176-wide purchase and continue hit areas start at 424 (384 + 40), and 424 + 88 =
			// 512, so they share a center with their 256-wide art at 384.
			this.uiComponentHash.Add ("ToolbarStorePurchaseButton", new UIComponent (new Rect (((float)384 + 40), ((float)623), ((float)176), ((float)66))));
			this.uiComponentHash.Add ("ToolbarStorePurchaseButtonTexture", new UIComponent (new Rect (((float)384), ((float)623), ((float)256), ((float)256))));
			// Yes is at 396 and No at 532 (136 apart), 96 wide with a 40-pixel gap between hit
			// areas; their art is 128 wide.
			this.uiComponentHash.Add ("ToolbarStoreYesButton", new UIComponent (new Rect (((float)384 + 12), ((float)623), ((float)96), ((float)66))));
			this.uiComponentHash.Add ("ToolbarStoreYesButtonTexture", new UIComponent (new Rect (((float)384 + 12), ((float)623), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarStoreNoButton", new UIComponent (new Rect (((float)384 + 148), ((float)623), ((float)96), ((float)66))));
			this.uiComponentHash.Add ("ToolbarStoreNoButtonTexture", new UIComponent (new Rect (((float)384 + 148), ((float)623), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("ToolbarStoreContinueButton", new UIComponent (new Rect (((float)384 + 40), ((float)623), ((float)176), ((float)66))));
			this.uiComponentHash.Add ("ToolbarStoreContinueButtonTexture", new UIComponent (new Rect (((float)384), ((float)623), ((float)256), ((float)256))));
			// At y 640 with a height of 128 the back button ends at 768, the bottom-left corner.
			this.uiComponentHash.Add ("StoreBackButton", new UIComponent (new Rect (((float)0), ((float)640), ((float)128), ((float)128))));
			// Each price point is 73 right of its store item's x (55 + 73 = 128) and 206 below its
			// y (99 + 206 = 305), stepping 256 to match the items. Sizes are zero, as in the
			// smaller layout.
			this.uiComponentHash.Add ("StorePriceComponent1", new UIComponent (new Rect (((float)128), ((float)305), ((float)0), ((float)0))));
			this.uiComponentHash.Add ("StorePriceComponent2", new UIComponent (new Rect (((float)128 + 256), ((float)305), ((float)0), ((float)0))));
			this.uiComponentHash.Add ("StorePriceComponent3", new UIComponent (new Rect (((float)128 + 256 + 256), ((float)305), ((float)0), ((float)0))));
			this.uiComponentHash.Add ("StorePriceComponent4", new UIComponent (new Rect (((float)128 + 256 + 256 + 256), ((float)305), ((float)0), ((float)0))));
			this.uiComponentHash.Add ("StoreHeaderComponent", new UIComponent (new Rect (((float)384), ((float)58), ((float)256), ((float)64))));
			// The stars are 64 wide at 484, 433 and 382, stepping 51 leftward, so they overlap by
			// 13, and Star1 is the rightmost.
			this.uiComponentHash.Add ("StartScreenStar1", new UIComponent (new Rect (((float)100 + 384), ((float)280), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("StartScreenStar2", new UIComponent (new Rect (((float)49 + 384), ((float)280), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("StartScreenStar3", new UIComponent (new Rect (((float)49 + 333), ((float)280), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerStartScreenGoodLuckMessage", new UIComponent (new Rect (((float)256), ((float)364), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenTryAgainMessage", new UIComponent (new Rect (((float)256), ((float)364), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenGreatShotMessage", new UIComponent (new Rect (((float)384), ((float)364), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenNextTargetLabel", new UIComponent (new Rect (((float)234), ((float)437), ((float)512), ((float)64))));
			// Unlike the smaller layout's 0-width entry, this score rect is 512 wide, starting at
			// 786.
			this.uiComponentHash.Add ("SinglePlayerResultsScreenNextTargetScore", new UIComponent (new Rect (((float)786), ((float)437), ((float)512), ((float)64))));
			// The start-screen target label is at y 433 and its score point at 443, while the
			// results-screen pair sits together at 437. The score x differs too, 714 against 701.
			this.uiComponentHash.Add ("SinglePlayerStartScreenTargetLabel", new UIComponent (new Rect (((float)306), ((float)433), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerStartScreenTargetScore", new UIComponent (new Rect (((float)714), ((float)443), ((float)0), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenTargetLabel", new UIComponent (new Rect (((float)306), ((float)437), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenTargetScore", new UIComponent (new Rect (((float)701), ((float)437), ((float)0), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenOnToTheNextMessage", new UIComponent (new Rect (((float)256), ((float)437), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenCongratsMessage", new UIComponent (new Rect (((float)256), ((float)375), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenBeatYourHighScoreMessage", new UIComponent (new Rect (((float)0), ((float)437), ((float)1024), ((float)64))));
			// The online popup's buttons step 128, their height, from 128 to 640, touching each
			// other. The window spans 256 to 640. No online popup art keys are added in this case.
			this.uiComponentHash.Add ("ToolbarOnlinePopupButton", new UIComponent (new Rect (((float)0), ((float)0), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("OnlinePopupWindow", new UIComponent (new Rect (((float)0), ((float)256), ((float)128), ((float)384))));
			this.uiComponentHash.Add ("OnlinePopupRealRewardsButton", new UIComponent (new Rect (((float)0), ((float)128), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("OnlinePopupFacebookButton", new UIComponent (new Rect (((float)0), ((float)256), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("OnlinePopupTwitterButton", new UIComponent (new Rect (((float)0), ((float)384), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("OnlinePopupYouTubeButton", new UIComponent (new Rect (((float)0), ((float)512), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("OnlineHeader", new UIComponent (new Rect (((float)384), ((float)58), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("OnlineConnectingMessage", new UIComponent (new Rect (((float)0), ((float)352), ((float)1024), ((float)64))));
			// The perfect-ball headlines share row 158 and are centered, and the login message
			// below runs from 282 to 410.
			this.uiComponentHash.Add ("PerfectBallScreenCongratsMessage", new UIComponent (new Rect (((float)256), ((float)158), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("PerfectBallScreenReceivedMessage", new UIComponent (new Rect (((float)175), ((float)223), ((float)310), ((float)90))));
			this.uiComponentHash.Add ("PerfectBallScreenInstructionMessage", new UIComponent (new Rect (((float)175), ((float)341), ((float)512), ((float)256))));
			// The ball is 128 square at 450,259. The ad at 555 starts 24 above the top edge, and
			// its 288-pixel border spans 548 to 836 across and 207 to 495 down.
			this.uiComponentHash.Add ("PerfectBallScreenBall", new UIComponent (new Rect (((float)450), ((float)259), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("PerfectBallScreenAd", new UIComponent (new Rect (((float)555), ((float)0 - 24), ((float)512), ((float)512))));
			this.uiComponentHash.Add ("PerfectBallScreenAdBorder", new UIComponent (new Rect (((float)548), ((float)207), ((float)288), ((float)288))));
			this.uiComponentHash.Add ("PerfectBallScreenNextButton", new UIComponent (new Rect (((float)717), ((float)442), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("PerfectBallScreenNiceTryMessage", new UIComponent (new Rect (((float)384), ((float)158), ((float)256), ((float)64))));
			this.uiComponentHash.Add ("PerfectBallScreenBetterLuckMessage", new UIComponent (new Rect (((float)256), ((float)430), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("PerfectBallScreenOutstandingShotMessage", new UIComponent (new Rect (((float)256), ((float)158), ((float)512), ((float)64))));
			this.uiComponentHash.Add ("PerfectBallScreenLoginMessage", new UIComponent (new Rect (((float)256), ((float)282), ((float)512), ((float)128))));
			this.uiComponentHash.Add ("PerfectBallScreenHeader", new UIComponent (new Rect (((float)256), ((float)91), ((float)512), ((float)64))));
			// Login is at 704 and cancel at 525, 179 apart, with 146-wide hit areas and a 33-pixel
			// gap. Their art is 256 wide.
			this.uiComponentHash.Add ("PerfectBallLoginButton", new UIComponent (new Rect (((float)704), ((float)474), ((float)146), ((float)66))));
			this.uiComponentHash.Add ("PerfectBallLoginButtonTexture", new UIComponent (new Rect (((float)704), ((float)474), ((float)256), ((float)128))));
			this.uiComponentHash.Add ("PerfectBallCancelButton", new UIComponent (new Rect (((float)525), ((float)474), ((float)146), ((float)66))));
			this.uiComponentHash.Add ("PerfectBallCancelButtonTexture", new UIComponent (new Rect (((float)525), ((float)474), ((float)256), ((float)128))));
			// The header is 513 wide, one pixel more than the other 512-wide headers, so it is not
			// centered on exactly 512.
			this.uiComponentHash.Add ("AchievementHeader", new UIComponent (new Rect (((float)256), ((float)91), ((float)513), ((float)64))));
			// The name is at 227 and the description lines at 277, 317 and 357. After a 50-pixel
			// gap they step 40, equal to their height, and each spans the full 1024 width.
			this.uiComponentHash.Add ("AchievementName", new UIComponent (new Rect (((float)0), ((float)227), ((float)1024), ((float)40))));
			this.uiComponentHash.Add ("AchievementDescriptionLine1", new UIComponent (new Rect (((float)0), ((float)277), ((float)1024), ((float)40))));
			this.uiComponentHash.Add ("AchievementDescriptionLine2", new UIComponent (new Rect (((float)0), ((float)317), ((float)1024), ((float)40))));
			this.uiComponentHash.Add ("AchievementDescriptionLine3", new UIComponent (new Rect (((float)0), ((float)357), ((float)1024), ((float)40))));
			// Facebook sits at 743, 311 and Twitter at 743, 195, so Twitter is above. They are 116
			// apart with a 128 height, overlapping by 12 rows.
			this.uiComponentHash.Add ("SinglePlayerResultsScreenFacebookButton", new UIComponent (new Rect (((float)713 + 30), ((float)256 + 55), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("SinglePlayerResultsScreenTwitterButton", new UIComponent (new Rect (((float)713 + 30), ((float)140 + 55), ((float)128), ((float)128))));
			// 256 + (-512) = -256, and with a height of 1024 the ad ends at 768, so its bottom
			// edge meets the screen's bottom as in the smaller layout.
			this.uiComponentHash.Add ("AdScreen", new UIComponent (new Rect (((float)0), ((float)256 + (-512)), ((float)1024), ((float)1024))));
			// The int literals convert to float, giving a button over the entire 1024x768 screen.
			this.uiComponentHash.Add ("AdContinueButton", new UIComponent (new Rect (0, 0, 1024, 768)));
			// No SellScreenBuyButtonTexture entry is added at this resolution, so that key is
			// absent after 1024x768 setup. The cancel button is at 733 (707 + 26).
			this.uiComponentHash.Add ("SellScreenBuyButton", new UIComponent (new Rect (((float)90), ((float)470), ((float)512), ((float)128))));
			this.uiComponentHash.Add ("SellScreenCancelButton", new UIComponent (new Rect (((float)707 + 26), ((float)456), ((float)128), ((float)128))));
			this.uiComponentHash.Add ("SellScreenEndGameText", new UIComponent (new Rect (((float)165), ((float)157), ((float)512), ((float)512))));
			// The world thumbnails are 251x166 at 571,240, 600,308 and 600,140; the camp and ranch
			// rects overlap the backyard one.
			this.uiComponentHash.Add ("SellScreenBackyardTexture", new UIComponent (new Rect (((float)571), ((float)240), ((float)251), ((float)166))));
			this.uiComponentHash.Add ("SellScreenRanchTexture", new UIComponent (new Rect (((float)600), ((float)308), ((float)251), ((float)166))));
			this.uiComponentHash.Add ("SellScreenCampTexture", new UIComponent (new Rect (((float)600), ((float)140), ((float)251), ((float)166))));
			this.uiComponentHash.Add ("MainMenuBuyButton", new UIComponent (new Rect (((float)256), ((float)508), ((float)512), ((float)128))));
			this.uiComponentHash.Add ("MainMenuBuyButtonTexture", new UIComponent (new Rect (((float)256), ((float)508), ((float)512), ((float)128))));
			// EditorNumSoFar stores only a point, the center 512 and y 17, with zero size.
			this.uiComponentHash.Add ("EditorNumSoFar", new UIComponent (new Rect (((float)512), ((float)17), ((float)0), ((float)0))));
			this.uiComponentHash.Add ("MainMenuTickerWindow", new UIComponent (new Rect (((float)0), ((float)0), ((float)1024), ((float)50))));
			this.uiComponentHash.Add ("MainMenuTickerLine", new UIComponent (new Rect (((float)0), ((float)0), ((float)1024), ((float)50))));
			// Scrollbar items are 204 wide but step only 102, so the second covers the right half
			// of the first. At y 704 with a height of 128 they end at 832, below the 768 screen.
			this.uiComponentHash.Add ("EditorScrollbarItem1", new UIComponent (new Rect (((float)102), ((float)704), ((float)204), ((float)128))));
			this.uiComponentHash.Add ("EditorScrollbarItem2", new UIComponent (new Rect (((float)204), ((float)704), ((float)204), ((float)128))));
			// The editable area spans 10 to 1024 across and 128 to 640 down, ending at the
			// toolbar's top like its smaller counterpart.
			this.uiComponentHash.Add ("EditorEditableArea", new UIComponent (new Rect (((float)10), ((float)128), ((float)1014), ((float)512))));
			this.uiComponentHash.Add ("CustomShotLabel", new UIComponent (new Rect (((float)256), ((float)58), ((float)512), ((float)64))));
			// x 512 is the center, and the 2 and 1.7 sizes are the same as in the smaller layout
			// rather than doubled.
			this.uiComponentHash.Add ("EditorScrollbar", new UIComponent (new Rect (((float)512), ((float)708), ((float)2), ((float)1.7))));
			// 960 = 1024 - 64 puts the metrics button flush top-right. It keeps its 64 size
			// instead of the 128 used by most buttons here, and the window below ends at 640.
			this.uiComponentHash.Add ("ScoreMetricsButton", new UIComponent (new Rect (((float)960), ((float)0), ((float)64), ((float)64))));
			this.uiComponentHash.Add ("ScoreMetricsWindow", new UIComponent (new Rect (((float)0), ((float)0), ((float)1024), ((float)640))));
			this.uiComponentHash.Add ("ScoreMetricsLevelLabel1", new UIComponent (new Rect (((float)20), ((float)0), ((float)280), ((float)40))));
			this.uiComponentHash.Add ("ScoreMetricsLevelLabel2", new UIComponent (new Rect (((float)20), ((float)40), ((float)280), ((float)40))));
			this.uiComponentHash.Add ("ScoreMetricsScoreLabel", new UIComponent (new Rect (((float)320), ((float)0), ((float)280), ((float)40))));
			// The metrics columns start at 20, 320 and 620 (600 + 20), each 280 wide, with the
			// level labels stacked 40 apart. The clear button at 738 keeps a height of 20.
			this.uiComponentHash.Add ("ScoreMetricsTimesLabel", new UIComponent (new Rect (((float)600 + 20), ((float)0), ((float)280), ((float)40))));
			this.uiComponentHash.Add ("ScoreMetricsClearButton", new UIComponent (new Rect (((float)738), ((float)0), ((float)140), ((float)20))));
			// 824 + 100 = 924, and 924 + 100 = 1024, so clear-all is flush with the right edge,
			// from 600 to 620 down.
			this.uiComponentHash.Add ("ScoreMetricsClearAllButton", new UIComponent (new Rect (((float)824 + 100), ((float)600), ((float)100), ((float)20))));
			break;
		}
	}

}
