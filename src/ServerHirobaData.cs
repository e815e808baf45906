public class ServerHirobaData
{
	public ServerHirobaData()
	{
		// incentiveData and incentiveDataRanking are not set here and start null.
		hirobaId = 0;
		name = string.Empty;
		hirobaEndDt = 0;
		numJoin = 0;
		numMaxJoin = 0;
		ruleId = 0;
		incentiveFlg = 0;
		incentiveFlgRanking = 0;
		dailyFlg = 0;
	}

	public int hirobaId {
		get; set;
	}

	/// <summary>
	/// 名前
	/// </summary>
	public string name {
		get; set;
	}

	///<summary>
	/// 開催終了日
	/// </summary>
	public int hirobaEndDt {
		get; set;
	}

	///<summary>
	/// 参加人数
	/// </summary>
	public int numJoin {
		get; set;
	}

	///<summary>
	/// 参加可能人数
	/// </summary>
	public int numMaxJoin {
		get; set;
	}

	///<summary>
	/// ルールID
	/// </summary>
	public int ruleId {
		get; set;
	}

	///<summary>
	/// 報酬の情報
	/// </summary>
	public ServerItemState incentiveData {
		get; set;
	}

	///<summary>
	/// 報酬取得フラグ
	/// </summary>
	public int incentiveFlg {
		get; set;
	}

	///<summary>
	/// ランキング報酬の情報
	/// </summary>
	public ServerItemState incentiveDataRanking {
		get; set;
	}

	///<summary>
	/// ランキング報酬取得フラグ
	/// </summary>
	public int incentiveFlgRanking {
		get; set;
	}

	///<summary>
	/// デイリー取得判定フラグ
	/// </summary>
	public int dailyFlg {
		get; set;
	}

	///<summary>
	/// 報酬を取得済みか
	/// </summary>
	public bool IsGetIncentive
	{
		// Any positive flag counts as taken; 0 or a negative value means not yet.
		get	{ return incentiveFlg > 0; }
	}

	///<summary>
	/// ランキング報酬を取得済みか
	/// </summary>
	public bool IsGetIncentiveRanking 
	{
		get	{ return incentiveFlgRanking > 0; }
	}

	public void CopyTo(ServerHirobaData to)
	{
		to.hirobaId = this.hirobaId;
		to.name = this.name;
		to.hirobaEndDt = this.hirobaEndDt;
		to.numJoin = this.numJoin;
		to.numMaxJoin = this.numMaxJoin;
		to.ruleId = this.ruleId;
		// Reward objects are copied by reference, so both entries share the same ServerItemState
		// instances.
		to.incentiveData = this.incentiveData;
		to.incentiveFlg = this.incentiveFlg;
		to.incentiveDataRanking = this.incentiveDataRanking;
		to.incentiveFlgRanking = this.incentiveFlgRanking;
		to.dailyFlg = this.dailyFlg;
	}
}
