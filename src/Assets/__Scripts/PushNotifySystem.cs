/*
 * Starts a coroutine on GameManager that sends a GET request, carrying the session cookie, to the
 * push-time endpoint, either at once or through UnityUtilty.WaitToPlay with 3. The coroutine waits
 * for the response and does not read it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 推送系统，用于向用户推送信息
/// </summary>
public class PushNotifySystem {
	private static TimeOutEventDelegate ib;
	public static void BeginPushNotify(bool isdelay) {
		if(isdelay) {
			UnityUtilty.WaitToPlay (3, (() => {
				GameManager.GetInstance().StartCoroutine (_beginPushNotify ());
			}));
		} else {
			GameManager.GetInstance ().StartCoroutine (_beginPushNotify ());
		}
	}

	private static IEnumerator _beginPushNotify ()
	{
		string commandStr = GameManager.GetInstance ().NetWorkManager.ServerPath + "/pvz/index.php/amf/api?m=apipush&a=getPushTime" + "&pvz_ios_cookie=" + GameManager.GetInstance().NetWorkManager.PVZ_Cookie;
		WWW netNode = new WWW (commandStr);
		yield return netNode;
	}
}
