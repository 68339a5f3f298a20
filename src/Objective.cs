/// <summary>
/// Abstract base whose only state is a settable Done flag; subclasses add their own fields.
/// </summary>
public abstract class Objective
{
    protected Objective()
    {

    }

    public bool Done { get; set; }
}
