/*
 * Shows soul tips while the button is held. OnPress sets pressed, the next LateUpdate opens the
 * PlantRankSoulTips window filled with GradeSoul, and releasing finds that window by name and
 * destroys it.
 */
using UnityEngine;

public class PlantSoulButton : NGUI_buttonBase
{
    /// <summary>
    /// Soul level passed in by PlantRankWindow.ShowSoulBall before its clamp to 10.
    /// </summary>
    public int GradeSoul = new int();
    private GameObject plantRankSoulTips;
    bool isShowing = false;
    public bool pressed = false;
    public override void DoClickEvent()
    {
        base.DoClickEvent();
        if (isShowing)
        {
            isShowing = false;
        }
    }
    private void OnPress(bool isPressed)
    {
        if (isPressed && !pressed)
        {
            pressed = true;
        }
        else
        {
            pressed = false;
            GameObject sTips = GameObject.Find("PlantRankSoulTips");
            Destroy(sTips);
        }
    }
    private void LateUpdate()
    {
        if (pressed && plantRankSoulTips == null)
        {
            Opentipps();
        }
    }
    void Opentipps()
    {
        isShowing = true;
        plantRankSoulTips = GameManager.GetInstance().NGUIManager.OpenWindow("PlantRankSoulTips");
        plantRankSoulTips.GetComponent<PlantRankSoulTips>().InitPanel(GradeSoul);
        plantRankSoulTips.GetComponent<PlantRankSoulTips>().InitPlantRankSoulTips();
    }
}
