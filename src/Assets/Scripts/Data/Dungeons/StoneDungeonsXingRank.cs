/*
 * Star-ranking and dungeon ranking data. Only StoneDungeonsXingRankItem has logic: it tracks VIP
 * expiry against Unity's Time.realtimeSinceStartup. Several rank types extend a List of their own
 * type and keep every value as a string.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoneDungeonsXingRank
{
    public string chap_id;
    public string has_star;
    public string tol_star;
    public List<StoneDungeonsXingRankItem> ranks;
}

public class StoneDungeonsXingRankItem
{
    public string nickname;
    public int face;
    public int order;
    public string star;
    public int vip_grade;
    int vipendTime; //时间戳,剩余VIP等级时间
    float timeStamp; //获取本地计时时间

    //离VIP超时时间,小于0表示超时
    public int vip_etime {
        get { return vipendTime; }
        // Setting the value also records the local clock, so the countdown runs from the moment of
        // assignment; the stored int itself is never decremented.
        set {
            this.vipendTime = value;
            this.timeStamp = Time.realtimeSinceStartup;
        } 
    }

    //VIP等级是否超时
    public bool IsVIPTimeOut() {
        // Becomes true once more seconds have passed since the setter ran than were assigned. For
        // example, a value of 300 set at time 100 stays false until the clock passes 400. A
        // negative value counts as timed out at once. If the value was never set, both fields are
        // 0, so any elapsed time counts as timed out.
        if(this.timeStamp + this.vipendTime < Time.realtimeSinceStartup) {
            return true;
        }
        return false;
    }
}

public class StoneDungeonsCaveFightLog :NetExcepitonData
{
    public BattleFightReport fightLog;
    public string through_name;
}

public class StoneDungeonsAddCountInfo
{
    public string cha_count;
    public string money;
    public string can_buy_count;
    public string buy_count;
    public string cus_money;
};

public class DungeonRankFinishClass:List<DungeonRankFinishClass>
{
    public string face;
    public string integral;
    public string nickname;
    public string order;
    public string vip_etime;
    public string vip_grade;

}
public class DungeonRankMedalClass:List<DungeonRankMedalClass>
{
    public string amount;
    public string face;
    public string nickname;
    public string order;
    public string vip_etime;
    public string vip_grade;
}

public class DungeonRankFirstClass:List<DungeonRankFirstClass>
{
    public DungeonRankCaveClass cave;
    public DungeonRankTopClass top;
}
public class DungeonRankCaveClass:List<DungeonRankCaveClass>
{
    public string id;
    public string name;
    public string order;
}
public class DungeonRankTopClass: List<DungeonRankTopClass>
{
    public string face;
    public string order;
    public string nickname;
    public string vip_etime;
    public string vip_grade;
    public string pass;
}
