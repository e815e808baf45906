/*
 * Holds shared static play counters for rings, enemies and aerial kills, and turns them into gold,
 * silver or copper ratings. Callers set the counts through the properties, then call the
 * Recalculation methods to turn ring and enemy counts into percentages. The rating methods read
 * only the stored accuracy or aerial count, so they reflect the last recalculation or direct
 * assignment. The Reset methods clear counts but leave the stored accuracies alone.
 */
using UnityEngine;


/*--------------------------------------------------------------------------------------
	PlayRatingScore
--------------------------------------------------------------------------------------*/
public static class PlayRatingScore
{
	/// <summary>
	/// Tiers run from best (0) to worst; enPlayRating_Count equals the number of tiers, 3.
	/// </summary>
	public enum enPlayRating {
		enGold = 0,
		enSilver,
		enCopper,
		
		enPlayRating_Count
	};
	
    //金ランクのリング精度
    private const float RING_GOLD_ACCURACY = 80.0f;

    //銀ランクのリング精度
    private const float RING_SILVER_ACCURACY = 50.0f;


    //金ランクの敵撃破精度
    private const float ENEMY_GOLD_SCCURACY = 80.0f;

    //銀ランクの敵撃破精度
    private const float ENEMY_SILVER_SCCURACY = 50.0f;

    //金ランクの空中敵撃破数
    private const int AERIAL_GOLD_COUNT = 3;

    //銀ランクの空中敵撃破数
    private const int AERIAL_SILVER_COUNT = 2;

    //敵撃破の精度
    public static float EnemyAccuracy{get{ return m_enemyAccuracy; } set{ m_enemyAccuracy = value; }}
    /// <summary>
    /// Normally a 0–100 percentage written by RecalculationEnemyAccuracy, though the setter accepts
    /// any value.
    /// </summary>
    private static float m_enemyAccuracy = 0.0f;



    //空中敵撃破数
    public static int AerialCount{get{ return m_aerialCount; } set{ m_aerialCount = value; }}		
    private static int m_aerialCount = 0;
    
    //出現したリング数
    public static int TotalRings{get{ return m_totalRings; } set{ m_totalRings = value; }}
    private static int m_totalRings = 0;

    //取得したリング数
    public static int GetsRings{get{ return m_getsRings; } set{ m_getsRings = value; }}
    private static int m_getsRings = 0;


    //出現した敵総数
    public static int TotalEnemy{get{ return m_totalEnemy; } set{ m_totalEnemy = value; }}
    private static int m_totalEnemy = 0;

    //破壊した敵数
    public static int DestroyEnemy{get{ return m_destroyEnemy; } set{ m_destroyEnemy = value; }}
    private static int m_destroyEnemy = 0;


    //リングの精度
    public static float RingAccuracy{get{ return m_ringAccuracy; } set{ m_ringAccuracy = value; }}
    private static float m_ringAccuracy = 0;


    /*  リング精度の判定
    */
    public static PlayRatingScore.enPlayRating GetRingRating()
    {
        // Thresholds are inclusive: 80.0 is gold, 79.9 and 50.0 are silver, and anything below 50
        // is copper.
        if (m_ringAccuracy >= RING_GOLD_ACCURACY) {
            return PlayRatingScore.enPlayRating.enGold;
        }

        if (m_ringAccuracy >= RING_SILVER_ACCURACY) {
            return PlayRatingScore.enPlayRating.enSilver;
        }

        return PlayRatingScore.enPlayRating.enCopper;
    }


    /*  敵撃破精度の判定
    */
    public static PlayRatingScore.enPlayRating GetEnemyRating()
    {
        if (m_enemyAccuracy >= ENEMY_GOLD_SCCURACY) {
            return PlayRatingScore.enPlayRating.enGold;
        }

        if (m_enemyAccuracy >= ENEMY_SILVER_SCCURACY) {
            return PlayRatingScore.enPlayRating.enSilver;
        }

        return PlayRatingScore.enPlayRating.enCopper;
    }


    /*  空中敵撃破数の判定
    */
    public static PlayRatingScore.enPlayRating GetAerialRating()
    {
        // Raw count rather than a percentage: 3 or more is gold, exactly 2 is silver, and 0 or 1
        // is copper.
        if (m_aerialCount >= AERIAL_GOLD_COUNT) {
            return PlayRatingScore.enPlayRating.enGold;
        }

        if (m_aerialCount >= AERIAL_SILVER_COUNT) {
            return PlayRatingScore.enPlayRating.enSilver;
        }

        return PlayRatingScore.enPlayRating.enCopper;
    }


    /*  リング精度の計算
    */
    public static void RecalculationRingAccuracy()
    {
        // Starting from zero means no rings collected, or none spawned, gives 0 and skips the
        // division by zero.
        m_ringAccuracy = 0.0f;

        if (m_getsRings != 0 && m_totalRings != 0) {
            // Multiplying in float before dividing keeps fractions: 3 of 4 rings gives 300 / 4 =
            // 75, which rates silver.
            m_ringAccuracy = (m_getsRings * 100.0f) / m_totalRings;
        }
    }


    /// <summary>
    /// RingAccuracy keeps its old value until RecalculationRingAccuracy runs again.
    /// </summary>
    public static void ResetRingCount()
    {
        m_totalRings = 0;
        m_getsRings = 0;
    }
    
    /*  敵撃破精度の計算
    */
    public static void RecalculationEnemyAccuracy()
    {
        m_enemyAccuracy = 0.0f;

        if (m_destroyEnemy != 0 && m_totalEnemy != 0) {								
            m_enemyAccuracy = (m_destroyEnemy * 100.0f) / m_totalEnemy;
        }
    }

    /// <summary>
    /// EnemyAccuracy keeps its old value until RecalculationEnemyAccuracy runs again.
    /// </summary>
    public static void ResetEnemyCount()
    {
        m_totalEnemy = 0;
        m_destroyEnemy = 0;
    }

    public static void ResetAerialCount()
    {
        m_aerialCount = 0;
    }
}
