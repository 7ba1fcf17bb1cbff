using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lights this room and switches the music to the Dredger clip while the player is inside; leaving
/// turns the lights off and switches the music to the WreckA clip.
/// </summary>
public class DredgerRoomLighting : OnTriggerListener
{
	private MusicMaster musicScript;
	[SerializeField]
	private List<GameObject> RoomLights = new List<GameObject>();

	protected override void SetupVariables()
    {
		p_TagsToCheck = new List<string> { "Player" };

        p_CheckEnter = true;
        p_CheckStay = false;
        p_CheckExit = true;

		// Looked up once during setup; if none is found, the music calls are skipped.
		musicScript = FindObjectOfType<MusicMaster> ();
    }

    protected override void Enter(Collider other)
    {
		if (musicScript)
			musicScript.PlayClip ((int)GameArea.Dredger);
		THROWTHEMLIGHTS (true);
    }

    protected override void Stay(Collider other)
    {
    }

    protected override void Exit(Collider other)
    {
		if (musicScript)
			musicScript.PlayClip ((int)GameArea.WreckA);
		THROWTHEMLIGHTS (false);
    }

	/// <summary>
	/// Sets every listed light object active or inactive, with no sound.
	/// </summary>
	public void THROWTHEMLIGHTS(bool value)
	{
		for (int x = 0; x < RoomLights.Count; x++)
			RoomLights [x].SetActive (value);
	}
}
