/// <summary>
/// 奖励的植物(开宝箱、战斗奖励)
/// </summary>
public class RewardOrginfo
{
    public int id;            //生物表ID
    public int oid;           //生物基因系ID
    public int grade;         //等级
    public int qualityId;     //品质
    public string hp;         //生命力
    public string hp_max;     //生命上限
    public string exp;        //经验
    public string exp_max;    //当前等级经验上限
    public string exp_min;    //当前等级经验下限
    public string miss;       //闪避
    public string precision;  //精准
    public string speed;      //速度
    public string attack;     //攻击
    public string fighting;   //战斗力
}
