/*
 * Runs the mode-selection screen. Start sets the volume from the "Volume" pref, restores normal
 * time and clears every mode and level flag. Mode buttons start async scene loads, and Update
 * shows their percentage, freezes the falling menu buttons and sends Escape back to "Menu".
 */
using UnityEngine;
using UnityEngine.UI;

public class InputManagerModeSelection : MonoBehaviour
{
	public Button[] MenuButtons;
	
	public Text Text_Progress;
	
	public AudioSource Sound_Click;
	public AudioSource Sound_Drag;
	
	private AsyncOperation op;
	
	private void Start ()
	{
		
		// GetInt gives a whole number and a missing key gives 0, which mutes all audio.
		AudioListener.volume = PlayerPrefs.GetInt ("Volume", 0);
		
		op = null;
		// A time scale of 1 lets physics and animation run normally on this screen, whatever value
		// an earlier scene left behind.
		Time.timeScale = 1f;
		
		ECDGlobalVariables.EndLessMode = false;
		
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
		if (op != null) {
			if (!op.isDone) {
				Text_Progress.text = Mathf.FloorToInt (op.progress * 100) + " %";
			} else {
				op = null;
			}
		}
		// Only button 0's height is checked; once it reaches -310, all three bodies become
		// kinematic and stop moving under gravity.
		if (MenuButtons [0].gameObject.GetComponent<RectTransform> ().localPosition.y <= -310) {
			MenuButtons [0].gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			MenuButtons [1].gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			MenuButtons [2].gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
		}
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Application.LoadLevel ("Menu");
		}
	}
	
	public void OnObjectiveButtonClick ()
	{
		Sound_Click.Play ();
		print ("ELClick");
		op = Application.LoadLevelAsync ("ObjectiveMode");
		print ("1");
	}
	
	public void OnEndlessButtonClick ()
	{ 
		Sound_Click.Play ();  
		// EndLessMode is set before the load begins.
		ECDGlobalVariables.EndLessMode = true;
		op = Application.LoadLevelAsync ("CCPPlayScene1");
		print ("2");
	}
	
	public void OnTimeTrialButtonClick ()
	{
		Sound_Click.Play ();
		print ("ELClick");
		op = Application.LoadLevelAsync ("TimeTrial");
		print ("3");
	}
	
	public void OnBackButtonClick ()
	{
		op = Application.LoadLevelAsync ("Menu");
	}
}
