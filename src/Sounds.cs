/// <summary>
/// Global sound switch, on by default; UISounds.PlayClick reads it first.
/// </summary>
public static class Sounds {
	public static bool SoundEnabled = true;
}
