using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Opens a pair of doors when a Player or Enemy collider enters the trigger and closes them when it
/// leaves, by animating both doors' local scale between one and a flattened target.
/// DoorCurrentOpenVal carries progress between the two coroutines, so a reversal part way through
/// starts from the current point.
/// </summary>
public class DoorController : OnTriggerListener 
{
	[SerializeField]
	private Transform LeftDoor;

	[SerializeField]
	private Transform RightDoor;

	/// <summary>
	/// Progress from 0 (closed) to 1 (open).
	/// </summary>
	private float DoorCurrentOpenVal = 0.0f;
	private float DoorOpenLength = 0.75f;
	[SerializeField]
	private bool Horizontal = true;

    protected override void SetupVariables()
    {
		p_TagsToCheck = new List<string> { "Player", "Enemy" };

        p_CheckEnter = true;
        p_CheckStay = false;
        p_CheckExit = true;
    }

    protected override void Enter(Collider other)
    {
		// Stopping first keeps an opening and a closing coroutine from both driving the scale.
		StopAllCoroutines();
		StartCoroutine(OpenDoors());
    }

    protected override void Stay(Collider other)
    {
    }

    protected override void Exit(Collider other)
    {
		StopAllCoroutines();
		StartCoroutine(CloseDoors());
    }

	IEnumerator OpenDoors()
	{
		EffectsMaster.Instance.PlayClip ((int)SoundEffectType.Door);

		// Horizontal gives (1,1,0), which flattens z; otherwise (0,1,1) flattens x.
		Vector3 gotoV3 = new Vector3(0.0f, 1.0f, 0.0f);

		if (Horizontal)
			gotoV3.x = 1.0f;
		else
			gotoV3.z = 1.0f;

		float lerp = DoorCurrentOpenVal;

		while (lerp < 1.0f)
		{
			// Adding deltaTime makes a full opening take about one second; the last step may pass
			// 1, and Lerp clamps it.
			lerp += (Time.deltaTime);

			DoorCurrentOpenVal = lerp;

			LeftDoor.localScale = Vector3.Lerp (Vector3.one, gotoV3, lerp);
			RightDoor.localScale = Vector3.Lerp (Vector3.one, gotoV3, lerp);
			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator CloseDoors()
	{
		EffectsMaster.Instance.PlayClip ((int)SoundEffectType.Door);

		Vector3 gotoV3 = new Vector3(0.0f, 1.0f, 0.0f);

		if (Horizontal)
			gotoV3.x = 1.0f;
		else
			gotoV3.z = 1.0f;

		float lerp = DoorCurrentOpenVal;

		while (lerp > 0.0f)
		{
			// If the value drops below 0, Lerp clamps it, so the doors end at full scale.
			lerp -= (Time.deltaTime);

			DoorCurrentOpenVal = lerp;

			LeftDoor.localScale = Vector3.Lerp (Vector3.one, gotoV3, lerp);
			RightDoor.localScale = Vector3.Lerp (Vector3.one, gotoV3, lerp);
			yield return new WaitForEndOfFrame ();
		}
	}
}
