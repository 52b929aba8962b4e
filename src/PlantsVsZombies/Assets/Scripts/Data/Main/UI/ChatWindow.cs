/*
 * Runs a chat panel that slides in from the side of the screen, with tab buttons for the all,
 * world and private channels, a message table, an input line, a channel picker and a popup menu
 * for another player. Clicks reach ButtonEventBase and are routed by the clicked GameObject's
 * name. The panel's position is the x of offsetChat: -222 when closed and 480 when open. A click
 * on the arrow or a drag of the icon drives it there through iTween. Each tween first stores a
 * one-shot OnMoveFinishEvent, which MoveWindowComplet runs at the end. InitChatWindow must run
 * before messages arrive, because it stores the ChatWindowControl and creates the normal-message
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ChatWindow : NGUI_windowBase
{
    /// <summary>
    /// Tab backgrounds. The selected tab shows the "SelectedTagBtn1" sprite, and each changeTo
    /// method also reads that sprite as its "already selected" check.
    /// </summary>
    public UISlicedSprite m_All;
    public UISlicedSprite m_World;
    public UISlicedSprite m_Private;
    public UISlicedSprite m_League;

    /// <summary>
    /// Tab captions. Ri moves each one together with its tab.
    /// </summary>
    public UILabel m_AllWord;
    public UILabel m_WorldWord;
    public UILabel m_PrivateWord;
    public UILabel m_LeagueWord;

    #region AddWindow tag var
    /// <summary>
    /// The tab being selected now and the tab selected before it; Ri swaps their styling. Start and
    /// InitChatWindow set the previous tab to All.
    /// </summary>
    private UISlicedSprite m_SelBtn;
    private UISlicedSprite m_LastBtn;
    private UILabel m_SelWord;
    private UILabel m_LastWord;

    /// <summary>
    /// The selected tab is 50 units tall instead of 40 and sits 5.67 units higher.
    /// </summary>
    private Vector3 m_SelBtnScale = new Vector3(100f, 50f, 1f);
    private Vector3 m_BtnScale = new Vector3(100f, 40f, 1f);

    private Vector3 m_SelBtnPos = new Vector3(0f, 5.67f, 0f);
    private Vector3 m_BtnPos = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// The caption of the selected tab moves from y -4.5 up to y 2, so it follows its raised tab.
    /// </summary>
    private Vector3 m_SelWordBtnPos = new Vector3(-1.4f, 2f, -16f);
    private Vector3 m_BtnWordPos = new Vector3(-1.4f, -4.5f, -16f);
    #endregion

    #region tag fun
    /// <summary>
    /// Returns at once if the All tab already shows the selected sprite. Otherwise it restyles only
    /// when the previous tab is a different one, then records All as the previous tab for the next
    /// switch.
    /// </summary>
    public void changeToAll()
    {
        if (m_All.spriteName == "SelectedTagBtn1")
        {
            return;
        }
        m_SelBtn = m_All;
        m_SelWord = m_AllWord;
        if (m_LastBtn != m_All && m_LastWord != m_AllWord)
        {
            Ri(m_SelBtn, m_LastBtn, m_SelWord, m_LastWord);
            m_LastBtn = m_All;
            m_LastWord = m_AllWord;
        }
    }

    /// <summary>
    /// Same steps as changeToAll, for the World tab.
    /// </summary>
    public void changeToWorld()
    {
        if (m_World.spriteName == "SelectedTagBtn1")
        {
            return;
        }
        m_SelBtn = m_World;
        m_SelWord = m_WorldWord;
        if (m_LastBtn != m_World && m_LastWord != m_WorldWord)
        {
            Ri(m_SelBtn, m_LastBtn, m_SelWord, m_LastWord);
            m_LastBtn = m_World;
            m_LastWord = m_WorldWord;
        }
    }

    /// <summary>
    /// Same steps for the Private tab. PrivateChatToOther calls it too when a private chat is
    /// started from the player menu.
    /// </summary>
    public void changeToPrivate()
    {
        if (m_Private.spriteName == "SelectedTagBtn1")
        {
            return;
        }
        m_SelBtn = m_Private;
        m_SelWord = m_PrivateWord;
        if (m_LastBtn != m_Private && m_LastWord != m_Private)
        {
            Ri(m_SelBtn, m_LastBtn, m_SelWord, m_LastWord);
            m_LastBtn = m_Private;
            m_LastWord = m_PrivateWord;
        }
    }

    /// <summary>
    /// Same steps for the League tab. None of the names handled by ButtonEventBase in this class
    /// lead here.
    /// </summary>
    public void changeToLeague()
    {
        if (m_League.spriteName == "SelectedTagBtn1")
        {
            return;
        }
        m_SelBtn = m_League;
        m_SelWord = m_LeagueWord;
        if (m_LastBtn != m_League && m_LastWord != m_LeagueWord)
        {
            Ri(m_SelBtn, m_LastBtn, m_SelWord, m_LastWord);
            m_LastBtn = m_League;
            m_LastWord = m_LeagueWord;
        }
    }

    /// <summary>
    /// Sets the selected sprite, position and scale on SelBtn and resets Btn to the plain tab.
    /// Captions only move; their scale is left as it is.
    /// </summary>
    public void Ri(UISlicedSprite SelBtn, UISlicedSprite Btn, UILabel SelWord, UILabel Word)
    {
        SelBtn.spriteName = "SelectedTagBtn1";
        Btn.spriteName = "TagBtn1";

        SelBtn.transform.localPosition = m_SelBtnPos;
        Btn.transform.localPosition = m_BtnPos;

        SelBtn.transform.localScale = m_SelBtnScale;
        Btn.transform.localScale = m_BtnScale;

        ///change word
        SelWord.transform.localPosition = m_SelWordBtnPos;
        Word.transform.localPosition = m_BtnWordPos;

    }
    #endregion

    #region smallMenu
    #region ChatPanelInit

    /// <summary>
    /// Widgets of the player popup menu, filled by initOtherInfo.
    /// </summary>
    public UILabel m_PlayerLevel;
    public UILabel m_PlayerName;
    public UILabel m_PlayerRank;
    public UILabel m_PlayerRate;
    public UISprite m_PlayerIcon;
    public UISprite m_PlayerVip;
    #endregion
    /// <summary>
    /// Shows another player's level, name, rank and win rate as text. The head id becomes the icon
    /// sprite name, and the VIP level becomes a sprite name such as "VIP3".
    /// </summary>
    public void initOtherInfo(PlayerDataClass.PlayerBaseInfo playerInfo)
    {
        m_PlayerLevel.text = playerInfo.level.ToString();
        m_PlayerName.text = playerInfo.name.ToString();
        m_PlayerRank.text = playerInfo.rank.ToString();
        m_PlayerRate.text = playerInfo.win_rate.ToString();

        // Stores the id and name in the icon's GameObject name, e.g. "PlayerIcon_42_Ann_B".
        // ButtonEventBase splits it into at most three parts, so the name keeps its underscores:
        // id 42, name "Ann_B".
        m_PlayerIcon.name = "PlayerIcon_" + playerInfo.player_ID + "_" + playerInfo.name;
        m_PlayerIcon.spriteName = playerInfo.head_id.ToString();

        m_PlayerVip.spriteName = "VIP" + playerInfo.VIP_level.ToString();
    }


    /// <summary>
    /// ShowMenu passes this to GetChatPlayerInfoById as a callback, so the menu can be filled when
    /// the info arrives. A null result is ignored.
    /// </summary>
    private void OnNeedRequestOtherBaseInfo(PlayerDataClass.PlayerBaseInfo playerInfo)
    {
        if (playerInfo == null)
        {
            return;
        }
        Debug.LogError("playerInfo::" + playerInfo.player_ID);
        initOtherInfo(playerInfo);
    }

    #endregion

    /// <summary>
    /// Seeds the previous tab as All, so the first tab switch has a button to restyle back.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        m_LastBtn = m_All;
        m_LastWord = m_AllWord;

    }


    #region ChatWindow

    public UIInput ChatInput;

    /// <summary>
    /// Number prefixed to the names of new message and warning objects. It goes up by one for each
    /// object and is reset to 1 when the table is cleared.
    /// </summary>
    public int messageCount = 1;

    /// <summary>
    /// currentChannel decides where Submit sends. currentShowChannel is the set of messages the
    /// table shows; changeChannel does nothing more when asked for the same one.
    /// </summary>
    public InputChannel currentChannel;
    public ShowChannel currentShowChannel;



    public UITable messageTable;

    public UIPanel menu;
    public GameObject smallchanell;

    /// <summary>
    /// The warning list is created lazily in AddWarningMessageButton. The normal list is created in
    /// InitChatWindow and released in OnDisable.
    /// </summary>
    private List<PVZ_ButtonWarningChatMessage> m_warningMeassageButtonList;
    private List<PVZ_ButtonNormalChatMessage> m_normalMessageButtonList;


    /// <summary>
    /// Prefabs that InstantiateTalkContent clones for own, other-player and system messages.
    /// </summary>
    public GameObject MySelfTalkContent;
    public GameObject OtherTalkContent;
    public GameObject SystemTalkcontet;

    public UIButton btn_channel;

    public UIScrollBar scroll;

    public UIDraggablePanel textFieldPanel;

    private ChatWindowControl chatWinControl;

    public GameObject ChatWindowObj;//控制聊天窗口
    public UIButton AddFriendBtn;

    /// <summary>
    /// Id of the player whose menu is open. ShowMenu sets it and AddFriend reads it.
    /// </summary>
    private int otherId;

    /// <summary>
    /// Name taken from the clicked icon's object name; the private-chat menu button uses it.
    /// </summary>
    public string OtherPlayerName;

    public UIPanel CenterPanel;
    public UIButton ChatIconButton;//聊天窗口的拖动按钮

    /// <summary>
    /// After the base opening animation ends, calls the optional OnFinishAnimationOpenWindow hook.
    /// </summary>
    public override void OnStartAnimComplete()
    {
        base.OnStartAnimComplete();

        if (OnFinishAnimationOpenWindow != null)
        {
            OnFinishAnimationOpenWindow();
        }
    }

    public void InitChatWindow(ChatWindowControl chatControl, InputChannel inputChannel, ShowChannel showChannel)
    {

        // Writes the localized tab captions each time the window is initialised.
        tagAllWord.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat3");
        tagWorldWord.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat0");
        tagPrivateWord.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat1");

        // Resets the previous tab to All, matching Start.
        m_LastBtn = m_All;
        m_LastWord = m_AllWord;

        chatWinControl = chatControl;

        currentChannel = inputChannel;
        currentShowChannel = showChannel;

        // Falls back to the first UIInput among the children when none is assigned.
        if (ChatInput == null)
        {
            ChatInput = GetComponentInChildren<UIInput>();
        }
        chatInputWord.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS217");
        // A new list each time. OnDisable drops it, so InitChatWindow must run again before new
        // messages are added.
        m_normalMessageButtonList = new List<PVZ_ButtonNormalChatMessage>();

        // Hooks the drag and press listeners on the chat icon.
        DragChatWindow();

        //注册ChatMessage数量发生改变的事件
        chatWinControl.OnChatMessageCountChangeEvent = (int count) =>
        {
            // The bubble is shown for a count above zero and hidden at zero or below. Plain
            // assignment replaces any handler set earlier.
            if (count > 0)
            {
                SetChatBubbleIsVisible(true);
                Debug.LogError("show bulle...........222");
            }
            else
            {
                Debug.LogError("hide  bulle...........");
                SetChatBubbleIsVisible(false);
            }
        };
    }

    /// <summary>
    /// Shows or hides the PaoPao bubble object.
    /// </summary>
    public void SetChatBubbleIsVisible(bool isVisible)
    {
        PaoPao.gameObject.SetActive(isVisible);
    }

    /// <summary>
    /// Clears and drops the normal-message list. InitChatWindow is the only place that creates it
    /// again.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        m_normalMessageButtonList.Clear();
        m_normalMessageButtonList = null;
    }

    /// <summary>
    /// Each name check is a separate if, so any check whose name matches runs. Only the Button_Chat
    /// branch returns early.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);

        // The All tab changes only what is shown. World and Private also set the input channel.
        if (button.name == "SelButton_All")
        {
            changeToAll();
            changeChannel(ShowChannel.all);
        }
        if (button.name == "Button_World")
        {
            changeToWorld();
            changeChannel(ShowChannel.world);
            changeInputChannel(InputChannel.world);
        }
        if (button.name == "Button_Private")
        {
            changeToPrivate();
            changeChannel(ShowChannel.personal);
            changeInputChannel(InputChannel.personal);

        }

        #region CenterPanel
        // Example: "PlayerIcon_7_Bob" gives playerId 7 and OtherPlayerName "Bob". The part after
        // the id must parse as an int.
        if (button.name.StartsWith("PlayerIcon"))
        {
            string[] strs = button.name.Split(new char[] { '_' }, 3);
            int playerId = int.Parse(strs[1]);
            Debug.LogError(">>>playerName:" + strs[2]);
            OtherPlayerName = strs[2];

            Debug.LogError("u click picon!");

            ShowMenu(playerId);
        }

        //发送信息
        if (button.name == "Button_Send")
        {
            // Sends the text in the input field to the current input channel.
            Submit();
        }

        //切换频道
        if (button.name == "Button_Channel")
        {
            Debug.LogError("u click btn_channel~~");
            // Opens the small channel picker.
            ShowSmallChannel();
        }
        // Picker choices update the channel button caption. They also pass the same localized text
        // to OnSelectionChange, which picks the channel by comparing strings.
        if (button.name == "SmallButton_World")
        {
            btn_channel.GetComponentInChildren<UILabel>().text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat4");
            OnSelectionChange(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat4"));


            HideSmallChannel();
        }

        if (button.name == "SmallButton_Private")
        {
            btn_channel.GetComponentInChildren<UILabel>().text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat5");
            OnSelectionChange(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat5"));
            HideSmallChannel();
        }
        #endregion
        #region chatWindow  
        // The arrow sprite doubles as the state. "NewChat1" is set when the panel is closed, so a
        // click opens it; "NewChat" is set when it is open, so a click closes it.
        if (button.name == "Button_Chat")
        {
            if (ShwoChatWindowBtn.spriteName == "NewChat1")
            {
                MoveChatWindow(MoveInOut.moveOut);
            }
            else if (ShwoChatWindowBtn.spriteName == "NewChat")
            {
                MoveChatWindow(MoveInOut.moveIn);               
            }
            // Returns so that none of the later name checks run for this button.
            return;
        }
        #endregion
        #region menu

        // Sends the friend request for otherId, which the last ShowMenu stored.
        if (button.name == "MenuButton_AddFriend")//加好友
        {
            AddFriend();
        }

        // Switches to private chat with the player from the clicked icon, then closes the menu.
        if (button.name == "MenuButton_PrivateChat")//私聊
        {
            Debug.LogError(">>>u click privateChat!");
            PrivateChatToOther(OtherPlayerName);
            HideMenu();
        }

        // Btn_Menu and menuBg both close the player menu.
        if (button.name == "Btn_Menu")
        {
            HideMenu();
        }

        if (button.name == "menuBg")
        {
            HideMenu();
        }
        #endregion

        // A click on the picker background closes the picker.
        if (button.name == "ChannelBg")
        {
            HideSmallChannel();
        }
    }

    /// <summary>
    /// 聊天窗口的拖动按钮监听
    /// </summary>
    private void DragChatWindow()
    {
        // No listeners are attached when the icon is not assigned.
        if (ChatIconButton != null)
        {
            // A drag counts only when the horizontal delta, scaled by ScreenScaleX, exceeds
            // StartDragValue (0.5 by default). Smaller movements are ignored.
            UIEventListener.Get(ChatIconButton.gameObject).onDrag += (GameObject go, Vector2 vector) =>
            {
                if (Mathf.Abs(vector.x * GameManager.GetInstance().NGUIManager.ScreenScaleX) > StartDragValue)
                {
                    // A drag event while the button is not pressed ends a drag in progress: it
                    // stops the tween and snaps the panel to one end.
                    if (!isPressChatWin)//如果没有点到按钮
                    {
                        if (isDraging)//如果正在拖动，则随便回到原来开始的地方
                        {
                            iTween.Stop(base.gameObject);
                            isDraging = false;
                            MoveFromCurrentPos();

                        }
                    }
                    else//如果点到按钮，且在拖动
                    {
                        // While the button is pressed, it stops any tween, moves the panel by the
                        // delta and enlarges the collider.
                        iTween.Stop(base.gameObject);
                        isDraging = true;
                        MoveChatWindow(vector);
                        ChangeBoxColider(isDraging);
                    }
                }
            };

            // Releasing the button after a drag snaps the panel to an end. The collider size
            // follows isDraging in either case.
            UIEventListener.Get(ChatIconButton.gameObject).onPress = (GameObject go, bool isPress) =>
            {
                isPressChatWin = isPress;//按钮没按下
                if (!isPress && isDraging)
                {
                    isDraging = false;
                    MoveFromCurrentPos();
                }

                ChangeBoxColider(isDraging);

            };
        }
    }

    /// <summary>
    /// 根据聊天窗口是否拖动来开闭对应的碰撞体大小
    /// </summary>
    /// <param name="isMove"></param>
    private void ChangeBoxColider(bool isMove)
    {
        // While dragging, the collider is a 480×640 box centred at (204,-9). Otherwise it is the
        // 60×82 icon box centred at (-3,-9).
        if (isMove)//拖动时
        {
            (ChatIconButton.collider as BoxCollider).size = new Vector2(480, 640);
            (ChatIconButton.collider as BoxCollider).center = new Vector2(204, -9);
        }
        else//未拖动时
        {
            (ChatIconButton.collider as BoxCollider).size = new Vector2(60, 82);
            (ChatIconButton.collider as BoxCollider).center = new Vector2(-3, -9);
        }
    }

    private bool isPressChatWin = false;//聊天窗口的拖动按钮是否按下
    /// <summary>
    /// Factor used with Time.deltaTime as the Lerp weight in the drag move.
    /// </summary>
    private float dragSpeed = 50;//聊天窗口的速度
    private void MoveChatWindow(Vector2 vector)
    {
        // The target is the current position shifted by the horizontal drag delta; y and z stay
        // the same.
        Vector3 newPos = offsetChat.transform.localPosition + new Vector3(vector.x, 0, 0);

        // Adds up delta × frame time. Its sign and size tell MoveFromCurrentPos which end to snap
        // to. Example: a delta of 10 at 0.02 s adds 0.2.
        dragValue += Time.deltaTime * vector.x;

        // The weight is deltaTime × 50; at 0.016 s that is 0.8, so the panel covers 80% of the
        // delta. Vector3.Lerp clamps weights above 1, so slower frames move the full delta.
        newPos = Vector3.Lerp(offsetChat.transform.localPosition, newPos, Time.deltaTime * dragSpeed);

        // Past 480 the panel is clamped and counted as open. Below -222 it is clamped and counted
        // as closed.
        if (newPos.x > 480)
        {
            newPos.x = 480;

            OnMoveOutCompleteHandle();
        }
        if (newPos.x < -222)
        {
            newPos.x = -222;

            OnMoveInCompleteHandle();
        }

        offsetChat.transform.localPosition = newPos;
    }

    /// <summary>
    /// Closed state: shows the "NewChat1" arrow, clears the open and moving flags, then runs the
    /// base closing completion.
    /// </summary>
    private void OnMoveInCompleteHandle()
    {
        ShwoChatWindowBtn.spriteName = "NewChat1";
        isOpen = false;
        isMoving = false;

        base.OnOverAnimComplete();
    }

    /// <summary>
    /// Saves the count of unshown personal messages before resetting it, so NowtempMsgCount can
    /// still report it after the panel opens.
    /// </summary>
    public void OnMoveOutCompleteHandle()
    {
        tempMsgCount = chatWinControl.NowPersonalMessageNotShowCount();
        ShwoChatWindowBtn.spriteName = "NewChat";
        isOpen = true;
        chatWinControl.ResetPersonalMessageCount();
        isMoving = false;
    }

    /// <summary>
    /// 移动聊天窗口，直接点按钮开关窗口
    /// </summary>
    /// <param name="moveAction"></param>
    public void MoveChatWindow(MoveInOut moveAction)
    {
        // Clicks are ignored while a move is running. The completion handlers and
        // MoveWindowComplet clear the flag.
        if (isMoving)
        {
            return;
        }
        isMoving = true;

        switch (moveAction)
        {
            case MoveInOut.moveIn:
                // Stores the completion action before starting the tween, so MoveWindowComplet can
                // run it.
                OnMoveFinishEvent = () =>
                {
                    OnMoveInCompleteHandle();
                };

                // Tweens x from its current value to -222 in 0.4 s after a 0.1 s delay. iTween
                // calls postionUpdate on every step and MoveWindowComplet at the end, by method
                // name, so renaming either method breaks the move.
                iTween.ValueTo(gameObject, iTween.Hash("onupdate", "postionUpdate",
                "oncomplete", "MoveWindowComplet",
                "from", offsetChat.transform.localPosition.x,
                "to", -222f,
                "delay", 0.1f, "time", 0.4f,
                "easetype", iTween.EaseType.easeInQuad));
                break;

            case MoveInOut.moveOut:
                OnMoveFinishEvent = () =>
                {
                    OnMoveOutCompleteHandle();
                };

                // Same tween toward 480, the open position.
                iTween.ValueTo(gameObject, iTween.Hash("onupdate", "postionUpdate",
                "oncomplete", "MoveWindowComplet",
                "from", offsetChat.transform.localPosition.x,
                "to", 480f,
                "delay", 0.1f, "time", 0.4f,
                "easetype", iTween.EaseType.easeInQuad));
                break;
        }
    }

    /// <summary>
    /// 移动聊天窗口，先拖动,松手自动移动当窗口到拖动方向的端
    /// </summary>
    private void MoveFromCurrentPos()
    {
        // Unlike the click path, this does not check isMoving first; it stops any running tween
        // itself.
        isMoving = true;

        // With DragValue 4.5: a dragValue of 6 or -1 opens the panel, and 2 or -6 closes it. So
        // long drags follow their direction, and short ones go the other way.
        if (dragValue > DragValue || (dragValue >= -DragValue && dragValue <= 0))
        {
            OnMoveFinishEvent = () =>
            {
                OnMoveOutCompleteHandle();
            };

            iTween.Stop(base.gameObject);
            // Uses a speed of 450 units per second instead of a fixed time, so the duration
            // depends on the distance: about 1.56 s for the full 702 units.
            iTween.ValueTo(gameObject, iTween.Hash("onupdate", "postionUpdate",
            "oncomplete", "MoveWindowComplet",
            "from", offsetChat.transform.localPosition.x,
            "to", 480f,
            "delay", 0.1f, "speed", 450f,
                "easetype", iTween.EaseType.easeInQuad));
        }
        else if (dragValue < -DragValue || (dragValue > 0 && dragValue <= DragValue))
        {
            OnMoveFinishEvent = () =>
            {
                OnMoveInCompleteHandle();
            };

            iTween.Stop(base.gameObject);
            iTween.ValueTo(gameObject, iTween.Hash("onupdate", "postionUpdate",
            "oncomplete", "MoveWindowComplet",
            "from", offsetChat.transform.localPosition.x,
            "to", -222f,
            "delay", 0.1f, "speed", 450f,
                "easetype", iTween.EaseType.easeInQuad));
        }
        else
        {
            Debug.LogError("no move...........");
        }
    }



    /// <summary>
    /// Resets the drag total, then runs the stored completion once and clears it, so a later tween
    /// cannot run it again.
    /// </summary>
    private void MoveWindowComplet()
    {
        isMoving = false;
        dragValue = 0;

        if (OnMoveFinishEvent != null)
        {
            OnMoveFinishEvent();

            OnMoveFinishEvent = null;
        }
    }

    private void postionUpdate(float distance)
    {
        // Changes only x; y and z are kept.
        offsetChat.transform.localPosition = new Vector3(distance, offsetChat.transform.localPosition.y, offsetChat.transform.localPosition.z);
    }

    public bool isOpenChatWin()
    {
        return isOpen;
    }

    /// <summary>
    /// The unshown personal-message count captured at the last open.
    /// </summary>
    public int NowtempMsgCount()
    {
        return tempMsgCount;
    }
    /// <summary>
    /// 给的是本地玩家输入的频道
    /// </summary>
    /// <param name="inputChannel"></param>
    public void changeInputChannel(InputChannel inputChannel)
    {
        // World shows the WindowChat4 caption; any other channel shows WindowChat5.
        // OnSelectionChange then sets currentChannel and adjusts the "@" prefix in the input.
        if (inputChannel == InputChannel.world)
        {
            btn_channel.GetComponentInChildren<UILabel>().text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat4");
            OnSelectionChange(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat4"));

        }
        else
        {
            btn_channel.GetComponentInChildren<UILabel>().text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat5");
            OnSelectionChange(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat5"));
        }
    }
    /// <summary>
    /// 点击头像以后，私聊某人
    /// </summary>
    /// <param name="otherPlayerName"></param>
    public void PrivateChatToOther(string otherPlayerName)
    {
        Debug.LogError(">>>changeTheChannel.changeToPrivate();");
        changeToPrivate();
        changeChannel(ShowChannel.personal);
        // privateChatObjName is static and shared across instances. Setting it before
        // OnSelectionChange makes the input start with "@name ".
        privateChatObjName = otherPlayerName;
        btn_channel.GetComponentInChildren<UILabel>().text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat5");
        OnSelectionChange(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat5"));


    }

    private void AddFriend()
    {
        // Sends an AGREE_ADD request for otherId and shows a banner; the result is not checked
        // here.
        GameManager.GetInstance().Friendmanager.SendAgreeAndRefuse(null, null, otherId, Agree_RefuseType.AGREE_ADD);

        string content = GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends06");
        GameManager.GetInstance().NGUIManager.CreateErrorBanner(content);
        Debug.LogError(">>>send add friend request,him id:" + otherId);

    }

    private void CloseChatWindow()
    {
        // Hides ChatWindowObj, or logs an error when it is not assigned.
        if (ChatWindowObj != null)
        ChatWindowObj.gameObject.SetActive(false);
        else
        Debug.LogError("ChatWindow is null!");
    }

    private void HideSmallChannel()
    {
        if (smallchanell == null)
        {
            return;
        }

        smallchanell.gameObject.SetActive(false);
    }

    private void ShowSmallChannel()
    {
        if (smallchanell == null)
        {
            Debug.LogError("smallchannel is null~~!");
            return;
        }
        // The picker captions are localized again each time it opens.
        worldChatWord.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat4");
        privateChatWord.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat5");
        smallchanell.gameObject.SetActive(true);
    }
    /// <summary>
    /// 点击改变频道 刷新聊天表格to对应频道
    /// </summary>
    /// <param name="m_ToChannel">欲切换到频道</param>
    public void changeChannel(ShowChannel m_ToChannel)
    {
        // The input is cleared even when the channel does not change.
        ChatInput.text = string.Empty;

        if (currentShowChannel == m_ToChannel)
        {
            return;
        }
        // The old rows are removed and the channel is recorded before the control is asked for
        // messages.
        ClearUITable();
        currentShowChannel = m_ToChannel;

        ReFreshUITable(m_ToChannel);

        // UpdateUITable is called by name 0.1 s later, not at once.
        Invoke("UpdateUITable", 0.1f);
    }
    private void ReFreshUITable(ShowChannel showChannel)
    {
        // Asks chatWinControl to show the messages it already holds.
        chatWinControl.ShowExistMessage();
    }

    private enum MessageType
    {
        Self, Other, System
    }

    /// <summary>
    /// Clones the chosen prefab, puts it under the table with unit scale at the origin, and sets
    /// repositionNow so UITable lays it out.
    /// </summary>
    private GameObject InstantiateTalkContent(MessageType messageType)
    {
        GameObject go = null;
        switch (messageType)
        {
            case MessageType.Self:
                go = Instantiate(MySelfTalkContent) as GameObject;
                break;
            case MessageType.Other:
                go = Instantiate(OtherTalkContent) as GameObject;
                break;
            case MessageType.System:
                go = Instantiate(SystemTalkcontet) as GameObject;
                break;
        }
        go.transform.parent = messageTable.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        messageTable.repositionNow = true;
        go.SetActive(true);

        return go;
    }

    //创建NGUIMessageButton
    public void AddNormalMessageButtonToUITable(Message ms)
    {
        GameObject buttonMessageObject = null;
        GameObject talkContent = null;
        // Type 1 is a system message and is set up through ChatWindowSys. Other messages are own
        // ones when the source id string equals the local player id as a string.
        if (ms.getType() == 1)//系统消息
        {
            talkContent = InstantiateTalkContent(MessageType.System);
            sysChat = talkContent.GetComponent<ChatWindowSys>();
            if (sysChat != null)
            {
                sysChat.Init(ms);
            }
        }
        else if (ms.getSrcID() == GameManager.GetInstance().PlayerManager.playerInfo.player_ID.ToString())
        {
            //mySelf
            buttonMessageObject = InstantiateTalkContent(MessageType.Self);
        }
        else
        {
            //other
            buttonMessageObject = InstantiateTalkContent(MessageType.Other);
        }
        // System messages leave buttonMessageObject null, so they stop here and are not added to
        // the normal list.
        if (buttonMessageObject == null) { return; };

        // Prefixes the counter, so a clone named "X(Clone)" becomes "3X(Clone)" when the count is
        // 3.
        buttonMessageObject.gameObject.name = messageCount.ToString() + buttonMessageObject.gameObject.name;
        messageCount++;
        chatMessage = buttonMessageObject.GetComponent<PVZ_ButtonNormalChatMessage>();
        if (chatMessage != null)
        {
            chatMessage.Init(ms);
        }
        else
        {
            Debug.LogError("chatMessage is null............");
        }
        // The component is added to the list even when GetComponent found none.
        m_normalMessageButtonList.Add(chatMessage);
        Invoke("UpdateUITable", 0.1f);
    }

    void UpdateUITable()
    {
        // Nothing happens when no scrollbar is assigned.
        if (scroll == null)
            return;
        // When the content fits the panel, the scrollbar goes to 0; otherwise it goes to 1.
        if (!textFieldPanel.shouldMoveVertically)
        {
            scroll.scrollValue = 0;
        }

        if (textFieldPanel.shouldMoveVertically)
        {
            scroll.scrollValue = 1;
        }
    }

    /// <summary>
    /// Destroys tracked normal rows, system rows found by component search (no list tracks them)
    /// and warning rows, then resets the counter.
    /// </summary>
    void ClearUITable()
    {
        if (m_normalMessageButtonList == null && m_warningMeassageButtonList == null) { return; }

        foreach (PVZ_ButtonNormalChatMessage chatMessage in m_normalMessageButtonList)
        {
            NGUITools.Destroy(chatMessage.gameObject);
        }
        m_normalMessageButtonList.Clear();
        foreach (ChatWindowSys sysMessage in messageTable.GetComponentsInChildren<ChatWindowSys>())
        {
            NGUITools.Destroy(sysMessage.gameObject);
        }

        if (m_warningMeassageButtonList != null)
        {
            foreach (PVZ_ButtonWarningChatMessage chatWarningMessage in m_warningMeassageButtonList)
            {
                NGUITools.Destroy(chatWarningMessage.gameObject);
            }
            m_warningMeassageButtonList.Clear();
        }

        messageCount = 1;

    }

    public void ClearWarningMsg()
    {
        // Warnings are destroyed only when more than one exists. The counter is reset in every
        // case.
        if (m_warningMeassageButtonList != null && m_warningMeassageButtonList.Count > 1)
        {
            foreach (PVZ_ButtonWarningChatMessage chatWarningMessage in m_warningMeassageButtonList)
            {
                NGUITools.Destroy(chatWarningMessage.gameObject);
                Debug.LogError("Dsdsdsddsdsdsdsdsdsdsdsdsds");
            }
            m_warningMeassageButtonList.Clear();
        }
        messageCount = 1;

    }

    /// <summary>
    /// Labels that are localized when the window, picker or menu is shown.
    /// </summary>
    public UILabel tagAllWord;
    public UILabel tagWorldWord;
    public UILabel tagPrivateWord;
    public UILabel worldChatWord;
    public UILabel privateChatWord;
    public UILabel addFirendsBtnWord;
    public UILabel gotoprivateChatBtnWord;
    public UILabel chatInputWord;

    void Submit()
    {
        if (GameManager.GetInstance().ChatManager == null)
        {
            Debug.LogError("ChatManager is not init！");
            return;
        }
        //如果聊天服务器尚未连接，则连接聊天服务器
        if (!GameManager.GetInstance().ChatManager.ChatServerConnected)
        {
            // While the chat server is not connected, it posts a warning and starts a login. The
            // typed text is kept.
            AddWarningMessageButton(GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends19"));
            GameManager.GetInstance().ChatManager.Login();
            return;
        }

        currentInputText = ChatInput.text;

        if (currentChannel == InputChannel.personal)
        {
            #region

            // A private message must start with '@' and have at least one more character.
            if (currentInputText == string.Empty)
            {
                AddWarningMessageButton(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PersonalChat3"));
                return;
            }

            if (currentInputText[0] != '@' || currentInputText.Length<2)
            {
                AddWarningMessageButton(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PersonalChat3"));
                return;
            }


            // Takes the target name out of the text into privateChatObjName and returns the
            // message body.
            currentInputText = analysPrivateInputText(currentInputText);/////分析现有文本格式

            // Sending a private message to the local player's own name is refused.
            if (privateChatObjName == GameManager.GetInstance().PlayerManager.playerInfo.name)
            {
                AddWarningMessageButton(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PersonalChatObjError2"));
                return;
            }

            // Input of "@Bob" alone leaves an empty body and gets this warning.
            if (string.IsNullOrEmpty(currentInputText))
            {
                AddWarningMessageButton(GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChatWindow_EmptyMessage"));

                return;
            }

            GameManager.GetInstance().ChatManager.SendPrivateMessage(currentInputText, privateChatObjName, true);
            isMe = true;
            Debug.LogError("content:" + currentInputText);

            // Puts back "@name " so the next message goes to the same player.
            ChatInput.text = "@" + privateChatObjName + " ";
            #endregion
        }
        else
        {
            // World chat needs level 6 or higher. The input is cleared whether the message is sent
            // or refused.
            if (GameManager.GetInstance().PlayerManager.playerInfo.level>5)
            {
            GameManager.GetInstance().ChatManager.SendWorldMessage(ChatInput.text);
            }
            else
            {
                AddWarningMessageButton(GameManager.GetInstance().LanguageManager.GetLanguageByName("@PersonalChatObjError1"));
            }
            ChatInput.text = string.Empty;
        }
    }

    public void AddWarningMessageButton(string text)
    {
        // Adds an NGUI colour code in front of the text.
        text = "[dc143c]" + text;
        if (m_warningMeassageButtonList == null)
        {
            m_warningMeassageButtonList = new List<PVZ_ButtonWarningChatMessage>();
        }

        // Each warning is a new NGUI window: named with the counter, linked back to this window,
        // put under the table and added to the list. The table is laid out at once with
        // Reposition.
        GameObject warningMessage = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("PVZ_ButtonWarningChatMessage");
        warningMessage.gameObject.name = messageCount.ToString() + warningMessage.gameObject.name;
        messageCount++;
        warningMessage.GetComponent<PVZ_ButtonWarningChatMessage>().init(text);
        warningMessage.GetComponent<PVZ_ButtonWarningChatMessage>().setFatherWindow(this);
        warningMessage.transform.parent = messageTable.transform;
        warningMessage.transform.localScale = Vector3.one;
        warningMessage.transform.localPosition = Vector3.one;
        m_warningMeassageButtonList.Add(warningMessage.GetComponent<PVZ_ButtonWarningChatMessage>());
        messageTable.Reposition();
        Invoke("UpdateUITable", 0.1f);
    }


    static public string privateChatObjName = string.Empty;
    string analysPrivateInputText(string text)
    {
        string[] strs = text.Split(' ');

        privateChatObjName = strs[0];

        privateChatObjName = privateChatObjName.Remove(0, 1);
        string str = text.Remove(0, strs[0].Length);
        str = str.TrimStart(' ');
        //sensitive words
        str = KeyWordKit.replaceKeyWords(str);
        return str;
    }

    /// <summary>
    /// Matches the localized captions, so the two captions must be different strings. Choosing
    /// world clears the input when a target name is stored, or when it holds only "@".
    /// </summary>
    public void OnSelectionChange(string item)
    {
        if (item == GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat4"))
        {
            currentChannel = InputChannel.world;

            if (privateChatObjName != string.Empty)
            {
                ChatInput.text = string.Empty;
            }
            else
            {
                if (ChatInput.text == "@")
                {
                    ChatInput.text = string.Empty;
                }
            }
        }
        else if (item == GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat5"))
        {
            Debug.LogError("privateChatObjName::::" + privateChatObjName);
            // With a stored name, coming from world adds "@name " in front of the text (world,
            // "Bob", "hi" gives "@Bob hi"); staying personal replaces the text with "@name ".
            if (privateChatObjName != string.Empty)
            {
                if (currentChannel == InputChannel.world)
                {
                    ChatInput.text = "@" + privateChatObjName + " " + ChatInput.text;
                }
                else if (currentChannel == InputChannel.personal)
                {
                    pvz_monobase.print(privateChatObjName);
                    ChatInput.text = "@" + privateChatObjName + " ";
                }

            }
            else if (currentChannel == InputChannel.world)
            {
                if (ChatInput.text == string.Empty)
                {
                    ChatInput.text = "@";
                }
                else if (ChatInput.text[0] != '@')
                {
                    ChatInput.text = "@" + ChatInput.text;
                }
                else
                {
                    ChatInput.text = ChatInput.text;
                }
            }

            // Choosing the private caption always ends on the personal channel.
            currentChannel = InputChannel.personal;
        }
    }

    private void HideMenu()
    {

        // Logs and returns when the menu is not assigned.
        if (menu == null)
        {
            Debug.LogError("小菜单不存在！");
            return;
        }

        menu.gameObject.SetActive(false);
    }

    private void ShowMenu(int playerId)
    {
        if (menu == null)
        {
            Debug.LogError("小菜单不存在！");
            return;
        }

        // Stores the id for AddFriend before the menu is filled.
        otherId = playerId;

        menu.gameObject.SetActive(true);

        gotoprivateChatBtnWord.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@PVZ_WindowChat6");

        #region fixedmenu
        // Fills the menu now if the info is already held. Otherwise OnNeedRequestOtherBaseInfo
        // fills it when the info arrives.
        PlayerDataClass.PlayerBaseInfo player = GameManager.GetInstance().ChatManager.GetChatPlayerInfoById(UnityUtilty.ConvertData<int>(otherId), OnNeedRequestOtherBaseInfo);


        if (player != null)
        {
            initOtherInfo(player);
        }
        else
        {
            Debug.LogError("player is null..");
        }



        Debug.LogError("check is begin...." + playerId);
        // The friend check returns a bool at once, and that bool decides whether the add button is
        // shown.
        bool isMyFriend = GameManager.GetInstance().Friendmanager.SendCheckFriendIsExist(playerId);
        Debug.LogError("check is over...." + isMyFriend);

        FixedFixMenu(isMyFriend);
        #endregion

    }

    private void FixedFixMenu(bool isMyFriend)
    {
        // Friends get no add button; everyone else gets a localized add button.
        if (isMyFriend)
        {
            AddFriendBtn.gameObject.SetActive(false);
        }
        else
        {
            addFirendsBtnWord.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@friends04");
            AddFriendBtn.gameObject.SetActive(true);
        }
    }
    #endregion

    #region add Window control


    /// <summary>
    /// Optional hook run after the opening animation.
    /// </summary>
    public Action OnFinishAnimationOpenWindow;

    //移动运作动画 ++
    private Action OnMoveFinishEvent;
    //移动运作动画 --

    bool isMe = false;

    /// <summary>
    /// Unshown personal-message count captured by OnMoveOutCompleteHandle.
    /// </summary>
    private int tempMsgCount;
    /// <summary>
    /// Arrow sprite: "NewChat1" when closed, "NewChat" when open.
    /// </summary>
    public UISprite ShwoChatWindowBtn;//箭头按钮

    /// <summary>
    /// The object that is moved along x between -222 and 480.
    /// </summary>
    public GameObject offsetChat;//箭头的+底部的聊天界面
    /// <summary>
    /// Bubble toggled from the control's message-count callback.
    /// </summary>
    public UISprite PaoPao;//系统聊天气泡

    private bool isOpen = false;

    private bool isMoving = false;
    #endregion

    public ChatWindowSys sysChat;//系统消息公告
    //移动运作动画 ++
    public float DragValue = 4.5f;//拖到哪里算固定的值
    public float StartDragValue = 0.5f;//没拖多远按钮开始移动
    private bool isDraging = false;
    /// <summary>
    /// Summed delta × frame time of the current drag; MoveWindowComplet resets it.
    /// </summary>
    private float dragValue = 0;
    //移动运作动画 --
    private string currentInputText = string.Empty;
    /// <summary>
    /// Message component of the most recently created row.
    /// </summary>
    public PVZ_ButtonNormalChatMessage chatMessage;
}
