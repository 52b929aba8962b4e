/*
 * Two holders of RewardToolInfo lists; only FellowshipAward adds an info string.
 */
using System.Collections.Generic;
public class FellowshipAward
{
    public string info;
    public List<RewardToolInfo> reward;
}

public class setFellowshipAward
{
    public List<RewardToolInfo> reward;
}
