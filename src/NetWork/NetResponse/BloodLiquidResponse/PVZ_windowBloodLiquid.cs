/*
 * Lets the player pour one of three hp liquid tools into a blood pool. On begin it fills the
 * localized labels, looks up the held record and the tool data for each tool ID, and shows the
 * held counts. Pressing button "00", "01" or "02" picks a tool. If any of that tool are held, a
 * count dialog opens, and confirming it asks the warehouse manager to add the chosen amount to the
 * pool. The reply callback removes the used tools, refreshes the parent pool window with hp capped
 * at maxhp, and hides this window, so the parent must be a PVZ_windowBloodPool.
 */
using UnityEngine;
public class PVZ_windowBloodLiquid : NGUI_windowBase
{
    /// <summary>
    /// Tool IDs for the small, medium and large liquids; each ID serves the warehouse lookup, the
    /// tool data lookup, the icon and the pool request.
    /// </summary>
    public const int hpLiquidMiniID = 9001;
    public const int hpLiquidMediumID = 9002;
    public const int hpLiquidLargeID = 9003;

    /// <summary>
    /// the text of tool addd amount
    /// </summary>
    public UILabel minNum;
    public UILabel MediumNum;
    public UILabel LargeNum;

    /// <summary>
    /// the text of the tool name
    /// </summary>
    public UILabel mintext;
    public UILabel Mediumtext;
    public UILabel Largetext;

    /// <summary>
    /// the title of the wiondow
    /// </summary>
    public UILabel title;
    public UILabel desc;

    /// <summary>
    /// Held records filled in begin; ClickHandle reads ToolAmount from these same objects.
    /// </summary>
    private MyToolInfo min;
    private MyToolInfo Medium;
    private MyToolInfo Large;

    /// <summary>
    /// Tool data filled in begin, used here only for the name shown in the dialog.
    /// </summary>
    private ToolInfo mintoolinfo;
    private ToolInfo Mediumtoolinfo;
    private ToolInfo Largetoolinfo;

    protected override void begin()
    {
        base.begin();
        desc.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_3");
        title.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_13");
        mintext.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_14");
        Mediumtext.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_15");
        Largetext.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@bloodPool_16");
        // get the tool has or not
        min = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(hpLiquidMiniID);
        Medium = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(hpLiquidMediumID);
        Large = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(hpLiquidLargeID);

        // get the toolInfo
        mintoolinfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(hpLiquidMiniID);
        Mediumtoolinfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(hpLiquidMediumID);
        Largetoolinfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(hpLiquidLargeID);

        // Counts show as "X" plus the amount, so 3 held shows "X3".
        minNum.text = "X"+min.ToolAmount;
        MediumNum.text = "X" + Medium.ToolAmount;
        LargeNum.text = "X" + Large.ToolAmount;
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        Debug.Log(gameObjName);
        // Button object names map to tools: "00" small, "01" medium, "02" large; any other name is
        // only logged after the base handling.
        if (gameObjName == "00")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            ClickHandle(hpLiquidMiniID, mintoolinfo, min);
        }
        else if (gameObjName == "01")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            ClickHandle(hpLiquidMediumID, Mediumtoolinfo, Medium);
        }
        else if (gameObjName == "02")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            ClickHandle(hpLiquidLargeID, Largetoolinfo, Large);
        }
    }

    private void ClickHandle(int toolid, ToolInfo toolinfo, MyToolInfo mytoolinfo)
    {
        // With none held the click does nothing.
        if (mytoolinfo.ToolAmount > 0)
        {
            GameObject dialog = GameManager.GetInstance().NGUIManager.OpenWindow("OptionDialogWindow");
            Texture2D icon = GameManager.GetInstance().ToolManager.GetIconByToolID(toolid);
            // Opens the dialog in using mode, with the tool name, the held amount and the tool
            // icon.
            dialog.GetComponent<OptionDialogWindow>().
                InitOptionDialogWindow(OptionDialogWindowUseType.UseForUsing,
                toolinfo.ToolName, mytoolinfo.ToolAmount, 1, 1, MoneyType.GoldRoll, 0, icon);
            // choosecount is the amount picked in the dialog; it is sent with the pool request and
            // later removed from the warehouse.
            dialog.GetComponent<OptionDialogWindow>().OnClickSureEvent = (choosecount) =>
            {
                GameManager.GetInstance().WareHouseManager.AddBloodPool(toolid, choosecount,
                    (object addHpValue) =>
                    {
                        // The reply is read as a string holding the hp added, parsed as decimal
                        // below.
                        string random = addHpValue as string;
                        // The tools are removed only inside the reply callback, after the pool add
                        // has answered.
                        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(toolid, choosecount);
                        string hp = ((PVZ_windowBloodPool)GetFatherWindow()).hp;

                        string maxhp = ((PVZ_windowBloodPool)GetFatherWindow()).maxhp;
                        int isopen = ((PVZ_windowBloodPool)GetFatherWindow()).IsOpen;
                        // New hp is capped at maxhp: hp 80 plus 30 with maxhp 100 gives 100, and
                        // hp 50 plus 30 gives 80; IsOpen is passed back unchanged.
                        if (decimal.Parse(hp) + decimal.Parse(random) >= decimal.Parse(maxhp))
                        {
                            ((PVZ_windowBloodPool)GetFatherWindow()).InitPanle(maxhp,
                            maxhp, isopen);
                        }
                        else
                        {
                            ((PVZ_windowBloodPool)GetFatherWindow()).InitPanle((decimal.Parse(hp) + decimal.Parse(random)).ToString(),
                            maxhp, isopen);
                        }
                        HideWindow();
                    }
                    ,
                    null);
            };

        }
    }
}
