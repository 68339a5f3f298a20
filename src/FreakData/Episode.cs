/*
 * Abstract base for an episode. Subclasses supply the fixed values: code, rewards, fuel costs,
 * asset paths, boss name and star requirement. They also expose the availability, boss and
 * checkpoint state kept in the protected fields. EndlessScore is the only auto-property defined
 * here. GetStarsUnlocked counts one star for each Done objective across all checkpoints.
 */
using System.Collections.Generic;

namespace FreakData
{
    public abstract class Episode
    {
        protected bool _available;
        protected bool _bossBeaten;
        protected List<CheckpointData> _checkpoints;

        public abstract bool Available { get; set; }
        public abstract bool BossBeaten { get; set; }
        public abstract string BossName { get; }
        public abstract bool EndlessAvailable { get; }
        public abstract Enums.Episode Code { get; }
        public abstract int BossStarRequirements { get; }

        public abstract List<CheckpointData> Checkpoints { get; set; }

        public abstract int CreditsReward { get; }
        public abstract int PremiumCreditsReward { get; }

        public float EndlessScore { get; set; }

        public abstract int FuelCost { get; }
        public abstract int EndlessFuelCost { get; }

        public abstract string LevelFolder { get; }

        public abstract string AmbientPath { get; }
        public abstract string MusicPath { get; }
        public abstract string BossMusicPath { get; }

        /// <summary>
        /// For example, a checkpoint whose Completed and FastTime are Done but whose NoDamage is
        /// not adds 2; Checkpoints and every Objectives list must be non-null.
        /// </summary>
        public virtual int GetStarsUnlocked()
        {
            var starsCount = 0;

            foreach (var checkpoint in Checkpoints)
            {
                foreach (var objective in checkpoint.Objectives)
                {
                    if (objective.Done)
                    {
                        starsCount++;
                    }
                }
            }

            return starsCount;
        }

        public abstract string TireEffectPath { get;  }
        public abstract string BrakeEffectPath { get; }        
    }
}
