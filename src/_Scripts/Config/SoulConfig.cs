/*
 * Loads soul.csv into a private table of SoulInfo keyed by a number taken from the first column
 * once any "soul_" text is removed. Column 1 is a comma-separated list of strings. Column 2 is a
 * JSON object that LitJson maps onto the nested SoulEffect class, whose seven integers are passed
 * to the SoulInfo constructor. LoadConfig rebuilds the table before base.LoadConfig.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using LitJson;

public class SoulConfig : ConfigBase
{
	private Dictionary<int, SoulInfo> SoulInfoList;

	public SoulConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "soul.csv";
		ConfigUpdatePath = "/config/soul.csv";
	}

	public override void LoadConfig()
	{
		SoulInfoList = new Dictionary<int, SoulInfo>();
		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();
		SoulInfoList.Clear();
		SoulInfoList = null;
	}

	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);

		// Count > 2 requires three columns.
		if (dataArray != null && dataArray.Count > 2)
		{
			int id = 0;
			List<string> door = null;
			// For example, "soul_12" becomes "12" and then 12. A null cell leaves the id at 0.
			if (dataArray[0] != null)
			{
				string str = dataArray[0].ToString();
				if (!string.IsNullOrEmpty(str))
				{
					// Replace removes every "soul_" in the text, not just a leading one.
					str = str.Replace("soul_", string.Empty);
				}
				id = UnityUtilty.ConvertData<int>(str);
			}
			// "a,b" gives the list ["a", "b"]. An empty cell leaves door null rather than an empty
			// list.
			if (dataArray[1] != null && !string.IsNullOrEmpty(dataArray[1].ToString()))
			{
				door = new List<string>();
				string[] strArray = dataArray[1].ToString().Split(',');
				foreach (string temp in strArray)
				{
					door.Add(UnityUtilty.ConvertData<string>(temp));
				}
			}

			// A default SoulEffect has every field at 0, so an empty effect cell gives a soul
			// whose seven values are all 0.
			SoulEffect temp_effect = new SoulEffect();
			if (dataArray[2] != null&&!string.IsNullOrEmpty(dataArray[2].ToString())) {
				// JsonMapper maps JSON keys onto SoulEffect's public fields by name. For example,
				// {"hp":10,"attack":5} sets hp and attack and leaves the other five at 0.
				temp_effect = JsonMapper.ToObject<SoulEffect> (dataArray [2].ToString());
			}

			SoulInfo tempBaseInfo = new SoulInfo(id,
													door,
													temp_effect.hp,
													temp_effect.attack,
													temp_effect.precision,
													temp_effect.miss,
													temp_effect.speed,
													temp_effect.extra_injure,
													temp_effect.miss_injure);

			// A repeated soul id makes Add throw.
			SoulInfoList.Add(id, tempBaseInfo);
		}
	}

	/// <summary>
	/// 获取魂
	/// </summary>
	/// <param name="soulId"></param>
	/// <returns></returns>
	public SoulInfo GetSoulInfoById(int soulId)
	{
		// An unknown id throws KeyNotFoundException at the indexer. Null comes only from an
		// unloaded table.
		if (SoulInfoList == null)
		{
			return null;
		}
		return SoulInfoList[soulId];
	}

	/// <summary>
	/// Field names must match the JSON keys in column 2 exactly, because LitJson binds by name.
	/// </summary>
	protected class SoulEffect{
		public int hp;
		public int attack;
		public int precision;
		public int miss;
		public int speed;
		public int extra_injure;
		public int miss_injure;
	}
}
