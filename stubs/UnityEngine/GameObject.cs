// Stand-in for the Unity engine's GameObject, which does not run here; a Unity build uses the real UnityEngine.dll.
namespace UnityEngine
{
    /// <summary>
    /// An object of the game's scene.
    /// </summary>
    public class GameObject
    {
    }
}
