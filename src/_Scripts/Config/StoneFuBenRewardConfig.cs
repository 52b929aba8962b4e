/*
 * Loads copy_stone_reward.csv into a table of StoreFuBenRewardInfo keyed by column 0. Each entry
 * holds two integer columns and a list of rewards. As in the cave table, the dictionary is created
 * by the first usable row, LoadConfig never resets it, and Dispose nulls it. The only accessor
 * returns the whole table.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using System.Text;

public class StoneFuBenRewardConfig : ConfigBase{
	private Dictionary<int,StoreFuBenRewardInfo> storefubenRewardDict = null;
	
	public StoneFuBenRewardConfig()
		: base()
	{
	}
	
	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "copy_stone_reward.csv";
		ConfigUpdatePath = "/config/copy_stone_reward.csv";
	}
	
	public override void LoadConfig()
	{
		base.LoadConfig();
	}
	
	public override void Dispose()
	{
		base.Dispose();
		if(storefubenRewardDict != null)
		{
			storefubenRewardDict.Clear();
		}
		storefubenRewardDict = null;
	}
	
	
	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Count > 3 requires four columns, indexes 0 to 3.
		if (dataArray != null && dataArray.Count > 3)
		{
			if(storefubenRewardDict == null)
			{
				storefubenRewardDict = new Dictionary<int, StoreFuBenRewardInfo>();
			}
			StoreFuBenRewardInfo storefubenreward = new StoreFuBenRewardInfo();
			storefubenreward.id = UnityUtilty.ConvertData<int>(dataArray[0]);
			storefubenreward.chaperid =UnityUtilty.ConvertData<int>(dataArray[1]); ;
			storefubenreward.starnum = UnityUtilty.ConvertData<int>(dataArray[2]);
			List<RewardToolInfo> reward = new List<RewardToolInfo>();
			// Column 3 uses the "id,amount;id,amount" format. For example, "3001,10;3002,1" gives
			// two rewards, and an empty cell gives an empty list. Each entry needs a comma,
			// because temp[1] is read unchecked.
			string rewaintem = dataArray[3].ToString();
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
			storefubenreward.Reward = reward;
			// A repeated id makes Add throw.
			storefubenRewardDict.Add(storefubenreward.id,storefubenreward);
		}
	}

	/// <summary>
	/// There is no per-id lookup, so callers search or iterate this live dictionary. It is null,
	/// with an error logged, until a row is parsed or after Dispose.
	/// </summary>
	public Dictionary<int,StoreFuBenRewardInfo> GetStoreFuBenRewardDict(){
		if(null != storefubenRewardDict)
		{
			return storefubenRewardDict;
		}
		Debug.LogError("The storefubenRewardDict is null!");
		return null;
	}
}
