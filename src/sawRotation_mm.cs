/*
 * Spins the object about its local up axis at speed degrees per second.
 */
using UnityEngine;

public class sawRotation_mm : MonoBehaviour
{
public float speed;

public sawRotation_mm () {
speed= 200;
}

public virtual void Update() {
transform.Rotate(Vector3.up, (speed * Time.deltaTime));
}

}
