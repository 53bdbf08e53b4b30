/// <summary>
/// The three bonus popups: swamp boots, nipper and gas mask.
/// </summary>
public enum BonusPopupType
{
	SwampBoots,
	Nipper,
	GasMask
}
