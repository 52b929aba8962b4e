/*
 * Detail page for one item in the picture book. InitPictrueToolWindow fetches the item's static
 * info by id, sets the icon when one is found, and fills in the name, id, sell price, description
 * and use effect. The close button hides the window without playing a sound.
 */
using UnityEngine;

public class PictrueToolWindow : NGUI_windowBase
{
    /// <summary>
    /// 物品图标
    /// </summary>
    public UITexture TextureIcon;
    /// <summary>
    /// 物品名字
    /// </summary>
    public UILabel ToolName;
    /// <summary>
    /// 物品编号
    /// </summary>
    public UILabel ToolNumber;
    /// <summary>
    /// 物品价格
    /// </summary>
    public UILabel ToolPrice;
    /// <summary>
    /// 使用效果
    /// </summary>
    public UILabel use_result;
    /// <summary>
    /// 物品描述
    /// </summary>
    public UILabel describe;
    /// <summary>
    /// 初始化图鉴
    /// </summary>
    /// <param name="toolId">物品id</param>
    public void InitPictrueToolWindow(int toolId)
    {
        SetWindowCollider();

        //通过物品ID获取物品静态信息
        ToolInfo toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(toolId);
        // The tool info is used with no null check here and below, so toolId must be a known item.
        Texture2D tx2d = GameManager.GetInstance().ToolManager.GetIconByImgID(toolInfo.ToolImgId);
        if (tx2d != null)
            TextureIcon.mainTexture = tx2d;

        ToolName.text = toolInfo.ToolName.ToString();
        ToolNumber.text = toolInfo.Toolid.ToString();
        ToolPrice.text = toolInfo.ToolSellPrice.ToString();
        describe.text = toolInfo.ToolDescribe.ToString();
        use_result.text = toolInfo.ToolUseResult.ToString();

    }
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);

        switch (button.name)
        {
            case "CloseButton":
                HideWindow();
                break;

        }
    }
}
