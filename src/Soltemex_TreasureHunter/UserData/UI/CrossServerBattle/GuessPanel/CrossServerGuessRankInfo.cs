using System.Collections.Generic;


/// <summary>
/// CrossServerGuessRankInfo.
/// </summary>
public class CrossServerGuessRankInfo
{
	/// <summary>
	/// Gets or sets my amount.
	/// </summary>
	/// <value>My amount.</value>
	public int my_amount;
	
	/// <summary>
	/// Gets or sets the ranks.
	/// </summary>
	/// <value>The ranks.</value>
	public List<CrossServerGuessRankPlayerInfo> ranks;
}
	
/// <summary>
/// CrossServerGuessRankPlayerInfo.
/// </summary>
public class CrossServerGuessRankPlayerInfo
{
	/// <summary>
	/// Gets or sets the new identifier.
	/// </summary>
	/// <value>The new identifier.</value>
	public string new_id;
	
	/// <summary>
	/// Gets or sets the name of the nickname.
	/// </summary>
	/// <value>The name of the nickname.</value>
	public string nickname;
	
	/// <summary>
	/// Gets or sets the name of the server.
	/// </summary>
	/// <value>The name of the server.</value>
	public string server_name;

	private float timeStamp;

	/// <summary>
	/// Gets or sets the vip etime.
	/// </summary>
	/// <value>The vip etime.</value>
	private int vipEndTime;

    /// <summary>
    /// Setting vip_etime restarts its countdown from the current realtimeSinceStartup.
    /// </summary>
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
	public string vip_grade;
	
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
	/// Gets or sets the amount.
	/// </summary>
	/// <value>The amount.</value>
	public int amount;

    /// <summary>
    /// True once vip_etime seconds have passed since the last assignment.
    /// </summary>
    public bool VIPIsTimeOut()
    {
        if (vipEndTime + timeStamp < UnityEngine.Time.realtimeSinceStartup)
        {
            return true;
        }
        return false;
    }
}
