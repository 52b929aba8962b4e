using System.Collections.Generic;


public class WareHouseNetData
{ 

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

public class OpenGridNetData : NetExcepitonData
{

    
}
