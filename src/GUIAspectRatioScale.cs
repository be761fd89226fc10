using UnityEngine;

/// <summary>
/// Scales the overlay's inset against a 2048x1536 base, averaging both axis ratios.
/// </summary>
public class GUIAspectRatioScale : MonoBehaviour
{
private float screenResolutionX;
private float screenResolutionY;
private float baseResolutionX;
private float baseResolutionY;
private float multiplyFactorX;
private float multiplyFactorY;
private float multiplyFactor;

public GUIAspectRatioScale () {
baseResolutionX= 2048;
baseResolutionY= 1536;
}

public virtual void Awake() {
screenResolutionX = Screen.width;
screenResolutionY = Screen.height;
multiplyFactorX = (Screen.width/baseResolutionX);
multiplyFactorY = (Screen.height/baseResolutionY);
// Dividing the sum by 2.5 rather than 2 shrinks the result: at 1024x768 both factors are 0.5,
// giving 0.4.
multiplyFactor = (multiplyFactorX + multiplyFactorY) / 2.5f;
// Rect is a struct, so the fields are edited on a copy and the whole inset written back.
Rect inset = GetComponent<GUITexture>().pixelInset;
inset.x *= multiplyFactor;
inset.width *= multiplyFactor;
inset.y *= multiplyFactor;
inset.height *= multiplyFactor;
GetComponent<GUITexture>().pixelInset = inset;
}

}
