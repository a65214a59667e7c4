namespace SNSHelper.Kaixin001
{
    /// <summary>
    /// 显示状态信息委托
    /// </summary>
    public delegate void ShowStatusMethod(string str);
    
}
