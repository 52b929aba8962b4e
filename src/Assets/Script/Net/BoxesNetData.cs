/*
 * Plain data shapes that server responses are mapped onto, covering the warehouse, selling, VIP
 * time, opening boxes and opening grids.
 */
using System.Collections.Generic;


/// <summary>
/// 仓库数据(Warehouse/index): 道具"id,数量;...",植物列表,已开格子数,各阵型中的植物id"id,id"
/// </summary>
public class WareHouseData
{ 
    public string tools;
    public List<WareHouseOrg> organisms;
    public int orgGridNum;
    public int toolGridNum;
    public string orgInArena;
    public string orgInServerbattle;
    public string orgInTerritory;
}

public class SellItemNetData : NetExcepitonData
{
    public int money; 
}

public class AddVipTimeNetData : NetExcepitonData
{
    public int vip_etime;
    public int vip_exp;
    public int vip_upexp;
    public int vip_level;
}

public class OpenBoxNetData : NetExcepitonData
{
    public int openAmount;
    public List<RewardToolInfo> tools;
    public List<RewardOrginfo> organisms;
}

/// <summary>
/// Declares no fields, so it holds only what NetExcepitonData provides.
/// </summary>
public class OpenGridNetData : NetExcepitonData
{

    
}
