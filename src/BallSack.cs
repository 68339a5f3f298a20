/// <summary>
/// Requirement is the number of ball sacks needed. CheckpointData sets it between 1 and 3.
/// </summary>
public class BallSack : Objective
{
    public float Requirement { get; set; }
    

    public float BestScore;
}
