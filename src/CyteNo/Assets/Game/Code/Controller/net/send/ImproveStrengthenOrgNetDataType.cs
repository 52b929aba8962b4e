using UnityEngine;

/*
 * 生物强化
 api/organism/strengthen/
【请求参数】

 organism_id:生物ID
 gold:银子数值
【返回参数】

{
“ret”: 0, //返回200 成功 其他失败
“data”: {
"organism":{"attack":"30.00","miss":"8.00","precision":"12.00","speed":"9.00","hp":"33.00"},
"coin":28
}
“msg”: “”,
}
 */

public class StrengthenOrgNetData : NetExcepitonData
{
	/// <summary>
	/// Stats after strengthening, as two-decimal strings such as "30.00".
	/// </summary>
	public string attack;
	public string miss;
	public string precision;
	public string speed;
	public string hp;
}
