/*
 * Tracks whether the world is in a blood moon and, while it is, groups players into parties that
 * take turns updating. Tick compares world time with a window derived from the daylight-length
 * stat and fires the start or end handler on each change. Both handlers clear all parties and set
 * flags on every enemy. While the moon is active, each spawned player without a party is placed
 * into one, and at most one party gets its turn per second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AIDirectorBloodMoonComponent : AIDirectorComponent
{
	private const float kPartyUpdateDelay = 1f;

	private int bloodMoonEndHour;

	private int bloodMoonStartHour;

	private int nextPartyIndex;

	private int bloodMoonDay;

	private float partyUpdateTimer;

	private bool bloodMoonActive;

	private List<AIDirectorBloodMoonParty> parties = new List<AIDirectorBloodMoonParty>();

	private List<EntityPlayer> players = new List<EntityPlayer>();

	public override void InitNewGame()
	{
		base.InitNewGame();
		this.ComputeBloodMoonHours();
	}

	public override void Tick(double _dt)
	{
		base.Tick(_dt);
		bool wasActive = this.bloodMoonActive;
		this.bloodMoonActive = this.IsBloodMoonTime(this.Director.World.worldTime);
		if (this.bloodMoonActive != wasActive)
		{
			if (this.bloodMoonActive)
			{
				this.OnBloodMoonStarted();
			}
			else
			{
				this.OnBloodMoonEnded();
			}
		}
		if (this.bloodMoonActive)
		{
			World world = this.Director.World;
			this.partyUpdateTimer -= (float)_dt;
			for (int i = 0; i < this.players.Count; i++)
			{
				EntityPlayer entityPlayer = this.players[i];
				if (entityPlayer.bloodMoonParty == null && entityPlayer.IsSpawned())
				{
					this.AssignPlayerToParty(entityPlayer, this.bloodMoonDay);
				}
			}
			// Only the party at nextPartyIndex is ticked with isPartyTurn true, and only after
			// partyUpdateTimer runs out. The index moves on when that party is empty or its Tick
			// returns true; otherwise the same party keeps the turn on the next call.
			for (int j = 0; j < this.parties.Count; j++)
			{
				if (this.nextPartyIndex >= this.parties.Count)
				{
					this.nextPartyIndex = 0;
				}
				AIDirectorBloodMoonParty party = this.parties[j];
				bool isPartyTurn = j == this.nextPartyIndex && this.partyUpdateTimer <= 0f;
				if (party.IsEmpty)
				{
					// Empty parties stay in the list and have their zombies killed on every tick.
					party.KillPartyZombies();
					if (isPartyTurn)
					{
						this.nextPartyIndex++;
					}
				}
				else if (party.Tick(world, _dt, isPartyTurn))
				{
					if (isPartyTurn)
					{
						this.partyUpdateTimer = kPartyUpdateDelay;
						this.nextPartyIndex++;
					}
				}
			}
		}
	}

	public bool BloodMoonActive
	{
		get
		{
			return this.bloodMoonActive;
		}
	}

	public override void Read(BinaryReader _stream, int _version)
	{
		base.Read(_stream, _version);
		// The start and end hours are recomputed from the current game stats after loading.
		this.ComputeBloodMoonHours();
	}

	public void AddPlayer(EntityPlayer _player)
	{
		this.players.Add(_player);
	}

	public void RemovePlayer(EntityPlayer _player)
	{
		// Only players this component was tracking are reported to the parties.
		if (this.players.Remove(_player))
		{
			for (int i = 0; i < this.parties.Count; i++)
			{
				AIDirectorBloodMoonParty party = this.parties[i];
				party.PlayerLoggedOut(_player);
			}
		}
	}

	public void TimeSeek()
	{
		Log.Out("[BloodMoon] Time Seek, forcing new BM");
		// bloodMoonActive is cleared, so the next Tick runs the start handler if the new time falls
		// in a blood moon.
		this.OnBloodMoonEnded();
		this.bloodMoonActive = false;
	}

	private void OnBloodMoonStarted()
	{
		this.bloodMoonDay = GameUtils.WorldTimeToDays(this.Director.World.worldTime);
		// A blood moon runs past midnight, so a start seen on a day that is not a multiple of 7
		// belongs to the day before: day 8 becomes day 7.
		if (this.bloodMoonDay % 7 != 0)
		{
			this.bloodMoonDay--;
		}
		Log.Out("[BloodMoon] switched to active, effectDay:" + this.bloodMoonDay + " mod7:");
		// Clears all parties and player assignments, so parties are rebuilt over the following
		// ticks.
		this.ResetParties();
		this.partyUpdateTimer = 0f;
		DictionaryList<int, Entity> entities = this.Director.World.Entities;
		for (int i = 0; i < entities.Count; i++)
		{
			Entity entity = entities.list[i];
			EntityEnemy entityEnemy = entity as EntityEnemy;
			if (entityEnemy != null)
			{
				entityEnemy.isFeral = true;
			}
		}
	}

	private void OnBloodMoonEnded()
	{
		Log.Out("[BloodMoon] switched to inactive");
		this.ResetParties();
		DictionaryList<int, Entity> entities = this.Director.World.Entities;
		for (int i = 0; i < entities.Count; i++)
		{
			Entity entity = entities.list[i];
			EntityEnemy entityEnemy = entity as EntityEnemy;
			if (entityEnemy != null)
			{
				entityEnemy.bIsChunkObserver = false;
				entityEnemy.IsHordeZombie = false;
				entityEnemy.isFeral = false;
			}
		}
	}

	private void ResetParties()
	{
		this.nextPartyIndex = 0;
		this.parties.Clear();
		for (int i = 0; i < this.players.Count; i++)
		{
			EntityPlayer entityPlayer = this.players[i];
			entityPlayer.bloodMoonParty = null;
		}
	}

	/// <summary>
	/// Tries in order: a party that already records this entity id, then the first party that
	/// accepts the player, then a new party. Each later step runs only while player.bloodMoonParty
	/// is still null.
	/// </summary>
	private void AssignPlayerToParty(EntityPlayer player, int day)
	{
		for (int i = 0; i < this.parties.Count; i++)
		{
			AIDirectorBloodMoonParty party = this.parties[i];
			if (party.IsMemberOfParty(player.entityId))
			{
				party.AddPlayer(player);
				break;
			}
		}
		if (player.bloodMoonParty == null)
		{
			for (int j = 0; j < this.parties.Count; j++)
			{
				AIDirectorBloodMoonParty otherParty = this.parties[j];
				if (otherParty.TryAddPlayer(player))
				{
					break;
				}
			}
		}
		if (player.bloodMoonParty == null)
		{
			this.CreateParty(player, day);
		}
	}

	private void CreateParty(EntityPlayer player, int day)
	{
		this.parties.Add(new AIDirectorBloodMoonParty(player, this, day, GameStats.GetInt(EnumGameStats.BloodMoonEnemyCount)));
	}

	private void ComputeBloodMoonHours()
	{
		// The start stays at 22 unless daylight exceeds 22 hours, capped at 23. The end is start
		// minus daylight, clamped to 0..23, so a daylight length of 18 gives 22 to 4.
		this.bloodMoonStartHour = 22;
		if (GameStats.GetInt(EnumGameStats.DayLightLength) > 22)
		{
			this.bloodMoonStartHour = Mathf.Clamp(GameStats.GetInt(EnumGameStats.DayLightLength), 0, 23);
		}
		this.bloodMoonEndHour = Mathf.Clamp(this.bloodMoonStartHour - GameStats.GetInt(EnumGameStats.DayLightLength), 0, 23);
	}

	private bool IsBloodMoonTime(ulong worldTime)
	{
		if (!GameStats.GetBool(EnumGameStats.IsSpawnEnemies))
		{
			return false;
		}
		int day = GameUtils.WorldTimeToDays(worldTime);
		// Only day 2 onward qualifies. Day 8 shifts to 7, so its early hours fall in day 7's
		// window, which runs from the start hour on day 7 to the end hour on day 8. Day 9 shifts
		// to 8 and never matches.
		if (day > 1)
		{
			if (day % 7 != 0)
			{
				day--;
			}
			if (day % 7 == 0)
			{
				ulong startTime = GameUtils.DayTimeToWorldTime(day, this.bloodMoonStartHour, 0);
				ulong endTime = GameUtils.DayTimeToWorldTime(day + 1, this.bloodMoonEndHour, 0);
				return worldTime >= startTime && worldTime < endTime;
			}
		}
		return false;
	}
}
