/// <summary>
/// Two field-only containers nested in one class: `DialInfoInfo` holds dial status, the `st`/`et`
/// times and a reward list, and `DialLotteryInfo` holds a draw's tools and balance.
/// </summary>
public class WheelDataClass
{
	public class DialInfoInfo
	{
		public int status;
		public int in_proc;
		public int st; 	//起始时间
		public int et;	//结束时间
		public int money_1;
		public int money_10;
		public int has_free;
		public System.Collections.Generic.List<RewardToolInfo> reward;
	}
	public class DialLotteryInfo
	{
		public int status;
		public System.Collections.Generic.List<RewardToolInfo> tools;
		public int balance;
		public int has_free;
	}
}
