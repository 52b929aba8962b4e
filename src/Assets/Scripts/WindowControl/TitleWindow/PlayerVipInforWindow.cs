using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家VIP信息窗口: VIP玩家显示等级,经验,剩余时间,特权和每日奖励(可领取);非VIP玩家显示VIP特权和开通按钮
/// </summary>
public class PlayerVipInforWindow : NGUI_windowBase
{
    /// <summary>
    /// VIP玩家显示的内容
    /// </summary>
    public GameObject VipRoot;
    /// <summary>
    /// 非VIP玩家显示的内容
    /// </summary>
    public GameObject NotVipRoot;
    /// <summary>
    /// VIP等级图标
    /// </summary>
    public UISprite VipLevelSprite;
    /// <summary>
    /// VIP剩余天数
    /// </summary>
    public UILabel VipTimeLabel;
    /// <summary>
    /// VIP经验
    /// </summary>
    public UILabel VipExpLabel;
    /// <summary>
    /// VIP经验条
    /// </summary>
    public UISlider VipExpBar;
    /// <summary>
    /// VIP特权描述
    /// </summary>
    public UILabel PrivilegeLabel;
    /// <summary>
    /// 每日VIP奖励
    /// </summary>
    public UIGrid RewardRoot;
    /// <summary>
    /// 奖励道具模板: 子物体Icon(UITexture),Count(UILabel)
    /// </summary>
    public GameObject RewardTemplate;
    /// <summary>
    /// 领取每日VIP奖励
    /// </summary>
    public UIButton GetAwardButton;

    /// <summary>
    /// 显示VIP玩家的信息
    /// </summary>
    public void InitVipInfor()
    {
        SetWindowCollider();
        VipRoot.SetActive(true);
        NotVipRoot.SetActive(false);
        PlayerDataClass.PlayerInfo playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
        VipInfo vipInfo = ShowVipPrivilege(playerInfo.VIP_level);

        VipTimeLabel.text = Mathf.CeilToInt(playerInfo.VIP_endtime / 86400f).ToString();
        if (vipInfo != null && vipInfo.MaxExperience > 0)
        {
            VipExpLabel.text = playerInfo.VIP_exp + " / " + vipInfo.MaxExperience;
            VipExpBar.sliderValue = Mathf.Clamp01((float)playerInfo.VIP_exp / vipInfo.MaxExperience);
        }
        else
        {
            VipExpLabel.text = playerInfo.VIP_exp.ToString();
            VipExpBar.sliderValue = 1;
        }
        GetAwardButton.gameObject.SetActive(playerInfo.vaward == 1);
    }

    /// <summary>
    /// 显示非VIP玩家可获得的VIP特权
    /// </summary>
    public void InitNotVipInfor()
    {
        SetWindowCollider();
        VipRoot.SetActive(false);
        NotVipRoot.SetActive(true);
        ShowVipPrivilege(Mathf.Max(1, GameManager.GetInstance().PlayerManager.playerInfo.VIP_level));
        GetAwardButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示某一VIP等级的图标,特权和每日奖励
    /// </summary>
    private VipInfo ShowVipPrivilege(int vipLevel)
    {
        VipLevelSprite.spriteName = vipLevel.ToString();
        NGUIManager.ClearUIGrid(RewardRoot);
        VipInfo vipInfo = GameManager.GetInstance().VipInfoManager.GetVipInfoByLevel(vipLevel);
        if (vipInfo == null)
        {
            PrivilegeLabel.text = string.Empty;
            return null;
        }
        PrivilegeLabel.text = vipInfo.Describe;
        foreach (RewardToolInfo tool in vipInfo.RewardTools)
        {
            GameObject cell = NGUITools.AddChild(RewardRoot.gameObject, RewardTemplate);
            cell.SetActive(true);
            cell.name = "Reward" + tool.id;
            UnityUtilty.GetNGUIPart<UITexture>(cell.transform, "Icon").mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(tool.id);
            UnityUtilty.GetNGUIPart<UILabel>(cell.transform, "Count").text = tool.amount.ToString();
        }
        RewardRoot.repositionNow = true;
        return vipInfo;
    }

    /// <summary>
    /// 领取每日VIP奖励: 奖励道具放入仓库(PlayerManager收到返回后刷新本窗口)
    /// </summary>
    private void GetVipAward()
    {
        GameManager.GetInstance().PlayerManager.SendVipAward((obj) =>
        {
            PlayerDataClass.PlayerInfo playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
            VipInfo vipInfo = GameManager.GetInstance().VipInfoManager.GetVipInfoByLevel(playerInfo.VIP_level);
            if (vipInfo != null)
            {
                foreach (RewardToolInfo tool in vipInfo.RewardTools)
                {
                    GameManager.GetInstance().WareHouseManager.AddTool(tool.id, tool.amount);
                }
            }
            playerInfo.vaward = 0;
        });
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "CloseButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                HideWindow(true);
                break;
            case "OpenVipButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                UseVipOrChallengeBookWindow vipCardWindow = GameManager.GetInstance().NGUIManager.OpenWindow<UseVipOrChallengeBookWindow>("UseVipOrChallengeBookWindow");
                if (vipCardWindow != null)
                {
                    vipCardWindow.InitWindow(UseToolType.UseVipCard);
                    vipCardWindow.OnUseVipCardSuess = InitVipInfor;
                }
                break;
            case "GetAwardButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                GetVipAward();
                break;
        }
    }
}
