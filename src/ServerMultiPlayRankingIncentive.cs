public class ServerMultiPlayRankingIncentive
{
	public ServerMultiPlayRankingIncentive()
	{
		// All numbers start at 0 and the name empty, so a default entry is not a daily one.
		ruleId = 0;
		grade = 0;
		score = 0;
		itemId = 0;
		numItem = 0;
		name = string.Empty;
		dailyFlg = 0;
	}
	
	///<summary>
	/// ルールID
	/// </summary>
	public int ruleId {
		get; set;
	}
	
	/// <summary>
	/// グレード
	/// </summary>
	public int grade {
		get; set;
	}
	
	/// <summary>
	/// スコア
	/// </summary>
	public int score {
		get; set;
	}
	
	///<summary>
	/// プレゼントのアイテムID
	/// </summary>
	public int itemId {
		get; set;
	}
	
	/// <summary>
	/// プレゼントの個数
	/// </summary>
	public int numItem {
		get; set;
	}
	
	/// <summary>
	/// プレゼントのアイテム名
	/// </summary>
	public string name {
		get; set;
	}
	
	///<summary>
	/// デイリー広場のフラグ
	/// </summary>
	public int dailyFlg {
		get; set;
	}
	
	///<summary>
	/// デイリー広場に該当するか
	/// </summary>
	public bool IsDailyHiroba
	{
		// Any positive flag marks a daily room; 0 or a negative value does not.
		get { return dailyFlg > 0; }
	}

	public void CopyTo(ServerMultiPlayRankingIncentive to)
	{
		// Copies all seven values; name is a string, so sharing it needs no deeper copy.
		to.ruleId = this.ruleId;
		to.grade = this.grade;
		to.score = this.score;
		to.itemId = this.itemId;
		to.numItem = this.numItem;
		to.name = this.name;
		to.dailyFlg = this.dailyFlg;
	}
}
