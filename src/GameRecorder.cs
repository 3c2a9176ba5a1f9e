public class GameRecorder 
{
	// True while a recorded game plays back.
	public bool mPlayBack;

	public bool IsPlayBack()
	{
		return mPlayBack;
	}
}
