/*
 * Debug panel for choosing a server and entering login credentials. A popup lists server entries,
 * and an entry that starts with '.' also shows a text input whose prefix is placed in front of it.
 * The prefix and the selected entry are kept in PlayerPrefs and restored on Start. SaveServerPath
 * sends the resulting http URL and host code to NetWorkManager.
 */
using UnityEngine;

public class WindowChooseServerPathForDebug : pvz_monobase
{
    /// <summary>
    /// Assigned in Start, so it refers to the most recently started panel.
    /// </summary>
    public static WindowChooseServerPathForDebug instance;
    public UIInput nameInput;
    public UIInput inputPassword;
    public  UIInput input;
    public UIPopupList popupList;
    /// <summary>
    /// PlayerPrefs keys: the first stores the prefix text, the second stores the popup selection.
    /// </summary>
    string whichOne = "PVZ_ChooseServer";
    string serverPath = "PVZ_ChooseServerPath";

    public string resultUrl
    {
        get
        {
            return "http://" + urlBody;
        }
    }
    /// <summary>
    /// Worked example: prefix "s1" with entry ".host" gives "s1.host", while an entry without the
    /// prefix input is used on its own after trimming.
    /// </summary>
    public string urlBody
    {
        get
        {
            string url = popupList.selection.Trim();
            if (input.gameObject.activeSelf)
            {
                return input.text + url;
            }
            else
            {
                return url;
            }
        }
    }
    /// <summary>
    /// Returns the text before the last match of the first of three known domain suffixes found in
    /// urlBody. For example, "s20" followed by one of those suffixes yields "s20"; if none matches,
    /// the result is empty.
    /// </summary>
    public string hostCode
    {
        get
        {
            
            if (urlBody.Contains(".lorbebex.com"))
            {
                int i = urlBody.LastIndexOf(".lorbebex.com");

                return urlBody.Substring(0, i);
            }
            else if (urlBody.Contains(".garlevio.com"))
            {
                int i = urlBody.LastIndexOf(".garlevio.com");

                return urlBody.Substring(0, i);
            }
            else if (urlBody.Contains(".yk.com"))
            {
                int i = urlBody.LastIndexOf(".yk.com");

                return urlBody.Substring(0, i);
            }
            
            return string.Empty;
        }
    }
   
	// Use this for initialization
	void Start () 
    {
        instance = this;
        popupList.onSelectionChange = OnSelectionChange;
        // Applies the current selection first so the prefix input's visibility matches it before
        // the saved values are loaded.
        OnSelectionChange(popupList.selection);
        LoadData();
	}
    void SaveData()
    {
        PlayerPrefs.SetString(whichOne, input.text);
        PlayerPrefs.SetString(serverPath, popupList.selection);
    }
    void LoadData()
    {
        string tmp = PlayerPrefs.GetString(whichOne);
        // Blank stored values leave the inspector defaults in place.
        if(tmp.Trim()!=string.Empty)
        {
            input.text = tmp;
        }
        tmp = PlayerPrefs.GetString(serverPath);
        if (tmp.Trim()!=string.Empty)
        {
            popupList.selection = tmp;
        }
    }
    public bool SaveServerPath()
    {
        bool b = false;
        // The choice is valid when the entry is a full host, or when it is a '.' suffix with a
        // non-empty prefix. The path is sent to NetWorkManager either way, but it is saved only
        // when valid.
        if ((popupList.selection[0] == '.' && input.text.Trim() != string.Empty) || popupList.selection[0] != '.')
        {
            b = true;
        }

        GameManager.GetInstance().NetWorkManager.SetNetWorkManagerPathAndPlateInfo(resultUrl, hostCode);
        
        if (b)
        {
            SaveData();
        }
        
        return b;
    }
    void OnSelectionChange(string item)
    {
        // Entries that start with '.' need a prefix, so the input is shown; otherwise the input is
        // cleared and hidden so urlBody uses the entry alone.
        if(item[0]=='.')
        {
            input.gameObject.SetActive(true);
        }
        else
        {
            input.text = string.Empty;
            input.gameObject.SetActive(false);
        }       
    }
    
}
