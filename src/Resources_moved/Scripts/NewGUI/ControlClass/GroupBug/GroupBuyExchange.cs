/*
 * Drives one row of the exchange list, where points are traded for a tool. The window creates each
 * row and calls initExchangeGoods with the tool and the current point total, and
 * refreshExchangeBtn then picks a button state by comparing points with cost. Clicking an
 * affordable row asks GroupBuyControl for the exchange. Its callback deducts the cost from the
 * window label, from the shared award data and from this row, then has the window rebuild every
 * row. Pressing and holding shows a tool tip, which LateUpdate builds and which is removed on
 * release.
 */
using UnityEngine;
public class GroupBuyExchange : NGUI_buttonBase
{
    public UITexture exchangeGoodsIconTextrue;
    public UILabel goodsIntegration;
    public UIButton exchangeBtn;
    private bool pressed = false;
    private GameObject goodsTips;
    private int goodsID;
    private GroupBuyControl groupbuyCon;
    private GroupBuyAwardToolsData exchangeData;
    /// <summary>
    /// -1 until refreshExchangeBtn runs, 0 when the points fall short, 1 when the exchange is
    /// allowed.
    /// </summary>
    public int btnState = -1;
    public int MyIntegration;
    public override void init()
    {
        base.init();
        groupbuyCon = GameManager.GetInstance().UIControlManager.GetControl<GroupBuyControl>() as GroupBuyControl;
    }

    /// <summary>
    /// Must run after init, because ExchangeGoods uses the control cached there.
    /// </summary>
    public void initExchangeGoods(GroupBuyAwardToolsData exchangeToolsData, int MyIntegration, GroupBuyExchangeData ExchangeData) 
    {
        this.MyIntegration = MyIntegration;
        exchangeData = exchangeToolsData;
        goodsID = exchangeToolsData.id;
        Texture2D exchangeGoodsIcon = GameManager.GetInstance().ToolManager.GetIconByToolID(exchangeToolsData.id);
        exchangeGoodsIconTextrue.mainTexture = exchangeGoodsIcon;

        goodsIntegration.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_GoodsScore", exchangeToolsData.score.ToString());

        refreshExchangeBtn();                
    }

    public void refreshExchangeBtn()
    {
        if (exchangeBtn != null)
        {
            // Example: 30 points against a cost of 50 gives state 0 and a greyed sprite, while 50
            // against 50 gives state 1. Both states bind the same handler, which decides what a
            // click does.
            if (MyIntegration < exchangeData.score)
            {
                btnState = 0;
                exchangeBtn.GetComponentInChildren<UISprite>().color = new Color(0.4745098f, 0.4745098f, 0.4745098f, 0.4745098f);
                UIEventListener.Get(exchangeBtn.gameObject).onClick = ExchangeGoods;
            }
            else
            {
                btnState = 1;
                UIEventListener.Get(exchangeBtn.gameObject).onClick = ExchangeGoods;
            }  
              
        }
        else 
        { 
            Debug.LogError("exchangeBtn没有赋值！");
        }
    }

    public void ExchangeGoods(GameObject go)
    {
        if (btnState == 0)
        {
            string waringDesc = GameManager.GetInstance().LanguageManager.GetLanguageByName("@GroupBuying_warning");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(waringDesc);

            GameManager.GetInstance().AudioManager.AddSound("button_low");
        }

        else if (btnState == 1)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // The goods ID is sent as the request type.
            groupbuyCon.GetExchangeGrouBuyInfoData(goodsID, delegate(object obj)
            {
                groupbuyCon.exchangeGoods(obj as GroupBuyExchangeData, goodsID);
                // The window is found by object name, so it must be named GroupBuyWindow in the
                // scene.
                GroupBuyWindow groupBuyWinLogic = GameObject.Find("GroupBuyWindow").GetComponent<GroupBuyWindow>();
                groupBuyWinLogic.RefreshMyIntegration(GroupBuyWindow.EXCHANGE_GOODS, exchangeData.score);
                // The shared integral must drop as well, because initExchangeGoods rebuilds every
                // row from it. For example, 80 points minus a cost of 50 leaves 30 for each new
                // row.
                groupBuyWinLogic.ExchangeAwardData.integral -= exchangeData.score;
                this.MyIntegration -= exchangeData.score;
                groupBuyWinLogic.initExchangeGoods();
            });


        }
        else if (btnState == -1)
        { 
            Debug.LogError("btnState 没有重新被赋值!!!");
        }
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
            // Release looks the tip up by name rather than through goodsTips.
            pressed = false;
            GameObject desNum = GameObject.Find("FirstChargeRewardDescription");
            Destroy(desNum);
        }
    }

    /// <summary>
    /// Opens the tip only on the first frame of a press. Unity treats a destroyed object as null,
    /// so once release destroys the tip, the next press opens a new one.
    /// </summary>
    private void LateUpdate()
    {
        if (pressed && goodsTips == null)
        {
            goodsTips = GameManager.GetInstance().NGUIManager.OpenWindow("FirstChargeRewardDescription");
            goodsTips.transform.parent = this.transform;
            //position
            GameObject desc_root = GameObject.Find("desc_root");
            desc_root.transform.localPosition = new Vector3(95, 80, 0);
            goodsTips.transform.localPosition = Vector3.zero;
            goodsTips.transform.localScale = Vector3.one;

            goodsTips.GetComponent<FirstChargeAwarDescWindow>().initDesc(goodsID);
            
        }
    }

    public bool SendMsgToWareHouse()
    {
        Debug.LogError("we were send msg!");
        NGUIMessage ngui = new NGUIMessage();
        ngui.windowMessageType = message_type.LOADINGBOX_LoadFinish;
        ngui.ExtralMessage = "Add goods to warehouse";
        GameManager.GetInstance().WindowEventManager.DispatchMessage(ngui);

        return true;
    }

    /// <summary>
    /// Shows a localized success banner only when the warehouse reports that the add succeeded,
    /// since SendMsgToWareHouse always returns true.
    /// </summary>
    public void addToolSucMsg()
    {
        bool success = SendMsgToWareHouse();

        if (success && GameManager.GetInstance().WareHouseManager.addToolSuc)
        {
            string desc = GameManager.GetInstance().LanguageManager.GetLanguageByName("@invite_scuess");
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desc);
        }
    }
}
