/// <summary>
/// 遗忘技能窗口的用途: 学习主动技能前遗忘主动技能,或遗忘辅助技能
/// </summary>
public enum ForgetSkillType
{
    Main,
    Assit
}
