using System.Collections.Generic;

/*
/api/organism/rank/
【请求参数】
【返回参数】
{
“ret”: 0,
“data”: {
"orgs":[
{"rank":1,"id":"1001","nickname":"..."}
]
“msg”: “”,
}
】
*/

public class OrganismRankNetData : NetExcepitonData
{
	/// <summary>
	/// One entry per ranked organism; rank starts at 1 in the sample.
	/// </summary>
	public List<RankOrgansimData> orgs;
}

public class RankOrgansimData
{
	public int rank;					//"rank" 排名
	public int id;						//"id":
	/// <summary>
	/// Combat power as a string, like ChangeOrganismInfo.fighting.
	/// </summary>
	public string fighting;				//战斗力
	public int vip_etime;				//"vip_etime" 
	public int vip_grade;				//"vip_grade" vip等级
	public string nickname;				//"nickname
	public int grade;					//"grade
	public int prototype_id;			//"prototype_id
	public int quality_id;				//"quality_id
	public int face;					//"face
	public List<RankOrgansimSkill> skills;	//skills
	public int soul;						//"soul
	/// <summary>
	/// Talent ids are strings, matching the string id of SoulTalentInfo.TalentLevel.
	/// </summary>
	public List<RankOrgansimTalent> tals;		//tals
}

public class RankOrgansimSkill
{
	public int id;						//"id":
	public string name;					//"name":
	public int grade;					//"grade":
	public int att_num;					//"att_num":
}

public class RankOrgansimTalent
{
	public string id;					//"id":
	public int level;					//"level":
}
