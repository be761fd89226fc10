// Small working replacement for the NGUI user-interface package: the calls the scripts make, done through the engine stand-in.
using UnityEngine;

public static class NGUITools
{
	static AudioSource source;

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	// Plays the clip once, at that volume and pitch, on the interface's own AudioSource, added when there is none.
	public static void PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (!source)
			source = new GameObject("NGUI Sound").AddComponent<AudioSource>();
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
	}
}

public class UILabel : MonoBehaviour
{
	public string text;
}
