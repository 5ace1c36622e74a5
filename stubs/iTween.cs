// Stand-in for iTween, the tween library: only Hash and ScaleTo on the easeOutSine curve, written
// here from the script's calls. The tween is a component on its target that stops when done.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutSine }

	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Moves the target's localScale to args["scale"] over args["time"] seconds.
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.to = (Vector3)args["scale"];
		tween.time = System.Convert.ToSingle(args["time"]);
	}

	void Start()
	{
		from = transform.localScale;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = System.Math.Min(elapsed / time, 1f);
		float eased = (float)System.Math.Sin(t * System.Math.PI / 2);
		transform.localScale = new Vector3(from.x + (to.x - from.x) * eased, from.y + (to.y - from.y) * eased, from.z + (to.z - from.z) * eased);
		if (t >= 1f)
			Destroy(this, 0f);
	}
}
