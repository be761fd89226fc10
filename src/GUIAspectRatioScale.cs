using UnityEngine;

/// <summary>
/// Scales the overlay's inset against a 2048x1536 base, averaging both axis ratios.
/// </summary>
[System.Serializable]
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
multiplyFactor = ((float)(multiplyFactorX + multiplyFactorY) / 2.5f);
float temp2= GetComponent<GUITexture>().pixelInset.x * multiplyFactor;
// Rect is a struct, so each field is edited on a copy and the whole inset written back.
Rect temp3 = GetComponent<GUITexture>().pixelInset;
temp3.x = temp2;
GetComponent<GUITexture>().pixelInset = temp3;

temp2= GetComponent<GUITexture>().pixelInset.width * multiplyFactor;
temp3 = GetComponent<GUITexture>().pixelInset;
temp3.width = temp2;
GetComponent<GUITexture>().pixelInset = temp3;

temp2= GetComponent<GUITexture>().pixelInset.y * multiplyFactor;
temp3 = GetComponent<GUITexture>().pixelInset;
temp3.y = temp2;
GetComponent<GUITexture>().pixelInset = temp3;

temp2= GetComponent<GUITexture>().pixelInset.height * multiplyFactor;
temp3 = GetComponent<GUITexture>().pixelInset;
temp3.height = temp2;
GetComponent<GUITexture>().pixelInset = temp3;
}

}
