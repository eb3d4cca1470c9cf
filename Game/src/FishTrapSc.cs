using UnityEngine;

/// <summary>
/// Fish trap on a clear road tile. It puts out one fish per FisherMan level (5 in the tutorial) in
/// a row along the road for the runner to catch, and lets the runner sense them.
/// </summary>
[System.Serializable]
public class FishTrapSc : MonoBehaviour
{
	public int SkillLevel;
	public Transform Fish;

	public virtual void Start () {
		SecondCharControlerSc Runner = (SecondCharControlerSc)GameObject.Find("Char").GetComponent(typeof(SecondCharControlerSc));
		Runner.StartCoroutine(Runner.FishSence());
		// The road runs along the tile's x: the fish sit 4 apart, 1.5 above it.
		for (int i = 0; i < SkillLevel; i++)
			Instantiate(Fish, transform.TransformPoint(new Vector3(i * 4, 1.5f, 0)), transform.rotation);
	}
}
