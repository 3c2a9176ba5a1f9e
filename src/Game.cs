using UnityEngine;

public class Game : MonoBehaviour 
{
	public static Game mGame;

	public GameObject mUICamera;
	public App theApp = new App();
	public GameRecorder mGameRecorder = new GameRecorder();
	public WWWConnection mWWWConnection = new WWWConnection();

	public event System.Action<bool> StageFinished;

	private void Awake()
	{
		mGame = this;
		IAPManager.Init();
	}

	// Called by the stage logic when a stage is solved or lost.
	public void FinishStage(bool aSolved)
	{
		if (StageFinished != null)
		{
			StageFinished(aSolved);
		}
	}
}
