/// <summary>
/// 战斗中生物头顶的血条
/// </summary>
public class BloodBarControl : pvz_monobase
{
    /// <summary>
    /// 血量(fillAmount = 当前生命/生命上限)
    /// </summary>
    public UIFilledSprite HpBar;
}
