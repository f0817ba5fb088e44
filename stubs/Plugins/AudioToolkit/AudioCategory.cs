// Stand-in for the audio toolkit's AudioCategory, not the real toolkit. Holds its volume.
public class AudioCategory
{
	public readonly string Name;

	public AudioCategory(string name)
	{
		Name = name;
	}

	public float Volume { get; set; } = 1f;
}
