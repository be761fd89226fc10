/*
 * Each physics step applies constant torque and a leftward force to the 2D rigidbody, resets
 * angular drag, then pins its height to within 0.1 of the starting height captured in Start.
 */
using UnityEngine;

public class saw_rotation : MonoBehaviour
{
public float power;
public float torqueLimit;
private GameObject thisGameObj;
public float rotateForce;
public float rotateDrag;
public float rotation;
public float translateSpeed;
private float startingYpos;

public saw_rotation () {
power= 0.7f;
torqueLimit= 140f;
rotateForce= 100;
rotateDrag= 10;
rotation= 1f;
translateSpeed= 0.7f;
}
public virtual void Awake() {
thisGameObj = gameObject;
}

public virtual void Start() {
// Start runs after Awake, so thisGameObj is already set when the starting height is read.
startingYpos = thisGameObj.rigidbody2D.transform.position.y;
}

public virtual void FixedUpdate() {
rigidbody2D.AddTorque(rotation * rotateForce);
rigidbody2D.angularDrag = rotateDrag;
thisGameObj.rigidbody2D.AddForce(new Vector2(-translateSpeed, 0));
Vector3 position = thisGameObj.rigidbody2D.transform.position;
position.y = Mathf.Clamp(thisGameObj.transform.position.y, startingYpos - 0.1f, startingYpos + 0.1f);
thisGameObj.rigidbody2D.transform.position = position;
}

}
