/// <summary>
/// Animation kinds for GUI elements, with None first so it is the default value zero.
/// </summary>
public enum GUI_anim_class {
	None,
	AlphaInOut,
	LineDownBack,
	ScaleOutBack,
	OutBounce,
}
