/*
 * Data shapes for stone dungeon replies. StoneDungeonChapInfoClass carries counts and chapter
 * items, and StoneCaveInfo nests caves, each with monsters grouped by star tier and with reward
 * lists. Almost every value is held as a string.
 */
using System.Collections.Generic;

public class DungeonsJsonClass
{

}

public class StoneDungeonChapInfoClass:NetExcepitonData
{
	public int buy_max_count;
	
	public int count;
	
	public List<StoneDungeonChapInfoItem> chap_info;
}
public class StoneCaveInfo
{
    public string has_star;
    public string tol_star;
    public string cha_count;
    /// <summary>
    /// Each cave item carries its own monsters and rewards.
    /// </summary>
    public List<StoneCaveInfoItem> caves;
}

public class StoneCaveInfoItem
{ 
public string id;// 卡级id
public string name;
public string img_id;
public string actived;
public string star;
public string pre_star;
public string open_cave_grid;//解锁cave" : [{ "pos":3,"num" : 10,"nums" : 12 }], 
public string boss;
public  StoneCaveMonsters monsters;
 public StoneCaveRewards reward;
 public string through_reward;
}
public class StoneCaveMonsters
{
	/// <summary>
	/// One monster list for each star tier, from one to three.
	/// </summary>
	public List<StoneCaveMonster> star_1;
	public List<StoneCaveMonster> star_2;
	public List<StoneCaveMonster> star_3;
}


public class StoneCaveMonster
{
	public string id;// 怪物id
	public string pi;//生命补正
	public string ak;// 攻击补正
	public string mi;//技力补正
	public string hp;// 生命
	public string gd; //护甲
	public string ps;//物攻
	public string sp;//法功
	public string boss;

	public string size;
	public string quality_name;
	public StoneCaveRewards reward;
	public List<StoneCaveSkill> skill;
	public List<string> talent;
}
    public class StoneCaveSkill
    {
        public string id;
        public string name;
		public string grade;
    }

    public class StoneCaveRewards
    {
        public List<StoneCaveReward> must;
        public List<StoneCaveReward> poss;
        public List<StoneCaveReward> through;
    }

	/// <summary>
	/// Inherits from a list of its own type, so one instance is both a collection of entries and an
	/// entry with an id and a num.
	/// </summary>
	public class StoneCaveFirstThroughReward:List<StoneCaveFirstThroughReward>
{
	public string id;
	public string num;
}
