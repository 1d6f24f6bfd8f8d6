// Stand-in for the Unity engine's UI event system (UnityEngine.EventSystems.EventSystem): tells
// whether a pointer is over a UI object: the host's taps are all on the room; not Unity's code.
namespace UnityEngine.EventSystems
{
    /// <summary>Put one in a scene that asks EventSystem.current.</summary>
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The first enabled event system on an active object of the scene; null if none.</summary>
        public static EventSystem current
        {
            get
            {
                foreach (GameObject go in EngineHost.LiveGameObjects)
                {
                    EventSystem system = go.GetComponent<EventSystem>();
                    if (system is not null && system.isActiveAndEnabled)
                        return system;
                }
                return null;
            }
        }

        /// <summary>Whether the pointer (a touch's fingerId) is over a UI object: never, as the
        /// host's taps are on the room and its clicks go to the buttons themselves.</summary>
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
