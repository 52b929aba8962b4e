using System.Collections.Generic;

/// <summary>
/// 仓库数据中的一株植物: 属性、技能id"id,id"、序位与天赋
/// </summary>
public class WareHouseOrg
{
    public WareHouseOrgInfo orgInfo;
    public string skillInfo;
    public WareHouseOrgSoulTalent soulTalentInfo;
}

/// <summary>
/// 仓库植物的属性
/// </summary>
public class WareHouseOrgInfo
{
    public string id;             //生物表ID
    public string pid;            //生物基因系ID
    public string grade;          //等级
    public string attack;         //攻击
    public string miss;           //闪避
    public string speed;          //速度
    public string hp;             //生命力
    public string hpMax;          //生命上限
    public string experience;     //经验
    public string maxExperience;  //当前等级经验上限
    public string minExperience;  //当前等级经验下限
    public string precision;      //精准
    public string qualityId;      //品质
    public string gradenId;       //所在花圃ID
    public string pullulation;    //繁殖力比率
    public string compSpeed;
    public string compHp;
    public string compAttack;
    public string compPrecision;
    public string compMiss;
    public string fightPower;     //战斗力
}

/// <summary>
/// 仓库植物的序位与天赋加成
/// </summary>
public class WareHouseOrgSoulTalent
{
    public string soul;
    public string soulAttack;
    public string soulHp;
    public string soulPrecision;
    public string soulSpeed;
    public string soulMiss;
    public string talentHp;
    public string talentMiss;
    public string talentAttack;
    public string talentPrecision;
    public string talentSpeed;
    public List<WareHouseOrgTalentLevel> talentLevels;
}

/// <summary>
/// 天赋id("talent_1")和等级
/// </summary>
public class WareHouseOrgTalentLevel
{
    public string id;
    public string level;
}
