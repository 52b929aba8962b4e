/*
 * Shop window whose init method takes goods data but does nothing with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrossServerShopWindow : NGUI_windowBase {

	public void InitCrossServerShopWindow(List<MyShopGoodsData> goodsData)
	{
	}

}
