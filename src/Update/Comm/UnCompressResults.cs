namespace Update.Comm
{
    /// <summary>
    /// 解压结果
    /// </summary>
    public enum UnCompressResults
    {
        Success,
        SourceObjectNotExist,
        UnKnown
    }
}
