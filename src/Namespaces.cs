// Two namespaces the game's files import but take nothing from: FreakCore (the eight FreakData car
// files) and BellariaExtensions (SpinWheelSectorManager). In C# a namespace exists only through a
// type declared in it, so each holds one empty internal marker class and nothing else.

namespace FreakCore
{
    internal static class FreakCoreMarker
    {
    }
}

namespace BellariaExtensions
{
    internal static class BellariaExtensionsMarker
    {
    }
}
