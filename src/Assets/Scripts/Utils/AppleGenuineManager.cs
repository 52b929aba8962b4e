/*
 * Keeps two static switches that other code sets, and combines them with the running platform and
 * store to answer one question. The starting values, genuine off and VIP display on, make that
 * check return false.
 */
using UnityEngine;


public class AppleGenuineManager
{
    static private bool misAppleGenuine = false;
    static private bool misShowVIP = true;//是否显示VIP
    static public bool isShowVIP
    {
        get { return misShowVIP; }
        set { misShowVIP = value; }
    }
    static public bool isAppleGenuine
    {
        get { return misAppleGenuine; }
        set { misAppleGenuine = value; }
    }
    /// <summary>
    /// Logs both flags on every call. Returns true only when the genuine flag is on, VIP display is
    /// off, the player is an iPhone build or the Windows editor, and the store is lorbebex_store,
    /// pps_store or RENDAREX_BAN; every other case returns false.
    /// </summary>
    static public bool isReviewingByApple()
    {
        Debug.LogWarning("isAppleGenuine::" + isAppleGenuine + " isShowVIP:: " + isShowVIP);
        if (AppleGenuineManager.isAppleGenuine 
            && !isShowVIP)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer
                || Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex_store
                    || GameManager.GetInstance().PlateForm == pvz_plantform.pps_store
                    ||GameManager.GetInstance().PlateForm == pvz_plantform.RENDAREX_BAN
                    )
                {
                    Debug.LogWarning("isReviewingByApple------------------------");
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }
}
