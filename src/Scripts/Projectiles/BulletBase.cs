/*
 * A projectile that pushes itself along its forward axis every frame. It explodes when it enters a
 * collision with one of its listed tags, or after 2.5 seconds, whichever comes first. Exploding
 * shakes the screen, plays the explosion sound, spawns the Explosion prefab and destroys the
 * bullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletBase : OnCollisionListener {
    private Rigidbody BulletRigidbody;
    [SerializeField] private GameObject Explosion;
    protected float p_MoveSpeed = 200f,
                    p_DeleteTime = 2.5f;

    protected override void SetupVariables() {
        p_TagsToCheck = new List<string>() {
            "Floors", "Walls", "Doors", "PlayerBullets", "EnemyBullets"
        };
        BulletRigidbody = this.GetComponent<Rigidbody>();
        // Overrides the serialized flags, so only enter events are handled.
        p_CheckEnter = true;
        p_CheckStay = false;
        p_CheckExit = false;
        StartCoroutine(Move());
        StartCoroutine(DeleteAfterTime());
    }

    protected override void Enter(Collision other) {
        // Stops the timeout so it cannot run DeleteObj a second time before Destroy takes effect.
        this.StopAllCoroutines();
        DeleteObj();
    }

    protected override void Stay(Collision other) {
    }

    protected override void Exit(Collision other) {
    }

    private IEnumerator Move() {
        while (true) {
            // Force is added every frame, so the bullet keeps accelerating along forward.
            BulletRigidbody.AddForce(this.transform.forward * this.p_MoveSpeed);
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator DeleteAfterTime() {
        yield return new WaitForSeconds(p_DeleteTime);
        DeleteObj();
    }

    protected void DeleteObj() {
        ScreenShake.Instance.Shake(1.5f, 0.35f);
        EffectsMaster.Instance.PlayClip((int)SoundEffectType.Explosion);
        GameObject temp = Instantiate(Explosion, this.transform.position, this.transform.rotation);
        temp.transform.localScale = Vector3.one;
        Destroy(this.gameObject);
    }
}
