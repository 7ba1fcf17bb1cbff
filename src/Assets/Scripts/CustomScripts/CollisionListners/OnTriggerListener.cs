/*
 * Turns Unity's trigger callbacks into the abstract Enter, Stay and Exit hooks: each phase runs
 * only when its check flag is set and the state is not PostCollision, and it is passed on only if
 * CheckTag accepts the other collider's tag.
 */
using UnityEngine;

public abstract class OnTriggerListener : CollisionListener
{
	protected abstract override void Enter(Collider other);
	protected abstract override void Stay(Collider other);
	protected abstract override void Exit(Collider other);

	private void OnTriggerEnter(Collider other)
	{
		if (!p_CheckEnter || p_CurrentState == CollisionState.PostCollision)
			return;

		// The state is set before the tag check, so colliders with unchecked tags still change it.
		p_CurrentState = CollisionState.Entered;

		if (CheckTag(other.tag))
			Enter (other);
	}

	private void OnTriggerStay(Collider other)
	{
		if (!p_CheckStay || p_CurrentState == CollisionState.PostCollision)
			return;

		p_CurrentState = CollisionState.Stay;

		if (CheckTag(other.tag))
			Stay(other);
	}

	private void OnTriggerExit(Collider other)
	{
		if (!p_CheckExit || p_CurrentState == CollisionState.PostCollision)
			return;

		p_CurrentState = CollisionState.Exited;

		if (CheckTag(other.tag))
			Exit(other);
	}
}
