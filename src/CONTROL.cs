/// <summary>
/// How the player turns the vehicle in the air: throttle and brake tilt it, the other way round,
/// the tilt buttons alone, or the device's tilt.
/// </summary>
public enum CONTROL {
	TILT,
	INVERSE_TILT,
	INDEPENDENT,
	ACCELERO
}
