/*
 * Plays a sound for one chosen UI event and can load a scene after it. Hover enter or exit plays
 * audioClip through NGUITools. Press, release or click instead starts StartLevel, which plays the
 * clip on this object's AudioSource. Once that wait ends, StartLevel may switch the scene.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Interaction/Button Sound")]
public class Button_Sound : MonoBehaviour 
{
	/// <summary>
	/// Trigger methods
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	
	public AudioClip audioClip;
	public Trigger trigger;
	public string levelName;
	public float volume = 1f;
	public float pitch = 1f;

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			// Only the hover edge that matches trigger plays the sound: with OnMouseOut, entering
			// does nothing and leaving plays once.
			if (isOver && trigger == Trigger.OnMouseOver ||
			    !isOver && trigger == Trigger.OnMouseOut)
			{
				NGUITools.PlaySound(audioClip, volume, pitch);
			}
		}
	}

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (isPressed && trigger == Trigger.OnPress ||
			    !isPressed && trigger == Trigger.OnRelease)
			{
				StartCoroutine (StartLevel ());
			}
		}
	}
	
	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			StartCoroutine (StartLevel ());
		}
	}
	
	IEnumerator StartLevel ()
	{
		
		audio.PlayOneShot (audioClip);
		
		// The wait lasts as long as the AudioSource's own assigned clip, which may differ from
		// audioClip.
		yield return new WaitForSeconds (audio.clip.length);
		
		// The scene loads only if levelName is non-empty and the source has stopped playing.
		if (!string.IsNullOrEmpty (levelName) && !audio.isPlaying)
		{
			Application.LoadLevel (levelName);
		}
	}
}
