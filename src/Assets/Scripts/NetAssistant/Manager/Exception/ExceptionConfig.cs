using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 错误信息配置: exception.csv 每行 错误编号,错误信息
/// </summary>
public class ExceptionConfig : ConfigBase
{
    private Dictionary<int, string> exceptionInfos;

    public ExceptionConfig() { }

    protected override void Initialize()
    {
        base.Initialize();
        Encoding = System.Text.Encoding.UTF8;
        NeedSaveConfig = false;
        ConfigFileName = "exception.csv";
        ConfigUpdatePath = "/config/exception.csv";
    }

    public override void Dispose()
    {
        base.Dispose();
        if (exceptionInfos != null)
        {
            exceptionInfos.Clear();
        }
        exceptionInfos = null;
    }

    protected override void PraseOneLineData(ArrayList dataArray)
    {
        base.PraseOneLineData(dataArray);
        if (dataArray != null && dataArray.Count > 1)
        {
            if (exceptionInfos == null)
            {
                exceptionInfos = new Dictionary<int, string>();
            }
            exceptionInfos[UnityUtilty.ConvertData<int>(dataArray[0])] = dataArray[1].ToString();
        }
    }

    /// <summary>
    /// 按编号取错误信息,没有该编号时返回编号本身
    /// </summary>
    public string GetExceptionInfoById(int exceptionId)
    {
        string info;
        if (exceptionInfos != null && exceptionInfos.TryGetValue(exceptionId, out info))
        {
            return info;
        }
        return exceptionId.ToString();
    }
}
