/*
 * Loads organism_skills.csv into a private table of SkillInfo keyed by the skill id in column 0.
 * Each row fills a SkillInfo field by field rather than through a constructor. Callers can look up
 * one skill or take the whole live table. LoadConfig rebuilds the table and Dispose nulls it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 生物技能表
/// </summary>
public class OrganismSkillConfig : ConfigBase
{
	private Dictionary<int, SkillInfo> skillInfo;

	public OrganismSkillConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "organism_skills.csv";
		ConfigUpdatePath = "/config/organism_skills.csv";
	}

	public override void LoadConfig()
	{
		skillInfo = new Dictionary<int, SkillInfo>();
		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();
		if (skillInfo != null)
		{
			skillInfo.Clear();
		}
		skillInfo = null;
	}

	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Count > 13 requires 14 columns, indexes 0 to 13.
		if (dataArray != null && dataArray.Count > 13)
		{
			SkillInfo bulletInfo = new SkillInfo();
			// Every cell is passed through ToString before conversion, so a null cell throws.
			// Columns 1, 3 and 10 are stored as text, and the rest are converted to int.
			bulletInfo.id = UnityUtilty.ConvertData<int>(dataArray[0].ToString());
			bulletInfo.name = dataArray[1].ToString();
			bulletInfo.touch_off = UnityUtilty.ConvertData<int>(dataArray[2].ToString());
			bulletInfo.group = dataArray[3].ToString();
			bulletInfo.typeId = UnityUtilty.ConvertData<int>(dataArray[4].ToString());

			bulletInfo.grade = UnityUtilty.ConvertData<int>(dataArray[5].ToString());
			bulletInfo.next_grade_id = UnityUtilty.ConvertData<int>(dataArray[6].ToString());
			bulletInfo.learn_grade = UnityUtilty.ConvertData<int>(dataArray[7].ToString());
			bulletInfo.learn_tool = UnityUtilty.ConvertData<int>(dataArray[8].ToString());
			bulletInfo.learn_probability = UnityUtilty.ConvertData<int>(dataArray[9].ToString());
			bulletInfo.describe = dataArray[10].ToString();
			bulletInfo.organism_attr = UnityUtilty.ConvertData<int>(dataArray[11].ToString());
			bulletInfo.pic_id = UnityUtilty.ConvertData<int>(dataArray[12].ToString());
			bulletInfo.attack_num = UnityUtilty.ConvertData<int>(dataArray[13].ToString());
			// The key is the id parsed from column 0, so a repeated skill id makes Add throw.
			skillInfo.Add(bulletInfo.id,bulletInfo);
		}
	}

	/// <summary>
	/// 获取技能信息
	/// </summary>
	/// <param name="skillId"></param>
	/// <returns></returns>
	public SkillInfo GetSkillInfoById(int skillId)
	{
		// Only a null table returns null. An id that is absent, including any id when the file had
		// no rows, throws KeyNotFoundException at the indexer.
		if (skillInfo == null)
		{
			return null;
		}
		return skillInfo[skillId];
	}

	/// <summary>
	/// Returns the live dictionary, not a copy. It is null before LoadConfig and after Dispose.
	/// </summary>
	public Dictionary<int,SkillInfo> GetAllSkillInfor()
	{
		return skillInfo;
	}
}
