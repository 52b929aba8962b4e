using System.Collections.Generic;

/// <summary>
/// 战报(服务器战斗请求返回)
/// </summary>
public class BattleFightReport : NetExcepitonData
{
    public int is_winning;                      //1 胜利
    public int die_status;                      //1 超过回合数,僵尸逃跑
    public int rank;                            //斗技场战斗后的排名
    public int upi;                             //跨服战预赛获得的积分
    public List<BattleOrgInfo> assailants;      //进攻方生物
    public List<BattleOrgInfo> defenders;       //防守方生物
    public List<BattleReportInfo> proceses;     //战斗过程,每一步一次攻击
}

/// <summary>
/// 领地战战报
/// </summary>
public class BattleFightReportInTerritory : NetExcepitonData
{
    public int honor;                   //战斗后的荣誉
    public int money;                   //战斗花费的金币
    public BattleFightReport fight;     //战报
}

/// <summary>
/// 参战生物信息(战斗开始时的属性)
/// </summary>
public class BattleOrgInfo : ChangeOrganismInfo
{
}
