/// <summary>
/// Layer 8 holds the tanks' armour colliders; a shot's ray tests armour and scenery (layer 0).
/// </summary>
public static class ShootableLayers {
	public const int TankArmorLayer = 8;
	public const int LayerMask = 1 << 0 | 1 << TankArmorLayer;
}
