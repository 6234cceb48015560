// Stand-in for Unity's sound: a device, so playing a clip only reports it.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("Sound: " + clip.name);
		}
	}
}
