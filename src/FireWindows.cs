/// <summary>
/// Objective with a float Requirement and a public BestScore field that starts at zero.
/// </summary>
public class FireWindows : Objective
{
    public float BestScore = 0;

    public FireWindows()
    {

    }

    public float Requirement { get; set; }
}
