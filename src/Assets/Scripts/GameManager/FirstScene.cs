using UnityEngine;

/// <summary>
/// 第一个场景的内容: GameManager对象(GameManager, NetworkManager, 平台SDK的Android_SDK_Manager)和NGUI根节点
/// NGUI_manager(UIRoot)/GameCamera(Camera, UICamera)/UIScaleRoot. 场景加载后GameManager.Start开始游戏.
/// </summary>
public static class FirstScene
{
    public static void Load()
    {
        GameObject nguiManager = new GameObject("NGUI_manager", typeof(UIRoot));
        GameObject gameCamera = new GameObject("GameCamera", typeof(Camera), typeof(UICamera));
        gameCamera.transform.parent = nguiManager.transform;
        new GameObject("UIScaleRoot").transform.parent = gameCamera.transform;
        new GameObject("GameManager", typeof(GameManager), typeof(NetworkManager), typeof(Android_SDK_Manager));
    }
}
