using System.Collections.Generic;




/// <summary>
/// Unlike most reply types here, this does not derive from NetExcepitonData.
/// </summary>
public class CrossServerFinalAllGuessInfo
{
	/// <summary>
	/// Gets or sets the groups.
	/// </summary>
	/// <value>The groups.</value>
	public List<CrossServerFinalGuessInfo> groups;
	
	/// <summary>
	/// Gets or sets my guess.
	/// </summary>
	/// <value>My guess.</value>
	public string myGuess;
}


/// <summary>
/// One guessable match, with both players embedded as objects.
/// </summary>
public class CrossServerFinalGuessInfo
{
	/// <summary>
	/// Gets or sets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	public int id;
	
	/// <summary>
	/// Gets or sets the user a.
	/// </summary>
	/// <value>The user a.</value>
	public CrossServerFinalPlayerInfo user_a;
	
	/// <summary>
	/// Gets or sets the user b.
	/// </summary>
	/// <value>The user b.</value>
	public CrossServerFinalPlayerInfo user_b;
	
	/// <summary>
	/// Gets or sets the winner.
	/// </summary>
	/// <value>The winner.</value>
	public int winner;
	
	/// <summary>
	/// Gets or sets the type.
	/// </summary>
	/// <value>The type.</value>
	public int type;
	
	/// <summary>
	/// Gets or sets my guess.
	/// </summary>
	/// <value>My guess.</value>
	public int my_guess;
	
	/// <summary>
	/// Gets or sets the lucky.
	/// </summary>
	/// <value>The lucky.</value>
	public int  lucky;
	
	/// <summary>
	/// Gets or sets the stage.
	/// </summary>
	/// <value>The stage.</value>
	public int  stage;
	
	/// <summary>
	/// Gets or sets the reward.
	/// </summary>
	/// <value>The reward.</value>
	public int  reward;
	
	/// <summary>
	/// Gets or sets the award.
	/// </summary>
	/// <value>The award.</value>
	public int  award;
}


/// <summary>
/// Same VIP expiry scheme as the other player records.
/// </summary>
public class CrossServerFinalPlayerInfo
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

    private float timeStamp;

    /// <summary>
    /// Assigning vip_etime stamps the current realtimeSinceStartup. It is treated as seconds
    /// remaining from then.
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
    public int vip_grade;
	
	/// <summary>
	/// Gets or sets the rank.
	/// </summary>
	/// <value>The rank.</value>
	public int rank;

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
    /// True once vip_etime seconds have passed since it was last assigned. It is true at once if it
    /// was never assigned.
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
