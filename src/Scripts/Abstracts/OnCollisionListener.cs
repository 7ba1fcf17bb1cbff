/*
 * Routes Unity's Collision messages into CollisionListener's hooks. Each event is skipped when its
 * check flag is off or a post-collision delay is running. Otherwise it records the matching state
 * and calls the hook only if CheckTag accepts the other object's tag. Subclasses must implement
 * the three Collision hooks, and the trigger overloads stay no-ops.
 */
using UnityEngine;

public abstract class OnCollisionListener : CollisionListener {
    private void OnCollisionEnter(Collision other) {
        if (!this.p_CheckEnter || p_CurrentState == CollisionState.PostCollision)
            return;
        p_CurrentState = CollisionState.Entered;
        if (CheckTag(other.gameObject.tag))
            this.Enter(other);
    }

    private void OnCollisionStay(Collision other) {
        if (!this.p_CheckStay || p_CurrentState == CollisionState.PostCollision)
            return;
        p_CurrentState = CollisionState.Stay;
        if (CheckTag(other.gameObject.tag))
            this.Stay(other);
    }

    private void OnCollisionExit(Collision other) {
        if (!this.p_CheckExit || p_CurrentState == CollisionState.PostCollision)
            return;
        p_CurrentState = CollisionState.Exited;
        if (CheckTag(other.gameObject.tag))
            this.Exit(other);
    }

    protected abstract override void Enter(Collision other);
    protected abstract override void Stay(Collision other);
    protected abstract override void Exit(Collision other);
}
