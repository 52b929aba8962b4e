/*
 * Detail window for one final matchup, opened with the CrossServerGuessGroupInfo that the final
 * window fetches. InitGuessWindow fills both players' names, levels and faces. It then spawns one
 * CrossServerContentOrg item per organism of each player under two tables, and appends the group's
 * reward tool name and description. The two guess buttons open CrossServerWindowGuessModel with
 * the stored gInfo and side 1 or 2. ShowWindowOrgTips places a single shared tooltip beside a
 * given item.
 */
using UnityEngine;

public class CrossServerGuessWindow : NGUI_windowBase
{
    public UILabel title;
    public UILabel RewardDesc;
    /// <summary>
    /// Static, so it can be read without a reference to this window.
    /// CrossServerFinalWindow.OpenGuessWindow writes it before requesting the group data.
    /// </summary>
    public static int CurrentGuessGroupID;

    public UISprite face_user_a;
    public UILabel name_user_a;
    public UISprite viplevel_user_a;
    public UILabel LV_user_a;
    public GameObject rootvipA;

    public UISprite face_user_b;
    public UILabel name_user_b;
    public UISprite viplevel_user_b;
    public UILabel LV_user_b;
    public GameObject rootvipB;

    public UITable rootA;
    public UITable rootB;

    public CrossServerWindowOrgTips windowOrgTips;

    private ToolInfo toolInfo;

    public GameObject RewardDescription;
    public UILabel rewardDescriptionLabel;

    /// <summary>
    /// Kept after InitGuessWindow so the guess buttons can pass the same group to the guess dialog.
    /// </summary>
    public CrossServerGuessGroupInfo gInfo;

    public void InitGuessWindow(CrossServerGuessGroupInfo guessGroupInfo)
    {
        gInfo = guessGroupInfo;
        title.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerFinalGuess01");

        RewardDesc.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@CrossServerFinalGuess02");

        //==================user_a====================
        name_user_a.text = guessGroupInfo.user_a.server_name + "  " + guessGroupInfo.user_a.nickname;

        LV_user_a.text = "LV: " + guessGroupInfo.user_a.grade;

        // Face sprite name is the part after the last slash with .jpg removed, e.g. a/b/12.jpg
        // gives 12. With no slash, LastIndexOf returns -1 and the whole string is used.
        string fidA = guessGroupInfo.user_a.fid;
        int posA = fidA.LastIndexOf("/");
        string resultA = fidA.Substring(posA + 1).Replace(".jpg", string.Empty);

        face_user_a.spriteName = resultA;




        //==================user_b====================
        name_user_b.text = guessGroupInfo.user_b.server_name + "  " + guessGroupInfo.user_b.nickname;
        LV_user_b.text = "LV: " + guessGroupInfo.user_b.grade;

        string fidB = guessGroupInfo.user_b.fid;
        int posB = fidB.LastIndexOf("/");
        string resultB = fidB.Substring(posB + 1).Replace(".jpg", string.Empty);

        face_user_b.spriteName = resultB;


        // Each organism gets its own window instance, parented to the table with zero position and
        // unit scale so the table's layout places it. Reposition re-lays the table after each
        // addition.
        foreach (CrossServerPlayerOrganisms org in guessGroupInfo.user_a.organisms)
        {

            GameObject obj = GameManager.GetInstance().NGUIManager.OpenWindow("CrossServerContentOrg");
            obj.transform.parent = rootA.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            obj.GetComponent<CrossServerContentOrg>().InitUI(org);
            obj.GetComponent<CrossServerContentOrg>().setFatherWindow(this);
            rootA.Reposition();
        }

        foreach (CrossServerPlayerOrganisms org in guessGroupInfo.user_b.organisms)
        {

            GameObject obj = GameManager.GetInstance().NGUIManager.OpenWindow("CrossServerContentOrg");
            obj.transform.parent = rootB.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            obj.GetComponent<CrossServerContentOrg>().InitUI(org);
            obj.GetComponent<CrossServerContentOrg>().setFatherWindow(this);
            rootB.Reposition();
        }
        // reward must be a numeric tool id string, since int.Parse throws on anything else. The
        // name and description are appended with NGUI color tags (green name, white description)
        // to whatever the label already holds.
        toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(int.Parse(guessGroupInfo.reward));
        rewardDescriptionLabel.text += "[46EA0C]" + toolInfo.ToolName + "\n";
        rewardDescriptionLabel.text += "[FFFFFF]" + toolInfo.ToolDescribe;

    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);


        // The two guess buttons differ only in the side number, 1 or 2, passed to the dialog's
        // Init. The dialog also receives this window as lastWindow.
        if (gameObjName == "ButtonGuessA")
        {
            GameObject go = GameManager.GetInstance().NGUIManager.OpenWindow("CrossServerWindowGuessModel");
            go.GetComponent<CrossServerWindowGuessModel>().Init(gInfo, 1);
            go.GetComponent<CrossServerWindowGuessModel>().lastWindow = this;
        }
        else if (gameObjName == "ButtonGuessB")
        {

            GameObject go = GameManager.GetInstance().NGUIManager.OpenWindow("CrossServerWindowGuessModel");
            go.GetComponent<CrossServerWindowGuessModel>().Init(gInfo, 2);
            go.GetComponent<CrossServerWindowGuessModel>().lastWindow = this;
        }
        else if (gameObjName == "ButtonClose")
        {
            HideWindow(true);
        }


    }

    /// <summary>
    /// Moves the tooltip under the target's parent, at the target's x and y with z fixed at -50,
    /// then fills and shows it. Returns without doing anything when no tooltip is assigned.
    /// </summary>
    public void ShowWindowOrgTips(string name, string level, Transform transform)
    {
        if (windowOrgTips == null)
        {
            return;
        }

        windowOrgTips.transform.parent = transform.parent;
        windowOrgTips.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -50);
        windowOrgTips.InitUI(name, level);
        windowOrgTips.gameObject.SetActive(true);
    }

    public void HideWindowOrgTips()
    {
        windowOrgTips.gameObject.SetActive(false);
    }

    public void ShowRewardDescription()
    {
        RewardDescription.SetActive(true);
    }

    public void HideRewardDescrition()
    {
        RewardDescription.SetActive(false);
    }






}
