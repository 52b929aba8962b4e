/*
 * Keeps the rows of getway.csv as ToolGetWaysInfo records keyed by their ToolGetWayId, and
 * resolves single ids or lists of ids to those records. LoadConfig creates the dictionary only
 * when it is null, so a second load reuses the existing one. Dispose clears the dictionary and
 * drops it.
 */
using System.Text;
using System.Collections.Generic;
using System.Collections;

public class ToolGetWayConfig : ConfigBase
{

	private Dictionary<int,ToolGetWaysInfo> toolGetWaysInfos;
	public ToolGetWayConfig()
	{ }
	#region implemented abstract members of ConfigBase

	protected override void Initialize ()
	{
		base.Initialize ();
		this.Encoding = System.Text.Encoding.UTF8;
		this.NeedSaveConfig = false;
		this.ConfigFileName="getway.csv";
		this.ConfigUpdatePath="/config/getway.csv";
	}
	public override void LoadConfig ()
	{
		base.LoadConfig ();
		if(toolGetWaysInfos==null){
			toolGetWaysInfos=new Dictionary<int, ToolGetWaysInfo>();
		}
	}
	public override void Dispose ()
	{
		base.Dispose ();
		if (toolGetWaysInfos != null) {
			toolGetWaysInfos.Clear();
		}
		toolGetWaysInfos = null;
	}
	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);

		// Rows need five columns: integers at 0, 1 and 4, and strings at 2 and 3.
		if (dataArray != null && dataArray.Count>4) {
			ToolGetWaysInfo curToolGetWaysInfo=new ToolGetWaysInfo(UnityUtilty.ConvertData<int>(dataArray[0]),
		                                                       UnityUtilty.ConvertData<int>(dataArray[1]),
		                                                       UnityUtilty.ConvertData<string>(dataArray[2]),
		                                                       UnityUtilty.ConvertData<string>(dataArray[3]),
		                                                       UnityUtilty.ConvertData<int>(dataArray[4]));
			// Keyed by the record's ToolGetWayId, which the constructor receives from column 0; a
			// repeated id throws ArgumentException.
			toolGetWaysInfos.Add(curToolGetWaysInfo.ToolGetWayId,curToolGetWaysInfo);
		}
	}

	public ToolGetWaysInfo GetToolWayInfoById(int getWayId)
	{
		if (toolGetWaysInfos.ContainsKey(getWayId)) {
			return toolGetWaysInfos[getWayId];
		}
		return null;
	}

	/// <summary>
	/// Unknown ids are skipped, so the result can be shorter than the input: for [1, 99] with only
	/// 1 loaded, one record comes back. Results follow the order of the input list.
	/// </summary>
	public List<ToolGetWaysInfo> GetToolWayInfoListById(List<int> getwayIdList)
	{
		List<ToolGetWaysInfo> list = new List<ToolGetWaysInfo> ();
		foreach (var item in getwayIdList) {
			ToolGetWaysInfo infoTemp = GetToolWayInfoById(item);
			if(infoTemp!=null){
				list.Add(infoTemp);
			}
		}
		return list;
	}
	#endregion
}
