using System.Collections.Generic;

/// <summary>
/// 洞口基础信息(caves.csv 一行)
/// </summary>
public class CaveBaseInfo
{
	public int id;					//洞口id
	public string Name;				//洞口名称
	public int min_grade;			//洞口需要的最低等级
	public int max_grade;			//洞口怪物的最高等级
	public int open_money;			//开启所需金币
	public int money;				//挑战花费
	public List<int> AwardIDList;	//掉落奖励道具id
	public int CaveIconId;			//洞口怪物模型id

	public CaveBaseInfo(int id, string name, int minGrade, int maxGrade, int openMoney, int money, List<int> awardIdList, int caveIconId)
	{
		this.id = id;
		this.Name = name;
		this.min_grade = minGrade;
		this.max_grade = maxGrade;
		this.open_money = openMoney;
		this.money = money;
		this.AwardIDList = awardIdList;
		this.CaveIconId = caveIconId;
	}
}
