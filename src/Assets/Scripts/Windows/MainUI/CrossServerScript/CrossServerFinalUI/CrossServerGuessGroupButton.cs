/*
 * Shows one matchup of the cross-server final in the guess-reward list and lets the player bet on
 * it or claim its reward. InitGuessGroupButton stores the group data, and InitUI renders it once.
 * The render sets the stage and box sprites, both players' server, name and VIP, the winner and
 * guess marks, the result badge, and which of three action buttons is visible. Only the to-guess
 * and receive-reward states get click handlers. Both handlers pass the group id to the parent
 * window, cast as CrossServerFinalGuessRewardWindow, which sends the request.
 */
using UnityEngine;



public class CrossServerGuessGroupButton : NGUI_buttonBase
{

    public UISprite result;
    public UISprite stage;
    public GameObject buttonHaveGuessed;
    public UIButton buttonToGuess;
    public UIButton buttonReceiveReward;

    public UILabel boxNum;
    public UISlicedSprite lucky;


    public UILabel server_a;
    public UILabel name_a;
    public UISprite face_a;
    public UILabel vip_a;
    public UISprite win_a;  //胜
    public UISprite guess_a;  //猜测

    public UILabel server_b;
    public UILabel name_b;
    public UISprite face_b;
    public UILabel vip_b;
    public UISprite win_b;
    public UISprite guess_b;


    /// <summary>
    /// Group rendered by InitUI and read again by the click handlers, so it must be set through
    /// InitGuessGroupButton before any click.
    /// </summary>
    CrossServerFinalGuessInfo eachGroup;

    //-----------------------------------------------------


    public void InitGuessGroupButton(CrossServerFinalGuessInfo eachGroup)
    {
        this.eachGroup = eachGroup;
        InitUI();
    }

    private void InitUI()
    {

        // Each stage picks a sprite and a width (90, 90, 75 or 60). Stage values outside 1 to 4
        // leave the sprite and scale as they were.
        switch (eachGroup.stage)
        {
            case 1:
                stage.spriteName = "04";
                stage.transform.localScale = new Vector3(90, 26, 1);
                break;
            case 2:
                stage.spriteName = "03";
                stage.transform.localScale = new Vector3(90, 26, 1);
                break;
            case 3:
                stage.spriteName = "01";
                stage.transform.localScale = new Vector3(75, 26, 1);
                break;
            case 4:
                stage.spriteName = "02";
                stage.transform.localScale = new Vector3(60, 26, 1);
                break;

        }

        // Box count shown for the group's type: 1, 4 or 8. Any other type leaves the label
        // unchanged.
        switch (eachGroup.type)
        {
            case 1: //铜
                boxNum.text = "1";
                break;
            case 2: //银
                boxNum.text = "4";
                break;
            case 3: //金
                boxNum.text = "8";
                break;
        }

        // lucky 0 hides the badge. Values 1 and 2 only swap its sprite and do not re-activate it.
        switch (eachGroup.lucky)
        {
            case 0:  //not lottery
                lucky.gameObject.SetActive(false);
                break;
            case 1:
                lucky.spriteName = "reward1";
                break;
            case 2:
                lucky.spriteName = "reward2";
                break;

        }


        server_a.text = eachGroup.user_a.server_name;
        server_b.text = eachGroup.user_b.server_name;

        name_a.text = eachGroup.user_a.nickname;
        name_b.text = eachGroup.user_b.nickname;
        // When VipIsTimeOut returns true the VIP label is hidden. Otherwise it reads, for example,
        // VIP5 for vip_grade 5.
        if (eachGroup.user_a.VipIsTimeOut())
        {
            vip_a.gameObject.SetActive(false);
        }
        else
        {
            vip_a.text = "VIP" + eachGroup.user_a.vip_grade;
        }

        if (eachGroup.user_b.VipIsTimeOut())
        {
            vip_b.gameObject.SetActive(false);
        }
        else
        {
            vip_b.text = "VIP" + eachGroup.user_b.vip_grade;
        }

        // Marks are shown by scaling to 36x36 and hidden by scaling to zero. A winner equal to
        // user_a.new_id shows only win_a. A winner of 0, or an id matching neither player, hides
        // both.
        if (eachGroup.winner == eachGroup.user_a.new_id)
        {
            win_a.transform.localScale = new Vector3(36, 36, 1);
            win_b.transform.localScale = UnityUtilty.GetVector3Zero();
        }
        else if (eachGroup.winner == eachGroup.user_b.new_id)
        {
            win_b.transform.localScale = new Vector3(36, 36, 1);
            win_a.transform.localScale = UnityUtilty.GetVector3Zero();
        }
        else
        {
            win_b.transform.localScale = UnityUtilty.GetVector3Zero();
            win_a.transform.localScale = UnityUtilty.GetVector3Zero();
        }

        // Same scaling scheme for the player's own pick; my_guess 0 hides both marks.
        if (eachGroup.my_guess == eachGroup.user_a.new_id)
        {
            guess_a.transform.localScale = new Vector3(36, 36, 1);
            guess_b.transform.localScale = UnityUtilty.GetVector3Zero();
        }
        else if (eachGroup.my_guess == eachGroup.user_b.new_id)
        {
            guess_b.transform.localScale = new Vector3(36, 36, 1);
            guess_a.transform.localScale = UnityUtilty.GetVector3Zero();
        }
        else
        {
            guess_b.transform.localScale = UnityUtilty.GetVector3Zero();
            guess_a.transform.localScale = UnityUtilty.GetVector3Zero();
        }



        // Checked in order, so my_guess 0 gives 011 even when a winner exists. Next, a guess with
        // winner 0 gives 012. Otherwise a matching guess gives 09 and a wrong one 010, both at the
        // wider 136 width.
        if (eachGroup.my_guess == 0)
        {
            result.spriteName = "011";
            result.transform.localScale = new Vector3(100, 36, 1);
        }
        else if (eachGroup.my_guess != 0 && eachGroup.winner == 0)
        {
            result.spriteName = "012";
            result.transform.localScale = new Vector3(100, 36, 1);
        }
        else if (eachGroup.my_guess != 0 && eachGroup.my_guess == eachGroup.winner)
        {
            result.spriteName = "09";
            result.transform.localScale = new Vector3(136, 36, 1);
        }
        else if (eachGroup.my_guess != 0 && eachGroup.my_guess != eachGroup.winner)
        {
            result.spriteName = "010";
            result.transform.localScale = new Vector3(136, 36, 1);
        }

        // Only an open group with no guess shows buttonToGuess, and only a correct guess with
        // award 0 shows buttonReceiveReward. A group with a winner but no guess, or a correct
        // guess whose award is neither 0 nor 1, matches no branch and leaves the buttons as they
        // were.
        if (eachGroup.my_guess == 0 && eachGroup.winner == 0)
        {
            buttonToGuess.gameObject.SetActive(true);
            buttonHaveGuessed.gameObject.SetActive(false);
            buttonReceiveReward.gameObject.SetActive(false);
            InitToGuessEvent();
        }
        else if (eachGroup.my_guess != 0 && eachGroup.winner == 0) //猜了 没完
        {
            buttonToGuess.gameObject.SetActive(false);
            buttonHaveGuessed.gameObject.SetActive(false);
            buttonReceiveReward.gameObject.SetActive(false);
        }
        else if (eachGroup.my_guess != 0 && eachGroup.my_guess != eachGroup.winner)//猜了 猜错了
        {
            buttonToGuess.gameObject.SetActive(false);
            buttonHaveGuessed.gameObject.SetActive(false);
            buttonReceiveReward.gameObject.SetActive(false);

        }
        else if (eachGroup.my_guess != 0 && eachGroup.my_guess == eachGroup.winner && eachGroup.award == 0)//猜了 猜对了 未领奖
        {
            buttonToGuess.gameObject.SetActive(false);
            buttonHaveGuessed.gameObject.SetActive(false);
            buttonReceiveReward.gameObject.SetActive(true);
            InitRecieveEvent();
        }
        else if (eachGroup.my_guess != 0 && eachGroup.my_guess == eachGroup.winner && eachGroup.award == 1)//猜了 猜对了 已领奖
        {
            buttonToGuess.gameObject.SetActive(false);
            buttonHaveGuessed.gameObject.SetActive(true);
            buttonReceiveReward.gameObject.SetActive(false);
        }



    }

    /// <summary>
    /// onClick is assigned, not added to, so a later InitUI call replaces the handler instead of
    /// stacking a second one.
    /// </summary>
    private void InitToGuessEvent()
    {
        UIEventListener.Get(buttonToGuess.gameObject).onClick = delegate (GameObject go)
            {
                Debug.Log("eachGroup.id:::" + eachGroup.id);

                (this.fatherWindow as CrossServerFinalGuessRewardWindow).RequestOpenGuessWindow(eachGroup.id);

                // Hides the child named ButtonToGuess as soon as the request is issued, without
                // waiting for the server reply.
                this.transform.FindChild("ButtonToGuess").gameObject.SetActive(false);

            };
    }

    private void InitRecieveEvent()
    {
        // RequestGetGuessAward receives null as its second argument. The buttons switch to the
        // already-guessed look right away, not on the reply.
        UIEventListener.Get(buttonReceiveReward.gameObject).onClick = delegate (GameObject go)
        {
            //领取奖励代码
            (this.fatherWindow as CrossServerFinalGuessRewardWindow).RequestGetGuessAward(eachGroup.id, null);
            buttonToGuess.gameObject.SetActive(false);
            buttonHaveGuessed.gameObject.SetActive(true);
            buttonReceiveReward.gameObject.SetActive(false);
        };
    }
}
