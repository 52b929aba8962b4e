/*
 * Reads monsters.csv into a private table of MonsterBaseInfo keyed by the first column. Columns 1
 * to 3 are converted to int and columns 4 to 9 to decimal, in the order the MonsterBaseInfo
 * constructor takes them. LoadConfig resets the table before base.LoadConfig, and Dispose clears
 * it and nulls it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// 怪物信息表配置
/// </summary>
public class MonsterConfig : ConfigBase
{
	private Dictionary<int, MonsterBaseInfo> monsterBaseInfo;

	public MonsterConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "monsters.csv";
		ConfigUpdatePath = "/config/monsters.csv";
	}

	public override void LoadConfig()
	{
		monsterBaseInfo = new Dictionary<int, MonsterBaseInfo>();
		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();
		if (monsterBaseInfo != null)
		{
			monsterBaseInfo.Clear();
		}
		monsterBaseInfo = null;
	}

	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Count > 9 means ten columns, indexes 0 to 9. Rows with fewer are dropped silently.
		if (dataArray != null && dataArray.Count > 9)
		{
			var tempid = UnityUtilty.ConvertData<int>(dataArray[0]);
			MonsterBaseInfo monsterInfo = new MonsterBaseInfo(tempid,
						UnityUtilty.ConvertData<int>(dataArray[1]),
						UnityUtilty.ConvertData<int>(dataArray[2]),
						UnityUtilty.ConvertData<int>(dataArray[3]),
						UnityUtilty.ConvertData<decimal>(dataArray[4]),
						UnityUtilty.ConvertData<decimal>(dataArray[5]),
						UnityUtilty.ConvertData<decimal>(dataArray[6]),
						UnityUtilty.ConvertData<decimal>(dataArray[7]),
						UnityUtilty.ConvertData<decimal>(dataArray[8]),
						UnityUtilty.ConvertData<decimal>(dataArray[9]));

			// There is no duplicate check, so a monster id repeated in the file makes Add throw.
			monsterBaseInfo.Add(tempid, monsterInfo);
		}
	}

	/// <summary>
	/// monstertId=怪物id
	/// </summary>
	/// <param name="monsterId"></param>
	/// <returns></returns>
	public MonsterBaseInfo GetMonsterInfoById(int monsterId)
	{
		// Returns null only when the table is unloaded or empty. Otherwise the indexer is used
		// directly, so an id missing from the file throws KeyNotFoundException rather than
		// returning null.
		if (monsterBaseInfo == null || monsterBaseInfo.Count == 0)
		{
			return null;
		}
		return monsterBaseInfo[monsterId];
	}
}
