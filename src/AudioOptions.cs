// Opciones de reproduccion de un Audio, que el AudioManager aplica a su AudioSource.
[System.Serializable]
public class AudioOptions
{
	public float volume;
	public bool loop;
	public bool playOnAwake;
	public float pitch;
	public int priority;

	public AudioOptions(float volume, bool loop, bool playOnAwake, float pitch, int priority)
	{
		this.volume = volume;
		this.loop = loop;
		this.playOnAwake = playOnAwake;
		this.pitch = pitch;
		this.priority = priority;
	}
}
