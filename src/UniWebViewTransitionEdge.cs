/// <summary>
/// None is zero, so an unset field shows no edge.
/// </summary>
public enum UniWebViewTransitionEdge {
	None, //No edge will be shown in transition
	Top, //Top edge of web view will be shown in transition
	Left, //Left edge of web view will be shown in transition
	Bottom, //Bottom edge of web view will be shown in transition
	Right, //Right edge of web view will be shown in transition
}
