/// <summary>
/// 洞口中的怪物信息(服务器cave/index返回)
/// </summary>
public class MonsterInfo
{
	public int pid;			//怪物生物基因系ID
	public int mid;			//怪物id(monsters.csv)
	public int grade;		//等级
	public string attack;	//攻击
	public string prec;		//精准
	public string miss;		//闪避

	public decimal AttackValue
	{
		get { return UnityUtilty.ConvertData<decimal>(attack); }
	}

	public decimal Precision
	{
		get { return UnityUtilty.ConvertData<decimal>(prec); }
	}

	public decimal Miss
	{
		get { return UnityUtilty.ConvertData<decimal>(miss); }
	}
}
