/// <summary>
/// Read-only records for organism table data: base attributes with a list of skill growth values,
/// quality grades with a skill-learning cap and a ratio, and evolution routes with their target,
/// item, level and money needs. Each class takes its values in a constructor and returns them
/// through getters. The property setters are empty, so nothing assigned through a property is kept,
/// and the parameterless constructors leave zeros and nulls.
/// </summary>
public class OrganismBaseAttributeInfo
{
    private int organismBaseAttributeId;
    private string organismBaseAttributeName;
    private BetterList<int> skillGrowList;
    /// <summary>
    /// Leaves the id at 0 and the name and list null.
    /// </summary>
    public OrganismBaseAttributeInfo()
    {

    }

	public OrganismBaseAttributeInfo(int attributeId, string attributeName, BetterList<int> skillGrowList)
    {
        this.organismBaseAttributeId = attributeId;
        this.organismBaseAttributeName = attributeName;
        this.skillGrowList = skillGrowList;
    }

    /// <summary>
    /// 生物基础属性ID   
    /// </summary>
    public int OrganismBaseAttributeId
    {
        get { return organismBaseAttributeId; }
        // The setter is empty: an assignment through the property is discarded, and the
        // constructor value stays.
        private set { }
    }
    /// <summary>
    /// 生物基础属性名
    /// </summary>
    public string OrganismBaseAttributeName
    {
        get { return organismBaseAttributeName; }
        private set { }
    }

    /// <summary>
    /// 源生技能增长数值列表
    /// </summary>
    public BetterList<int> SkillGrowList
    {
        get { return skillGrowList; }
        private set { }
    }

    
}

public class OrganismQualityInfo
{
    private int qualityId;                                  //生物品质ID
    private string qualityName;                             //生物品质名称
    private int sucessRatio;                                //排泄物产生概率(万分比)
    private int canLearnSkillNum;                           //可学习源生技能数量上限
    /// <summary>
    /// Leaves both ids and the ratio at 0 and the name null.
    /// </summary>
    public OrganismQualityInfo()
    {

    }

    /// <summary>
    /// 生物品质信息构造函数
    /// </summary>
    /// <param name="qualityId">生物品质ID</param>
    /// <param name="qualityName">生物品质名称</param>
    /// <param name="canLearnSkillNum">可学习源生技能数量</param>
    /// <param name="sucessRatio">排泄物产生概率</param>
    public OrganismQualityInfo(int qualityId, string qualityName, int canLearnSkillNum, int sucessRatio)
    {
        // The parameter order differs from the field order: canLearnSkillNum comes before
        // sucessRatio, so two ints passed in the wrong order are not caught.
        this.qualityName = qualityName;
        this.qualityId = qualityId;
        this.canLearnSkillNum = canLearnSkillNum;
        this.sucessRatio = sucessRatio;
    }

    /// <summary>
    /// 生物品质ID
    /// </summary>
    public int QualityId
    {
        get { return qualityId; }
        private set { }
    }

    /// <summary>
    /// 生物品质名
    /// </summary>
    public string QualityName
    {
        get { return qualityName; }
        private set { }
    }

    /// <summary>
    /// 生物品质概率，对应生成1-9中A的概率
    /// </summary>
    public int SucessRatio
    {
        // Raw per-ten-thousand integer; divide by 10000 for a probability, so 500 gives 0.05.
        get { return sucessRatio; }
        private set { }
    }

    /// <summary>
    /// 学习技能的上限数量
    /// </summary>
    public int CanLearnSkillNum
    {
        get { return canLearnSkillNum; }
        private set { }
    }
}

public class OrganismEvolutionRouteInfo
{
    private int routeId;                                    //进化路线Id
    private int targetOrganismPid;                          //目标生物Id
    private int needToolId;                                 //所需进化道具id
    private int evolutionRequireGrade;                      //进化所需的最低等级(低于此等级无法进化)
    private int evolutionRequireMoney;                      //进化所需的金钱

    /// <summary>
    /// Leaves every id and requirement at 0.
    /// </summary>
    public OrganismEvolutionRouteInfo()
    {

    }

    /// <summary>
    /// 生物进化路线信息的构造函数
    /// </summary>
    /// <param name="routeId">路线Id</param>
    /// <param name="targetOrgId">目标生物Id</param>
    /// <param name="needToolId">需求的进化道具Id</param>
    /// <param name="requireGrade">进化等级需求</param>
    /// <param name="requireMoney">进化消耗的金钱</param>
    public OrganismEvolutionRouteInfo(int routeId, int targetOrgId, int needToolId, int requireGrade, int requireMoney)
    {
        this.routeId = routeId;
        // targetOrgId is stored as targetOrganismPid, and no argument is range-checked.
        this.targetOrganismPid = targetOrgId;
        this.needToolId = needToolId;
        this.evolutionRequireGrade = requireGrade;
        this.evolutionRequireMoney = requireMoney;
    }

    /// <summary>
    /// 生物这条进化路线Id
    /// </summary>
    public int RouteId
    {
        get {return routeId;}
        private set { }
    }

    /// <summary>
    /// 这条进化路线的目标生物Id
    /// </summary>
    public int TargetOrganismPid
    {
        get {return targetOrganismPid;}
        private set { }
    }

    /// <summary>
    /// 进化所需要的进化道具Id
    /// </summary>
    public int NeedToolId
    {
        get {return needToolId;}
        private set { }
    }

    /// <summary>
    /// 生物进化所需的等级
    /// </summary>
    public int EvolutionRequireGrade
    {
        // Only the stored minimum is returned here; comparing it with an organism's grade is left
        // to callers.
        get {return evolutionRequireGrade;}
        private set { }
    }

    /// <summary>
    /// 生物进化所需的金钱
    /// </summary>
    public int EvolutionRequireMoney
    {
        // Money cost stored as given; checking whether it can be paid is left to callers.
        get {return evolutionRequireMoney;}
        private set { }
    }
}
