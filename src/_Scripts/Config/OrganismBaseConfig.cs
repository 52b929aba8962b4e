/*
 * Loads organisms.csv, a 22-column table, into OrganismsBaseInfo records keyed by the first
 * column. Most columns are converted to int or string in place. Column 19 is split into a list of
 * skill ids before construction. Besides the safe per-id lookup, the whole live table is handed
 * out, so callers see the same dictionary that loading and Dispose change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// 生物基础资料表
/// </summary>
public class OrganismBaseConfig : ConfigBase
{
	private Dictionary<int, OrganismsBaseInfo> organismBaseInfo;

	public OrganismBaseConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "organisms.csv";
		ConfigUpdatePath = "/config/organisms.csv";
	}

	public override void LoadConfig()
	{
		organismBaseInfo = new Dictionary<int, OrganismsBaseInfo>();
		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();
		if (organismBaseInfo != null)
		{
			organismBaseInfo.Clear();
		}
		organismBaseInfo = null;
	}

	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Count > 21 means 22 columns, indexes 0 to 21. Adding a column means raising this bound
		// as well as extending the constructor call below.
		if (dataArray != null && dataArray.Count > 21)
		{
			BetterList<int> skillList = null;
			// Column 19 holds comma-separated skill ids, so "101,102" gives [101, 102]. An empty
			// cell leaves skillList null rather than empty.
			if (dataArray[19] != null && !string.IsNullOrEmpty(dataArray[19].ToString()))
			{
				skillList = new BetterList<int>();
				string[] strArray = dataArray[19].ToString().Split(',');
				foreach (string temp in strArray)
				{
					skillList.Add(UnityUtilty.ConvertData<int>(temp));
				}
			}

			var toolid = UnityUtilty.ConvertData<int>(dataArray[0]);

			// Arguments follow the column order one for one, with skillList standing in for column
			// 19. Columns 1, 9, 10 and 11 stay as strings, and the rest are ints.
			OrganismsBaseInfo tempBaseInfo = new OrganismsBaseInfo(toolid,
													UnityUtilty.ConvertData<string>(dataArray[1]),
													UnityUtilty.ConvertData<int>(dataArray[2]),
													UnityUtilty.ConvertData<int>(dataArray[3]),
													UnityUtilty.ConvertData<int>(dataArray[4]),
													UnityUtilty.ConvertData<int>(dataArray[5]),
													UnityUtilty.ConvertData<int>(dataArray[6]),
													UnityUtilty.ConvertData<int>(dataArray[7]),
													UnityUtilty.ConvertData<int>(dataArray[8]),
													UnityUtilty.ConvertData<string>(dataArray[9]),
													UnityUtilty.ConvertData<string>(dataArray[10]),
													UnityUtilty.ConvertData<string>(dataArray[11]),
													UnityUtilty.ConvertData<int>(dataArray[12]),
													UnityUtilty.ConvertData<int>(dataArray[13]),
													UnityUtilty.ConvertData<int>(dataArray[14]),
													UnityUtilty.ConvertData<int>(dataArray[15]),
													UnityUtilty.ConvertData<int>(dataArray[16]),
													UnityUtilty.ConvertData<int>(dataArray[17]),
													UnityUtilty.ConvertData<int>(dataArray[18]),
													skillList,
													UnityUtilty.ConvertData<int>(dataArray[20]),
													UnityUtilty.ConvertData<int>(dataArray[21]));
			// A repeated organism id makes Add throw, so ids must be unique in the file.
			organismBaseInfo.Add(toolid, tempBaseInfo);
		}
	}


	/// <summary>
	/// orgId=生物Id
	/// </summary>
	/// <param name="orgId"></param>
	/// <returns></returns>
	public OrganismsBaseInfo GetOrganismBaseInfoById(int orgId)
	{
		// Checks ContainsKey first, so an unknown id yields null instead of an exception.
		if (organismBaseInfo == null || !organismBaseInfo.ContainsKey(orgId))
		{
			return null;
		}
		return organismBaseInfo[orgId];
	}

	/// <summary>
	/// Returns the dictionary itself, not a copy. It is null before LoadConfig and after Dispose,
	/// and changes made by a caller affect later lookups.
	/// </summary>
	public Dictionary<int, OrganismsBaseInfo> GetAllOrganismBaseInfo()
	{
		return organismBaseInfo;
	}
}
