/*
 * Offers the player a VIP action from the jewel mine. InitJewelMineVipRewardWindow stores type 1
 * when the VIP has timed out and type 2 otherwise, and labels the button from the matching
 * language key. begin wires the button's click handler, which reads type at click time, so the
 * type only has to be set before the button is pressed. Type 1 opens the window for using a VIP
 * card. Type 2 opens the recharge window and hides this one.
 */
using UnityEngine;

public class JewelMineVipRewardWindow : NGUI_windowBase {

    public UIButton ContinueVipButton;

    int type;//vip 1开通 2续费

    public void InitJewelMineVipRewardWindow()
    {
        string tipString = string.Empty;
		int tempType = 1;

        SetWindowCollider();
        if (GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut())
        {
			tempType = 1;
            tipString = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMineOpenVipTag");
        }
        else
        {
			tempType = 2;
            tipString = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMineContinueVipTag");
        }

        SetButtonName(tipString,tempType);       
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "ButtonClose":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                HideWindow(true);
                break;
        }
    }

    protected override void begin()
    {
        base.begin();

        if (ContinueVipButton != null)
        {
            UIEventListener.Get(ContinueVipButton.gameObject).onClick = (go) =>
            {
                GameManager.GetInstance().AudioManager.AddSound("button_normal");

                // Type 1 leaves this window open under the card window, while type 2 hides it. Any
                // other value, such as the default 0 before initialization, makes the click play
                // only the sound.
                if (type == 1)
                {
                    UseVipOrChallengeBookWindow tempWindow = GameManager.GetInstance().NGUIManager.OpenWindow<UseVipOrChallengeBookWindow>("UseVipOrChallengeBookWindow");
                    if (tempWindow != null)
                    {
                        tempWindow.InitWindow(UseToolType.UseVipCard);
                    }
                }
                else if (type == 2)
                {
                    RechargeWindow tempWindow = GameManager.GetInstance().NGUIManager.OpenWindow<RechargeWindow>("RechargeWindow");
                    if (tempWindow != null)
                    {
                        tempWindow.InitRechargeInfor();
                    }
                    HideWindow(true);
                }
            };
        }
    }

    void SetButtonName(string name,int vipType)
    {
		type = vipType;

        if (ContinueVipButton != null)
        {
            UILabel tempLabel = ContinueVipButton.GetComponentInChildren<UILabel>();
            if (tempLabel != null)
            {
                tempLabel.text = name;
            }
        }
    }
}
