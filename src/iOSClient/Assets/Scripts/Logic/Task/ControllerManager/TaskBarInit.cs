/*
 * Fills one task row from a TaskInfo: name, description, progress text, a background that depends
 * on task status and an icon chosen by the task's place, and it also stores the task's id and
 * type.
 */
using UnityEngine;

public class TaskBarInit : pvz_monobase {

    public UISlicedSprite background;

    public UILabel task_name;
    public UILabel task_description;
    public UILabel task_prog;
    public UISlicedSprite hpBack;

    public TaskInfo task;

    /// <summary>
    /// Both stay -1 until init runs.
    /// </summary>
    public int TaskID = -1;
    public int TaskType = -1;    

    /// <summary>
    /// 初始化任务
    /// </summary>
    public void init(TaskInfo task) {
        this.task=task;
        // Status is compared as the string "2"; any other value, including null, gets the other
        // background.
        if (task.task_status == "2")
        { background.spriteName = "taskBackground"; }
        else
        { background.spriteName = "taskBackgroundNoDoen"; }
        task_name.text = task.task_name;
        task_description.text = task.task_description;
        // Progress reads as current over total, so 3 and 5 give "3/5".
        task_prog.text = task.task_prog + "/" + task.task_allprog;       
        initTaskBarHP(task.to_place);
        TaskID = task.task_id;
        TaskType = task.task_type;
    }
    public void initTaskBarHP(int task_place) {
        // Places 2, 3 and 5 share the fuben sprite, and 8 and 10 share garden; any value outside
        // 1..11 leaves the previous sprite in place.
        switch (task_place)
        {
            case 1:
                hpBack.spriteName = "hunt"; break;
            case 2:
                hpBack.spriteName = "fuben"; break;
            case 3:
                hpBack.spriteName = "fuben"; break;
            case 4:
                hpBack.spriteName = "mine"; break;
            case 5:
                hpBack.spriteName = "fuben"; break;
            case 6:
                hpBack.spriteName = "bigtree"; break;
            case 7:
                hpBack.spriteName = "lingdi"; break;
            case 8:
                hpBack.spriteName = "garden"; break;
            case 9:
                hpBack.spriteName = "warehouse"; break;
            case 10:
                hpBack.spriteName = "garden"; break;
            case 11:
                hpBack.spriteName = "arena"; break;
            default: break;
        }
    }
    
}
