/*
 * Invite-code data. InviteOhterInfo carries the code, a count and a list of InviteNumInfo tiers,
 * and each tier pairs an invite_num with AwardTool rewards and a status. The other types are small
 * replies built around a status int.
 */
using System.Collections.Generic;
public class InviteOhterInfo
{
    public int status;
    public string i_code;
    public int i_num;
    public List<InviteNumInfo> i_info;
}

public class InviteNumInfo
{
    public int invite_num;
    public List<AwardTool> tools;
    public int status;
}

public class FellowshipInviteAward
{
    public int status;
    public int a_result;
    public List<AwardTool> tools;
}

public class MyInvitCode
{
    public string code;
    public int status;
}

public class UseInvitCode
{
    public int status;
    public List<AwardTool> tools;
}

public class IsUsedCode
{
    public int status;
    public int is_used;
}

public class FellowshipGetGifCode
{
    public int status;
    public string msg;
}
