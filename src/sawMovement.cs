/*
 * Spins a 2D rigidbody with constant torque and pushes it left each physics step, while clamping
 * its height to within 0.1 of where it started.
 */
using UnityEngine;

public class sawMovement : MonoBehaviour
{
public float power;
private GameObject thisGameObj;
public float rotateForce;
public float rotateDrag;
public float rotation;
public float translateSpeed;
private float startingYpos;

public sawMovement () {
power= 0.7f;
rotateForce= 100;
rotateDrag= 10;
rotation= 1f;
translateSpeed= 0.7f;
}
public virtual void Awake() {
thisGameObj = gameObject;
}

public virtual void Start() {
startingYpos = thisGameObj.rigidbody2D.transform.position.y;
}

public virtual void FixedUpdate() {
thisGameObj.rigidbody2D.AddTorque(rotation * rotateForce);
thisGameObj.rigidbody2D.angularDrag = rotateDrag;
thisGameObj.rigidbody2D.AddForce(new Vector2(-translateSpeed, 0));
Vector3 position = thisGameObj.rigidbody2D.transform.position;
// The clamp runs after the forces so the saw never drifts more than 0.1 units vertically; for
// example, a start of 2.0 allows 1.9 to 2.1.
position.y = Mathf.Clamp(thisGameObj.transform.position.y, startingYpos - 0.1f, startingYpos + 0.1f);
thisGameObj.rigidbody2D.transform.position = position;
}

}
