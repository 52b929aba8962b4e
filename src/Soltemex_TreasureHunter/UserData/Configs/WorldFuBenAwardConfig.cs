/*
 * Loads fuben_award.csv into FinishAward records keyed by id, each with a reward list taken from
 * column 2. The records are available by id or as the whole dictionary. The dictionary is created
 * with the first parsed row and is cleared and dropped by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class WorldFuBenAwardConfig : ConfigBase
{

	private Dictionary<int,FinishAward> worldfubenawardList;
  public WorldFuBenAwardConfig()
	{}

	#region implemented abstract members of ConfigBase

	protected override void Initialize ()
	{
		base.Initialize ();
		this.Encoding = System.Text.Encoding.UTF8;
		this.NeedSaveConfig = false;
		this.ConfigFileName="fuben_award.csv";
		this.ConfigUpdatePath="/config/fuben_award.csv";
	}

	public override void LoadConfig ()
	{
		base.LoadConfig ();
	}
	public override void Dispose ()
	{
		base.Dispose ();
		if (worldfubenawardList != null) {
			worldfubenawardList.Clear();
		}
		worldfubenawardList = null;
	}
	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Four columns are needed: integers at 0, 1 and 3, and reward text at 2.
		if (dataArray != null && dataArray.Count>3)  //数据长度
		{
			if(worldfubenawardList==null){
				worldfubenawardList=new Dictionary<int, FinishAward>();
			}
			
			List<RewardToolInfo> reward = new List<RewardToolInfo>();
			// Column 2 holds "toolId,amount" pairs split by ';', so "201,3;202,1" gives two
			// rewards; blank text gives an empty list.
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
			// A repeated id throws ArgumentException.
			worldfubenawardList.Add(temp.id,temp);
		}
	}

	/// <summary>
	/// The id must already be loaded, or the indexer throws KeyNotFoundException. Null comes back
	/// only when nothing has been parsed or after Dispose.
	/// </summary>
	public FinishAward GetFinishAndExploitAwardInfoById(int WorldFuBenawardId)
	{
		if (worldfubenawardList != null) {
			return worldfubenawardList [WorldFuBenawardId];
		}
		return null;

	}

  /// <summary>
  /// Returns the live dictionary itself, so edits made by the caller change this config.
  /// </summary>
  public Dictionary<int,FinishAward >GetWorldFuBenFinishAwardDict()
  {
	  if (worldfubenawardList != null){
		  return worldfubenawardList;
	  }
	  return null;
  }
#endregion
}
