/*
 * Shows the mystical store. It fills a UITable with one MysticalStoreGoods item per goods entry,
 * shows the player's RMB and gold, and runs a fading speech bubble whose text comes from localized
 * talk lines. initData and RefreshedInitData do the full setup of wealth, talk lines, bubble and
 * goods, while RefreshData only rebuilds the goods. Button clicks arrive through buttonEventBase,
 * which closes the window through MysticalStoreControl, shows a random bubble line, or asks the
 * control to refresh. TalkHandle depends on AddContent having filled talkContentList first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MysticalStoreWindow : NGUI_windowBase
{
    public UILabel title;

    public UILabel refresh;

    /// <summary>
    /// Localized talk lines filled by AddContent; TalkHandle reads positions 0 to 7, 9 to 13 and 14
    /// from it.
    /// </summary>
    public List<string> talkContentList;

    public GameObject talkObj;

    public UILabel talkContentLabel;

    public UISprite talkContentBg;

    private MysteryGoodsInfo mysteryGoodsInfo;

    public GameObject goodsParent;

    public UITable goodsTable;

    public int amount = 1;

    private float time = 0;

    private float hideTime = 0;

    public UILabel rmb;

    public UILabel gold;

    public int count=0;

    /// <summary>
    /// Fetched once in init; CloseBtn reads isFromWhereWindow from it and RefreshBtn reads
    /// mysticalStoreData.rtime from it.
    /// </summary>
    private MysticalStoreControl mysticalCon;

    protected override void init()
    {
        base.init(); 
        // The control comes through an as-cast, so a wrong or missing control leaves this null,
        // and CloseBtn then only logs an error.
        mysticalCon = GameManager.GetInstance().UIControlManager.GetControl<MysticalStoreControl>() as MysticalStoreControl;
    }

    /// <summary>
    /// 初始化 奇异商店数据
    /// </summary>
    /// <param name="mysticalStoreData"></param>
    public void initData(MysticalStoreData mysticalStoreData)
    {
        // Order matters: AddContent must load the talk lines before TalkHandle indexes them, and
        // TalkHandle(2,-2) shows entry 14, because mode 2 ignores the click count.
        initWelath();
        AddContent();
        TalkHandle(2,-2);
        if (goodsTable != null)
        {   
            NGUIManager.ClearUITable(goodsTable); 
            if (mysticalStoreData != null && mysticalStoreData.goods != null)
            {
                for (int i = 0; i < mysticalStoreData.goods.Count; i++)
                {
                    // Each entry becomes its own prefab instance under goodsParent; position is
                    // reset to zero and scale to one so that only the table layout places it.
                    GameObject mysticalGoods = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("MysticalStoreGoods");
                    mysticalGoods.transform.parent = goodsParent.transform;
                    mysticalGoods.transform.localPosition = Vector3.zero;
                    mysticalGoods.transform.localScale = Vector3.one;
                    mysticalGoods.GetComponent<MysticalStoreGoods>().initGoodsData(mysticalStoreData.goods[i]);
                }
                // Set once after all rows are added so UITable lays them out together.
                goodsTable.repositionNow = true;
            }
            else {
                Debug.LogError("mysticalStoreData 或者 mysticalStoreData.goods 没有被赋值~！");
            }
        }
        else {
            Debug.LogError("goodsTable没有被赋值对象~！");
        }
    }



    /// <summary>
    /// Runs the same steps as initData, but takes the MysticalStoreRefreshGoods payload.
    /// </summary>
    public void RefreshedInitData(MysticalStoreRefreshGoods mysticalStoreData)
    {
        initWelath();
        AddContent();
        TalkHandle(2,-2);
        if (goodsTable != null)
        {   
            NGUIManager.ClearUITable(goodsTable); 
            if (mysticalStoreData != null && mysticalStoreData.goods != null)
            {
                for (int i = 0; i < mysticalStoreData.goods.Count; i++)
                {
                    GameObject mysticalGoods = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("MysticalStoreGoods");
                    mysticalGoods.transform.parent = goodsParent.transform;
                    mysticalGoods.transform.localPosition = Vector3.zero;
                    mysticalGoods.transform.localScale = Vector3.one;
                    mysticalGoods.GetComponent<MysticalStoreGoods>().initGoodsData(mysticalStoreData.goods[i]);
                }
                goodsTable.repositionNow = true;
            }
            else {
                Debug.LogError("mysticalStoreData 或者 mysticalStoreData.goods 没有被赋值~！");
            }
        }
        else {
            Debug.LogError("goodsTable没有被赋值对象~！");
        }
    }

    /// <summary>
    /// Copies the current RMB and gold counts from the shared playerInfo into the two labels,
    /// showing whatever the player manager holds at call time.
    /// </summary>
    public void initWelath()
    {
        rmb.text = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count + "";
        gold.text = GameManager.GetInstance().PlayerManager.playerInfo.gold_count + "";
    }
 

    /// <summary>
    /// Rebuilds only the goods list; unlike RefreshedInitData it leaves the wealth labels and the
    /// speech bubble untouched.
    /// </summary>
    public void RefreshData(MysticalStoreRefreshGoods mysticalRefreshGoods)
    {
        if (goodsTable != null)
        {
            NGUIManager.ClearUITable(goodsTable);
            if (mysticalRefreshGoods != null && mysticalRefreshGoods.goods != null)
            {
                for (int i = 0; i < mysticalRefreshGoods.goods.Count; i++)
                {
                    GameObject mysticalGoods = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("MysticalStoreGoods");
                    mysticalGoods.transform.parent = goodsParent.transform;
                    mysticalGoods.transform.localPosition = Vector3.zero;
                    mysticalGoods.transform.localScale = Vector3.one;
                    mysticalGoods.GetComponent<MysticalStoreGoods>().initGoodsData(mysticalRefreshGoods.goods[i]);
                }
                goodsTable.repositionNow = true;
            }
            else {
                Debug.LogError("mysticalStoreData 或者 mysticalStoreData.goods 没有被赋值~！");
            }
        }
        else {
            Debug.LogError("goodsTable没有被赋值对象~！");
        }
    }



    /// <summary>
    /// 公共音效
    /// </summary>
    private void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="gameObjName"></param>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        UIButton btn = goodsParent.gameObject.GetComponentInChildren<UIButton>();
        switch (gameObjName)
        {
            case "CloseBtn":
                #region
                if (mysticalCon != null)
                {
                    addSoundForBtn();

                    HideWindow(true);
                    Debug.LogError("mysticalCon.isFromWhereWindow::" + mysticalCon.isFromWhereWindow);
                    // isFromWhereWindow decides whether the main window is reopened after the
                    // store hides.
                    hideMysticalStoreWindow(mysticalCon.isFromWhereWindow);
                }
                else {
                    Debug.LogError("mysticalCon is null!");
                }
                #endregion
                break;

            case "CatBtn":
                #region
                addSoundForBtn();
                // Mode 0 picks a random line from the first eight entries; the -1 click count
                // plays no part in this mode.
                TalkHandle(0, -1);
                #endregion
                break;

            case "RefreshBtn":
                // A positive rtime lets the control refresh the store; zero or below plays the low
                // sound and shows the localized @MysticalStore00 banner instead.
                if (mysticalCon.mysticalStoreData.rtime > 0)
                {
                    //刷新奇异商店数据
                    GameManager.GetInstance().AudioManager.AddSound("button_normal");
                    mysticalCon.UpdateMistortStoreWindow();
                }
                else {
                    GameManager.GetInstance().AudioManager.AddSound("button_low");
                    string _error = GameManager.GetInstance().LanguageManager.GetLanguageByName("@MysticalStore00");
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(_error);
                }
                break;
        }
    }

    /// <summary>
    /// Only isFrom == 1 reopens the main window through MainWindowControl; any other value leaves
    /// the store hidden and opens nothing.
    /// </summary>
    public void hideMysticalStoreWindow(int isFrom)
    {
        if (isFrom == 1)
        {
            MainWindowControl _mainControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
            _mainControl.OpenWindow();
        }
    }


    private void AddContent()
    {
        for (int i = 1; i <= 15; i++)
        {
            string _a = GameManager.GetInstance().LanguageManager.GetLanguageByName("@MysticalStoreTalk" + i);
            talkContentList.Add(_a);
        }
    }

    /// <summary>
    /// isClickFrom chooses the text: 0 gives a random line, 1 a line picked by clickCount, and 2
    /// the no-goods line. Any other value keeps the current text but still resizes the bubble and
    /// restarts the fade.
    /// </summary>
    public void TalkHandle(int isClickFrom, int clickCount)
    {
        // A running tween is stopped first so the new fade starts from full alpha instead of
        // competing with the old one.
        iTween itween_action = talkObj.GetComponent<iTween>();
        if (itween_action != null)
        {
            iTween.Stop(talkObj);
        }

        talkObj.GetComponent<UIPanel>().alpha = 1;// UIPanel

        System.Random rd = new System.Random();
        // Next(0, 8) returns 0 to 7, so mode 0 only draws from the first eight lines.
        int index = rd.Next(0, 8);

        if (isClickFrom == 0)
        {
            talkContentLabel.text = talkContentList[index].ToString();
        }
        else if (isClickFrom == 1)
        {
            if (clickCount == 5)
            {
                count = 0;
            }

            switch (clickCount)
            {
                // clickCount 1 to 5 maps to entries 9 to 13; any other count leaves the label text
                // as it was.
                case 1:
                    talkContentLabel.text = talkContentList[9].ToString();
                    break;
                case 2:
                    talkContentLabel.text = talkContentList[10].ToString();
                    break;
                case 3:
                    talkContentLabel.text = talkContentList[11].ToString();
                    break;
                case 4:
                    talkContentLabel.text = talkContentList[12].ToString();
                    break;
                case 5:
                    talkContentLabel.text = talkContentList[13].ToString();
                    break;
            }
        }
        else if (isClickFrom == 2)   //当没有奇异商品上架时
        {
            talkContentLabel.text = talkContentList[14].ToString();
            // In mode 2 the label moves to z -100 and the background to y 0, z -2, which keeps the
            // label in front; other modes put the background at z -10 further down.
            talkContentLabel.gameObject.transform.localPosition = new Vector3(talkContentLabel.gameObject.transform.localPosition.x, talkContentLabel.gameObject.transform.localPosition.y, -100);
            talkContentBg.gameObject.transform.localPosition = new Vector3(talkContentBg.gameObject.transform.localPosition.x, 0, -2);
        }

        // Width is estimated at 25 units per character plus 35 of padding, so a 10-character line
        // gives 250 + 35 = 285; height is the label's pixel height plus 20.
        int contentLenght = talkContentLabel.text.Length * 25;
        talkContentBg.gameObject.transform.localScale = new Vector2(contentLenght + 35, talkContentLabel.labelSizePixel.y + 20);
        if (isClickFrom != 2)
        {
            talkContentBg.gameObject.transform.localPosition = new Vector3(talkContentBg.gameObject.transform.localPosition.x, 0, -10);
        }
        // Fades from 1 to 0 over 4 seconds, calling ChangeValue on this object on each update.
        iTween.ValueTo(talkObj, iTween.Hash("from", 1, "to", 0, "time", 4.0f, "onupdatetarget", gameObject, "onupdate", "ChangeValue", "easetype", iTween.EaseType.easeInOutQuart));
    }

    /// <summary>
    /// Applies the tween value as alpha, so the grey background and the white text fade together
    /// and are fully transparent at 0.
    /// </summary>
    void ChangeValue(float value)
    {
        talkContentBg.color = new Color(0.5f, 0.5f, 0.5f, value);
        talkContentLabel.color = new Color(1f, 1f, 1f, value);
    }

    static Dictionary<string, int> pz;
}
