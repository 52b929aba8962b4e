/// <summary>
/// 植物变化窗口收到的返回数据类型
/// </summary>
public enum GetBackOrgType
{
    /// <summary>
    /// ImproveChangeOrganismNetData: 品质、成长、进化、技能
    /// </summary>
    improveChangeOrganismNetData,
    /// <summary>
    /// StrengthenOrgNetData: 属性强化
    /// </summary>
    strengthenOrgNetData,
    /// <summary>
    /// SynthesisOrgNetData: 植物合成
    /// </summary>
    synthesisOrgNetData
}
