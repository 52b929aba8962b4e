/*
 * Fills the player profile window from PlayerManager.playerInfo: level, experience bar,
 * currencies, battle stats and VIP badge. InitPlayerInfo runs SetPlayerLevExp first, copies the
 * remaining fields into labels and stretches the window collider over the screen. The close and
 * VIP buttons are handled by name in buttonEventBase.
 */
using UnityEngine;
using LitJson;
using System;

/// <summary>
/// 玩家信息窗口
/// </summary>
public class PlayerInfoWindow : NGUI_windowBase
{
    public UISprite PlayerIconSprite;//玩家背景

    public UILabel PlayerVIPInFon;//玩家VIP背景
    public UIButton VIPButton;
    public UILabel PlayerLevelLabel;//玩家玩家等级
    public UILabel PlayerNameLabel;//玩家名称
    public UILabel ServerNameLabel;//玩家服务器名称
    public UILabel ServerIDLabel;//玩家ID
    public UILabel PlayerMoneyLabel;//玩家人民币
    public UILabel PlayerGoldLabel;//玩家金币
    public UILabel PlayerExploitLabel;//玩家功勋数
    public UILabel PlayerGiftTicketLabel;//玩家礼券数
    public UILabel PlayerHonorLabel;//玩家荣誉数
    public UILabel PlayerFightNumLabel;//玩家战斗数
    public UILabel PlayerWinningNumLabel;//玩家胜利数
    public UILabel PlayerWinRateNumLabel;//玩家胜率数
    public UISlider ExpBar;//经验条
    public UILabel playerExp;
    /// <summary>
    /// Reference to PlayerManager's playerInfo, assigned by both InitPlayerInfo and
    /// SetPlayerLevExp.
    /// </summary>
    public PlayerDataClass.PlayerInfo playerDataClass;
    /// <summary>
    /// 初始化玩家信息
    /// </summary>
    public void InitPlayerInfo()
    {
        SetWindowCollider();
        SetPlayerLevExp();

        playerDataClass = GameManager.GetInstance().PlayerManager.playerInfo;

        // When VipIsTimeOut() returns true the VIP button is hidden; otherwise it is shown with
        // VIP followed by the VIP level, such as VIP3.
        bool VIP = GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut();
        if (VIP)
        {
            VIPButton.gameObject.SetActive(false);
        }
        else
        {
            VIPButton.gameObject.SetActive(true);
            PlayerVIPInFon.text = "VIP" + playerDataClass.VIP_level;
        }
        PlayerIconSprite.spriteName = playerDataClass.head_id.ToString();
        PlayerLevelLabel.text = playerDataClass.level.ToString();
        PlayerNameLabel.text = playerDataClass.name.ToString();
        ServerNameLabel.text = playerDataClass.server_name;
        ServerIDLabel.text = playerDataClass.player_ID.ToString();
        PlayerMoneyLabel.text = playerDataClass.RMB_count.ToString();
        PlayerGoldLabel.text = playerDataClass.gold_count.ToString();
        PlayerExploitLabel.text = playerDataClass.exploit.ToString();
        PlayerGiftTicketLabel.text = playerDataClass.liquan.ToString();
        PlayerHonorLabel.text = playerDataClass.honour.ToString();
        PlayerFightNumLabel.text = playerDataClass.hunt_count.ToString();
        PlayerWinningNumLabel.text = playerDataClass.con_win.ToString();
        // The win rate is shown with a trailing percent sign, so 45 becomes 45 %.
        PlayerWinRateNumLabel.text = playerDataClass.win_rate.ToString() + " %";
        BoxCollider thisWindowCollider = this.collider as BoxCollider;
        // Sizes the collider to the screen's width and height while keeping its current depth, so
        // it covers the whole screen.
        thisWindowCollider.size = new Vector3(Screen.width, Screen.height, this.collider.bounds.size.z);
    }

    /// <summary>
    /// 初始化等级经验
    /// </summary>
    private void SetPlayerLevExp()
    {
        decimal current_exp = GameManager.GetInstance().PlayerManager.playerInfo.current_exp;
        playerDataClass = GameManager.GetInstance().PlayerManager.playerInfo;
        // MaxExp comes from the grade limit table for the player's current level.
        int MaxExp = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level).MaxExp;
        playerExp.text = current_exp + " / " + MaxExp;
        // The bar is 0 when level_upexp is 0. Otherwise it is current_exp divided by MaxExp in
        // decimal and then converted to float, so 250 / 1000 gives 0.25.
        if (GameManager.GetInstance().PlayerManager.playerInfo.level_upexp == 0)
        {
            ExpBar.sliderValue = 0;
        }
        else
        {
            ExpBar.sliderValue = Decimal.ToSingle(current_exp / MaxExp);
        }

    }
    /// <summary>
    /// 按钮点击事件处理
    /// </summary>
    /// <param name="gameObjName">点击对象名称</param>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "Button_CloseBtn":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                HideWindow();
                break;
            // The VIP button opens the VIP info window through TitleWindowControl.
            case "VIPButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                TitleWindowControl titleControl = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
                titleControl.PlayerVipInforWindow();
                break;
        }
    }
}
