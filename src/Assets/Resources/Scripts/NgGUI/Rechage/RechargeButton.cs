/*
 * One purchasable item in the recharge list. InitRechargeButton shows its name, price and two
 * descriptions, and a click starts a purchase through Android_SDK_Manager, in some cases after a
 * confirmation dialog.
 */
using UnityEngine;
using LitJson;

public class RechargeButton : NGUI_buttonBase
{
    public UILabel GoodsNameLabel;//物品名称
    public UILabel GoodsPriceLabel;//物品价格
    public UILabel desc1;
    public UILabel desc2;
    public  UISprite IsHot;
    public UISprite IsNew;
    private json_GoodsList goodsInfo;//物品信息

    /// <summary>
    /// 初始化按钮
    /// </summary>
    /// <param name="goodsInfo">物品信息</param>
    public void InitRechargeButton(json_GoodsList goodsInfo)
    {
        this.goodsInfo = goodsInfo;
        // The price is shown with a currency sign in front of the amount, so 30 becomes ￥30.
        GoodsPriceLabel.text = "￥"+goodsInfo.amount.ToString();
        GoodsNameLabel.text = goodsInfo.name.ToString();
        desc1.text = goodsInfo.desc1;
        desc2.text = goodsInfo.desc2;
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    public override void DoClickEvent()
    {
        base.DoClickEvent();
        Debug.LogError("buy good:::" + goodsInfo.id);
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        // The two special ids always buy directly. For other ids, while fristpay.has_get_double is
        // 0, an OptionWindow with tool 2's icon is shown and the purchase runs only from its OK
        // handler; otherwise the purchase runs at once.
        if (goodsInfo.id != "10000" && goodsInfo.id != "com.lorbebex.zw.yueka")
        {
            if (GameManager.GetInstance().PlayerManager.playerInfo.fristpay.has_get_double == 0)
            {
                OptionWindow optionWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                Texture2D texture = GameManager.GetInstance().ToolManager.GetIconByToolID(2);
                optionWindow.InitOptionWindow(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS246"), null, texture, false, false);
                optionWindow.OnClickOkEvent = delegate()
                {
                    Buy(goodsInfo.id);
                };
            }
            else
            {
                Buy(goodsInfo.id);
            }
        }
        else
        {
            Buy(goodsInfo.id);
        }
    }
    public void Buy(string toolId)
    {
        // On the RENDAREX_BAN platform the player's level is passed to buy as a second argument.
        if (GameManager.GetInstance().PlateForm == pvz_plantform.RENDAREX_BAN)
        {
            Android_SDK_Manager.sdkManager.buy(toolId, GameManager.GetInstance().PlayerManager.playerInfo.level.ToString());
        }
        else
        {
            Android_SDK_Manager.sdkManager.buy(toolId);
        }
    }
}
