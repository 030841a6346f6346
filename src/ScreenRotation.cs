/// <summary>
/// Screen orientation choice; Vertical is the zero default.
/// </summary>
public enum ScreenRotation {
	Vertical,
	Horizontal
}
