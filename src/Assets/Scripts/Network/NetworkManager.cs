using UnityEngine;
using LitJson;

/// <summary>
/// Values are implicit, 0 through 4 as noted; inserting a member renumbers those after it.
/// </summary>
public enum net_type
{
    NORMAL,//文件下载   0
    XML_DATA,//XML数据  1
    AMF_POST,//AMF数据交换 2
    JSON_DATA, //3
    IMAGE,//4
};

public enum net_state	//网络状态
{
	free,
	beginFirstNode,
	loading,
	loadingOver,
	beginLastNode,
	AllOver,
	hasError,
};


//网络层级
public enum netError_level
{
	non,		//不需要任何网络
	low,		//需要自动断线重连
	hight,		//需要提示重试才能重连
};



// put the  type of functions in .NETWork.managation and notify a class that you can call it a except type
public delegate void netMessageHandle(NetRequestNode netNode, net_state state);
