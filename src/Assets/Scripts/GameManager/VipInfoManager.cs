using System;

/// <summary>
/// VIP信息管理: 读取VIP等级配置
/// </summary>
public class VipInfoManager : IDisposable, ManagerInterface
{
    private VipInfoConfig vipInfoConfig;

    public void Initialize()
    {
        if (vipInfoConfig == null)
        {
            vipInfoConfig = new VipInfoConfig();
        }
        vipInfoConfig.LoadConfig();
    }

    public void Dispose()
    {
        if (vipInfoConfig != null)
        {
            vipInfoConfig.Dispose();
        }
    }

    /// <summary>
    /// 按VIP等级取VIP信息
    /// </summary>
    public VipInfo GetVipInfoByLevel(int vipLevel)
    {
        return vipInfoConfig.GetVipInfoByLevel(vipLevel);
    }
}
