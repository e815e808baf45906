/*
 * Holds one mileage bonus: whether it applies to score or rings, how its number is read, and its
 * value, which starts at zero.
 */
using UnityEngine;

public class ServerMileageBonus
{
	public enum emBonusType
	{
		Score = 0,
		Ring,
	};

	public ServerMileageBonus()
	{
		BonusType = emBonusType.Score;
		NumType = ServerConstants.NumType.Number;
		NumBonus = 0;
	}

	// 特典タイプ
	public emBonusType BonusType { get;set; }
	// ボーナス特典の数値タイプ
	public ServerConstants.NumType NumType { get;set; }
	// ボーナス特典の値
	public int NumBonus { get;set; }
}
