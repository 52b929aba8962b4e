using System.Collections.Generic;

/// <summary>
/// 好友数据 (friend/GetAllFriendsInfo)
/// </summary>
public class FriendDataClass
{
    /// <summary>
    /// 好友列表
    /// </summary>
    public List<FriendInfo> friends_info = new List<FriendInfo>();
    /// <summary>
    /// 好友申请列表
    /// </summary>
    public List<FriendInfo> friends_apply_info = new List<FriendInfo>();
    /// <summary>
    /// 推荐好友列表
    /// </summary>
    public List<FriendInfo> friends_add_info = new List<FriendInfo>();
    public int server_time;
    public int current_page;
    public int total_page;
    public int amount;
}

/// <summary>
/// 好友申请列表 (friend/GetList)
/// </summary>
public class FriendApplyInfo
{
    public List<FriendInfo> friends_apply_info;
}
