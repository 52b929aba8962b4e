/*
 * Star reward data for a chapter: counters kept as strings, plus per-tier info holding a rewarded
 * flag and StoneCaveReward items, each with an id and a num string.
 */
using System.Collections.Generic;
public class StoneCaveReward
{
    public string id;
    public string num;
}
public class StoneDungeonsXingReward
{
    public string all_rewarded;
    public string chap_id;
    public string has_reward;
    public string next_star;
    public string star;
    public string star_can;
    public string star_tol;
    public List<StoneDungeonsXingRewardInfo> info;
}
public class StoneDungeonsXingRewardInfo
{
    public string cuurent;
    public string is_rewarded;
    public List<StoneCaveReward> tools;
}
