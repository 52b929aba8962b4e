/// <summary>
/// 奖励道具的说明提示框
/// </summary>
public class VIPRewardButtonTips : ComToolTips
{
    public void InitRewardButtonTips(int toolId)
    {
        initPanel(GameManager.GetInstance().ToolManager.GetToolInfoByID(toolId));
    }
}
