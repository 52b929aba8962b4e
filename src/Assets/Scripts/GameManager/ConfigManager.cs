using System;

/// <summary>
/// 配置管理: 登录后开始游戏前检查配置表是否需要更新
/// </summary>
public class ConfigManager : IDisposable, ManagerInterface
{
    public void Initialize()
    {
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// 配置表随游戏发布在StreamingAssets/config下,没有需要下载的更新,直接继续
    /// </summary>
    public void CheckConfigsUpdate(Action onFinishCheck)
    {
        if (onFinishCheck != null)
        {
            onFinishCheck();
        }
    }
}
