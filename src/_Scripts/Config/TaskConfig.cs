/*
 * Loads either task.csv or task_act.csv, chosen by TaskType, into a private table of TaskInfo
 * keyed by task_id. Each row also builds reward lists from two "a,b;a,b" columns. The table is
 * created on the first parsed row and never reset by LoadConfig, so rows from successive loads
 * accumulate. For a repeated task_id the first row wins. Only Dispose empties the table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
/// <summary>
/// 主线任务表
/// </summary>

public class TaskConfig : ConfigBase
{
    private Dictionary<int, TaskInfo> taskInfoConfList ;

    public TaskConfig() : base() 
    { 
    }

    /// <summary>
    /// ActiveTask selects task_act.csv, and every other TaskType selects task.csv.
    /// </summary>
    public TaskConfig(TaskType taskType)
    {
        if (taskType == TaskType.ActiveTask)
        {
            ConfigFileName = "task_act.csv";
            ConfigUpdatePath = "/config/task_act.csv";
        }
        else 
        {
            ConfigFileName = "task.csv";
            ConfigUpdatePath = "/config/task.csv";
        }
    }

    protected override void Initialize()
    {
        base.Initialize();
        Encoding = Encoding.UTF8;
        NeedSaveConfig = false;
        ConfigFileName = "task.csv";
        ConfigUpdatePath = "/config/task.csv";
    }
    /// <summary>
    /// load congig file
    /// </summary>
    public void LoadConfig(TaskType tasktype)
    {
        if (tasktype == TaskType.ActiveTask)
        {
            ConfigFileName = "task_act.csv";
            ConfigUpdatePath = "/config/task_act.csv";
        }
        else
        {
            ConfigFileName = "task.csv";
            ConfigUpdatePath = "/config/task.csv";
        }
        LoadConfig(); 
    }

    public override void LoadConfig()
    {
        base.LoadConfig();
    }

    public override void Dispose()
    {
        if (taskInfoConfList != null)
        {
            taskInfoConfList.Clear();
        }
        taskInfoConfList = null;
        base.Dispose();
    }

    protected override void PraseOneLineData(ArrayList dataArray)
    {
        base.PraseOneLineData(dataArray);
		// Count > 12 requires 13 columns, indexes 0 to 12. Cells are read through ToString, so a
		// null cell throws.
		if (dataArray != null && dataArray.Count > 12)
        {
            TaskInfo info = new TaskInfo();
			info.task_id = UnityUtilty.ConvertData<int>(dataArray[0].ToString());
			info.task_type = UnityUtilty.ConvertData<int>(dataArray[1].ToString());
			info.to_place = UnityUtilty.ConvertData<int>(dataArray[2].ToString());
            info.act_name = UnityUtilty.ConvertData<int>(dataArray[3].ToString());
            // An empty column 4 leaves aim_id at whatever TaskInfo starts with.
            if (!string.IsNullOrEmpty(dataArray[4].ToString()))
            {
                info.aim_id = UnityUtilty.ConvertData<int>(dataArray[4].ToString());
            }
            info.task_name = dataArray[5].ToString();
            info.task_description = dataArray[6].ToString();
            // Columns 7 to 10 are stored as raw text, with no numeric conversion here.
            info.task_allprog = dataArray[7].ToString();
            info.exp = dataArray[8].ToString();
            info.coins = dataArray[9].ToString();
            info.goldpaper = dataArray[10].ToString();
            string task_award = dataArray[11].ToString();
            // Column 11 is split on ';' into entries of two comma-separated ints. For example,
            // "1,100;2,5" adds PVZ_TaskAward(1,100) and PVZ_TaskAward(2,5). Each entry needs a
            // comma, because temp[1] is read unchecked.
            if (task_award != string.Empty)
            {
                string[] task_award_split =  task_award.Split(';');
                foreach (string item in task_award_split)
                {
                    string[] temp = item.Split(',');
                    info.task_award.Add(new PVZ_TaskAward(UnityUtilty.ConvertData<int>(temp[0]),UnityUtilty.ConvertData<int>(temp[1])));
                }
                 
            }
            // Column 12 follows the same "a,b;a,b" format, each entry becoming a PVZ_OrgAward.
            string org_award = dataArray[12].ToString();
            if (org_award != string.Empty)
            {
                string[] org_award_split = org_award.Split(';');
                foreach (string item in org_award_split)
                {
                    string[] temp = item.Split(',');
                    info.org_award.Add(new PVZ_OrgAward(UnityUtilty.ConvertData<int>(temp[0]),UnityUtilty.ConvertData<int>(temp[1])));
                }

            }

            // Created lazily, so the table stays null until the first row with 13 or more columns
            // is parsed.
            if (taskInfoConfList == null) { 
                taskInfoConfList = new Dictionary<int, TaskInfo>();
            }
            // A repeated task_id is ignored silently and the first row kept. This also applies
            // across loads, so loading task.csv and then task_act.csv keeps the earlier entry for
            // any shared id.
            if (!taskInfoConfList.ContainsKey(info.task_id)) 
            {
                taskInfoConfList.Add(info.task_id, info);
            }
           
        }
    }
    /// <summary>
    /// 获取配置文件中的某一条任务信息
    /// </summary>
    public TaskInfo GetTaskInfoById(int taskID)
    {
        // Requires at least one parsed row, since the table is created only then. An unknown id
        // returns null.
        if (taskInfoConfList.ContainsKey(taskID))
        {
            return taskInfoConfList[taskID];
        }
        return null;
    }
}
