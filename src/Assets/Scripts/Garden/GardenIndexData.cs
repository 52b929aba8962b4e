/*
 * Data holders for the garden feature: a garden summary carrying its list of placed organisms, and
 * the result shapes for watering, one-tap reclaiming, adding, removing and reward collection. HP
 * and fighting values are kept as strings, and GardenOrgInfo adds decimal accessors and two ways
 * to copy an entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class GardenIndex : NetExcepitonData
{
    public int gid ;
    public string nickname ;
    public int grade ;//等级
    public int vipgrade ;//vip等级
    public int vip_etime ;//vip结束时间
    public int f_id ;//指派好友时的id
    public int garden_grade ;//植物园等级
    public int water_num ;//浇水次数
    public int box_amount ;
    /// <summary>
    /// One entry per organism in the garden, each with its own level, HP, owner and grid position.
    /// </summary>
    public List<GardenOrgInfo> gorganism;  
}

public class GardenOrgInfo : NetExcepitonData
{
    public int oid ;
    public int water_ntime ;//下次浇水的时间
    public int pid ;//组织ID
    public int grade ;//等级 
    public int quality_id ;//品质
    public int product ;//采集物产出数量
    public string ow_name ;//放在你花园里的玩家名字
    public int ow_id ;//玩家ID
    public string hp ;//hp值
    public string hp_max ;//hp最大值
    public string fighting ;//战斗力
    public int soul ;//品质星级
    public int position_x;//植物摆放X坐标
    public int position_y;//植物摆放Y坐标

    public GardenOrgInfo()
    {

    }

    /// <summary>
    /// Copies the fourteen fields declared in this class one by one; fields inherited from
    /// NetExcepitonData are not copied here, unlike Clone.
    /// </summary>
    public GardenOrgInfo(GardenOrgInfo orgInfo)
    {
        this.pid = orgInfo.pid;
        this.oid = orgInfo.oid;
        this.ow_id = orgInfo.ow_id;
        this.ow_name = orgInfo.ow_name;
        this.position_x = orgInfo.position_x;
        this.position_y = orgInfo.position_y;
        this.product = orgInfo.product;
        this.quality_id = orgInfo.quality_id;
        this.soul = orgInfo.soul;
        this.water_ntime = orgInfo.water_ntime;
        this.hp_max = orgInfo.hp_max;
        this.hp = orgInfo.hp;
        this.fighting = orgInfo.fighting;
        this.grade = orgInfo.grade;
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy of every instance field, inherited ones included; the
    /// string fields end up shared, which is harmless because strings are immutable.
    /// </summary>
    public GardenOrgInfo Clone()
    {
        return this.MemberwiseClone() as GardenOrgInfo;
    }

    /// <summary>
    /// Converts the string hp through UnityUtilty.ConvertData so it can be used in arithmetic;
    /// MaxHpValue below does the same for hp_max.
    /// </summary>
    public decimal HpValue
    {
        get { return UnityUtilty.ConvertData<decimal>(this.hp); }
    }

    public decimal MaxHpValue
    {
        get { return UnityUtilty.ConvertData<decimal>(this.hp_max); }
    }
}

public class GardenWatering : NetExcepitonData
{
    public int water_money;
    public int box_award;
    /// <summary>
    /// Per-organism watering results: each entry gives the organism id, a next_water value and the
    /// new HP as a string.
    /// </summary>
    public List<WaterFinishData> water_org;
}
public class WaterFinishData
{
    public int id;
    public int next_water;
    public string hp;
}

// 一键开垦
public class GardenOneKeyGoHome : NetExcepitonData
{
    public List<GardenRemoveOrgResultData> orgs;
}
//添加组织
public class GardenAddOrg
{
    public int status;//1为添加成功，-1为添加组织超过个数，-2为品质超过等级范围，-3为空间不够摆放，-99为其他操作异常
}
// 移除组织
public class GardenRemoveOrg
{
    public int status ;//-2为组织不存在，-99为其他操作异常
    public List<GardenRemoveOrgResultData> orgs;
}
public class GardenRemoveOrgResultData
{
    public int id;//移除的组织ID
    public string hp;//hp值
}
// 获取奖励
public class GardenReward
{
    public int status ;//-200为收取太快，-99为其他操作异常
    public int t_money;//总共得到铜钱数
    public int w_money;//代表的铜钱数
    public int box ;//安全箱
}
