/*
 * Builds WorldFuBenInfo records from fuben_cave.csv, keyed by id, and returns them by id. Each row
 * mixes plain integer columns with list columns: comma-separated id lists at 3, 5, 7 and 8, and
 * semicolon-separated pairs at 4 that become OpenTool entries. The dictionary is created when the
 * first row is parsed, and Dispose clears and drops it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;

public class WorldFuBenConfig :ConfigBase
{
	private Dictionary <int,WorldFuBenInfo> worldfubenList;

	public WorldFuBenConfig()
	{}

	#region implemented abstract members of ConfigBase

	protected override void Initialize ()
	{
		base.Initialize ();
		this.Encoding = System.Text.Encoding.UTF8;
		this.NeedSaveConfig = false;
		this.ConfigFileName="fuben_cave.csv";
		this.ConfigUpdatePath="/config/fuben_cave.csv";
	}

	public override void LoadConfig ()
	{
		base.LoadConfig ();
	}
	public override void Dispose ()
	{
		base.Dispose ();
		if (worldfubenList!= null) {
			worldfubenList.Clear ();
		}
		worldfubenList = null;
	}
	protected override void PraseOneLineData (ArrayList dataArray)
	{
		base.PraseOneLineData (dataArray);
		// Rows with 16 or more columns are parsed, and the constructor reads columns 0 to 14.
		if (dataArray != null && dataArray.Count>15)  //数据长度
		{
			if(worldfubenList==null){
				worldfubenList=new Dictionary<int, WorldFuBenInfo>();
			}
			// Column 3 is a comma list of integers, so "101,102" gives [101, 102]; a blank cell
			// leaves the list empty.
			List<int> dropList = new List<int>();
			if (dataArray [3] != null && !string.IsNullOrEmpty (dataArray [3].ToString ())) {
				string[] dropStrings = dataArray [3].ToString ().Split (',');
				foreach (var item in dropStrings) {
					dropList.Add(UnityUtilty.ConvertData<int>(item));
				}
			}
			// Column 4 holds ';'-separated "a,b" pairs, so "5,1;6,2" gives OpenTool(5,1) and
			// OpenTool(6,2). A pair missing its comma throws IndexOutOfRangeException.
			List<OpenTool> openTool=new List<OpenTool>();
			string opendStrings=dataArray [4].ToString ();
			if (!string.IsNullOrEmpty(opendStrings))
			{
				string[] itemAward=opendStrings.Split(';');
				foreach (var item in itemAward)
				{
					string[] curAward=item.Split(',');
					openTool.Add(new OpenTool(UnityUtilty.ConvertData<int>(curAward[0]),UnityUtilty.ConvertData<int>(curAward[1])));
				}
			}

			// Column 5 uses the same comma-list format as column 3.
			List<int> driftbottleList = new List<int>();
			if (dataArray [5] != null && !string.IsNullOrEmpty (dataArray [5].ToString ())) {
				string[] driftbottleStrings = dataArray [5].ToString ().Split (',');
				foreach (var item in driftbottleStrings) {
					driftbottleList.Add(UnityUtilty.ConvertData<int>(item));
				}
			}

			// Columns 7 and 8 are comma lists as well; each list is created before its check, so
			// empty cells give empty lists rather than null.
			List<int> tasklist = new List<int>();
			if (dataArray [7] != null && !string.IsNullOrEmpty (dataArray [7].ToString ())) {
				string[] taskStrings = dataArray [7].ToString ().Split (',');
				foreach (var item in taskStrings) {
					tasklist.Add(UnityUtilty.ConvertData<int>(item));
				}
			}
			List<int> actilist = new List<int>();
			if (dataArray [8] != null && !string.IsNullOrEmpty (dataArray [8].ToString ())) {
				string[] actiStrings = dataArray [8].ToString ().Split (',');
				foreach (var item in actiStrings) {
					actilist.Add(UnityUtilty.ConvertData<int>(item));
				}
			}
			// The argument order must match the WorldFuBenInfo constructor: list arguments sit
			// between columns 2 and 6 and between columns 6 and 9.
			WorldFuBenInfo temp = new WorldFuBenInfo(UnityUtilty.ConvertData<int>(dataArray[0]),
			                                         UnityUtilty.ConvertData<string>(dataArray[1]),
			                                         UnityUtilty.ConvertData<int>(dataArray[2]),
			                                         dropList,
			                                         openTool,
			                                         driftbottleList,
			                                         UnityUtilty.ConvertData<int>(dataArray[6]),
			                                         tasklist,
			                                         actilist,
			                                         UnityUtilty.ConvertData<int>(dataArray[9]),
			                                         UnityUtilty.ConvertData<int>(dataArray[10]),
			                                         UnityUtilty.ConvertData<int>(dataArray[11]),
			                                         UnityUtilty.ConvertData<int>(dataArray[12]),
													 UnityUtilty.ConvertData<int>(dataArray[13]),
													 UnityUtilty.ConvertData<int>(dataArray[14]));
			// Keyed by temp.id; a duplicate id throws ArgumentException.
			worldfubenList.Add(temp.id,temp);
		}
	}
	
	/// <summary>
	/// An unknown id makes the indexer throw KeyNotFoundException. Null comes back only before any
	/// row is parsed or after Dispose.
	/// </summary>
	public WorldFuBenInfo GetWorldFuBenInfoById(int WorldFuBenId)
	{
		if (worldfubenList != null) {
			return worldfubenList [WorldFuBenId];
		}
		return null;

	}
#endregion
}
