/// <summary>
/// Kind of ad video zone; None is the zero, default value.
/// </summary>
public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC // Reward Video
}
