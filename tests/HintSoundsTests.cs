/*
 * Checks the hint voices in the example scene by counting the "Play Hint Type" lines in the caught
 * log and reading the clip on HintSounds' AudioSource. Time passes only through Run, at 30 frames
 * a second, and the waits and asks add up across a test's steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static HintSounds.HintType;

public class HintSoundsTests : SceneTest
{
	private const string cHintStage1 = "VOX_Dexter_HarryMorgan_Hint_Stage1";

	private static AudioSource Voice => HintSounds.SP.gameObject.GetComponent<AudioSource>();

	private int Asked(HintSounds.HintType aType)
	{
		// Splitting on the phrase gives one more piece than it occurs: a log with two such lines
		// gives three pieces, so 2.
		return mLog.ToString().Split("Play Hint Type: " + aType + " ").Length - 1;
	}

	// The voices that the game's events ask for, off the game canvas so that no victim story comes between.
	private static void LoadSceneOffTheGameCanvas()
	{
		new ExampleScene();
		MainUI.SP.canvasGame.SetActive(false);
		// One frame, so every behaviour's Start has run before the test asks for voices.
		Run(0);
	}

	[Fact]
	public void VictimStoryCountsDownWhilePlayingAndAReplayCommentDuringPlayback()
	{
		new ExampleScene();
		// 177 frames and then 288 more: no victim story by 5.9 seconds, the first one by 15.5.
		Run(5.9f);
		Assert.Equal(0, Asked(VictimStories));
		Run(9.6f);
		Assert.Equal("VictimStories_00", Voice.clip.name);

		Game.mGame.mGameRecorder.mPlayBack = true;
		Run(11);
		Assert.Equal("ReplayComment_00", Voice.clip.name);
	}

	[Fact]
	public void NoVoiceWhileTheStageIsOverOrOffTheGameCanvas()
	{
		new ExampleScene();
		Game.mGame.theApp.mGameOver = true;
		Run(16);
		Game.mGame.theApp.mGameOver = false;
		MainUI.SP.canvasGame.SetActive(false);
		Run(16);
		Assert.DoesNotContain("Play Hint Type", mLog.ToString());
	}

	[Fact]
	public void LevelLoadPreloadsAndTheHintPlaysOnTheFirstAskThenEveryFourth()
	{
		LoadSceneOffTheGameCanvas();
		HintSounds.SP.LevelLoad();
		Assert.Equal(AudioDataLoadState.Loaded, Resources.Load<AudioClip>("Hints/ISeeWhatYouSee/VOX_Dexter_HarryMorgan_iSee_Stage1").loadState);
		Assert.Single(Resources.LoadAll<AudioClip>("Hints/WinCondition"), aClip => aClip.loadState == AudioDataLoadState.Loaded);
		for (int aAsk = 0; aAsk < 5; aAsk++)
		{
			HintSounds.SP.PlaySound(Hints);
			Run(1);
		}
		// Of asks one to five, only the first and the fifth are expected to play.
		Assert.Equal(2, Asked(Hints));
		Assert.Equal(1, PlayerPrefs.GetInt("sHintsStage1", 0));
	}

	[Fact]
	public void LevelHintStopsWhatPlaysAndISeeWhatYouSeeFallsBackToTheFirstClip()
	{
		LoadSceneOffTheGameCanvas();
		MainUI.mLastStageName = "Stage2";
		HintSounds.SP.PlaySound(ISeeWhatYouSee);
		Assert.Equal("VOX_Dexter_HarryMorgan_iSee_Stage2", Voice.clip.name);
		HintSounds.SP.PlayHintOfALevel("Stage1");
		// The level's hint plays at once over the clip that was playing, yet the last stage name
		// stays Stage2.
		Assert.Equal((cHintStage1, true, "Stage2"), (Voice.clip.name, Voice.isPlaying, MainUI.mLastStageName));

		Run(1);
		MainUI.mLastStageName = "Stage3";
		HintSounds.SP.PlaySound(ISeeWhatYouSee);
		Assert.Equal("VOX_Dexter_HarryMorgan_iSee_Stage1", Voice.clip.name);
	}

	[Fact]
	public void StageEndCountsTheLossesAndPicksTheWinVoiceByThem()
	{
		LoadSceneOffTheGameCanvas();
		// Each pair gives the losses and the lowest win clip expected after them: two losses pick
		// WinCondition_10 to _18. The win that ends a round clears the count, so each round counts
		// its losses afresh.
		foreach ((int aLosses, int aFirstClip) in new[] { (0, 0), (2, 10), (3, 20) })
		{
			for (int aLoss = 0; aLoss < aLosses; aLoss++)
			{
				Game.mGame.FinishStage(false);
			}
			Assert.Equal(aLosses, PlayerPrefs.GetInt("sAttemptsStage1", 0));
			HintSounds.SP.LevelLoad();
			Game.mGame.FinishStage(true);
			Assert.InRange(int.Parse(Voice.clip.name.Substring("WinCondition_".Length)), aFirstClip, aFirstClip + 8);
			Assert.Equal(0, PlayerPrefs.GetInt("sAttemptsStage1", 0));
			Run(1);
		}
	}

	[Fact]
	public void EventCommentsSpeakOnTheirTurn()
	{
		LoadSceneOffTheGameCanvas();
		HintSounds.SP.PlaySound(ThirdFinger);
		Assert.Equal(0, Asked(ThirdFinger));
		HintSounds.SP.LevelLoad();
		HintSounds.SP.PlaySound(ThirdFinger);
		Assert.Equal(1, Asked(ThirdFinger));
		foreach (HintSounds.HintType aType in new[] { DropThemAll, FiveTries })
		{
			for (int aAsk = 0; aAsk < 5; aAsk++)
			{
				Run(1);
				HintSounds.SP.PlaySound(aType);
			}
		}
		// Five asks a second apart: DropThemAll is expected to speak twice, FiveTries once.
		Assert.Equal((2, 1), (Asked(DropThemAll), Asked(FiveTries)));
	}

	[Fact]
	public void VoiceQueueWaitsDropsAndGivesWayToALevelHint()
	{
		LoadSceneOffTheGameCanvas();
		HintSounds.SP.SetVolume(1);
		HintSounds.SP.PlaySound(FinalButton);
		HintSounds.SP.PlaySound(Prologue);
		HintSounds.SP.PlaySound(Hints);
		Run(1.4f);
		Assert.Equal("FinalButton_00", Voice.clip.name);
		Run(0.2f);
		Assert.Equal(cHintStage1, Voice.clip.name);
		// At 42 frames FinalButton still plays; at 48 the hint has replaced it, and the queued
		// Prologue was dropped.
		Assert.Equal(0, Asked(Prologue));

		Run(1);
		// With the stage's hint count back at 0, the next Hints ask is expected to play, as the
		// first ask did.
		PlayerPrefs.SetInt("sHintsStage1", 0);
		HintSounds.SP.PlaySound(FinalButton);
		HintSounds.SP.StopAllSounds();
		HintSounds.SP.PlaySound(Prologue);
		HintSounds.SP.PlaySound(Hints);
		Run(3);
		Assert.Equal((1, cHintStage1), (Asked(Prologue), Voice.clip.name));
	}

	[Fact]
	public void VoiceFadesOutOnStopAndTwiceAsFastWhenTheGameEndsWhileItPlays()
	{
		LoadSceneOffTheGameCanvas();
		HintSounds.SP.SetVolume(0.5f);
		HintSounds.SP.GameEnded();
		Run(0.2f);
		Assert.Equal(0.5f, Voice.volume);

		HintSounds.SP.PlaySound(FinalButton);
		HintSounds.SP.StopAllSounds();
		Run(0.2f);
		Assert.InRange(Voice.volume, 0.35f, 0.42f);
		HintSounds.SP.GameEnded();
		Run(0.2f);
		// Each step is six frames; after GameEnded the volume falls faster, and six frames later
		// it is 0 and the voice has stopped.
		Assert.InRange(Voice.volume, 0.1f, 0.2f);
		Run(0.2f);
		Assert.Equal((0f, false), (Voice.volume, Voice.isPlaying));
	}
}
