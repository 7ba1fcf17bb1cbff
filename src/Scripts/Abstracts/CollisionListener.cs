/*
 * Base for physics-driven listeners. On Start it resets the state to Normal, records every
 * Collider on this object and its children, and then calls the subclass's SetupVariables.
 * Subclasses route Unity collision events into the Enter, Stay and Exit hooks once CheckTag
 * accepts the other object's tag. An accepted hit can start PostCollisionDelay. That coroutine
 * holds the state at PostCollision for p_DelayLength seconds, optionally with all the recorded
 * colliders switched off. While the state is PostCollision, CheckTag rejects every tag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]
public abstract class CollisionListener : MonoBehaviour {
    protected enum CollisionState {
        Normal,
        Entered,
        Stay,
        Exited,
        PostCollision
    }
    protected CollisionState p_CurrentState { get; set; }
    /// <summary>
    /// Empty until SetupVariables fills or replaces it, and while it is empty CheckTag rejects
    /// every tag.
    /// </summary>
    protected List<string> p_TagsToCheck = new List<string>();
    protected List<Collider> p_Colliders { get; private set; }
    [Header("Collision Options")]

    [SerializeField] protected bool p_CheckEnter = true;
    [SerializeField] protected bool p_CheckStay = true, p_CheckExit = true;

    [SerializeField, Header("Post-Collision Handling")]
    protected bool p_DelayAfterCollision = false;
    [SerializeField] protected float p_DelayLength = 1f;
    [SerializeField, Space(5f)]
    protected bool p_DisableCollidersAfterCollision = false;

    private void Start() {
        this.p_CurrentState = CollisionState.Normal;
        this.p_Colliders = GetComponentsInChildren<Collider>().ToList();
        // Runs last, so overrides can rely on the state and collider list being set, and may
        // overwrite the serialized check flags.
        this.SetupVariables();
    }

    protected virtual void Enter(Collision coll) { }
    protected virtual void Enter(Collider other) { }
    protected virtual void Stay(Collision coll) { }
    protected virtual void Stay(Collider other) { }
    protected virtual void Exit(Collision coll) { }
    protected virtual void Exit(Collider other) { }

    protected bool CheckTag(string tag) {
        // A match while not locked out is the only way the delay coroutine starts, so hits that
        // arrive during the delay cannot stack a second one.
        if (this.p_TagsToCheck.Contains(tag) && this.p_CurrentState != CollisionState.PostCollision) {
            if (this.p_DelayAfterCollision)
                this.StartCoroutine(PostCollisionDelay());
            return true;
        } else return false;
    }

    private IEnumerator PostCollisionDelay() {
        p_CurrentState = CollisionState.PostCollision;
        if (p_DisableCollidersAfterCollision) {
            for (int loop = 0; loop < this.p_Colliders.Count; loop++)
                this.p_Colliders[loop].enabled = false;
        }
        yield return new WaitForSeconds(this.p_DelayLength);
        this.p_CurrentState = CollisionState.Normal;
        if (p_DisableCollidersAfterCollision) {
            for (int loop = 0; loop < this.p_Colliders.Count; loop++)
                this.p_Colliders[loop].enabled = true;
        }
    }

    protected virtual void DeleteThis() {
        Destroy(this.gameObject);
    }

    protected abstract void SetupVariables();
}
