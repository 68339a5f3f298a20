/// <summary>
/// Objective that adds nothing to the Done flag it inherits.
/// </summary>
public class NoDamage : Objective
{
    public NoDamage()
    {

    }
}
