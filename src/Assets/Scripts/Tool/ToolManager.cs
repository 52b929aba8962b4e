/*
 * Owns the tool configuration and answers tool queries for the rest of the game. Initialize loads
 * the tool config, lookups by id and the full table go through it, and icons are loaded from Unity
 * Resources by each tool's image id. Lookups return null while the config has not been created,
 * and Dispose releases the config through CleanData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 道具管理
/// </summary>
public class ToolManager : IDisposable, ManagerInterface
{
    private ToolConfig toolConfig;
    private ToolGetWayConfig toolGetWayConfig;
    public ToolManager()
    {

    }

    public void Initialize()
    {
        LoadToolConfig();
    }

    public void Dispose()
    {
        CleanData();
    }

    /// <summary>
    /// 加载道具配置
    /// </summary>
    private void LoadToolConfig()
    {
        if (toolConfig == null)
        {
            toolConfig = new ToolConfig();
        }
        toolConfig.LoadConfig();
    }
    /// <summary>
    /// 加载道具获取途径配置
    /// </summary>
    private void LoadToolGetWayConfig()
    {
        if (toolGetWayConfig == null)
        {
            toolGetWayConfig = new ToolGetWayConfig();
        }
        toolGetWayConfig.LoadConfig();
    }

    /// <summary>
    /// 获取当前指定道具信息 的获取途径 列表 
    /// </summary>
    /// <param name="tool"></param>
    /// <returns></returns>
    public List<ToolGetWaysInfo> GetToolGetWayInfo(ToolInfo tool)
    {
        List<ToolGetWaysInfo> list = null;
        if (tool != null && tool.ToolGetWays != null && tool.ToolGetWays.Count > 0)
        {
            list = toolGetWayConfig.GetToolWayInfoListById(tool.ToolGetWays);
        }
        return list;
    }


    /// <summary>
    /// 获取全部道具信息
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, ToolInfo> GetAllToolInfo()
    {
        if (toolConfig != null)
        {
            return toolConfig.ReturnAllToolInfo();
        }
        return null;
    }

    /// <summary>
    /// 清空所有信息
    /// </summary>
    private void CleanData()
    {
        if (toolConfig != null)
        {
            toolConfig.Dispose();
        }
    }

    /// <summary>
    /// 根据道具ID获得道具信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ToolInfo GetToolInfoByID(int id)
    {
        if (toolConfig != null)
        {
            return toolConfig.GetToolInfoById(id);
        }
        return null;
    }

    /// <summary>
    /// 获得道具的图片icon
    /// </summary>
    /// <param name="tool"></param>
    /// <returns></returns>

    public Texture2D GetIconByToolInfo(ToolInfo tool)
    {
        if (tool != null)
        {
            return GetIconByImgID(tool.ToolImgId);
        }
        return null;
    }

    /// <summary>
    /// Combines GetToolInfoByID and GetIconByImgID; returns null when the id is unknown or the
    /// config isn't loaded.
    /// </summary>
    public Texture2D GetIconByToolID(int id)
    {
        ToolInfo tool = GetToolInfoByID(id);
        if (tool != null)
        {
            return GetIconByImgID(tool.ToolImgId);
        }
        return null;
    }

    /// <summary>
    /// Loads from the Resources path PVZ/Texture/tool_ico/ plus the id, so id 105 gives
    /// PVZ/Texture/tool_ico/105; a missing asset, or one that isn't a Texture2D, yields null
    /// through the as cast.
    /// </summary>
    public Texture2D GetIconByImgID(int id)
    {
        Texture2D t2d = Resources.Load("PVZ/Texture/tool_ico/" + id) as Texture2D;
        return t2d;
    }


}
