using UnityEngine;

/// <summary>
/// 第一个场景的内容: GameManager对象(GameManager, NetworkManager, 平台SDK的Android_SDK_Manager)和NGUI根节点
/// NGUI_manager(UIRoot)/GameCamera(Camera, UICamera)/UIScaleRoot, UIScaleRoot下调试版登录窗口读取的服务器列表标签tmp(不显示).
/// 场景加载后GameManager.Start开始游戏.
/// </summary>
public static class FirstScene
{
    const string ServerList = "[{\"is_hot\":\"1\",\"is_new\":\"0\",\"sid\":\"1\",\"centerurl\":\"http://s1.lorbebex.com\",\"name\":\"1区 豌豆射手\",\"ext\":\"\"},"
        + "{\"is_hot\":\"0\",\"is_new\":\"0\",\"sid\":\"2\",\"centerurl\":\"http://s2.lorbebex.com\",\"name\":\"2区 向日葵\",\"ext\":\"\"},"
        + "{\"is_hot\":\"0\",\"is_new\":\"1\",\"sid\":\"3\",\"centerurl\":\"http://s3.lorbebex.com\",\"name\":\"3区 坚果墙\",\"ext\":\"\"}]";

    public static void Load()
    {
        GameObject nguiManager = new GameObject("NGUI_manager", typeof(UIRoot));
        GameObject gameCamera = new GameObject("GameCamera", typeof(Camera), typeof(UICamera));
        gameCamera.transform.parent = nguiManager.transform;
        GameObject uiScaleRoot = new GameObject("UIScaleRoot");
        uiScaleRoot.transform.parent = gameCamera.transform;
        GameObject serverList = new GameObject("tmp", typeof(UILabel));
        serverList.transform.parent = uiScaleRoot.transform;
        serverList.GetComponent<UILabel>().text = ServerList;
        serverList.SetActive(false);
        new GameObject("GameManager", typeof(GameManager), typeof(NetworkManager), typeof(Android_SDK_Manager));
    }
}
