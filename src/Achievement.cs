using Enums;

/// <summary>
/// Each achievement type supplies its prize levels, requirements and amount; the fields hold the
/// player's progress.
/// </summary>
public abstract class Achievement
{
	public abstract Enums.Achievement AchievementType{get;}
	public abstract int[] PrizeLevels{get;}
	public abstract int[] Requirements{get;} 
	public abstract float Amount{get;}

	public int LevelsCompleted;
	public int LevelsReclaimed;
	public bool IsDone;
}
