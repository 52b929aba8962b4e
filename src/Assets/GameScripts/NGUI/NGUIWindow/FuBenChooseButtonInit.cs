/*
 * Data-only button component holding background, marker and label widgets, plus open flag and
 * count integers.
 */
using UnityEngine;

	public class FuBenChooseButtonInit:NGUI_buttonBase
	{
		public UITexture BackGround1;//主要用来加载底特图
	    public UISlicedSprite BackGround2;
		public UISprite Des;//用来标记关卡
		public UILabel ChallengeCount;//已挑战次数的计数
		public UILabel OpenLevel;//需要开启的等级显示
		
	    public int IsOpen;//判断某个关卡是否已开启
		public int count;//已挑战次数的计数int

	}
