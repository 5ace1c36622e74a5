using UnityEngine;

/// <summary>
/// Destroys its own GameObject, not just this component.
/// </summary>
public class Dest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Timer starts when Start runs, so four seconds after first activation.
		Destroy(gameObject, 4.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
