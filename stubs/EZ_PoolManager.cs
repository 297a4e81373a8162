// Replacement for EZ Pooling's EZ_PoolManager (EZ_Pooling): Spawn hands back a despawned instance of
// the prefab made active again, else a new one; Despawn deactivates an instance and keeps it.
using System.Collections.Generic;
using UnityEngine;

namespace EZ_Pooling
{
    public static class EZ_PoolManager
    {
        static Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        static Dictionary<Transform, Stack<Transform>> despawned = new Dictionary<Transform, Stack<Transform>>();

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            if (despawned.TryGetValue(prefab, out Stack<Transform> pool) && pool.Count > 0)
            {
                Transform instance = pool.Pop();
                instance.position = position;
                instance.rotation = rotation;
                instance.gameObject.SetActive(true);
                return instance;
            }
            Transform created = Object.Instantiate(prefab, position, rotation);
            prefabOf[created] = prefab;
            return created;
        }

        public static void Despawn(Transform instance)
        {
            if (!instance.gameObject.activeSelf)
                return;
            instance.gameObject.SetActive(false);
            if (prefabOf.TryGetValue(instance, out Transform prefab))
            {
                if (!despawned.ContainsKey(prefab))
                    despawned[prefab] = new Stack<Transform>();
                despawned[prefab].Push(instance);
            }
        }
    }
}
