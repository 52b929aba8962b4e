/// <summary>
/// Groups one state object per activity, alongside an int status; these are reference-type fields,
/// so each stays null until assigned. The state classes differ only in the ints they carry:
/// ActivitiesState and WheelActivitiesState hold is_new and can, GroupBuyState holds open and can,
/// and the rest hold can alone.
/// </summary>
public class FellowshipActivitiesState
{
    public int status;
    //限时累计
    public ActivitiesState xianshileiji;
    //累计登陆
    public ActivitiesState leiji;
    //排名
    public ActivitiesState paiming;
    //赠礼
    public ActivitiesState songli;
    //充值礼包
    public ActivitiesState libao;
    //连续登陆无new
    public NoNewActivitiesState conlogin;
    //首充无new
    public NoNewActivitiesState first;
    //晚安
    public ActivitiesState anye;
    //团购
    public GroupBuyState groupbuy;
    //幸运转盘new
    public WheelActivitiesState wheeldialtime;
    //邀请码new
    public InviteActivitiesState invite;
    //区域boss
    public AreaActivitiesState area;
    //自定义活动
    public CusActivitiesState cus;
}
//累计登陆,连续登陆,限时累计,月卡,超值礼包,登陆送,投资计划,,限时特价
public class ActivitiesState
{
    public int is_new;
    public int can;
}
//连续登陆，首充
public class NoNewActivitiesState
{
    public int can;
}
//幸运转盘
public class WheelActivitiesState
{
    public int is_new;
    public int can;
}
//团购
public class GroupBuyState
{
    public int open;//判断团购活动是否开启
    public int can;
}
//邀请码
public class InviteActivitiesState
{
    public int can;
}
//区服活动-Boss
public class AreaActivitiesState
{
    public int can;
}

//自定义活动
public class CusActivitiesState
{
    public int can;
}
