using System.Collections.Generic;

/// <summary>
/// CrossServerPreliminaryInternalRankData.
/// </summary>
public class CrossServerPreliminaryInternalRankData : NetExcepitonData
{
	/// <summary>
	/// Gets or sets my rank.
	/// </summary>
	/// <value>My rank.</value>
	public int my_rank;
	
	/// <summary>
	/// Gets or sets the sgroup.
	/// </summary>
	/// <value>The sgroup.</value>
	public int sgroup;
	
	/// <summary>
	/// Gets or sets the ugroup.
	/// </summary>
	/// <value>The ugroup.</value>
	public int ugroup;
	
	/// <summary>
	/// Gets or sets the top.
	/// </summary>
	/// <value>The top.</value>
	public List<CrossServerPreliminaryInternalRank> top;
}


/// <summary>
/// CrossServerPreliminaryInternalRank.
/// </summary>
public class CrossServerPreliminaryInternalRank
{
	/// <summary>
	/// Gets or sets the new identifier.
	/// </summary>
	/// <value>The new identifier.</value>
	public int new_id;
	
	/// <summary>
	/// Gets or sets the name of the server.
	/// </summary>
	/// <value>The name of the server.</value>
	public string server_name;

	/// <summary>
	/// Gets or sets the name of the nickname.
	/// </summary>
	/// <value>The name of the nickname.</value>
	public string nickname;

	/// <summary>
	/// Gets or sets the vip etime.
	/// </summary>
	/// <value>The vip etime.</value>
	private int vipEndTime;

	/// <summary>
	/// Set with vip_etime. The value stays 0 until vip_etime is assigned.
	/// </summary>
	private  float timeStamp;

    public int vip_etime
    {
        get {
            return vipEndTime;
        }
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
	/// Gets or sets the integral.
	/// </summary>
	/// <value>The integral.</value>
	public int integral;

	/// <summary>
	/// Gets or sets the fid.
	/// </summary>
	/// <value>The fid.</value>
	public string fid;
	
	/// <summary>
	/// Gets or sets the rank.
	/// </summary>
	/// <value>The rank.</value>
	public int rank;

    /// <summary>
    /// With vip_etime 300 set at realtime 20, this turns true after realtime 320. If vip_etime is
    /// never set, it is true as soon as realtime exceeds 0.
    /// </summary>
    public bool VipIsTimeOut()
    {
		if (timeStamp+vipEndTime < UnityEngine.Time.realtimeSinceStartup)
        {
            return true;
        }
        return false;
    }
}
