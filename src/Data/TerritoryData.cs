/*
 * Plain data holders for the server's territory replies. TerritoryControl turns the GetTerritory
 * reply into TerritoryData with LitJson's JsonMapper, which fills public fields and properties by
 * name, so their names must match the reply's keys. Each OccupyTerritoryInfo pairs the owner's
 * user_* fields with the occupier's occupied_* fields.
 */
using System.Collections.Generic;

public class TerritoryData : NetExcepitonData
{
	public int territory_max;
	public int territory_other;
	public List<OccupyTerritoryInfo> territory;
}

public class OccupyTerritoryInfo
{
	public int user_id;
	public string user_nickname;
	public int honor;
	public int income;
	public int vip_grade;

	
	private float timeStamp;
	private int vipTime;
	/// <summary>
	/// Setting a new value also stamps the current realtimeSinceStartup, so the value counts as
	/// seconds remaining from that moment. Assigning the same value again keeps the old stamp.
	/// </summary>
	public int vip_etime
	{
		get
		{
			return vipTime;
		}
		set
		{
			if (vipTime != value)
			{
				vipTime = value;
				timeStamp = UnityEngine.Time.realtimeSinceStartup;
			}
		}
	}
	public int occupied_vip_etime;//占领者vip时间
	public int occupied_vip_grade;
	public int user_grade;
	public int user_face;
	
	public int cost_money;
	public List<OccupyTerritoryOrganismInfo> organisms;
	public int occupied_time;
	public int cd_time;
	public int occupied_user_id;
	public int award_time;		//距离领取奖励时间
	public string occupied_nickname;
	public int occupied_grade;
	public int occupied_face;
	public int help;

	/// <summary>
	/// Returns true once the remaining time has run out. Example: vip_etime set to 600 at realtime
	/// 100 gives false up to 700 and true after.
	/// </summary>
	public bool IsTerritoryPlayerVIPTimeOut()
	{
		if (timeStamp + vipTime >= UnityEngine.Time.realtimeSinceStartup)
		{
			return false;
		}
		return true;
	}

	public bool IsOccupyPlayerVIPTimeOut()
	{
		if (timeStamp + occupied_vip_etime < UnityEngine.Time.realtimeSinceStartup)
		{
			return false;
		}
		return true;
	}
}


public class OccupyTerritoryOrganismInfo
{
	public int id;
	public decimal hp;
	public int orid;
	public int quality;
	public int grade;

	public decimal fighting;
	public int soul;
}

// 从protocal  recommend得到
public class RecommendTerritoryPlayerInfo
{
    public int user_id;
    public string nickname;
    public int face;
    public int grade;
}

//  从protocal recommend得到
public class RecommendTerritoryData : NetExcepitonData
{
    public List<RecommendTerritoryPlayerInfo> users;
}
