/*
 * Leads the player to the nearest pickup. On Start it chooses the closest Pickup within 1000
 * units, or destroys itself if there is none. It then flies straight toward that pickup at 25
 * units per second, dropping a fading TrailObject every 0.75 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpellItem : MonoBehaviour {
    [SerializeField] private GameObject TrailObject;
    private Transform selfTransform;
    private Pickup MoveTo;
    private float MoveSpeed = 25f,
                  TrailSpawnTime = 0.75f;

    private void Start() {
        selfTransform = this.transform;
        // Go through found pickups, get distance and choose the closest one to target!
        float dist = 1000f;
        Pickup[] foundObj = GameObject.FindObjectsOfType<Pickup>();
        foreach (Pickup temp in foundObj) {
            float tempDist = (temp.transform.position - selfTransform.position).magnitude;
            if (tempDist < dist) {
                dist = tempDist;
                MoveTo = temp;
            }
        }

        // Destroy this object if it didn't find a target!
        if (MoveTo == null) {
            Destroy(this.gameObject);
            return;
        }

        StartCoroutine(MoveToPickup());
        StartCoroutine(SpawnTrail());
    }

    private IEnumerator MoveToPickup() {
        // Aimed only once, so the heading does not follow a pickup that moves later.
        this.selfTransform.LookAt(MoveTo.transform.position, Vector3.up);
        while (true) {
            // Translate works in local space, so forward is the direction set by LookAt.
            selfTransform.Translate(Vector3.forward * (MoveSpeed * Time.deltaTime));
                // Removed once it is within 5 units of the target. For example, from 50 units away
                // it flies about 1.8 seconds and leaves two trail objects.
                if ((MoveTo.transform.position - selfTransform.position).magnitude < 5f)
                    Destroy(this.gameObject);
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator SpawnTrail() {
        float timer = this.TrailSpawnTime;
        while (true) {
            timer -= Time.deltaTime;
            if (timer < 0f) {
                timer = this.TrailSpawnTime;
                Instantiate(this.TrailObject, selfTransform.position, selfTransform.rotation);
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
