/*
 * Parses caves.csv, read as UTF8 with saving off, into CaveBaseInfo records keyed by id. Each
 * parsed row reaches PraseOneLineData through ConfigBase. Column 6 holds a comma-separated list of
 * monster ids. GetCaveInfoById returns null until the first row is parsed and throws for an
 * unknown id after that.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CaveConfig : ConfigBase
{
	private Dictionary<int, CaveBaseInfo> caveInfoList = null;
	
	
	
	
	public CaveConfig()
	{

    }
	
	
	protected override void Initialize()
	{
		base.Initialize();

        Encoding =System.Text.Encoding.UTF8;
        NeedSaveConfig = false;
		ConfigFileName = "caves.csv";
		ConfigUpdatePath = "/config/caves.csv";
    }
	
	public override void LoadConfig()
	{
		base.LoadConfig();
	}
	
	public override void Dispose()
	{
		base.Dispose();
		if (caveInfoList != null)
		{
			caveInfoList.Clear();
		}
		caveInfoList = null;
	}
	
	
		
	 protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Rows with 7 or fewer columns are skipped without error, because columns 0 to 7 are all
		// read.
		if (dataArray != null && dataArray.Count > 7)
		{
			if (caveInfoList == null)
			{
				caveInfoList = new Dictionary<int, CaveBaseInfo>();
				
			}
			List<int> mList = new List<int>();
			if(dataArray[6] != null && !string.IsNullOrEmpty(dataArray[6].ToString()))
            {
                // A cell "101,102" gives [101, 102]; a null or empty cell gives an empty list.
                string[] monsters = dataArray[6].ToString().Split(',');
                foreach (string monster in monsters)
                {
                    mList.Add(UnityUtilty.ConvertData<int>(monster));
                }
            }
			CaveBaseInfo data = new CaveBaseInfo(
						                         UnityUtilty.ConvertData<int> (dataArray [0]), 
						                         UnityUtilty.ConvertData<string> (dataArray [1]),
												 UnityUtilty.ConvertData<int>(dataArray[2]),
						                         UnityUtilty.ConvertData<int>(dataArray[3]),
                                                 UnityUtilty.ConvertData<int>(dataArray[4]),
						                         UnityUtilty.ConvertData<int> (dataArray [5]), 
												 mList,
                                                 UnityUtilty.ConvertData<int>(dataArray[7])
						                         );
			// Dictionary.Add throws on a duplicate id, so each cave id may appear once.
			caveInfoList.Add(data.id, data);
		}
	}
	

		
	public CaveBaseInfo GetCaveInfoById(int caveId)
	{
		if (caveInfoList != null)
		{
			// The indexer throws KeyNotFoundException for an id the file did not contain.
			return caveInfoList[caveId];
		}
		return null;
	}
	
	
}
