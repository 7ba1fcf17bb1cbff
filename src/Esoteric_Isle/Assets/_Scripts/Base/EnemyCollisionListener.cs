/*
 * Reacts when an enemy is hit by a player bullet or spell: the projectile is told to delete
 * itself, and the enemy either enters the ignore state or explodes and removes itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCollisionListener : OnCollisionListener
{
    public bool IgnoreTrigger { get; private set; }
	[SerializeField]
	private GameObject Explosion;

	protected override void SetupVariables()
	{
		p_TagsToCheck = new List<string>(){"PlayerBullets", "SpellBolt", "SpellIgnore"};
		p_CheckEnter = true;
		p_CheckStay = false;
		p_CheckExit = false;

        IgnoreTrigger = false;
	}

	protected override void Enter(Collision other)
	{
		other.gameObject.SendMessage("DeleteThis");
        if (other.gameObject.tag == "SpellIgnore")
        {
            // Never reset afterwards except by SetupVariables; while true, EnemyBehaviour stops
            // attacking and EnemyMovement stops chasing.
            IgnoreTrigger = true;
        }
        else
        {
            EffectsMaster.Instance.PlayClip((int)SoundEffectType.Explosion);
            GameObject clone;
            clone = Instantiate(Explosion, transform.position, transform.rotation);
            clone.transform.localScale = Vector3.one;
            DeleteThis();
        }
	}

	protected override void Stay(Collision other)
	{
	}

	protected override void Exit(Collision other)
	{
	}
}
