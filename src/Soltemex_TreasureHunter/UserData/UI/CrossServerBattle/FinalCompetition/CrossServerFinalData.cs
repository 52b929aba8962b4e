using System.Collections.Generic;


/// <summary>
/// Final-round state. groups holds the pairings, and users holds the player details for the same
/// round.
/// </summary>
public class CrossServerFinalData : NetExcepitonData
{
	/// <summary>
	/// Gets or sets the group.
	/// </summary>
	/// <value>The group.</value>
	public int group;
	
	/// <summary>
	/// Gets or sets the sroup.
	/// </summary>
	/// <value>The sroup.</value>
	public int sroup;
	
	/// <summary>
	/// Gets or sets the groups.
	/// </summary>
	/// <value>The groups.</value>
	public List<CrossServerFinalGroup> groups;
	
	/// <summary>
	/// Gets or sets the users.
	/// </summary>
	/// <value>The users.</value>
	public List<CrossServerPlayerInfo> users;

	/// <summary>
	/// Gets or sets my guess.
	/// </summary>
	/// <value>My guess.</value>
    public string my_guess;
	
	/// <summary>
	/// Gets or sets the next stime.
	/// </summary>
	/// <value>The next stime.</value>
    public string next_stime;
	
	/// <summary>
	/// Gets or sets the is end.
	/// </summary>
	/// <value>The is end.</value>
    public int is_end;
	
	/// <summary>
	/// 奖励领取状态:1-未领取，2-已领取
	/// </summary>
	/// <value>The award status.</value>
	public int award_status;
}
	
	
/// <summary>
/// user_a and user_b are plain ints here, unlike the guess panel, where they are full player
/// objects.
/// </summary>
public class CrossServerFinalGroup 
{
	/// <summary>
	/// 分组id
	/// </summary>
	/// <value>The identifier.</value>
	public int id;

	/// <summary>
	/// Gets or sets the user a.
	/// </summary>
	/// <value>The user a.</value>
	public int user_a;

	/// <summary>
	/// Gets or sets the user b.
	/// </summary>
	/// <value>The user b.</value>
	public int user_b;
	
	/// <summary>
	/// 胜者 ：0 – 没有确定， 1 - A , 2 – B
	/// </summary>
	/// <value>The winner.</value>
	public int winner;

	/// <summary>
	/// Gets or sets the status.
	/// </summary>
	/// <value>The status.</value>
	public int status;
	
	/// <summary>
	/// 赛程索引:1-a,b;2-c,d;3-e,f;4-g,h
	/// </summary>
	/// <value>The index.</value>
	public int index;
}

	
/// <summary>
/// Player entry in the final round. Its VIP expiry works the same way as CrossServerbattlePlayer.
/// </summary>
public class CrossServerPlayerInfo 
{

	/// <summary>
	/// Gets or sets the new identifier.
	/// </summary>
	/// <value>The new identifier.</value>
	public int new_id;

	/// <summary>
	/// Gets or sets the name of the nickname.
	/// </summary>
	/// <value>The name of the nickname.</value>
	public string nickname;

	/// <summary>
	/// 服务器名称
	/// </summary>
	/// <value>The name of the s.</value>
	public string sname;

	/// <summary>
	/// Gets or sets the fid.
	/// </summary>
	/// <value>The fid.</value>
	public string fid;
	
	/// <summary>
	/// Gets or sets the vip etime.
	/// </summary>
	/// <value>The vip etime.</value>
	private int vipEndTime;

    /// <summary>
    /// Gets or sets the vip etime.
    /// </summary>
    /// <value>The vip etime.</value>
    public int vip_etime
    {
        get {
            return vipEndTime;
        }
        // The timestamp is refreshed on every assignment, so the timeout counts from when the
        // value was last set.
        set {
            vipEndTime = value;
            timeStamp = UnityEngine.Time.realtimeSinceStartup;
        }
    }

	/// <summary>
	/// Gets or sets the vip grade.
	/// </summary>
	/// <value>The vip grade.</value>
	public int vip_grade;

	/// <summary>
	/// Gets or sets the win1.
	/// </summary>
	/// <value>The win1.</value>
	public int win1;

	/// <summary>
	/// Gets or sets the win2.
	/// </summary>
	/// <value>The win2.</value>
	public int win2;
	
	/// <summary>
	/// Gets or sets the win3.
	/// </summary>
	/// <value>The win3.</value>
	public int win3;
	
	/// <summary>
	/// Gets or sets the win4.
	/// </summary>
	/// <value>The win4.</value>
	public int win4;

	private  float timeStamp;

    /// <summary>
    /// Whether the VIP time has run out.
    /// </summary>
    public bool VipIsTimeOut()
    {
        // With vip_etime 600 set at realtime 50, this turns true after realtime 650. An unset pair
        // (0, 0) is already timed out.
        if (timeStamp+vipEndTime < UnityEngine.Time.realtimeSinceStartup)
        {
            return true;
        }
        return false;
    }
}
