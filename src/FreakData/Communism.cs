/*
 * Concrete Episode for Communism. It returns fixed values for the code, rewards, fuel costs, audio
 * and level paths and the boss name. Availability, boss state and checkpoints are stored in the
 * protected fields of the base class. The constructor builds nine checkpoints through
 * BellariaUtils.CreateBaseCheckpoints.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FreakData
{
    public class Communism : Episode
    {
        #region Public properties

        public override Enums.Episode Code
        {
            get { return Enums.Episode.Communism; }
        }

        public override bool Available {
            get { return _available; }
            set { _available = value; }
        }

        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }

        /// <summary>
        /// Endless mode opens only after the boss is beaten.
        /// </summary>
        public override bool EndlessAvailable
        {
            get
            {
                if (BossBeaten)
                {
                    return true;
                }
                return false;
            }

        }

        /// <summary>
        /// Needs 21 of the 27 stars that GetStarsUnlocked can count here, since each of the nine
        /// Communism checkpoints gets three objectives.
        /// </summary>
        public override int BossStarRequirements { get { return 21; } }

        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }

        public override int CreditsReward { get { return 30000; } }
        public override int FuelCost { get { return 3; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 30; } }
        public override string LevelFolder { get { return "Episodes/Communism/Levels"; } }

        public override string AmbientPath { get { return "Sounds/Ambience/dictator_alarm"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/dictator"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/dictator_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/suti_gravel"; } }

        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_gravel"; } }

        public override string BossName { get { return "Jim Kung-On"; } }
        #endregion

        /// <summary>
        /// Constructor for the class
        /// Initializes the checkpoints
        /// </summary>
        public Communism()
        {
            // The count of 9 matches the nine Communism cases in CheckpointData.Init.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Enums.Episode.Communism, 9);
        }
    }
}
