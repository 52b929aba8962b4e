/*
 * Wraps the exchange config. Initialize creates the config if needed and loads it, lookups by tool
 * id go straight to it, and Dispose releases it and sets it to null, so lookups must come after
 * Initialize.
 */
using System;

public class ToolExchangeManager : IDisposable, ManagerInterface
{
    private ToolExchangeConfig toolExchangeConfig;
    public ToolExchangeManager()
    {

    }
    public void Initialize()
    {
        if (toolExchangeConfig == null)
        {
            toolExchangeConfig = new ToolExchangeConfig();
        }
        toolExchangeConfig.LoadConfig();
    }
    public ToolExchangeInfo GetToolExchangeInfoByToolId(int toolId)
    {
        return toolExchangeConfig.GetToolExchagneInfoById(toolId);
    }
    public void Dispose()
    {
        if (toolExchangeConfig != null)
        {
            toolExchangeConfig.Dispose();
        }
        toolExchangeConfig = null;
    }
}
