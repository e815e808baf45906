/*
 * Holds eighteen float gameplay values (durations, scores, speeds and similar settings) that start
 * at zero and can be set individually or all cleared together with Reset.
 */
using UnityEngine;

namespace Belletra
{
    public class DbGameInfo
    {
        /// <summary>
        /// Calls Reset so a new instance goes through the same zeroing path as a later reset.
        /// </summary>
        public DbGameInfo()
        {
            Reset();
        }
        /// <summary>
        /// Every property has a public setter, so callers fill values after construction, and any
        /// value set this way is lost on the next Reset.
        /// </summary>
        public float MagnetDuration { get; set; }
        public float ShieldDuration { get; set; }
        public float FeverDuration { get; set; }
        public float StreakScore { get; set; }
        public float EnemyScoreRolling { get; set; }
        public float EnemyScoreHoming { get; set; }
        public float EnemyScoreDiving { get; set; }
        public float MileageScore { get; set; }
        public float GoldEnemyComboMag { get; set; }
        public float DefaultSpeed { get; set; }
        public float MaxSpeed { get; set; }
        public float PearlScoreGold { get; set; }
        public float PearlScoreSilver { get; set; }
        public float PearlScoreCopper { get; set; }
        public float ForwardAttackRecoveryTime { get; set; }
        public float EvenDashLength { get; set; }
        public float FeverCount { get; set; }
        public float DamageRingInSpeedLvRule { get; set; }

        public void Reset()
        {
            // The chained assignment runs right to left, so DamageRingInSpeedLvRule gets 0f first
            // and that value passes up the chain to MagnetDuration; a new property is only cleared
            // if it is added to this chain.
            MagnetDuration =
                ShieldDuration =
                FeverDuration =
                StreakScore =
                EnemyScoreRolling =
                EnemyScoreHoming =
                EnemyScoreDiving =
                MileageScore =
                GoldEnemyComboMag =
                DefaultSpeed =
                MaxSpeed =
                PearlScoreGold =
                PearlScoreSilver =
                PearlScoreCopper =
                ForwardAttackRecoveryTime =
                EvenDashLength =
                FeverCount =
                DamageRingInSpeedLvRule = 0f;
        }
    }
}
