using UnityEngine;
using LitJson;

/// <summary>
/// 当前请求状态
/// </summary>
public enum error_state
{
    returnOnly,					//普通界面,只有返回按钮
    netWorkRetry					//网络问题,会提示重连
}
public enum plant_state
{
    /// <summary>
    /// States follow one attack in order: lock a target, attack, bullet flight, damage applied.
    /// </summary>
    waitForAttack,					//等待锁定目标
    Attacking,						//进入作战
    AttackActionOver,				//攻击动作结束，伤害生成，子弹准备飞行
    AttackOver,						//飞行结束，伤害生效
    dead

};
public enum btnState
{
    move,
    motionless,
    canTouch,
    disappear,
    comeout
};
/// <summary>
/// Values are implicit, so new platforms go at the end to keep existing numbers.
/// </summary>
public enum pvz_plantform
{
	general,
	sina,
	s91,
	s91Android,
	huawei,
	s360,
	lorbebex,
	UC,
	pps,
	pps_store,
	ids,
	kaixin,
	xiaomi,//小米平台
	jule,//泡椒平台
	gphone,//G-PHONE平台
	ppzs,
	duoku,//多酷平台
	mumayi,//木蚂蚁平台
	yingyonghui,//应用汇平台
	uuc,
	DANGLE,
	wandoujia,//豌豆荚平台
	RENDAREX_BAN,//新码板平台
	lorbebex_store,
	pingan,//平安平台
	TONGBU,//同步推
	sohugame,
	oppo,
	yidongMM,
    PingGuoYuan
}
