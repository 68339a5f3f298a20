/// <summary>
/// Objective with a float Requirement and a public BestScore field that starts at zero.
/// </summary>
public class PopeDeliverable : Objective
{
    public float BestScore = 0;

    public PopeDeliverable()
    {

    }

    public float Requirement { get; set; }
}
