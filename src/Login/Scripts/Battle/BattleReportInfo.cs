using System.Collections.Generic;

/// <summary>
/// 战报中的一步: 一个生物攻击一个或多个目标
/// </summary>
public class BattleReportInfo
{
    public BattleAssailantInfo assailant;       //攻击者
    public List<DefenderInfoData> defenders;    //被攻击者
    public List<BattleSkill> skills;            //本次攻击触发的技能
}

/// <summary>
/// 攻击者
/// </summary>
public class BattleAssailantInfo
{
    public string type;     //"assailant" 进攻方, 否则防守方
    public int id;          //生物ID
}

/// <summary>
/// 被攻击者及受到的伤害
/// </summary>
public class DefenderInfoData
{
    public int id;          //生物ID
    public string hp;       //被攻击后剩余生命, "0" 死亡
    public string attack;   //受到的伤害
    public int crit;        //1 暴击

    public decimal AttackValue
    {
        get { return UnityUtilty.ConvertData<decimal>(attack); }
    }

    public bool IsCriticalStrike
    {
        get { return crit == 1; }
    }
}

/// <summary>
/// 战斗中触发的技能
/// </summary>
public class BattleSkill
{
    public int id;          //技能ID
    public string user;     //释放方 "assailant"/"defender"
}

/// <summary>
/// 战斗中触发的天赋技能
/// </summary>
public class BattleTalentSkill : BattleSkill
{
}
