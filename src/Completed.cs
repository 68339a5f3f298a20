/// <summary>
/// Objective subclass with no members; Init puts it first in every checkpoint's list.
/// </summary>
public class Completed : Objective
{
    
}
