using System.Collections.Generic;

/// <summary>
/// 改进生物2.6.7接口 /api/organism/change/
/// 
///  【请求参数】
///  organism_id  	生物表ID
///  dps_info 	攻击力
///  speed_info  	速度
///  precision_info 	精准
///  missing_info 	闪避
///  hp_info 		生命
///  【返回参数】
///  {
///  “ret”: 0, //返回200 成功 其他失败
///  “data”: {
///  "org": {
///  "hp":"33.00",//生命力
///  "hp_max":"33.00", //生命上限
///  "attack":"8.00",//攻击
///  "precision":"12.00",//精准
///  "miss":"8.00",//闪避
///  "speed":"9.00",//速度
///  "pullulation":"0", //繁殖力比率
///  "quality_id":"2", //品质
///  "grade":"2", //等级
///  "id":"1001", //生物表ID
///  "pid":"20711", //生物基因系ID
///  "skills":[//技能列表
///  {"id":"4001","grade":"1"},
///  {"id":"4002","grade":"1"},
///  {"id":"4003","grade":"3"}
///  ],
///  "exp":"2512", //经验
///  "exp_max":"5550", //当前等级经验上限
///  "exp_min":"2500", //当前等级经验下限
///  "soul": 序位 int,
///  "tal_add": { //天赋加成
///  "hp":"32.00",
///  "attack":"25.00",
///  "speed":"25.00",
///  "precision":"55.00",
///  "miss":"25.00"
///  },
///  "soul_obj":{ //序位总加成
///  "hp":"131245.00",
///  "attack":"25.00",
///  "speed":"25.00",
///  "precision":"55.00",
///  "miss":"25.00"
///  },
///  "sell_price":"25"
///  }
///  },
///  “msg”: “”,
///  }
///  【实体类参考】
/// </summary>
public class ImproveChangeOrganismNetData : NetExcepitonData
{
	/// <summary>
	/// Uses the ChangeOrganismInfo shape that OrganismsInfo.ChangeOrganismInfo consumes.
	/// </summary>
	public ChangeOrganismInfo     org ;
}

/// <summary>
/// Server view of one organism. Id, pid, grade and quality are ints though the samples quote them.
/// Stats stay strings like "8.00" and are parsed by OrganismsInfo when needed.
/// </summary>
public class ChangeOrganismInfo
{
	public int       id                  ;//": "1001", //生物表ID
	public int       pid                 ;//": "20711", //生物基因系ID
	public string    attack              ;//": "8.00",//攻击
	public string    hp                  ;//": "33.00",//生命力
	public string    hp_max              ;//": "33.00", //生命上限
	public string    miss                ;//": "8.00",//闪避
	public string    precision           ;//": "12.00",//精准
	public int       pullulation         ;//": "0", //繁殖力比率
	public int       quality_id          ;//": "2", //品质
	public string    speed               ;//": "9.00",//速度
	public string    compSpeed ;
	public string    compHp ;
	public string    compAttack ;
	public string    compPrecision ;
	public string    compMiss ;
	/// <summary>
	/// Combat power string, copied into OrganismsInfo.Power.
	/// </summary>
	public string    fighting ;
	//技能列表
	public List<int>  skills                    ;
	//天赋加成
	public ChangeOrganismTalent tal_add              ;
	//序位
	public ChangeOrganismSoul soul_obj;
	//等级
	public   int  grade        ;//": "2", //等级
	//经验
	public string   exp        ;//": "2512", //经验
	public string   exp_max    ;//": "5550", //当前等级经验上限
	public string   exp_min    ;//": "2500", //当前等级经验下限
	//序位
	public int   soul;

	/// <summary>
	/// Copied into OrganismsInfo.SellPrice.
	/// </summary>
	public int         sell_price   ;//": "25"
}

public class ChangeOrgainsimSkill
{
	public int sid; //": "4001",
	public int grade;//": "1"
}

/// <summary>
/// Total bonuses from the soul rank, as two-decimal strings.
/// </summary>
public class ChangeOrganismSoul//序位相关加成
{
	public string    hp                  ;//:32.00,
	public string    miss                ;//:25.00,
	public string    attack              ;//:25.00,
	public string    precision           ;//:25.00,
	public string    speed               ;//:25.00,
}

/// <summary>
/// Talent bonuses, with the same fields as ChangeOrganismSoul.
/// </summary>
public class ChangeOrganismTalent//天赋相关加成
{
	public string    hp                  ;//:32.00,
	public string    miss                ;//:25.00,
	public string    attack              ;//:25.00,
	public string    precision           ;//:25.00,
	public string    speed               ;//:25.00,
}   
