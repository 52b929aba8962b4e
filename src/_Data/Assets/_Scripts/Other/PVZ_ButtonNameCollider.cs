/*
 * Gives a chat line a clickable area over the player's bracketed name. The collider's width comes
 * from the name's counted length, and its vertical offset comes from the line count. When the
 * caller says the name cannot be clicked, the collider is turned off.
 */
using UnityEngine;
using System.Text;


public class PVZ_ButtonNameCollider : NGUI_buttonBase
{
    public void init(string text, PlayerDataClass.PlayerBaseInfo playerInfo, string receiveTime, bool canBeClick,
                                NGUI_windowBase fatherWindow, int lines)
    {
        AddNameBoxCollider("[" + playerInfo.name + "]", lines);
        setFatherWindow(fatherWindow);
        if (!canBeClick)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    public override void DoClickEvent()
    {
        base.DoClickEvent();
    }

    public void AddNameBoxCollider(string text, int lines)
    {
        BoxCollider boxColision = NGUITools.AddWidgetCollider(gameObject);
        float x = 0;
        float y = 0;
        float z = 0;

        int num = Text_Length(text);
        // Each counted unit is 10 wide and each extra line lowers the offset by 15. For example,
        // "[Ab]" on 2 lines gives x = 40 and y = 15, so the center is (80, 15).
        x = num * 10;
        y = (lines - 1) * 15;

        boxColision.size = new Vector3(x, 30f, z);
        boxColision.center = new Vector3(60 + x / 2, y, z);
    }

    public int Text_Length(string Text)
    {
        int Text_Length = 0;
        for (int i = 0; i < Text.Length; i++)//提取字符串的每个字符
        {
            byte[] byte_len = Encoding.Default.GetBytes(Text.Substring(i, 1));
            if (byte_len.Length > 1)//如果长度大于1，字符为中文
            {
                Text_Length = Text_Length + 2;//与ASCII不同，中文算2个字符
            }
            else
            {
                Text_Length = Text_Length + 1;//ASCII为1个字符
            }
        }
        return Text_Length;
    }

}
