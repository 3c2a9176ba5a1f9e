/// <summary>
/// The music MainUI can switch to; each name is also the clip's file name under Music.
/// </summary>
public enum MusicTypes 
{
	MainScreenMusic
}
