using UnityEngine;

public class rotationexcavator : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// 18 degrees per second, so one full turn takes 20 s at any frame rate.
		transform.Rotate(0,18*Time.deltaTime,0);
	}
}
