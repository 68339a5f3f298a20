/// <summary>
/// An open dialog that takes the back key. BackbuttonManager hands the key to its listeners,
/// newest first, until one returns true (consumed).
/// </summary>
public interface IBackButtonListener
{
    bool BackButtonPressed();
}
