using System.Collections.Generic;


/// <summary>
/// CrossServerGuessGroupInfo.
/// </summary>
public class CrossServerGuessGroupInfo : NetExcepitonData
{
	/// <summary>
	/// Gets or sets the user a.
	/// </summary>
	/// <value>The user a.</value>
	public CrossServerFinalGuessPlayerInfoData user_a;
	
	/// <summary>
	/// Gets or sets the user b.
	/// </summary>
	/// <value>The user b.</value>
	public CrossServerFinalGuessPlayerInfoData user_b;
	
	
	/// <summary>
	/// Gets or sets the reward.
	/// </summary>
	/// <value>The reward.</value>
	public string reward;
	
	/// <summary>
	/// Gets or sets the cost_a.
	/// </summary>
	/// <value>The cost_a.</value>
	public int cost1;
	
	/// <summary>
	/// Gets or sets the cost_b.
	/// </summary>
	/// <value>The cost_b.</value>
	public int cost2;
}

	
/// <summary>
/// Player record that is itself a NetExcepitonData, so it can also serve as a standalone reply.
/// </summary>
public class CrossServerFinalGuessPlayerInfoData : NetExcepitonData
{
	private float timeStamp;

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
	/// Gets or sets the name of the server.
	/// </summary>
	/// <value>The name of the server.</value>
	public string server_name;
	
	/// <summary>
	/// Gets or sets the grade.
	/// </summary>
	/// <value>The grade.</value>
	public int grade;
	
	/// <summary>
	/// Gets or sets the vip etime.
	/// </summary>
	/// <value>The vip etime.</value>
	private int vipEndTime;

    public int vip_etime
    {
        get {
            return vipEndTime;
        }
        // The timestamp is taken before the value is stored. Both happen in the same call, so the
        // order does not change the result.
        set {
            timeStamp = UnityEngine.Time.realtimeSinceStartup;
            vipEndTime = value;
        }
    }

	/// <summary>
	/// Gets or sets the vip grade.
	/// </summary>
	/// <value>The vip grade.</value>
	public int vip_grade;
	

	/// <summary>
	/// Gets or sets the fid.
	/// </summary>
	/// <value>The fid.</value>
	public string fid;
	
	/// <summary>
	/// Gets or sets the integral.
	/// </summary>
	/// <value>The integral.</value>
	public int integral;
	
	/// <summary>
	/// Gets or sets the organisms.
	/// </summary>
	/// <value>The organisms.</value>
	public List<CrossServerPlayerOrganisms> organisms;

    /// <summary>
    /// With vip_etime 120 set at realtime 10, this turns true after realtime 130.
    /// </summary>
    public bool VipIsTimeOut()
    {
        if (timeStamp + vipEndTime < UnityEngine.Time.realtimeSinceStartup)
        {
            return true;
        }
        return false;
    }
}
