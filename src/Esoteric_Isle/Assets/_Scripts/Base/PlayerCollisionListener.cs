/*
 * Hurts the player by 0.25 on contact with an enemy or an enemy bullet, and tells a bullet to
 * delete itself; stay and exit contacts do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCollisionListener : OnCollisionListener
{
	protected override void SetupVariables()
	{
		p_TagsToCheck = new List<string>(){"Enemy", "EnemyBullets"};
		p_CheckEnter = true;
		p_CheckStay = false;
		p_CheckExit = false;
	}

	protected override void Enter(Collision other)
	{
		if (other.gameObject.tag == "EnemyBullets") {
			other.gameObject.SendMessage("DeleteThis");
		}
		PlayerValues.HurtPlayer (0.25f);
	}

	protected override void Stay(Collision other)
	{
	}

	protected override void Exit(Collision other)
	{
	}
}
