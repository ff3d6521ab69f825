// Placeholders for the Unity namespaces that the scripts name in their using lines and don't call
// into (UnityEngine.SceneManagement, UnityEngine.EventSystems), so those lines compile.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
    }
}
