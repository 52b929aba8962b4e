using System;
using UnityEngine;

/// <summary>
/// 加载界面管理: 网络请求时打开全屏进度条或旋转等待的LoadingWindow,请求结束后关闭
/// </summary>
public class LoadingManager : IDisposable, ManagerInterface
{
    private const string fullScreenWindowName = "LoadingWindow";
    private const string rotateWindowName = "LoadingRotateWindow";
    private const string tipsPath = "config/LoadingTips";

    private LoadingWindow loadingWindow;
    private bool needDestroyOnFinishLoading;
    private string[] loadingTips;

    /// <summary>
    /// 加载界面关闭时的通知
    /// </summary>
    public event Action OnDestroyEvent;

    public bool IsLoading { get; set; }

    public void Initialize()
    {
    }

    public void Dispose()
    {
        DestoryLoading();
    }

    /// <summary>
    /// 打开全屏的进度条加载界面
    /// </summary>
    public void StartFullSceenLoading()
    {
        OpenLoadingWindow(fullScreenWindowName);
    }

    /// <summary>
    /// 打开旋转等待的加载界面
    /// </summary>
    public void StartRotateLoading()
    {
        OpenLoadingWindow(rotateWindowName);
    }

    private void OpenLoadingWindow(string windowName)
    {
        if (IsLoading && loadingWindow != null)
        {
            if (loadingWindow.name == windowName)
            {
                return;
            }
            loadingWindow.DestoryLoadingWindow();
        }
        loadingWindow = GameManager.GetInstance().NGUIManager.OpenWindow<LoadingWindow>(windowName);
        if (loadingWindow == null)
        {
            return;
        }
        IsLoading = true;
        loadingWindow.RegisterLoadingEvent(null, OnFinishLoading);
    }

    private void OnFinishLoading()
    {
        if (needDestroyOnFinishLoading)
        {
            needDestroyOnFinishLoading = false;
            DestoryLoading();
        }
    }

    /// <summary>
    /// 进度条走完时是否自动关闭加载界面
    /// </summary>
    public void SetNeedDestroyLoadWindowOnFinishLoading(bool needDestroy)
    {
        needDestroyOnFinishLoading = needDestroy;
    }

    public void ResetLoadProcessBar()
    {
        if (loadingWindow != null)
        {
            loadingWindow.ResetLoadProcessBar();
        }
    }

    /// <summary>
    /// 关闭加载界面
    /// </summary>
    public void DestoryLoading()
    {
        if (loadingWindow != null)
        {
            loadingWindow.DestoryLoadingWindow();
        }
        loadingWindow = null;
        IsLoading = false;
        if (OnDestroyEvent != null)
        {
            OnDestroyEvent();
        }
    }

    /// <summary>
    /// 随机取一条加载提示(文本资源config/LoadingTips,一行一条)
    /// </summary>
    public string RandomGetLoadingTips()
    {
        if (loadingTips == null)
        {
            TextAsset asset = Resources.Load(tipsPath) as TextAsset;
            loadingTips = asset == null ? new string[0] : asset.text.Replace("\r", string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
        if (loadingTips.Length == 0)
        {
            return string.Empty;
        }
        return loadingTips[UnityEngine.Random.Range(0, loadingTips.Length)];
    }
}
