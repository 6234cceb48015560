/*
 * Plays a clip named clipName through one AudioSource that is created on first use.
 */
using UnityEngine;

public static class AudioHelper
{
	static AudioSource _source;

	public static void Play(string clipName)
	{
		if (_source == null)
		{
			_source = new GameObject("Audio").AddComponent<AudioSource>();
		}
		AudioClip clip = new AudioClip();
		clip.name = clipName;
		_source.PlayOneShot(clip);
	}
}
