/*
 * Spins the object every frame about each enabled axis at RotateSpeed degrees per second, using
 * Transform.Rotate in local space.
 */
using UnityEngine;

public class Rotate3DObjInPlace : MonoBehaviour {

    private Transform selfTransform;

	[SerializeField] private bool RotateX;
	[SerializeField] private bool RotateY;
	[SerializeField] private bool RotateZ = true;
	[SerializeField] private float RotateSpeed = 10;

	void Start ()
	{
        selfTransform = transform;
	}
	
	void Update ()
	{
        Vector3 AmountToRotate = Vector3.zero;
        if (RotateX)
        {
            AmountToRotate.x += (RotateSpeed * Time.deltaTime);
        }
        if (RotateY)
        {
            AmountToRotate.y += (RotateSpeed * Time.deltaTime);
        }
        if (RotateZ)
        {
            AmountToRotate.z += (RotateSpeed * Time.deltaTime);
        }
        // Example: RotateSpeed 10 at 60 fps turns each enabled axis about 0.17 degrees per frame.
        selfTransform.Rotate(AmountToRotate);
	}
}
