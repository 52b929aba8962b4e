/*
 * Gem exchange window. The player picks a gem to spend (tool1) from a paged list, steps a target
 * gem (tool2) up or down the same line, and adjusts how many to make; a server exchange is then
 * requested. mNumReduce, mNumAdd and money_cost hold the current choice: ChangeGems and the
 * plus/minus buttons set them, and the compound button and success callback read them. IDs form
 * nine lines of eleven consecutive tiers. Each step up costs ExchangeNum gems of the tier below,
 * except from the first tier, which needs ExchangeNum1. InitPanel clears the selection, so
 * GemButton must set tool1 before any stepping or exchange.
 */
using UnityEngine;
public class GemCompoundWindow : NGUI_windowBase
{
    public NGUI_buttonBase buttonChangeType=null;
    public MyToolInfo tool1 = null;//消耗
    public ToolInfo tool2 = null;//获得
    public UILabel numAdd_lb;
    public UILabel[] toolNums;
    public UILabel[] toolNames;
    public UITexture[] toolIcos;
    public NGUI_buttonBase[] buttonNextPre;
    public UILabel costMoney_lb;
    public NGUI_contentBase1 contentBase = null;

	[HideInInspector]
    public TalentWindowControl talentWinControl=null;

    public NGUI_buttonBase buttonHelp=null;//说明

    /// <summary>
    /// These three fields hold the gems of tool1 to spend, the gems of tool2 to gain, and the gold
    /// that costs. They always change together and are consumed on a successful exchange.
    /// </summary>
    private int mNumReduce;
    private int mNumAdd;
    private long money_cost;

    ///<summary>
    ///兑换比例数字设置
    ///</summary>
    public int ExchangeNum = 5;
	/// <summary>
	/// ExchangeNum1 applies only when the spent gem is the first ID of its line. ExchangeNum
	/// applies to every other step, e.g. 5 tier-2 gems per tier-3 gem.
	/// </summary>
	public int ExchangeNum1=20;//红 绿 眼泪的兑换比例

    ///<summary>
    ///宝石Id分类的数组
    ///</summary>
	[HideInInspector]
    public int[] redGems= { 885, 895 };
	/// <summary>
	/// Like redGems, each pair is the inclusive first and last ID of one line, ten apart. The order
	/// red, green, yanjing, blue, white, light, black, purple, tianhe follows tool types 36 to 44.
	/// </summary>
	[HideInInspector]
    public int[] greenGems= { 896, 906 };
	[HideInInspector]
    public int[] yanjingGems= { 907, 917 };
	[HideInInspector]
    public int[] blueGems= { 918, 928 };
	[HideInInspector]
    public int[] whiteGems= { 929, 939 };
	[HideInInspector]
    public int[] lightGems= { 940, 950 };
	[HideInInspector]
    public int[] blackGems= { 951, 961 };
	[HideInInspector]
    public int[] purpleGems= { 962, 972 };
	[HideInInspector]
    public int[] tianheGems= { 973, 983 };
    
    ///<summary>
    ///每种宝石兑换价格 这里是按照toolId的顺序排序的 所以和找对应宝石id的时候 不许要再加上data的id数
    ///</summary>
	[HideInInspector]
    public long[] costMoney ={
		500, 2500, 13000, 64000, 320000, 1600000, 8000000,40000000, 200000000, 1000000000
	};

    /// <summary>
    /// 合成的宝石数量为当前选中物品的后面的第几个新物品
    /// </summary>
    public int count_gem = 1;

    /// <summary>
    /// 打开就是界面第一次显示
    /// </summary>
    bool firsOpen = true;

	/// <summary>
	/// 99999 means no type filter. GemChangeByTypeWindow writes the chosen type here, and
	/// OnLoadingSuccessEvent reapplies it.
	/// </summary>
	public int CurGemType=99999;

    protected override void begin()
    {
        base.begin();

		talentWinControl = (GameManager.GetInstance().UIControlManager.GetControl<TalentWindowControl>()) as TalentWindowControl;
        if (firsOpen)
        {
            for (int i = 0; i < toolIcos.Length; i++)
            {
                toolIcos[i].mainTexture = Resources.Load("UI/Atlas/Compound/daoju") as Texture2D;
            }
            firsOpen = false;   
        }
        // Clears any previous selection, so tool1 and tool2 stay null until a list button is
        // clicked.
        InitPanel();

        // Same rebuild sequence as RefreshToolItem, sized to the current toolCanUseList count.
        contentBase.InitPageList();
        contentBase.loaded = false;
		Debug.LogError("能用的宝石总数" + talentWinControl.toolCanUseList.Count);
        contentBase.init(talentWinControl.toolCanUseList.Count);
        contentBase.updateAllIndex(talentWinControl.toolCanUseList.Count);

        // The talent window's root stays hidden while this window is open; OnOverAnimComplete
        // turns it back on.
        talentWinControl.talentWindow.root.SetActive(false);
    }

    public override void OnOverAnimComplete()
    {
        base.OnOverAnimComplete();
        talentWinControl.talentWindow.root.SetActive(true);

    }

    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        if (button.name == "BtNextGem")//点击切换下阶宝石按钮
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // Stops at the last ID of the line, so tool2 never passes the top tier.
            if (IsNotLastGem(tool2))
            {
                count_gem++;
                // tool2 is always tool1's ID plus count_gem. ChangeGems then resets the quantities
                // for that distance using the five-argument CalculateNums.
                SetGemNext(tool1.ToolId + count_gem);
                ChangeGems(tool1, tool2, count_gem);
            }

        }
        else if (button.name == "BtPreGem")//点击切换上阶宝石按钮
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // Keeps count_gem at 1 or more, so the target is never the spent gem itself.
            if (count_gem >= 2)
            {
                count_gem--;
                SetGemNext(tool1.ToolId + count_gem);
                ChangeGems(tool1, tool2, count_gem);
            }

        }
        else if (button.name == "ButtonCompound")//点击合成按钮
        {
            if (tool1 == null)
            {
                GameManager.GetInstance().AudioManager.AddSound("button_low");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowGemsChange9"));
                return;
            }
            // mNumReduce can exceed the held amount, because CalculateNums falls back to making
            // one gem; that case ends in the not-enough banner below.
            if (IsEnoughTool(tool1, mNumReduce))
            {
                // Gold is checked locally against money_cost but is not passed to GemExchange; it
                // is deducted only in OnLoadingSuccessEvent.
                long n = money_cost;
                if (n > GameManager.GetInstance().PlayerManager.playerInfo.gold_count)
                {
                    GameManager.GetInstance().AudioManager.AddSound("button_low");
                    string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowGemsChange7");
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);
                    return;
                }
				GameManager.GetInstance().ShopManager.GemExchange(tool1.ToolId, tool2.Toolid, mNumAdd, OnLoadingFailEvent, OnLoadingSuccessEvent);
            }
            else
            {
                string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowGemsChange5");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);
            }
        }
        else if (button.name == "ButtonPlus")//加一
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            if (tool1 == null || tool2 == null)
            {
                return;
            }
            int num1;
            // The four-argument CalculateNums gives the spend for one more gem, and nothing
            // changes if that exceeds tool1's amount. E.g. 10 tier-2 gems held with count_gem 1
            // caps mNumAdd at 2, since 3 would need 15.
            CalculateNums(out num1, count_gem, tool1, mNumAdd + 1);
            if (IsCanChangeNumAdd(num1, mNumAdd + 1))
            {
                mNumAdd++;
                mNumReduce = num1;
                ChangeLabelInPic(tool1, tool2);
                money_cost = CalculateMoney(tool1.ToolId, tool2.Toolid, mNumAdd, WhichGemGenre(tool1.GetToolInfo().ToolType));
            }
        }
        else if (button.name == "ButtonMinus")//减一
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            if (tool1 == null || tool2 == null)
            {
                return;
            }

            int num1;
            CalculateNums(out num1, count_gem, tool1, mNumAdd - 1);
            // IsCanChangeNumAdd also rejects a count below 1, so Minus stops at one gem.
            if (IsCanChangeNumAdd(num1, mNumAdd - 1))
            {
                mNumAdd--;
                mNumReduce = num1;
                ChangeLabelInPic(tool1, tool2);
                money_cost = CalculateMoney(tool1.ToolId, tool2.Toolid, mNumAdd, WhichGemGenre(tool1.GetToolInfo().ToolType));
            }
        }
        else if (button.name == "ButtonGemByType")//切换宝石类型按钮
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            GemChangeByTypeWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<GemChangeByTypeWindow>("GemChangeByTypeWindow");
            // The popup needs this back-reference to write CurGemType and refresh this window's
            // list.
            win.fwin = this;


        }
        else if (button.name == "GetMoreGemBtn")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            ShopWindowControl shopwinctrol = GameManager.GetInstance().UIControlManager.GetControl<ShopWindowControl>() as ShopWindowControl;
            shopwinctrol.OpenPlace = ShopWindowControl.OpenShopWindowPlace.FromTalentWin;
            shopwinctrol.OpenWindow();
        }
        else if (button.name == "ButtonHelp")//点击说明按钮
        {

            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            GemChangehelpWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<GemChangehelpWindow>("GemChangeHelp");
            // Puts the help popup under the help button's parent, the frame in which the popup's
            // begin copies the button's local x and y.
            win.transform.parent = buttonHelp.transform.parent;

        }
        else if (button.name == "ButtonClose")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            HideWindow(true);
        }
    }

    public void OnLoadingSuccessEvent(object obj)
    {
        // The exchange is applied locally only after the server call succeeds: gems are added and
        // removed by mNumAdd and mNumReduce, and gold drops by money_cost.
        GameManager.GetInstance().WareHouseManager.AddTool(tool2.Toolid, mNumAdd);
        GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(tool1, mNumReduce);
        GameManager.GetInstance().PlayerManager.playerInfo.gold_count -= money_cost;
        // Reads tool2 and mNumAdd before InitPanel below clears the selection.
        string str =  GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowGemsChange6", tool2.ToolName, mNumAdd.ToString(), string.Empty, string.Empty, string.Empty);
        GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);
        talentWinControl.RefreshCanUseToolFromWarehouse();
        contentBase.InitPageList();
        contentBase.updateAllIndex(talentWinControl.toolCanUseList.Count);
        InitPanel();

        // Reapplies the current type filter after the warehouse refresh, then rebuilds the list
        // from the filtered count.
        talentWinControl.InitToolListCanUseByChooseType(CurGemType);
        RefreshToolItem();


    }

    public void OnLoadingFailEvent(object obj)
    {
        // On failure no gems, gold, labels or selection are touched.
        Debug.LogError("后台通信失败");
    }

    ///<summary>
    /// 改变宝石数，三个参数 需要消耗的宝石 和获得的宝石 以及担负着传递计数信息的count
    ///</summary>
    public void ChangeGems(MyToolInfo toolReduce, ToolInfo toolAdd, int count)
    {
        // Picks the starting quantities from what tool1 holds, then writes the labels and the cost
        // from them.
        CalculateNums(out mNumReduce, out mNumAdd, toolReduce.ToolAmount, count, toolReduce.ToolId);
        ChangeLabelInPic(toolReduce, toolAdd);
        money_cost = CalculateMoney(toolReduce.ToolId, toolAdd.Toolid, mNumAdd, WhichGemGenre(toolReduce.GetToolInfo().ToolType));
    }

    ///<summary>
    ///计算所需要的金币数量
    ///</summary>
    private long CalculateMoney(int toolReduceId, int toolAddId, int toolAddNum, GemType gemType)
    {
        int num;
        long mony = 0;
        int num1;
        // num is the spent gem's tier within its line, 0 for the first ID. SmokyQuartz has no
        // branch of its own and falls to the final else, which uses yanjingGems.
        if (gemType == GemType.Ruby)
        {
            num = (toolReduceId - redGems[0]);
        }
        else if (gemType == GemType.Emerald)
        {
            num = (toolReduceId - greenGems[0]);
        }
        else if (gemType == GemType.BlackGem)
        {
            num = (toolReduceId - blackGems[0]);
        }
        else if (gemType == GemType.Sapphire)
        {
            num = (toolReduceId - blueGems[0]);
        }
        else if (gemType == GemType.SunStone)
        {
            num = (toolReduceId - lightGems[0]);
        }
        else if (gemType == GemType.PurpleGem)
        {
            num = (toolReduceId - purpleGems[0]);
        }
        else if (gemType == GemType.TianheGem)
        {
            num = (toolReduceId - tianheGems[0]);
        }
        else if (gemType == GemType.WhiteGem)
        {
            num = (toolReduceId - whiteGems[0]);
        }
        else
        {
            num = (toolReduceId - yanjingGems[0]);
        }
        // The loop walks down from the top step. Step k to k+1 costs costMoney[k] per gem
        // produced, and each lower step counts ExchangeNum times as often. E.g. spending 886 for
        // 888 with 3 to make gives costMoney[2]*3 = 39000 plus costMoney[1]*3*5 = 37500, for a
        // total of 76500.
        num1 = toolAddId - toolReduceId;
        for (int i = 0; i < num1; i++)
        {
            mony += costMoney[num + num1 - (1 + i)] * toolAddNum * (int)Mathf.Pow(ExchangeNum, i);
            print(mony);
        }
        // Also writes the cost label, so every caller refreshes the shown price.
        costMoney_lb.text = mony.ToString();
        return mony;
    }

    ///<summary>
    ///更改文字 参数：需要消耗的宝石和你想获得的宝石
    ///</summary>
    private void ChangeLabelInPic(MyToolInfo toolReduce, ToolInfo toolAdd)
    {

        toolNums[0].text = mNumReduce.ToString();
        toolNums[1].text = mNumAdd.ToString();
        toolNames[0].text = toolReduce.GetToolInfo().ToolName;
        toolNames[1].text = toolAdd.ToolName;
        // Only the target icon is set here; GemButton sets the spent gem's icon.
        toolIcos[1].mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(toolAdd.Toolid);

    }

    /// <summary>
    /// 传入两组数据，两个引用类型数，一个需要消耗的宝石数量，一个想要获得的宝石的数量
    /// 需要计算的条件的拥有的材料的数量和担负着传递计数信息的count，以及需要消耗的宝石id
    /// </summary>
    private void CalculateNums(out int numReduce, out int numAdd, int toolAmount, int count, int toolReduceId)
    {
        // Makes as many as the held amount allows, but at least one. Above the first tier s =
        // ExchangeNum^count. E.g. with 130 held and count 1, s is 5, so it makes 26 and spends
        // 130; with count 2, s is 25, so it makes 5 and spends 125.
        int s = 1;
        if (toolReduceId != redGems[0] && toolReduceId != greenGems[0] && toolReduceId != yanjingGems[0] && toolReduceId != blueGems[0]
            && toolReduceId != whiteGems[0] && toolReduceId != lightGems[0] && toolReduceId != blackGems[0] && toolReduceId != purpleGems[0] && toolReduceId != tianheGems[0])
        {
            s = (int)(Mathf.Pow(ExchangeNum, count));
            if (toolAmount / s >= 1)
            {
                numAdd = toolAmount / s;
            }
            else
            {
                numAdd = 1;
            }
            numReduce = numAdd * s;
            numAdd_lb.text = numAdd.ToString();
        }
        else
        {
            // From the first tier, ExchangeNum1 gems make the next tier and ExchangeNum applies
            // per further step. E.g. with 45 held and count 1 it makes 2 and spends 40. With count
            // 2, 45/20/5 is 0, so it makes 1 and spends 100, more than is held.
            s = (int)(Mathf.Pow(ExchangeNum, count - 1));
            if (toolAmount / ExchangeNum1 / s >= 1)
            {
                numAdd = toolAmount / ExchangeNum1 / s;
            }
            else
            {
                numAdd = 1;
            }

            numReduce = numAdd * s * ExchangeNum1;
            numAdd_lb.text = numAdd.ToString();
        }
    }

    private void CalculateNums(out int numReduce, int count, MyToolInfo toolReduce, int numWantAdd)
    {
        int s = 1;
        // Same spend rule as the five-argument overload, but for a requested count. The count
        // label changes only if that count is allowed.
        if (IsNotFirstGem(toolReduce))
        {
            s = (int)(Mathf.Pow(ExchangeNum, count));
            numReduce = numWantAdd * s;
            if (IsCanChangeNumAdd(numReduce, numWantAdd))
            {
                numAdd_lb.text = numWantAdd.ToString();
            }
        }
        else
        {
            s = (int)(Mathf.Pow(ExchangeNum, count - 1));
            numReduce = numWantAdd * s * ExchangeNum1;
            if (IsCanChangeNumAdd(numReduce, numWantAdd))
            {
                numAdd_lb.text = numWantAdd.ToString();
            }
        }



    }

    private bool IsCanChangeNumAdd(int _numReduce, int _numAdd)
    {
        // Measures the spend against tool1, the selected gem.
        if (_numReduce > tool1.ToolAmount || _numAdd < 1)
            return false;
        return true;
    }

    /// <summary>
    /// tool2 is looked up fresh from ToolManager by ID; the next/previous handlers keep the ID
    /// within the line.
    /// </summary>
    public void SetGemNext(int id)
    {
        tool2 =GameManager.GetInstance().ToolManager.GetToolInfoByID(id);
    }

    /// <summary>
    /// True unless the ID is the first entry of one of the nine lines, the tier spent at the
    /// ExchangeNum1 ratio.
    /// </summary>
    private bool IsNotFirstGem(MyToolInfo tool)
    {
        if (tool.ToolId != redGems[0] && tool.ToolId != greenGems[0] && tool.ToolId != yanjingGems[0] && tool.ToolId != blueGems[0]
             && tool.ToolId != whiteGems[0] && tool.ToolId != lightGems[0] && tool.ToolId != blackGems[0] && tool.ToolId != purpleGems[0] && tool.ToolId != tianheGems[0])
        {
            return true;
        }
        return false;
    }

    private void InitPanel()
    {
        // Resets both slots, hides the next/previous buttons until GemButton shows them, and nulls
        // tool1 and tool2; the compound button's tool1 null check relies on this.
        for (int i = 0; i < 2; i++)
        {
            toolNames[i].text = string.Empty;
            toolNums[i].text = string.Empty;
            buttonNextPre[i].gameObject.SetActive(false);
            toolIcos[i].mainTexture = Resources.Load("UI/Atlas/Compound/daoju") as Texture2D;
        }
        costMoney_lb.text = "0";
        numAdd_lb.text = "0";
        tool1 = null;
        tool2 = null;
    }

    private bool IsEnoughTool(MyToolInfo tool, int num)
    {
        if (tool.ToolAmount < num)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sizes the list from toolCanUseList.Count, so any filter or warehouse refresh must happen
    /// first.
    /// </summary>
    public void RefreshToolItem()
    {
        contentBase.InitPageList();
        contentBase.loaded = false;
        contentBase.init(talentWinControl.toolCanUseList.Count);
        contentBase.updateAllIndex(talentWinControl.toolCanUseList.Count);
    }

    /// <summary>
    /// False once tool2 is the last ID of its line, which blocks BtNextGem.
    /// </summary>
    private bool IsNotLastGem(ToolInfo tool)
    {
        if (tool.Toolid != redGems[1] && tool.Toolid != greenGems[1] && tool.Toolid != yanjingGems[1] && tool.Toolid != blueGems[1]
              && tool.Toolid != whiteGems[1] && tool.Toolid != lightGems[1] && tool.Toolid != blackGems[1] && tool.Toolid != purpleGems[1] && tool.Toolid != tianheGems[1])
        {
            return true;
        }
        return false;
    }

    ///<summary>
    ///根据type得到宝石种类
    ///</summary>
    private GemType WhichGemGenre(int type)
    {
        // Types 36 to 44 follow the order of the ID lines. 38 maps to SmokyQuartz, and 44 or any
        // other value maps to TianheGem.
        if (type == 36) { return GemType.Ruby; }
        if (type == 37) { return GemType.Emerald; }
        if (type == 38) { return GemType.SmokyQuartz; }
        if (type == 39) { return GemType.Sapphire; }
        if (type == 40) { return GemType.WhiteGem; }
        if (type == 41) { return GemType.SunStone; }
        if (type == 42) { return GemType.BlackGem; }
        if (type == 43) { return GemType.PurpleGem; }
        else { return GemType.TianheGem; }
    }
}
