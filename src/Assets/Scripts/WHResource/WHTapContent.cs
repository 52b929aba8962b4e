using LitJson;

public enum WHTapContentEnum
{
    /// <summary>
    /// 生物配置
    /// </summary>
    Org,

    /// <summary>
    /// 工具配置
    /// </summary>
    Tools,

    /// <summary>
    /// 材料配置
    /// </summary>
    Material,

    /// <summary>
    /// 宝箱配置
    /// </summary>
    TreasureBox,

    Books,

    Gem
}

public enum bullet_type
{
	line,
	vertical,
	parabolic
}

/// <summary>
/// Keeps the old and the new organism info side by side for comparison.
/// </summary>
public struct levelupObj
{
	public OrganismsInfo Orginfo_old;
	public OrganismsInfo Orginfo_after;
}
