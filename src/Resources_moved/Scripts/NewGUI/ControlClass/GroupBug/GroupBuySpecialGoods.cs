/*
 * Drives one discounted item in the special-price list, paid for from the player's RMB_count
 * balance. The window creates one item per sell_info entry and calls initSpecialGoods with its
 * index, which fills the labels and then runs refreshBtnState. A click in the buyable state sends
 * that index to GroupBuyControl as the buy type. The callback adds the tool, lowers the remaining
 * count, adds a point in the window, recomputes the button and subtracts the price from the local
 * balance. Pressing and holding shows a tool tip, the same way the exchange rows do.
 */
using UnityEngine;

public class GroupBuySpecialGoods : NGUI_buttonBase
{
    public UITexture goodsIcon;
    public UILabel oldPriceLabelName;
    public UILabel nowPriceLabelName;
    public UILabel canBuyCountLabel;
    public UILabel buyBtnWordLabel;
    public UIButton buyBtn;

    private bool pressed = false;
    private GameObject goodsTips;
    private int goodsID;
    public GroupBuyInfoBuyData groupbuyBuyData;
    private GroupBuyControl groupBuyCon;
    public GameObject price;
    public UISprite money;
    public GameObject RightGoods;


    public UILabel nowPriceLabel;
    public UILabel oldPriceLabel;

    private int maxCount;
    private int canBuyCount;
    /// <summary>
    /// -1 until refreshBtnState runs; then 0 for sold out, 1 for buyable and 2 for a short balance.
    /// </summary>
    private int btnState = -1;
    /// <summary>
    /// Kept as text and parsed with int.Parse on every check and deduction.
    /// </summary>
    private string nowPrice;
    public UISprite btnBg;
    /// <summary>
    /// This item's index in sell_info, which is also sent as the buy type.
    /// </summary>
    private int leftOrRight;
    private GroupBuyWindow groupBuyWin;

    /// <summary>
    /// A GameObject named GroupBuyWindow must already exist when this runs, or the Find returns
    /// null.
    /// </summary>
    public override void init()
    {
        base.init();
        groupBuyCon = GameManager.GetInstance().UIControlManager.GetControl<GroupBuyControl>() as GroupBuyControl;
        groupBuyWin = GameObject.Find("GroupBuyWindow").GetComponent<GroupBuyWindow>();
    }

    public void initSpecialGoods(GroupBuySellData sellData, GroupBuyInfoBuyData groupbuyBuyDataCon, int i)
    { 
        // The item at index 1 has its price block moved right and its collider centre shifted; any
        // other index keeps the prefab layout.
        if (i == 1)
        { 
            price.transform.localPosition = new Vector2(280, 0);
            (RightGoods.collider as BoxCollider).center = new Vector3(71, -6, -9);
        }
        groupbuyBuyData = groupbuyBuyDataCon;
        leftOrRight = i;

        goodsID = sellData.merchandise_id;
        Texture2D goodsIconUrl = GameManager.GetInstance().ToolManager.GetIconByToolID(sellData.merchandise_id);
        goodsIcon.mainTexture = goodsIconUrl;

        string oriPrice = sellData.original_price.ToString();
        oldPriceLabelName.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_OldPrice");
        oldPriceLabel.text = oriPrice;

        this.nowPrice = sellData.present_price.ToString();
        nowPriceLabelName.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_NowPrice");
        nowPriceLabel.text = nowPrice;


        this.canBuyCount = sellData.can;
        this.maxCount = sellData.max_buy_cnt;
        canBuyCountLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_remindCount", canBuyCount.ToString(),maxCount.ToString());
        buyBtnWordLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_BuyButton");
        refreshBtnState();
    }

    /// <summary>
    /// Branch order matters, because sold out wins over a short balance. Example: 3 left, a balance
    /// of 100 and a price of 60 give state 1; 0 left gives state 0 whatever the balance; 3 left
    /// with a balance of 40 gives state 2. A negative count with enough balance matches no branch
    /// and keeps the old state.
    /// </summary>
    public void refreshBtnState()
    {
        if (canBuyCount == 0)
        {
            this.btnState = 0;
            buyBtn.GetComponentInChildren<UILabel>().text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_SoldOut");
            btnBg.gameObject.SetActive(true);
            // Every state binds buyGoods, and the handler sorts clicks by btnState.
            UIEventListener.Get(buyBtn.gameObject).onClick = buyGoods;
        }

        else if (canBuyCount > 0 && GameManager.GetInstance().PlayerManager.playerInfo.RMB_count >= int.Parse(nowPrice))
        {
            btnState = 1;
            UIEventListener.Get(buyBtn.gameObject).onClick = buyGoods;
        }

        else if (GameManager.GetInstance().PlayerManager.playerInfo.RMB_count < int.Parse(nowPrice))
        {
            btnState = 2;
            Debug.LogError("set defaultColor");
            buyBtn.GetComponentInChildren<UILabel>().text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_Recharge");
            btnBg.gameObject.SetActive(true);
            UIEventListener.Get(buyBtn.gameObject).onClick = buyGoods; 
        }
    }
    private void buyGoods(GameObject go)
    {
        Debug.LogError("你点击的是第" + leftOrRight + "个！！！");
        Debug.LogError("btnState =" + btnState);
        if (btnState == 0)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
        }
        
        else if (btnState == 1)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");

            // leftOrRight is sent as the type, which tells the server which of the sold items is
            // being bought.
            groupBuyCon.GetBuyGroupBuyInfoData(leftOrRight, delegate(object obj)
            {
                groupBuyCon.buySpecialGoods(obj as GroupBuyInfoBuyData, goodsID);

                // The local count is decremented rather than reread from the server, so the label
                // and button follow this running tally.
                canBuyCount--;
                RefreshData();
                refreshBtnState();

                Debug.LogError("购买前的价格:::::::" + GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);
                Debug.LogError("购买商品的价格:::::::" + int.Parse(nowPrice));
                GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= int.Parse(nowPrice);
                // The balance label is refreshed from the value just lowered.
                groupBuyWin.ResetMyRMBCount();
                Debug.LogError("购买后的价格:::::::" + GameManager.GetInstance().PlayerManager.playerInfo.RMB_count);
                
            });
        }
        else if (btnState == 2) 
        {
            GameManager.GetInstance().AudioManager.AddSound("button_low");
            string desc = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window074");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desc);
        }

        else if (btnState == -1)
        { 
            Debug.LogError("bntState 没有重新被赋值！！！");
        }
    }

    /// <summary>
    /// Each purchase is worth one point. The window label and ExchangeAwardData.integral both rise
    /// by one, for example from 10 to 11, and the exchange rows are rebuilt so that rows costing 11
    /// become enabled.
    /// </summary>
    public void RefreshData()
    {
        canBuyCountLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_remindCount", canBuyCount.ToString(), maxCount.ToString());
        groupBuyWin.RefreshMyIntegration(GroupBuyWindow.BUY_GOODS, 1);
        groupBuyWin.ExchangeAwardData.integral += 1;
        groupBuyWin.initExchangeGoods();
    }

    private void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            addSoundForBtn();
            pressed = true;
        }
        else
        {
            pressed = false;
            GameObject desNum = GameObject.Find("FirstChargeRewardDescription");
            Destroy(desNum);
        }
    }

    /// <summary>
    /// Uses the same press-and-hold tip as the exchange row, but places the description root at
    /// (-150, 40) instead of (95, 80).
    /// </summary>
    private void LateUpdate()
    {
        if (pressed && goodsTips == null)
        {
            goodsTips = GameManager.GetInstance().NGUIManager.OpenWindow("FirstChargeRewardDescription");
            goodsTips.transform.parent = this.transform;
            //position
            GameObject desc_root = GameObject.Find("desc_root");
            desc_root.transform.localPosition = new Vector3(-150, 40, 0);
            goodsTips.transform.localPosition = Vector3.zero;
            goodsTips.transform.localScale = Vector3.one;

            goodsTips.GetComponent<FirstChargeAwarDescWindow>().initDesc(goodsID);

        }
    }
}
