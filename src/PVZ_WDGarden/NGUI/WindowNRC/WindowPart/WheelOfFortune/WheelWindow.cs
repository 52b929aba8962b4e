using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 幸运转盘窗口: 显示活动时间,奖品,抽奖花费;免费/一次/十次抽奖先弹出确认框(WheelTipsWindow),抽奖结果显示在结果栏
/// </summary>
public class WheelWindow : NGUI_windowBase
{
    /// <summary>
    /// 活动时间
    /// </summary>
    public UILabel TimeLabel;
    /// <summary>
    /// 抽一次的花费
    /// </summary>
    public UILabel OnceCostLabel;
    /// <summary>
    /// 抽十次的花费
    /// </summary>
    public UILabel TenCostLabel;
    /// <summary>
    /// 金券余额
    /// </summary>
    public UILabel BalanceLabel;
    public UIButton FreeButton;
    public UIButton OnceButton;
    public UIButton TenButton;
    /// <summary>
    /// 转盘上的奖品
    /// </summary>
    public UIGrid RewardRoot;
    /// <summary>
    /// 抽到的道具
    /// </summary>
    public UIGrid ResultRoot;
    /// <summary>
    /// 道具格子模板: 子物体Icon(UITexture),Count(UILabel),长按提示WheelToolTips
    /// </summary>
    public GameObject ToolTemplate;

    private WheelDataClass.DialInfoInfo dialInfo;

    /// <summary>
    /// 初始化转盘窗口
    /// </summary>
    public void InitWheelWindow(WheelDataClass.DialInfoInfo dialInfo)
    {
        this.dialInfo = dialInfo;
        TimeLabel.text = FormatTime(dialInfo.st) + " - " + FormatTime(dialInfo.et);
        OnceCostLabel.text = dialInfo.money_1.ToString();
        TenCostLabel.text = dialInfo.money_10.ToString();
        BalanceLabel.text = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count.ToString();
        ShowTools(RewardRoot, dialInfo.reward);
        ShowTools(ResultRoot, null);
        DefaultButtonStatus();
    }

    /// <summary>
    /// 显示抽奖结果
    /// </summary>
    public void GetdialLotteryInfoDate(WheelDataClass.DialLotteryInfo lotteryInfo)
    {
        dialInfo.has_free = lotteryInfo.has_free;
        BalanceLabel.text = lotteryInfo.balance.ToString();
        ShowTools(ResultRoot, lotteryInfo.tools);
        DefaultButtonStatus();
    }

    /// <summary>
    /// 恢复抽奖按钮: 有免费次数时只显示免费按钮
    /// </summary>
    public void DefaultButtonStatus()
    {
        bool hasFree = dialInfo.has_free == 1;
        FreeButton.gameObject.SetActive(hasFree);
        OnceButton.gameObject.SetActive(!hasFree);
        SetButtonsEnable(true);
    }

    private void SetButtonsEnable(bool isEnable)
    {
        FreeButton.collider.enabled = isEnable;
        OnceButton.collider.enabled = isEnable;
        TenButton.collider.enabled = isEnable;
    }

    /// <summary>
    /// 弹出抽奖确认框
    /// </summary>
    /// <param name="type">1 免费, 2 一次, 3 十次</param>
    private void OpenLotteryTips(int type)
    {
        SetButtonsEnable(false);
        WheelTipsWnidow tipsWindow = GameManager.GetInstance().NGUIManager.OpenWindow<WheelTipsWnidow>("WheelTipsWindow");
        if (tipsWindow == null)
        {
            DefaultButtonStatus();
            return;
        }
        tipsWindow.SetFatherWindow(this);
        switch (type)
        {
            case 1:
                tipsWindow.InitWheelGratisWnidow();
                break;
            case 2:
                tipsWindow.InitWheelOnceWnidow();
                break;
            case 3:
                tipsWindow.InitTwiceWindow();
                break;
        }
    }

    private void ShowTools(UIGrid root, List<RewardToolInfo> tools)
    {
        NGUIManager.ClearUIGrid(root);
        if (tools == null)
        {
            return;
        }
        foreach (RewardToolInfo tool in tools)
        {
            GameObject cell = NGUITools.AddChild(root.gameObject, ToolTemplate);
            cell.SetActive(true);
            cell.name = "Tool" + tool.id;
            UnityUtilty.GetNGUIPart<UITexture>(cell.transform, "Icon").mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(tool.id);
            UnityUtilty.GetNGUIPart<UILabel>(cell.transform, "Count").text = tool.amount.ToString();
            WheelToolTips toolTips = cell.GetComponent<WheelToolTips>();
            if (toolTips != null)
            {
                toolTips.SetToolButtonId(tool.id);
            }
        }
        root.repositionNow = true;
    }

    private string FormatTime(int timestamp)
    {
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
        return time.ToString("MM-dd HH:mm");
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "FreeButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                OpenLotteryTips(1);
                break;
            case "OnceButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                OpenLotteryTips(2);
                break;
            case "TenButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                OpenLotteryTips(3);
                break;
            case "CloseButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                HideWindow(true);
                break;
        }
    }
}
