using UnityEngine;

public class TractorSwitcher : MonoBehaviour {

	public GameObject[] tractors;

	/// <summary>
	/// Hides the tractor now shown and shows the next one.
	/// </summary>
	public void SwitchTractor()
	{
		for (int i = 0; i < tractors.Length; i++)
		{
			if (tractors[i].activeSelf)
			{
				tractors[i].SetActive(false);
				tractors[(i + 1) % tractors.Length].SetActive(true);
				return;
			}
		}
	}
}
