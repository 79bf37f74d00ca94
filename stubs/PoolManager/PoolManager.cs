// Stand-in for the PoolManager plug-in (PathologicalGames): pools of prefabs that reuse despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        public List<Transform> prefabs = new List<Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        void Awake() { PoolManager.Pools[poolName] = this; }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out var pool) && pool == this) PoolManager.Pools.Remove(poolName);
        }

        /// <summary>Reuses a despawned instance of the prefab or makes one, activates it and sends OnSpawned.</summary>
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            var prefab = prefabs.Find(p => p.name == prefabName);
            var instance = despawned.Find(t => t && prefabOf[t] == prefab);
            if (instance != null) despawned.Remove(instance);
            else
            {
                instance = ((GameObject)Instantiate(prefab.gameObject)).transform;
                prefabOf[instance] = prefab;
            }
            instance.SetParent(transform);
            // The rot argument is ignored here, while PoolManager's Spawn also sets the instance's
            // rotation.
            instance.position = pos;
            instance.gameObject.SetActive(true);
            instance.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            if (prefabOf.ContainsKey(instance) && !despawned.Contains(instance)) despawned.Add(instance);
        }

        public void Despawn(Transform instance, float seconds)
        {
            Engine.Schedule(seconds, () => { if (instance && instance.gameObject.activeSelf) Despawn(instance); });
        }
    }
}
