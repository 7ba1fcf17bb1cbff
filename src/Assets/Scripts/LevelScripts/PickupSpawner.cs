using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps one random pickup from the list at this spawner's position. After it is taken, a countdown
/// runs before another one spawns.
/// </summary>
public class PickupSpawner : MonoBehaviour 
{	
	private GameObject CurrentPickup;

	[SerializeField]
	private List<GameObject> Pickups = new List<GameObject>();

	private float BaseDelay = 2.0f;
	private float DifficultyIncrement = 0.75f;

	void Start()
	{
		StartCoroutine (MonitorPickup());
	}

	IEnumerator MonitorPickup()
	{
		float delay = BaseDelay;

		while (true)
		{
			if (CurrentPickup == null && delay < 0.1f)
			{
				// This delay grows with progress: 2 plus 0.75 per quest item, so 3 items give 4.25
				// seconds before the next pickup.
				delay =  BaseDelay + (DifficultyIncrement * PlayerValues.QuestItems);

				int index = 
					Random.Range (0, Pickups.Count);

				CurrentPickup = Instantiate (Pickups [index], transform.position, transform.rotation);
			}

			else if (CurrentPickup == null && delay > 0.0f)
				delay -= Time.deltaTime;

			yield return new WaitForEndOfFrame ();
		}
	}
}
