public class WWWConnection 
{
	// The day's special challenge, as the game's server sent it.
	public string mDailyChallenge;

	public void RemoveDailyChallenge()
	{
		mDailyChallenge = null;
	}
}
