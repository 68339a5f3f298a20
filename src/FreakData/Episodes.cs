/*
 * Defines one Episode subclass per episode, each a fixed table of tuning values and path strings
 * tied to an Enums.Episode code. Each constructor builds the checkpoint list through
 * BellariaUtils.CreateBaseCheckpoints, passing the episode code and a checkpoint count, and stores
 * the result in the inherited _checkpoints field. The only mutable state is that list and the
 * inherited _available and _bossBeaten fields; every other member is a getter that returns a
 * constant. In every class, EndlessAvailable is derived from BossBeaten. Hillbilly is the only
 * class that sets Available in its constructor.
 */
namespace FreakData
{
    using System.Collections.Generic;

    using Enums;

    public class Dragrace : Episode
    {
        /// <summary>
        /// This body runs after the base Episode constructor, so the assignment replaces whatever
        /// that constructor left in _checkpoints. Reading the virtual Code here is safe to do
        /// because the override only returns a constant. Dragrace gets 6 base checkpoints.
        /// </summary>
        public Dragrace()
        {
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 6);
        }

        /// <summary>
        /// The constructor reads this to build the checkpoints, so it has to stay a constant that
        /// does not depend on instance state.
        /// </summary>
        public override Enums.Episode Code { get { return Enums.Episode.Dragrace; } }

        /// <summary>
        /// Passes straight through to the inherited _available field. Nothing in this class sets
        /// it, so its starting value comes from the base constructor or from callers.
        /// </summary>
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
        /// <summary>
        /// Mirrors BossBeaten: false while BossBeaten is false, true once it is set. There is no
        /// setter, so this value can only change through BossBeaten.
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
        /// The boss star threshold. 15 is shared by Dragrace, Ghetto, HolyDriver, Madbilly,
        /// Pyroland and Winter.
        /// </summary>
        public override int BossStarRequirements { get { return 15; } }
        /// <summary>
        /// The setter swaps in a whole new list reference and discards the one built in the
        /// constructor. A caller that edits the returned list edits this episode's checkpoints
        /// directly.
        /// </summary>
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        /// <summary>
        /// Both completion rewards are zero here. Only NorvaVel, Ghetto, Hillbilly and Scifi pay
        /// credits.
        /// </summary>
        public override int CreditsReward { get { return 0; } }
        /// <summary>
        /// A normal run and an endless run both cost 3 fuel.
        /// </summary>
        public override int FuelCost { get { return 3; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 0; } }
        /// <summary>
        /// The path strings below are returned as plain literals. The ambience, music, boss music
        /// and gravel tire and brake effects are the same set used by Escobar, HolyDriver,
        /// Madbilly, Pyroland and Winter; only the level folder differs.
        /// </summary>
        public override string LevelFolder { get { return "Episodes/Dragrace/Levels"; } }
        public override string AmbientPath { get { return "Sounds/Ambience/ghetto_jump_excitement"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/Colombiano"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/Colombiano_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/suti_gravel"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_gravel"; } }
        public override string BossName { get { return "Drag Queen"; } }
    }
    public class Escobar : Episode
    {
        public Escobar()
        {
            // Builds 10 checkpoints, the most of any episode here. The others use 5 to 8, apart
            // from Prologue's single checkpoint.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 10);
        }


        public override Enums.Episode Code { get { return Enums.Episode.Escobar; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
        /// <summary>
        /// Same rule as in every episode: endless access follows BossBeaten and cannot be set on
        /// its own.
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
        /// A 24-star boss threshold, second only to NorvaVel's 28.
        /// </summary>
        public override int BossStarRequirements { get { return 24; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        /// <summary>
        /// No credit or premium reward, and 3 fuel in both modes, as in Dragrace.
        /// </summary>
        public override int CreditsReward { get { return 0; } }
        public override int FuelCost { get { return 3; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 0; } }
        /// <summary>
        /// Only the level folder is specific to Escobar. Its audio paths repeat the shared
        /// gravel-surface set.
        /// </summary>
        public override string LevelFolder { get { return "Episodes/Escobar/Levels"; } }
        public override string AmbientPath { get { return "Sounds/Ambience/ghetto_jump_excitement"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/Colombiano"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/Colombiano_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/suti_gravel"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_gravel"; } }
        public override string BossName { get { return "Pablo Energybar"; } }
    }
    public class NorvaVel : Episode
    {
        public NorvaVel()
        {
            // Builds 5 checkpoints, the fewest of any episode apart from Prologue, yet it carries
            // the highest boss star requirement.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 5);
        }


        public override Enums.Episode Code { get { return Enums.Episode.NorvaVel; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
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
        /// 28 is the highest star requirement in this file.
        /// </summary>
        public override int BossStarRequirements { get { return 28; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        /// <summary>
        /// The largest payout here: 50000 credits plus 50 premium credits, against 20000 and 20 for
        /// Scifi.
        /// </summary>
        public override int CreditsReward { get { return 50000; } }
        public override int FuelCost { get { return 3; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 50; } }
        public override string LevelFolder { get { return "Episodes/NorvaVel/Levels"; } }
        /// <summary>
        /// Uses the circus ambience and music that Prologue also uses. The boss music path is
        /// Hillbilly's, and the tire and brake effects are the asphalt ones.
        /// </summary>
        public override string AmbientPath { get { return "Sounds/Ambience/Circus_audience_excitement"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/Circus_jazz"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/Hillbilly_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/tyres_screeching"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_asfaltti"; } }
        /// <summary>
        /// The boss name is string.Empty. Prologue is the only other class here that returns an
        /// empty name.
        /// </summary>
        public override string BossName { get { return string.Empty; } }
    }
    public class Ghetto : Episode
    {
        public Ghetto()
        {
            // Builds 7 checkpoints, the same count as Pyroland.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 7);
        }


        public override Enums.Episode Code { get { return Enums.Episode.Ghetto; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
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
        /// The common threshold of 15 stars, as in Dragrace.
        /// </summary>
        public override int BossStarRequirements { get { return 15; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        /// <summary>
        /// Pays 15000 credits and no premium credits.
        /// </summary>
        public override int CreditsReward { get { return 15000; } }
        /// <summary>
        /// A normal run costs 2 fuel and an endless run 3, so endless costs one more here. Scifi
        /// has the same pair.
        /// </summary>
        public override int FuelCost { get { return 2; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 0; } }
        public override string LevelFolder { get { return "Episodes/Ghetto/Levels"; } }
        public override string AmbientPath { get { return "Sounds/Ambience/ghetto_jump_excitement"; } }
        /// <summary>
        /// The only episode that uses the ghetto music and ghetto boss music paths. Like NorvaVel,
        /// Prologue and Scifi, it pairs them with the asphalt tire and brake effects.
        /// </summary>
        public override string MusicPath { get { return "Sounds/GameplayMusic/ghetto"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/ghetto_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/tyres_screeching"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_asfaltti"; } }
        public override string BossName { get { return "Hookie"; } }
    }
    public class Hillbilly : Episode
    {
        public Hillbilly()
        {
            // Passes the enum value directly instead of reading Code. Both give
            // Enums.Episode.Hillbilly, so the checkpoint list is the same either way. Builds 6
            // checkpoints.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Enums.Episode.Hillbilly, 6);
            // The assignment goes through the overridden setter into _available. No other class in
            // this file sets availability in its constructor, so Hillbilly is the only episode
            // that starts out available from its own code.
            Available = true;
        }


        public override Enums.Episode Code { get { return Enums.Episode.Hillbilly; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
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
        /// 9 stars, the lowest nonzero boss requirement here; only Prologue's 0 is lower.
        /// </summary>
        public override int BossStarRequirements { get { return 9; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        /// <summary>
        /// Pays 10000 credits and no premium credits.
        /// </summary>
        public override int CreditsReward { get { return 10000; } }
        /// <summary>
        /// The cheapest nonzero fuel costs here: 1 per normal run and 2 per endless run.
        /// </summary>
        public override int FuelCost { get { return 1; } }
        public override int EndlessFuelCost { get { return 2; } }
        public override int PremiumCreditsReward { get { return 0; } }
        public override string LevelFolder { get { return "Episodes/Hillbilly/Levels"; } }
        /// <summary>
        /// Ambience and music are specific to Hillbilly. Its boss music path is also returned by
        /// NorvaVel.
        /// </summary>
        public override string AmbientPath { get { return "Sounds/Ambience/hillbilly_audience_excitement"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/Hillbilly"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/Hillbilly_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/suti_gravel"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_gravel"; } }
        public override string BossName { get { return "Silly-Bob MacClownfield"; } }
    }
    public class HolyDriver : Episode
    {
        public HolyDriver()
        {
            // Builds 6 checkpoints. The star requirement, both fuel costs, the zero rewards and
            // all audio paths match Dragrace; only the code, level folder and boss name differ.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 6);
        }

        /// <summary>
        /// The enum member is spelled Holydriver with a lowercase d, matching the level folder
        /// string rather than the class name.
        /// </summary>
        public override Enums.Episode Code { get { return Enums.Episode.Holydriver; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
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
        /// The common 15-star threshold.
        /// </summary>
        public override int BossStarRequirements { get { return 15; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        public override int CreditsReward { get { return 0; } }
        public override int FuelCost { get { return 3; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 0; } }
        public override string LevelFolder { get { return "Episodes/Holydriver/Levels"; } }
        public override string AmbientPath { get { return "Sounds/Ambience/ghetto_jump_excitement"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/Colombiano"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/Colombiano_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/suti_gravel"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_gravel"; } }
        public override string BossName { get { return "Pope Blusack"; } }
    }
    public class Madbilly : Episode
    {
        public Madbilly()
        {
            // Every value matches Dragrace except Code, LevelFolder and BossName: 6 checkpoints,
            // 15 stars, 3 fuel in both modes, no rewards and the same audio paths.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 6);
        }

        public override Enums.Episode Code { get { return Enums.Episode.Madbilly; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
        /// <summary>
        /// Endless access depends only on BossBeaten, as in every episode class.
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
        public override int BossStarRequirements { get { return 15; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        public override int CreditsReward { get { return 0; } }
        public override int FuelCost { get { return 3; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 0; } }
        /// <summary>
        /// The level folder is the only path specific to Madbilly. The rest are the shared
        /// gravel-surface audio set.
        /// </summary>
        public override string LevelFolder { get { return "Episodes/Madbilly/Levels"; } }
        public override string AmbientPath { get { return "Sounds/Ambience/ghetto_jump_excitement"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/Colombiano"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/Colombiano_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/suti_gravel"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_gravel"; } }
        public override string BossName { get { return "Mo Lester"; } }
    }
    /// <summary>
    /// One checkpoint. It has a zero star requirement, no rewards and no fuel cost in either mode.
    /// </summary>
    public class Prologue : Episode
    {
        public Prologue()
        {
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 1);
        }

        public override Enums.Episode Code { get { return Enums.Episode.Prologue; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
        /// <summary>
        /// Still follows BossBeaten, even though this episode returns no boss name and no boss
        /// music. It becomes true only if something sets BossBeaten.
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
        public override int BossStarRequirements { get { return 0; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        public override int CreditsReward { get { return 0; } }
        public override int FuelCost { get { return 0; } }
        public override int EndlessFuelCost { get { return 0; } }
        public override int PremiumCreditsReward { get { return 0; } }
        public override string LevelFolder { get { return "Episodes/Prologue/Levels"; } }
        /// <summary>
        /// Shares the circus ambience and music, and the asphalt tire and brake effects, with
        /// NorvaVel.
        /// </summary>
        public override string AmbientPath { get { return "Sounds/Ambience/Circus_audience_excitement"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/Circus_jazz"; } }
        /// <summary>
        /// The only episode here with an empty boss music path, so code that reads BossMusicPath
        /// gets string.Empty for the Prologue.
        /// </summary>
        public override string BossMusicPath { get { return string.Empty; } }
        public override string TireEffectPath { get { return "Sounds/FX/tyres_screeching"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_asfaltti"; } }
        public override string BossName { get { return string.Empty; } }
    }
    public class Pyroland : Episode
    {
        public Pyroland()
        {
            // Builds 7 checkpoints, like Ghetto. Otherwise it takes the Dragrace values: 15 stars,
            // 3 fuel in both modes, no rewards and the gravel audio set.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 7);
        }


        public override Enums.Episode Code { get { return Enums.Episode.Pyroland; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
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
        public override int BossStarRequirements { get { return 15; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        public override int CreditsReward { get { return 0; } }
        public override int FuelCost { get { return 3; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 0; } }
        /// <summary>
        /// Only the level folder and boss name are specific to Pyroland.
        /// </summary>
        public override string LevelFolder { get { return "Episodes/Pyroland/Levels"; } }
        public override string AmbientPath { get { return "Sounds/Ambience/ghetto_jump_excitement"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/Colombiano"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/Colombiano_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/suti_gravel"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_gravel"; } }
        public override string BossName { get { return "Pyro Pera"; } }
    }
    public class Scifi : Episode
    {
        public Scifi()
        {
            // Builds 8 checkpoints, the second-highest count after Escobar's 10.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 8);
        }


        public override Enums.Episode Code { get { return Enums.Episode.Scifi; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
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
        /// 16 stars, one above the common 15.
        /// </summary>
        public override int BossStarRequirements { get { return 16; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        /// <summary>
        /// Pays 20000 credits and 20 premium credits. Only NorvaVel pays more of each.
        /// </summary>
        public override int CreditsReward { get { return 20000; } }
        /// <summary>
        /// The same fuel pair as Ghetto: 2 per normal run and 3 per endless run.
        /// </summary>
        public override int FuelCost { get { return 2; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 20; } }
        public override string LevelFolder { get { return "Episodes/Scifi/Levels"; } }
        /// <summary>
        /// Has its own scifi ambience, music and boss music paths, paired with the asphalt tire and
        /// brake effects.
        /// </summary>
        public override string AmbientPath { get { return "Sounds/Ambience/scifi_air"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/scifi2_demo"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/scifi_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/tyres_screeching"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_asfaltti"; } }
        public override string BossName { get { return "StarBunny and RoboLoL"; } }
    }
    public class Winter : Episode
    {
        public Winter()
        {
            // Builds 6 checkpoints. Every other value matches Dragrace except Code, LevelFolder
            // and BossName.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints(Code, 6);
        }

        public override Enums.Episode Code { get { return Enums.Episode.Winter; } }
        public override bool Available
        {
            get { return _available; }
            set { _available = value; }
        }
        public override bool BossBeaten
        {
            get { return _bossBeaten; }
            set { _bossBeaten = value; }
        }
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
        public override int BossStarRequirements { get { return 15; } }
        public override List<CheckpointData> Checkpoints
        {
            get { return _checkpoints; }
            set { _checkpoints = value; }
        }
        public override int CreditsReward { get { return 0; } }
        public override int FuelCost { get { return 3; } }
        public override int EndlessFuelCost { get { return 3; } }
        public override int PremiumCreditsReward { get { return 0; } }
        /// <summary>
        /// The level folder is the only path specific to Winter. The audio paths repeat the shared
        /// gravel-surface set.
        /// </summary>
        public override string LevelFolder { get { return "Episodes/Winter/Levels"; } }
        public override string AmbientPath { get { return "Sounds/Ambience/ghetto_jump_excitement"; } }
        public override string MusicPath { get { return "Sounds/GameplayMusic/Colombiano"; } }
        public override string BossMusicPath { get { return "Sounds/GameplayMusic/Colombiano_boss"; } }
        public override string TireEffectPath { get { return "Sounds/FX/suti_gravel"; } }
        public override string BrakeEffectPath { get { return "Sounds/FX/jarrutus_gravel"; } }
        public override string BossName { get { return "Frozen Visionary"; } }
    }
}
