/// <summary>
/// Portrait is zero, the default value of any unset field.
/// </summary>
public enum UniWebViewOrientation {
	Portrait, //The portrait oritentaion constant.
	LandScape //The landscape orientation constant.
}
