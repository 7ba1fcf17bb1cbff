using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum PickupType { Health, Ammo, Quest }

/// <summary>
/// Spins and bobs in place until a Player collider enters, then applies its effect by type, plays
/// the pickup sound, shows a popup and removes itself through DeleteThis.
/// </summary>
public class Pickup : OnTriggerListener 
{
	private Transform objTransform;

	[SerializeField]
	private PickupType Type;

	[SerializeField]
	private float horizontalRotationSpeed = 50.0f;

	[SerializeField]
	private float verticalMoveSpeed = 10.0f;
	[SerializeField]
	private float verticalMoveHeight = 2.0f;

	protected override void SetupVariables()
    {
		objTransform = transform;

		// Both motions start at setup and loop until the object is removed.
		StartCoroutine (Rotate ());
		StartCoroutine (Bob ());

		p_TagsToCheck = new List<string> { "Player" };

        p_CheckEnter = true;
        p_CheckStay = false;
        p_CheckExit = false;
    }

    protected override void Enter(Collider other)
    {
		Collect();
	}

    protected override void Stay(Collider other)
    {
    }

    protected override void Exit(Collider other)
    {
    }

	void Collect()
	{
		EffectsMaster.Instance.PlayClip ((int)SoundEffectType.Pickup);

		switch (Type)
		{
		case PickupType.Health:
			// Health rises by 0.5 only if the result stays at or below 1: from 0.5 it goes to 1.0,
			// but at 0.75 nothing changes and no popup shows.
			if (PlayerValues.Health + 0.5f <= 1.0f)
			{
				PlayerValues.Health += 0.5f;
				PopupMessage.Instance.Popup (PopupType.HealthPickup);
			}


			break;
		case PickupType.Ammo:
			// Ammo goes up by one only below 4; at 4 nothing changes and no popup shows.
			if (PlayerValues.Bullets + 1 <= 4)
			{
				PlayerValues.Bullets++;
				PopupMessage.Instance.Popup (PopupType.AmmoPickup);
			}			

			break;
		case PickupType.Quest:
			// Every quest item counts, and the third and later ones show the completion popup
			// instead.
			PlayerValues.QuestItems++;

			if(PlayerValues.QuestItems < 3)
				PopupMessage.Instance.Popup (PopupType.QuestPickup);
			else
				PopupMessage.Instance.Popup (PopupType.QuestComplete);
			break;
		}

		// The pickup is removed for every type, even when full health or full ammo meant it gave
		// nothing.
		DeleteThis();
	}


	IEnumerator Rotate()
	{
		while (true)
		{
			objTransform.Rotate(0, horizontalRotationSpeed * Time.deltaTime, 0);

			yield return new WaitForEndOfFrame ();
		}

	}

	IEnumerator Bob()
	{
		float increment = 0.0f;

		// The bob centres on the position the pickup had at setup.
		Vector3 startingPos = objTransform.localPosition;
		Vector3 sinePos = startingPos;

		while (true)
		{
			increment += Time.deltaTime;

			// The offset is sin(t × speed) × height, so with the defaults it swings 2 units above
			// and below the start about 1.6 times a second.
			sinePos = startingPos + Vector3.up * Mathf.Sin (increment * verticalMoveSpeed) * verticalMoveHeight;

			objTransform.localPosition = sinePos;

			yield return new WaitForEndOfFrame ();
		}

	}
}
