/*
 * On each enable, switches to main-screen music when MainUI exists and removes the daily
 * challenge.
 */
using UnityEngine;

public class MainMenuEnable : MonoBehaviour 
{
	private void OnEnable()
	{
        if (MainUI.SP != null)
        {
            MainUI.SP.SwitchMusic(MusicTypes.MainScreenMusic);
        }
        
        //Special day stuff off
        Game.mGame.mWWWConnection.RemoveDailyChallenge();
    }

}
