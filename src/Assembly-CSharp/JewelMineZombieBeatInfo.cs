/*
 * Result data for beating a jewel mine zombie: death, first-time and level-up flags, multiplier,
 * odds and rate, and the reward list for each case.
 */
using System.Collections.Generic;

public class JewelMineZombieBeatInfo : NetExcepitonData
{
	public List<RewardToolInfo> beatReward;
	public int isDeath;
	public int isFirst;
	public int isLevelUp;
	public int multiple;
	public List<RewardToolInfo> upReward;
	public int probability;
	public List<RewardToolInfo> firstReward;
	public int rate;
};
