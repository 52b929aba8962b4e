/*
 * Opens and configures the shop window and holds the tab selection it shares with ShopWindow. Each
 * opening first asks ShopManager for data and creates the window only in the callback. It then
 * sets the window's OpenPlace and title and loads the first list through
 * ShopWindow.GetShopDataCount. The class also tracks a goods-to-buy count and notifies listeners
 * when it changes.
 */
using UnityEngine;
using System;

public class ShopWindowControl : ControlBase 
{
    /// <summary>
    /// Records where the shop was opened from. ShopWindow uses it to pick the gem list on start and
    /// the window to reopen on close.
    /// </summary>
    public enum OpenShopWindowPlace
    {
        FromMainWin = 0,
        FromTalentWin = 1,
        FromCrossServer = 2
    }

    private ShopWindow m_shopWin;
    
    //抽屉商品
    public GameObject PVZ_ShopCard;

    public UIGrid m_UIGrid;

    GameObject m_titleWin;

    public OpenShopWindowPlace OpenPlace = OpenShopWindowPlace.FromMainWin;

    /// <summary>
    /// Current buy type and goods category. ShopWindow writes them on each tab change and resets
    /// them to Hot/All when it closes.
    /// </summary>
    public ShopBuyType currentShowBtn=ShopBuyType.Hot;
    public ShopGoodsType currentShowBtn2=ShopGoodsType.All;

    /// <summary>
    /// Receives the new ShopBuyGoodsCount after each change.
    /// </summary>
    public Action<int> OnShopBugGoodsCountChangeEvent;//商店商品数量改变

    private int shopBuyGoodsCount = 1;


    /// <summary>
    /// The window exists only once InitShopInfoData invokes this callback. If OpenWindow returns
    /// null, nothing else happens.
    /// </summary>
    public override void OpenWindow()
    {
        base.OpenWindow();
        GameManager.GetInstance().ShopManager.InitShopInfoData(() =>
        {
            m_shopWin = GameManager.GetInstance().NGUIManager.OpenWindow<ShopWindow>("PVZ_WindowStore");

            if (m_shopWin != null)
            {
                m_shopWin.OpenPlace = OpenPlace;

                if (OpenPlace == OpenShopWindowPlace.FromMainWin)
                {
                    m_shopWin.ShopTitleLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ShopName");
                    MainWindowControl mainWinControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
                    mainWinControl.CloseWindow();
                }
                else if (OpenPlace == OpenShopWindowPlace.FromTalentWin)
                {
                    TalentWindowControl talentWindowControl = GameManager.GetInstance().UIControlManager.GetControl("TalentWindowControl") as TalentWindowControl;

                    // When the talent flag is set, it is cleared and the talent and gem guide
                    // windows, found by GameObject name, are hidden.
                    if (talentWindowControl.IsFormTalentWin)
                    {
                        talentWindowControl.IsFormTalentWin = false;
                        GameObject.Find("PlantGeniusWindow").GetComponent<TalentWindow>().HideWindow(true);
                        GameObject.Find("GetGemGuideWindow").GetComponent<GemGuideWindow>().HideWindow(true);
                    }

                    m_shopWin.ShopTitleLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ShopName");
                }
                else if (OpenPlace == OpenShopWindowPlace.FromCrossServer)
                {
                    m_shopWin.ShopTitleLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ShopName_CrossServer");       
                }

                // Each normal opening starts on the Hot buy type with All goods.
                m_shopWin.GetShopDataCount(this, ShopBuyType.Hot, ShopGoodsType.All);
            }
        });
    }

    /// <summary>
    /// Opens the exploit shop from its own prefab once GetExploitShopData completes. Loading the
    /// Exploit list also sets currentShowBtn to Exploit, so ShopWindow's initWealthData shows the
    /// exploit balance.
    /// </summary>
    public void OpenExploitShopWindow(OpenShopWindowPlace openPlace)
    {
        Debug.LogError("OpenExploitShopWindow");
        GameManager.GetInstance().ShopManager.GetExploitShopData(() =>
        {
           
            m_shopWin = GameManager.GetInstance().NGUIManager.OpenWindow<ShopWindow>("CrossServerShopWindow");
            
            OpenPlace = openPlace;
            m_shopWin.OpenPlace = openPlace;
            if (OpenPlace == OpenShopWindowPlace.FromCrossServer)
            {
                m_shopWin.ShopTitleLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ShopName_CrossServer");
            }
           
            m_shopWin.GetShopDataCount(this, ShopBuyType.Exploit, ShopGoodsType.All);

        });
    }

    /// <summary>
    /// Returns the runtime type name, for example ShopWindowControl.
    /// </summary>
    public override string GetControlName()
    {
        base.GetControlName();
        return GetType().ToString();
    }

    public void RequestAddBuyGoodsCount(int addGoodsCount, Action<object> OnFinishAddGoodsCount)
    {
    }

    /// <summary>
    /// Starts at 1. The event fires only when the assigned value differs, so assigning the same
    /// count notifies no one.
    /// </summary>
    public int ShopBuyGoodsCount
    {
        get { return shopBuyGoodsCount; }
        set
        {
            if (value != shopBuyGoodsCount)
            {
                shopBuyGoodsCount = value;
                if (OnShopBugGoodsCountChangeEvent != null)
                {
                    OnShopBugGoodsCountChangeEvent(shopBuyGoodsCount);
                }
            }
        }
    }
   
}
