/*
 * Popup listing the player's preliminary battle messages. Each message becomes a copy of a
 * template row, with label text built from colored segments. The grid is repositioned once after
 * all rows are added.
 */
using UnityEngine;

public class CrossServerMessageWindow : NGUI_windowBase
{

    public GameObject MessageTemplate;
    public UIGrid MessageRoot;

    public void InitMessageLogWindow(MyCrossServerBattleMessage messageLog)
    {
        // The collider is set before the null check, so even a window opened with no log gets it.
        SetWindowCollider();
        if (messageLog == null)
        {
            return;
        }

        for (int i = 0; i < messageLog.message.Count; i++)
        {
            AddMessageItem(messageLog.message[i]);
        }

        MessageRoot.repositionNow = true;
    }

    void AddMessageItem(PreliminaryMessages message)
    {
        GameObject obj = (GameObject)Instantiate(MessageTemplate);
        obj.SetActive(true);
        obj.transform.parent = MessageRoot.transform;

        UILabel objLabel = obj.GetComponentInChildren<UILabel>();
        // Only segments 0 to 5 are used. Even ones take their own color with 0x stripped, e.g. c
        // 0xFFFF00 and sub Win give [FFFF00]Win[-]. Odd ones are always red.
        for (int i = 0; i < message.msg.Count; i++)
        {
            if (i == 0 || i == 2 || i == 4)
            {
                objLabel.text += "[" + message.msg[i].c.Replace("0x", string.Empty) + "]" + message.msg[i].sub + "[-]";
            }

            if (i == 1 || i == 3 || i == 5) //红色
            {
                objLabel.text += "[FF0000]" + message.msg[i].sub + "[-]";
            }
        }
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;


    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        if (gameObjName == "OKButton")
        {
            HideWindow(true);
        }
    }
}
