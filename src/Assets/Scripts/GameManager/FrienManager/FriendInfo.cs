using UnityEngine;

/// <summary>
/// 好友(玩家)的基本信息，服务器friend接口返回
/// </summary>
public class FriendInfo
{
    public int id;
    public string name;
    public int level;
    public int head_id;
    /// <summary>
    /// 竞技场排名
    /// </summary>
    public int rank;
    /// <summary>
    /// 胜率
    /// </summary>
    public double win_rate;
    public int vip_level;
    /// <summary>
    /// 最近登录时间(服务器时间,秒)
    /// </summary>
    public int logined_time;
    /// <summary>
    /// 申请时间(服务器时间,秒)
    /// </summary>
    public int apply_time;
    /// <summary>
    /// 1:花园可以浇水
    /// </summary>
    public int is_use_garden;

    private int vipEndTime;
    private float timeStamp;

    /// <summary>
    /// Vip剩余时间(秒)
    /// </summary>
    public int vip_end_time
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

    public FriendInfo()
    {
    }

    public FriendInfo(FriendInfo info)
    {
        id = info.id;
        name = info.name;
        level = info.level;
        head_id = info.head_id;
        rank = info.rank;
        win_rate = info.win_rate;
        vip_level = info.vip_level;
        logined_time = info.logined_time;
        apply_time = info.apply_time;
        is_use_garden = info.is_use_garden;
        vipEndTime = info.vipEndTime;
        timeStamp = info.timeStamp;
    }

    public bool VipTimeIsTimeOut()
    {
        if (vipEndTime + timeStamp < Time.realtimeSinceStartup)
        {
            return true;
        }
        return false;
    }
}
