using System;
using System.Collections.Generic;
using UnityEngine;


public class ChatWindowControl : ControlBase
{
    public Action<int> OnChatMessageCountChangeEvent;
    private List<Message> messageList;
    private List<Message> PersonalMessageList;
    private List<Message> WorldMessageList;

    private List<PVZ_ButtonNormalChatMessage> normalMessageButtonList;
    private List<PVZ_ButtonWarningChatMessage> warningMessageButtonList;
    private bool isChatWindowShow = false;
    // 私聊未读的消息条数
    private int personalMessageCountNotShow = 0;
    private int privateMessageCountNotShow
    {
        get
        {
            return personalMessageCountNotShow;
        }
        set
        {
            if (personalMessageCountNotShow != value)
            {
                Debug.LogError("chat count change...." + value);
                personalMessageCountNotShow = value;
                if (OnChatMessageCountChangeEvent != null)
                {
                    OnChatMessageCountChangeEvent(personalMessageCountNotShow);
                }
            }
        }
    }

    // 私聊未打开窗口时未读消息条数
    private int privateMessageCountNotOpenWin = 0;

    public int maxEntries = 50;
    ChatWindow chatWin = null;

    public bool CheckChatWindowIsOpen()
    {
        return isChatWindowShow;
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        chatWin = GameManager.GetInstance().NGUIManager.OpenWindow<ChatWindow>("ChatWindow");
        if (chatWin != null)
        {
            isChatWindowShow = true;
            chatWin.InitChatWindow(this, InputChannel.world, ShowChannel.all);

            if (privateMessageCountNotOpenWin > 0)
            {
                Debug.LogError("show bulle...........");
                chatWin.SetChatBubbleIsVisible(true);
            }

            privateMessageCountNotOpenWin = 0;
            ShowExistMessage();
        }

    }

    public void OpenWindow(InputChannel inputChannel, ShowChannel showChannel)
    {
        chatWin = GameManager.GetInstance().NGUIManager.OpenWindow<ChatWindow>("ChatWindow");
        if (chatWin != null)
        {
            isChatWindowShow = true;
            chatWin.InitChatWindow(this, inputChannel, showChannel);
            ShowExistMessage();
        }
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        isChatWindowShow = false;
        chatWin.HideWindow();
    }

    public override string GetControlName()
    {
        return this.GetType().ToString();
    }

    public void ShowExistMessage()
    {
        if (chatWin == null)
        {
            return;
        }
        switch (chatWin.currentShowChannel)
        {
            case ShowChannel.all:

                if (messageList != null)
                {
                    foreach (Message item in messageList)
                    {
                        chatWin.AddNormalMessageButtonToUITable(item);
                    }
                }
                break;
            case ShowChannel.personal:
                if (PersonalMessageList != null)
                {
                    foreach (Message item in PersonalMessageList)
                    {
                        chatWin.AddNormalMessageButtonToUITable(item);
                    }
                }
                break;
            case ShowChannel.world:
                if (WorldMessageList != null)
                {
                    foreach (Message item in WorldMessageList)
                    {
                        chatWin.AddNormalMessageButtonToUITable(item);
                    }
                }
                break;
        }
    }

    public void AddWarningMessage(string message)
    {
        Debug.LogError("AddWarningMessage:::::" + message);
        chatWin.AddWarningMessageButton(message);
    }

    public void AddNoramlMessageWithOutShow(Message message)
    {
        if (message == null)
        {
            return;
        }

        if (PersonalMessageList == null)
        {
            PersonalMessageList = new List<Message>();
        }

        if (WorldMessageList == null)
        {
            WorldMessageList = new List<Message>();
        }

        if (messageList == null)
        {
            messageList = new List<Message>();
        }

        if (messageList.Count == maxEntries)
        {
            messageList.RemoveAt(0);
        }

        string chatInfo = FormatChatMessage(message);
        message.setText(chatInfo);
        messageList.Add(message);

        switch (message.getType())
        {
            case 1: //world



                if (WorldMessageList.Count == maxEntries)
                {
                    WorldMessageList.RemoveAt(0);
                }
                WorldMessageList.Add(message);


                if (PersonalMessageList.Count == maxEntries)
                {
                    PersonalMessageList.RemoveAt(0);
                }
                PersonalMessageList.Add(message);

                break;
            case 2: //sys
                if (WorldMessageList.Count == maxEntries)
                {
                    WorldMessageList.RemoveAt(0);
                }
                WorldMessageList.Add(message);
                break;

            case 3: //private

                if (PersonalMessageList.Count == maxEntries)
                {
                    PersonalMessageList.RemoveAt(0);
                }
                PersonalMessageList.Add(message);
                Debug.LogError("from::" + message.getSrcID() + "   to::" + message.getDescId() + "   content:::" + message.getText());
                if (message.getSrcID() != GameManager.GetInstance().PlayerManager.playerInfo.player_ID.ToString())
                {
                    privateMessageCountNotShow++;
                    privateMessageCountNotOpenWin++;
                }
                break;
        }
    }

    public void AddNormalMessage(Message message)
    {
        AddNoramlMessageWithOutShow(message);

        if (isChatWindowShow && ((int)chatWin.currentShowChannel == (message.getType() - 1) || (int)chatWin.currentShowChannel == 0))
        {
            if (!chatWin.isOpenChatWin() && message.getType() == 3)
            {
                Debug.LogError("from::" + message.getSrcID() + "   to::" + message.getDescId() + "   content:::" + message.getText());
                if (message.getSrcID() != GameManager.GetInstance().PlayerManager.playerInfo.player_ID.ToString())
                {
                    privateMessageCountNotShow++;
                }
            }
            
            chatWin.AddNormalMessageButtonToUITable(message);
        }
        else
        {
            Debug.LogError("ChatWindow is not show or CurrentShowChannel is false.");
        }
    }

    private string FormatChatMessage(Message msg)
    {
        string formatMsg;
        switch (msg.getType())
        {
            case 1://world
                formatMsg = "[990033]" + msg.getText();
                return formatMsg;

            case 2: //sys
                formatMsg = "[0F0F0F]" + msg.getText();
                return formatMsg;

            case 3://private	
                if (msg.getSrcID() == GameManager.GetInstance().PlayerManager.playerInfo.player_ID.ToString())
                {
                    formatMsg = "[000033]" + msg.getText();
                    return formatMsg;
                }
                else
                {
                    formatMsg = "[000033]" + msg.getText();
                    return formatMsg;
                }
        }

        return null;
    }

    public void ClearMessageList()
    {
        if (messageList != null)
        {
            messageList.Clear();
        }

        if (PersonalMessageList != null)
        {
            PersonalMessageList.Clear();
        }

        if (WorldMessageList != null)
        {
            WorldMessageList.Clear();
        }
    }

    public bool hasMessage()
    {
        int tempMsgCount = GameObject.Find("ChatWindow").GetComponent<ChatWindow>().NowtempMsgCount();
        bool result = GameObject.Find("ChatWindow").GetComponent<ChatWindow>().isOpenChatWin();
        if (PersonalMessageList == null || privateMessageCountNotShow <= tempMsgCount||result)
        {
            return false;
        }
        if (privateMessageCountNotShow > tempMsgCount)
        {
            return true;
        }
        else
        {
            return true;
        }
    }

    public void ResetPersonalMessageCount()
    {
        privateMessageCountNotShow = 0;
    }

    public int NowPersonalMessageNotShowCount()
    {
        return privateMessageCountNotShow;

    }
}
