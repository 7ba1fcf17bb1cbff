/*
 * Drives an enemy's attacks. Start passes the movement flag to EnemyMovement and launches one
 * endless coroutine, melee or ranged. Each frame that coroutine checks cooldown and distance to
 * the player, unless the collision listener's IgnoreTrigger is set. On an attack it shakes the
 * screen and plays a sound and muzzle effect, and either damages the player directly (melee) or
 * fires a bullet aimed at the player (ranged).
 */
using UnityEngine;
using System.Collections;

public class EnemyBehaviour : MonoBehaviour
{
	
	[SerializeField]
	private GameObject m_BulletPrefab;
	[SerializeField]
	private bool m_Moves = true;
	[SerializeField]
	private float m_AttackRange = 5f;
	[SerializeField]
	private float m_AttackDelay = 1f;
	[SerializeField]
	private float m_AttackPower = 0.2f;
    [SerializeField]
    private bool m_MeleeRobot;
	
	private Transform SelfTransform;

	EnemyCollisionListener listener;
	
	[SerializeField]
	private GameObject ShootEffect;
	
	/// <summary>
	/// True only on frames when an attack fires; during cooldown it is false even with the player
	/// close.
	/// </summary>
	public bool PlayerInRange;

	private Vector3 CheckPos{
		get{ return PlayerMovement.CurrentPosition; }
	}

	void Start ()
	{
		SelfTransform = transform;
		GetComponent<EnemyMovement> ().Moves = m_Moves;
        listener = GetComponent<EnemyCollisionListener>();
        if(m_MeleeRobot){
            StartCoroutine(MeleeAttack());
        }else{
            StartCoroutine(RangeAttack());
        }
	}

    IEnumerator MeleeAttack()
    {
        var delay = 0f;

        for(;;)
        {
            yield return new WaitForEndOfFrame();

            if (listener.IgnoreTrigger)
            {
                continue;
            }

            // Melee reach is a fixed 15 units; m_AttackRange is used only by RangeAttack. delay
            // starts at 0, so the first frame falls to the else branch and no attack can happen
            // before the second frame.
            if (delay < 0 && 15f > (CheckPos - SelfTransform.position).magnitude )
            {
                delay = m_AttackDelay;
                PlayerInRange = true;
                ScreenShake.Instance.Shake(0.5f, 0.25f);
                PlayerValues.HurtPlayer(m_AttackPower);

                EffectsMaster.Instance.PlayClip((int)SoundEffectType.EnemyShoot);
                GameObject clone;
	            clone = Instantiate (ShootEffect, transform.position, transform.rotation);
	            clone.transform.localScale = Vector3.one;
            }else
            {
                // Counts down on every non-attack frame; with m_AttackDelay 1 at 60 fps, the next
                // attack comes about 60 frames later.
                delay -= Time.deltaTime;
                PlayerInRange = false;
            }
        }
    }
	
	IEnumerator RangeAttack ()
	{

		var delay=0f;
	
		
		for(;;)
		{	
			yield return new WaitForEndOfFrame ();

            if (listener.IgnoreTrigger)
            {
                continue;
            }
						
			if (delay < 0 &&  m_AttackRange > (CheckPos - SelfTransform.position).magnitude)
			{	
				delay = m_AttackDelay;
				PlayerInRange = true;
				ScreenShake.Instance.Shake (0.5f, 0.25f);
				Spawn(SelfTransform.position, (CheckPos-SelfTransform.position).normalized);
				
				EffectsMaster.Instance.PlayClip((int)SoundEffectType.EnemyShoot);
				GameObject clone;
				clone = Instantiate (ShootEffect, transform.position, transform.rotation);
				clone.transform.localScale = Vector3.one;
				}
			else
			{
				delay -= Time.deltaTime;
				PlayerInRange = false;
			}
		}
	}
	
	void Spawn (Vector3 position, Vector3 rotation){
		GameObject clone;
		clone = Instantiate (m_BulletPrefab, position, Quaternion.Euler(rotation));
		// LookAt replaces the rotation given to Instantiate, so the bullet ends up facing the
		// player's current position.
		clone.transform.LookAt (CheckPos, Vector3.up);
	}
}
