/// <summary>
/// 技能名称特效: 显示技能等级和名称, 一段时间后消失
/// </summary>
public class effect_ctrl_forSkill : pvz_monobase
{
    public UILabel label;

    /// <summary>
    /// 显示时间
    /// </summary>
    public float lifeTime = 1.5f;

    private void Start()
    {
        Destroy(gameObject, lifeTime);
    }
}
