/*
 * Moves an enemy with forces on its Rigidbody, leashed to where it started. Each frame the
 * Movement coroutine first pulls the enemy back if it has strayed more than MoveRange from its
 * start. Otherwise, unless the enemy is ignoring the player, it pushes toward the player on x and
 * z and hands the facing to the SpriteManager.
 */
using UnityEngine;
using System.Collections;

public class EnemyMovement : MonoBehaviour {

	/// <summary>
	/// Set from EnemyBehaviour's m_Moves in that script's Start; forces toward the player are
	/// applied only while this is false.
	/// </summary>
	[HideInInspector]public bool Moves = false;

	[SerializeField] private float MoveSpeed = 3;
	[SerializeField] private float MoveRange = 3;
	Vector3 StartPosition;

    Rigidbody SelfRigidbody;
    Transform SelfTransform;

	EnemyCollisionListener listener;
	
	SpriteManager SpriteComponent;
	public Direction LastMoveDir;
	
	private Vector3 CheckPos{
		get{ return PlayerMovement.CurrentPosition; }
	}

	void Start () {
		SpriteComponent = GetComponentInChildren<SpriteManager>();
		
		listener = GetComponent<EnemyCollisionListener> ();

		SelfRigidbody = GetComponent<Rigidbody> ();
        SelfTransform = transform;
		StartCoroutine (Movement ());
    }
    
    IEnumerator Movement()
    {
        // Recorded once when the coroutine starts, as a local position.
        StartPosition = SelfTransform.localPosition;

        for(;;)
        {
            yield return new WaitForEndOfFrame ();

            //if delta movement is further than allowed, crawl back to origin
            if (( SelfTransform.localPosition - StartPosition).magnitude > MoveRange)
            {
                // Example: MoveRange 3, start (0,0,0), at (4,0,1): the distance is about 4.12 > 3,
                // so forces push toward lower x and lower z. LastMoveDir ends as Up because the z
                // check runs after the x check.
                if (StartPosition.x < SelfTransform.localPosition.x)
                {
					LastMoveDir = Direction.Left;
                    SelfRigidbody.AddForce(Vector3.left * MoveSpeed, ForceMode.Force);
                }else if (StartPosition.x > SelfTransform.localPosition.x)
                {
					LastMoveDir = Direction.Right;
                    SelfRigidbody.AddForce(-Vector3.left * MoveSpeed, ForceMode.Force);
                }

                if (StartPosition.z < SelfTransform.localPosition.z)
                {
					LastMoveDir = Direction.Up;
                    SelfRigidbody.AddForce(-Vector3.forward * MoveSpeed, ForceMode.Force);
                }else if (StartPosition.z > SelfTransform.localPosition.z)
                {
					LastMoveDir = Direction.Down;
                    SelfRigidbody.AddForce(Vector3.forward * MoveSpeed, ForceMode.Force);
                }

                // Skips both the chase and the sprite update, so the sprite keeps its previous
                // facing while returning.
                continue;
            }
                    
            if (listener.IgnoreTrigger)
            {
                continue;
            }

            if(CheckPos.x < SelfTransform.localPosition.x){
				LastMoveDir = Direction.Left;
                if (!Moves)
                {
                    SelfRigidbody.AddForce(Vector3.left * MoveSpeed, ForceMode.Force);
                }
            }else if (CheckPos.x > SelfTransform.localPosition.x)
            {
				LastMoveDir = Direction.Right;
                if (!Moves)
                {
                    SelfRigidbody.AddForce(-Vector3.left * MoveSpeed, ForceMode.Force);
                }
            }

            // As in the leash branch, a z difference overwrites the x direction, so vertical
            // facing wins whenever the z positions differ. CheckPos is the player's position,
            // compared with this enemy's localPosition.
            if ( CheckPos.z < SelfTransform.localPosition.z )
            {
				LastMoveDir = Direction.Up;
                if (!Moves)
                {
                    SelfRigidbody.AddForce(-Vector3.forward * MoveSpeed, ForceMode.Force);
                }
            }else if (CheckPos.z > SelfTransform.localPosition.z)
            {
				LastMoveDir = Direction.Down;
                if (!Moves)
                {
                    SelfRigidbody.AddForce(Vector3.forward * MoveSpeed, ForceMode.Force );
                }
            }
			
			SpriteComponent.CurrDir = LastMoveDir;
        }
    }
}
