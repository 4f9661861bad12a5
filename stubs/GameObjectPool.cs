// Stand-in for the GameObject pool of the DorlaTo utilities (ThirdParty.DorlaTo.Utility.ObjectPooling): only the
// members the game calls, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace ThirdParty.DorlaTo.Utility.ObjectPooling
{
    /// <summary>
    /// Keeps released instances per template and hands them out again before cloning the template anew.
    /// </summary>
    public static class GameObjectPool
    {
        private static readonly Dictionary<GameObject, Stack<GameObject>> _released = new Dictionary<GameObject, Stack<GameObject>>();

        static GameObjectPool()
        {
            EngineHost.Restarted += _released.Clear;
        }

        /// <summary>
        /// An active instance of the template: a released one if there is one left, else a new clone.
        /// </summary>
        public static GameObject Allocate(GameObject template)
        {
            Stack<GameObject> released;
            GameObject instance = null;
            if (_released.TryGetValue(template, out released))
                while (!instance && released.Count > 0)
                    instance = released.Pop();
            if (!instance)
                instance = Object.Instantiate(template);
            instance.SetActive(true);
            return instance;
        }

        /// <summary>
        /// Deactivates the instance and keeps it for the template's next Allocate.
        /// </summary>
        public static void Release(GameObject template, GameObject instance)
        {
            instance.SetActive(false);
            Stack<GameObject> released;
            if (!_released.TryGetValue(template, out released))
                _released[template] = released = new Stack<GameObject>();
            released.Push(instance);
        }
    }
}
