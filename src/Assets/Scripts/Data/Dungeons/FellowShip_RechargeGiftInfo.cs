/*
 * Plain field holders for recharge-gift and spending-reward data, with no methods, so every value
 * is whatever gets assigned to it. FellowShip_RechargeGiftInfo nests a list of
 * FellowshipRewardInfo, ExpenseRewardData nests ExpenseAward entries, and the remaining types pair
 * an int status with a Content list.
 */
using System.Collections.Generic;
public class FellowShip_RechargeGiftInfo:NetExcepitonData
{
    public int is_old;
    public int start;
    public int end;
    public int close;
    public int is_on;
    public List<FellowshipRewardInfo> reward;
    public bool has_old;
    public int topup_total;
}

public class FellowshipRewardInfo
{
    public int type;
    public int t_count;
    public int can;
    public int h_count;
    public List<Content> tools;
    public int money;
}

public class GetRechargeAward
{
    public int status;
    public List<Content> awards;
}

public class RechargeAwards
{
    public List<Content> content;
}


public class ExpenseRewardData
{
    public int can_get;
    public int num;
    public List<ExpenseAward> store;
    public int pre;
    public int current;
    public int next;
    public int status;
}

public class ExpenseAward
{
    public int type;
    public List<Content> content;
    public int id;
    public int num;
    public int pic;
}

public class FellowshipExpenseReward
{
    public int status;
    public List<Content> awards;
}
