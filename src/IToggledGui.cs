/// <summary>
/// A group of on-screen controls that the race shows, hides and enables as one.
/// </summary>
public interface IToggledGui {
	void SetVisible (bool state);
	bool IsVisible ();
	void SetEnable (bool state);
}
