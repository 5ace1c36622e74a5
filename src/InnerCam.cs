/*
 * Each frame a ray is cast from the UI camera through the mouse position; a left click that hits
 * the collider named "innerCamButton" flips innerCam on or off, with isCamOn holding the last
 * toggle.
 */
using UnityEngine;

public class InnerCam : MonoBehaviour {
	public Camera innerCam;

	Ray ray ;
	RaycastHit hit;
	private AudioClip btnPressed;
	private bool isCamOn;
	public Camera uiCam;
	void Start()
	{
		btnPressed  = Resources.Load<AudioClip>("Sounds/collides");
	}

	void Update ()
	{
		ray=uiCam.camera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast (ray, out hit))
		{


			if (Input.GetMouseButtonDown (0)){
				if(hit.collider.name =="innerCamButton")
			{
				Debug.Log ("innerCamButton");
					if(!isCamOn)
				{
										innerCam.enabled =true;
					isCamOn=true;
					
				}
				else
				{
					innerCam.enabled =false;
					isCamOn=false;	
				}
			}
		}			

		}	
}
}
