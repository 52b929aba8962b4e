/*
 * Drives the shop window. Two rows of tabs pick a buy type (currency group) and a goods category,
 * and each pick refreshes the goods list, the balance label and the tab styling. The chosen buy
 * type and category are kept on the shared ShopWindowControl, which also calls GetShopDataCount
 * directly to load the first list right after it opens this window. The selected tab is tracked
 * both in LastBigTagBtn/LastSmallTagBtn and in each tab's sprite name, which the select methods
 * check so a tap on the current tab is ignored. Closing resets the control's selection and reopens
 * whichever window the shop was opened from.
 */
using UnityEngine;
using System.Collections.Generic;
using static PlayerDataClass;

public class ShopWindow : NGUI_windowBase
{
    /// <summary>
    /// Six big tabs (Hot through Honor) choose the buy type. SetTagInfo, ChangeBg and
    /// initWealthData recognise them by reference, so a new big tab must be added to those checks.
    /// </summary>
    public GameObject HotBtn;                      
    public GameObject VipBtn;
    public GameObject MoneyBtn;
    public GameObject GoldBtn;
    public GameObject GiftTicketBtn;
    public GameObject HonorBtn;
    /// <summary>
    /// Six small tabs (All through Plant) choose the goods category within the current buy type.
    /// AllBtn is the default, and ResetGoodsTypeBg falls back to it.
    /// </summary>
    public GameObject AllBtn;
    public GameObject GiftBtn;
    public GameObject MaterialBtn;
    public GameObject BooksBtn;
    public GameObject GemBtn;
    public GameObject PlantBtn;
    public UILabel ShopTitleLabel;             
    /// <summary>
    /// Currently selected big tab. ChangeBg restyles it as unselected before it is replaced, and
    /// initWealthData chooses the balance from it. Start sets it to HotBtn.
    /// </summary>
    private GameObject LastBigTagBtn;          
    /// <summary>
    /// Currently selected small tab. ChangeBg and ResetGoodsTypeBg restyle it as unselected. Start
    /// sets it to AllBtn.
    /// </summary>
    private GameObject LastSmallTagBtn;        
    public UILabel RemainMoeny;
    public GameObject pageLabel;
    public UIScrollBar srcllBar;
    /// <summary>
    /// Number of goods in the list last loaded by GetShopDataCount, or 0 when the manager returned
    /// null.
    /// </summary>
    public int m_Count;
    private ShopBuyType currentBuyType;    
    /// <summary>
    /// Shared control holding the tab selection. initWealthData fetches it, and GetShopDataCount
    /// also sets it, so it is present even when the control calls in before Start.
    /// </summary>
    ShopWindowControl shopControl;
    public ShopContent shopContent;
    public static string m_GoodsType;
    PlayerDataClass.PlayerInfo playerInfo;

    /// <summary>
    /// Written by ShopWindowControl after it opens this window. It is read in Start to jump to the
    /// gem list, and on close to choose the window to reopen.
    /// </summary>
    public ShopWindowControl.OpenShopWindowPlace OpenPlace;

	public bool isShopWinClose = false;

    protected override void Start()
    {
        base.Start();       
        // The initial highlight matches the control's default selection of Hot and All.
        LastBigTagBtn = HotBtn;
        LastSmallTagBtn = AllBtn;
        // playerInfo must be set before initWealthData, which reads the balances from it.
        playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;

        initWealthData();

        // When coming from the talent window, the shop jumps to the GoldRoll buy type with the Gem
        // category.
        if (OpenPlace == ShopWindowControl.OpenShopWindowPlace.FromTalentWin)
        {
            ShowGemShop();
        }

        //AppStore Review Code
        if (AppleGenuineManager.isReviewingByApple())
        {
            VipBtn.gameObject.SetActive(false);
            BtnTemp.transform.localPosition = new Vector2(-95, 0);
        }
    }

    /// <summary>
    /// Writes the balance for the current selection into RemainMoeny. An Exploit buy type on the
    /// control takes priority over the tabs, because the exploit shop sets it when it loads.
    /// Otherwise the balance follows LastBigTagBtn, with Hot, VIP and Money all showing RMB_count.
    /// If LastBigTagBtn is none of the listed tabs, the label is left unchanged.
    /// </summary>
    public void initWealthData()
    {
        shopControl = GameManager.GetInstance().UIControlManager.GetControl<ShopWindowControl>() as ShopWindowControl;
        if (shopControl.currentShowBtn == ShopBuyType.Exploit)
        {
            RemainMoeny.text = playerInfo.exploit.ToString();
            return;
        }
        #region 四种钱币显示个数
        if (LastBigTagBtn == HotBtn || LastBigTagBtn == VipBtn || LastBigTagBtn == MoneyBtn)
        {
            RemainMoeny.text = playerInfo.RMB_count.ToString();
        }
        else if (LastBigTagBtn == GoldBtn)
        {
            RemainMoeny.text = playerInfo.gold_count.ToString();
        }
        else if (LastBigTagBtn == GiftTicketBtn)
        {
            RemainMoeny.text = playerInfo.liquan.ToString();
        }
        else if (LastBigTagBtn == HonorBtn)
        {
            RemainMoeny.text = playerInfo.honour.ToString();
        }
        #endregion
    }
    #region 子窗口按钮响应事件
    /// <summary>
    /// Dispatches on the clicked GameObject's name, so renaming a button in the prefab silently
    /// drops it into no case. In that case only the base handler runs. Each case plays the button
    /// sound first.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);

        switch (button.name)
        {
            case "Button_CloseBtn":
                addSoundForGoods();                
                // Clears the shared selection back to Hot/All before destroying this window and
                // reopening the window it came from.
                shopControl.currentShowBtn = ShopBuyType.Hot;
                shopControl.currentShowBtn2 = ShopGoodsType.All;
                DestroyWhenClose = true;
                HideWindow(DestroyWhenClose);
                closeMainwindow();
                break;

            case "SelectedButton_HOT":
                addSoundForGoods();
                
                SetBuyTypeBtnInfo(HotBtn, ShopBuyType.Hot);
         
                break;

            case "Button_VIP":      
                addSoundForGoods();
                
                SetBuyTypeBtnInfo(VipBtn, ShopBuyType.VIP);
                break;

            case "Button_Money":        
                addSoundForGoods();
                
                SetBuyTypeBtnInfo(MoneyBtn, ShopBuyType.GoldRoll);
                break;

            case "Button_Gold":
                addSoundForGoods();
                
                SetBuyTypeBtnInfo(GoldBtn, ShopBuyType.GoldCoin);
                break;

            case "Button_GiftTicket":    
                addSoundForGoods();
               
                SetBuyTypeBtnInfo(GiftTicketBtn, ShopBuyType.GiftToken);
                break;

            case "Button_Honor":      
                addSoundForGoods();
              
                SetBuyTypeBtnInfo(HonorBtn, ShopBuyType.Honor);
                break;

            // Small tabs keep the current buy type and change only the category.
            case "1_SelectedButton_All":         
                addSoundForGoods();
                
                SetGoodsTypeBtnInfo(AllBtn, ShopGoodsType.All);               
                break;

            case "2_GiftBtn":     
                addSoundForGoods();
              
                SetGoodsTypeBtnInfo(GiftBtn, ShopGoodsType.GiftBag);               
                break;

            case "3_MaterialBtn":      
                addSoundForGoods();

                SetGoodsTypeBtnInfo(MaterialBtn, ShopGoodsType.Materia);               
                break;

            case "4_BooksBtn":
                addSoundForGoods();

                SetGoodsTypeBtnInfo(BooksBtn, ShopGoodsType.Books);
                Debug.LogError("CurrentBtn:" + shopControl.currentShowBtn2);
                break;

            case "5_GemBtn":
                addSoundForGoods();

                SetGoodsTypeBtnInfo(GemBtn, ShopGoodsType.Gem);
                Debug.LogError("CurrentBtn:" + shopControl.currentShowBtn2);
                break;

            case "6_PlantBtn":
                addSoundForGoods();

                SetGoodsTypeBtnInfo(PlantBtn, ShopGoodsType.Plant);
                Debug.LogError("CurrentBtn:" + shopControl.currentShowBtn2);
                break;

            case "AddMoneyBtn":   
                addSoundForGoods();  
                // Charging is handed to the title window's control rather than handled here.
                TitleWindowControl control = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
                control.ChargeMoneyWindow();
                break;
        }
    }
    #endregion

    void addSoundForGoods()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    /// <summary>
    /// Reopens the window recorded in OpenPlace. FromCrossServer reopens nothing.
    /// </summary>
    void closeMainwindow()
    {
        if (OpenPlace == ShopWindowControl.OpenShopWindowPlace.FromTalentWin)
        {
            TalentWindowControl talentWindowControl = GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl;
            talentWindowControl.OpenWindow();
        }
        else if (OpenPlace == ShopWindowControl.OpenShopWindowPlace.FromMainWin)
        {
            MainWindowControl mainWinControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
            mainWinControl.OpenWindow();
        }
        else if (OpenPlace == ShopWindowControl.OpenShopWindowPlace.FromCrossServer)
        {
                      
        }
    }

    #region 显示当前窗口的钱币类型
    /// <summary>
    /// Sets the currency icon, the balance and AddMoneyBtn visibility for a buy type. Hot, VIP and
    /// GoldRoll share the Money icon and RMB_count, and they are the only types that show
    /// AddMoneyBtn. A buy type not listed leaves everything unchanged.
    /// </summary>
    public void SetNowTreasure(ShopBuyType shopBuyType)
    {
        // The control can reach this method through GetShopDataCount right after opening the
        // window, possibly before Start has cached playerInfo, so playerInfo is fetched here when
        // missing.
        if (playerInfo == null)
        {
            playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
        }

        switch (shopBuyType)
        {
            case ShopBuyType.GoldRoll:
            case ShopBuyType.VIP:
            case ShopBuyType.Hot:
                treasureIcon.spriteName = "Money";
                if (RemainMoeny == null)
                {
                    Debug.LogError("RemainMoeny  is null");
                }
                if (playerInfo == null)
                {
                    Debug.LogError("playerInfo is null");
                }
                RemainMoeny.text = playerInfo.RMB_count.ToString();
                if (!AddMoneyBtn.gameObject.activeSelf)
                {
                    AddMoneyBtn.gameObject.SetActive(true);
                }
                break;
            case ShopBuyType.GoldCoin:
                treasureIcon.spriteName = "Gold";
                AddMoneyBtn.gameObject.SetActive(false);
                RemainMoeny.text = playerInfo.gold_count.ToString();
                break;
            case ShopBuyType.GiftToken:
                treasureIcon.spriteName = "GiftTicket";
                AddMoneyBtn.gameObject.SetActive(false);
                RemainMoeny.text = playerInfo.liquan.ToString();
                break;
            case ShopBuyType.Honor:
                treasureIcon.spriteName = "Honor1";
                AddMoneyBtn.gameObject.SetActive(false);
                RemainMoeny.text = playerInfo.honour.ToString();
                break;
            case ShopBuyType.Exploit:
                treasureIcon.spriteName = "ExploitIcon";
                // Only this branch tolerates a missing AddMoneyBtn.
                if (AddMoneyBtn != null)
                    AddMoneyBtn.gameObject.SetActive(false);
                RemainMoeny.text = playerInfo.exploit.ToString();
                Debug.LogError("money:::::::" + RemainMoeny.text);
                break;
        }
    }
    #endregion

    #region 设置选中的标签值
    /// <summary>
    /// Styles a tab as selected. Big tabs get the SelectedTagBtn1 sprite, grow from 45 to 54 high
    /// and sit higher (sprite y -6.53, label y -9, against -11 and -15 when unselected). Small tabs
    /// get SelectTagBg. Both kinds get yellow text with a brown outline. These sprite names are
    /// what the two select methods read to detect the current tab. A button in neither group is
    /// ignored.
    /// </summary>
    void SetTagInfo(GameObject button)
    {
        if (button == null)
            return;

        if (button == HotBtn || button == VipBtn || button == MoneyBtn || button == GoldBtn || button == GiftTicketBtn || button == HonorBtn)
        {
            button.GetComponentInChildren<UISprite>().spriteName = "SelectedTagBtn1";
            button.GetComponentInChildren<UISprite>().transform.localScale = new Vector2(93, 54);
            button.GetComponentInChildren<UISprite>().transform.localPosition = new Vector2(button.GetComponentInChildren<UISprite>().transform.localPosition.x, -6.53f);
            button.GetComponentInChildren<UILabel>().transform.localPosition = new Vector2(button.GetComponentInChildren<UILabel>().transform.localPosition.x, -9f);

            //选中大标签字体描边
            UILabel lbl = button.GetComponentInChildren<UILabel>();

            lbl.color = new Color(255f / 255f, 230f / 255f, 32 / 255f);
            lbl.effectStyle = UILabel.Effect.Outline;
            lbl.effectColor = new Color(101 / 255f, 49 / 255f, 1 / 255f);

        }
        else if (button == AllBtn || button == GiftBtn || button == MaterialBtn || button == BooksBtn || button == GemBtn || button == PlantBtn)
        {
            button.GetComponentInChildren<UISprite>().spriteName = "SelectTagBg";
            //选中大标签字体描边
            UILabel lbl = button.GetComponentInChildren<UILabel>();
            lbl.color = new Color(255f / 255f, 230f / 255f, 32 / 255f);
            lbl.effectStyle = UILabel.Effect.Outline;
            lbl.effectColor = new Color(101 / 255f, 49 / 255f, 1 / 255f);
            lbl.effectDistance = new Vector2(1, 1);
        }
    }
    #endregion

    #region 改变未选中标签的背景颜色
    /// <summary>
    /// Restyles the previously selected tab of the same row as unselected. The argument only picks
    /// the row; the button actually changed is LastBigTagBtn or LastSmallTagBtn. It must therefore
    /// run before SetBigTagBg/SetSmallTagBg overwrite those fields, or it would undo the new
    /// highlight.
    /// </summary>
    public void ChangeBg(GameObject TagBtn)
    {
        if (TagBtn == null)
            return;

        if (TagBtn == HotBtn || TagBtn == VipBtn || TagBtn == MoneyBtn || TagBtn == GoldBtn || TagBtn == GiftTicketBtn || TagBtn == HonorBtn)
        {
            LastBigTagBtn.GetComponentInChildren<UISprite>().spriteName = "TagBtn1";
            LastBigTagBtn.GetComponentInChildren<UISprite>().transform.localScale = new Vector2(93, 45);
            LastBigTagBtn.GetComponentInChildren<UISprite>().transform.localPosition = new Vector2(LastBigTagBtn.GetComponentInChildren<UISprite>().transform.localPosition.x, -11f);
            LastBigTagBtn.GetComponentInChildren<UILabel>().transform.localPosition = new Vector2(LastBigTagBtn.GetComponentInChildren<UILabel>().transform.localPosition.x, -15f);
            LastBigTagBtn.GetComponentInChildren<UILabel>().color = new Color(243 / 255f, 241 / 255f, 212 / 255f);

            //没选中大标签字体描边
            UILabel lbl = LastBigTagBtn.GetComponentInChildren<UILabel>();
            lbl.effectStyle = UILabel.Effect.Shadow;
            lbl.effectColor = new Color(97 / 255f, 46 / 255f, 0 / 255f);
        }
        else if (TagBtn == AllBtn || TagBtn == GiftBtn || TagBtn == MaterialBtn || TagBtn == BooksBtn || TagBtn == GemBtn || TagBtn == PlantBtn)
        {
            LastSmallTagBtn.GetComponentInChildren<UISprite>().spriteName = "NormalTag";
            LastSmallTagBtn.GetComponentInChildren<UILabel>().color = new Color(243 / 255f, 241 / 255f, 212 / 255f);
            //没选中小标签字体描边
            UILabel lbl = LastSmallTagBtn.GetComponentInChildren<UILabel>();
            lbl.effectStyle = UILabel.Effect.Shadow;
            lbl.effectColor = new Color(97 / 255f, 46 / 255f, 0 / 255f);
            lbl.effectDistance = new Vector2(1, 1);
        }
    }
    #endregion

    #region 设置选中标签的背景颜色
    /// <summary>
    /// Records the new selection once ChangeBg has restyled the old one.
    /// </summary>
    public void SetBigTagBg(GameObject BigTag)
    {
        LastBigTagBtn = BigTag;
    }
    public void SetSmallTagBg(GameObject SmallTag)
    {
        LastSmallTagBtn = SmallTag;
    }
    #endregion

    #region 设置上一个选中的按钮
    /// <summary>
    /// Selects a buy type. The control state is updated first because GetShopDataCount and
    /// SetNowTreasure read it. The new tab is then styled, the old one unstyled, and the new one
    /// recorded. Finally the list, page label, category row and scroll position are reset to the
    /// first page of All.
    /// </summary>
    public void SetBuyTypeBtnInfo(GameObject buyTypeBtn, ShopBuyType NowBtnType)
    {
        // A tab already showing the selected sprite returns early, so a repeated tap does not
        // reload the list.
        if (buyTypeBtn != null && buyTypeBtn.GetComponentInChildren<UISprite>().spriteName == "SelectedTagBtn1")
        {            
            return;
        }

        shopControl.currentShowBtn = NowBtnType;
        // Selecting a new buy type drops back to the All category.
        shopControl.currentShowBtn2 = ShopGoodsType.All;
        SetNowTreasure(NowBtnType);
        SetTagInfo(buyTypeBtn);
        ChangeBg(buyTypeBtn);
        SetBigTagBg(buyTypeBtn);

        GetShopDataCount(shopControl, shopControl.currentShowBtn, shopControl.currentShowBtn2);

        SetPageLabelPos();

        ResetGoodsTypeBg();

        UpdatePagetoFristOne();

        // Moves the content back to x 0 and resets its clip window to 740 by 310 centred at (0,
        // -12.5), undoing any scroll left from the previous list.
        content.transform.localPosition = new Vector3(0, content.transform.localPosition.y, content.transform.localPosition.z);

		content.gameObject.GetComponent<UIPanel>().clipRange= new Vector4(0, -12.5f, 740, 310);
    }

    /// <summary>
    /// SetBuyTypeBtnInfo resets the category to All, so Gem has to be chosen after it.
    /// </summary>
    public void ShowGemShop()
    {
        SetBuyTypeBtnInfo(MoneyBtn, ShopBuyType.GoldRoll);
        SetGoodsTypeBtnInfo(GemBtn, ShopGoodsType.Gem);
    }

    /// <summary>
    /// Moves the small-tab highlight back to AllBtn, using the same styles as ChangeBg and
    /// SetTagInfo. Nothing changes when All is already selected.
    /// </summary>
    void ResetGoodsTypeBg()
    {
        if (LastSmallTagBtn != AllBtn)
        {
            LastSmallTagBtn.GetComponentInChildren<UISprite>().spriteName = "NormalTag";
            LastSmallTagBtn.GetComponentInChildren<UILabel>().color = new Color(243 / 255f, 241 / 255f, 212 / 255f);
            //没选中小标签字体描边
            UILabel lbl = LastSmallTagBtn.GetComponentInChildren<UILabel>();
            lbl.effectStyle = UILabel.Effect.Shadow;
            lbl.effectColor = new Color(97 / 255f, 46 / 255f, 0 / 255f);
            lbl.effectDistance = new Vector2(1, 1);

            AllBtn.GetComponentInChildren<UISprite>().spriteName = "SelectTagBg";
         
            UILabel lbll = AllBtn.GetComponentInChildren<UILabel>();
            lbll.color = new Color(255f / 255f, 230f / 255f, 32 / 255f);
            lbll.effectStyle = UILabel.Effect.Outline;
            lbll.effectColor = new Color(101 / 255f, 49 / 255f, 1 / 255f);
            lbll.effectDistance = new Vector2(1, 1);

            LastSmallTagBtn = AllBtn;
        }
        else
        {
            return;
        }       
    }

    /// <summary>
    /// Selects a goods category within the current buy type and reloads the list. Unlike
    /// SetBuyTypeBtnInfo, goodsTypeBtn is dereferenced without a null check, so it must be
    /// non-null.
    /// </summary>
    public void SetGoodsTypeBtnInfo(GameObject goodsTypeBtn, ShopGoodsType NowBtnType2)
    {
        if (goodsTypeBtn.GetComponentInChildren<UISprite>().spriteName == "SelectTagBg")
        {          
            return;
        }

        shopControl.currentShowBtn2 = NowBtnType2;       
        SetTagInfo(goodsTypeBtn);
        ChangeBg(goodsTypeBtn);
        SetSmallTagBg(goodsTypeBtn);

		GetShopDataCount(shopControl, shopControl.currentShowBtn, shopControl.currentShowBtn2);

        SetPageLabelPos();

        UpdatePagetoFristOne();
    }
    #endregion

    public void GetShopDataCount(ShopWindowControl shopWinControl, ShopBuyType buyType, ShopGoodsType goodsType)
    {
        List<MyShopGoodsData> shopData = null;       
        shopControl = shopWinControl;
        shopControl.currentShowBtn = buyType;
        if (goodsType == ShopGoodsType.All)
        {
            shopData = GameManager.GetInstance().ShopManager.GetMerchandiseInfoByBuyType(buyType);
        }
        else
        {
            shopData = GameManager.GetInstance().ShopManager.GetMerchandiseInfoByGoodsType(buyType,goodsType);
        }

        if (shopData == null)
        {
            Debug.LogError("shopData is null!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            m_Count = 0;
        }
        else
        {
            m_Count = shopData.Count;
        }
        if (m_Count == 0)
        {
            ShopPrompt.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ShopPrompt");
            NoGoodsPrompt.gameObject.SetActive(true);
        }
        else
        {
            NoGoodsPrompt.gameObject.SetActive(false);
        }
        // The page list is reset and marked unloaded before init and updateAllIndex rebuild it for
        // m_Count items.
        shopContent.InitPageList();
        shopContent.loaded = false;
        shopContent.init(m_Count);
        shopContent.updateAllIndex(m_Count);

        // Ends by showing the balance for the buy type just loaded.
        SetNowTreasure(buyType);
    }

    #region 改变页数标签的显示位置

    /// <summary>
    /// When pageLabel has a child named PageLabel(Clone), that child is placed at (4, -230, -1).
    /// Otherwise pageLabel itself moves to y -216, keeping its x and z.
    /// </summary>
    public void SetPageLabelPos()
    {
        if (pageLabel != null && pageLabel.transform.FindChild("PageLabel(Clone)"))
        {
            pageLabel.transform.FindChild("PageLabel(Clone)").localPosition = new Vector3(4, -230, -1);
        }
        else
        {
            pageLabel.transform.localPosition = new Vector3(pageLabel.transform.localPosition.x, -216f, pageLabel.transform.localPosition.z);
        }       
    }
    #endregion

    /// <summary>
    /// Returns the scroll bar to the first page. Values at or below 0 are left alone.
    /// </summary>
    public void UpdatePagetoFristOne()
    {
        if (srcllBar.scrollValue > 0)
        {
            srcllBar.scrollValue = 0;
        }
    }
    /// <summary>
    /// Scrolled panel holding the goods. SetBuyTypeBtnInfo resets its x position and clip range.
    /// </summary>
    public GameObject content;
    public GameObject BtnTemp;
    public UISprite treasureIcon;
    /// <summary>
    /// SetNowTreasure shows this only for Hot, VIP and GoldRoll.
    /// </summary>
    public GameObject AddMoneyBtn;
    /// <summary>
    /// Shown by GetShopDataCount when the loaded list is empty.
    /// </summary>
    public GameObject NoGoodsPrompt;
    public UILabel ShopPrompt;   

	#region 数值存储
	
    private static Dictionary<string, int> qr;
	
	#endregion
	
}
