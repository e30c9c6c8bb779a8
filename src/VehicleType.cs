/// <summary>
/// Each value but None indexes EnemyManager.vehicles.
/// </summary>
public enum VehicleType {
	None = -1,
	Motorcycle,
	ATV,
	MiniMX,
	Scooter,
	Superbike,
	Car
}
