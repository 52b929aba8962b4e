/*
 * Holds one tool's configuration values, set once by the full constructor and read back through
 * getter-only properties; the parameterless constructor leaves every field at its default. The
 * only computed member, ToolTypeName, turns the numeric type into localized text through the
 * LanguageManager. The image id and the get-way id list are handed to ToolManager to load icons
 * and look up ways to obtain the tool.
 */
using System.Collections.Generic;

/// <summary>
/// 道具类
/// </summary>
public class ToolInfo
{
    private int id;
    private string name;
    private int type;
    /// <summary>
    /// ToolManager.GetIconByImgID appends this number to the icon resource path.
    /// </summary>
    private int imgId = 0;
    private int sellPrice;
    private string useCondition;
    private string useResult;
    private string describe;
    private string rare;
    private List<int> getWay;//获取途径的id列表
    private string lotteryName;//是不是抽奖道具
    private int toolAttrbute = 0;//道具属性

    public ToolInfo()
    { }

    /// <summary>
    /// The argument order differs from the field order: imgId comes after rare, not after type, so
    /// check positions when adding a parameter.
    /// </summary>
    public ToolInfo(int id, string name, int type,  int sellPrice, string useCondition, string useResult, string describe, string rare, int imgId, List<int> getWay, string lotteryName, int toolAttrbute)
    {
        this.id = id;
        this.name = name;
        this.type = type;
        this.sellPrice = sellPrice;
        this.useCondition = useCondition;
        this.useResult = useResult;
        this.describe = describe;
        this.rare = rare;
        this.getWay = getWay;
        this.imgId = imgId;
        this.lotteryName = lotteryName;
        this.toolAttrbute = toolAttrbute;
    }
    public int Toolid
    {
        get { return id; }
    }
    public string ToolName
    {
        get { return name; }
    }
    public int ToolAttrbute
    {
        get { return toolAttrbute; }
    }
    public int ToolType
    {
        get { return type; }
    }
    public int ToolImgId
    {
        get { return imgId; }
    }

    public List<int> ToolGetWays
    {
        get
        {
            return getWay;
        }
    }
    public string ToolTypeName
    {
        get
        {
            if (type == 1)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType001"); //"种子";
            else if (type == 3)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType002"); //"金币打包";
            else if (type == 4)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType003"); //"补偿";
            else if (type == 5)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType004"); //"积分";
            else if (type == 6)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType005"); //"商城物品打包";
            else if (type == 7)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType006"); //"单个商城物品";
            else if (type >= 11 && type <= 16)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType007"); //"普通工具";
            else if (type >= 24 && type <= 26)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType008"); //"五代石头";
            else if (type >= 27 && type <= 31)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType009"); //"六代石头";
            else if (type >= 33 && type <= 35)
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType010"); //"七代石头";
            else
                return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType011"); //"未知";
        }
    }

    public int ToolSellPrice
    {
        get { return sellPrice; }
    }
    public string ToolUseCondition
    {
        get { return useCondition; }
    }
    public string ToolUseResult
    {
        get { return useResult; }
    }
    public string ToolDescribe
    {
        get { return describe; }
    }
    public string ToolRare
    {
        get { return rare; }
    }
    public string ToolLotteryName
    {
        get { return lotteryName; }
    }
}
