/*
 * SoulTalentName is a fixed table of nine talent entries, each with an id, a display name and two
 * description labels. Entries are looked up by a 1-based type id. SoulTalentInfo holds an
 * organism's soul id, its base and soul stat values as strings, and its talent levels. It can be
 * copied, and its stats can be overwritten from change records.
 */
using System.Collections.Generic;

public class SoulTalentName
{
    public string Id;
    public string TalentName;
    public string DescribeA;
    public string DescribeB;

    /// <summary>
    /// Private, so the only instances are those in the static table below.
    /// </summary>
    private SoulTalentName(string id, string name, string des1, string des2)
    {
        Id = id;
        TalentName = name;
        DescribeA = des1;
        DescribeB = des2;
    }

    private static SoulTalentName[] talentName = {new SoulTalentName("talent_1","猛攻","攻击增加","攻击"),
                                       new SoulTalentName("talent_2","强壮","HP增加  ","HP"),
                                       new SoulTalentName("talent_3","集中","命中增加","命中"),
                                       new SoulTalentName("talent_4","幻影","回避增加","回避"),
                                       new SoulTalentName("talent_5","疾风","速度增加","速度"),
                                       new SoulTalentName("talent_6","光盾","免伤概率","发动概率"),
                                        new SoulTalentName("talent_7","破击","破盾概率","破盾概率"),
                                        new SoulTalentName("talent_8","毒雾","毒雾伤害","伤害百分比"),
                                       new SoulTalentName("talent_9","净化","毒雾抵抗","抵抗百分比")
    };

    /// <summary>
    /// Maps ids 1 to 9 onto indexes 0 to 8, e.g. 3 returns the "talent_3" entry; 0 or 10 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static SoulTalentName GetTalentName(int talentTypeId)
    {
        return talentName[talentTypeId-1];
    }
}



/// <summary>
/// 生物天赋和英魂基本信息
/// </summary>
public class SoulTalentInfo
{
    
    public class TalentLevel
    {
        public string id;
        public int level;
    }

    public int soul; //英魂类Id

    public string tal_hp; //基础健康
    public string tal_miss; //基础回避
    public string tal_attack; //基础攻击
    public string tal_precision; //基础精准
    public string tal_speed; //基础速度

    public string soul_hp; //英魂健康
    public string soul_miss; //英魂回避
    public string soul_attack; //英魂攻击
    public string soul_precision; //英魂精准
    public string soul_speed; //英魂速度


    public List<TalentLevel> talentLevels; //天赋id和天赋等级键值对


    public SoulTalentInfo()
    {
        talentLevels = new List<TalentLevel>();
    }

  

    /// <summary>
    /// Copies every value field, but talentLevels shares the same list object, so adding or
    /// changing a level through either instance affects both.
    /// </summary>
    public SoulTalentInfo(SoulTalentInfo soulTalentInfo)
    {
        soul = soulTalentInfo.soul;
        soul_attack = soulTalentInfo.soul_attack;
        soul_hp = soulTalentInfo.soul_hp;
        soul_miss = soulTalentInfo.soul_miss;
        soul_precision = soulTalentInfo.soul_precision;
        soul_speed = soulTalentInfo.soul_speed;
        tal_attack = soulTalentInfo.tal_attack;
        tal_hp = soulTalentInfo.tal_hp;
        tal_miss = soulTalentInfo.tal_miss;
        tal_precision = soulTalentInfo.tal_precision;
        tal_speed = soulTalentInfo.tal_speed;
        talentLevels = soulTalentInfo.talentLevels;
    }

    /// <summary>
    /// Overwrites the five soul values and the five base values from the two change records; soul
    /// and talentLevels stay as they were.
    /// </summary>
    public void ChangeSoulTalentInfo(ChangeOrganismSoul changeSoul, ChangeOrganismTalent changeTalent)
    {
        soul_attack = changeSoul.attack;
        soul_hp = changeSoul.hp;
        soul_miss = changeSoul.miss;
        soul_precision = changeSoul.precision;
        soul_speed = changeSoul.speed;

        tal_attack = changeTalent.attack;
        tal_hp = changeTalent.hp;
        tal_miss = changeTalent.miss;
        tal_precision = changeTalent.precision;
        tal_speed = changeTalent.speed;
    }

}
