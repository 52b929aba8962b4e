/*
 * Shows a system chat message in a label and, when a background sprite is set, scales the sprite
 * to the label's size plus padding.
 */
using UnityEngine;

public class ChatWindowSys : MonoBehaviour
{
    public UILabel sysContent;
    public UISprite LineBg;

    public void Init(Message ms)
    {
        sysContent.text = ms.getText();
        if (LineBg != null)
            LineBg.transform.localScale = new Vector2(sysContent.labelSizePixel.x + 35, sysContent.labelSizePixel.y + 20);
    }
}
