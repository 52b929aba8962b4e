/*
 * Tab button that paints itself as selected or unselected from its IsActiveTapPage flag and from
 * the sprite names and colours held by its parent TaskTagBtnParent. A click hands the button to
 * that parent, which sets the flags and calls setTapPageState on every button.
 */
using UnityEngine;

public class TaskTagBtn : pvz_monobase
{
    [HideInInspector]
    public bool IsActiveTapPage = false;

    public TaskTagBtnParent parentTapContent;

    public UISprite TapPage_image;

    public UILabel textLabel;


    public virtual void setTapPageState()
    {

        // The parent is looked up lazily from the direct transform parent; without one the button
        // neither restyles nor reacts.
        if (parentTapContent == null)
        {
            parentTapContent = transform.parent.GetComponent<TaskTagBtnParent>();
        }

        if (parentTapContent == null)
        {
            return;
        }


        if (!IsActiveTapPage)
        {

            TapPage_image.spriteName = parentTapContent.normalImageName;

            TapPage_image.depth = 1;
            textLabel.color = parentTapContent.normalTextColor;

        }
        else
        {

            // Only a GameObject named ButtonActive swaps to the active sprite name; other active
            // tabs keep their sprite and change only depth and colour, with depth 3 against 1
            // drawing them above the rest.
            if (gameObject.name == "ButtonActive")
            {

                TapPage_image.spriteName = parentTapContent.activeImageName;
            }
            TapPage_image.depth = 3;
            textLabel.color = parentTapContent.activeTextColor;

        }
    }

    void OnClick()
    {
        if (parentTapContent == null)
        {


            parentTapContent = transform.parent.GetComponent<TaskTagBtnParent>();
        }

        if (parentTapContent == null)
        {
            return;
        }

        parentTapContent.changeTapPage(this);





    }
}
