/*
 * Describes a dungeon stage as a monster list and an award list. Every monster stat, including hp,
 * attack and boss, is a string, so callers must parse it before doing any arithmetic.
 */
using System.Collections.Generic;

public class Fuben_Info
{
    public List<Zomb_fuben> _monsters;
    public List<Tool_fuben> _award;
}

public class Zomb_fuben
{
    public string id;
    public string grade;
    public string quality_id;
    public string hp;
    public string attack;
    public string miss;
    public string precision;
    public string speed;
    public string boss;
    public List<skill_fuben> skills;
}

public class skill_fuben
{
    public string id;
    public string grade;
}

public class Tool_fuben
{
    public string type;
    public string _value;
}
