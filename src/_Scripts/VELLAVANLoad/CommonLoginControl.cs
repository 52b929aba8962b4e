/*
 * Login controller that sets its window name to CommonLoginWindow before the base setup runs.
 */
using UnityEngine;

public class CommonLoginControl : LoginControlBase
{
    protected override void Init()
    {
         WindowName = "CommonLoginWindow";
        base.Init();
    }

}
