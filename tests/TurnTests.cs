using UnityEngine;
using Xunit;

/// <summary>
/// The turn rules of the two-player modes, through ScoreKeeper as a round calls it.
/// </summary>
public class TurnTests
{
	static Barrier NewBarrier()
	{
		Barrier barrier = (Barrier)new GameObject("Barrier").AddComponent(typeof(Barrier));
		barrier.addScore = 100;
		barrier.Start();
		return barrier;
	}

	static void Begin(GameModeEnum mode)
	{
		Scene.Reset();
		ScoreKeeper.ResetLastUsedColliderId();
		DPGame.currentLevelInfo = new LevelInfo();
		ScoreKeeper.StartGame(mode);
	}

	static Player PlayerAt(int index) { return (Player)ScoreKeeper.playerScoreArray[index]; }

	// One shot: the barriers hit in order, then the basket or a miss, then the shot's end.
	static void Shoot(bool basket, params Barrier[] barriers)
	{
		ScoreKeeper.ResetScore();
		ScoreKeeper.OnShotStarted();
		foreach (Barrier b in barriers) ScoreKeeper.ScoreBarrierCollision(b, b.transform.position);
		if (basket) ScoreKeeper.ScoreBasket((Basket)new GameObject("Basket").AddComponent(typeof(Basket)));
		ScoreKeeper.OnShotEnded();
	}

	[Fact]
	public void BattleTurnsAlternateAndEachBasketBanksForItsShooter()
	{
		Begin(GameModeEnum.Multiplayer);
		Barrier wall = NewBarrier();
		Shoot(true, wall);
		Assert.Equal(1, ScoreKeeper.currentPlayerIndex);
		Assert.Equal(3, ScoreKeeper.shotsRemaining);
		Shoot(false, wall);
		Assert.Equal(0, ScoreKeeper.currentPlayerIndex);
		Assert.Equal(2, ScoreKeeper.shotsRemaining);
		Assert.Equal(100, PlayerAt(0).totalScore);
		Assert.Equal(0, PlayerAt(1).totalScore);
	}

	[Fact]
	public void HorseCopyMustHitTheRecordedBarriersInOrder()
	{
		Begin(GameModeEnum.MultiplayerHorse);
		Barrier first = NewBarrier(), second = NewBarrier();
		// A made shot ends the turn with shots left: the other player copies it.
		Shoot(true, first, second);
		Assert.Equal(HorseStateEnum.Copy, ScoreKeeper.horseState);
		Assert.True(ScoreKeeper.horseReplayRequired);
		Assert.Equal(1, ScoreKeeper.currentPlayerIndex);

		// The copy hits the barriers the wrong way round: the basket does not count and, with no
		// shot left, the copier takes a letter and the turn passes back to a free shot.
		ScoreKeeper.StartMultiplayerHorseTurn();
		ScoreKeeper.shotsRemaining = 1;
		Shoot(true, second, first);
		Assert.False(ScoreKeeper.madeBasket);
		Assert.Equal(1, PlayerAt(1).horseLetters);
		Assert.Equal(HorseStateEnum.Free, ScoreKeeper.horseState);
		Assert.Equal(0, ScoreKeeper.horseCollisionArray.length);
	}

	[Fact]
	public void HorseCopyInOrderScoresAndCostsNoLetter()
	{
		Begin(GameModeEnum.OnlineHorse);
		Barrier first = NewBarrier(), second = NewBarrier();
		Shoot(true, first, second);
		Shoot(true, first, second);
		Assert.True(ScoreKeeper.madeBasket);
		Assert.Equal(0, PlayerAt(1).horseLetters);
		Assert.Equal(0, ScoreKeeper.currentPlayerIndex);
		Assert.Equal(HorseStateEnum.Free, ScoreKeeper.horseState);
	}
}

public class ReplayRuleTests
{
	[Fact]
	public void ARecordedFlightIsSavedAndReadBackFrameForFrame()
	{
		Scene.Reset();
		new GameObject("FrontEnd");
		GameObject ball = new GameObject("BasketBall");
		ball.AddComponent(typeof(Rigidbody));
		VCRManager.VCR_Init_RecordMode(0.1f);
		VCRManager.VCR_Init_RegisterGameObject(ball);
		VCRManager.VCR_Init_Finished();
		VCRManager.VCR_Run();
		ball.rigidbody.velocity = new Vector3(3, 6, 0);
		for (int i = 0; i < 50; i++) Scene.Frame();

		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "replay-" + System.Guid.NewGuid().ToString("N")) + "/";
		System.IO.Directory.CreateDirectory(dir);
		RecordingData recorded = VCRManager.VCR_GetRData();
		BLEEDXML.WriteObjectToXML(recorded, dir, "Level1_replay");
		RecordingData back = (RecordingData)BLEEDXML.ReadObjectFromXML(new RecordingData(), dir, "Level1_replay");
		System.IO.Directory.Delete(dir, true);

		RecordingFrame[] frames = recorded.listFramesFast[1];
		Assert.True(frames.Length > 5);
		Assert.Equal(frames.Length, back.listFramesFast[1].Length);
		Assert.Equal(frames[frames.Length - 1].v2Position, back.listFramesFast[1][frames.Length - 1].v2Position);
		Assert.Equal(frames[3].fTime, back.listFramesFast[1][3].fTime);
	}
}
