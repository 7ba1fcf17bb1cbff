using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the listed lights on when the player enters and off when they leave. Rooms that require
/// electrics do not light up on entry and go dark on leaving only if something else already lit
/// them.
/// </summary>
public class RoomLighting : OnTriggerListener 
{
	public bool RoomLit;
	public bool RequiresElectrics;

	[SerializeField]
	private List<GameObject> RoomLights = new List<GameObject>();


	protected override void SetupVariables()
    {
		p_TagsToCheck = new List<string> { "Player" };

        p_CheckEnter = true;
        p_CheckStay = false;
        p_CheckExit = true;
    }

    protected override void Enter(Collider other)
    {
		if (!RequiresElectrics)
			THROWTHEMLIGHTS (true);
    }

    protected override void Stay(Collider other)
    {
    }

    protected override void Exit(Collider other)
    {
		// Reduces to !RequiresElectrics || RoomLit.
		if (!RequiresElectrics || (RequiresElectrics && RoomLit)) 
			THROWTHEMLIGHTS (false);
    }

	public void THROWTHEMLIGHTS(bool value)
	{
		// The lights sound plays only when switching on; RoomLit stores the latest state for the
		// exit check.
		if (value)
			EffectsMaster.Instance.PlayClip ((int)SoundEffectType.Lights);

		RoomLit = value;

		for (int x = 0; x < RoomLights.Count; x++)
			RoomLights [x].SetActive (value);
	}
}
