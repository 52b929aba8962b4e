/// <summary>
/// 天赋窗口当前的请求: 天赋升级或天赋重置
/// </summary>
public enum TalentWinBtnType
{
    UpGradeTalent,
    TalentReset
}
