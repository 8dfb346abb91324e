/// <summary>
/// A damage multiplier for one hit style; 1 is the default.
/// </summary>
[System.Serializable]
public class DamagerResistance {
	public HIT_STYLE typeOfDamage;
	public float multiplier = 1;
}
