/*
 * Fills in one player chat entry. It sets the message text and marks a private message from
 * another player with a green background. It then looks up the sender's base info and fills the
 * name, icon, level, VIP and rank badges, and sizes the background. The info may be returned at
 * once or handed to a callback. Both paths end in init, and the callback reuses the text already
 * in the label.
 */
using UnityEngine;



public class PVZ_ButtonNormalChatMessage : MonoBehaviour
{
    public string id;
    public UILabel PlayerName;
    public UISprite PlayerIconSprite;
    public UILabel PlayerLevel;
    public UISprite PlayerVipLeve;
    public UISprite PlayerVipBg;
    public UISprite PlayerVipWord;
    public UISprite PlayerRankBg;
    public UILabel PlayerRank;
    public UISprite LineBg;
    public UILabel textLabel;
    /// <summary>
    /// Set by Init before any call to init, because init reads it to choose between the private and
    /// normal layouts.
    /// </summary>
    bool isPrivate = false;
    public GameObject PlayerRankObj;
    public GameObject PlayerLevelObj;

    public void Init(Message ms)
    {
        textLabel.text = ms.getText();
        // A type-3 message whose sender ID differs from the local player's ID counts as private.
        // Messages of other types, and the player's own messages, keep the default background.
        if (ms.getSrcID() != GameManager.GetInstance().PlayerManager.playerInfo.player_ID.ToString()&&ms.getType()==3)
        {
            LineBg.spriteName = "GreenBg";
            isPrivate = true;
        }
        // When this returns null, nothing is filled here. Filling is left to
        // OnGetRequestPlayerBaseInfo, which is passed in as the callback.
        PlayerDataClass.PlayerBaseInfo playerInfo = GameManager.GetInstance().ChatManager.GetChatPlayerInfoById(UnityUtilty.ConvertData<int>(ms.getSrcID()), OnGetRequestPlayerBaseInfo);
        if (null != playerInfo)
        {
            init(playerInfo, ms.getText());
        }
    }

    void OnGetRequestPlayerBaseInfo(PlayerDataClass.PlayerBaseInfo playerInfo)
    {
        if (playerInfo == null)
        {
            Debug.LogError("OnNeedRequestPlayerBaseInfo is null...........");
            return;
        }

        // Uses the label text that Init set before the lookup, so the callback needs no copy of
        // the message.
        init(playerInfo, textLabel.text);
    }

    public void init(PlayerDataClass.PlayerBaseInfo playerInfo, string Inputtext)
    {
        id = playerInfo.player_ID.ToString();

        // 初始化玩家名字
        if (PlayerName != null)
        {
            // The private layout hides level and rank, moves the name to x = 50 and appends a
            // whisper phrase to the name.
            if (isPrivate)
            {
                PlayerLevelObj.gameObject.SetActive(false);
                PlayerRankObj.gameObject.SetActive(false);
                this.PlayerName.transform.localPosition = new Vector3(50,this.PlayerName.transform.localPosition.y,this.PlayerName.transform.localPosition.z);
                PlayerName.text = playerInfo.name + " 悄悄对你说：";
            }else
            {
                PlayerName.text = playerInfo.name;
                // Puts the rank badge 30 units past the end of the name, so it must run after the
                // name text is set. For example, a name at x 0 that is 80 wide puts the rank at x
                // 110.
                this.PlayerRankObj.transform.localPosition = new Vector2(this.PlayerName.transform.localPosition.x + this.PlayerName.labelSizePixel.x + 30, this.PlayerRankObj.transform.localPosition.y);
            }
        }

        // 初始化用户头像
        if (PlayerIconSprite != null)
        {
            // The icon object is renamed with the player's ID and name, and its sprite is chosen
            // by the head ID as a string.
            PlayerIconSprite.name = "PlayerIcon_" + playerInfo.player_ID + "_" + playerInfo.name;
            PlayerIconSprite.spriteName = playerInfo.head_id.ToString();
        }

        // 初始化等级
        if (PlayerLevel != null)
        {
            PlayerLevel.text = playerInfo.level.ToString();
        }

        //初始化VIP信息
        if (PlayerVipLeve != null && PlayerVipBg != null)
        {
            // A VIP level above 0 picks the sprite named after that level. A level of 0 or below
            // hides the VIP background, level and word sprites.
            if (playerInfo.VIP_level > 0)
            {
                PlayerVipLeve.spriteName = playerInfo.VIP_level.ToString();
            }
            else
            {
                PlayerVipBg.gameObject.SetActive(false);
                PlayerVipLeve.gameObject.SetActive(false);
                PlayerVipWord.gameObject.SetActive(false);
            }
        }

        // 初始化排名信息
        if (PlayerRank != null && PlayerRankBg != null)
        {
            // Ranks 1 to 100 show their number with a background: 1–3 Gold, 4–10 Silver and 11–100
            // Bronze, so rank 7 gets Silver. Any other rank, including 0 or one above 100, hides
            // the whole rank object.
            if (playerInfo.rank <= 100 && playerInfo.rank > 0)
            {
                PlayerRank.text =playerInfo.rank.ToString();
                if (playerInfo.rank >= 1 && playerInfo.rank <= 3)
                {
                    PlayerRankBg.spriteName = "RankGold";
                }
                if (playerInfo.rank >= 4 && playerInfo.rank <= 10)
                {
                    PlayerRankBg.spriteName = "Silver";
                }
                if (playerInfo.rank >= 11 && playerInfo.rank <= 100)
                {
                    PlayerRankBg.spriteName = "Bronze";
                }
            }
            else
            {  
                PlayerRankObj.gameObject.SetActive(false);
            }

        }


        // The background scale follows the message label plus 35 by 20 of padding. For example, a
        // 200×30 label gives 235×50.
        if (LineBg != null)
            LineBg.transform.localScale = new Vector2(textLabel.labelSizePixel.x + 35, textLabel.labelSizePixel.y + 20);
    }
}
