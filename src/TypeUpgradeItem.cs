/// <summary>
/// Starts at 1, so the next two are 2 and 3; none is zero.
/// </summary>
public enum TypeUpgradeItem
{
	typeMissile = 1, //Cac gia tri nativeId phai >0
	typeSupport,
	typeShield 
}
