namespace CyreTro
{
    /// <summary>
    /// 登录事件委托
    /// </summary>
    /// <param name="isLogin"></param>
    public delegate void LoginCompleted(bool isLogin);
}
