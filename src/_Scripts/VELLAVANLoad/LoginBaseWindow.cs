/*
 * Shared base for login windows. On begin it sets up the debug server picker, rebuilds the game
 * title logo for the current platform or game name, and asks the SDK for the server list.
 * Subclasses rely on GameTitleTran, whose first child is the logo, and call RequestGetServerList
 * again when they need the list.
 */
using UnityEngine;

public class LoginBaseWindow : NGUI_windowBase
{
    public UILabel VersionLabel;
    public Transform GameTitleTran;
    public WindowChooseServerPathForDebug DebugChooseServerPath;

    public void SetGameVersion(string version)
    {
        if (VersionLabel != null)
        {
            VersionLabel.text = version;
        }
    }
    protected override void begin()
    {
        base.begin();

        // Searches the child objects when the debug picker is not assigned.
        if (DebugChooseServerPath == null)
        {
            DebugChooseServerPath = GetComponentInChildren<WindowChooseServerPathForDebug>();
        }

        if (DebugChooseServerPath != null)
        {
            // Debug builds show the picker, load a server list from the text of a UILabel named
            // tmp under the UI scale root with backslashes removed, and prefill the saved name and
            // password; other builds destroy the picker.
            if (Debug.isDebugBuild)
            {
                DebugChooseServerPath.transform.localScale = Vector3.one;

                Transform serverListPath = GameManager.GetInstance().NGUIManager.UIScaleRoot.transform.FindChild("tmp");
                if (serverListPath != null)
                {
                    GameManager.GetInstance().LoginManager.SetServerList(serverListPath.GetComponent<UILabel>().text.Replace("\\", string.Empty));
                }
                if (DebugChooseServerPath.nameInput != null)
                {
                    DebugChooseServerPath.nameInput.label.text = GameManager.GetInstance().GameSettingManager.GetGameLastPlayerName();
                }
                if (DebugChooseServerPath.inputPassword != null)
                {
                    DebugChooseServerPath.inputPassword.label.text = GameManager.GetInstance().GameSettingManager.GetGameLastPassWord();
                }

            }
            else
            {
                Destroy(DebugChooseServerPath.gameObject);
            }
        }

        ChangeGameLogo();
        // The server list is requested on every begin.
        RequestGetServerList();
    }


    protected void RequestGetServerList()
    {
        Android_SDK_Manager.getServerList();
    }

    /// <summary>
    /// Destroys any existing title children, then creates the title prefab chosen by platform first
    /// and by game name second, falling back to GameTitle_begin, and places it at the origin of
    /// GameTitleTran at unit scale.
    /// </summary>
    public void ChangeGameLogo()
    {
        if (GameTitleTran != null && GameTitleTran.transform.childCount > 0)
        {
            foreach (Transform GameTitle in GameTitleTran)
            {
                Destroy(GameTitle.gameObject);
            }
        }
        GameObject o = null;
        if (GameManager.GetInstance().PlateForm == pvz_plantform.sina)
        {
            o = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_begin_jiangshilaila");
        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.ids)
        {
            o = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_ids_wopapa");
        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.kaixin)
        {
            o = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_kaixin_jiangshi");
        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.pps_store
            || GameManager.GetInstance().PlateForm == pvz_plantform.pps)
        {
            o = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_pps_store");
        }
        else if (GameNameManager.IsCrazyZombieName())
        {
            o = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_fengkuangdejiangshi");
        }
        else if (GameNameManager.IsPlantOnlineName())
        {
            o = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_zhiwuonline");
        }
        else if (GameNameManager.IsBackyardZombieName())
        {
            o = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_BackyardZombie");
        }
        else
        {
            o = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_begin");
        }
        o.transform.parent = GameTitleTran;
        o.transform.localPosition = Vector3.zero;
        o.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Closes the window through the base HideWindow instead of destroying it directly.
    /// </summary>
    public void DestoryLoginWindow()
    {
        HideWindow(true);
    }
}
