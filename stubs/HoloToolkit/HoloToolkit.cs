// Stand-in for the HoloToolkit (the package cannot be had here): the game imports the namespace
// but calls nothing in it.
namespace HoloToolkit.Unity
{
    internal static class Placeholder
    {
    }
}
