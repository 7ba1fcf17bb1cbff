/*
 * Shrinks its object from its starting scale to zero over ScaleDownLength seconds while turning
 * slowly, then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrailObject : MonoBehaviour {
    private Transform selfTransform;
    [SerializeField] private float ScaleDownLength = 1.25f;

    private void Start() {
        this.selfTransform = this.transform;
        this.StartCoroutine(ScaleDown());
    }

    private IEnumerator ScaleDown() {
        Vector3 start = selfTransform.localScale;
        float lerp = 0f;
        while (lerp < 1f) {
            // With the default 1.25 seconds, the object is at half size after about 0.625 seconds.
            lerp += Time.deltaTime / this.ScaleDownLength;
            selfTransform.Rotate(0f, 5f * Time.deltaTime, 0f);
            selfTransform.localScale = Vector3.Lerp(start, Vector3.zero, lerp);
            yield return new WaitForEndOfFrame();
        }
        Destroy(this.gameObject);
    }
}
