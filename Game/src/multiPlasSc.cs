/*
 * Plays a one-shot intro animation measured from Start. Scale, z rotation and position all use the
 * factor (elapsed × 1.2), and Lerp clamps it, so they settle after about 0.83 s. For example, at
 * 0.25 s the factor is 0.3, giving a scale of 0.1 − 0.0535 × 0.3 ≈ 0.084.
 */
using UnityEngine;

[System.Serializable]
public class multiPlasSc : MonoBehaviour
{

	private float timer = 0;

	private float Scale;


	void Start()
	{
		timer = Time.time;
		transform.localEulerAngles = Vector3.zero;
	}

	void FixedUpdate()
	{
		Scale = Mathf.Lerp(0.1f, 0.0465f, (Time.time - timer) * 1.2f);
		transform.localScale = new Vector3(Scale, Scale, Scale);

		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.LerpAngle(22, -22, (Time.time - timer) * 1.2f));

		transform.localPosition = Vector3.Lerp(new Vector3(2.334f, 0.5f, 1.04f), new Vector3(1.04f, -0.37f, 1.04f), (Time.time - timer) * 1.2f);

		// _MaskPow rises from 0 to 1 by about 0.33 s and holds until 0.5 s. It then falls back to
		// 0 by about 0.83 s.
		if ((Time.time - timer) < 0.5f)
			renderer.material.SetFloat("_MaskPow", Mathf.Lerp(0, 1, (Time.time - timer) * 3));
		else
			renderer.material.SetFloat("_MaskPow", Mathf.Lerp(1, 0, (Time.time - 0.5f - timer) * 3));

	}
}
