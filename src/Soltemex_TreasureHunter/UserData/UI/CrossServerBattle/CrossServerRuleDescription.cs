using System.Collections.Generic;

/// <summary>
/// CrossServerRuleDescription.
/// </summary>
public class CrossServerRuleDescription : NetExcepitonData
{
    /// <summary>
    /// Gets or sets the min level.
    /// </summary>
    /// <value>The min level.</value>
    public int min_level;

    /// <summary>
    /// Gets or sets the reg end.
    /// </summary>
    /// <value>The reg end.</value>
    public string reg_end;

    /// <summary>
    /// Gets or sets the reg remain.
    /// </summary>
    /// <value>The reg remain.</value>
    public int reg_remain;

    /// <summary>
    /// Gets or sets the qua start.
    /// </summary>
    /// <value>The qua start.</value>
    public string qua_start;

    /// <summary>
    /// Gets or sets the is sign.
    /// </summary>
    /// <value>The is sign.</value>
    public int is_sign;
}


/// <summary>
/// My cross server battle message.
/// </summary>
public class MyCrossServerBattleMessage : NetExcepitonData
{

    /// <summary>
    /// Each element wraps its own list of PreliminaryMessage lines, so this is a list of lists.
    /// </summary>
    public List<PreliminaryMessages> message;
}


/// <summary>
/// CrossServerPreliminary _data.
/// </summary>
public class CrossServerPreliminaryData : NetExcepitonData
{
    /// <summary>
    /// Gets or sets the integral.
    /// </summary>
    /// <value>The integral.</value>
    public int integral;

    /// <summary>
    /// Gets or sets the name of the nickname.
    /// </summary>
    /// <value>The name of the nickname.</value>
    public string nickname;

    /// <summary>
    /// Gets or sets the count cost.
    /// </summary>
    /// <value>The count cost.</value>
    public int count_cost;

    /// <summary>
    /// Gets or sets the count add.
    /// </summary>
    /// <value>The count add.</value>
    public int count_add;

    /// <summary>
    /// Gets or sets the meritorious.
    /// </summary>
    /// <value>The meritorious.</value>
    public int meritorious;

    /// <summary>
    /// Gets or sets the messages.
    /// </summary>
    /// <value>The messages.</value>
    public List<PreliminaryMessages> messages;

    /// <summary>
    /// Gets or sets the qua etime.
    /// </summary>
    /// <value>The qua etime.</value>
    public string qua_etime;

    /// <summary>
    /// Gets or sets the reward.
    /// </summary>
    /// <value>The reward.</value>
    public List<CrossServerPreliminaryReward> reward;

    /// <summary>
    /// Gets or sets the sgroup.
    /// </summary>
    /// <value>The sgroup.</value>
    public int sgroup;

    /// <summary>
    /// Gets or sets the ugroup.
    /// </summary>
    /// <value>The ugroup.</value>
    public int ugroup;

    /// <summary>
    /// Gets or sets the count.
    /// </summary>
    /// <value>The count.</value>
    public int count;
}


/// <summary>
/// CrossServerAddChallengeTimesData.
/// </summary>
public class CrossServerAddChallengeTimesData : NetExcepitonData
{
    /// <summary>
    /// Gets or sets the count.
    /// </summary>
    /// <value>The count.</value>
    public int count;

    /// <summary>
    /// Gets or sets the cost.
    /// </summary>
    /// <value>The cost.</value>
    public int cost;

    /// <summary>
    /// Gets or sets the n.
    /// </summary>
    /// <value>The n.</value>
    public int n;
}


/// <summary>
/// Wrapper so a message group can be a JSON object holding msg.
/// </summary>
public class PreliminaryMessages
{
    public List<PreliminaryMessage> msg;
}

public class PreliminaryMessage
{
    /// <summary>
    /// Gets or sets the sub message.
    /// </summary>
    /// <value>The sub.</value>
    public string sub;

    /// <summary>
    /// Gets or sets the c.
    /// </summary>
    /// <value>The c message.</value>
    public string c;
}

/// <summary>
/// Reward entry in a preliminary reply. No ordering by index is applied here.
/// </summary>
public class CrossServerPreliminaryReward
{
    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    public int id;

    /// <summary>
    /// Gets or sets the amount.
    /// </summary>
    /// <value>The amount.</value>
    public int amount;

    /// <summary>
    /// Gets or sets the index.
    /// </summary>
    /// <value>The index.</value>
    public int index;
}
