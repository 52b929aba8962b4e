/*
 * Loads organism_attribute.csv into a private table of OrganismBaseAttributeInfo keyed by the
 * first column. Each row carries a text column and a comma-separated list of integers. LoadConfig
 * resets the table before base.LoadConfig, and Dispose clears it and nulls it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// 生物属性(战斗属性表)配置
/// </summary>
public class OrganismAttributeConfig : ConfigBase
{
	private Dictionary<int, OrganismBaseAttributeInfo> organismAttributeInfo;

	public OrganismAttributeConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "organism_attribute.csv";
		ConfigUpdatePath = "/config/organism_attribute.csv";
	}

	public override void LoadConfig()
	{
		organismAttributeInfo = new Dictionary<int, OrganismBaseAttributeInfo>();
		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();
		if (organismAttributeInfo != null)
		{
			organismAttributeInfo.Clear();
		}
		organismAttributeInfo = null;
	}

	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Count > 2 requires three columns. Shorter rows are skipped without a log.
		if (dataArray != null && dataArray.Count > 2)
		{
			BetterList<int> attributeList = null;
			// Column 2 is a comma-separated id list, so "3,7,12" becomes [3, 7, 12]. When the cell
			// is null or empty the info gets a null list, not an empty one, and users of the list
			// must allow for that.
			if (dataArray[2] != null && !string.IsNullOrEmpty(dataArray[2].ToString()))
			{
				attributeList = new BetterList<int>();
				string[] propertyArray = dataArray[2].ToString().Split(',');
				foreach (string temp in propertyArray)
				{
					attributeList.Add(UnityUtilty.ConvertData<int>(temp));
				}
			}


			var tempid = UnityUtilty.ConvertData<int>(dataArray[0]);
			// Column 1 is passed through ToString with no conversion, so a null cell there throws
			// here.
			OrganismBaseAttributeInfo attributeInfo = new OrganismBaseAttributeInfo(tempid,
				dataArray[1].ToString(),
				attributeList
				);

			organismAttributeInfo.Add(tempid, attributeInfo);
		}
	}

	public OrganismBaseAttributeInfo GetOrganismBaseAttributeInfoById(int orgAttributeId)
	{
		if (organismAttributeInfo == null || organismAttributeInfo.Count == 0)
		{
			return null;
		}
		// The indexer throws KeyNotFoundException for an id that is not in the file. Null comes
		// back only for an unloaded or empty table.
		return organismAttributeInfo[orgAttributeId];
	}
}
