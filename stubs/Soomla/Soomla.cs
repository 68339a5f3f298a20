// Stand-in for the Soomla SDK: the game only says `using Soomla;`, so the namespace just has to exist.
namespace Soomla
{
    // A namespace only exists in the built assembly when it holds a type.
    internal static class Placeholder
    {
    }
}
