using UnityEngine;

public class taskComplete : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// The dialog call is scheduled 4.8 s after this runs.
		Invoke("taskCompleteDia",4.8f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows the success dialog through GameDialogs on the main camera.
	/// </summary>
	public void taskCompleteDia()
	{
		Camera.main.gameObject.GetComponent<GameDialogs>().Dia_Success();
	}
}
