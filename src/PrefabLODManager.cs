using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PrefabLODManager
{
	/// <summary>
	/// Distance the distant meshes are lowered below the prefab's bounding box position in
	/// UpdateDisplay.
	/// </summary>
	public const int cPrefabYPosition = 4;

	private const int cPrefabRange = 1000;

	/// <summary>
	/// Shared parent of every loaded LOD object, created on demand by UpdateDisplay and destroyed
	/// by Cleanup.
	/// </summary>
	private Transform parentTransform;

	private float lastSendTime;

	private float lastUpdateTime;

	/// <summary>
	/// Scratch set reused for each player in Update; it is cleared before every query.
	/// </summary>
	private Dictionary<int, PrefabInstance> tmpPIsAround = new Dictionary<int, PrefabInstance>();

	/// <summary>
	/// Keyed by prefab instance id; an entry exists once a mesh file was found, and its
	/// templatePrefab stays null until UpdateDisplay loads it.
	/// </summary>
	private Dictionary<int, PrefabLODManager.PrefabData> prefabDataMap = new Dictionary<int, PrefabLODManager.PrefabData>();

	public void Update()
	{
		if (GameManager.Instance.World.ChunkClusters[0].IsFixedSize)
		{
			return;
		}
		if (Time.time - this.lastUpdateTime < 5f)
		{
			return;
		}
		this.lastUpdateTime = Time.time;
		this.UpdateDisplay();
		if (!Steam.Network.IsServer)
		{
			return;
		}
		if (Time.time - this.lastSendTime < 5f)
		{
			return;
		}
		this.lastSendTime = Time.time;
		DynamicPrefabDecorator dynamicPrefabDecorator = GameManager.Instance.World.ChunkClusters[0].ChunkProvider.GetDynamicPrefabDecorator();
		if (dynamicPrefabDecorator == null)
		{
			return;
		}
		for (int i = 0; i < GameManager.Instance.World.Players.list.Count; i++)
		{
			EntityPlayer _ep = GameManager.Instance.World.Players.list[i];
			Vector3 position = _ep.position;
			// The radius leaves out one chunk of the view: a view of 5 chunks gives 4 chunk
			// widths.
			int num = (_ep.ChunkObserver == null) ? GamePrefs.GetInt(EnumGamePrefs.OptionsViewDistance) : _ep.ChunkObserver.viewDim;
			num = (num - 1) * Chunk.kSize;
			this.tmpPIsAround.Clear();
			dynamicPrefabDecorator.GetPrefabsAround(position, num, cPrefabRange, this.tmpPIsAround);
			if (_ep.isEntityRemote)
			{
				NetPackageDistantPOIs _package = new NetPackageDistantPOIs(this.tmpPIsAround);
				SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(_package, false, _ep.entityId, -1, -1, -1);
			}
			else
			{
				this.UpdatePrefabsAround(this.tmpPIsAround);
			}
		}
	}

	public void UpdatePrefabsAround(Dictionary<int, PrefabInstance> _prefabsAround)
	{
		// Only a client with a local player shows LOD meshes, so dedicated servers and empty
		// worlds keep no entries.
		if (GameManager.IsDedicatedServer || GameManager.Instance.World.GetLocalPlayers().Count == 0)
		{
			return;
		}
		foreach (PrefabInstance value in _prefabsAround.Values)
		{
			if (!this.prefabDataMap.ContainsKey(value.id))
			{
				// The file name is the prefab's distantPOIOverride when set, else the instance
				// filename; only the file's existence is checked here, and loading waits for
				// UpdateDisplay.
				string path = string.Concat(new string[]
				{
					Application.dataPath,
					"/GeneratedTextures/",
					(value.prefab == null || value.prefab.distantPOIOverride == null) ? value.filename : value.prefab.distantPOIOverride,
					".mesh"
				});
				if (File.Exists(path))
				{
					PrefabLODManager.PrefabData prefabData = new PrefabLODManager.PrefabData();
					prefabData.prefabInstance = value;
					this.prefabDataMap.Add(value.id, prefabData);
				}
			}
		}
		// Keys to drop are gathered first because the map cannot be changed while its keys are
		// being enumerated.
		List<int> list = new List<int>();
		using (Dictionary<int, PrefabLODManager.PrefabData>.KeyCollection.Enumerator enumerator2 = this.prefabDataMap.Keys.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				int item = enumerator2.Current;
				if (!_prefabsAround.ContainsKey(item))
				{
					list.Add(item);
				}
			}
		}
		foreach (int num in list)
		{
			if (!(this.prefabDataMap[num].templatePrefab == null))
			{
				// Child meshes and materials are destroyed along with the object.
				foreach (MeshFilter meshFilter in this.prefabDataMap[num].templatePrefab.GetComponentsInChildren<MeshFilter>())
				{
					UnityEngine.Object.Destroy(meshFilter.mesh);
				}
				foreach (Renderer renderer in this.prefabDataMap[num].templatePrefab.GetComponentsInChildren<Renderer>())
				{
					UnityEngine.Object.Destroy(renderer.material);
				}
				UnityEngine.Object.Destroy(this.prefabDataMap[num].templatePrefab);
			}
			// Entries not loaded yet leave too, so that no mesh is loaded for a prefab out of range.
			this.prefabDataMap.Remove(num);
		}
	}

	public void UpdateDisplay()
	{
		if (GameManager.IsDedicatedServer || GameManager.Instance.World.GetLocalPlayers().Count == 0)
		{
			return;
		}
		MicroStopwatch microStopwatch = new MicroStopwatch();
		// Recreated when missing, for example after Cleanup destroyed it.
		if (this.parentTransform == null)
		{
			this.parentTransform = new GameObject("LODPrefabs").transform;
		}
		foreach (PrefabLODManager.PrefabData prefabData in this.prefabDataMap.Values)
		{
			if (!(prefabData.templatePrefab != null))
			{
				PrefabInstance prefabInstance = prefabData.prefabInstance;
				string path = string.Concat(new string[]
				{
					Application.dataPath,
					"/GeneratedTextures/",
					(prefabInstance.prefab == null || prefabInstance.prefab.distantPOIOverride == null) ? prefabInstance.filename : prefabInstance.prefab.distantPOIOverride,
					".mesh"
				});
				GameObject gameObject = null;
				using (BinaryReader binaryReader = new BinaryReader(File.OpenRead(path)))
				{
					gameObject = SimpleMeshFile.ReadGameObject(binaryReader);
				}
				if (gameObject != null)
				{
					gameObject.transform.name = prefabInstance.filename;
					gameObject.transform.parent = this.parentTransform;
					Vector3 vector = prefabInstance.boundingBoxPosition.ToVector3();
					// Centres the mesh on the box in x and z and sinks it by cPrefabYPosition:
					// position (100, 40, 200) with size (25, 30, 40) gives (112.5, 36, 220).
					vector += new Vector3(0.5f * (float)prefabInstance.boundingBoxSize.x, -cPrefabYPosition, 0.5f * (float)prefabInstance.boundingBoxSize.z);
					Vector3 localPosition = Vector3.zero;
					Quaternion rotation = Quaternion.identity;
					// Each rotation in steps of 90 degrees has its own half-block correction, used
					// only on an axis whose centre is not a whole number.
					switch (prefabInstance.rotation)
					{
					case 0:
						localPosition = new Vector3(-0.5f, 0f, -0.5f);
						break;
					case 1:
						localPosition = new Vector3(-0.5f, 0f, 0.5f);
						rotation = Quaternion.Euler(0f, 90f, 0f);
						break;
					case 2:
						localPosition = new Vector3(0.5f, 0f, 0.5f);
						rotation = Quaternion.Euler(0f, 180f, 0f);
						break;
					case 3:
						localPosition = new Vector3(0.5f, 0f, -0.5f);
						rotation = Quaternion.Euler(0f, 270f, 0f);
						break;
					}
					foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
					{
						renderer.material = (Resources.Load("prefablodatlas") as Material);
					}
					// In the example above x is 112.5, so rotation 0 moves it to 112; z is 220 and
					// stays.
					if (Utils.FastAbs(vector.x - (float)((int)vector.x)) > 0.001f)
					{
						vector.x += localPosition.x;
					}
					if (Utils.FastAbs(vector.z - (float)((int)vector.z)) > 0.001f)
					{
						vector.z += localPosition.z;
					}
					float num;
					// The server reads the offset from the prefab itself, a client from the
					// instance's yOffsetOfPrefab.
					if (Steam.Network.IsServer)
					{
						num = prefabInstance.prefab.distantPOIYOffset;
					}
					else
					{
						num = prefabInstance.yOffsetOfPrefab;
					}
					gameObject.transform.parent = this.parentTransform;
					gameObject.transform.position = vector + new Vector3(0f, 0.1f + num, 0f);
					gameObject.transform.rotation = rotation;
					prefabData.templatePrefab = gameObject;
					// Over 50 ms of loading ends the pass early; resetting lastUpdateTime lets the
					// next Update run at once instead of after 5 seconds, and the remaining
					// entries load then.
					if (microStopwatch.ElapsedMilliseconds > 50L)
					{
						this.lastUpdateTime = 0f;
						return;
					}
				}
			}
		}
		// The area already drawn by real chunks starts as a point at the player's position snapped
		// to a 16-unit grid at height 200 and grows to hold every displayed chunk.
		Vector3 position = GameManager.Instance.World.GetLocalPlayers()[0].position;
		position.x = (float)(Utils.Fastfloor(position.x / 16f) * 16);
		position.y = 200f;
		position.z = (float)(Utils.Fastfloor(position.z / 16f) * 16);
		int num2 = (GamePrefs.GetInt(EnumGamePrefs.OptionsViewDistance) - 1) * Chunk.kSize;
		Bounds bounds = new Bounds(position, Vector3.zero);
		ChunkCluster chunkCache = GameManager.Instance.World.ChunkCache;
		List<Chunk> chunkArrayCopySync = chunkCache.GetChunkArrayCopySync();
		for (int j = 0; j < chunkArrayCopySync.Count; j++)
		{
			Chunk chunk = chunkArrayCopySync[j];
			if (chunk.IsDisplayed)
			{
				bounds.Encapsulate(chunkArrayCopySync[j].GetAABB());
			}
		}
		// The size is capped at twice the view radius across and 400 high; the Bounds size setter
		// keeps the centre.
		bounds.size = Vector3.Min(bounds.size, new Vector3((float)(2 * num2), 400f, (float)(2 * num2)));
		foreach (PrefabLODManager.PrefabData prefabData2 in this.prefabDataMap.Values)
		{
			if (!(prefabData2.templatePrefab == null))
			{
				Bounds aabb = prefabData2.prefabInstance.GetAABB();
				// Tests four corners of the prefab's box against the drawn area; with none inside,
				// every tile is shown.
				int num3 = 0;
				num3 += (bounds.Contains(aabb.min) ? 1 : 0);
				num3 += (bounds.Contains(aabb.max) ? 1 : 0);
				num3 += (bounds.Contains(new Vector3(aabb.max.x, aabb.min.y, aabb.min.z)) ? 1 : 0);
				num3 += (bounds.Contains(new Vector3(aabb.min.x, aabb.min.y, aabb.max.z)) ? 1 : 0);
				if (num3 < 1)
				{
					Transform transform = prefabData2.templatePrefab.transform;
					for (int l = 0; l < transform.childCount; l++)
					{
						transform.GetChild(l).gameObject.SetActive(true);
					}
				}
				else
				{
					Transform transform2 = prefabData2.templatePrefab.transform;
					for (int m = 0; m < transform2.childCount; m++)
					{
						Transform child = transform2.GetChild(m);
						// Tile names hold "x,z" tile indices; the first name that does not split
						// into two parts ends the loop, and later children keep their state.
						string[] array = child.name.Split(new char[]
						{
							','
						});
						if (array.Length != 2)
						{
							break;
						}
						int num4 = int.Parse(array[0]);
						int num5 = int.Parse(array[1]);
						// Turns the tile index with the prefab: rotation 1 maps (1, -2) to (-2,
						// -1), rotation 2 negates both, rotation 3 maps (x, z) to (-z, x).
						switch (prefabData2.prefabInstance.rotation)
						{
						case 1:
						{
							int num6 = num4;
							num4 = num5;
							num5 = -num6;
							break;
						}
						case 2:
							num4 = -num4;
							num5 = -num5;
							break;
						case 3:
						{
							int num6 = num4;
							num4 = -num5;
							num5 = num6;
							break;
						}
						}
						// Tiles are 32 units wide and counted from the centre of the prefab's
						// bounding box.
						num4 *= 32;
						num5 *= 32;
						num4 += prefabData2.prefabInstance.boundingBoxPosition.x;
						num5 += prefabData2.prefabInstance.boundingBoxPosition.z;
						num4 += prefabData2.prefabInstance.boundingBoxSize.x / 2;
						num5 += prefabData2.prefabInstance.boundingBoxSize.z / 2;
						Vector3 value2 = new Vector3((float)num4, position.y, (float)num5);
						Vector3 value3 = new Vector3((float)(num4 + 32), position.y, (float)(num5 + 32));
						// A tile is hidden only when both of its opposite corners lie in the drawn
						// area, so real chunks replace it.
						if (bounds.Contains(value2) && bounds.Contains(value3))
						{
							child.gameObject.SetActive(false);
						}
						else
						{
							child.gameObject.SetActive(true);
						}
					}
				}
			}
		}
	}

	public void Cleanup()
	{
		foreach (PrefabLODManager.PrefabData prefabData in this.prefabDataMap.Values)
		{
			if (!(prefabData.templatePrefab == null))
			{
				// Passing true includes tiles that UpdateDisplay switched off.
				foreach (MeshFilter meshFilter in prefabData.templatePrefab.GetComponentsInChildren<MeshFilter>(true))
				{
					UnityEngine.Object.Destroy(meshFilter.mesh);
				}
				foreach (Renderer renderer in prefabData.templatePrefab.GetComponentsInChildren<Renderer>(true))
				{
					UnityEngine.Object.Destroy(renderer.material);
				}
			}
		}
		if (this.parentTransform != null)
		{
			// Destroying the parent also destroys every loaded LOD object under it.
			UnityEngine.Object.Destroy(this.parentTransform.gameObject);
			this.parentTransform = null;
		}
		this.prefabDataMap.Clear();
	}

	private class PrefabData
	{
		public PrefabInstance prefabInstance;

		public GameObject templatePrefab;
	}
}
