/*
 * Holds a delay time, the action to run after it, and a finished flag that starts false.
 */
using UnityEngine;
using System;

//****用于单机模式下,各操作需要委托函数来实现一个延迟时间的小东西
public class DelayPrameter
{
	public float DelayTime;
	public Action DelayEventHandle;
	public  bool isOver ;

	//创建一个DelayPara用于里面添加变量保存等待时间，即委托的动作
	public DelayPrameter(float time,Action delayEvent)
	{
		DelayTime = time;
		DelayEventHandle= delayEvent;
	    isOver= false;
	}
}
