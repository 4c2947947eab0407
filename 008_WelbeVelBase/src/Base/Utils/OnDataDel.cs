namespace WelbeVel.Base.Utils
{
    /// <summary>
    /// 数据推送回调。
    /// </summary>
    public delegate void OnDataDel(object data);
}
