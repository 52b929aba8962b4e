/// <summary>
/// 引导箭头的指向
/// </summary>
public enum ArrowDerection
{
    ToawardsDown,
    ToawardsUp,
    ToawardsLeft,
    ToawardsRight
}
