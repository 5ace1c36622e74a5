using UnityEngine;

public class GameDialogs : MonoBehaviour {

	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;
	public GameObject paused;
	public GameObject allBG;

	public GameObject gearpad;
	public GameObject breakpad;
	public GameObject racepad;
	public GameObject innercambutton;
	public GameObject innerCamView;

	public TextMesh timesuccess;
	public TextMesh timefail;
	
	
	public GameObject btn_Paused;
	static public bool RestartAds =true;

	private AudioClip gamePlaySound;
	private AudioClip btnPressed;

	private bool isAdShown;

	public AudioClip levelcomplete;
	public AudioClip levelfail;

	void Awake()
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.hideBanner();
		
	}

	private bool isLevelFailed ;

	void Start () {

		isAdShown = false;
		Time.timeScale = 1f;
		Rotation.stopsteer =true;
		btn_Paused = GameObject.Find("excavatorcontrollers/pause");
		innercambutton=GameObject.FindWithTag ("innerCamButton");
		// Sounds
		levelcomplete = Resources.Load<AudioClip>("Sounds/LevelComplete");

		levelfail = Resources.Load<AudioClip>("Sounds/LEVEL FAIL");

		gamePlaySound = Resources.Load<AudioClip>("Sounds/GP");
		 
		btnPressed  = Resources.Load<AudioClip>("Sounds/collides");
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ShowAd(){

		if (!isAdShown) {
			isAdShown = true;
		

						btn_Paused.SetActive (false);
			
			if (Application.platform == RuntimePlatform.Android) {
#if UNITY_ANDROID
				MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
#endif
			}
		}
	}


//Success Dialog
	public void Dia_Success()
	{

		TimeController.isGamePaused = true;
		GetComponent<AudioSource>().clip = levelcomplete;
		GetComponent<AudioSource>().volume = 1;
		GetComponent<AudioSource>().loop = false;
		audio.Play();

		success.SetActive(true);
		allBG.SetActive(true);



		Invoke ("stopper",1);





		ShowAd ();
		if (PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel) {
			PlayerPrefs.SetInt("LevelOpen",Application.loadedLevel);
		}
		int cash=PlayerPrefs.GetInt ("Cash");
		int levelCash =(Application.loadedLevel-2) *1000;
		if (cash<levelCash) {
			PlayerPrefs.SetInt("Cash",levelCash);
		}

	}
	
	void stopper()
	{
		Time.timeScale=0;
		ShowVehControls(false);
	}
//Failure Dialog
public void Dia_Failed()
	{
		if(!isLevelFailed)
		{
			ShowAd ();
		GetComponent<AudioSource>().clip = levelfail;
		GetComponent<AudioSource>().volume = 1;
		GetComponent<AudioSource>().loop = false;
		audio.Play();
		TimeController.isGamePaused = true;
		failed.SetActive(true);
		allBG.SetActive(true);
		ShowVehControls(false);
		isLevelFailed = true;		
		}
	}

//Paused Dialog
	public void Dia_Paused(bool show)
	{
		if (show)
		{
			MoPubAds.showBanner ();
		}
		else
		{
			MoPubAds.hideBanner ();
		}


		paused.SetActive(show);
		allBG.SetActive(show);
		ShowVehControls(!show);
		audio.PlayOneShot(btnPressed);

	}

//GameOver Dialog
	public void Dia_GameOver()
	{
		TimeController.isGamePaused = true;
		gameover.SetActive(true);
		allBG.SetActive(true);
		ShowVehControls(false);
		ShowAd ();

	}

//TimesUp Dialog
	public void Dia_TimesUp()
	{
		TimeController.isGamePaused = true;
		timesup.SetActive(true);
		allBG.SetActive(true);
		ShowVehControls(false);
		ShowAd ();
	}
//Toggle Controllers (true=visible, false=hide)
	public void ShowVehControls(bool show)
	{
		gearpad.SetActive(show);
		breakpad.SetActive(show);
		racepad.SetActive(show);
		innerCamView.SetActive (show);

	}


	
	public void Btn_Main()
	{
		audio.PlayOneShot(btnPressed);
		Debug.Log ("Main Clicked");
		Application.LoadLevel(0);
	}
	
	public void Btn_Restart()
	{


		if(RestartAds)
		{
		RestartAds =false;
		MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
		}
		else
		{
		RestartAds=true;	
		}

		Application.LoadLevel (Application.loadedLevel);
		audio.PlayOneShot(btnPressed);

	}
	public void Btn_Next()
	{
		Application.LoadLevel(Application.loadedLevel+1);
		audio.PlayOneShot(btnPressed);
	}
	public void Btn_Resume()
	{
		Dia_Paused(false);
		MoPubAds.hideBanner ();
		TimeController.isGamePaused = false;
		Time.timeScale = 1;
		Rotation.stopsteer =true;

	}

}
