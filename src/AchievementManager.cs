/*
 * Tracks tiered achievements. Each Achievement subclass ties an enum value to a requirement array
 * and a prize array, both held in a nested specs class of AchievementManager, and reads its live
 * progress from PlayerProgression. Init builds one instance of each of the eleven subclasses. It
 * counts the thresholds already met, from the given stats or from episode star totals, loads
 * reclaimed counts through BellariaUtils, and appends each instance to the shared Achievements
 * list. IsCompleted is then called with fresh stats and moves each achievement up at most one
 * level per call. IsUnreclaimedAchievements compares reclaimed levels against completed levels
 * across that list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Base for every achievement kind. Subclasses supply the fixed data through the abstract getters,
/// and the three settable counters hold per-player progress that AchievementManager writes.
/// </summary>
public abstract class Achievement
{
    /// <summary>
    /// Enum value that identifies the kind; Init passes the matching value to BellariaUtils when
    /// loading reclaimed levels.
    /// </summary>
    public abstract Enums.Achievement AchievementType { get; }
    /// <summary>
    /// Prize for each level, matched by index to Requirements. Subclasses return the specs arrays
    /// themselves, since arrays are reference types, so writing into them changes the shared
    /// tables.
    /// </summary>
    public abstract int[] PrizeLevels { get; }
    public abstract int[] Requirements { get; }
    /// <summary>
    /// Current progress value, read from PlayerProgression on every access. Star-based subclasses
    /// return an episode's unlocked star count.
    /// </summary>
    public abstract float Amount { get; }
    /// <summary>
    /// Number of thresholds reached so far, from 0 up to the length of Requirements. IsCompleted
    /// uses it as the index of the next threshold to test.
    /// </summary>
    public int LevelsCompleted { get; set; }
    /// <summary>
    /// Number of levels whose prize has been claimed, set by Init. IsUnreclaimedAchievements counts
    /// any value below LevelsCompleted as an unclaimed prize.
    /// </summary>
    public int LevelsReclaimed { get; set; }
    /// <summary>
    /// Set once the last level is reached. After that IsCompleted skips the achievement, which also
    /// keeps its Requirements index in range.
    /// </summary>
    public bool IsDone { get; set; }
}
/// <summary>
/// Stat-based kind: progress is PlayerProgression.Stats.AirTime, checked against AirTimeSpecs.
/// BackFlip, Death, FrontFlip, MetersTravelled and RoadKills follow the same pattern, each with its
/// own stat and specs.
/// </summary>
public class Airtime : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.AirTime; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.AirTimeSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.AirTimeSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Stats.AirTime; }
    }
}
public class BackFlip : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.BackFlip; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.BackFlipSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.BackFlipSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Stats.BackFlips; }
    }
}
/// <summary>
/// Star-based kind: progress is the unlocked star count of PlayerProgression.Episodes[3]. The other
/// AllStar classes read Episodes 0, 1, 2 and 4 in the same way, and each has a single-entry specs
/// class.
/// </summary>
public class CommunismAllStar : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.AllStarCommunism; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.CommunismAllStarSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.CommunismAllStarSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Episodes[3].GetStarsUnlocked(); ;}
    }
}
public class Death : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.Deaths; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.DeathSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.DeathSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Stats.Deaths; }
    }
}
public class FrontFlip : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.FrontFlip; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.FrontFlipSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.FrontFlipSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Stats.FrontFlips; }
    }
}
public class FututoAllStar : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.AllStartFuturo; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.FuturoAllStarSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.FuturoAllStarSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Episodes[2].GetStarsUnlocked(); ;}
    }
}
public class GhettoAllStar : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.AllStarGhetto; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.GhettoAllStarSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.GhettoAllStarSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Episodes[1].GetStarsUnlocked(); ;}
    }
}
public class HillBillyAllStar : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.AllStarHillBilly; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.HillBillyAllStarSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.HillBillyAllStarSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Episodes[0].GetStarsUnlocked(); ;}
    }
}
public class MetersTravelled : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.MetersTravelled; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.MetersTravelledSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.MetersTravelledSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Stats.MetersTravelled; }
    }
}
/// <summary>
/// Pairs an achievement type with a level number. The Serializable attribute lets serializers that
/// honour it store the pair.
/// </summary>
[Serializable]
public class Reclaim
{
    public Enums.Achievement AchievementType { get; set; }
    public int Level { get; set; }
}
public class RoadKills : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.RoadKills; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.RoadKillsSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.RoadKillsSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Stats.RoadKills; }
    }
}
public class SugarAllStar : Achievement
{
    public override Enums.Achievement AchievementType
    {
        get { return Enums.Achievement.AllStarSugar; }
    }
    public override int[] PrizeLevels
    {
        get { return AchievementManager.SugarAllStarSpecs.Prizes; }
    }
    public override int[] Requirements
    {
        get { return AchievementManager.SugarAllStarSpecs.Requirements; }
    }
    public override float Amount
    {
        get { return PlayerProgression.Episodes[4].GetStarsUnlocked();; }
    }
}
/// <summary>
/// Static holder of the achievement tables and of the single Achievements list that every caller
/// shares.
/// </summary>
public static class AchievementManager
{
    /// <summary>
    /// Each specs class pairs ascending thresholds with the prize for reaching each one, index for
    /// index. Init and IsCompleted rely on that ascending order and on exactly three entries for
    /// the stat-based kinds. Example: 50 front flips meet 15 and 50, which completes two levels
    /// worth 3 and 5.
    /// </summary>
    public static class FrontFlipSpecs
    {
        public static int[] Requirements = new[] { 15, 50, 150 };
        public static int[] Prizes = new[] { 3, 5, 10 };
    }
    public static class BackFlipSpecs
    {
        public static int[] Requirements = new[] { 50, 100, 200 };
        public static int[] Prizes = new[] { 3, 5, 10 };
    }
    public static class AirTimeSpecs
    {
        public static int[] Requirements = new[] { 30, 150, 500 };
        public static int[] Prizes = new[] { 3, 5, 10 };
    }
    public static class DeathSpecs
    {
        public static int[] Requirements = new[] { 20, 100, 200 };
        public static int[] Prizes = new[] { 3, 5, 10 };
    }
    public static class MetersTravelledSpecs
    {
        public static int[] Requirements = new[] { 3000, 10000, 25000 };
        public static int[] Prizes = new[] { 3, 5, 10 };
    }
    /// <summary>
    /// All-star specs hold one threshold, the star count needed in that episode, so these
    /// achievements have a single level.
    /// </summary>
    public static class HillBillyAllStarSpecs
    {
        public static int[] Requirements = new[] { 15 };
        public static int[] Prizes = new[] { 5 };
    }
    public static class GhettoAllStarSpecs
    {
        public static int[] Requirements = new[] { 18 };
        public static int[] Prizes = new[] { 10 };
    }
    public static class FuturoAllStarSpecs
    {
        public static int[] Requirements = new[] { 21 };
        public static int[] Prizes = new[] { 15 };
    }
    public static class CommunismAllStarSpecs
    {
        public static int[] Requirements = new[] { 24 };
        public static int[] Prizes = new[] { 20 };
    }
    public static class SugarAllStarSpecs
    {
        public static int[] Requirements = new[] { 27 };
        public static int[] Prizes = new[] { 25 };
    }
	public static class RoadKillsSpecs
	{
		/// <summary>
		/// RoadKills is the only stat-based kind whose prizes differ from 3, 5 and 10. Reaching
		/// 100, 500 and 1000 road kills pays 5, 15 and 50.
		/// </summary>
		public static int[] Requirements = new[] { 100, 500, 1000 };
		public static int[] Prizes = new[] { 5, 15, 50 };
	}

    private static bool initialized;
    /// <summary>
    /// Init fills this list in a fixed order: five star-based entries, then six stat-based ones.
    /// IsCompleted and IsUnreclaimedAchievements walk it in that order.
    /// </summary>
    public static List<Achievement> Achievements = new List<Achievement>();
	
    
    /// <summary>
    /// Must run before IsCompleted, which only advances entries already in Achievements. Star-based
    /// entries read PlayerProgression.Episodes, and stat-based entries read the stats argument.
    /// </summary>
    public static void Init(Stats stats)
    {
		HillBillyAllStar hillBillyAllStar = new HillBillyAllStar();
		
		// With a single threshold, meeting it gives LevelsCompleted 1 and marks the achievement
		// done at once. Otherwise LevelsCompleted stays 0 and the achievement is not done.
		foreach (int t in AchievementManager.HillBillyAllStarSpecs.Requirements)
		{
			if (t <= PlayerProgression.Episodes[0].GetStarsUnlocked())
			{
				hillBillyAllStar.LevelsCompleted += 1;
				hillBillyAllStar.IsDone = true;
			}
		}
		// Reclaimed levels come from BellariaUtils, looked up by the enum value. They are not
		// checked against LevelsCompleted here.
		hillBillyAllStar.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.AllStarHillBilly);
		Achievements.Add(hillBillyAllStar);
		
        GhettoAllStar ghettoAllStar = new GhettoAllStar();

		foreach (int t in AchievementManager.GhettoAllStarSpecs.Requirements)
		{
			if (t <= PlayerProgression.Episodes[1].GetStarsUnlocked())
			{
				ghettoAllStar.LevelsCompleted += 1;
				ghettoAllStar.IsDone = true;
			}
		}
		ghettoAllStar.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.AllStarGhetto);
		Achievements.Add(ghettoAllStar);
		
		FututoAllStar futuroAllStar = new FututoAllStar();

		foreach (int t in AchievementManager.FuturoAllStarSpecs.Requirements) {
			
			if(t <= PlayerProgression.Episodes[2].GetStarsUnlocked()){

				futuroAllStar.LevelsCompleted += 1;
				futuroAllStar.IsDone = true;

			}
		}
		futuroAllStar.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.AllStartFuturo);
		Achievements.Add(futuroAllStar);
		
		CommunismAllStar communismAllStar = new CommunismAllStar();

		foreach (int t in AchievementManager.CommunismAllStarSpecs.Requirements)
		{
			if(t <= PlayerProgression.Episodes[3].GetStarsUnlocked()){
				
				communismAllStar.LevelsCompleted += 1;
				communismAllStar.IsDone = true;
				
			}
		}
		communismAllStar.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.AllStarCommunism);
		Achievements.Add(communismAllStar);
		
		SugarAllStar sugarAllStar = new SugarAllStar();

		foreach (int t in AchievementManager.SugarAllStarSpecs.Requirements)
		{
			
			if(t <= PlayerProgression.Episodes[4].GetStarsUnlocked()){
				
				sugarAllStar.LevelsCompleted += 1;
				sugarAllStar.IsDone = true;
				
			}
		}
		sugarAllStar.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.AllStarSugar);
		Achievements.Add(sugarAllStar);
		
		

        FrontFlip frontFlip = new FrontFlip();
        // Each threshold met adds one level. Because the thresholds ascend, the count equals the
        // index of the first unmet one. Example: 60 front flips meet 15 and 50 but not 150, so
        // LevelsCompleted is 2 and the next IsCompleted call tests 150.
        foreach (int t in AchievementManager.FrontFlipSpecs.Requirements)
        {
            if (stats.FrontFlips >= t)
            {
                frontFlip.LevelsCompleted += 1;
            }
        }
        // The achievement is done only once all three thresholds are met. The same test against 3
        // repeats for each stat-based kind below.
        if (frontFlip.LevelsCompleted >= 3)
        {
            frontFlip.IsDone = true;
        }
        frontFlip.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.FrontFlip);
        Achievements.Add(frontFlip);
        BackFlip backFlip = new BackFlip();
        foreach (int t in AchievementManager.BackFlipSpecs.Requirements)
        {
            if (stats.BackFlips >= t)
            {
                backFlip.LevelsCompleted += 1;
            }
        }
        if (backFlip.LevelsCompleted >= 3)
        {
            backFlip.IsDone = true;
        }
        backFlip.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.BackFlip);
        Achievements.Add(backFlip);
        Airtime airtime = new Airtime();
        foreach (int t in AchievementManager.AirTimeSpecs.Requirements)
        {
            if (stats.AirTime >= t)
            {
                airtime.LevelsCompleted += 1;
            }
        }
        if (airtime.LevelsCompleted >= 3)
        {
            airtime.IsDone = true;
        }
        airtime.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.AirTime);
        Achievements.Add(airtime);
        Death death = new Death();
        foreach (int t in AchievementManager.DeathSpecs.Requirements)
        {
            if (stats.Deaths >= t)
            {
                death.LevelsCompleted += 1;
            }
        }
        if (death.LevelsCompleted >= 3)
        {
            death.IsDone = true;
        }
        death.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.Deaths);
        Achievements.Add(death);
        MetersTravelled metersTravelled = new MetersTravelled();
        foreach (int t in AchievementManager.MetersTravelledSpecs.Requirements)
        {
            if (stats.MetersTravelled >= t)
            {
                metersTravelled.LevelsCompleted += 1;
            }
        }
        if (metersTravelled.LevelsCompleted >= 3)
        {
            metersTravelled.IsDone = true;
        }
        metersTravelled.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.MetersTravelled);
        Achievements.Add(metersTravelled);
        RoadKills roadKill = new RoadKills();
        foreach (int t in AchievementManager.RoadKillsSpecs.Requirements)
        {
            if (stats.RoadKills >= t)
            {
                roadKill.LevelsCompleted += 1;
            }
        }
        if (roadKill.LevelsCompleted >= 3)
        {
            roadKill.IsDone = true;
        }
        roadKill.LevelsReclaimed = BellariaUtils.GetAchievementReclaims(Enums.Achievement.RoadKills);
        Achievements.Add(roadKill);
    }

    /// <summary>
    /// Advances each achievement whose next threshold is now met. It returns the last one advanced
    /// in list order, or null when none moved, so a caller sees only one result even when several
    /// advance in the same call. Each achievement moves at most one level per call. Example: with
    /// FrontFlips at 200 and LevelsCompleted 0, one call reaches level 1, and two more calls are
    /// needed to reach level 3.
    /// </summary>
    public static Achievement IsCompleted(Stats stats)
    {
		Achievement advanced = null;
        foreach (Achievement achievement in Achievements)
        {
            // Done achievements are skipped. This keeps LevelsCompleted below 3 whenever it
            // indexes Requirements below, so the index stays within the three-entry arrays.
            if (!achievement.IsDone)
            {
                // The type chain picks which stat and which specs to compare. Each branch repeats
                // the same steps: increment, check for 3 levels, and assign to advanced.
                if (achievement is FrontFlip)
                {
                    // Requirements[LevelsCompleted] is the next unmet threshold. Example: with
                    // LevelsCompleted at 1, the test is stats.FrontFlips >= 50.
                    if (stats.FrontFlips >= AchievementManager.FrontFlipSpecs.Requirements[achievement.LevelsCompleted])
                    {
                        achievement.LevelsCompleted += 1;
                        if (achievement.LevelsCompleted >= 3)
                        {
                            achievement.IsDone = true;
                        }
                        advanced = achievement;
                    }
                }
                else
                {
                    if (achievement is BackFlip)
                    {
                        if (stats.BackFlips >= AchievementManager.BackFlipSpecs.Requirements[achievement.LevelsCompleted])
                        {
                            achievement.LevelsCompleted += 1;
                            if (achievement.LevelsCompleted >= 3)
                            {
                                achievement.IsDone = true;
                            }
                            advanced = achievement;
                        }
                    }
                    else
                    {
                        if (achievement is Airtime)
                        {
                            if (stats.AirTime >= AchievementManager.AirTimeSpecs.Requirements[achievement.LevelsCompleted])
                            {
                                achievement.LevelsCompleted += 1;
                                if (achievement.LevelsCompleted >= 3)
                                {
                                    achievement.IsDone = true;
                                }
                                advanced = achievement;
                            }
                        }
                        else
                        {
                            if (achievement is Death)
                            {
                                if (stats.Deaths >= AchievementManager.DeathSpecs.Requirements[achievement.LevelsCompleted])
                                {
                                    achievement.LevelsCompleted += 1;
                                    if (achievement.LevelsCompleted >= 3)
                                    {
                                        achievement.IsDone = true;
                                    }
                                     advanced = achievement;
                                }
                            }
                            else
                            {
                                if (achievement is MetersTravelled)
                                {
                                    if (stats.MetersTravelled >= AchievementManager.MetersTravelledSpecs.Requirements[achievement.LevelsCompleted])
                                    {
                                        achievement.LevelsCompleted += 1;
                                        if (achievement.LevelsCompleted >= 3)
                                        {
                                            achievement.IsDone = true;
                                        }
                                        advanced = achievement;
                                    }
                                }
                                else
                                {
                                    if (achievement is RoadKills)
                                    {
                                        if (stats.RoadKills >= AchievementManager.RoadKillsSpecs.Requirements[achievement.LevelsCompleted])
                                        {
                                            achievement.LevelsCompleted += 1;
                                            if (achievement.LevelsCompleted >= 3)
                                            {
                                                achievement.IsDone = true;
                                            }
                                            advanced = achievement;
                                        }

                                    }
                                    else
                                    {
                                        // Star-based kinds ignore the stats argument and read the
                                        // episode's star count instead. They test Requirements[0]
                                        // because their arrays hold one threshold, and that single
                                        // level marks them done.
                                        if (achievement is HillBillyAllStar)
                                        {
											if (PlayerProgression.Episodes[0].GetStarsUnlocked() >= AchievementManager.HillBillyAllStarSpecs.Requirements[0])
											{
												
												achievement.LevelsCompleted += 1;
												
												if (achievement.LevelsCompleted >= 1)
												{
													achievement.IsDone = true;
												}
												
												advanced = achievement;
											}
                                        }else{
											if (achievement is GhettoAllStar)
											{

												if (PlayerProgression.Episodes[1].GetStarsUnlocked() >= AchievementManager.GhettoAllStarSpecs.Requirements[0])
												{
													
													achievement.LevelsCompleted += 1;
													
													if (achievement.LevelsCompleted >= 1)
													{
														achievement.IsDone = true;
													}
													
													advanced = achievement;
												}
											}else{
												if (achievement is FututoAllStar)
												{

													if (PlayerProgression.Episodes[2].GetStarsUnlocked() >= AchievementManager.FuturoAllStarSpecs.Requirements[0])
													{
														
														achievement.LevelsCompleted += 1;
														
														if (achievement.LevelsCompleted >= 1)
														{
															achievement.IsDone = true;
														}
														
														advanced = achievement;
													}
												}
												else
												{
													if (achievement is CommunismAllStar)
													{

														if (PlayerProgression.Episodes[3].GetStarsUnlocked() >= AchievementManager.CommunismAllStarSpecs.Requirements[0])
														{
															
															achievement.LevelsCompleted += 1;
															
															if (achievement.LevelsCompleted >= 1)
															{
																achievement.IsDone = true;
															}
															
															advanced = achievement;
														}
													}else{
														if (achievement is SugarAllStar)
														{
															if (PlayerProgression.Episodes[4].GetStarsUnlocked() >= AchievementManager.SugarAllStarSpecs.Requirements[0])
															{
																achievement.LevelsCompleted += 1;
																if (achievement.LevelsCompleted >= 1)
																{
																	achievement.IsDone = true;
																}
																advanced = achievement;
															}
														}
													}
												}
											}
										}
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }
        
		return advanced;
    }
    /// <summary>
    /// Returns true as soon as any achievement has more levels completed than reclaimed, for
    /// example 2 completed and 1 reclaimed. An empty list, before Init has run, gives false.
    /// </summary>
    public static bool IsUnreclaimedAchievements
    {
        get
        {
            foreach (Achievement current in AchievementManager.Achievements)
            {
                if (current.LevelsReclaimed < current.LevelsCompleted)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
