// Stand-in for the PathologicalGames PoolManager plug-in: named pools that reuse despawned instances and send OnSpawned/OnDespawned.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	// A pool registers itself in Awake under poolName, or its GameObject's name when poolName is empty.
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		class Item { public Transform inst, prefab; }
		List<Item> spawned, despawned;

		void Awake()
		{
			spawned = new List<Item>(); despawned = new List<Item>();
			if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			if (PoolManager.Pools.TryGetValue(poolName, out var p) && ReferenceEquals(p, this)) PoolManager.Pools.Remove(poolName);
		}

		/// <summary>
		/// Reuses a despawned instance of the same prefab or else instantiates one; unlike
		/// PoolManager's prefab pools, this stub has no preloading, instance limits or culling.
		/// </summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Item it = null;
			for (int i = 0; i < despawned.Count; i++)
			{
				if (despawned[i].inst == null) { despawned.RemoveAt(i--); continue; }
				if (ReferenceEquals(despawned[i].prefab, prefab)) { it = despawned[i]; despawned.RemoveAt(i); break; }
			}
			if (it == null)
			{
				it = new Item { prefab = prefab, inst = ((GameObject)Instantiate(prefab.gameObject, pos, rot)).transform };
				it.inst.parent = transform;
			}
			it.inst.position = pos;
			it.inst.rotation = rot;
			spawned.Add(it);
			it.inst.gameObject.SetActive(true);
			it.inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return it.inst;
		}

		public void Despawn(Transform instance)
		{
			Item it = spawned.Find(x => ReferenceEquals(x.inst, instance));
			if (it == null) { Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool"); return; }
			spawned.Remove(it);
			despawned.Add(it);
			instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
		}
	}
}
