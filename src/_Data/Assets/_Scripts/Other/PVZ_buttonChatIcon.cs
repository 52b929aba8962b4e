/*
 * Chat button that shows an indicator sprite when a message arrives and hides it on click. isBlik
 * stops repeated activation, and Reset also zeroes the static MessageCount shared by every
 * instance.
 */
using UnityEngine;


public class PVZ_buttonChatIcon : NGUI_buttonBase
{
    public bool isBlik = false;
    public static int MessageCount = 0;
    public UISprite ico;
 
    public override void begin()
    {
        base.begin();
        isBlik = false;
       
    }

    public void HaveMessage()
    {
        if (isBlik == true)
        {
            return;
        }
        ico.gameObject.SetActive(true);
        isBlik = true;
    }

    public void Reset()
    {
        ico.gameObject.SetActive(false);
        isBlik = false;
        MessageCount = 0;
    }

    public override void DoClickEvent()
    {
        Reset();
        base.DoClickEvent();
    }
}
