/*
 * Data shapes for sign-in state: flags and a consecutive-sign count, plus two award lists whose
 * entries each carry an ID, count and type.
 */
using UnityEngine;
using System.Collections.Generic;


public class PVZ_signNewClass:NetExcepitonData
{
    public int HasSigned;
    public int IsTodaySign;
    public int HasSignAwards;
    public int LianXuSignCount;
    public List<PVZ_signAwardNewClass> SignAwards;
    public List<PVZ_signAwardNewClass> LianXuSignAwards;
}

public class PVZ_signAwardNewClass
{
    public int AwardID;
    public int AwardCount;
    public int AwardType;
}
