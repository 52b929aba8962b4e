/*
 * Drives one node of the cross-server final bracket from its CrossServerFinalGroup: status picks
 * the sprite, collider size and icon size on init, and the action on click. InitFinalNodeButton
 * must run before any click, since DoClickEvent reads battleGroup.
 */
using UnityEngine;

public class CrossServerFinalNodeButton : NGUI_buttonBase
{

    public UISlicedSprite Icon;

    CrossServerFinalGroup battleGroup;

    /// <summary>
    /// Each size is used both as the BoxCollider size and as the icon's localScale, so the hit area
    /// matches the sprite.
    /// </summary>
    Vector3 scaleA = new Vector3(80f, 40f, 1f);
    Vector3 scaleB = new Vector3(50f, 50f, 1f);

    public void InitFinalNodeButton(CrossServerFinalGroup group)
    {
        battleGroup = group;

        // Statuses other than 1 to 4 leave the icon, collider and visibility as they were.
        switch(battleGroup.status)
        {
            case 1:
                {
                    Icon.spriteName = "07";
                    gameObject.GetComponent<BoxCollider>().size = scaleA;
                    Icon.gameObject.transform.localScale = scaleA;
                }
                break;
            case 2:
                {
                    Icon.spriteName = "08";
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                    gameObject.GetComponent<BoxCollider>().size = scaleA;
                    Icon.gameObject.transform.localScale = scaleA;
                }
                break;
            case 3:
                {
                    Icon.spriteName = "09";
                    gameObject.GetComponent<BoxCollider>().size = scaleB;
                    Icon.gameObject.transform.localScale = scaleB;
                }
                break;
            case 4:
                {
                    gameObject.SetActive(false);
                }
                break;
        }

        
    }


    public override void DoClickEvent()
    {
        base.DoClickEvent();
        GameManager.GetInstance().AudioManager.AddSound("button_normal");

        switch(battleGroup.status)
        {
            case 1:
                {
                    // The static group ID is set before the guess window opens.
                    CrossServerGuessWindow.CurrentGuessGroupID = battleGroup.id;
                    (fatherWindow as CrossServerFinalWindow).OpenGuessWindow(battleGroup.id);
                }
                break;
            case 2:
                {
                    (fatherWindow as CrossServerFinalWindow).OpenGuessRewardWindow();
                }
                break;
            case 3:
                {
                    (fatherWindow as CrossServerFinalWindow).RequestFinalBattleReport(battleGroup.id);
                }
                break;
            // Other statuses do nothing on click, although the button sound above still plays.
            default:
                break;
        }
        
    }
}
