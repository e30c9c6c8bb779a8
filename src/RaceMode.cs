/// <summary>
/// A race alone, or against another player over the network.
/// </summary>
public enum RaceMode {
	Offline,
	Multiplayer
}
