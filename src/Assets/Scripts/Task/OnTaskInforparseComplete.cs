/// <summary>
/// 任务前往时数据解析完成的回调,返回false则不再继续打开界面
/// </summary>
public delegate bool OnTaskInforparseComplete(object obj);
