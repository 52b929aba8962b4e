/*
 * Builds the group-buy screen from the info reply: the end time, the point total, the balance and
 * two lists of child rows. init must run first; it stores the reply, fills the labels and builds
 * both lists. Rows change state through this window. A purchase adds a point and an exchange
 * subtracts its cost, each through RefreshMyIntegration and by editing ExchangeAwardData.integral,
 * and initExchangeGoods then rebuilds the exchange rows from that value. The label counter
 * myIntegeration is kept apart from ExchangeAwardData.integral, so callers must update both.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Class:GroupBuyWindow
/// Type:GroupBuy Ui Logic
/// </summary>
public class GroupBuyWindow : NGUI_windowBase
{

    public UILabel activityTime;
    public UILabel MyIntegration;

    public UILabel ExchangeDesc;
    public UISprite lineTop;
    public UISprite remiander;
    private GroupBuyInfoData groupBuyInfo;
    /// <summary>
    /// Public so that rows can change its integral before the exchange list is rebuilt.
    /// </summary>
    public GroupBuyAwardData ExchangeAwardData;
    /// <summary>
    /// Null unless initGroupBuyDataBuy is called; it is passed unchanged to every special-price
    /// row.
    /// </summary>
    private GroupBuyInfoBuyData groubuyBuyData;
    private GroupBuyExchangeData exchangeData;

    public const int BUY_GOODS = 1;
    public const int EXCHANGE_GOODS = 2;

    /// <summary>
    /// Drives only the point label, starting from ExchangeAwardData.integral in init.
    /// </summary>
    private int myIntegeration;
    public UILabel myRMBCount;

    public GameObject SpecialGoodsParent;
    public UITable SpecialGoodsTable;

    public GameObject exchangeGoodsParent;
    public UITable exchangeGoodsTable;
    private GroupBuyExchange exchangeWin;
    private List<UIButton> exchangeBtnList;
    private List<int> exchangeScoreList;

    #region button_event
    private void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }
    /// <summary>
    /// CloseBtn hides this window and reopens the main window, which GroupBuyControl closed when it
    /// opened this one.
    /// </summary>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "CloseBtn":
                addSoundForBtn();
                HideWindow(true);
                openMainWindow();                           
                break;
        }
    }
    #endregion

    public void init(GroupBuyInfoData groupBuyInfoCon)
    {
        groupBuyInfo = groupBuyInfoCon;
        ExchangeAwardData = groupBuyInfo.award_info;
        // end is a Unix time in seconds; see getTime.
        string desc = getTime(groupBuyInfo.end);
        activityTime.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_EndTime", desc);

        myIntegeration = ExchangeAwardData.integral;
        MyIntegration.text =GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_MyScore", myIntegeration.ToString());
          
        ExchangeDesc.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_RewardInfo");

        myRMBCount.text = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count.ToString();
        initSpecialPriceGoods();
        initExchangeGoods();
    }

    public void ResetMyRMBCount()
    {
        myRMBCount.text = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count.ToString();
    }

    public void initGroupBuyDataBuy(GroupBuyInfoBuyData groubuyBuyDataCon)
    {
        groubuyBuyData = groubuyBuyDataCon;
        initSpecialPriceGoods();
    }


    public void initGroupBuyExchangeData(GroupBuyExchangeData exchangeDataCon)
    { 
        exchangeData = exchangeDataCon;
        initExchangeGoods();
    }
    /// <summary>
    /// Requires init to have set groupBuyInfo. A null sell_info shows the remainder sprite and
    /// hides lineTop, while an empty list shows neither and builds no rows.
    /// </summary>
    private void initSpecialPriceGoods()
    {

        if (SpecialGoodsTable != null)
        {
            NGUIManager.ClearUITable(SpecialGoodsTable);

            if (groupBuyInfo != null)
            {  

                if (groupBuyInfo.sell_info != null)
                {
                    for (int i = 0; i < groupBuyInfo.sell_info.Count; ++i)
                    {                     
                        GameObject go = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GroupBuySpecialGoods");
                        go.transform.parent = SpecialGoodsParent.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        // The loop index becomes the row's leftOrRight, so the row order must
                        // match the server's item order.
                        go.GetComponent<GroupBuySpecialGoods>().initSpecialGoods(groupBuyInfo.sell_info[i], groubuyBuyData, i);
                    }

                    SpecialGoodsTable.repositionNow = true;

                }

                else if (remiander != null)
                {
                    remiander.gameObject.SetActive(true);
                    lineTop.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("groupbuyInfo没有被实例化！");
            }

        }
        else 
        {
            Debug.LogError("SpecialGoodsTable没有赋值！");
        }
    }

    /// <summary>
    /// Each call starts new button and score lists and clears the table, then adds one row per
    /// tool. Rows receive ExchangeAwardData.integral as their point total, not myIntegeration.
    /// </summary>
    public void initExchangeGoods() 
    {
        if (exchangeGoodsTable != null)
        {
            exchangeBtnList = new List<UIButton>();
            exchangeScoreList = new List<int>();
            NGUIManager.ClearUITable(exchangeGoodsTable);

            if (ExchangeAwardData != null)
            {
                for (int i = 0; i < ExchangeAwardData.tools.Count; ++i)
                {
                    GameObject exchangeGoods = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GroupBuyExchangeGoods");
                    // After the loop, exchangeWin holds the last row built.
                    exchangeWin = exchangeGoods.GetComponent<GroupBuyExchange>();
                    exchangeGoods.transform.parent = exchangeGoodsParent.transform;
                    exchangeGoods.transform.localPosition = Vector3.zero;
                    exchangeGoods.transform.localScale = Vector3.one;

                    exchangeGoods.GetComponent<GroupBuyExchange>().initExchangeGoods(ExchangeAwardData.tools[i], ExchangeAwardData.integral, exchangeData);
                    exchangeBtnList.Add(exchangeWin.exchangeBtn);
                    exchangeScoreList.Add(ExchangeAwardData.tools[i].score);
                }

                exchangeGoodsTable.repositionNow = true;      
            }
        }
        else 
        { 
            Debug.LogError("exchangeGoodsTable没有赋值！");
        }
    }

    //设置主界面显示
    public void openMainWindow()
    {
        MainWindowControl mainWinCon = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWinCon.OpenWindow();
    }

    /// <summary>
    /// Turns Unix seconds into ticks by appending seven zeros, which multiplies by 10,000,000,
    /// since one tick is 100 ns; for example, 86400 becomes 864000000000 ticks, one day after the
    /// epoch. The epoch is converted to local time first. The date is formatted as M/d/yyyy and
    /// split on '/', so index 0 is the month and index 1 the day. The hour and minute come from the
    /// first two ':' parts of the culture's long time string, and the year is never shown.
    /// </summary>
    public string getTime(int _time)
    {
        int lTime = _time;
        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime2 = long.Parse(@lTime + "0000000");
        System.TimeSpan toNow = new System.TimeSpan(lTime2);
        System.DateTime dtResult = dtStart.Add(toNow);
        string msg_data = dtResult.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture);
        string msg_time = dtResult.ToLongTimeString();

        string[] strData = msg_data.Split('/');
        string[] strTime = msg_time.Split(':');

        string year = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_date001");
        string OClock = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_date002");

        string times = strData[0] + year + strData[1] + OClock + " " + strTime[0] + ":" + strTime[1];
        return times;
    }


    /// <summary>
    /// BUY_GOODS adds and EXCHANGE_GOODS subtracts; any other kind leaves the value unchanged. The
    /// label changes only for a result of zero or more, so 5 minus 8 stores -3 while the label
    /// still shows 5.
    /// </summary>
    public void RefreshMyIntegration(int isBuyWhat,int integration) 
    {
        if (isBuyWhat == BUY_GOODS)
        {
            myIntegeration += integration;
        }
        else if (isBuyWhat == EXCHANGE_GOODS) 
        {
            myIntegeration -= integration;
        }
        if (myIntegeration >= 0)
        {
            MyIntegration.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_MyScore", myIntegeration.ToString());
        }
    }
}
