/// <summary>
/// Holds one tutorial's id and whether it is done; a new instance counts as completed by default,
/// and CopyTo copies both values.
/// </summary>
public class ServerTutorialData
{
    public ServerTutorialData()
    {
        this.id = 0;
        this.isComplete = true;     //デフォルトを完了と定義しておく
    }

	public void CopyTo(ServerTutorialData to)
	{
		to.id = this.id;
		to.isComplete = this.isComplete;
	}

    /// <summary>
    /// チュートリアルID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// チュートリアルが完了しているか
    /// </summary>
    public bool isComplete { get; set; }
}
