/*
 * Plain data carriers for tasks. TaskInfo describes a task that is claimed or finished. The two
 * award classes are read-only id and count pairs set once by their constructors.
 * SomeTaskInfoNetData and TaskInfoNetData carry the per-task status and progress list from a
 * refresh response.
 */
using System.Collections.Generic;

public class TaskInfo//这是已领取任务信息和已完成且需要前端领取的
{
	public int task_id;
	public int task_type;
	public int to_place;
	public int act_name;
	public string task_name;
	public string task_description;
	public string task_allprog;
	public string task_prog;
	public int aim_id;
	public string task_status;
	public string exp;
	public string coins;
	public string goldpaper;
	public List<PVZ_TaskAward> task_award;
	public List<PVZ_OrgAward> org_award;
    /// <summary>
    /// Defaults mark an unset instance: ids are -1, numeric text fields are "0" rather than empty,
    /// and both award lists exist, so they can be iterated without null checks.
    /// </summary>
    public TaskInfo()
	{
        task_id = -1;
        task_type = -1;
        to_place = -1;
        act_name = -1;
        task_name = string.Empty;
        task_allprog = "0";
        task_prog = "0";
        task_description = string.Empty;
        aim_id = -1;
        task_status = "0";
        exp = "0";
        coins = "0";
        goldpaper = "0";
        task_award = new List<PVZ_TaskAward>();
        org_award = new List<PVZ_OrgAward>();
	}
}

public class PVZ_TaskAward
{
    private int id;
    private int count;

    public PVZ_TaskAward(int _id, int _count)
	{
		id = _id;
		count = _count;
	}
	public int Id {
        get {
            return id;
        }
    }

    public int Count {
        get {
            return count;
        }
    }
}

public class PVZ_OrgAward
{
    private int id;
    private int count;

    public PVZ_OrgAward(int _id, int _count)
	{
		id = _id;
		count = _count;
	}
    public int Id
    {
        get
        {
            return id;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }
    }
}

public class SomeTaskInfoNetData
{
    public int task_id;
    public int task_status;
    public int task_prog;
}

//用于刷新奖励使用的，进度须取原生物奖励
public class TaskInfoNetData: NetExcepitonData  
{
    public List<SomeTaskInfoNetData> task_list;
}
