/*
 * Shows a warning chat line's text and adds a collider so it can be clicked.
 */
using UnityEngine;


public class PVZ_ButtonWarningChatMessage : NGUI_buttonBase
{

    public void init(string text)
    {
        textLabel.text = text;
        NGUITools.AddWidgetCollider(gameObject);
    }

}
