// Stand-in for the Unity engine's UnityEngine.Monetization namespace: named by a using line in the game, none of its types are used.
namespace UnityEngine.Monetization
{
    // A namespace reaches another assembly only through a type it holds.
    internal static class NamespaceMarker { }
}
