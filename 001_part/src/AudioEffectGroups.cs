/// <summary>
/// Per-hit-style sound settings, each with up to three clip variants.
/// </summary>
[System.Serializable]
public class AudioEffectGroups {
	public AudioEffectSetup punch;
	public AudioEffectSetup blunt;
	public AudioEffectSetup blade;
	public AudioEffectSetup heavyBlade;
	public AudioEffectSetup bullet;
}
