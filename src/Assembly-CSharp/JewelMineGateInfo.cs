/*
 * Jewel mine gate data: counters, level, odds, multiplier cap, zombie list and level rewards. The
 * tutorial fills one in by hand.
 */
using System.Collections.Generic;

public class JewelMineGateInfo : NetExcepitonData
{
	public int count;
	public int level;
	public int probability;
	public int maxMultiple ;
	public List<JewelMineZombiesInfo> zombies ;
	public int helper ;
	public int canBuyCount ;
	public int rate ;
	public List<RewardToolInfo> levelReward ;
};
