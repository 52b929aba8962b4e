/*
 * Represents one owned organism instance as the client knows it: ids, current stats kept as server
 * strings, garden state, skills and soul/talent data. Constructors fill it from a warehouse
 * record, a shop entry, a reward, another instance or a change record, and ChangeOrganismInfo
 * overwrites it in place when the server sends updated stats. Static gene-line data and attributes
 * are fetched from the game's organism manager by pId on first use and cached in baseInfo and
 * baseAttributeInfo. A pId change through Pid or ChangeOrganismBaseInfo refreshes only the caches
 * that were already loaded. Numeric views and the combat power formula parse the string stats on
 * demand.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrganismsInfo
{
	private int                         id;             //生物库唯一ID
	public int Id
	{
		get { return id; }
		set{ id = value; }
		
	}

	/// <summary>
	/// Constructors write pId directly and leave this false, so the first Pid assignment after
	/// construction only stores the value and never touches the caches.
	/// </summary>
	private bool isInitOrg = false;
	private int                         pId;            //生物基因系ID
	public int Pid
	{
		get { return pId; }
		set {
			if (!isInitOrg)
			{
				isInitOrg = true;
				pId = value;
			}
			else
			{
				// Only a real change of gene line reloads cached base data, so setting the same
				// value again does nothing.
				if (pId != value)
				{
					pId = value;
					ChangeOrganismBaseInfo(pId);
				}
			}
		}
	}
	
	private OrganismsBaseInfo           baseInfo;
	private OrganismBaseAttributeInfo   baseAttributeInfo;
	/// <summary>
	/// Holds the last result of GetOrgSkillInfoList, which replaces it on every call instead of
	/// reusing it.
	/// </summary>
	private List<SkillInfo>             OrgSkillInfo;
	private List<int>                   skillIdList;               //生物技能列表

	public int SellPrice;

	public string Speed;                          //生物速度
	public string Attack;                         //生物攻击力
	public string Power;                          //战斗力
	public string Miss;                           //生物闪避
	public string Hp;                             //生物生命当前值
	public string HpMax;							//生物生命最大值

	public string Precision;                    //生物精准
	public string Experience;                   //生物经验
	public string MaxExperience;                //生物经验最大值
	public string MinExperience;                //生物经验最小值

	public int GardenID;                          //生物花圃ID
	public int Pullulation;                       //生物繁殖力比率

	public string CompAttack;                     //生物攻击补充属性
	public string CompHp;                         //生物生命补充属性
	public string CompMiss;                       //生物闪避补充属性
	public string CompPrecision;                  //生物精准补充属性
	public string CompSpeed;                      //生物速度补充属性
	public string OwnerName;                      //生物主人名称
	public int OwnerId;                           //生物主人ID
	public int StateInGarden;                     //生物花园状态
	public int NextStateInGarden;                 //生物下一状态花园状态
	public int StateTimeInGarden;                 //生物花园状态保持时间
	public Vector2 GardenPosition;                //生物花园坐标

	public int IsCanSteal;                        //生物是否可以被洗取
	public int QualityId = 1;	            //生物品阶ID
	public int Grade = 1;		            //生物等级

	public SoulTalentInfo SoulTalent;           //生物序位与天赋
	public int Soul;                          //生物序位

	public OrganismsInfo()
	{

	}

    /// <summary>
    /// 服务端返回的仓库生物信息转换
    /// </summary>
    /// <param name="orgInfo"></param>
	public OrganismsInfo(WareHouseOrg orgInfo)
	{
		// Ids, grade, quality, garden id and pullulation are converted with ConvertData, while the
		// stat and experience strings are copied unchanged.
		id = orgInfo.orgInfo.id.ConvertData<int>();
		pId = orgInfo.orgInfo.pid.ConvertData<int>();
		Grade = orgInfo.orgInfo.grade.ConvertData<int>();
		Attack = orgInfo.orgInfo.attack;
		Miss = orgInfo.orgInfo.miss;
		Speed = orgInfo.orgInfo.speed;
		Hp = orgInfo.orgInfo.hp;
		HpMax = orgInfo.orgInfo.hpMax;
		Experience = orgInfo.orgInfo.experience;
		MaxExperience = orgInfo.orgInfo.maxExperience;
		MinExperience = orgInfo.orgInfo.minExperience;
		Precision = orgInfo.orgInfo.precision;
		QualityId = orgInfo.orgInfo.qualityId.ConvertData<int>();
		GardenID = UnityUtilty.ConvertData<int>(orgInfo.orgInfo.gradenId);
		Pullulation = UnityUtilty.ConvertData<int>(orgInfo.orgInfo.pullulation);
		CompSpeed = orgInfo.orgInfo.compSpeed;
		CompHp = orgInfo.orgInfo.compHp;
		CompAttack = orgInfo.orgInfo.compAttack;
		CompPrecision = orgInfo.orgInfo.compPrecision;
		CompMiss = orgInfo.orgInfo.compMiss;
		Power = orgInfo.orgInfo.fightPower;
		// skillInfo is a comma-separated id string: "4001,4002" gives [4001, 4002] and an empty
		// string gives an empty list, while a null string leaves SkillIdList null.
		if (orgInfo.skillInfo != null)
		{
			List<int> skillIdList = new List<int>();
			if (!string.IsNullOrEmpty(orgInfo.skillInfo))
			{
				string[] skillStrings = orgInfo.skillInfo.Split(',');
				for (int i = 0; i < skillStrings.Length; ++i)
				{
					skillIdList.Add(skillStrings[i].ConvertData<int>());
				}
			}
			SkillIdList = skillIdList;
		}
		
		if (orgInfo.soulTalentInfo != null)
		{
			// Soul is stored both on the instance and inside the new SoulTalentInfo, which is
			// where GetSoulLevel reads it.
			SoulTalentInfo sInfo = new SoulTalentInfo();
			sInfo.soul = orgInfo.soulTalentInfo.soul.ConvertData<int>();
			Soul = sInfo.soul;
			sInfo.soul_attack = orgInfo.soulTalentInfo.soulAttack;
			sInfo.soul_hp = orgInfo.soulTalentInfo.soulHp;
			sInfo.soul_precision = orgInfo.soulTalentInfo.soulPrecision;
			sInfo.soul_speed = orgInfo.soulTalentInfo.soulSpeed;
			sInfo.soul_miss = orgInfo.soulTalentInfo.soulMiss;

			sInfo.tal_hp = orgInfo.soulTalentInfo.talentHp;
			sInfo.tal_miss = orgInfo.soulTalentInfo.talentMiss;
			sInfo.tal_attack = orgInfo.soulTalentInfo.talentAttack;
			sInfo.tal_precision = orgInfo.soulTalentInfo.talentPrecision;
			sInfo.tal_speed = orgInfo.soulTalentInfo.talentSpeed;
			// Each talent entry keeps its string id and gets its level converted to int; a null
			// list leaves the talent levels as the new SoulTalentInfo created them.
			if (orgInfo.soulTalentInfo.talentLevels != null)
			{
				for (int i = 0; i < orgInfo.soulTalentInfo.talentLevels.Count; ++i)
				{
					SoulTalentInfo.TalentLevel tl = new SoulTalentInfo.TalentLevel();
					tl.id = orgInfo.soulTalentInfo.talentLevels[i].id;
					tl.level = orgInfo.soulTalentInfo.talentLevels[i].level.ConvertData<int>();
					sInfo.talentLevels.Add(tl);
				}	
			}			
			SoulTalent = sInfo;
		}
	}
	/// <summary>
	/// A shop organism has no progress yet, so experience is blank, power is "0", quality and grade
	/// start at 1, soul at 0, and nine unraised talents are created.
	/// </summary>
	public OrganismsInfo(ShopOrgainismBaseInfo shopOrgInfo,int pId)
	{
		id = shopOrgInfo.OrgId;
		this.pId = pId;
		Miss = shopOrgInfo.Miss;
		Precision = shopOrgInfo.Precision;
		Pullulation = shopOrgInfo.Pullulation;
		Hp = shopOrgInfo.Hp;
		HpMax = shopOrgInfo.HpMax;
		Speed = shopOrgInfo.Speed;
		Attack = shopOrgInfo.Attack;
		MaxExperience = string.Empty;
		MinExperience = string.Empty;
		Experience = string.Empty;
		Power = "0";
		QualityId = 1;
		Soul = 0;
		Grade = 1;
		SetUnraisedTalent();
	}
	public OrganismsInfo(int pid)
	{
		pId = pid;
	}
	public OrganismsInfo(RewardOrginfo org)
	{
		id = org.id;
		pId = org.oid;
		Hp = org.hp;
		HpMax = org.hp_max;
		Grade = org.grade;
		MaxExperience = org.exp_max;
		MinExperience = org.exp_min;
		Miss = org.miss;
		Precision = org.precision;
		QualityId = org.qualityId;
		Speed = org.speed;
		Attack = org.attack;
		Power = org.fighting;
		QualityId = org.qualityId;
		Experience = org.exp;
		SetUnraisedTalent();
	}
	/// <summary>
	/// Builds a new SoulTalentInfo with nine talent entries, talent_1 through talent_9, whose
	/// levels are left at their default.
	/// </summary>
	void SetUnraisedTalent()
	{
		SoulTalent = new SoulTalentInfo();
		for (int i = 1; i <= 9; ++i)
		{
			SoulTalentInfo.TalentLevel tl = new SoulTalentInfo.TalentLevel();
			tl.id = "talent_" + i;
			SoulTalent.talentLevels.Add(tl);
		}
	}
	/// <summary>
	/// Assigning through SkillIdList copies the ids into this instance's own list, and SoulTalent
	/// is rebuilt through its copy constructor rather than shared; the base caches are not copied
	/// and load again on demand.
	/// </summary>
	public OrganismsInfo(OrganismsInfo org)
	{
		id = org.id;
		pId = org.pId;
		Hp = org.Hp;
		HpMax = org.HpMax;
		Grade = org.Grade;
		IsCanSteal = org.IsCanSteal;
		Miss = org.Miss;
		Precision = org.Precision;
		QualityId = org.QualityId;
		Speed = org.Speed;
		Attack = org.Attack;
		CompAttack = org.CompAttack;
		CompHp = org.CompHp;
		SellPrice = org.SellPrice;
		CompMiss = org.CompMiss;
		CompPrecision = org.CompPrecision;
		CompSpeed = org.CompSpeed;
		Power = org.Power;
		QualityId = org.QualityId;
		Experience = org.Experience;
		MaxExperience = org.MaxExperience;
		MinExperience = org.MinExperience;
		GardenID = org.GardenID;
		GardenPosition = org.GardenPosition;
		OwnerId = org.OwnerId;
		OwnerName = org.OwnerName;
		Pullulation = org.Pullulation; 
		Soul = org.Soul;
		StateInGarden = org.StateInGarden;
		StateTimeInGarden = org.StateTimeInGarden;
		SkillIdList = org.SkillIdList;
		if (org.SoulTalent != null)
		{
			SoulTalent = new SoulTalentInfo(org.SoulTalent);
		}
	}



	public OrganismsInfo(int id, int pId)
	{
		this.id = id;
		this.pId = pId;
	}

	/// <summary>
	/// A new instance has no SoulTalent yet, so ChangeOrganismInfo sets only Soul here and ignores
	/// soul_obj and tal_add.
	/// </summary>
	public OrganismsInfo(ChangeOrganismInfo changeOrgInfo)
	{
		ChangeOrganismInfo(changeOrgInfo);
	}

	/// <summary>
	/// Overwrites stats, experience, grade, price and skills from a server change record. The gene
	/// line is switched before id is assigned, and the SoulTalent updates run only when this
	/// instance already holds one. A record whose skills is null sets SkillIdList to null.
	/// </summary>
	public void ChangeOrganismInfo(ChangeOrganismInfo changeOrgInfo)
	{
		Attack = changeOrgInfo.attack;
		Miss = changeOrgInfo.miss;
		Speed = changeOrgInfo.speed;
		ChangeOrganismBaseInfo(changeOrgInfo.pid);
		id = changeOrgInfo.id;
		HpMax = changeOrgInfo.hp_max;
		Hp = changeOrgInfo.hp;
		Precision = changeOrgInfo.precision;
		Pullulation = changeOrgInfo.pullulation;
		QualityId = changeOrgInfo.quality_id;
		Power = changeOrgInfo.fighting;
		Experience = changeOrgInfo.exp;
		MaxExperience = changeOrgInfo.exp_max;
		MinExperience = changeOrgInfo.exp_min;
		Grade = changeOrgInfo.grade;
		CompAttack = changeOrgInfo.compAttack;
		CompHp = changeOrgInfo.compHp;
		CompMiss = changeOrgInfo.compMiss;
		CompPrecision = changeOrgInfo.compPrecision;
		CompSpeed = changeOrgInfo.compSpeed;
		Soul = changeOrgInfo.soul;
		if (SoulTalent != null)
		{
			SoulTalent.soul = changeOrgInfo.soul;
		}
		SellPrice = changeOrgInfo.sell_price;
		if (SoulTalent != null)
		{
			SoulTalent.ChangeSoulTalentInfo(changeOrgInfo.soul_obj, changeOrgInfo.tal_add);
		}

		SkillIdList = changeOrgInfo.skills;
	}

	/// <summary>
	/// Sets pId and reloads baseInfo only if it was already cached. It then reloads
	/// baseAttributeInfo from the new base's AttributeId only if both caches were loaded; caches
	/// never loaded stay null and load on first use.
	/// </summary>
	public void ChangeOrganismBaseInfo(int pId)
	{
		this.pId = pId;
		if (baseInfo != null)
		{
			baseInfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(pId);
		}
		if (baseInfo != null && baseAttributeInfo != null)
		{
			baseAttributeInfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseAttributeById(baseInfo.AttributeId);
		}
	}

	public OrganismsBaseInfo GetOrganismBaseInfo()
	{
		if (baseInfo == null)
		{
			baseInfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(pId);
		}
		return baseInfo;
	}

	/// <summary>
	/// Base info is loaded first because the attribute record is looked up by its AttributeId.
	/// </summary>
	public OrganismBaseAttributeInfo GetOrganismBaseAttributeInfo()
	{
		if (baseInfo == null)
		{
			baseInfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(pId);
		}
		if (baseAttributeInfo == null)
		{
			baseAttributeInfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseAttributeById(baseInfo.AttributeId);
		}
		return baseAttributeInfo;
	}

	/// <summary>
	/// Queries the organism manager on every call; with no skill ids it returns a new empty list.
	/// </summary>
	public List<SkillInfo> GetOrgSkillInfoList() 
	{
		if (SkillIdList != null)
		{
			OrgSkillInfo = GameManager.GetInstance().OrganismManager.GetSkillListByIds(SkillIdList);
			return OrgSkillInfo;
		}
		else
		{
			List<SkillInfo> result = new List<SkillInfo>();
			return result;
		}
	}

	/// <summary>
	/// The setter copies ids into an internal list instead of keeping the caller's list, so later
	/// changes to the source do not reach this instance. A null value clears and then drops the
	/// list, so the getter returns null.
	/// </summary>
	public List<int> SkillIdList
	{
		get { return skillIdList; }
		set {
			if (skillIdList == null) 
			skillIdList = new List<int>();

			skillIdList.Clear();
			if (value != null)
			{
				foreach (var id in value)
				{
					skillIdList.Add(id);
				}
			}
			else
			{
				skillIdList = null;
			}
		}
	}

	/// <summary>
	/// These views parse the string stats on every read; HPValue's setter writes back the decimal's
	/// ToString text.
	/// </summary>
	public decimal MissValue
	{
		get { return Miss.ConvertData<decimal>(); }
	}

	public decimal HPValue
	{
		get { return Hp.ConvertData<decimal>(); }
		set { Hp = value.ToString(); }
	}

	public decimal HpMaxValue
	{
		get { return HpMax.ConvertData<decimal>(); }
	}

	//得到生物的序位
	public int GetSoulLevel()
    {
        if (SoulTalent != null)
        {
            return SoulTalent.soul;
        }
        return -1;
    }

	private string GetSpeciesName()
	{
		// The language key is built from the species id, so SpeciesId 3 reads "@speciesName3".
		return GameManager.GetInstance().LanguageManager.GetLanguageByName("@speciesName" + GetOrganismBaseInfo().SpeciesId);
	}

	/// <summary>
	/// 战斗力 = 攻击力/12 + 生命上限/48 + 精准/16 + 闪避/16 + 技能
	/// </summary>
	public decimal CalculationPower()
	{
		// Worked example: Attack "24", HpMax "96", Precision "32", Miss "16" and no skills give 2
		// + 2 + 2 + 1 = 7. decimal.Round with zero places uses banker's rounding, so 7.5 becomes 8
		// and 6.5 becomes 6.
		return decimal.Round(Attack.ConvertData<decimal>() / 12 + HpMax.ConvertData<decimal>() / 48 + Precision.ConvertData<decimal>() / 16 +
								Miss.ConvertData<decimal>() / 16 + skills(), 0);
	}

	/// <summary>
	///  生物技能 = 每个技能 (等级^2.3)x2 之和
	/// </summary>
	/// <returns>The skills.</returns>
	private decimal skills()
	{
		// A null skill list contributes 0. Each skill adds grade^2.3 x 2 computed in float: grade
		// 1 adds 2 and grade 2 adds about 9.85, so those two together add about 11.85 before the
		// cast to decimal.
		List<SkillInfo> skillList = GetOrgSkillInfoList();
		if (skillList == null) return 0;

		float skillValue = 0;
		for (int i = 0; i < skillList.Count; ++i)
		{
			skillValue += Mathf.Pow(skillList[i].grade.ConvertData<int>(),2.3f) * 2;
		}
		return (decimal)skillValue;
	}


    /// <summary>
    /// 判断其他实例是否跟当前对象一致
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
	public bool equil(OrganismsInfo info) {
        // Two instances match when they share id and garden state; pId, stats and all other fields
        // are ignored, and a null argument throws.
        return id == info.id && StateInGarden == info.StateInGarden;
    }
}
