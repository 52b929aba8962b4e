/*
 * Loads copy_stone_cave.csv into a table of StoneFuBenInfo keyed by column 0. Each entry carries
 * three per-star monster id lists, a list of rewards and a single first reward. The table is
 * created lazily by the first usable row, so it stays null if no row qualifies. LoadConfig does
 * not reset it, so only Dispose empties it. Both accessors log an error and return null while the
 * table is null.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using System.Text;

public class StoneFuBenConfig : ConfigBase{
	private Dictionary<int,StoneFuBenInfo> storefubenDict = null;

	public StoneFuBenConfig()
		: base()
	{
	}

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "copy_stone_cave.csv";
		ConfigUpdatePath = "/config/copy_stone_cave.csv";
	}

	public override void LoadConfig()
	{
		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();
		if(storefubenDict != null)
		{
			storefubenDict.Clear();
		}
		storefubenDict = null;
	}
	
	
	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Count > 9 requires ten columns, indexes 0 to 9.
		if (dataArray != null && dataArray.Count > 9)
		{
			// Created here, on the first parsed row, not in LoadConfig. The table therefore exists
			// only after at least one row with ten or more columns.
			if(storefubenDict == null)
			{
				storefubenDict = new Dictionary<int, StoneFuBenInfo>();
			}
			StoneFuBenInfo worldfubenInfo = new StoneFuBenInfo();
			worldfubenInfo.id = UnityUtilty.ConvertData<int>(dataArray[0]);
			worldfubenInfo.chaperID =UnityUtilty.ConvertData<int>(dataArray[1]); ;
			worldfubenInfo.img_id = UnityUtilty.ConvertData<int>(dataArray[2]);
			worldfubenInfo.name = UnityUtilty.ConvertData<string>(dataArray[3]);
			worldfubenInfo.Isboss = UnityUtilty.ConvertData<int>(dataArray[4]);
			// Columns 5, 6 and 7 are comma-separated monster id lists for one, two and three
			// stars. For example, "201,202" gives [201, 202]. An empty cell gives an empty list,
			// never null.
			List<int> m_oneStarMonsters = new List<int>();
			if(dataArray[5] != null && !string.IsNullOrEmpty(dataArray[5].ToString()))
			{
				string[] strArray = dataArray[5].ToString().Split(new char[]{','});		
				foreach(string temp in strArray)
				{
					m_oneStarMonsters.Add(UnityUtilty.ConvertData<int>(temp));
				}
			}
			worldfubenInfo.OneStarMonsters = m_oneStarMonsters;
			List<int> m_twoStarMonsters = new List<int>();
			if (dataArray[6] != null && !string.IsNullOrEmpty(dataArray[6].ToString()))
			{
				string[] strArray = dataArray[6].ToString().Split(new char[]{','});		
				foreach (string temp in strArray)
				{
					m_twoStarMonsters.Add(UnityUtilty.ConvertData<int>(temp));
				}
			}
			worldfubenInfo.TwoStarMonsters = m_twoStarMonsters;
			List<int> m_threeStarMonsters = new List<int>();
			if (dataArray[7] != null && !string.IsNullOrEmpty(dataArray[7].ToString()))
			{
				string[] strArray = dataArray[7].ToString().Split(new char[]{','});		
				foreach (string temp in strArray)
				{
					m_threeStarMonsters.Add(UnityUtilty.ConvertData<int>(temp));
				}
			}
			worldfubenInfo.ThreeStarMonsters = m_threeStarMonsters;
			List<RewardToolInfo> reward = new List<RewardToolInfo>();
			// Column 8 holds reward entries split by ';', each written as "id,amount". For
			// example, "1001,5;1002,2" yields two rewards: 1001 with amount 5 and 1002 with amount
			// 2. This cell is read with ToString without a null check. Every entry must contain a
			// comma, because temp[1] is read unchecked.
			string rewaintem = dataArray[8].ToString();
			if(!string.IsNullOrEmpty(rewaintem))
			{
				string[] rewaintem2 = rewaintem.Split(';');
				foreach(string rewaintem3 in rewaintem2)
				{
					string[] temp = rewaintem3.Split(',');
					RewardToolInfo tempreward = new RewardToolInfo();
					tempreward.id = UnityUtilty.ConvertData<int>(temp[0]);
					tempreward.amount = UnityUtilty.ConvertData<int>(temp[1]);
					reward.Add(tempreward);
				}
			}
			worldfubenInfo.dowmReward = reward;
			// Column 9 is a single "id,amount" pair. When it is empty, FirstReward is still a
			// freshly constructed RewardToolInfo with nothing set from the file, not null.
			RewardToolInfo reward2 = new RewardToolInfo();
			if (dataArray[9] != null && !string.IsNullOrEmpty(dataArray[9].ToString()))
			{
				string[] rewardInt = dataArray[9].ToString().Split(',');
				reward2.id = UnityUtilty.ConvertData<int>(rewardInt[0]);
				reward2.amount = UnityUtilty.ConvertData<int>(rewardInt[1]);
			}
			worldfubenInfo.FirstReward = reward2;
			
			// A repeated id across rows or loads makes Add throw.
			storefubenDict.Add(worldfubenInfo.id,worldfubenInfo);
		}
	}
	/// <summary>
	/// Logs different messages for a missing table and a missing id, and both cases return null.
	/// </summary>
	public StoneFuBenInfo GetWorldFuBenInfoById(int id){
		if(null != storefubenDict)
		{
			if(storefubenDict.ContainsKey(id))
			{
				return storefubenDict[id];
			}
			Debug.LogError("id:: " + id + " in storefubenDict is null!");
			return null;
		}
		Debug.LogError("The storefubenDict is null!");
		return null;
	}

	/// <summary>
	/// Returns the live dictionary, not a copy. It is null, with an error logged, until a row has
	/// been parsed or after Dispose.
	/// </summary>
	public Dictionary<int,StoneFuBenInfo> GetStoneFuBenInfoDict(){
		if(null != storefubenDict)
		{
			return storefubenDict;
		}
		Debug.LogError("The storefubenDict is null!");
		return null;
	}
}
