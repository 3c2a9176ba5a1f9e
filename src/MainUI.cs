using UnityEngine;

public class MainUI : MonoBehaviour 
{
	public static MainUI SP;

	// The stage loaded last: the hint voices find a level's clips by it.
	public static string mLastStageName;
	// The stage reported last: the hint and attempt counts are kept under it.
	public static string mAnalyticsLastStageName;

	public GameObject canvasGame;

	private AudioSource mMusic;

	private void Awake()
	{
		SP = this;
		mMusic = gameObject.GetComponent<AudioSource>();
	}

	public void SwitchMusic(MusicTypes aType)
	{
		if (mMusic.isPlaying && mMusic.clip.name == aType.ToString())
		{
			return;
		}
		mMusic.clip = Resources.Load<AudioClip>("Music/" + aType);
		mMusic.loop = true;
		mMusic.Play();
	}
}
