// A stand-in for the Unity engine, not Unity: the scene, the clock and the frame loop that the
// host drives, with only what this project's scripts call. No renderer, no editor.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The engine's own part: the scene's root objects and the call that runs one frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static int frame;

        /// <summary>
        /// Empties the scene and sets the clock back to zero.
        /// </summary>
        public static void Clear()
        {
            roots.Clear();
            frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
        }

        /// <summary>
        /// Runs one frame of the given length: Start once, FixedUpdate, the rigidbodies, Update,
        /// then what Invoke named and the coroutines whose wait is over.
        /// </summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Run("Start");
            }
            behaviours.ForEach(b => b.Run("FixedUpdate"));
            Active<Rigidbody>().ForEach(body => body.Step(seconds));
            behaviours.ForEach(b => b.Run("Update"));
            behaviours.ForEach(b => b.Tick());
        }

        internal static IEnumerable<GameObject> Objects(IEnumerable<Transform> level)
        {
            return level.SelectMany(t => new[] { t.gameObject }.Concat(Objects(t.children)));
        }

        internal static List<T> Active<T>()
        {
            return Objects(roots).Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }
    }
}
