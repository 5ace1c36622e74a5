/*
 * Turns the skid-mark and smoke objects on while this wheel slides sideways, and loops a brake
 * sound, by reading the wheel's ground contact every frame. ShowSkidMarks forces the effects on
 * for two seconds through isTrue, which StopSkids then clears.
 */
using UnityEngine;
using System.Collections;

public class Skidmarks : MonoBehaviour {

	public WheelCollider wheelcollider;
	public GameObject skidobjects;
	public GameObject SkidSmokes;
		RaycastHit hit;
		Vector3 colliderCenter;
		WheelHit whit;
	AudioSource source;
		public AudioClip brake;
		/// <summary>
		/// Set once the effects switch off, so the sound starts on the first sliding frame after
		/// that and not again on every sliding frame.
		/// </summary>
		bool tostop;
    public bool isTrue;
		// Use this for initialization
	void Start () {
		
		source = gameObject.AddComponent<AudioSource>();
		source.clip = brake;
		source.loop = true;
		source.rolloffMode = AudioRolloffMode.Logarithmic;
		
	}

		// Update is called once per frame
	void Update () {
		
		// Skid Mark Handling
		wheelcollider.GetGroundHit(out whit);
		if(Mathf.Abs(whit.sidewaysSlip)>0.8)
		{
			skidobjects.SetActive(true);
			SkidSmokes.SetActive(true);
			if(tostop)
			{
				audio.Play();
			tostop=false;
			}
		}
		else if( (Mathf.Abs(whit.forwardSlip) <= 0.85)) {
			skidobjects.SetActive(false);
			SkidSmokes.SetActive(false);
				tostop=true;
			source.audio.Stop();
		}
         // Runs after the slip checks, so a forced display overrides a switch-off made earlier in
         // the same frame.
         if (isTrue) {
             skidobjects.SetActive(true);
             SkidSmokes.SetActive(true);
         }
	
	}

	public void ShowSkidMarks()
	{
		isTrue = true;

		StartCoroutine ("StopSkids", 2);
	}

	IEnumerator StopSkids(float t)
	{
		yield return new WaitForSeconds (t);
		isTrue = false;
		skidobjects.SetActive(false);
		SkidSmokes.SetActive(false);
        }
}
