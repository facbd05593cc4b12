/// <summary>
/// Static settings shared by all the code: Level.Build writes accelerometerFactor and currentLevel,
/// and LevelSpawning reads currentLevel as a level number counted from 1.
/// </summary>
public class UserPrefs
{
	public static bool qualitySet = false;
	public static int qualityLevel = 3;
	public static int currentEpisode = 1;
	public static int currentLevel = 1;
	public static int[] unlockLevelsArrays = { 1, 1 };
	public static bool isTutorialShown = false;
	public static bool FirstTime = true;
	public static bool Record = false;
	public static bool RecordUsed = false;
	public static bool ShowReverseError = false;
	public static bool NoVideo = false;
	public static int accelerometerFactor = 2;
}
