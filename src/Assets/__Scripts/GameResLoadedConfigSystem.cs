/// <summary>
/// 游戏资源加载路径配置: 按资源所在位置和资源类别给出加载目录
/// </summary>
public class GameResLoadedConfigSystem
{
    /// <summary>
    /// 信息配置类资源的目录
    /// </summary>
    public static string info_str = "config";

    private static GameResLoadedConfigSystem instance;

    public static GameResLoadedConfigSystem GetInstance()
    {
        if (instance == null)
        {
            instance = new GameResLoadedConfigSystem();
        }
        return instance;
    }

    /// <summary>
    /// 取得资源的加载目录
    /// </summary>
    /// <param name="resLocation">1: 包内Resources(返回Resources.Load用的相对目录);其它: 更新下载到本地的目录</param>
    /// <param name="resFolder">资源类别目录</param>
    public string GetResLoadPathName(int resLocation, string resFolder)
    {
        if (resLocation == 1)
        {
            return resFolder;
        }
        return ResourceManager.ReturnOS_Path(resFolder);
    }
}
