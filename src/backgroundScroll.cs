/*
 * Scrolls the main texture sideways over time, wrapping the offset into 0 to 1.
 */
using UnityEngine;

public class backgroundScroll : MonoBehaviour
{
public float scrollSpeed;

public backgroundScroll () {
scrollSpeed= 0.2f;
}

public virtual void Update() {
float offset = Time.time * scrollSpeed;
offset %= 1;
renderer.material.mainTextureOffset= new Vector2(offset,0);
}

}
