using UnityEngine;

/*
2. 提升生物天赋   【2.6.5】
api/organism/talent/
【请求参数】
 organism_id 生物ID
【返回参数】
{
“ret”: 0, //返回200 成功 其他失败
“data”: {
"org": { //生物信息 和ImproveChangeOrganismInfo相同
"hp":"33.00",//生命力
"hp_max":"33.00", //生命上限
"attack":"25.00",//攻击
"precision":"25.00",//精准
"miss":"25.00",//闪避
"speed":"55.00",//速度
"pullulation":"0", //繁殖力比率
"quality_id":"2", //品质
"grade":"2", //等级
"id":"20202", //生物表ID
"pid":"20711", //生物基因系ID
"skills":[//技能列表
{"id":"4001","grade":"1"},
{"id":"4002","grade":"1"},
{"id":"4003","grade":"3"}
],
"exp":"2512", //经验
"exp_max":"5550", //当前等级经验上限
"exp_min":"2500" //当前等级经验下限
},
"sp":"100", //剩余用户sp
"upgrade":2 //默认是2
}
“msg”: “”,
}

【实体类参考】
 */

public class UpGradeTalentNetData : NetExcepitonData
{
	/// <summary>
	/// Updated organism after the talent raise, in the same shape as the change and reset
	/// responses.
	/// </summary>
	public ChangeOrganismInfo     org;
	/// <summary>
	/// Soul rank after the raise.
	/// </summary>
	public int  soul;
	public int can_updated;  //默认是2，0表示不能提升，2才是可以
	public int next_grade;
}
