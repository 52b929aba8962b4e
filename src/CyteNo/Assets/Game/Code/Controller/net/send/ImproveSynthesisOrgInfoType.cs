using UnityEngine;

/*
 * 
4. 生物合成   【2.6.7】
api/organism/synthesis
【请求参数】
 plusId, 目前合成的框
 organism_id 	生物ID
【返回参数】
{
“ret”: 0, //返回200 成功 其他失败
“data”: {
"organism":{"attack":"99.00","miss":"8.00","precision":"12.00","speed":"9.00","hp":"33.00"}
}
“msg”: “”,
}
 * 
【实体类参考】
 */
public class SynthesisOrgNetData : NetExcepitonData
{
	/// <summary>
	/// Stats after synthesis, as two-decimal strings such as "99.00".
	/// </summary>
	public string attack;
	public string miss;
	public string precision;
	public string speed;
	public string hp;
}
