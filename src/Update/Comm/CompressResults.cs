namespace Update.Comm
{
    /// <summary>
    /// 压缩结果
    /// </summary>
    public enum CompressResults
    {
        Success,
        SourceObjectNotExist,
        UnKnown
    }
}
