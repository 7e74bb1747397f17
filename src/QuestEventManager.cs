/*
 * Relays gameplay happenings (block pickup, placement and upgrade, item changes, skill points,
 * windows, containers, kills and NPC interaction) to quest code through one shared manager. Game
 * code calls a sending method, which invokes its private event only if that event has subscribers,
 * passing a name, stack, value or location. Quest code subscribes through public event wrappers
 * that forward to those private fields. The manager also keeps a list of objectives that each call
 * to Update ticks. Cleanup drops every subscriber, the list and the shared instance, so the next
 * use of Current builds a fresh manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void QuestEvent_ItemStackActionEvent(ItemStack newStack);

public delegate void QuestEvent_ItemValueActionEvent(ItemValue newValue);

public delegate void QuestEvent_BlockEvent(string blockName);

public delegate void QuestEvent_NPCKilled(string name);

public delegate void QuestEvent_NPCInteracted(string name);

public delegate void QuestEvent_OpenContainer(int entityId, Vector3i containerLocation);

public class QuestEventManager
{
	//Instance handling of the singleton
	private static QuestEventManager instance;
	/// <summary>
	/// Objectives ticked by Update; AddObjectiveToBeUpdated keeps each one in it at most once, and
	/// Cleanup sets it to null.
	/// </summary>
	private List<BaseObjective> allForUpdate = new List<BaseObjective>();

	//Private Constructor because it's a singleton
	private QuestEventManager()
	{
	}

	//Static instance accessor
	public static QuestEventManager Current
	{
		get
		{
			// The instance is built on first access, and again after Cleanup has cleared it.
			if (instance == null)
			{
				instance = new QuestEventManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Reports whether a manager exists without creating one, which reading Current would do.
	/// </summary>
	public static bool HasInstance
	{
		get { return instance != null; }
	}

	//Block Events
	private event QuestEvent_BlockEvent event_OnBlockPickup;

	/// <summary>
	/// Each public event forwards add and remove to a private field, so outside code can subscribe
	/// and unsubscribe, but only this class can raise or clear the event.
	/// </summary>
	public event QuestEvent_BlockEvent BlockPickup
	{
		add { event_OnBlockPickup += value; }
		remove { event_OnBlockPickup -= value; }
	}

	private event QuestEvent_BlockEvent event_OnBlockPlace;

	public event QuestEvent_BlockEvent BlockPlace
	{
		add { event_OnBlockPlace += value; }
		remove { event_OnBlockPlace -= value; }
	}

	private event QuestEvent_BlockEvent event_OnBlockUpgrade;

	public event QuestEvent_BlockEvent BlockUpgrade
	{
		add { event_OnBlockUpgrade += value; }
		remove { event_OnBlockUpgrade -= value; }
	}

	//Item Events
	private event QuestEvent_ItemStackActionEvent event_OnAddItem;

	public event QuestEvent_ItemStackActionEvent AddItem
	{
		add { event_OnAddItem += value; }
		remove { event_OnAddItem -= value; }
	}

	private event QuestEvent_ItemStackActionEvent event_OnAssembleItem;

	public event QuestEvent_ItemStackActionEvent AssembleItem
	{
		add { event_OnAssembleItem += value; }
		remove { event_OnAssembleItem -= value; }
	}

	private event QuestEvent_ItemStackActionEvent event_OnCraftItem;

	public event QuestEvent_ItemStackActionEvent CraftItem
	{
		add { event_OnCraftItem += value; }
		remove { event_OnCraftItem -= value; }
	}

	private event QuestEvent_ItemStackActionEvent event_OnExchangeFromItem;

	public event QuestEvent_ItemStackActionEvent ExchangeFromItem
	{
		add { event_OnExchangeFromItem += value; }
		remove { event_OnExchangeFromItem -= value; }
	}

	private event QuestEvent_ItemStackActionEvent event_OnScrapItem;

	public event QuestEvent_ItemStackActionEvent ScrapItem
	{
		add { event_OnScrapItem += value; }
		remove { event_OnScrapItem -= value; }
	}

	private event QuestEvent_ItemValueActionEvent event_OnRepairItem;

	public event QuestEvent_ItemValueActionEvent RepairItem
	{
		add { event_OnRepairItem += value; }
		remove { event_OnRepairItem -= value; }
	}

	//Skill Events
	private event QuestEvent_SkillPointSpent event_OnSkillPointSpent;

	public event QuestEvent_SkillPointSpent SkillPointSpent
	{
		add { event_OnSkillPointSpent += value; }
		remove { event_OnSkillPointSpent -= value; }
	}

	//Clothing Events
	private event QuestEvent_ItemValueActionEvent event_OnWearItem;

	public event QuestEvent_ItemValueActionEvent WearItem
	{
		add { event_OnWearItem += value; }
		remove { event_OnWearItem -= value; }
	}

	//UI Events
	private event QuestEvent_WindowOpened event_OnWindowOpened;

	public event QuestEvent_WindowOpened WindowOpened
	{
		add { event_OnWindowOpened += value; }
		remove { event_OnWindowOpened -= value; }
	}

	private event QuestEvent_OpenContainer event_OnContainerOpened;

	public event QuestEvent_OpenContainer ContainerOpened
	{
		add { event_OnContainerOpened += value; }
		remove { event_OnContainerOpened -= value; }
	}

	//Objective Triggers
	private event QuestEvent_NPCKilled event_OnAnimalKill;

	public event QuestEvent_NPCKilled AnimalKill
	{
		add { event_OnAnimalKill += value; }
		remove { event_OnAnimalKill -= value; }
	}

	private event QuestEvent_NPCKilled event_OnZombieKill;

	public event QuestEvent_NPCKilled ZombieKill
	{
		add { event_OnZombieKill += value; }
		remove { event_OnZombieKill -= value; }
	}

	private event QuestEvent_NPCInteracted event_OnNPCInteract;

	public event QuestEvent_NPCInteracted NPCInteract
	{
		add { event_OnNPCInteract += value; }
		remove { event_OnNPCInteract -= value; }
	}

	//Event sending methods
	public void BlockPickedUp(string blockName)
	{
		// Each sending method checks for null first because an event with no subscribers is null,
		// and invoking it would throw NullReferenceException.
		if (event_OnBlockPickup != null)
			event_OnBlockPickup(blockName);
	}

	public void BlockPlaced(string blockName)
	{
		if (event_OnBlockPlace != null)
			event_OnBlockPlace(blockName);
	}

	public void BlockUpgraded(string blockName)
	{
		if (event_OnBlockUpgrade != null)
			event_OnBlockUpgrade(blockName);
	}

	public void ItemAdded(ItemStack newStack)
	{
		if (event_OnAddItem != null)
			event_OnAddItem(newStack);
	}

	public void AssembledItem(ItemStack newStack)
	{
		if (event_OnAssembleItem != null)
			event_OnAssembleItem(newStack);
	}

	public void CraftedItem(ItemStack newStack)
	{
		if (event_OnCraftItem != null)
			event_OnCraftItem(newStack);
	}

	public void ExchangedFromItem(ItemStack newStack)
	{
		if (event_OnExchangeFromItem != null)
			event_OnExchangeFromItem(newStack);
	}

	public void ScrappedItem(ItemStack newStack)
	{
		if (event_OnScrapItem != null)
			event_OnScrapItem(newStack);
	}

	public void RepairedItem(ItemValue newValue)
	{
		if (event_OnRepairItem != null)
			event_OnRepairItem(newValue);
	}

	public void WoreItem(ItemValue newValue)
	{
		if (event_OnWearItem != null)
			event_OnWearItem(newValue);
	}

	public void SpendSkillPoint(Skill skill)
	{
		// Subscribers receive only the skill's name, and skill is read only when someone is
		// subscribed.
		if (event_OnSkillPointSpent != null)
			event_OnSkillPointSpent(skill.Name);
	}

	public void OpenedWindow(string windowName)
	{
		if (event_OnWindowOpened != null)
			event_OnWindowOpened(windowName);
	}

	public void OpenedContainer(int entityId, Vector3i containerLocation)
	{
		if (event_OnContainerOpened != null)
			event_OnContainerOpened(entityId, containerLocation);
	}

	public void AnimalKilled(string animalName)
	{
		if (event_OnAnimalKill != null)
			event_OnAnimalKill(animalName);
	}

	public void ZombieKilled(string zombieName)
	{
		if (event_OnZombieKill != null)
			event_OnZombieKill(zombieName);
	}

	public void NPCInteracted(string name)
	{
		if (event_OnNPCInteract != null)
			event_OnNPCInteract(name);
	}

	/// <summary>
	/// Chooses the kill event by entity type: zombies and zombie dogs raise ZombieKill, animals and
	/// enemy animals raise AnimalKill, and any other entity raises nothing. The name passed on is
	/// the class name found in EntityClass.list at entity.entityClass.
	/// </summary>
	internal void SendNPCKilledMessage(Entity entity)
	{
		if (entity is EntityZombie || entity is EntityZombieDog)
			ZombieKilled(EntityClass.list[entity.entityClass].entityClassName);
		else if (entity is EntityAnimal || entity is EntityEnemyAnimal)
			AnimalKilled(EntityClass.list[entity.entityClass].entityClassName);
	}

	public void AddObjectiveToBeUpdated(BaseObjective obj)
	{
		// The Contains check keeps duplicates out, so an objective registered twice is still
		// ticked once per Update. The check scans the list linearly.
		if (!allForUpdate.Contains(obj))
			allForUpdate.Add(obj);
	}

	public void Update(float updateTime)
	{
		// Passes the elapsed time to each registered objective in list order. Count is read on
		// every pass, so an objective appended during the loop is also ticked in the same pass.
		for (int i = 0; i < allForUpdate.Count; i++)
		{
			allForUpdate[i].Update(updateTime);
		}
	}

	public void RemoveObjectiveToBeUpdated(BaseObjective obj)
	{
		// Removing an objective that is not in the list does nothing.
		if (allForUpdate.Contains(obj))
			allForUpdate.Remove(obj);
	}

	/// <summary>
	/// Resets the whole manager in one step. Handlers and objectives registered before this call
	/// receive nothing afterwards.
	/// </summary>
	public void Cleanup()
	{
		event_OnBlockPickup = null;
		event_OnBlockPlace = null;
		event_OnBlockUpgrade = null;
		event_OnAddItem = null;
		event_OnAssembleItem = null;
		event_OnCraftItem = null;
		event_OnExchangeFromItem = null;
		event_OnScrapItem = null;
		event_OnRepairItem = null;
		event_OnSkillPointSpent = null;
		event_OnWearItem = null;
		event_OnWindowOpened = null;
		event_OnContainerOpened = null;
		event_OnAnimalKill = null;
		event_OnZombieKill = null;
		event_OnNPCInteract = null;
		// Once the list is null, Update and the add and remove methods cannot be used on this
		// object, so later callers must go through Current to get a new manager.
		allForUpdate = null;

		instance = null;
	}
}
