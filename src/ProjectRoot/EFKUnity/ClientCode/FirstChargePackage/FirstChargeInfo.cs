using System.Collections.Generic;

/// <summary>
/// 首充礼包信息 (guide/FirstInfo)
/// </summary>
public class FirstChargeInfo : NetExcepitonData
{
    /// <summary>
    /// 1:可以购买 2:不可以购买 3:可以领取奖励
    /// </summary>
    public int info;
    public List<FirstChargeAwardInfo> award;
}

/// <summary>
/// 首充礼包的一项奖励: 道具id和数量(同Content)
/// </summary>
public class FirstChargeAwardInfo : Content
{
}

/// <summary>
/// 领取首充礼包的结果 (guide/FirstAward), status==1 领取成功
/// </summary>
public class FirstChargeAward : NetExcepitonData
{
}
