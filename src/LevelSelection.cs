/*
 * Drives the level selection screen. Awake turns a stored "LevelOpen" of 0 into 1, caps it at 10
 * and copies it to levelOpen; each frame the first levelOpen entries of levels get their collider
 * enabled and sprite hidden. A left click that hits a collider loads the scene named after it, or
 * the previous scene for backBtn.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
public bool check;
	public GameObject backBtn;
	public GameObject loading;
	RaycastHit hit;
	public GameObject[] levels;


	[Range(0,10)]
	public int levelOpen;


	public AudioClip bsound;



	void Awake ()
	{   
		Debug.Log (PlayerPrefs.GetInt("LevelOpen"));
		if (PlayerPrefs.GetInt("LevelOpen")==0)
		{PlayerPrefs.SetInt("LevelOpen",1);
		}

		if (PlayerPrefs.GetInt ("LevelOpen") >= 10) {
			PlayerPrefs.SetInt("LevelOpen",10);
		}


		levelOpen = PlayerPrefs.GetInt("LevelOpen");


		
		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);

	}
	void Start () {
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
		bsound = Resources.Load<AudioClip>("collides");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
						Application.LoadLevel (Application.loadedLevel - 1);
		





		// levels needs at least levelOpen elements, up to 10 after the cap in Awake, or the
		// indexing throws.
		for (int i=0; i<levelOpen; i++) {
			levels [i].GetComponent<BoxCollider> ().enabled = true;
			levels [i].GetComponent<SpriteRenderer> ().enabled = false;
				}






		 check = Physics.Raycast(Camera.main.ScreenPointToRay (Input.mousePosition), out hit);
		if (check && Input.GetMouseButtonDown(0))
		{
			audio.PlayOneShot(bsound);

			if (hit.collider != null && hit.collider.gameObject != backBtn)
			{
				
				loading.SetActive(true);
				Application.LoadLevel(hit.collider.name);
				
			}
				else
			Application.LoadLevel (Application.loadedLevel - 1);
				
		}
		
	
	}
}
