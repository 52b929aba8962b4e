using System.Collections.Generic;

/// <summary>
/// CrossServerPreliminaryIntegralRewardData.
/// </summary>
public class CrossServerPreliminaryIntegralRewardData : NetExcepitonData
{
	/// <summary>
	/// Gets or sets the award status.
	/// </summary>
	/// <value>The award status.</value>
	public int award_status;

	/// <summary>
	/// Gets or sets the old rank.
	/// </summary>
	/// <value>The old rank.</value>
	public int old_rank;

	
	/// <summary>
	/// Gets or sets my reward.
	/// </summary>
	/// <value>My reward.</value>
	public List<CrossServerPreliminaryIntegralReward> my_reward;
	
	/// <summary>
	/// Gets or sets the reward.
	/// </summary>
	/// <value>The reward.</value>
	public List<CrossServerPreliminaryIntegralReward> reward;
}


/// <summary>
/// Cross server preliminary integral reward.
/// </summary>
public class CrossServerPreliminaryIntegralReward
{
	/// <summary>
	/// Gets or sets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	public int id;

	/// <summary>
	/// Gets or sets the minimum rank.
	/// </summary>
	/// <value>The minimum rank.</value>
	public int min_rank;

	/// <summary>
	/// Gets or sets the max rank.
	/// </summary>
	/// <value>The max rank.</value>
	public int max_rank;

	/// <summary>
	/// Gets or sets the tool.
	/// </summary>
	/// <value>The tool.</value>
	public RewardToolInfo tool;
}
