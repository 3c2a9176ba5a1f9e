/// <summary>
/// Holds whether the game is over; the hint voice tests set it and expect silence while it is true.
/// </summary>
public class App 
{
	public bool mGameOver;
}
