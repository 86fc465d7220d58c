/// <summary>
/// State shared by every scene: the mode and level picked, the sound setting, and the play
/// scene's bullets, siren, pause, game over and level complete.
/// </summary>
public class ECDGlobalVariables
{
	public static bool ObjectiveMood;
	public static bool ObjectiveMoodLevel1;
	public static bool ObjectiveMoodLevel2;
	public static bool ObjectiveMoodLevel3;
	public static bool ObjectiveMoodLevel4;

	public static bool TimeTrialMood;
	public static bool TimeTrialMoodLevel1;
	public static bool TimeTrialMoodLevel2;
	public static bool TimeTrialMoodLevel3;
	public static bool TimeTrialMoodLevel4;

	public static bool EndLessMode;

	public static bool isGameover;
	public static bool isPause;
	public static bool isLevelComplate;
	public static bool Siren;

	// 1 while sound is on, 0 once the player turns it off; saved as "Volume".
	public static int Sound = 1;
	public static int User_Bullets;
}
