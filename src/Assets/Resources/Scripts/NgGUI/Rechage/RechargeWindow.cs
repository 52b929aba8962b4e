/*
 * Builds the recharge screen: a VIP panel with the current and next VIP level and an experience
 * bar, and a grid of RechargeButton items built from Android_SDK_Manager.jsonGoodsList.
 * InitRechargeInfor runs IsVip, then the collider setup, then the editor-only test data load, then
 * button creation. The test data load must come before button creation so it can replace the list
 * first. IsVip handles VIP level 5 separately from other levels. Closing the window can schedule a
 * delayed batch of player data requests before the window hides.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 充值窗口
/// </summary>
public class RechargeWindow : NGUI_windowBase
{
    public UILabel VIPCurrentExperLabel;//VIP当前经验
    public GameObject TopRight;
    public UILabel Label;
    public UILabel DescripLabel;
    public Transform CurrentVipLevel;
    public Transform NextVipLevel;
    public UIGrid ButtonParentRoot;//充值按钮父对象
    public UILabel TestLabel;//测试
    public UILabel Monerynum;
    public UISlider ExpProgressBar;//VIP经验条
    public GameObject GoodButtonRoot;
    public GameObject GoodButton;//充值按钮模板
    public UISprite currentVipLe;
    public UISprite nextVipLe;
    /// <summary>
    /// Finds the Crown, VIPLogo and VIPNum sprites among vipRoot's children by name, and all three
    /// have to exist. isNeedCrown false shrinks the crown to zero scale. State 1 tints all three
    /// yellow (1, 1, 1/255); any other state tints them grey at 0.8.
    /// </summary>
    private void ShowVipLogo(Transform vipRoot, int level, int State,bool isNeedCrown)
    {
        UISprite Crown = null;
        UISprite VIPLogo = null;
        UISprite VIPnum = null;
        foreach (UISprite child in vipRoot.GetComponentsInChildren<UISprite>())
        {
            switch (child.name)
            {
                case "Crown": Crown = child;
                    break;
                case "VIPLogo": VIPLogo = child;
                    break;
                case "VIPNum": VIPnum = child;
                    break;
            }
        }
        if (!isNeedCrown)
        {
            Crown.transform.localScale = UnityUtilty.GetVector3Zero();
        }
        if (State == 1)
        {
            Crown.color = new Color(1, 1, 0001.0f / 255.0f);
            VIPLogo.color = new Color(1, 1, 0001.0f / 255.0f);
            VIPnum.color = new Color(1, 1, 0001.0f / 255.0f);
        }
        else
        {
            Crown.color = new Color(0.8f, 0.8f, 0.8f);
            VIPLogo.color = new Color(0.8f, 0.8f, 0.8f);
            VIPnum.color = new Color(0.8f, 0.8f, 0.8f);
        }
    }
    /// <summary>
    /// 初始化窗口
    /// </summary>
    public void InitRechargeInfor()
    {
        IsVip();
        SetWindowCollider();
        InitGoodsTestData();
        CreateGoodsButton(Android_SDK_Manager.jsonGoodsList);
    }

    /// <summary>
    /// 是否是VIP
    /// </summary>
    private void IsVip()
    {
        // When VipIsTimeOut() returns true, the current badge is grey without a crown and the next
        // badge is highlighted. At level 5 the next badge shows 5 again with text @vipwin012;
        // otherwise it shows level+1 with @vipwin013.
        bool VIP = GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut();
        int vipLevel = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;
        if (VIP)
        {
            VipUpExp();
            ShowVipLogo(CurrentVipLevel, GameManager.GetInstance().PlayerManager.playerInfo.VIP_level, 0,false);
            currentVipLe.spriteName = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level.ToString();
            if (vipLevel == 5)
            {
                nextVipLe.spriteName = vipLevel.ToString();
                ShowVipLogo(NextVipLevel, GameManager.GetInstance().PlayerManager.playerInfo.VIP_level, 1,true);
                Label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin012");
            }
            else
            {
                nextVipLe.spriteName = (GameManager.GetInstance().PlayerManager.playerInfo.VIP_level + 1).ToString();
                ShowVipLogo(NextVipLevel, GameManager.GetInstance().PlayerManager.playerInfo.VIP_level + 1, 1,true);
                Label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin013");
            }
        }
        else
        {
            // Otherwise, at level 5 only the current badge is shown, highlighted, with the next
            // badge and TopRight hidden and DescripLabel shown. Below 5 both badges are
            // highlighted and the next one shows level+1. VipUpExp runs first because it turns
            // TopRight on.
            VipUpExp();
            currentVipLe.spriteName = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level.ToString();
            if (vipLevel == 5)
            {
                ShowVipLogo(CurrentVipLevel, GameManager.GetInstance().PlayerManager.playerInfo.VIP_level, 1,true);
                NextVipLevel.gameObject.SetActive(false);
                TopRight.gameObject.SetActive(false);
                DescripLabel.gameObject.SetActive(true);
                DescripLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vip02");
            }
            else
            {
                ShowVipLogo(CurrentVipLevel, GameManager.GetInstance().PlayerManager.playerInfo.VIP_level, 1,true);
                ShowVipLogo(NextVipLevel, GameManager.GetInstance().PlayerManager.playerInfo.VIP_level + 1, 1,true);
                Label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin013");
                nextVipLe.spriteName = (GameManager.GetInstance().PlayerManager.playerInfo.VIP_level + 1).ToString();
            }
        }
    }

    /// <summary>
    /// VIP经验值刷新
    /// </summary>
    private void VipUpExp()
    {
        TopRight.gameObject.SetActive(true);
        PlayerDataClass.VIP_Info playerinfo = GameManager.GetInstance().PlayerManager.playerInfo;
        VipInfo vipinfo = GameManager.GetInstance().VipInfoManager.GetVipInfoByLevel(playerinfo.VIP_level);
        decimal currentExper = GameManager.GetInstance().PlayerManager.playerInfo.VIP_exp;
         int level = vipinfo.MaxExperience;
         // The remaining amount is MaxExperience minus the current VIP_exp, so 500 - 300 = 200,
         // and the label reads 300 / 500.
         Monerynum.text = ((decimal)vipinfo.MaxExperience - playerinfo.VIP_exp).ToString();
        VIPCurrentExperLabel.text = currentExper + " / " + level.ToString();

        // VIP level 0 shows an empty bar; otherwise the fill is the experience over the level's
        // MaxExperience, so 300 / 500 gives 0.6.
        if (playerinfo.VIP_level == 0)
        {
            ExpProgressBar.sliderValue = 0;
        }
        else
        {
            ExpProgressBar.sliderValue = Decimal.ToSingle(currentExper / vipinfo.MaxExperience);
        }
    }

    /// <summary>
    /// 生成充值按钮
    /// </summary>
    /// <param name="goodsInfo">充值物品信息</param>
    private void CreateGoodsButton(List<json_GoodsList> goodsInfo)
    {
        // The parent window is found by object name and given to each button as fatherWindow.
        GameObject rechargeWindow = GameObject.Find("RechargeWindow");
        for (int i = 0; i < goodsInfo.Count; i++)
        {
            // Goods with either of the two special ids are skipped while PlayerMonthCardTimeOut()
            // returns false.
            if (goodsInfo[i].id == "10000" || goodsInfo[i].id == "com.lorbebex.zw.yueka")
            {
                if (!GameManager.GetInstance().PlayerManager.playerInfo.PlayerMonthCardTimeOut())
                {
                    Debug.LogError("hide .....................");
                    continue;
                }
            }
            GameObject rechargeButton = NGUITools.AddChild(GoodButtonRoot, GoodButton);

            // Names use the index in goodsInfo, so skipped goods leave gaps, such as GoodButton0
            // followed by GoodButton2.
            rechargeButton.name = "GoodButton" + i;

            rechargeButton.GetComponent<NGUI_buttonBase>().fatherWindow = rechargeWindow.GetComponent<RechargeWindow>();
            rechargeButton.GetComponent<RechargeButton>().InitRechargeButton(goodsInfo[i]);
        }
        // Lays the buttons out horizontally, two per row, then repositions the grid.
        UIGrid GOLD_Grid =GoodButtonRoot.GetComponent<UIGrid>();
        GOLD_Grid.arrangement = UIGrid.Arrangement.Horizontal;
        GOLD_Grid.maxPerLine = 2;
        GoodButtonRoot.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 初始化充值商品数据
    /// </summary>
    private void InitGoodsTestData()
    {
        //在编辑器下获取后台数据用的
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Only in the OSX or Windows editor: TestLabel's text, with every backslash removed,
            // is parsed as JSON and replaces the goods list that CreateGoodsButton reads.
            string writeTestInfo = TestLabel.text.Replace("\\", string.Empty);
            Android_SDK_Manager.jsonGoodsList = JsonMapper.ToObject<json_GoodsList>(writeTestInfo);
        }
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="gameObjName">按钮名称</param>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        if (gameObjName == "CloseButton")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // The condition is equivalent to: not isAppleGenuine, or the platform is pps_store or
            // RENDAREX_BAN. When it holds, the first-pay, RMB and month-card requests are sent
            // together as one batch after WaitToPlay's 5f delay. The window hides at once without
            // waiting for them.
            if (!AppleGenuineManager.isAppleGenuine || (AppleGenuineManager.isAppleGenuine && (GameManager.GetInstance().PlateForm == pvz_plantform.pps_store || GameManager.GetInstance().PlateForm == pvz_plantform.RENDAREX_BAN)))
            {
                //关闭之前更新一系列数据
                UnityUtilty.WaitToPlay(5f, delegate()
                {
                    List<NetRequestNode> netList = new List<NetRequestNode>();
                    netList.Add(GameManager.GetInstance().PlayerManager.GetFirstPayNetRequest());
                    netList.Add(GameManager.GetInstance().PlayerManager.GetRMBNetRequest());
                    netList.Add(GameManager.GetInstance().PlayerManager.GetMonthCardLeftTimeNetRequest());
                    GameManager.GetInstance().PlayerManager.SendRequestSameTime(netList);
                });
            }
            this.HideWindow();
        }
    }
}
