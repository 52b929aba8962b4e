using UnityEngine;

/// <summary>
/// 跨服决赛竞猜榜
/// </summary>
public class CrossServerFinalGuessRankWindow : NGUI_windowBase
{
    public UILabel MyAmountLabel;
    public UIGrid RankRoot;
    public GameObject GuessRankButtonTemplate;

    public void InitFinalGuessRankWindow(CrossServerGuessRankInfo guessRankInfo)
    {
        SetWindowCollider();
        MyAmountLabel.text = guessRankInfo.my_amount.ToString();

        NGUIManager.ClearUIGrid(RankRoot);
        foreach (CrossServerGuessRankPlayerInfo player in guessRankInfo.ranks)
        {
            CreateRankButton(player);
        }
        RankRoot.repositionNow = true;
    }

    /// <summary>
    /// 创建竞猜榜的一行: 名次,头像,VIP,服务器,昵称,竞猜收益
    /// </summary>
    private void CreateRankButton(CrossServerGuessRankPlayerInfo player)
    {
        GameObject go = Instantiate(GuessRankButtonTemplate) as GameObject;
        go.SetActive(true);
        go.transform.parent = RankRoot.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        go.transform.FindChild("rank").GetComponent<UILabel>().text = player.rank.ToString();
        go.transform.FindChild("name").GetComponent<UILabel>().text = player.nickname;
        go.transform.FindChild("server").GetComponent<UILabel>().text = player.server_name;
        go.transform.FindChild("amount").GetComponent<UILabel>().text = player.amount.ToString();

        UILabel vip = go.transform.FindChild("vip").GetComponent<UILabel>();
        if (player.VIPIsTimeOut())
        {
            vip.gameObject.SetActive(false);
        }
        else
        {
            vip.text = "VIP" + player.vip_grade;
        }

        string face = player.fid;
        if (face.Contains("http"))
        {
            int pos = face.LastIndexOf("/");
            face = face.Substring(pos + 1).Replace(".jpg", string.Empty);
        }
        go.transform.FindChild("face").GetComponent<UISprite>().spriteName = face;
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        if (gameObjName == "ButtonClose")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            HideWindow(true);
        }
    }
}
