/*
 * Shapes for the arena and rank replies, plus VIP expiry tracking. vip_etime is treated as seconds
 * of VIP left, counted from the local moment the value was assigned.
 */
using System.Collections.Generic;
using UnityEngine;


public class ArenaMyData
{
    public int rank;
    public List<int> organisms;
    //剩余挑战次数
    public int num;
}

public class ArenaOransimData
{
    //id
	public int id;
    //机甲生命值
    public string hp;
    //机甲ID
    public int orid;
    //机甲品质
    public int quality;
    //机甲等级
    public int grade;
    
    public string fighting;
    
    public int soul;
}

public class ArenaOpponentData
{
	public int userid;
	public string nickname;
	public int grade;
	public double winRate;
	public int rank;
	public List<ArenaOransimData> organism;
	public int face;
	public int vip_grade;
    //被挑战次数
	public int attention;

    private float timeStamp;
    /// <summary>
    /// The -10 start value means the first assignment of any other value records a timestamp. If
    /// the field is never assigned, VipIsTimeOut reports true, because 0 + -10 is below any elapsed
    /// time.
    /// </summary>
    private int vipEndTime = -10;
    public int vip_etime 
    {
        get
        {
            return vipEndTime;
        }
        set
        {
            // The timestamp is reset only when the value changes, so assigning the same value
            // again keeps the original start time.
            if (value != vipEndTime)
            {
                timeStamp = Time.realtimeSinceStartup;
            }
            vipEndTime = value;
        }
    }
    /// <summary>
    /// Example: vip_etime set to 3600 at 100 s of game time counts as VIP until 3700 s, and as
    /// timed out after that.
    /// </summary>
    public bool VipIsTimeOut()
    {
        if (timeStamp + vipEndTime < Time.realtimeSinceStartup)
        {
            return true;
        }
        return false;
    }
}

public class ArenaBattleReportLog
{ 
    //排名变化
    public int rank;
    //被挑战者名字
    public string name;
    //是否发起挑战
    public int isAttack;
    //是否挑战胜利
    public int end;
}

//servies return data
public class ArenaData : NetExcepitonData
{
	public ArenaMyData owner;
	public List<ArenaOpponentData> opponent;
    public List<ArenaBattleReportLog> log;
}
public class ArenaRankListData : NetExcepitonData
{
    public List<ArenaRankInfo> rank_list;
    public ArenaRankListData()
    {
    }
}


public class ArenaRankInfo
{
    public int id;
    public int rank;
    public string nickname;
    public int grade;
    public int exp;
    public int face;
    public int vip_grade;
    private int vipEndTime;
    /// <summary>
    /// Unlike ArenaOpponentData, every assignment restamps the time, even when the value is the
    /// same. A value that is never assigned stays 0 and counts as timed out as soon as any time has
    /// passed.
    /// </summary>
    public int vip_etime
    {
        get
        {
            return vipEndTime;
        }
        set
        {
            vipEndTime = value;
            timeStamp = Time.realtimeSinceStartup;
        }
    }
    private float timeStamp;
    public bool VipIsTimeOut()
    {
        if (timeStamp + vipEndTime < Time.realtimeSinceStartup)
        {
            return true;
        }
        return false;
    }
}
