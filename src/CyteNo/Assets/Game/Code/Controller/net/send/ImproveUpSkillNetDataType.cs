using UnityEngine;

/*
1. 提升生物技能接口   【2.6.7】
api/organism/upskill
【请求参数】
 id  要提升的生物ID

【返回参数】
{
“ret”: 0, //返回200 成功 其他失败
“data”: {
“prev_id”: “4001”, //原 技能ID
“now_id”: “4001” // 新 技能ID
},
“msg”: “”,
}

【实体类参考】
 */
public class UpSkillNetData : NetExcepitonData
{
	/// <summary>
	/// Both ids can match, as in the sample where 4001 stays 4001.
	/// </summary>
	public int            prev_id      ;//": "4001", //原 技能ID
	public int            now_id       ;//": "4001" // 新 技能ID
}
