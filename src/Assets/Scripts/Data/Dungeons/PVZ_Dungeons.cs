/*
 * Dungeon award data holders. DungeonAwardRuleDetail and DungeonAwardContent each extend a List of
 * their own type, so a single instance is both a record with string fields and a list of further
 * such records.
 */
using System.Collections.Generic;
public class DungeonAwardInfoClass
{
    public DungeonAwardCurrent current;
    public string integral;
    public DungeonAwardMedal medal;
    public DungeonAwardRule rule;
}
public class DungeonAwardCurrent
{
    public string integral;
    public string medal;
}
public class DungeonAwardMedal
{
    public string amount;
    public string tool_id;
}
public class DungeonAwardRule
{
    public DungeonAwardRuleDetail integral;
    public DungeonAwardRuleDetail medal;
}
/// <summary>
/// As a List, a new instance starts with no elements, and its own string fields stay null until
/// they are set.
/// </summary>
public class DungeonAwardRuleDetail:List<DungeonAwardRuleDetail>
{
    public string current;
    public string tools;
    public string type;
}

public class DungeonAwardClass
{
    public string next;
    public string reward_type;
    public DungeonAwardContent tools;
}
public class DungeonAwardContent:List<DungeonAwardContent>
{
    public string amount;
    public string tool_id;
}
