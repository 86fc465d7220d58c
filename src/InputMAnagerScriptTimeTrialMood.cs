/*
 * Runs the time-trial level-select screen. On start it shows a lock button for each of levels 2–4
 * unless that level's PlayerPrefs key ("TML2" to "TML4") holds 1, hides the objective panel, and
 * clears every mode and level flag in ECDGlobalVariables. A level button sets TimeTrialMood plus
 * just that level's flag, then shows the panel with an objective naming the stored player. OK
 * starts an async load of "CCPPlayScene1", and Update writes its progress as a percentage each
 * frame. Back loads "ModeSelection" synchronously. A level button has to set the flags before OK
 * begins the load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class InputMAnagerScriptTimeTrialMood : MonoBehaviour {

	public RectTransform Bg;
	public AudioSource ClickSound;
	public Image ImageMsg;
	public Text Objectivemsg;
	
	public Button Lock2,Lock3,Lock4;
	public Button back_Button;
	
	public Text Text_Loading;
	
	
	
	/// <summary>
	/// Holds the load started by OnOkButtonClick; Update resets it to null once isDone is true,
	/// which stops the progress updates.
	/// </summary>
	private AsyncOperation OP = null;
	
	private void Start () {
		AudioListener.volume = ECDGlobalVariables.Sound;
		
		back_Button.gameObject.SetActive (true);

		// A missing key reads as 0, so a level stays locked until its key is stored as exactly 1;
		// any other value also leaves the lock button showing.
		if (PlayerPrefs.GetInt ("TML2", 0) == 1) {
			Lock2.gameObject.SetActive(false);
		}
		else {
			Lock2.gameObject.SetActive(true);
		}
		if (PlayerPrefs.GetInt ("TML3", 0) == 1) {
			Lock3.gameObject.SetActive(false);
		}
		else {
			Lock3.gameObject.SetActive(true);
		}
		if (PlayerPrefs.GetInt ("TML4", 0) == 1) {
			Lock4.gameObject.SetActive(false);
		}
		else{
			Lock4.gameObject.SetActive(true);
		}
		ImageMsg.gameObject.SetActive (false);
		
		// Clearing every flag here keeps a mode or level picked on an earlier screen from carrying
		// into this one.
		ECDGlobalVariables.ObjectiveMood = false;
		ECDGlobalVariables.ObjectiveMoodLevel1 = false;
		ECDGlobalVariables.ObjectiveMoodLevel2 = false;
		ECDGlobalVariables.ObjectiveMoodLevel3 = false;
		ECDGlobalVariables.ObjectiveMoodLevel4 = false;
		ECDGlobalVariables.TimeTrialMood = false;
		ECDGlobalVariables.TimeTrialMoodLevel1 = false;
		ECDGlobalVariables.TimeTrialMoodLevel2 = false;
		ECDGlobalVariables.TimeTrialMoodLevel3 = false;
		ECDGlobalVariables.TimeTrialMoodLevel4 = false;
		ECDGlobalVariables.EndLessMode = false;
		
	}
	
	private void Update ()
	{
		
		// The turn is 0.3 degrees per frame rather than per second, so the spin speed follows the
		// frame rate.
		Bg.Rotate (0, 0, 0.3f);
		
		if (OP != null) {
			if (OP.isDone) {
				OP = null;
			}
			else {
				// The progress fraction is scaled and floored, so 0.456 becomes 45 and shows as
				// "45 %".
				Text_Loading.text = Mathf.FloorToInt (OP.progress * 100) + " %";
			}
		}		
	}
	
	public void OnLevel1ButtonClick ()
	{
		ClickSound.Play ();
		// Each level button sets its own level flag true and the other three false, so only one
		// level is selected at a time; the messages ask for 3, 5, 8 and 10 hits.
		ECDGlobalVariables.TimeTrialMood = true;
		ECDGlobalVariables.TimeTrialMoodLevel1 = true;
		ECDGlobalVariables.TimeTrialMoodLevel2 = false;
		ECDGlobalVariables.TimeTrialMoodLevel3 = false;
		ECDGlobalVariables.TimeTrialMoodLevel4 = false;
		ImageMsg.gameObject.SetActive(true);
		Objectivemsg.text="Hi! "+PlayerPrefs.GetString("PlayerName")+", You have to Destroy enemy. Vehicle is not Strong enough, You just have to hit it with 3 bullets";
		// Back stays hidden while the objective panel is up; only Start in this class makes it
		// visible again.
		back_Button.gameObject.SetActive (false);

	}
	
	public void OnLevel2ButtonClick ()
	{
		ClickSound.Play ();
		ECDGlobalVariables.TimeTrialMood = true;
		ECDGlobalVariables.TimeTrialMoodLevel1 = false;
		ECDGlobalVariables.TimeTrialMoodLevel2 = true;
		ECDGlobalVariables.TimeTrialMoodLevel3 = false;
		ECDGlobalVariables.TimeTrialMoodLevel4 = false;
		ImageMsg.gameObject.SetActive(true);
		Objectivemsg.text="Hi! "+PlayerPrefs.GetString("PlayerName")+", You have to Destroy enemy. Vehicle is not Strong enough, You just have to hit it with 5 bullets";
		back_Button.gameObject.SetActive (false);

	}
	
	public void OnLevel3ButtonClick ()
	{
		ClickSound.Play ();
		ECDGlobalVariables.TimeTrialMood = true;
		ECDGlobalVariables.TimeTrialMoodLevel1 = false;
		ECDGlobalVariables.TimeTrialMoodLevel2 = false;
		ECDGlobalVariables.TimeTrialMoodLevel3 = true;
		ECDGlobalVariables.TimeTrialMoodLevel4 = false;
		ImageMsg.gameObject.SetActive(true);
		Objectivemsg.text="Hi! "+PlayerPrefs.GetString("PlayerName")+", You have to Destroy enemy. Vehicle is not Strong enough, You just have to hit it with 8 bullets";
		back_Button.gameObject.SetActive (false);

	}
	
	public void OnLevel4ButtonClick ()
	{
		
		ClickSound.Play ();
		ECDGlobalVariables.TimeTrialMood = true;
		ECDGlobalVariables.TimeTrialMoodLevel1 = false;
		ECDGlobalVariables.TimeTrialMoodLevel2 = false;
		ECDGlobalVariables.TimeTrialMoodLevel3 = false;
		ECDGlobalVariables.TimeTrialMoodLevel4 = true;
		ImageMsg.gameObject.SetActive(true);
		Objectivemsg.text="Hi! "+PlayerPrefs.GetString("PlayerName")+", You have to Destroy enemy. Vehicle is not Strong enough, You just have to hit it with 10 bullets";
		back_Button.gameObject.SetActive (false);

	}
	public void OnBackButtonClick ()
	{
		ImageMsg.gameObject.SetActive (false);

		ClickSound.Play ();
		
		// This load is synchronous and does not touch OP, so no percentage is shown for it.
		Application.LoadLevel ("ModeSelection");
	}
	
	public void OnOkButtonClick ()
	{
		
		ClickSound.Play ();
		
		// Storing the operation is what lets Update report its progress in Text_Loading.
		OP = Application.LoadLevelAsync ("CCPPlayScene1");
	}
}
