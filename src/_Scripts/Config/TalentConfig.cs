/*
 * Loads talent.csv into a private table of TalentInfo keyed by a string id rather than an int.
 * Column 3 is split into two integers before construction. LoadConfig rebuilds the table and
 * Dispose nulls it. Despite its name, GetSoulInfoById looks talents up in this table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using LitJson;

public class TalentConfig : ConfigBase
{
	private Dictionary<string, TalentInfo> TalentInfoList;

	public TalentConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "talent.csv";
		ConfigUpdatePath = "/config/talent.csv";
	}

	public override void LoadConfig()
	{
		TalentInfoList = new Dictionary<string, TalentInfo>();
		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();
		if (TalentInfoList != null)
		{
			TalentInfoList.Clear();
		}
		TalentInfoList = null;
	}

	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Count > 6 requires seven columns, indexes 0 to 6.
		if (dataArray != null && dataArray.Count > 6)
		{
			int id = 0;
			int door = 0;
			// Column 3 is an "id,door" pair, so "5,2" gives id 5 and door 2. An empty cell leaves
			// both at 0. A non-empty cell must contain a comma, because strArray[1] is read
			// unchecked.
			if (!string.IsNullOrEmpty(dataArray[3].ToString()))
			{
				string[] strArray = dataArray[3].ToString().Split(',');
				id = UnityUtilty.ConvertData<int>(strArray[0]);
				door = UnityUtilty.ConvertData<int>(strArray[1]);
			}
			// Column 0 is kept as raw text and column 1 is read as a decimal. Columns 0, 3 and 6
			// go through ToString, so a null cell in any of them throws.
			TalentInfo temp_TalentInfo = new TalentInfo(dataArray[0].ToString(),
						UnityUtilty.ConvertData<decimal>(dataArray[1]),
						UnityUtilty.ConvertData<int>(dataArray[2]), 
						id,
						door,
						UnityUtilty.ConvertData<int>(dataArray[4]),
						UnityUtilty.ConvertData<int>(dataArray[5]),
						dataArray[6].ToString());
			// Keys use Dictionary's default string comparison, which is ordinal and
			// case-sensitive, so lookups must match the text exactly. A repeated key makes Add
			// throw.
			TalentInfoList.Add(temp_TalentInfo.TalentId, temp_TalentInfo);
		}
	}

	/// <summary>
	/// 获取天赋
	/// </summary>
	/// <param name="talentId"></param>
	/// <returns></returns>
	public TalentInfo GetSoulInfoById(string talentId)
	{
		// A null table returns null silently. A loaded table without the key logs an error and
		// returns null.
		if (TalentInfoList == null)
		{
			return null;
		}
		if(!TalentInfoList.ContainsKey(talentId))
		{
			Debug.LogError("not exist " + talentId);
			return null;
		}
		return TalentInfoList[talentId];
	}
}
