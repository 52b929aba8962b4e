/*
 * Server selection panel that fills a last-server button, a recommended-server button and a grid
 * of two-button rows from the login manager's server list. SetServerChoosePanel must be called
 * first: it stores the selection callback and the list, then builds the panel. Each server button
 * is registered in serverListMap with its server id, and a click looks up that id and passes it to
 * the callback. The grid is rebuilt only when the server count has changed since the last build,
 * or when the last build had no servers.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class ServerChoose : pvz_monobase
{

    public UIButton LastChooseServer;
    public UIButton RecommendServer;
    public UIGrid ServerButtonsRoot;

    public GameObject TemplateServerButtonRow;


    json_ServerList serverList;
    /// <summary>
    /// Server count of the last grid build; 0 forces a rebuild.
    /// </summary>
    int serverCount = 0;


    /// <summary>
    /// Button-to-server-id map shared by all click handlers; the first id bound to a button is the
    /// one kept.
    /// </summary>
    Dictionary<UIButton, string> serverListMap;

    System.Action<string> OnCloseChooseServerPanel;

    /// <summary>
    /// Only "1", "true", "True" and "TRUE" count as true; anything else, including null, is false.
    /// </summary>
    bool ConvertValueToBool(string s)
    {

        if (s == "1"
            || s == "true"
            || s == "True"
            || s == "TRUE")
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// Shows the button, writes the server name and marks it hot or new; when both flags are set
    /// the later new mark wins, and with neither flag the sprite keeps its template name.
    /// </summary>
    void SetServerButton(UIButton serverButton, json_ServerList serverInfo)
    {
        serverButton.transform.localScale = Vector3.one;
        serverButton.GetComponentInChildren<UILabel>().text = serverInfo.name;


        UISprite spriteState = UnityUtilty.GetNGUIPart<UISprite>(serverButton.transform, "Sprite");
        if (ConvertValueToBool(serverInfo.is_hot))
        {
            spriteState.spriteName = "hot";
        }
        if (ConvertValueToBool(serverInfo.is_new))
        {
            spriteState.spriteName = "new";

        }

        BindListener(serverButton, serverInfo.sid);

    }

    /// <summary>
    /// Binds each button once: later calls for a button already in the map change neither its id
    /// nor its click handler.
    /// </summary>
    void BindListener(UIButton button, string serverId)
    {
        if (serverListMap == null)
        {
            serverListMap = new Dictionary<UIButton, string>();
        }
        if (!serverListMap.ContainsKey(button))
        {
            serverListMap.Add(button, serverId);
            UIEventListener.Get(button.gameObject).onClick = delegate(GameObject go)
            {
                var btn = go.GetComponent<UIButton>();
                if (serverListMap.ContainsKey(btn))
                {
                    if (OnCloseChooseServerPanel != null)
                    {
                        OnCloseChooseServerPanel(serverListMap[btn]);
                    }
                }

            };
        }
    }

    /// <summary>
    /// Stores the callback and a fresh server list, then fills the last-server button, the
    /// recommended button and the grid.
    /// </summary>
    public void SetServerChoosePanel(System.Action<string> onCloseChooseServerPanel)
    {
        OnCloseChooseServerPanel = onCloseChooseServerPanel;
        serverList = GameManager.GetInstance().LoginManager.GetServerList();
        if(string.IsNullOrEmpty(GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId()))
        {
            LastChooseServer.transform.localScale = UnityUtilty.GetVector3Zero();
        }
        else
        {
            LastChooseServer.transform.localScale = Vector3.one;
            string serverid = GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId();
            json_ServerList serverLastLogin = GameManager.GetInstance().LoginManager.GetServerInfoById(serverid);
            if (serverLastLogin != null)
            {
                SetServerButton(LastChooseServer, serverLastLogin);
                // SetServerButton has already bound this button, so this call leaves the map
                // unchanged.
                BindListener(LastChooseServer, serverid);
            }
            else
            {
                // When the saved id matches no server, the login manager picks another server, and
                // the error banner is shown in either case.
                serverLastLogin = GameManager.GetInstance().LoginManager.GetAviableServerInfoById();
                if (serverLastLogin != null)
                {
                    SetServerButton(LastChooseServer, serverLastLogin);
                    BindListener(LastChooseServer, serverid);
                }
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS_error_010"));
            }
        }

        // The first server in the list is shown as the recommended one; an empty list hides that
        // button.
        if (serverList.Count == 0)
        {
            RecommendServer.transform.localScale = UnityUtilty.GetVector3Zero();
        }
        else
        {
            SetServerButton(RecommendServer, serverList[0]);
        }




        SetServerPanel();
    }

    /// <summary>
    /// Clones the row template under the grid, fills ServerButton1 and ServerButton2 from the given
    /// servers, destroys any slot with no server, and asks the grid to reposition.
    /// </summary>
    void AddOneRowButton(string rowName, json_ServerList[] serverInfo)
    {
        GameObject row = (GameObject)GameObject.Instantiate(TemplateServerButtonRow);

        if (row != null)
        {
            row.SetActive(true);
            row.name = rowName;
            row.transform.parent = ServerButtonsRoot.transform;
            row.transform.localPosition = Vector3.zero;
            row.transform.localScale = Vector3.one;
            ServerButtonsRoot.repositionNow = true;
            for (int i = 1; i <= 2; i++)
            {
                UIButton tempButton = UnityUtilty.GetNGUIPart<UIButton>(row.transform, "ServerButton" + i);

                if (tempButton != null)
                {
                    if (serverInfo.Length > i - 1 && serverInfo[i - 1] != null)
                    {
                        SetServerButton(tempButton, serverInfo[i - 1]);
                    }
                    else
                    {
                        Destroy(tempButton.gameObject);
                    }
                }
            }
        }
    }

    void SetServerPanel()
    {
        if (serverCount == 0 || (serverCount > 0 && serverCount != serverList.Count))
        {
            // Unity defers Destroy to the end of the frame, so childCount stays fixed while this
            // loop removes the old rows.
            for (int i = 0; i < ServerButtonsRoot.transform.childCount; i++)
            {
                Destroy(ServerButtonsRoot.transform.GetChild(i).gameObject);
            }
            serverCount = serverList.Count;
            UnityEngine.Debug.LogError("serverCount::" + serverCount);
            // The row count is count/2 rounded up. Example: 5 servers give rows 0 and 1 with two
            // buttons each and row 2 holding only server 4.
            int rows = serverList.Count/2;
            int last = serverList.Count%2;
            if (last == 1)
            {
                rows ++;
            }
            for (int i = 0; i < rows; i++)
            {
                if (serverList.Count > 2*i + 1)
                {
                    AddOneRowButton("row" + i, new json_ServerList[2] { serverList[i * 2], serverList[i * 2 + 1] });
                }
                else
                {
                    AddOneRowButton("row" + i, new json_ServerList[1] { serverList[i * 2] });
                }
                
            }
        }
    }
}
