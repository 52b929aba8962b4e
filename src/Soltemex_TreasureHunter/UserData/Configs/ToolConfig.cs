/*
 * Turns rows of tool.csv into ToolInfo records kept in a dictionary keyed by tool id, and hands
 * them out one at a time by id or as the whole map. Initialize sets the file name, the update path
 * and UTF-8 encoding. PraseOneLineData builds one record for each row of twelve or more columns
 * and creates the dictionary on first use. Dispose empties the dictionary and drops it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;

public class ToolConfig : ConfigBase
{
    /// <summary>
    /// Null until the first row is parsed and again after Dispose; both lookup methods allow for
    /// this.
    /// </summary>
    private Dictionary<int, ToolInfo> toolInfo;

    public ToolConfig() { }


    protected override void Initialize()
    {
        base.Initialize();
        this.Encoding = System.Text.Encoding.UTF8;
        this.NeedSaveConfig = false;
        this.ConfigFileName = "tool.csv";
        this.ConfigUpdatePath = "/config/tool.csv";
    }


    public override void LoadConfig()
    {
        base.LoadConfig();
    }

    public override void Dispose()
    {
        base.Dispose();
        if (toolInfo != null)
        {
            toolInfo.Clear();
        }
        toolInfo = null;
    }
    protected override void PraseOneLineData(ArrayList dataArray)
    {
        base.PraseOneLineData(dataArray);
        // Rows need at least 12 columns (indices 0 to 11); shorter rows are skipped without any
        // log.
        if (dataArray != null && dataArray.Count > 11)
        {
            if (toolInfo == null)
            {
                toolInfo = new Dictionary<int, ToolInfo>();
            }

            // Column 9 holds tool ids separated by semicolons, so "3;7" gives [3, 7]; a blank or
            // null cell leaves the list null rather than empty.
            List<int> combineToolId = null;
            if (dataArray[9] != null && !string.IsNullOrEmpty(dataArray[9].ToString()))
            {
                combineToolId = new List<int>();
                string[] strTemp = dataArray[9].ToString().Split(';');
                foreach (string temp in strTemp)
                {
                    combineToolId.Add(UnityUtilty.ConvertData<int>(temp));
                }
            }
            int toolId = UnityUtilty.ConvertData<int>(dataArray[0]);
            ToolInfo info = new ToolInfo(toolId,
                                         UnityUtilty.ConvertData<string>(dataArray[1]),
                                         UnityUtilty.ConvertData<int>(dataArray[2]),
                                         UnityUtilty.ConvertData<int>(dataArray[3]),
                                         dataArray[4].ToString(),
                                         dataArray[5].ToString(),
                                         dataArray[6].ToString(),
                                         dataArray[7].ToString(),
                                         UnityUtilty.ConvertData<int>(dataArray[8]),
                                         combineToolId,
                                         dataArray[10].ToString(),
                                         UnityUtilty.ConvertData<int>(dataArray[11]));
            // Add throws ArgumentException if two rows share a tool id.
            toolInfo.Add(toolId, info);
        }
    }

    public ToolInfo GetToolInfoById(int toolId)
    {
        // A missing map, an empty map and an unknown id each log an error and return null.
        if (toolInfo == null || toolInfo.Count == 0 || !toolInfo.ContainsKey(toolId))
        {
            UnityEngine.Debug.LogError("There is no tool Id " + toolId + "  in tool Config");
            return null;
        }
        return toolInfo[toolId];
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made by a caller show up here; it is
    /// null before any row is parsed.
    /// </summary>
    public Dictionary<int, ToolInfo> ReturnAllToolInfo()
    {
        return toolInfo;
    }
}
