/// <summary>
/// Parameterless void delegate type; any method or lambda with no arguments and no result can be
/// assigned to it.
/// </summary>
public delegate void BoneAnimationFinishEvent();
