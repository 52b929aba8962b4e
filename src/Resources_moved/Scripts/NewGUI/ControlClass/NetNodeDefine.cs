/// <summary>
/// 网络请求节点ID定义(各功能一组, 不与其他请求ID重复)
/// </summary>
public static class NetNodeDefine
{
    /// <summary>
    /// 玉石矿洞
    /// </summary>
    public enum JewelMineRequest
    {
        JewelMine_GetGateInfo = 2001,   //获取关卡信息
        JewelMine_BeatZombie,           //挑战关卡
        JewelMine_AddBeatTimes          //增加挑战次数
    }

    /// <summary>
    /// 团购活动
    /// </summary>
    public enum GroupBuyRequest
    {
        Get_GroupBuyInfoData = 2101,    //团购信息
        Get_GroupBuyInfoBuyData,        //团购购买
        Get_GroupBuyInfoExchangeData    //团购兑换
    }
}
