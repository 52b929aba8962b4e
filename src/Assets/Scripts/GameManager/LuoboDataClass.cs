/*
 * Declares the data shapes for dungeon ("fuben") content: state enums, immutable records and plain
 * public-field classes. WorldFuBenInfo, OpenTool and FinishAward take every value through their
 * constructor and expose it through read-only properties. The remaining classes use public fields,
 * and several derive from NetExcepitonData; their field names must match the keys of the data
 * mapped into them. None of these types has behaviour beyond holding values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Three states with default values 0, 1 and 2, since no explicit values are given.
/// </summary>
public enum WorldFubenState
{
    WorldFubenState_Locked,
    WorldFubenState_Unlock,
    WorldFubenState_Dead
}

/// <summary>
/// -1 marks a stage that cannot be entered and 0 one entered with no stars; 1 to 3 equal the star
/// count, so a state casts directly to a star number.
/// </summary>
public enum StoneFuBenState
{
    STONEFUBENSTATE_DONOTENTER=-1,
    STONEFUBENSTATE_ENTER = 0,
    STONEFUBENSTATE_ONESTAR = 1,
    STONEFUBENSTATE_TWOSTAR = 2,
    STONEFUBENSTATE_THREESTAR = 3
}
public class FuBenDataClass
{
   
    /// <summary>
    /// The nested classes are reached through the outer type, as FuBenDataClass.FubenSimpleInfo and
    /// FuBenDataClass.FubenSimple.
    /// </summary>
    public class FubenSimpleInfo : NetExcepitonData
    {
        public List<FubenSimple> fubensimple;
    }
    public class FubenSimple
    {
        public int FuBenNum;
        public int Count;

        /// <summary>
        /// Declared as int, not bool, so mapped data must supply a number here.
        /// </summary>
        public int is_open;
    }
   
}
/// <summary>
/// All fields are private and set only in the constructor, and there are no setters, so the scalar
/// values cannot change after construction.
/// </summary>
public class WorldFuBenInfo
{
    private int Id;
    private String Name;
    private int Min_grade;
    private List<int> AwardIDlist;
    private List<OpenTool> Open_tool;
    private List<int> Monsters;
    private int Count;
    private List<int> Parent;
    private List<int> Child;
    private int Boss;
    private int Money;
    private int Scene;
    private int Cave_grid;
    private int Point;
    private int Transmit;


    public WorldFuBenInfo(int Id, String Name, int Min_grade, List<int> AwardIDlist, List<OpenTool> Open_tool, List<int> Monsters, int Count, List<int> Parent, List<int> Child, int Boss, int Money, int Scene, int Cave_grid, int Point, int Transmit)
    {
        this.Id = Id;
        this.Name = Name;
        this.Min_grade = Min_grade;
        // List arguments are stored by reference, and the getters return those same lists. Changes
        // made by the caller or a reader therefore show up in this object.
        this.AwardIDlist = AwardIDlist;
        this.Open_tool = Open_tool;
        this.Monsters = Monsters;
        this.Count = Count;
        this.Parent = Parent;
        this.Child = Child;
        this.Boss = Boss;
        this.Money = Money;
        this.Scene = Scene;
        this.Cave_grid = Cave_grid;
        this.Point = Point;
        this.Transmit = Transmit;
    }


    public int id
    {
        get { return Id; }
    }

    public string name
    {
        get { return Name; }
    }

    public int min_grade
    {
        get { return Min_grade; }
    }

    public List<int> awardIDlist
    {
        get { return AwardIDlist; }
    }

    public List<OpenTool> open_tool
    {
        get { return Open_tool; }
    }

    public List<int> monsters
    {
        get { return Monsters; }
    }

    public int count
    {
        get { return Count; }
    }

    public List<int> parent
    {
        get { return Parent; }
    }

    public List<int> child
    {
        get { return Child; }
    }

    public int boss
    {
        get { return Boss; }
    }

    public int money
    {
        get { return Money; }
    }

    public int scene
    {
        get { return Scene; }
    }

    public int cave_grid
    {
        get { return Cave_grid; }
    }

    public int point
    {
        get { return Point; }
    }

    public int transmit
    {
        get { return Transmit; }
    }

}


/// <summary>
/// Each fuben's open_tool list holds these id and amount pairs.
/// </summary>
public class OpenTool
{

    private int Id;
    private int Amount;

    public OpenTool(int id, int amount)
    {
        this.Id = id;
        this.Amount = amount;
    }

    public int id
    {
        get { return Id; }
        // The private setters have empty bodies, so assigning the property does nothing; only the
        // constructor sets Id and Amount.
        private set { }
    }

    public int amount
    {
        get { return Amount; }
        private set { }
    }

}

/// <summary>
/// Built only through its constructor, like WorldFuBenInfo; the tools list is kept by reference.
/// </summary>
public class FinishAward
{


    private int Id;
    private int Extent;
    private List<RewardToolInfo> Tools;
    private int Senceid;

    public FinishAward(int Id, int Extent, List<RewardToolInfo> Tools, int Senceid)
    {
        this.Id = Id;
        this.Extent = Extent;
        this.Tools = Tools;
        this.Senceid = Senceid;
    }

    public int id
    {
        get { return Id; }
    }

    public int extent
    {
        get { return Extent; }
    }

    public List<RewardToolInfo> tools
    {
        get { return Tools; }
    }

    public int senceid
    {
        get { return Senceid; }
    }

}

public class GetAwardState : NetExcepitonData
{
    public int integral;
    public int medal;
}


/// <summary>
/// Plain public fields, so any code holding an instance can change them; the star monster lists may
/// be null if never assigned.
/// </summary>
public class StoneFuBenInfo
{
    public int id;
    public int chaperID;
    public int img_id;
    public string name;
    public int Isboss;
    public List<int> OneStarMonsters;
    public List<int> TwoStarMonsters;
    public List<int> ThreeStarMonsters;
    public List<RewardToolInfo> dowmReward;
    public RewardToolInfo FirstReward;

}

public class StoreFuBenRewardInfo
{
    public int id;
    public int chaperid;
    public int starnum;
    public List<RewardToolInfo> Reward;
}
/// <summary>
/// caves holds one StoreFuBenSectionInfo per section, and each section's star value fits the 0 to 3
/// range of StoneFuBenState.
/// </summary>
public class StoreFuBenCaveInfo : NetExcepitonData
{
    public int h_star;
    public int count;
    public List<StoreFuBenSectionInfo> caves;
}
public class StoreFuBenSectionInfo
{   
    public int actived;
    public int star;
    public int Isfirst;
}

/// <summary>
/// rank entries use an int value, whereas FuBenfirstRank uses a string value, so the two types
/// cannot be swapped.
/// </summary>
public class FuBenFinifhRank : NetExcepitonData
{
    public List<FuBenRank> rank;
}
public class FuBenRank
{
    public String nickname;
    public int face;
    public int vip_etime;
    public int vip_grade;
    public int value;
    public int order; 
}
/// <summary>
/// Differs from FuBenFirstRank below only in letter case: this one is a single ranking row, while
/// FuBenFirstRank groups a stage with its top rows.
/// </summary>
public class FuBenfirstRank
{
    public String nickname;
    public int face;
    public int vip_etime;
    public int vip_grade;
    public string value;
    public int order;
}

public class FuBenFirstRankInfo : NetExcepitonData
{
    public List<FuBenFirstRank> rank;
}

/// <summary>
/// Pairs one stage (cave) with its list of top entries.
/// </summary>
public class FuBenFirstRank
{
    public GuanQia cave;
    public List<FuBenfirstRank> top;
}
public class GuanQia
{
    public string id;
    public string name;
    public int order;
}

/// <summary>
/// info is a List of Int32, the same type as int, holding plain integers.
/// </summary>
public class FuBenRewardInfo : NetExcepitonData
{
    public List<Int32> info;
    public int star_num;
}
