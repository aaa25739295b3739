// Stand-in for the Unity engine: Resources, objects the host registers under a path.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Objects = new Dictionary<string, Object>();

        public static void Register(string path, Object obj)
        {
            s_Objects[path] = obj;
        }

        public static T Load<T>(string path) where T : Object
        {
            return s_Objects.TryGetValue(path, out Object obj) ? obj as T : null;
        }

        internal static void Clear()
        {
            s_Objects.Clear();
        }
    }
}
