/*
 * Plans and runs one supply air drop. Players are grouped into clusters by position, drop and
 * flight counts are drawn from the player and cluster numbers, and each flight is laid out as a
 * straight plane path past a cluster with crates spaced along it. The constructor only builds
 * clusters. The first Tick builds the flights and registers a chunk observer at every drop point.
 * Later ticks wait until all those chunks exist, then count down each flight's delay, spawn its
 * plane once, and spawn a crate as each drop's timer runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AIAirDrop
{
	/// <summary>
	/// Converts drop distances into drop times and also sets the plane's flying time.
	/// </summary>
	public const float kPlaneMetersPerSecond = 120f;

	/// <summary>
	/// Compared against squared distances, so a member may be at most about 8.4 m from a cluster's
	/// tentative centre.
	/// </summary>
	private const float kMaxClusterSpreadSq = 70f;

	private const float kMinClusterRadius = 30f;

	private const float kMaxDropOffset = 750f;

	private const float kMinDropOffset = 30f;

	private const float kMinFlightLength = 1500f;

	private const float kMaxFlightLength = 2000f;

	private const float kMinDropSpread = 150f;

	private const float kMaxDropSpread = 700f;

	private const int kChunkObserverRange = 3;

	/// <summary>
	/// Added to the y of a random player in the target cluster to set the flight altitude.
	/// </summary>
	private const int kPlaneHeightAbovePlayers = 180;

	/// <summary>
	/// Static, so every instance and RemoveSupplyCrate share the controller set by the most recent
	/// constructor.
	/// </summary>
	public static AIDirectorAirDropComponent controller;

	private World world;

	private List<AIAirDrop.PlayerCluster> clusters;

	private List<AIAirDrop.Flight> flights;

	/// <summary>
	/// Once set it is never cleared, so the chunk scan runs only until it first succeeds.
	/// </summary>
	private bool chunksLoaded;

	private int playerCount;

	public AIAirDrop(AIDirectorAirDropComponent _airDropController, World _world, EntityPlayer[] _players)
	{
		AIAirDrop.controller = _airDropController;
		this.world = _world;
		this.playerCount = _players.Length;
		this.BuildClusters(_players);
	}

	/// <summary>
	/// Returns true once every flight has finished and the list has been set back to null.
	/// </summary>
	public bool Tick(float dt)
	{
		if (this.flights == null)
		{
			this.CreateFlights();
			Log.Out("Creating air drop with " + this.flights.Count + " locations");
			Log.Out("Pending spawn");
		}
		// A single missing chunk stops the scan, and no timer below advances until every drop
		// position has a chunk.
		if (!this.chunksLoaded)
		{
			bool allLoaded = true;
			for (int i = 0; i < this.flights.Count; i++)
			{
				AIAirDrop.Flight flight = this.flights[i];
				for (int j = 0; j < flight.drops.Count; j++)
				{
					AIAirDrop.Drop drop = flight.drops[j];
					Chunk chunk = (Chunk)this.world.GetChunkFromWorldPos(World.worldToBlockPos(drop.position));
					if (chunk == null)
					{
						allLoaded = false;
						break;
					}
				}
				if (!allLoaded)
				{
					break;
				}
			}
			this.chunksLoaded = allLoaded;
		}
		if (this.chunksLoaded)
		{
			// The index advances only when the flight is kept, because RemoveAt shifts the next
			// flight into slot k.
			for (int k = 0; k < this.flights.Count;)
			{
				AIAirDrop.Flight flight = this.flights[k];
				flight.delay -= dt;
				if (flight.delay <= 0f)
				{
					// The flag limits each flight to one plane, spawned on the first tick its
					// delay reaches zero.
					if (!flight.planeSpawned)
					{
						this.SpawnPlane(flight);
						flight.planeSpawned = true;
					}
					for (int j = 0; j < flight.drops.Count;)
					{
						AIAirDrop.Drop drop = flight.drops[j];
						drop.timeToDrop -= dt;
						if (drop.timeToDrop <= 0f)
						{
							EntitySupplyCrate entitySupplyCrate = AIAirDrop.controller.SpawnSupplyCrate(drop.position);
							// A spawned crate takes over the drop's chunk observer; if no crate is
							// returned, the observer is removed here instead.
							if (entitySupplyCrate != null)
							{
								entitySupplyCrate.ChunkObserver = drop.chunkObserver;
							}
							else if (drop.chunkObserver != null)
							{
								this.world.GetGameManager().RemoveChunkObserver(drop.chunkObserver);
								drop.chunkObserver = null;
							}
							Log.Out("Spawned air drop at: " + drop.position + "!");
							flight.drops.RemoveAt(j);
						}
						else
						{
							j++;
						}
					}
				}
				// A flight leaves the list only when all its crates are out, so one still waiting
				// on its delay keeps its place.
				if (Utils.IsCollectionEmpty<AIAirDrop.Drop>(flight.drops))
				{
					this.flights.RemoveAt(k);
				}
				else
				{
					k++;
				}
			}
			if (Utils.IsCollectionEmpty<AIAirDrop.Flight>(this.flights))
			{
				this.flights = null;
			}
		}
		return this.flights == null;
	}

	/// <summary>
	/// Returns a yaw in degrees from +y toward +x, from 0 to 360. For (1,0) atan2 gives 90. For
	/// (-1,0) it gives -90, and the x &lt; 0 branch turns that into 360 - 90 = 270.
	/// </summary>
	public static float Angle(Vector2 p_vector2)
	{
		if (p_vector2.x < 0f)
		{
			return 360f - Mathf.Atan2(p_vector2.x, p_vector2.y) * 57.29578f * -1f;
		}
		return Mathf.Atan2(p_vector2.x, p_vector2.y) * 57.29578f;
	}

	private void SpawnPlane(AIAirDrop.Flight flight)
	{
		Vector3 path = flight.end - flight.start;
		Vector3 direction = path.normalized;
		Vector2 heading = new Vector2(direction.x, direction.z);
		EntitySupplyPlane entitySupplyPlane = (EntitySupplyPlane)EntityFactory.CreateEntity(EntityClass.FromString("supplyPlane"), flight.start, new Vector3(0f, AIAirDrop.Angle(heading), 0f));
		// The second argument is 20 times the seconds needed to fly the path at
		// kPlaneMetersPerSecond: a 2000 m path takes about 16.7 s and gives 333.
		entitySupplyPlane.SetDirectionToFly(direction, (int)(20f * (path.magnitude / AIAirDrop.kPlaneMetersPerSecond)));
		this.world.SpawnEntityInWorld(entitySupplyPlane);
		Log.Out(string.Concat(new object[]
		{
			"Spawned a supply plane at: ",
			flight.start,
			" going to ",
			heading,
			"!"
		}));
	}

	private void CreateFlights()
	{
		this.flights = new List<AIAirDrop.Flight>();
		int dropCount;
		int flightCount;
		AIAirDrop.GetDropAndFlightCount(this.playerCount, this.clusters.Count, out dropCount, out flightCount);
		// Drops left over by the integer division all go to the first flight. For 3 drops over 2
		// flights, dropsPerFlight and extraDrops are both 1, so the first flight carries 2 and the
		// second carries 1.
		int dropsPerFlight = Math.Max(1, dropCount / flightCount);
		int extraDrops = dropCount - flightCount * dropsPerFlight;
		HashSet<int> usedClusters = new HashSet<int>();
		while (dropCount > 0)
		{
			int flightDrops = Mathf.Min(dropCount, dropsPerFlight + extraDrops);
			dropCount -= flightDrops;
			extraDrops = 0;
			int clusterIndex;
			// usedClusters is cleared once every cluster has been used, so a free index always
			// exists and flights cover all clusters before any cluster repeats.
			for (;;)
			{
				int candidate = UnityEngine.Random.Range(0, this.clusters.Count);
				if (!usedClusters.Contains(candidate))
				{
					clusterIndex = candidate;
					break;
				}
			}
			AIAirDrop.PlayerCluster cluster = this.clusters[clusterIndex];
			usedClusters.Add(clusterIndex);
			if (usedClusters.Count == this.clusters.Count)
			{
				usedClusters.Clear();
			}
			float height = cluster.players[UnityEngine.Random.Range(0, cluster.players.Count)].position.y + AIAirDrop.kPlaneHeightAbovePlayers;
			Vector2 direction = UnityEngine.Random.insideUnitCircle.normalized;
			Vector2 dropCenter = cluster.center + direction * UnityEngine.Random.Range(AIAirDrop.kMinDropOffset, AIAirDrop.kMaxDropOffset);
			float spread = UnityEngine.Random.Range(AIAirDrop.kMinDropSpread, AIAirDrop.kMaxDropSpread);
			float halfSpread = spread / 2f;
			// Rotating (x, y) to (-y, x) turns the offset direction by 90 degrees, so the flight
			// line crosses past the cluster instead of heading at it.
			float oldX = direction.x;
			direction.x = -direction.y;
			direction.y = oldX;
			float flightLength = UnityEngine.Random.Range(AIAirDrop.kMinFlightLength, AIAirDrop.kMaxFlightLength);
			float halfFlightLength = flightLength / 2f;
			// Each end lies half the flight length plus half the drop spread from the drop centre,
			// which keeps the drop stretch in the middle of the path.
			Vector2 start = dropCenter + -direction * (halfSpread + halfFlightLength);
			Vector2 end = dropCenter + direction * (halfSpread + halfFlightLength);
			// Ends move outward along the path in 25 m steps until they are at least 600 m from
			// every player.
			start = this.PushAwayFromPlayers(start, -direction, 25f, 600f);
			end = this.PushAwayFromPlayers(end, direction, 25f, 600f);
			float dropSpacing = spread / (float)flightDrops;
			// Drops are centred on dropCenter. For example, 3 drops over 300 m gives offsets -100,
			// 0 and 100, 2 drops -50 and 50, and a single drop sits on the centre.
			float firstOffset = -dropSpacing * ((float)(flightDrops - 1) / 2f);
			AIAirDrop.Flight flight = new AIAirDrop.Flight();
			flight.start = new Vector3(start.x, height, start.y);
			flight.end = new Vector3(end.x, height, end.y);
			float flightDistance = (flight.end - flight.start).magnitude;
			for (int i = 0; i < flightDrops; i++)
			{
				Vector2 dropPos = dropCenter + (firstOffset + (float)i * dropSpacing) * direction;
				AIAirDrop.Drop drop = new AIAirDrop.Drop();
				// Crates start 50 m below the plane but never lower than 15 m above the ground
				// height of that column.
				float dropHeight = height - 50f;
				if (GameManager.Instance != null && GameManager.Instance.World != null)
				{
					float groundHeight = GameManager.Instance.World.GetHeight((int)dropPos.x, (int)dropPos.y);
					if (dropHeight <= groundHeight + 15f)
					{
						dropHeight = groundHeight + 15f;
					}
				}
				drop.position = this.ClampDropPosition(new Vector3(dropPos.x, dropHeight, dropPos.y), direction, 25f);
				// The first drop's position may have been clamped, so the heading is recomputed
				// from the start to that drop. The end then keeps the same path length, and later
				// drops use the new heading.
				if (i == 0)
				{
					direction = new Vector2(drop.position.x, drop.position.z) - new Vector2(flight.start.x, flight.start.z);
					direction.Normalize();
					flight.end = flight.start + new Vector3(direction.x, 0f, direction.y) * flightDistance;
				}
				// A drop 1000 m from the pushed start, in x/z, fires about 8.3 s after the plane
				// spawns.
				drop.timeToDrop = (start - dropPos).magnitude / AIAirDrop.kPlaneMetersPerSecond;
				drop.chunkObserver = this.world.GetGameManager().AddChunkObserver(drop.position, false, AIAirDrop.kChunkObserverRange, -1);
				flight.drops.Add(drop);
			}
			// Each flight waits for its cluster's running delay plus up to 15 s. The cluster's
			// delay then grows by 25 to 120 s, so repeat flights to one cluster are staggered.
			flight.delay = cluster.delay + UnityEngine.Random.Range(0f, 15f);
			cluster.delay += UnityEngine.Random.Range(25f, 120f);
			this.flights.Add(flight);
		}
	}

	private Vector2 PushAwayFromPlayers(Vector2 position, Vector2 step, float stepLength, float minDistance)
	{
		// Squared once so the loop can compare squared magnitudes. The loop has no step limit and
		// returns only once the point is clear of every player.
		minDistance *= minDistance;
		for (;;)
		{
			bool clear = true;
			for (int i = 0; i < this.clusters.Count; i++)
			{
				AIAirDrop.PlayerCluster cluster = this.clusters[i];
				for (int j = 0; j < cluster.players.Count; j++)
				{
					EntityPlayer entityPlayer = cluster.players[j];
					Vector2 playerPos = new Vector2(entityPlayer.position.x, entityPlayer.position.z);
					if ((position - playerPos).sqrMagnitude < minDistance)
					{
						clear = false;
						break;
					}
				}
				if (!clear)
				{
					break;
				}
			}
			if (clear)
			{
				break;
			}
			position += step * stepLength;
		}
		return position;
	}

	/// <summary>
	/// Greedy grouping in array order: each player joins the first cluster that accepts them or
	/// starts a new one at their x/z position.
	/// </summary>
	private void BuildClusters(EntityPlayer[] players)
	{
		this.clusters = new List<AIAirDrop.PlayerCluster>();
		for (int i = 0; i < players.Length; i++)
		{
			EntityPlayer entityPlayer = players[i];
			bool needsCluster = true;
			for (int j = 0; j < this.clusters.Count; j++)
			{
				AIAirDrop.PlayerCluster cluster = this.clusters[j];
				if (this.TryAddToCluster(entityPlayer, cluster))
				{
					needsCluster = false;
					break;
				}
			}
			if (needsCluster)
			{
				AIAirDrop.PlayerCluster cluster = new AIAirDrop.PlayerCluster();
				cluster.radius = AIAirDrop.kMinClusterRadius;
				cluster.center = new Vector2(entityPlayer.position.x, entityPlayer.position.z);
				cluster.players.Add(entityPlayer);
				this.clusters.Add(cluster);
			}
		}
	}

	/// <summary>
	/// The candidate centre is the midpoint of the current centre and the player. With a centre at
	/// (0,0) and a player at (10,0), the centre becomes (5,0) and the player's squared distance is
	/// 25. Every existing member must also stay within 70 of the new centre, or the cluster is left
	/// unchanged.
	/// </summary>
	private bool TryAddToCluster(EntityPlayer player, AIAirDrop.PlayerCluster cluster)
	{
		Vector2 center = cluster.center + new Vector2(player.position.x, player.position.z);
		center.Scale(new Vector2(0.5f, 0.5f));
		float maxDistanceSq = this.DistanceSq(player, center);
		if (maxDistanceSq > AIAirDrop.kMaxClusterSpreadSq)
		{
			return false;
		}
		for (int i = 0; i < cluster.players.Count; i++)
		{
			EntityPlayer member = cluster.players[i];
			maxDistanceSq = Mathf.Max(maxDistanceSq, this.DistanceSq(member, center));
			if (maxDistanceSq > AIAirDrop.kMaxClusterSpreadSq)
			{
				return false;
			}
		}
		cluster.center = center;
		cluster.radius = Mathf.Max(maxDistanceSq, AIAirDrop.kMinClusterRadius);
		cluster.players.Add(player);
		return true;
	}

	private float DistanceSq(EntityPlayer player, Vector2 point)
	{
		Vector2 offset = point - new Vector2(player.position.x, player.position.z);
		return offset.sqrMagnitude;
	}

	/// <summary>
	/// Fewer than 6 players get one drop, 6 to 10 get two, and 11 or more get two or three.
	/// </summary>
	private static void GetDropCountRange(int players, out int minDrops, out int maxDrops)
	{
		if (players < 6)
		{
			minDrops = 1;
			maxDrops = 1;
		}
		else if (players < 11)
		{
			minDrops = 2;
			maxDrops = 2;
		}
		else
		{
			minDrops = 2;
			maxDrops = 3;
		}
	}

	private static void GetDropAndFlightCount(int players, int clusterCount, out int dropCount, out int flightCount)
	{
		int minDrops;
		int maxDrops;
		AIAirDrop.GetDropCountRange(players, out minDrops, out maxDrops);
		// Unity's integer Random.Range excludes its upper bound, hence maxDrops + 1.
		dropCount = UnityEngine.Random.Range(minDrops, maxDrops + 1);
		// The cluster count plus 0 or 1, kept between 1 and 4.
		flightCount = Math.Max(1, Math.Min(clusterCount + UnityEngine.Random.Range(0, 2), 4));
		// Recomputed when the split would give under one or over three drops per flight. With 1
		// drop and 2 flights, 1 / 2 is 0, so flightCount becomes 1.
		if (dropCount / flightCount < 1 || dropCount / flightCount > 3)
		{
			flightCount = Math.Min(1, Mathf.CeilToInt((float)dropCount / 3f));
		}
	}

	private Vector3 ClampDropPosition(Vector3 position, Vector2 direction, float margin)
	{
		return this.world.ClampToValidWorldPos(position);
	}

	/// <summary>
	/// Does nothing until some AIAirDrop has set the static controller.
	/// </summary>
	public static void RemoveSupplyCrate(int id)
	{
		if (AIAirDrop.controller == null)
		{
			return;
		}
		AIAirDrop.controller.RemoveSupplyCrate(id);
	}

	private class Drop
	{
		/// <summary>
		/// Seconds left, once the flight's delay has run out, before this crate spawns.
		/// </summary>
		public float timeToDrop;

		public Vector3 position;

		public ChunkManager.ChunkObserver chunkObserver;
	}

	private class PlayerCluster
	{
		public Vector2 center;

		public float radius;

		/// <summary>
		/// Accumulates across the flights planned for this cluster.
		/// </summary>
		public float delay;

		public List<EntityPlayer> players = new List<EntityPlayer>();
	}

	private class Flight
	{
		public Vector3 start;

		public Vector3 end;

		public float delay;

		public bool planeSpawned;

		public List<AIAirDrop.Drop> drops = new List<AIAirDrop.Drop>();
	}
}
