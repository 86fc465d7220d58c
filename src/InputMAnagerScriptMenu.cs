/*
 * Runs the main menu. Start clears the ECDGlobalVariables mode flags, seeds default PlayerPrefs
 * for level locks and volume, and asks for a player name if none is stored. Update swings the
 * background panel by easing its z angle toward Target_Angle, and the button callbacks also set
 * that angle. Play shows a loading bar, and five seconds later adscall drops the panel with
 * physics and loads ModeSelection. SoundOn keeps AudioListener.volume, ECDGlobalVariables.Sound
 * and the "Volume" key in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputMAnagerScriptMenu : MonoBehaviour
{
	#region Variables Declaration
	public Button Button_Play;
	public Image Image_MenuBG;
	public Image Image_Quit;
	public Toggle toggle_Sound;
	public Button[] MenuButtons;
	private bool DropFlag=false;
	/// <summary>
	/// Z angle in degrees that the background eases toward each frame; it starts at 180.
	/// </summary>
	private float Target_Angle;
	public AudioSource Sound_Click;
	public AudioSource Sound_Drag;
	public AudioSource Sound_clckwise;
	public AudioSource Sound_anticlckwise;
	public InputField UserName;
	public Image Image_Logo;
	public Image Image_Help;
	private bool HelpFlag;
	private bool QuitFlag;
	public GameObject LoadingBar;
	#endregion

	private void Awake()
	{
		AudioListener.volume = 1;
	}

	void Start () 
	{
		Time.timeScale = 1;

		print("banner");
		#region Image Initialization
		Image_Help.gameObject.SetActive (false);
		Image_Logo.gameObject.SetActive (true);
		LoadingBar.SetActive (false);

		Time.timeScale = 1;
		Target_Angle = 180;
		DropFlag = false;
		
		Button_Play.gameObject.SetActive(true);
		Image_MenuBG.gameObject.SetActive(true);
		#endregion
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

		// The name field shows only until OnInputFieldOkButtonClick stores a non-empty name.
		if (!PlayerPrefs.HasKey("PlayerName")) 
		{
			UserName.gameObject.SetActive(true);
		}

		// Level unlocks are seeded only when missing, so saved progress survives: level 1 of each
		// mode starts unlocked (1) and levels 2 to 4 start locked (0).
		if(!PlayerPrefs.HasKey("OML1"))
		{
			PlayerPrefs.SetInt("OML1", 1);
		}
		if(!PlayerPrefs.HasKey("OML2"))
		{
			PlayerPrefs.SetInt("OML2", 0);
		}
		if(!PlayerPrefs.HasKey("OML3"))
		{
			PlayerPrefs.SetInt("OML3", 0);
		}
		if(!PlayerPrefs.HasKey("OML4"))
		{
			PlayerPrefs.SetInt("OML4", 0);
		}
		if(!PlayerPrefs.HasKey("TML1"))
		{
			PlayerPrefs.SetInt("TML1", 1);
		}
		if(!PlayerPrefs.HasKey("TML2"))
		{
			PlayerPrefs.SetInt("TML2", 0);
		}
		if(!PlayerPrefs.HasKey("TML3"))
		{
			PlayerPrefs.SetInt("TML3", 0);
		}
		if(!PlayerPrefs.HasKey("TML4"))
		{
			PlayerPrefs.SetInt("TML4", 0);
		}

		// A stored 0 keeps the listener at full volume but switches the toggle off, while a stored
		// 1 writes 1 back to Sound and to the key.
		if(!PlayerPrefs.HasKey("Volume"))
		{
			PlayerPrefs.SetInt("Volume", 1);
		}

		else
		{
		if(PlayerPrefs.GetInt("Volume")==0)
		{
			print("GLobal Variable is"+ECDGlobalVariables.Sound+"and Volume now 1");
			AudioListener.volume = 1;
			toggle_Sound.isOn=false;
		}
		else if(PlayerPrefs.GetInt("Volume")==1)
		{
			AudioListener.volume = 1;

			ECDGlobalVariables.Sound=1;
			PlayerPrefs.SetInt("Volume", ECDGlobalVariables.Sound);
			print("GLobal Variable is"+ECDGlobalVariables.Sound+"and Volume now 1");
		}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		// While the help image is up, any touch dismisses it.
		if (HelpFlag)
		{
			if (Input.touchCount > 0)
			{
				HelpFlag = false;
				Image_Help.gameObject.SetActive (false);
			}
		}
		#region Menu BG Rotation
		// Two narrow bands flip the target. A frame with z between 179 and 180 sets 360 (the same
		// as 0), and a frame between 0 and 2 sets 180. The panel therefore swings back and forth,
		// with a sound on each flip.
		if (Image_MenuBG.gameObject.GetComponent<RectTransform> ().localEulerAngles.z > 179) 
			{
			
				if (Image_MenuBG.gameObject.GetComponent<RectTransform> ().localEulerAngles.z < 180) 
				{
					Target_Angle = 360;
					Sound_clckwise.Play ();
				}
			} 
		else if (Image_MenuBG.gameObject.GetComponent<RectTransform> ().localEulerAngles.z > 0) 
		{
			if (Image_MenuBG.gameObject.GetComponent<RectTransform> ().localEulerAngles.z < 2) 
			{
				Target_Angle = 180;
				Sound_anticlckwise.Play ();
			}
		}

		// LerpAngle covers a deltaTime fraction of the shortest gap each frame, so z 100 with
		// target 180 and deltaTime 0.02 gives 101.6. Motion slows near the target, and a click
		// target holds the panel there unless a frame on the way lands in a band.
		Image_MenuBG.gameObject.GetComponent<RectTransform> ().localEulerAngles = new Vector3 (Image_MenuBG.gameObject.GetComponent<RectTransform> ().localEulerAngles.x,Image_MenuBG.gameObject.GetComponent<RectTransform> ().localEulerAngles.y,Mathf.LerpAngle(Image_MenuBG.gameObject.GetComponent<RectTransform>().localEulerAngles.z,Target_Angle,Time.deltaTime));
		#endregion


		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			Application.Quit();
		}

	}

	#region Button Click CallBacks

	public void OnPlayButtonClick()
	{
		print("playbtn");
		LoadingBar.SetActive (true);
		// adscall is looked up by name, so renaming it stops the delayed scene load without any
		// error.
		Invoke ("adscall", 5);

	}
	public void OnShopButtonClick()
	{
		Sound_Click.Play ();
		Target_Angle = 10;

	}
	public void OnAchievmentsButtonClick()
	{
		UserName.gameObject.SetActive(true);
		Sound_Click.Play ();
		Target_Angle = 312;

	}
	public void OnHelpButtonClick()
	{
		Application.LoadLevel ("Help");
		Sound_Click.Play ();
		Target_Angle = 254;

	}
	public void OnShareButtonClick()
	{
		Sound_Click.Play ();
		Target_Angle = 190;

	}
	public void OnSettingButtonClick()
	{
		Sound_Click.Play ();
		Target_Angle = 132;

	}
	public void OnMoreButtonClick()
	{
		Sound_Click.Play ();
		Target_Angle = 75;
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Publisher&hl=en");
	}

	public void ratelink()
	{
		Sound_Click.Play();
	}

	public void morelink()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Publisher&hl=en");
	}


	public void OnPowerButtonClick()
	{
		Application.Quit();
	}
	public void OnQuitYesButtonClick()
	{
		Application.Quit();
	}
	/// <summary>
	/// Restores the menu and reapplies the sound level kept in ECDGlobalVariables.Sound.
	/// </summary>
	public void OnQuitNoButtonClick()
	{
		QuitFlag=false;
		Image_Logo.gameObject.SetActive(true);
		AudioListener.volume = ECDGlobalVariables.Sound;
		Image_Quit.gameObject.SetActive(false);
		Image_MenuBG.gameObject.SetActive(true);
		Button_Play.gameObject.SetActive(true);
	}

	public void OnInputFieldOkButtonClick()
	{
		// An empty name is ignored and the field stays open.
		if (UserName.text != string.Empty) 
		{
			PlayerPrefs.SetString("PlayerName",UserName.text);
			UserName.gameObject.SetActive(false);
		}		
	}


	/// <summary>
	/// Flips between exactly 1 and 0 and saves the result; any other listener volume is left
	/// unchanged.
	/// </summary>
	public void SoundOn()
	{
		if (AudioListener.volume == 1) 
		{
			AudioListener.volume = 0;
			ECDGlobalVariables.Sound=0;
			PlayerPrefs.SetInt("Volume", ECDGlobalVariables.Sound);
		} 
		else if (AudioListener.volume == 0) 
		{
			AudioListener.volume = 1;
			
			ECDGlobalVariables.Sound=1;
			PlayerPrefs.SetInt("Volume", ECDGlobalVariables.Sound);
		}

	}
	#endregion

	public void OnHelpButtonImageClick()
	{
		HelpFlag = false;
		Image_Help.gameObject.SetActive (false);
	}

	/// <summary>
	/// Runs five seconds after Play. It mutes the swing sounds, gives the background and
	/// MenuButtons[6] a gravity scale of 10, and then loads ModeSelection. MenuButtons needs at
	/// least seven entries, and both objects need a Rigidbody2D.
	/// </summary>
	void adscall()
	{
		print ("ads call ftn");
		#region  menu Panel position

		DropFlag=true;
		Sound_clckwise.volume = 0;
		Sound_anticlckwise.volume =0;
		Sound_Click.Play ();
		Image_MenuBG.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 10;
		MenuButtons [6].gameObject.GetComponent<Rigidbody2D> ().gravityScale = 10;
		UserName.gameObject.SetActive(false);
		Application.LoadLevel ("ModeSelection");
		#endregion

	}
	
}
