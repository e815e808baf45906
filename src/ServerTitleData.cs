public class ServerTitleData
{
    public ServerTitleData()
    {
        // Both the title id and the status start at 0.
        titleId = 0;
        status = 0;
    }

    /// <summary>
    /// 称号ID
    /// </summary>
    public int titleId { get; set; }
    /// <summary>
    /// 所持状態
    /// </summary>
    public int status { get; set; }
}
