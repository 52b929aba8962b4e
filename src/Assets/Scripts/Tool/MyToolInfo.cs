/// <summary>
/// 存储当前玩家道具背包道具信息 toolId == 道具ID， ToolAmount==道具的数量 
/// </summary>
public class MyToolInfo
{
    private int toolId;
    public int ToolAmount;

    private ToolInfo toolInfo = null;

    public MyToolInfo()
    { }

    public MyToolInfo(int toolId, int toolAmount)
    {
        this.toolId = toolId;
        this.ToolAmount = toolAmount;
    }
    public int ToolId
    {
        get { return toolId; }
        private set { }
    }
    /// <summary>
    /// Looks the tool up through ToolManager on first use and caches it; a null result isn't
    /// cached, so later calls try the lookup again.
    /// </summary>
    public ToolInfo GetToolInfo()
    {
        if (toolInfo == null)
        {
            toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(toolId);
        }
        return toolInfo;
    }
}
