/*
 * Shakes this object by moving its local position to random offsets around the position captured
 * in Awake, then puts it back when the time runs out; Instance holds the copy that woke most
 * recently.
 */
using UnityEngine;
using System.Collections;

public class ScreenShake : MonoBehaviour
{
	public static ScreenShake Instance { get; private set; }

	private Transform selfTransform;
	private Vector3 originalPosition;

	private void Awake()
	{
		Instance = this;
		selfTransform = transform;
		originalPosition = selfTransform.localPosition;
	}

	public void Shake(float power, float length)
	{
		selfTransform.localPosition = originalPosition;
		StartCoroutine(ShakeShakeShake(power, length));
	}

	IEnumerator ShakeShakeShake(float pow, float time)
	{
		float timer = time;

		while (timer > 0)
		{
			timer -= Time.deltaTime;

			// Each axis gets its own random offset on every frame.
			selfTransform.localPosition = originalPosition + 
				new Vector3(RandPow(pow), RandPow(pow), RandPow(pow));

			yield return new WaitForEndOfFrame();
		}

		selfTransform.localPosition = originalPosition;
	}

	float RandPow(float modifier)
	{
		// Returns a value in [-modifier, modifier]; a power of 0.2 moves each axis at most 0.2
		// units.
		return Random.Range(-1.0f, 1.0f) * (modifier);
	}
}
