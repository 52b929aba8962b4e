/*
 * Shapes of the cave list reply: player uid, max_id and per-cave records with state, timers and
 * monsters. Clone copies only cave_num onto this and returns this.
 */
using System.Collections.Generic;


public class CaveInfo :NetExcepitonData
{
	public int uid;
	public int max_id;
	public List<CaveInfos> caves;

	public CaveInfo()
	{

	}
}

public class CaveInfos
{
	public int id;
	public int cave_num;
	public int state;
	public float cave_time;		//还剩的时光沙
	public float lock_time;
	public float last_time;
	public string last_name;
	public List<MonsterInfo> monsters;
	public CaveInfos()
	{

	}

	public CaveInfos Clone(CaveInfos caveInfos)
	{
		this.cave_num=caveInfos.cave_num;
		return this;
	}
}
