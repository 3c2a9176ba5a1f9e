/*
 * Plays voice hint clips by category, loading them from Resources folders named after each
 * HintType and tracking one chosen clip index per category. LevelLoad picks and preloads clips for
 * the coming stage. PlaySound applies per-category counters and timers, then hands the clip to
 * SoundPlayer, which queues it through the WaitingSound coroutine behind any voice already
 * playing. When a clip finishes, SoundEnd clears that category's choice, the pending priority and
 * the idle timers. Update fires timed idle comments while the game canvas is up, and attempt and
 * hint counters persist per stage in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintSounds : MonoBehaviour 
{
	[System.Serializable]
	public class VoicePairs
	{
		public string name;
		public string sound;
	}

	public enum HintType
	{
		VictimStories,
		Hints,
		ISeeWhatYouSee,
		FinalButton,
		ThirdFinger,
		DropThemAll,
		FiveTries,
		ReplayComment,
		WinCondition,
		Prologue,
        Epilogue
    }

    public VoicePairs[] hintPairs;

	/// <summary>
	/// Awake sets this to the latest instance, and other code reaches the player through it.
	/// </summary>
	public static HintSounds SP;

	private float volume;
	/// <summary>
	/// Priority of the clip queued or playing, where -1 means none; SoundPlayer accepts only a
	/// strictly higher priority.
	/// </summary>
	private int nextSoundPriority = -1;

	/// <summary>
	/// Indexed first by HintType value, then by clip, and each inner array holds what
	/// Resources.LoadAll found for that type's folder.
	/// </summary>
	private AudioClip[][] sounds;
	/// <summary>
	/// For each HintType, the index into sounds of the chosen clip, or -1 when none is chosen.
	/// </summary>
	private int[] preloadedSound;
	private string hintsPrefix = "VOX_Dexter_HarryMorgan_Hint_";
	/// <summary>
	/// Its length is cut from the front of each ISeeWhatYouSee clip name before the name is
	/// compared with the stage name.
	/// </summary>
	private string iSeeWhatYouSeePrefix = "VOX_Dexter_HarryMorgan_iSee_";
	private AudioSource source;
	/// <summary>
	/// These handles to running coroutines let a coroutine be stopped before a new one replaces it.
	/// </summary>
	private IEnumerator waitingSound;
    private IEnumerator soundEnd;
    private IEnumerator fadeOut;

    /// <summary>
    /// Seconds of idle play, counted up in Update and compared with a random limit; reset when any
    /// clip finishes.
    /// </summary>
    private float victimStoriesCountDown;
    private float victimStoriesCountDownLimit;

    private int dropThemAllCount;
    private int fiveTriesCount;

    private float replayCommentCountDown;
    private float replayCommentCountDownLimit;

	private void Awake()
	{
		SP = this;

        source = gameObject.GetComponent<AudioSource>();
        // Sized by the count of HintType values, so the enum order defines every index used here.
        sounds = new AudioClip[System.Enum.GetValues(typeof(HintType)).Length][];
        preloadedSound = new int[System.Enum.GetValues(typeof(HintType)).Length];

        for (int i = 0; i < sounds.GetLength(0); i++)
        {
            preloadedSound[i] = -1;
            // Each type loads all clips under Hints/ plus its enum name, for example
            // Hints/WinCondition.
            sounds[i] = Resources.LoadAll<AudioClip>("Hints/" + System.Enum.GetName(typeof(HintType), i));
        }
    }

    private void Start()
    {
        Game.mGame.StageFinished += OnStageDone;

        // The first idle comment comes after a random 6 to 15 seconds; LevelLoad and PlaySound set
        // later limits.
        victimStoriesCountDownLimit = Random.Range(6f, 15f);
        replayCommentCountDownLimit = Random.Range(3f, 10f);
    }

    void OnApplicationPause(bool aPause)
	{
		if (!aPause)
		{

		}
	}

    private void Update()
    {
        // Timers advance only while the game canvas is shown, the game is not over and no voice
        // plays, so a playing clip pauses the count.
        if (MainUI.SP.canvasGame.activeSelf && !Game.mGame.theApp.mGameOver && !source.isPlaying)
        {
            if (!Game.mGame.mGameRecorder.IsPlayBack())
            {
                victimStoriesCountDown += Time.deltaTime;
                if (victimStoriesCountDown > victimStoriesCountDownLimit)
                {
                    PlaySound(HintType.VictimStories);
                }
            }
            else
            {
                replayCommentCountDown += Time.deltaTime;

                if (replayCommentCountDown > replayCommentCountDownLimit)
                {
                    PlaySound(HintType.ReplayComment);
                }
            }
        }
       
    }

    public void GameEnded()
    {
        if (source.isPlaying)
        {
            if (fadeOut != null) StopCoroutine(fadeOut);
            // Fades at double speed, so a clip at the set volume goes silent in about half a
            // second.
            fadeOut = FadeOut(2f);
            StartCoroutine(fadeOut);
        }
    }

    private void OnStageDone(bool solved)
    {
        dropThemAllCount = 0;
        StartWinCondition(solved);
    }

    public void LevelLoad()
    {
        // Counters reset only when the stage differs from the one last recorded for analytics, so
        // retrying the same stage keeps the five-tries count.
        if (MainUI.mAnalyticsLastStageName != MainUI.mLastStageName)
        {
            fiveTriesCount = 0;
            victimStoriesCountDownLimit = Random.Range(8f, 20f);
        }
        
        PreloadSound(HintType.WinCondition);
        PreloadSound(HintType.ThirdFinger);
        PreloadSound(HintType.ISeeWhatYouSee);
        PreloadSound(HintType.FinalButton);
        PreloadSound(HintType.DropThemAll);
        // Only the idle category that Update will actually use is preloaded.
        if (Game.mGame.mGameRecorder.IsPlayBack())
        {
            PreloadSound(HintType.ReplayComment);
        }
        else
        {
            PreloadSound(HintType.VictimStories);
            
        }

        // FiveTries is preloaded only once its count has already reached 5.
        if (fiveTriesCount > 4)
        {
            PreloadSound(HintType.FiveTries);
        }

    }

    private void PreloadSound(HintType type)
    {
        int typeNdx = (int)type;
        int ndx;

        // Win clips are grouped by stored failed attempts. None uses indexes 0 to 8, one or two
        // use 10 to 18, and three or more use 20 to 28, because the integer Random.Range excludes
        // 9; two attempts gives 10 plus 0 to 8.
        if (type == HintType.WinCondition)
        {
            int aAttempts = PlayerPrefs.GetInt("sAttempts" + MainUI.mLastStageName, 0);
            if (aAttempts == 0)
            {
                aAttempts = 0;
            }
            else if (aAttempts < 3)
            {
                aAttempts = 10; 
            }
            else
            {
                aAttempts = 20;                
            }
                
            ndx = aAttempts + UnityEngine.Random.Range(0, 9);
        }
        else if (IsRandomSound(type))
        {
            // Every type except Hints and ISeeWhatYouSee picks any of its clips at random.
            ndx = UnityEngine.Random.Range(0, sounds[typeNdx].Length);
        }
        else
        {
            // Hints and ISeeWhatYouSee take the clip tied to the current stage. Only Hints can get
            // -1 here, and then the choice is cleared and nothing is loaded.
            ndx = GetSoundOfLevel(type);
            if (ndx == -1)
            {
                preloadedSound[typeNdx] = ndx;
                return;
            }
        }

		// The previously chosen clip's data is released only when a different clip replaces it, so
		// picking the same clip again skips an unload and reload.
		if (preloadedSound[typeNdx] != -1 && sounds[typeNdx][ndx] != sounds[typeNdx][preloadedSound[typeNdx]])
		{
			sounds[typeNdx][preloadedSound[typeNdx]].UnloadAudioData();
		}

		preloadedSound[typeNdx] = ndx;
		sounds[typeNdx][preloadedSound[typeNdx]].LoadAudioData();
	}

	private AudioClip GetPreloadSound(HintType type)
	{
		int typeNdx = (int)type;
		// Picks a clip on demand if none was preloaded, and can still return null when Hints finds
		// no clip for the stage.
		if (preloadedSound[typeNdx] == -1)
		{
			PreloadSound(type);
		}

		if (preloadedSound[typeNdx] != -1)
		{
			return sounds[typeNdx][preloadedSound[typeNdx]];
		}

		return null;
	}
		
	private bool IsRandomSound(HintType type)
	{
		if (type == HintType.ISeeWhatYouSee || type == HintType.Hints)
		{
			return false;
		}
		return true;
	}

	public void SetVolume(float aVolume)
	{
		volume = aVolume;
		source.volume = aVolume;
	}

	public void PlaySound(HintType type)
	{
		// Every type gets priority 0 except a first hint, which gets 1 and so can displace a
		// queued priority-0 clip.
		int priority = 0;
		AudioClip s = null;
		switch (type)
		{
            case HintType.VictimStories:
                
                victimStoriesCountDown = 0;
                // After one victim story, the next waits 340 to 1000 seconds of idle time.
                victimStoriesCountDownLimit = Random.Range(340f, 1000f);
                s = GetPreloadSound(type);
                
                break;
			case HintType.Hints:
				// The per-stage counter cycles 0, 1, 2, 3 and back to 0, so a hint voice plays on
				// the first request and then once every four calls.
				int hintCounter = PlayerPrefs.GetInt("sHints" + MainUI.mAnalyticsLastStageName, 0);
				if (hintCounter == 0)
				{
					s = GetPreloadSound(type);
					priority = 1;
					hintCounter++;
				}
				else
				{
					if (hintCounter > 2)
					{
						hintCounter = 0;
					}
					else
					{
						hintCounter++;
					}
				}
				PlayerPrefs.SetInt("sHints" + MainUI.mAnalyticsLastStageName, hintCounter);
				break;
			case HintType.ThirdFinger:
				// Never picks a clip on demand; after one plays, SoundEnd clears the index, so
				// another waits for the next LevelLoad.
				if (preloadedSound[(int)type] != -1)
				{
					s = GetPreloadSound(type);
				}
				break;
			case HintType.DropThemAll:
				// Plays on every second call: the count goes 1, then 2, which plays and resets it
				// to 0.
				dropThemAllCount++;
				if (dropThemAllCount > 1)
				{
					dropThemAllCount = 0;
					s = GetPreloadSound(type);
				}
				break;
			case HintType.FiveTries:
				// Plays on the fifth call and then restarts the count.
				fiveTriesCount++;
				if (fiveTriesCount > 4)
				{
					fiveTriesCount = 0;
					s = GetPreloadSound(type);
				}
				break;
			case HintType.ReplayComment:
                replayCommentCountDown = 0;
                replayCommentCountDownLimit = Random.Range(6f, 20f);
				s = GetPreloadSound(type);
				break;
			case HintType.WinCondition:
				// A clip preloaded in LevelLoad was already chosen from the count as it stood
				// before this reset.
				PlayerPrefs.SetInt("sAttempts" + MainUI.mAnalyticsLastStageName, 0);
				s = GetPreloadSound(type);
				break;
			default:
				s = GetPreloadSound(type);
				break;
		}

		if (s != null)
		{
			SoundPlayer(s, priority, type);
		}
	}

	public void StartWinCondition(bool solved)
	{
		if (solved)
		{
			PlaySound(HintType.WinCondition);
		}
		else
		{
			// A failed stage adds one to the stored attempt count, which later steers the win clip
			// group in PreloadSound.
			int attempts = PlayerPrefs.GetInt("sAttempts" + MainUI.mAnalyticsLastStageName, 0);
			attempts++;
			PlayerPrefs.SetInt("sAttempts" + MainUI.mAnalyticsLastStageName, attempts);
		}
	}

	public void PlayHintOfALevel(string lvlName)
	{
		// Cancels any queued clip, any pending fade and the current voice, so the level's hint
		// starts fresh.
		if (waitingSound != null)
		{
			StopCoroutine(waitingSound);
		}
		nextSoundPriority = -1;

        if (fadeOut != null) StopCoroutine(fadeOut);

		source.Stop();

		string previousStageName = MainUI.mLastStageName; 
		// GetSoundOfLevel reads MainUI.mLastStageName, so the given name is swapped in for the
		// lookup and restored afterwards.
		MainUI.mLastStageName = lvlName;

		PreloadSound(HintType.Hints);
		Debug.Log(preloadedSound[(int)HintType.Hints]);
		if (preloadedSound[(int)HintType.Hints] != -1)
		{
			// The priority passed is the Hints enum value, 1, and it is accepted because
			// nextSoundPriority was just reset to -1.
			SoundPlayer(sounds[(int)HintType.Hints][preloadedSound[(int)HintType.Hints]], (int)HintType.Hints, HintType.Hints);
		}

		MainUI.mLastStageName = previousStageName;
	}

	public void SoundPlayer(AudioClip clip, int priority, HintType type)
	{
		// Two priority-0 requests in a row drop the second, because nextSoundPriority stays at 0
		// until SoundEnd resets it.
		if (clip != null && priority > nextSoundPriority)
		{
			Debug.Log("Play Hint Type: " + type + "  Sound Name: " + clip.name);
			if (waitingSound != null)
			{
				StopCoroutine(waitingSound);
			}

            if (fadeOut != null) StopCoroutine(fadeOut);

            nextSoundPriority = priority;
			// Replaces any waiting clip, while a clip already playing continues and the new one
			// waits for it.
			waitingSound = WaitingSound(clip, priority, type);
			StartCoroutine(waitingSound);
		}
	}

	IEnumerator WaitingSound(AudioClip clip, int priority, HintType type)
	{
		float delayBetweenSounds = 0;
		// Waiting to finish the other voices
		while (source.isPlaying)
		{
			// If another voice was playing, a one-second gap follows it before the new clip
			// starts.
			delayBetweenSounds = 1;
			yield return null;
		}
		
		// Clips not marked to preload get their data loaded just before playback.
		if (!clip.preloadAudioData && clip.loadState != AudioDataLoadState.Loaded)
		{
			clip.LoadAudioData();
		}

		while (delayBetweenSounds > 0)
		{
			delayBetweenSounds -= Time.deltaTime;
			yield return null;
		}
		
		source.clip = clip;
        // Restores the set volume, which a fade may have lowered.
        source.volume = volume;
        source.Play();

		soundEnd = SoundEnd(clip, type);
		StartCoroutine(soundEnd);
	}

	IEnumerator SoundEnd(AudioClip clip, HintType type)
	{
		while (source.isPlaying)
		{
			yield return null;
		}

		// Clearing the index makes the next request of this type choose a clip again.
		preloadedSound[(int)type] = -1;
        nextSoundPriority = -1;

        victimStoriesCountDown = 0;
        replayCommentCountDown = 0;

        // Data is released only for clips not marked to preload.
        if (!clip.preloadAudioData)
		{
			clip.UnloadAudioData();
		}
	}

	public void StopAllSounds()
	{
		if (waitingSound != null)
		{
			StopCoroutine(waitingSound);
		}
		nextSoundPriority = -1;

        if (fadeOut != null) StopCoroutine(fadeOut);

        // At the default speed of 1, a clip at the set volume reaches silence in about one second.
        fadeOut = FadeOut();
        StartCoroutine(fadeOut);
    }

    IEnumerator FadeOut(float speed = 1f)
    {
        while (source.volume > 0)
        {
            // The step scales with the set volume, so fade time depends only on speed.
            source.volume -= Time.deltaTime * volume * speed;
            yield return null;
        }

        source.Stop();
    }
	
	/// <summary>
	/// Draws a random index not yet in list, records it and clears list once every index has been
	/// used. With 3 clips, three calls return three different indexes before any can repeat.
	/// </summary>
	private int NoSameRandomInt(ref List<int> list, ref AudioClip[] clips)
	{
		int rnd;
		do
		{
			rnd = Random.Range(0, clips.Length);
		}
		while ( list.Contains(rnd) );

		list.Add(rnd);
		if (list.Count >= clips.Length)
		{
			list.Clear();
		}
		return rnd;
	}

	private int GetSoundOfLevel(HintType type)
	{
		string levelName = MainUI.mLastStageName;
		int ndx = (int)type;
		int prefixLength = 0;
		// A clip matches when its name, after the prefix, equals the stage name; with no match
		// this falls back to index 0.
		if (type == HintType.ISeeWhatYouSee)
		{
			prefixLength = iSeeWhatYouSeePrefix.Length;
			for (int i = 0; i < sounds[ndx].Length; i++)
			{
				if (sounds[ndx][i].name.Substring(prefixLength) == levelName)
				{
					return i;
				}
			}
		}
		else if (type == HintType.Hints)
		{
			// The inspector-set hintPairs table maps the stage name to a clip name, which is then
			// looked up among the loaded clips; no match gives -1.
			for (int i = 0; i < hintPairs.Length; i++)
			{
				if (hintPairs[i].name == levelName)
				{
					Debug.Log(hintPairs[i].sound);
					for (int j = 0; j < sounds[ndx].Length; j++)
					{
						if (sounds[ndx][j].name == hintPairs[i].sound)
						{
			                return j;
						}
					}
				}
			}
		}

		if (type == HintType.ISeeWhatYouSee)
		{
			return 0;
		}

		return -1;
	}
}
