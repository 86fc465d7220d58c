/*
 * Runs the objective level picker. Start shows a lock over each of levels 2 to 4 unless its OML
 * key is 1, and it clears every ECDGlobalVariables mode flag. A level button sets ObjectiveMood
 * plus exactly that level, shows its briefing and hides Back. Ok then loads CCPPlayScene1
 * asynchronously while Update prints the progress, and Escape or Back returns to ModeSelection.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputMAnagerScriptObjectiveMood : MonoBehaviour {
	
	public RectTransform Bg;
	
	public AudioSource ClickSound;
	public Image ImageMsg;
	public Text Objectivemsg;
	public Button Lock2;
	public Button Lock3;
	public Button Lock4;
	public Button back_Button;

	public Text Text_Loading;
	/// <summary>
	/// Pending async scene load; it is null when no load is running and is reset once the load
	/// reports done.
	/// </summary>
	AsyncOperation OP;
	void Start () 
	{
		OP = null;
		// Reapplies the sound level chosen on the menu.
		AudioListener.volume = ECDGlobalVariables.Sound;
		if (PlayerPrefs.GetInt ("OML2") == 1)
		{
			Lock2.gameObject.SetActive(false);
		}
		else
		{
			Lock2.gameObject.SetActive(true);
		}
		
		if (PlayerPrefs.GetInt ("OML3") == 1)
		{
			Lock3.gameObject.SetActive(false);
		}
		else
		{
			Lock3.gameObject.SetActive(true);
		}
		
		if (PlayerPrefs.GetInt ("OML4") == 1)
		{
			Lock4.gameObject.SetActive(false);
		}
		else
		{
			Lock4.gameObject.SetActive(true);
		}

		ImageMsg.gameObject.SetActive (false);
		#region ObjectiveMood and TimeTrial  Flag Initialization
		ECDGlobalVariables.ObjectiveMood=false;
		ECDGlobalVariables.ObjectiveMoodLevel1=false;
		ECDGlobalVariables.ObjectiveMoodLevel2=false;
		ECDGlobalVariables.ObjectiveMoodLevel3=false;
		ECDGlobalVariables.ObjectiveMoodLevel4=false;
		
		ECDGlobalVariables.TimeTrialMood=false;
		ECDGlobalVariables.TimeTrialMoodLevel1=false;
		ECDGlobalVariables.TimeTrialMoodLevel2=false;
		ECDGlobalVariables.TimeTrialMoodLevel3=false;
		ECDGlobalVariables.TimeTrialMoodLevel4=false;
		
		ECDGlobalVariables.EndLessMode=false;
		#endregion

		back_Button.gameObject.SetActive (true);
	}

	void Update () 
	{

		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			Application.LoadLevel ("ModeSelection");
		}

		// Turns a fixed 0.3 degrees per frame, so the spin speed follows the frame rate.
		Bg.Rotate (0, 0, 0.3f);

		if(OP!=null){
			if(OP.isDone){
				OP=null;
			}else{
				// Progress is a 0 to 1 fraction floored to a whole percent, so 0.456 shows as "45
				// %".
				Text_Loading.text=Mathf.FloorToInt(OP.progress*100f)+" %";
			}
		}
	}
		#region Level1-4 Button OnClick Callbacks
		/// <summary>
		/// Levels 1 to 4 differ only in which level flag is true and in the bullet count in the
		/// briefing: 3, 5, 8 and 10.
		/// </summary>
		public void OnLevel1ButtonClick()
		{
			ClickSound.Play ();

			ECDGlobalVariables.ObjectiveMood=true;
			ECDGlobalVariables.ObjectiveMoodLevel1=true;
			ECDGlobalVariables.ObjectiveMoodLevel2=false;
			ECDGlobalVariables.ObjectiveMoodLevel3=false;
			ECDGlobalVariables.ObjectiveMoodLevel4=false;
		ImageMsg.gameObject.SetActive (true);

		// GetString returns an empty string if no name was ever saved, so the greeting then reads
		// "Hi! , ".
		Objectivemsg.text="Hi! "+PlayerPrefs.GetString("PlayerName")+", You have to Destroy enemy. Vehicle is not Strong enough, You just have to hit it with 3 bullets";

		// Back stays hidden while the briefing shows, but Escape still returns to ModeSelection.
		back_Button.gameObject.SetActive (false);
		}
		public void OnLevel2ButtonClick()
		{
			ClickSound.Play ();

			ECDGlobalVariables.ObjectiveMood=true;
			ECDGlobalVariables.ObjectiveMoodLevel1=false;
			ECDGlobalVariables.ObjectiveMoodLevel2=true;
			ECDGlobalVariables.ObjectiveMoodLevel3=false;
			ECDGlobalVariables.ObjectiveMoodLevel4=false;
		ImageMsg.gameObject.SetActive (true);

		Objectivemsg.text="Hi! "+PlayerPrefs.GetString("PlayerName")+", You have to Destroy enemy. Vehicle is not Strong enough, You just have to hit it with 5 bullets";

		back_Button.gameObject.SetActive (false);

		}
		public void OnLevel3ButtonClick()
		{
			ClickSound.Play ();

			ECDGlobalVariables.ObjectiveMood=true;
			ECDGlobalVariables.ObjectiveMoodLevel1=false;
			ECDGlobalVariables.ObjectiveMoodLevel2=false;
			ECDGlobalVariables.ObjectiveMoodLevel3=true;
			ECDGlobalVariables.ObjectiveMoodLevel4=false;
		ImageMsg.gameObject.SetActive (true);

		Objectivemsg.text="Hi! "+PlayerPrefs.GetString("PlayerName")+", You have to Destroy enemy. Vehicle is not Strong enough, You just have to hit it with 8 bullets";

		back_Button.gameObject.SetActive (false);

		}
		public void OnLevel4ButtonClick()
		{
			ClickSound.Play ();

			ECDGlobalVariables.ObjectiveMood=true;
			ECDGlobalVariables.ObjectiveMoodLevel1=false;
			ECDGlobalVariables.ObjectiveMoodLevel2=false;
			ECDGlobalVariables.ObjectiveMoodLevel3=false;
			ECDGlobalVariables.ObjectiveMoodLevel4=true;
		ImageMsg.gameObject.SetActive (true);

		Objectivemsg.text="Hi! "+PlayerPrefs.GetString("PlayerName")+", You have to Destroy enemy. Vehicle is not Strong enough, You just have to hit it with 10 bullets";

		back_Button.gameObject.SetActive (false);

		}
		public void OnBackButtonClick()
		{
		ImageMsg.gameObject.SetActive (false);

			ClickSound.Play ();
			Application.LoadLevel ("ModeSelection");
		}
		
		/// <summary>
		/// The level flags set by the level buttons are static ECDGlobalVariables members, so they
		/// stay set across the scene change.
		/// </summary>
		public void OnOkButtonClick()
		{
			ClickSound.Play ();
		// Storing the operation lets Update show progress until the load completes.
		OP = Application.LoadLevelAsync ("CCPPlayScene1");
	}
		public void OnMoreButtonClick()
		{
			ClickSound.Play ();
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Publisher&hl=en");
		}
		#endregion
	}
