/*
 * One goods cell in the mystery store window. initGoodsData looks up the server goods entry in the
 * store config through MysticalStoreControl, then fills in the name, icon, currency sprite and
 * price, shading the cell when stock is used up. A press released within 0.3 s while the store
 * timer runs opens a buy dialog, which checks the player's balance and calls
 * BuyMysticalStoreGoods. When the purchase returns status 1, the item is added to the warehouse
 * and stock and money are reduced locally. Holding for 0.3 s or more shows a tips window on the
 * cell until release.
 */
using UnityEngine;
using LitJson;

#region 商品单元数据
public class MysticalStoreGoods : NGUI_buttonBase
{
    public UILabel goodsName;
    public UITexture goodsIcon;
    public UISprite goodsMoneyType;
    public UILabel goodsPrice;
    public UILabel goodsNum;
    public GameObject goodsShade;
    MysteryGoodsInfo mysteryGoodsInfo;
    MysteryShopConfigData mysteryShopData;

    MoneyType moneyType;

    Texture2D texture;

    /// <summary>
    /// Set by OnPress, together with currentPressTime, and read every frame by LateUpdate to detect
    /// a long press.
    /// </summary>
    bool pressed;
    GameObject goodsTips;

    /// <summary>
    /// Reset by initGoodsData and incremented by BuyGoods.
    /// </summary>
    int clickCount = 0;

    MysticalStoreWindow mysticalStoreWindow;

    MysticalStoreControl mysticalCon;

    MysticalStoreControl mysticalStoreCon;
    #region 初始化数据
    public void initGoodsData(MysteryGoodsInfo mysteryGoodsInfo)
    {
        clickCount = 0;
        this.mysteryGoodsInfo = mysteryGoodsInfo;
        // The cell expects a scene object named MysticalStoreWindow carrying that component.
        mysticalStoreWindow = GameObject.Find("MysticalStoreWindow").GetComponent<MysticalStoreWindow>();
        fatherWindow = mysticalStoreWindow;
        //通过ID获取商品详细信息
        mysticalStoreCon = GameManager.GetInstance().UIControlManager.GetControl<MysticalStoreControl>() as MysticalStoreControl;
        // The lookup returns null if the store config is not loaded; initGoodsContent then only
        // logs.
        mysteryShopData = mysticalStoreCon.GetMysteryStoreGoodsInfoById(mysteryGoodsInfo.id);
       
        initGoodsContent(mysteryShopData, mysteryGoodsInfo);
    }

    public void initGoodsContent(MysteryShopConfigData mysteryShopData, MysteryGoodsInfo mysteryGoodsInfo)
    {
        if (mysteryShopData != null && mysteryGoodsInfo != null)
        {
            goodsName.text = GameManager.GetInstance().ToolManager.GetToolInfoByID(mysteryShopData.Pid).ToolName;
            texture = GameManager.GetInstance().ToolManager.GetIconByToolID(mysteryShopData.Pid);
            if (texture == null)
            {
                Debug.LogError("没有Pid为 " + mysteryShopData.Pid + "的商品的图片！"); 
            }
            goodsIcon.mainTexture = texture;
            int goodsMoneyTyeps = mysteryShopData.MoneyType;
            // Currency type 1 shows the Money sprite and maps to GoldRoll, and type 2 shows Gold
            // and maps to GoldCoin; any other value leaves moneyType unchanged.
            if (goodsMoneyTyeps == 1)
            {
                goodsMoneyType.spriteName = "Money";
                moneyType = MoneyType.GoldRoll;
            }
            else if (goodsMoneyTyeps == 2)
            {
                goodsMoneyType.spriteName = "Gold";
                moneyType = MoneyType.GoldCoin;
            }
            else
            {
                Debug.LogError("goodsMoneyType为空！");
            }

            goodsPrice.text = mysteryShopData.Price.ToString();

            // 购买完成之后
            if (mysteryGoodsInfo.amount <= 0)
            {
                // The shade and the low sound are applied only when the shade is off, so repeated
                // initialisation does not replay the sound.
                if (goodsShade.gameObject.activeSelf == false)
                {
                    this.goodsShade.gameObject.SetActive(true);
                    GameManager.GetInstance().AudioManager.AddSound("button_low");
                }
            }
        }
        else
        {
            Debug.LogError("mysteryShopData 或者 mysteryGoodsInfo 为空！"); 
        }
    }

    #endregion
    private void BuyGoods()
    {
        Debug.LogError("pid为：：" + mysteryShopData.Pid);
        clickCount++;//点击计数++
        mysticalStoreWindow.amount = mysteryGoodsInfo.amount;
        // 购买完成之后，显示shade
        if (mysteryGoodsInfo.amount <= 0)
        {
            if (goodsShade.gameObject.activeSelf == true)
            {
                GameManager.GetInstance().AudioManager.AddSound("button_low");
            }
        }
        else
        { 
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            //创建购买数量调整弹框
            OptionDialogWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("MysticalStoreOptionWindow");

            // The price is parsed back from the label set in initGoodsContent.
            win.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying, goodsName.text, mysteryGoodsInfo.amount, 1, 1, moneyType, int.Parse(goodsPrice.text), texture);

            // A value of -1 marks a currency type that is neither GoldRoll nor GoldCoin; the OK
            // handler then returns without buying.
            decimal myWealth = -1;
            string WealthNotEnoutghMsg = null;

            switch (moneyType)
            {
                case MoneyType.GoldRoll:
                    myWealth = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count;
                    WealthNotEnoutghMsg = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window074");
                    break;
                case MoneyType.GoldCoin:
                    myWealth = GameManager.GetInstance().PlayerManager.playerInfo.gold_count;
                    WealthNotEnoutghMsg = GameManager.GetInstance().LanguageManager.GetLanguageByName("@window072");
                    break;
                default: break;
            }
            Debug.LogError("myWealth:::"+ myWealth+",mysteryShopData.Price:::"+ mysteryShopData.Price);
            //点击确定的回调
            win.OnClickSureEvent += (count) =>
            {
                if (myWealth <= -1)
                {
                    Debug.LogError("myWealth没有赋值！");
                    return;
                }
                // For example, a balance of 50 against a price of 80 shows the not-enough banner,
                // while a balance of 100 sends the buy request.
                if (myWealth < mysteryShopData.Price)
                {
                    Debug.LogError("myWealth::1:" + myWealth + ",mysteryShopData.Price::1:" + mysteryShopData.Price);
                    if (WealthNotEnoutghMsg == null)
                    {
                        Debug.LogError("WealthNotEnoutghMsg没有赋值！");
                        return;
                    }
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(WealthNotEnoutghMsg);
                }
                else if (myWealth >= mysteryShopData.Price)
                {
                    //发送GMD请求，购买商店的商品
                   MysticalStoreControl con = GameManager.GetInstance().UIControlManager.GetControl<MysticalStoreControl>() as MysticalStoreControl;
                   con.BuyMysticalStoreGoods(mysteryGoodsInfo.id, (obj) =>
                    {
                        MysticalStoreBuyGoods buygoods = obj as MysticalStoreBuyGoods;
                        if (buygoods != null)
                        {
                            // On status 1, stock, the window count, the captured wealth and the
                            // player's balance all drop locally. For example, RMB 100 and price 30
                            // leave 70, and stock 2 becomes 1.
                            if (buygoods.status == 1)
                            {
                                GameManager.GetInstance().WareHouseManager.AddTool(mysteryShopData.Pid, 1);
                                addToolSucMsg();

                                mysteryGoodsInfo.amount--;
                                mysticalStoreWindow.amount--;
                                myWealth = myWealth - mysteryShopData.Price;

                                switch (moneyType)
                                {
                                    case MoneyType.GoldRoll:
                                        GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= mysteryShopData.Price;
                                        mysticalStoreWindow.initWelath();
                                        break;
                                    case MoneyType.GoldCoin:
                                        GameManager.GetInstance().PlayerManager.playerInfo.gold_count -= mysteryShopData.Price;
                                        mysticalStoreWindow.initWelath();
                                        break;
                                    default: break;
                                }

                                // 购买完成之后，显示shade
                                goodsShade.gameObject.SetActive(mysteryGoodsInfo.amount <= 0);
                            }
                            else
                            {
                                Debug.LogError("buygoods.status =" + buygoods.status);
                            }
                        }
                        else
                        {
                            Debug.LogError("buygoods没有赋值！");
                        }
                    }
                   );
                }
            }; 
        }
        // This check also runs after a dialog is opened, so clicking a shaded cell advances the
        // window's talk counter and shows the next line.
        if (goodsShade.gameObject.activeSelf == true)//当遮罩显示时，说明购买完成，点击会弹出对白
        {
            mysticalStoreWindow.count++;
            mysticalStoreWindow.TalkHandle(1, mysticalStoreWindow.count);
        }
    }

    /// <summary>
    /// A release within 0.3 s of the press counts as a click. If the store timer rtime is 0 or
    /// less, a closed-store banner is shown instead of buying.
    /// </summary>
    void OnPress(bool isPress)
    {
        if (isPress)
        {
            pressed = true;
            currentPressTime = Time.time;
        }
        else
        {
            pressed = false;
            // Any open tips window is removed by name on every release, whether or not it was a
            // click.
            GameObject go = GameObject.Find("MysticalStoreTips");
            if (go != null)
            {
                Destroy(go); 
            }
            if ((Time.time - currentPressTime)< 0.3f)
            {
                mysticalCon = GameManager.GetInstance().UIControlManager.GetControl<MysticalStoreControl>() as MysticalStoreControl;
                if (mysticalCon.mysticalStoreData.rtime <= 0)
                {
                    string notEnoughcMsg = GameManager.GetInstance().LanguageManager.GetLanguageByName("@MysticalStore00");
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(notEnoughcMsg);
                }
                else
                {
                    BuyGoods(); 
                }
            }
        }
    }

    float currentPressTime;

    /// <summary>
    /// Opens the tips once a press has lasted 0.3 s, and only if none is showing; because of the
    /// matching threshold in OnPress, such a hold does not also buy.
    /// </summary>
    void LateUpdate()
    {
        if (pressed)
        {
            if (goodsTips == null)
            {
                if ((Time.time - currentPressTime) >= 0.3f)
                {
                    goodsTips = GameManager.GetInstance().NGUIManager.OpenWindow("MysticalStoreTips");

                    goodsTips.transform.parent = this.transform;
                    goodsTips.transform.localPosition = Vector3.zero;
                    goodsTips.transform.localScale = Vector3.one;

                    goodsTips.GetComponent<FirstChargeAwarDescWindow>().initDesc(mysteryShopData.Pid);
                }
            }
        }
    }
    /// <summary>
    /// 添加药草成功提示Talk
    /// </summary>
    public void addToolSucMsg()
    {
        // The banner appears only when WareHouseManager reports that the tool was added.
        if (GameManager.GetInstance().WareHouseManager.addToolSuc == true)
        {
            string confirmMsg = GameManager.GetInstance().LanguageManager.GetLanguageByName("@MysticalStoreTalk16");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(confirmMsg);
        }
    }
}
#endregion
