/// <summary>
/// Objective that stores a float Requirement and a float Best, both settable from outside.
/// </summary>
public class FastTime : Objective
{
    public FastTime()
    {

    }

    public float Requirement { get; set; }
    public float Best { get; set; }
}
