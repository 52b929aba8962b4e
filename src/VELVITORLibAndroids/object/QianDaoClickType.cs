/// <summary>
/// Click outcomes, with Noting as zero, then GetAward and ShowTip.
/// </summary>
public enum QianDaoClickType {
	Noting,
	GetAward,
	ShowTip,
}
