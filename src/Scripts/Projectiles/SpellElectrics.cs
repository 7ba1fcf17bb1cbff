/*
 * Lights the nearest room for ten seconds. On Start it removes any earlier instance, finds the
 * closest RoomLighting within 1000 units and switches it on. It then spins slowly until ten
 * seconds pass, when it switches that light off and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpellElectrics : MonoBehaviour {
    private Transform selfTransform;
    private RoomLighting nearestScript;
    private float InstanceTime;

    private void Start() {
        // Runs before the new light is switched on, so an older instance lighting the same room
        // turns it off first rather than afterwards.
        this.DeleteOldInstances();
        selfTransform = this.transform;
        // Get the nearest light object and light it up
        float dist = 1000f;
        RoomLighting[] foundObjects = FindObjectsOfType<RoomLighting>();
        foreach (RoomLighting temp in foundObjects) {
            float tempDist = (temp.transform.position - selfTransform.position).magnitude;
            if (tempDist < dist) {
                dist = tempDist;
                nearestScript = temp;
            }
        }
        nearestScript.THROWTHEMLIGHTS(true);
        StartCoroutine(DestroyAfterTime());
    }

    private IEnumerator DestroyAfterTime() {
        while (true) {
            InstanceTime += Time.deltaTime;
            selfTransform.Rotate(0f, 5f * Time.deltaTime, 0f);
            if (InstanceTime > 10f) {
                this.DeleteThis();
            }
            yield return new WaitForEndOfFrame();
        }
    }

    protected void DeleteThis() {
        nearestScript.THROWTHEMLIGHTS(false);
        Destroy(this.gameObject);
    }

    protected void DeleteOldInstances() {
        SpellElectrics[] found = FindObjectsOfType<SpellElectrics>();
        foreach (SpellElectrics item in found)
            if (item != this)
                item.DeleteThis();
    }
}
