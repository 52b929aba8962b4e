/*
 * Parses fuben_medalaward.csv with the same column layout as the finish-award table, giving
 * FinishAward records keyed by id with rewards taken from column 2. Lookups go by id, or the whole
 * dictionary is returned. The dictionary is built when the first row is parsed and dropped by
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class WorldFuBenMedalawardConfig : ConfigBase
{

	private Dictionary<int,FinishAward> medalawardList;
  public WorldFuBenMedalawardConfig()
	{}

	#region implemented abstract members of ConfigBase

	protected override void Initialize ()
	{
		base.Initialize ();
		this.Encoding = System.Text.Encoding.UTF8;
		this.NeedSaveConfig = false;
		this.ConfigFileName="fuben_medalaward.csv";
		this.ConfigUpdatePath="/config/fuben_medalaward.csv";
	}

	public override void LoadConfig ()
	{
		base.LoadConfig ();
	}
	public override void Dispose ()
	{
		base.Dispose ();
		if (medalawardList != null) {
			medalawardList.Clear();
		}
		medalawardList = null;
	}

	protected override void PraseOneLineData(ArrayList dataArray)
     {
		base.PraseOneLineData(dataArray);
		// Four columns are required: integers at 0, 1 and 3, and rewards at 2.
		if (dataArray != null && dataArray.Count>3)  //数据长度
		{
			if(medalawardList==null){
				medalawardList=new Dictionary<int, FinishAward>();
			}

			List<RewardToolInfo> reward = new List<RewardToolInfo>();
			// Rewards are "toolId,amount" pairs split by ';', so "301,10" gives one entry and a
			// blank cell gives none.
			string rewardString =  dataArray[2].ToString();
			if (!string.IsNullOrEmpty(rewardString))
			{
				string[] tempToolReward =rewardString.Split(';');
				foreach (var item in tempToolReward)
				{
					string[] tempReward = item.Split(',');
					RewardToolInfo rewardInfo = new RewardToolInfo(UnityUtilty.ConvertData<int>(tempReward[0]),
					                                               UnityUtilty.ConvertData<int>(tempReward[1]));
					reward.Add(rewardInfo);
				}
			}
			FinishAward temp = new FinishAward(UnityUtilty.ConvertData<int>(dataArray[0]),
			                                     UnityUtilty.ConvertData<int>(dataArray[1]),
			                                     reward,
			                                     UnityUtilty.ConvertData<int>(dataArray[3]));
			// Duplicate ids throw ArgumentException.
			medalawardList.Add(temp.id,temp);
		}
	}
	 /// <summary>
	 /// Precondition: the id must already be loaded, or the indexer throws KeyNotFoundException.
	 /// </summary>
	 public FinishAward GetMedalAwardInfoById(int WorldFuBenMedalawardId)
	 {
		if (medalawardList != null) {
			return medalawardList [WorldFuBenMedalawardId];
		}
		return null;
	}
  /// <summary>
  /// Returns the live dictionary, shared with this config; it is null before loading or after
  /// Dispose.
  /// </summary>
  public Dictionary<int,FinishAward >GetWorldFuBenMedalAwardDict()
  {
	  if (medalawardList != null){
		  return medalawardList;
	  }
	  return null;
  }
#endregion
}
