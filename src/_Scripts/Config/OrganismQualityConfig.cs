/*
 * Loads organism_qualitys.csv into a private table of OrganismQualityInfo keyed by the first
 * column. Each entry holds one raw text column and two integer columns. LoadConfig rebuilds the
 * table and Dispose nulls it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// 生物品质表(星级  +突破等级)
/// </summary>
public class OrganismQualityConfig : ConfigBase
{
	private Dictionary<int, OrganismQualityInfo> qualityInfo;

	public OrganismQualityConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "organism_qualitys.csv";
		ConfigUpdatePath = "/config/organism_qualitys.csv";
	}

	public override void LoadConfig()
	{
		qualityInfo = new Dictionary<int, OrganismQualityInfo>();
		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();
		if (qualityInfo != null)
		{
			qualityInfo.Clear();
		}
		qualityInfo = null;
	}

	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Count > 3 requires four columns.
		if (dataArray != null && dataArray.Count > 3)
		{
			var tempid = UnityUtilty.ConvertData<int>(dataArray[0]);
			// Column 1 is kept as raw text through ToString, so a null cell there throws. Columns
			// 2 and 3 become ints.
			OrganismQualityInfo tempQualityInfo = new OrganismQualityInfo(tempid,
						dataArray[1].ToString(),
						UnityUtilty.ConvertData<int>(dataArray[2]),
						UnityUtilty.ConvertData<int>(dataArray[3]));

			qualityInfo.Add(tempid, tempQualityInfo);
		}
	}

	public OrganismQualityInfo GetQualityInfoById(int qualityId)
	{
		// Any of the three checks gives null, so this lookup never throws for an unknown id.
		if (qualityInfo == null || qualityInfo.Count == 0 || !qualityInfo.ContainsKey(qualityId))
		{
			return null;
		}
		return qualityInfo[qualityId];
	}
}
