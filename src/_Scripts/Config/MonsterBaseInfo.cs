/// <summary>
/// 怪物基础信息(monsters.csv 一行)
/// </summary>
public class MonsterBaseInfo
{
	public int Id;						//怪物id
	public int pid;						//怪物生物基因系ID(模型、名称)
	public int MonseterGrade;			//怪物等级
	public int MonsterQualityId;		//怪物品阶
	public decimal hp;					//生命
	public decimal attack;				//攻击
	public decimal MonsterPrecision;	//精准
	public decimal miss;				//闪避
	public decimal MonsterSpeed;		//速度
	public decimal MonsterPower;		//战斗力

	public MonsterBaseInfo(int id, int pid, int grade, int qualityId,
	                       decimal hp, decimal attack, decimal precision, decimal miss, decimal speed, decimal power)
	{
		this.Id = id;
		this.pid = pid;
		this.MonseterGrade = grade;
		this.MonsterQualityId = qualityId;
		this.hp = hp;
		this.attack = attack;
		this.MonsterPrecision = precision;
		this.miss = miss;
		this.MonsterSpeed = speed;
		this.MonsterPower = power;
	}
}
