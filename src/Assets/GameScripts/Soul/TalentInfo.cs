/// <summary>
/// Holds one talent's configured values: its id, required organism and user grades, trigger
/// probability, effect amount, the awakening stone id and amount it needs, and a description text.
/// The eight-argument constructor sets them all. Afterwards only TalentId can be changed, since it
/// is the one property with a public setter.
/// </summary>
public class TalentInfo
{
    private string talentId; //天赋Id
    private int orgGrade; //生物资质
    private int userGrade; //用户等级
    private int probability; //发生概率
    private decimal addEffect; //增加的效果,具体效果由技能来进行增减
    private int needStoneId; //需要唤醒石头的id
    private int needStoneAmount; //需要唤醒石头的数量
    private string talentDescrition;//天赋描述

    /// <summary>
    /// Every value starts at zero or empty, so a default instance can later be given only an id.
    /// </summary>
    public TalentInfo()
    {
        TalentId = string.Empty;
        addEffect = 0;
        probability = 0;
        needStoneId = 0;
        needStoneAmount = 0;
        userGrade = 0;
        orgGrade = 0;
        talentDescrition = string.Empty;
    }

    /**
     * @param talentType 附加类型
     * @param addEffect 改变数值
     * @param probability  发生概率
     * @param needStone 需要的唤醒石头
     * @param needStoneAmount 需要的唤醒石头的数量
     * @param userGrade 使用该天赋的用户等级
     */
    public TalentInfo(string talentId, decimal addEffect, int probability, int needStoneId, int needStoneAmount, int userGrade ,int orgGrade,string talentDescrition)
	{	
		this.talentId = talentId;
        this.addEffect = addEffect;
        this.probability = probability;
        this.needStoneId = needStoneId;
        this.needStoneAmount = needStoneAmount;
        this.userGrade = userGrade;
        this.orgGrade = orgGrade;
        this.talentDescrition = talentDescrition;
	}

    /// <summary>
    /// 天赋ID
    /// </summary>
    public string TalentId
    {
        get { return talentId; }
		set { talentId = value; }
    }

    public int OrgGrade
    {
        get { return orgGrade; }
    }

    public int UserGrade
    {
        get { return userGrade; }
    }

    public int Probability
    {
        get { return probability; }
    }

    public decimal AddEffect
    {
        get { return addEffect; }
    }

    public int NeedStoneId
    {
        get { return needStoneId; }
    }

    public int NeedStoneAmount
    {
        get { return needStoneAmount; }
    }

    public string TalentDescrition
    {
        get { return talentDescrition; }
    }
}
