/*
 * Holds one soul grade's stat bonuses and the talents it requires. The constructor copies
 * requireTalents into a new list, so later changes to the caller's list do not affect it, and a
 * null list throws at the foreach.
 */
using System.Collections.Generic;
/**
 * 英魂信息类
 */
public class SoulInfo
{
  
    public int SoulGrade; //英魂资质档次
    public List<string> RequireTalentList; //需要的天赋列表,英魂只有意外和健康两种
    public int SoulHp;
    public int SoulAttack;
    public int SoulPrecision;
    public int SoulMiss;
    public int SoulSpeed;
    public int SoulExtraInjure;
    public int SoulMissInjure;
 
    public SoulInfo(int soulGrade, List<string> requireTalents, int soulHp, int soulAttack, int soulPrecision,
                   int soulMiss, int soulSpeed, int soulExtraInjure, int soulMissInjure)
    {
        SoulGrade = soulGrade;
        RequireTalentList = new List<string>();
        foreach (var talent in requireTalents)
        {
            RequireTalentList.Add(talent);
        }

        SoulHp = soulHp;
        SoulMiss = soulMiss;
        SoulAttack = soulAttack;
        SoulPrecision = soulPrecision;
        SoulExtraInjure = soulExtraInjure;
        SoulMissInjure = soulMissInjure;
        SoulSpeed = soulSpeed;
    }

}
