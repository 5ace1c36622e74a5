/*
 * Drives the main menu: Awake sets up a banner and preloads two interstitial ads, Start shows the
 * banner, and Update handles the back key and left clicks. A click is resolved by a raycast from
 * the main camera through the mouse position, then matched to a button by collider name or by
 * object. Opening the exit dialog hides the fb, play and moreapps objects, and the no button shows
 * them again.
 */
using UnityEngine;
using System.Collections;

public class mainmenu : MonoBehaviour {
	
	Ray ray;
	RaycastHit hit;
	public GameObject dialogexit;
	public GameObject fb;
	public GameObject play;
	public GameObject moreapps;
	public GameObject yes;
	public GameObject no;
	AudioClip btnPressed;
	/// <summary>
	/// Static, so it outlives the scene load started by play; while it is true, each later Start of
	/// this menu shows the game-end interstitial.
	/// </summary>
	public static bool isBack;
	
	/// <summary>
	/// Flips on each back-key press: when true, the press shows the exit interstitial; when false,
	/// it opens the exit dialog, so the dialog appears on every second press.
	/// </summary>
	public static bool MainMenuAds = true;
	void Awake()
	{
		MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		MoPubAds.loadAd (MoPubAds._interstitialOnExit);
		MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId);
	}
	
	void Start () {
		MoPubAds.showBanner ();
		if (isBack) {
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}
		btnPressed = (AudioClip)Resources.Load ("Sounds/collides");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(MainMenuAds)
			{
			MoPubAds.showAd(MoPubAds._interstitialOnExit);
				MainMenuAds=false;
			}
			else{
				MainMenuAds=true;
				dialogexit.SetActive(true);
				fb.SetActive(false);
				play.SetActive(false);
				moreapps.SetActive(false);
			}
		}
		
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out hit))
		{
			if(Input.GetMouseButtonDown(0))
			{
				Debug.Log(hit.collider.name);
				if(hit.collider.name.Equals("play"))
				{		
					isBack=true;
					audio.PlayOneShot(btnPressed); 
					(hit.collider.gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = Color.gray;
					// Greys the sprite now, and changecolor sets it back to white after 0.2
					// seconds; the same pressed-button tint is used by the play, more-apps,
					// feedback and exit branches.
					StartCoroutine(changecolor(hit.collider.gameObject));
					Application.LoadLevel(1);
				}
				
				// Matches either by collider name or by the assigned moreapps object.
				if(hit.collider.name.Equals("moreapps")||hit.collider.gameObject==moreapps)
				{
					AGameUtils.moreAppsLink();
					(hit.collider.gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					audio.PlayOneShot(btnPressed); 
				}
				
				if(hit.collider.name.Equals("feedback"))
				{
					AGameUtils.SendFeedbackMail();
					
					(hit.collider.gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = Color.gray;
					audio.PlayOneShot(btnPressed); 
					StartCoroutine(changecolor(hit.collider.gameObject));
				}
				
				if(hit.collider.name.Equals("exit"))
				{
					audio.PlayOneShot(btnPressed); 
					(hit.collider.gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					
					dialogexit.SetActive(true);
					fb.SetActive(false);
					play.SetActive(false);
					moreapps.SetActive(false);
				}
				
				// yes and no are the exit dialog's buttons, matched by object reference rather
				// than by name.
				if(hit.collider.gameObject==yes)
				{
					audio.PlayOneShot(btnPressed); 
					Application.Quit();
				}
				
				if(hit.collider.gameObject==no)
				{
					Debug.Log("quit");
					audio.PlayOneShot(btnPressed); 
					dialogexit.SetActive(false);
					fb.SetActive(true);
					play.SetActive(true);
					moreapps.SetActive(true);
				}
				
			}
		}
	}
	IEnumerator changecolor(GameObject gob)
	{
		yield return new WaitForSeconds(0.2f);
		(gob.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = Color.white;
	}
}
