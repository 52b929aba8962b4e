/// <summary>
/// 生物技能(organism_skills.csv的一行)
/// </summary>
public class SkillInfo
{
    public int id;
    public string name;
    public int touch_off;          //触发类型,2为主动技能
    public string group;           //技能组,同组技能不能同时学习
    public int typeId;
    public int grade;              //技能等级
    public int next_grade_id;      //下一级技能id,0为已满级
    public int learn_grade;        //学习需要的等级
    public int learn_tool;         //学习/升级需要的道具id
    public int learn_probability;  //学习成功率
    public string describe;
    public int organism_attr;
    public int pic_id;             //图标id
    public int attack_num;
}
