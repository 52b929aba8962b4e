using UnityEngine;
using System.Collections.Generic;

/*
api/organism/all/
api?format=json&module=organism&action=all&userid=
【请求参数】


【返回参数】
{
“ret”: 0, //返回200 成功 其他失败
“data”: {
organisms: [
{
"id": 20202,//生物库唯一ID
"pid": 1001,//生物ID
"hp": 33,生命
"hp_max": 33,最大生命
"attack": 8,攻击
"miss": 8,闪避
"precision": 12,精准
"speed": 9,速度
"pullulation": 0,繁殖力
"quality_id": 2,品质ID
"grade": 2,等级
"exp": 2512,当前经验
"exp_max": 5550,当前等级最大经验
"exp_min": 2500,当前等级最小经验
"soul": 0,序位
"fighting": 0,战斗力
“attackType”:0,生物类型，0远程，1近战
”costSp“:13，能量消耗
”power“:160，杀伤力
"skills":[ //技能
{id:4001,grade:1}
],
"tal": { //天赋加成
"hp": 32,生命
"attack": 25, 攻击
"speed": 55, 速度
"precision": 25,精准
"miss": 25,闪避
}
］
},
“msg”: “”,
}

【实体类参考】
 */
public class OrganismInfoListNetData : NetExcepitonData
{
	/// <summary>
	/// Each organism is read as ChangeOrganismInfo, which has no field for the listing's
	/// attackType, costSp or power.
	/// </summary>
	public List<ChangeOrganismInfo> orgs;
}
