/*
 * Drives the play-scene HUD from shared flags in ECDGlobalVariables. Each frame, Update shows the
 * bullet count and dims the fire button when it is empty. On game over or level complete, it also
 * hides the six GuiHidden controls, mutes audio, freezes time and shows the result panel. Button
 * handlers toggle pause, toggle the siren and load other scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class inputManagerScript : MonoBehaviour {

	public AudioSource Horn_Sound;
	public Image Image_Fire;
	public Text Text_Bullets;
	public Image Image_LevelFaild;
	public Image Image_LevelComplete;
	public Image Image_Pause;

	/// <summary>
	/// The loops index elements 0 through 5, so this array needs at least six entries.
	/// </summary>
	public GameObject[] GuiHidden;
	public GameObject SirenImage;
	public GameObject LoadingBar;

	bool reportEnd=true;
	void Start()
	{
		reportEnd =false;

		Time.timeScale = 1;
		AudioListener.volume = ECDGlobalVariables.Sound;
		Image_LevelFaild.gameObject.SetActive (false);
		Image_Pause.gameObject.SetActive (false);
		Image_LevelComplete.gameObject.SetActive (false);

		LoadingBar.SetActive (false);
		ECDGlobalVariables.isGameover=false;

	}
	void Update () {
		Text_Bullets.text = ECDGlobalVariables.User_Bullets.ToString ();
		// At zero or fewer bullets the fire image fades to 0.1 alpha over one second; the true
		// argument ignores timeScale, so the fade still runs while time is frozen.
		if (ECDGlobalVariables.User_Bullets <= 0) {
			Image_Fire.CrossFadeAlpha (0.1f, 1,true);
		}
		else if(ECDGlobalVariables.isPause==false && ECDGlobalVariables.isGameover==false)
		{
			
			Image_Fire.CrossFadeAlpha (1f, 1,true);
		}
		// This runs every frame while the flag stays set, so the freeze and the hidden controls
		// are reapplied each frame.
		if(ECDGlobalVariables.isGameover==true)
		{
			for(int i=0;i<6;i++)
			{
				
				GuiHidden [i].gameObject.SetActive (false);
			}
			AudioListener.volume=0;
			Time.timeScale=0;
			Image_LevelFaild.gameObject.SetActive(true);
			if(reportEnd){print ("GameOver"); reportEnd =false;} 
		}
		if(ECDGlobalVariables.isLevelComplate==true)
		{
			for(int i=0;i<6;i++)
			{

				GuiHidden[i].gameObject.SetActive (false);
			}
			AudioListener.volume=0;
			Time.timeScale=0;
			Image_LevelComplete.gameObject.SetActive(true);
			if (reportEnd) {
				reportEnd = false;
			}
		}

		if(Input.GetKeyUp(KeyCode.Escape) && !ECDGlobalVariables.isGameover)
		{
			OnPauseButtonClick ();
		}
	}
	public void OnTouchStartHorn()
	{
		// Each touch start flips the siren on or off, while OnTouchEndHorn always turns it off.
		if (!ECDGlobalVariables.Siren) {
			ECDGlobalVariables.Siren = true;
			SirenImage.SetActive (true);
			Horn_Sound.Play ();
		} else {
			SirenImage.SetActive (false);
			ECDGlobalVariables.Siren =false;
			Horn_Sound.Stop ();
		}
	}
	public void OnTouchEndHorn()
	{
		ECDGlobalVariables.Siren = false;
		SirenImage.SetActive (false);

		Horn_Sound.Stop ();

	}
	public void OnPauseButtonClick()
	{
		// A timeScale of 0 is read as paused, whatever set it to 0.
		if (Time.timeScale == 0) {
			ECDGlobalVariables.isPause = false;
			AudioListener.volume = ECDGlobalVariables.Sound;
			Time.timeScale = 1;

			Image_Pause.gameObject.SetActive (false);

			for (int i = 0; i < 6; i++) {
				GuiHidden [i].gameObject.SetActive (true);
			}
			// Outside time-trial mode the fourth control, index 3, stays hidden after resuming.
			if (ECDGlobalVariables.TimeTrialMood != true)
				GuiHidden [3].gameObject.SetActive (false);
		} else {
			ECDGlobalVariables.isPause = true;
			AudioListener.volume =0;
			Image_Pause.gameObject.SetActive (true);
			for (int i = 0; i < 6; i++) {
				GuiHidden [i].gameObject.SetActive (false);
			}
			Time.timeScale = 0;
			print ("Pause");
		}
	}

	public void OnRetryButtonClick()
	{
		Time.timeScale = 1; 
		Application.LoadLevel ("CCPPlayScene1");
	}
	public void OnMenuButtonClick()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("ModeSelection");
	}
	public void OnNextLevelButtonClick()
	{
		// Time trial wins when both mode flags are set; with neither flag set, nothing loads.
		if (ECDGlobalVariables.TimeTrialMood) {
			
			Application.LoadLevel ("TimeTrial");
		}
		 else if (ECDGlobalVariables.ObjectiveMood) {
			Application.LoadLevel ("ObjectiveMode");
		}
	}

	void adcall()
	{
		print ("adcall ftn");
	}




}
