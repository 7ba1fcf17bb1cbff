/*
 * Keeps at most one enemy alive, parented to this spawner, and starts only once the player holds
 * DontSpawnUntilQuestItem quest items. After an enemy is gone a countdown runs, and when it drops
 * below 0.1 a random enemy from the list spawns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour 
{	
	private GameObject CurrentEnemy;

	[SerializeField]
	private List<GameObject> Enemies = new List<GameObject>();

	[SerializeField]
	private int DontSpawnUntilQuestItem;

	private float BaseDelay = 8.0f;
	private float DifficultyIncrement = -2.0f;

	void Start()
	{
		StartCoroutine (MonitorPickup());
	}

	IEnumerator MonitorPickup()
	{
		float delay = BaseDelay;

		while (true)
		{
			if (PlayerValues.QuestItems < DontSpawnUntilQuestItem)
			{
				yield return new WaitForEndOfFrame ();
				continue;
			}

			// The first spawn waits out the starting delay of 8. Each spawn resets the delay to 8
			// minus 2 per quest item, so 2 items give 4, and 4 or more give 0 or less, which
			// spawns the next enemy as soon as the last one is gone.
			if (CurrentEnemy == null && delay < 0.1f)
			{
				delay =  BaseDelay + (DifficultyIncrement * PlayerValues.QuestItems);

				int index = 
					Random.Range (0, Enemies.Count);

				CurrentEnemy = Instantiate (Enemies [index], transform.localPosition, transform.localRotation);

				CurrentEnemy.transform.SetParent (transform);
			}

			else if (CurrentEnemy == null && delay > 0.0f)
				delay -= Time.deltaTime;

			yield return new WaitForEndOfFrame ();
		}
	}
}
