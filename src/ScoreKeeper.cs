/*
 * Holds the game's scoring and turn state in static fields shared by every caller, and updates
 * that state as shot events arrive. StartGame builds the player list and resets state. For each
 * shot, the expected order is OnShotStarted, then barrier, bonus-trigger and basket scoring calls,
 * then OnShotEnded, because scoring only counts while shotInProgress is set. Outside horse modes,
 * a base score and a multiplier combine into shotTotal, which TotalScore banks to the current
 * player in multiplayer modes. Horse modes instead record the ordered barriers of a successful
 * shot for the next player to copy, and give a letter when a copy fails.
 */
using System;
using System.Linq;

using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ScoreKeeper : MonoBehaviour
{
	#region Game State

	public static bool viewingInstantReplay = false;
	/// <summary>
	/// Set by ScoreBasket after a counted basket; in horse modes this happens only when the shooter
	/// was setting the pattern, not copying it.
	/// </summary>
	public static bool instantReplayAvailable = false;

	#endregion
	
	#region Game Types
	
	public static GameModeEnum gameMode = GameModeEnum.Test;
	
	public static int numberOfPlayers = 1;

	public static int currentPlayerIndex = 0;

	/// <summary>
	/// Single-player and horse modes spend one of these per shot in OnShotStarted, while plain
	/// multiplayer spends one per full round of players in OnShotEnded.
	/// </summary>
	public static int shotsRemaining = 3;
	public static int numberOfShots = 3;

	/// <summary>
	/// score is the additive base and multiplier grows by addition from 1; shotTotal is round(score
	/// * multiplier), capped at maxScore. For example, score 300 with multiplier 1.5 gives 450.
	/// </summary>
	public static int score = 0;
	public static float multiplier = 1;
	public static int airBonusCounter = 0;
	public static int inAirBonus = 0;
	public static float inAirBonusTimer = 0;
	
	/// <summary>
	/// Each timer is set to 2 when its event fires.
	/// </summary>
	public static float greatShotTimer = 0;
	public static float ballBonusTimer = 0;
	public static float horseFailedTimer = 0;
	public static float twinBonusTimer = 0;
	
	/// <summary>
	/// Holds Player objects indexed by currentPlayerIndex; StartGame replaces it with a fresh list.
	/// </summary>
	public static Array playerScoreArray = new Array();
	/// <summary>
	/// Id of the last barrier that scored, with -1 meaning none, so one barrier touched repeatedly
	/// does not score twice; ScoreBarrierCollision clears it once more than one second of fixed
	/// time has passed since the previous clear.
	/// </summary>
	public static int lastColliderId = -1;
	public static Array floatingScoreArray = new Array();	
	public static int shotTotal = 0;
	
	public static float lastBarrierCollisionFixedTime = 0;
	
	static bool inputEnabled = false;

	public static bool aimStarted = false;
	public static float aimTimer = 0;
	
	public static bool shotStarted = false;
	public static bool shotInProgress = false;
	public static ShotStateEnum shotState = ShotStateEnum.Airborne;
	public static float shotTimer = 0;
	public static bool madeBasket = false;
	
	public static bool switchingPlayers = false;
	
	static int lastUsedColliderId = 0;

	public static bool cheated = false;
	
	/// <summary>
	/// Pre-increments, so ids run 1, 2, 3 and so on, and the first id after ResetLastUsedColliderId
	/// is 1 again; 0 and -1 are never issued.
	/// </summary>
	public static int GetUniqueColliderId()
	{
		return lastUsedColliderId += 1;
	}

	public static void ResetLastUsedColliderId()
	{
		lastUsedColliderId = 0;
	}
	
	
	#endregion
	
	#region Horse Mode
	
	/// <summary>
	/// Free means the shooter is setting a pattern; Copy means the shooter must hit the barriers in
	/// horseCollisionArray in the same order.
	/// </summary>
	public static HorseStateEnum	horseState				= HorseStateEnum.Free;
	/// <summary>
	/// In Free this counts the recorded collisions; in Copy it is the 1-based index of the step
	/// last matched, or -1 once the copy has failed.
	/// </summary>
	public static int				horseCurrentCollisionStep = 0;
	public static Array				horseCollisionArray		= new Array();
	public static Array				horseBreadcrumbArray	= new Array();
	public static float				horseBreadcrumbTimer	= 0;
	public static float				horseMaxBreadcrumbTime	= 1.0f;
	/// <summary>
	/// True at shot start only when three shots remain, and cleared by any barrier collision during
	/// the shot.
	/// </summary>
	static bool						nothingButNet			= false;
	public static bool				horseReplayRequired		= false;
	
	#endregion
	
	#region Game Start
	
	/// <summary>
	/// Single-player and Test build one player, taking character and ball from the override when it
	/// is above -1, else from the level defaults, and falling back to Alex and Basketball when no
	/// level is loaded. The two-player modes use the level's default character for both players and
	/// require currentLevelInfo to be set.
	/// </summary>
	public static void StartGame(GameModeEnum newMode)
	{
		Debug.Log("ScoreKeeper: StartGame mode " + newMode);
		
		gameMode = newMode;
		Player newPlayer = null;
		
		switch(newMode)
		{
		case GameModeEnum.Test:
		case GameModeEnum.SinglePlayer:
			numberOfPlayers = 1;
			playerScoreArray = new Array();
			newPlayer = new Player();
			newPlayer.characterType = (DPGame.currentLevelInfo == null) ? CharactersEnum.Alex : 
				(DPGame.characterTypeOverride > -1) ? DPGame.characterTypeOverride : DPGame.currentLevelInfo.defaultCharacterType;
			newPlayer.ballType = (DPGame.currentLevelInfo == null) ? BallsEnum.Basketball : 
				(DPGame.ballTypeOverride > -1) ? DPGame.ballTypeOverride : DPGame.currentLevelInfo.defaultBallType;
			playerScoreArray.push(newPlayer);
			ResetScore();
			shotsRemaining = numberOfShots;
			currentPlayerIndex = 0;
			break;
		case GameModeEnum.Multiplayer:
		case GameModeEnum.OnlineMultiplayer:
		case GameModeEnum.MultiplayerHorse:
		case GameModeEnum.OnlineHorse:
			numberOfPlayers = 2;
			playerScoreArray = new Array();

			newPlayer = new Player();
			newPlayer.characterType = DPGame.currentLevelInfo.defaultCharacterType;
			playerScoreArray.push(newPlayer);
			
			newPlayer = new Player();
			newPlayer.characterType = DPGame.currentLevelInfo.defaultCharacterType;
			playerScoreArray.push(newPlayer);

			ResetScore();
			// ResetMultiplayer reads entries 0 and 1, so it must run after both players are
			// pushed.
			ResetMultiplayer();
			shotsRemaining = numberOfShots;
			currentPlayerIndex = 0;
			break;
		}
	}

	public static void StartMultiplayerHorseTurn()
	{
		shotsRemaining = numberOfShots;
	}

	public static void OnAimStarted()
	{
		aimStarted = true;
	}

	/// <summary>
	/// Stays -1 until SetPerfectBallIndex is called.
	/// </summary>
	static int perfectBallIndex = -1;

	public static void OnShotStarted()
	{
		Debug.Log("SHOT STARTED");

		aimStarted = false;
		shotStarted = true;
		shotInProgress = true;
		shotState = ShotStateEnum.Airborne;

		// Evaluated before the decrement below. For example, with 3 shots left the flag is true
		// and single-player then drops shotsRemaining to 2.
		nothingButNet = (shotsRemaining == 3) ? true : false;

		switch(gameMode)
		{
		case GameModeEnum.SinglePlayer:
			if(shotsRemaining > 0)
			{
				Debug.Log("ShotsRemaining =="+shotsRemaining);
				shotsRemaining -= 1;
			}
			break;
		case GameModeEnum.MultiplayerHorse:
		case GameModeEnum.OnlineHorse:
			if(shotsRemaining > 0)
			{
				Debug.Log("ShotsRemaining =="+shotsRemaining);
				shotsRemaining -= 1;
			}
			// A pattern-setting shot starts recording from step 0; in Copy the step is left as it
			// is.
			if(horseState == HorseStateEnum.Free)
			{
				horseCurrentCollisionStep = 0;
				horseBreadcrumbTimer = 0;
			}
			break;
		case GameModeEnum.Multiplayer:
		case GameModeEnum.OnlineMultiplayer:
		default:
			break;
		}
	}

	/// <summary>
	/// Passes turns and moves horse state forward once a shot is over. In plain multiplayer every
	/// shot moves to the next player, and the wrap back to player 0 costs one shot, so
	/// numberOfShots counts rounds. For example, with 2 players and 3 shots: P0, P1 (2 left), P0,
	/// P1 (1 left), and so on. Once shotsRemaining reaches 0, nothing advances.
	/// </summary>
	public static void OnShotEnded()
	{
		Debug.Log("SHOT ENDED");

		shotInProgress = false;

		Player player;
		Player player1;
		Player player2;

		switch(gameMode)
		{
		case GameModeEnum.Test:
		case GameModeEnum.SinglePlayer:
			// NOTHING
			break;
		case GameModeEnum.Multiplayer:
			if(shotsRemaining > 0)
			{
				if(currentPlayerIndex == numberOfPlayers-1)
				{
					currentPlayerIndex = 0;
					shotsRemaining -= 1;
				}
				else
				{
					currentPlayerIndex += 1;
				}
				switchingPlayers = true;
				switchingPlayers = false;
			}

			break;
		case GameModeEnum.OnlineMultiplayer:
			if(shotsRemaining > 0)
			{
				if(currentPlayerIndex == numberOfPlayers-1)
				{
					currentPlayerIndex = 0;
					shotsRemaining -= 1;
				}
				else
				{
					currentPlayerIndex += 1;
				}
				switchingPlayers = true;
				switchingPlayers = false;
			}
			
			break;
		case GameModeEnum.MultiplayerHorse:
			// A basket in Free keeps the recorded collisions as the pattern to copy; a miss
			// discards them.
			if(horseState == HorseStateEnum.Free)
			{
				if(madeBasket)
				{
					// SWITCH TO COPY MODE
					horseState = HorseStateEnum.Copy;
					horseReplayRequired = true;
				}
				else
				{
					horseCollisionArray.Clear();
					horseBreadcrumbArray.Clear();
				}
			}
			else if(horseState == HorseStateEnum.Copy)
			{
				// shotsRemaining was already decremented in OnShotStarted, so 0 here means this
				// was the copier's last attempt.
				if(madeBasket == false && shotsRemaining == 0)
				{
					player = playerScoreArray[currentPlayerIndex] as Player;
					player.horseLetters += 1;
				}

				if(madeBasket || shotsRemaining == 0)
				{
					horseCollisionArray.Clear();
					horseBreadcrumbArray.Clear();
					horseState = HorseStateEnum.Free;
					horseReplayRequired = false;
				}
			}

			// OKAY, you made the basket, do we need to switch around the player to let the next player shoot?
			if(madeBasket || shotsRemaining == 0)
			{
				switchingPlayers = true;
				switchingPlayers = false;
				
				currentPlayerIndex += 1;
				if(currentPlayerIndex >= numberOfPlayers) currentPlayerIndex = 0;
				
				// While a copy is pending, player 0 takes on player 1's character and ball.
				if(horseState == HorseStateEnum.Copy)
				{
					player1 = playerScoreArray[0] as Player;
					player2 = playerScoreArray[1] as Player;
					player1.characterType = player2.characterType;
					player1.ballType = player2.ballType;
				}
			}
			break;
		// Unlike local horse, a copy attempt lasts a single shot: any miss costs a letter, Copy
		// always ends, and the turn passes after every shot.
		case GameModeEnum.OnlineHorse:
			if(horseState == HorseStateEnum.Free)
			{
				if(madeBasket)
				{
					// SWITCH TO COPY MODE
					horseState = HorseStateEnum.Copy;
					horseReplayRequired = true;
				}
				else
				{
					horseCollisionArray.Clear();
					horseBreadcrumbArray.Clear();
				}
			}
			else if(horseState == HorseStateEnum.Copy)
			{
				if(madeBasket == false)
				{
					player = playerScoreArray[currentPlayerIndex] as Player;
					player.horseLetters += 1;
				}
				
				horseCollisionArray.Clear();
				horseBreadcrumbArray.Clear();
				horseState = HorseStateEnum.Free;
				horseReplayRequired = false;
			}

			switchingPlayers = true;
			switchingPlayers = false;
				
			currentPlayerIndex += 1;
			if(currentPlayerIndex >= numberOfPlayers) currentPlayerIndex = 0;
			
			if(horseState == HorseStateEnum.Copy)
			{
				player1 = playerScoreArray[0] as Player;
				player2 = playerScoreArray[1] as Player;
				player1.characterType = player2.characterType;
				player1.ballType = player2.ballType;
			}

			break;
		default:
			break;
		}
		
	}
	
	#endregion
	
	#region Scoring
	
	public static void ScoreBarrierCollision(Barrier barrier, Vector3 collisionPosition)
	{
		if(shotInProgress)
		{
			nothingButNet = false;

			// The timestamp changes only on a clear, so the same barrier can score again once per
			// second at most.
			if(Time.fixedTime - lastBarrierCollisionFixedTime > 1)
			{
				lastColliderId = -1;
				lastBarrierCollisionFixedTime = Time.fixedTime;
			}

			switch(gameMode)
			{
			case GameModeEnum.Test:
			case GameModeEnum.SinglePlayer:
			case GameModeEnum.Multiplayer:
			case GameModeEnum.OnlineMultiplayer:
				// A barrier scores only when it differs from the last one that scored and carries
				// an add or multiply value.
				if(barrier.GetColliderId() != lastColliderId && (barrier.addScore > 0 || barrier.multiplyScore > 0))
				{
					HandleFloatingScoreEvent(barrier.addScore, barrier.multiplyScore, collisionPosition);

					lastColliderId = barrier.GetColliderId();
				}
				break;
			case GameModeEnum.MultiplayerHorse:
			case GameModeEnum.OnlineHorse:
				if(horseState == HorseStateEnum.Free)
				{
					HorseCollision lastValidHorseCollision = null;
					// Repeated contact with the barrier recorded last adds nothing, so the pattern
					// holds distinct consecutive barriers.
					if(horseCollisionArray.length > 0) lastValidHorseCollision = horseCollisionArray[horseCollisionArray.length-1] as HorseCollision;
					if(lastValidHorseCollision == null || barrier.GetColliderId() != lastValidHorseCollision.colliderId)
					{
						// YOU HIT A NEW BARRIER, ADD IT TO YOUR LIST
						HorseCollision newHorseCollision = new HorseCollision();
						newHorseCollision.pos = collisionPosition;
						newHorseCollision.colliderId = barrier.GetColliderId();
						horseCollisionArray.push(newHorseCollision);
						horseCurrentCollisionStep += 1;
						
						if(horseBreadcrumbTimer < horseMaxBreadcrumbTime)
							SpawnBreadcrumb(collisionPosition);
					}
				}
				else if(horseState == HorseStateEnum.Copy)
				{
					// A hit that matches the current step is ignored. Otherwise the step advances
					// one, and a mismatch there fails the copy. For example, with recorded ids [5,
					// 8] and step 0, hitting 5 advances to step 1; hitting 5 again is ignored;
					// hitting 8 advances to 2; a further hit on 3 moves past the end and sets -1.
					HorseCollision validHorseCollision = null;
					if(horseCurrentCollisionStep > 0 && horseCurrentCollisionStep <= horseCollisionArray.length) 
						validHorseCollision = horseCollisionArray[horseCurrentCollisionStep-1] as HorseCollision;

					if(validHorseCollision == null || barrier.GetColliderId() != validHorseCollision.colliderId)
					{
						// YOU HIT SOMETHING YOU AREN'T SUPPOSED TO - ARE YOU ADVANCING TO THE NEXT STEP?
						if(horseCurrentCollisionStep != -1)
						{
							horseCurrentCollisionStep += 1;
							
							validHorseCollision = null;
							if(horseCurrentCollisionStep > 0 && horseCurrentCollisionStep <= horseCollisionArray.length) 
								validHorseCollision = horseCollisionArray[horseCurrentCollisionStep-1] as HorseCollision;

							if(validHorseCollision == null || validHorseCollision.colliderId != barrier.GetColliderId())
							{
								horseCurrentCollisionStep = -1;
								horseFailedTimer = 2;
							}
						}
					}
				}

				lastColliderId = barrier.GetColliderId();
				
				break;
			}
		}
	}

	/// <summary>
	/// Horse modes ignore bonus triggers.
	/// </summary>
	public static void ScoreBonusTrigger(BonusTrigger trigger, Vector3 collisionPosition)
	{
		if(shotInProgress)
		{
			switch(gameMode)
			{
			case GameModeEnum.Test:
				HandleFloatingScoreEvent(trigger.addScore, trigger.multiplyScore, collisionPosition);
				break;
			case GameModeEnum.SinglePlayer:
				HandleFloatingScoreEvent(trigger.addScore, trigger.multiplyScore, collisionPosition);
				break;
			case GameModeEnum.Multiplayer:
			case GameModeEnum.OnlineMultiplayer:
				HandleFloatingScoreEvent(trigger.addScore, trigger.multiplyScore, collisionPosition);
				break;
			case GameModeEnum.MultiplayerHorse:
			case GameModeEnum.OnlineHorse:
				break;
			}
		}
	}
	
	public static void ScoreBasket(Basket basket)
	{
		// shotInProgress is cleared at the end, so HandleFloatingScoreEvent must run above it, and
		// later scoring calls for this shot are ignored.
		if(shotInProgress)
		{
			madeBasket = true;
			switch(gameMode)
			{
			case GameModeEnum.Test:
				HandleFloatingScoreEvent(basket.addScore, basket.multiplyScore, basket.gameObject.transform.position);
				TotalScore();
				instantReplayAvailable = true;
				break;
			case GameModeEnum.SinglePlayer:
				HandleFloatingScoreEvent(basket.addScore, basket.multiplyScore, basket.gameObject.transform.position);
				// TotalScore banks only in multiplayer modes, so in single-player shotTotal stays
				// as it is here.
				TotalScore();
				instantReplayAvailable = true;
				greatShotTimer = 2.0f;
				break;
			case GameModeEnum.Multiplayer:
			case GameModeEnum.OnlineMultiplayer:
				HandleFloatingScoreEvent(basket.addScore, basket.multiplyScore, basket.gameObject.transform.position);
				TotalScore();
				instantReplayAvailable = true;
				greatShotTimer = 2.0f;
				break;
			case GameModeEnum.MultiplayerHorse:
			case GameModeEnum.OnlineHorse:
				// A horse basket counts only when the step equals the recorded length. For
				// example, a copier who matched 2 of 3 recorded barriers fails here and madeBasket
				// is cleared.
				if(horseCurrentCollisionStep != horseCollisionArray.length)
				{
					if(horseCurrentCollisionStep != -1)
					{
						horseCurrentCollisionStep = -1;
						horseFailedTimer = 2;
					}
					
					madeBasket = false;
				}

				if(madeBasket)
				{
					greatShotTimer = 2.0f;
					if(horseState != HorseStateEnum.Copy) instantReplayAvailable = true;
					else instantReplayAvailable = false;
				}
				break;
			}
			shotInProgress = false;
		}
	}

	/// <summary>
	/// Multiply takes precedence when both values are positive. For example, starting from score
	/// 100 and multiplier 1: add 50 gives score 150 and shotTotal 150, and shows 50. Multiply 0.5
	/// then gives multiplier 1.5 and shotTotal 225, and shows 1.5. Add 100 then gives score 250 and
	/// shotTotal 375, and shows 150. An entry with score 0 is still pushed when neither value is
	/// positive.
	/// </summary>
	public static void HandleFloatingScoreEvent(int addScore, float multiplyScore, Vector3 position)
	{
		if(shotInProgress)
		{
			FloatingScore floatingScore = new FloatingScore();
			floatingScore.collisionPos = position;
			floatingScore.score = 0;
			if(multiplyScore > 0)
			{
				floatingScore.isMultiply = true;
				multiplier += multiplyScore;
				shotTotal = (int)Math.Round(score * multiplier);
				shotTotal = Math.Min(maxScore, shotTotal);
				floatingScore.score = multiplier;
			}
			else if(addScore > 0)
			{
				floatingScore.isMultiply = false;
				score += addScore;
				shotTotal = (int)Math.Round(score * multiplier);
				shotTotal = Math.Min(maxScore, shotTotal);
				floatingScore.score = (float)Math.Round(addScore * multiplier);
			}
			
			floatingScoreArray.Push(floatingScore);
		}
	}
	
	/// <summary>
	/// Checks thresholds from highest down: over 3.25 gives 425, over 2.75 gives 325, over 2.25
	/// gives 225, otherwise nothing; for example, 3.0 gives 325. The bonus goes into the base
	/// score, and shotTotal is not recomputed here, so it appears at the next
	/// HandleFloatingScoreEvent.
	/// </summary>
	public static void ScoreInAirBonus(float inAirTime, Vector3 bonusPosition)
	{
		if(shotInProgress)
		{
			if(inAirTime > 3.25f)
			{
				inAirBonus = 425;
				inAirBonusTimer = 2;
				score += inAirBonus;
				airBonusCounter += 1;
				
			}
			else if(inAirTime > 2.75f)
			{
				inAirBonus = 325;
				inAirBonusTimer = 2;
				score += inAirBonus;
				airBonusCounter += 1;
				
			}
			else if(inAirTime > 2.25f)
			{
				inAirBonus = 225;
				inAirBonusTimer = 2;
				score += inAirBonus;
				airBonusCounter += 1;
			}
		}
	}

	/// <summary>
	/// The indexing requires playerScoreArray to be filled, as StartGame does.
	/// </summary>
	public static void TotalScore()
	{
		Player player = playerScoreArray[currentPlayerIndex] as Player;
		
		if(gameMode == GameModeEnum.Multiplayer || gameMode == GameModeEnum.OnlineMultiplayer)
		{
			player.totalScore += shotTotal;
			shotTotal = 0;
		}
	}

	/// <summary>
	/// Clears only per-shot state; shotsRemaining, the players, horseState and the horse arrays are
	/// left untouched.
	/// </summary>
	public static void ResetScore()
	{
		Debug.Log("RESET SCORE");
	
		cheated = false;
		
		score = 0;
		multiplier = 1;
		shotTotal = 0;
		lastColliderId = -1;
		floatingScoreArray.Clear();
		inAirBonusTimer = 0;
		inAirBonus = 0;
		madeBasket = false;
		shotInProgress = false;

		shotStarted = false;
		shotState = ShotStateEnum.Airborne;
		airBonusCounter = 0;
		aimTimer = 0;
		shotTimer = 0;

		horseCurrentCollisionStep = 0;
	}

	/// <summary>
	/// Assumes exactly the two-player list built by StartGame.
	/// </summary>
	public static void ResetMultiplayer()
	{
		currentPlayerIndex = 0;
		ResetScore();
		
		Player player1 = playerScoreArray[0] as Player;
		Player player2 = playerScoreArray[1] as Player;
		
		player1.totalScore = 0;
		player2.totalScore = 0;

		player1.prevArrowHeadScale = Vector3.zero;
		player2.prevArrowHeadRotation = Quaternion.identity;

		player1.prevArrowShaftScale = Vector3.zero;
		player2.prevArrowShaftRotation = Quaternion.identity;
		
		shotsRemaining = numberOfShots;
		
		player1.horseLetters = 0;
		player2.horseLetters = 0;

		horseCollisionArray.Clear();
		horseBreadcrumbArray.Clear();
		horseCurrentCollisionStep = 0; 
		horseState = HorseStateEnum.Free;
		horseReplayRequired = false;
	}
	
	public static void SetInputEnabled(bool enabled)
	{
		Debug.Log("InputEnabled="+enabled);
		inputEnabled = enabled;
	}

	public static bool IsInputEnabled()
	{
		return inputEnabled;
	}

	public static void SpawnBreadcrumb(Vector3 collisionPosition)
	{
		HorseBreadcrumb previousBreadcrumb = null;
		if(horseBreadcrumbArray.length > 0)
			previousBreadcrumb = horseBreadcrumbArray[horseBreadcrumbArray.length-1] as HorseBreadcrumb;

		if(previousBreadcrumb != null)
		{
			// Skips a breadcrumb within 0.01 of the previous one, so repeated contacts at one spot
			// leave a single mark.
			if((previousBreadcrumb.pos - collisionPosition).magnitude <= 0.01f)
			{
				return;
			}
		}

		HorseBreadcrumb breadcrumb = new HorseBreadcrumb();
		breadcrumb.pos = collisionPosition;
		horseBreadcrumbArray.push(breadcrumb);
	}
	
	/// <summary>
	/// Adds 500 per unused shot and then assigns, rather than adds, the result to the player's
	/// total. For example, 2 shots left with shotTotal 1200 gives 2200.
	/// </summary>
	public static void ScoreRemainingBallBonus()
	{
		if(shotsRemaining > 0)
		{
			Player player = playerScoreArray[currentPlayerIndex] as Player;
			shotTotal += 500*shotsRemaining;
			player.totalScore = shotTotal;
			ballBonusTimer = 2;
		}
		
	}
	/// <summary>
	/// After ResetScore the multiplier is 1, so a score of 500 and a shotTotal of 500 agree.
	/// </summary>
	public static void ResetShotForTwin()
	{
		if(gameMode == GameModeEnum.SinglePlayer) 
			shotsRemaining += 1;
		
		ResetScore();
		
		score += 500;
		ScoreKeeper.shotTotal = score;
		twinBonusTimer = 2;
	}
	
	public static bool IsNothingButNet()
	{
		return nothingButNet;
	}

	public static void SetPerfectBallIndex(int index)
	{
		Debug.Log("NEW PERFECT BALL INDEX = "+index);
		perfectBallIndex = index;
	}
	
	public static int GetPerfectBallIndex()
	{
		return perfectBallIndex;
	}
	
	#endregion
	
	#region Max Score
	
	/// <summary>
	/// Applied only in HandleFloatingScoreEvent.
	/// </summary>
	static int maxScore = 99999;
	
	#endregion
}
