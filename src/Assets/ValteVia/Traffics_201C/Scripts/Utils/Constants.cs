/// <summary>
/// Shared settings: the current mode (NORMALMODE by default), a two-row table of per-level times
/// for four levels, seat-belt messages and the belt XP award.
/// </summary>
public class Constants
{
	public enum GAME_MODE
	{
		EASYMODE,
		NORMALMODE,
		HARDMODE,
		REALISTIC_MODE,
		FUNMODE
	}

	public static GAME_MODE GameMode = GAME_MODE.NORMALMODE;

	public static float[,] timePerLevel =
	{
		{ 90, 100, 110, 120 },
		{ 100, 110, 120, 130 }
	};

	public const string msgBeltError = "Fasten your seat belt!";
	public const string msgBeltCor = "Seat belt fastened.";
	public const int beltXP = 10;
	public const string xp = " XP";
}
