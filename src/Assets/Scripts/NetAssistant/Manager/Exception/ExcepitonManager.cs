/*
 * Wraps an ExceptionConfig so that error text can be looked up by id. Initialize must run first,
 * because it creates the config and loads it. Before that, or after Dispose, both loading and
 * lookup dereference a null field.
 */
using System;

#region 错误管理
// 错误管理类
public class ExcepitonManager : IDisposable, ManagerInterface
{
    //错误配置文件
    private ExceptionConfig excptionConfig;
    //构造
    public ExcepitonManager()
    {

    }
    //初始化方法
    public void Initialize()
    {
        excptionConfig = new ExceptionConfig();
        //初始化 加载错误文件
        LoadExcepitonInfo();

    }

    //加载错误文件
    public void LoadExcepitonInfo()
    {
        excptionConfig.LoadConfig();
    }

    //销毁对象
    public void Dispose()
    {
        if (excptionConfig != null)
        {
            excptionConfig.Dispose();
        }
        // Nulling the field after disposal makes repeated Dispose calls harmless, since the null
        // check then skips them.
        excptionConfig = null;
    }

    //获取错误信息
    public string GetExcepitonInfoById(int exceptionId)
    {
        return excptionConfig.GetExceptionInfoById(exceptionId);
    }

}
#endregion
