using System.Collections.Generic;


/// <summary>
/// Rank reward reply. Each reward entry carries a rank and the tools for it.
/// </summary>
public class CrossServerFinalRankRewardData : NetExcepitonData
{
	/// <summary>
	/// Gets or sets my rank.
	/// </summary>
	/// <value>My rank.</value>
	public int my_rank;
	
	/// <summary>
	/// Gets or sets the reward.
	/// </summary>
	/// <value>The reward.</value>
	public List<CrossServerFinalRewardInfo> reward;
	
	/// <summary>
	/// Gets or sets the etime.
	/// </summary>
	/// <value>The etime.</value>
	public string etime;
	
	/// <summary>
	/// Gets or sets the re status.
	/// </summary>
	/// <value>The re status.</value>
	public int re_status;
}

//区间奖励
public class CrossServerFinalRewardInfo
{
	/// <summary>
	/// Gets or sets the rank.
	/// </summary>
	/// <value>The rank.</value>
	public int rank;

	
	/// <summary>
	/// Gets or sets the tools.
	/// </summary>
	/// <value>The tools.</value>
	public List<RewardToolInfo > tools;
}
