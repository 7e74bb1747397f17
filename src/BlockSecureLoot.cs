/*
 * Handles a lockable loot container whose contents and lock state live in a
 * TileEntitySecureLootContainer. Init reads the LootList index, and OnBlockAdded uses it to size a
 * new container. PlaceBlock then empties the container and, for a player, marks it as player
 * storage owned by the local player id. GetBlockActivationCommands sets the enabled flags of a
 * four-entry command array from ownership, lock state and the owner's ACL. OnBlockActivated
 * dispatches on that array's index: take all, lock, unlock, or open the keypad window.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public class BlockSecureLoot : Block
{
	public BlockSecureLoot()
	{
	}

	/// <summary>
	/// Property key that Init requires; a block definition without it throws during Init.
	/// </summary>
	protected static string PropLootList = "LootList";

	protected int lootList;

	/// <summary>
	/// One array serves every call on this block instance. GetBlockActivationCommands rewrites its
	/// enabled flags and returns it. OnBlockActivated reads positions 0 to 3 as take all, lock,
	/// unlock and keypad.
	/// </summary>
	private BlockActivationCommand[] cmds = new BlockActivationCommand[]
	{
		new BlockActivationCommand("takeall", "hand", false),
		new BlockActivationCommand("lock", "lock", false),
		new BlockActivationCommand("unlock", "unlock", false),
		new BlockActivationCommand("keypad", "keypad", false)
	};

	public override void Init()
	{
		base.Init();
		if (!this.Properties.Values.ContainsKey(BlockSecureLoot.PropLootList))
		{
			throw new Exception("SecureLootable block without LootList, blockID = " + this.blockID);
		}
		// The TryParse result is ignored, so a value that does not parse leaves lootList at 0.
		int.TryParse(this.Properties.Values[BlockSecureLoot.PropLootList], out this.lootList);
	}

	public override void PlaceBlock(WorldBase _world, BlockPlacement.Result _result, EntityAlive _ea)
	{
		base.PlaceBlock(_world, _result, _ea);
		string @string = GamePrefs.GetString(EnumGamePrefs.PlayerId);
		TileEntitySecureLootContainer tileEntity = _world.GetTileEntity(_result.clrIdx, _result.blockPos) as TileEntitySecureLootContainer;
		if (tileEntity != null)
		{
			// SetEmpty runs on every placement with a container tile entity. It runs before any
			// ownership is set.
			tileEntity.SetEmpty();
			// Only a player entity marks the container as player storage and sets the owner. The
			// owner id comes from game prefs, not from _ea.
			if (_ea != null && _ea.entityType == EntityType.Player)
			{
				tileEntity.bPlayerStorage = true;
				tileEntity.SetOwner(@string);
			}
		}
	}

	public override string GetActivationText(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
	{
		TileEntitySecureLootContainer tileEntity = _world.GetTileEntity(_clrIdx, _blockPos) as TileEntitySecureLootContainer;
		// The focusing entity is cast to EntityPlayerLocal to read its keybinds. The key string
		// fills format slot 0 and the localized block name fills slot 1.
		PlayerActionsLocal playerInput = ((EntityPlayerLocal)_entityFocusing).playerInput;
		string keybindString = GUI_2.UIUtils.GetKeybindString(playerInput.Activate, playerInput.PermanentActions.Activate);
		if (tileEntity != null)
		{
			string arg = Localization.Get(Block.list[_blockValue.type].GetBlockName(), string.Empty);
			// The prompt depends only on the lock state, not on who is looking.
			if (!tileEntity.IsLocked())
			{
				return string.Format(Localization.Get("keypadLockPrompt", string.Empty), keybindString, arg);
			}
			return string.Format(Localization.Get("keypadUnlockPrompt", string.Empty), keybindString, arg);
		}
		return string.Empty;
	}

	public override BlockActivationCommand[] GetBlockActivationCommands(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
	{
		Chunk chunk = (Chunk)_world.GetChunkFromWorldPos(_blockPos);
		TileEntitySecureLootContainer tileEntity = chunk.GetTileEntity(_blockPos) as TileEntitySecureLootContainer;
		if (tileEntity == null)
		{
			return new BlockActivationCommand[0];
		}
		string @string = GamePrefs.GetString(EnumGamePrefs.PlayerId);
		// Loads the owner's persistent data to read its ACL.
		PersistentPlayerData playerData = _world.GetGameManager().GetPersistentPlayerList().GetPlayerData(tileEntity.GetOwner());
		// True only for a non-owner listed in the owner's ACL. Example: B is in owner A's ACL and
		// the container is unlocked. B gets lock enabled, but unlock stays disabled because it
		// needs IsOwner.
		bool flag = !tileEntity.IsOwner(@string) && playerData != null && playerData.ACL != null && playerData.ACL.Contains(@string);
		this.cmds[0].enabled = true;
		this.cmds[1].enabled = (!tileEntity.IsLocked() && (tileEntity.IsOwner(@string) || flag));
		this.cmds[2].enabled = (tileEntity.IsLocked() && tileEntity.IsOwner(@string));
		// Keypad is enabled for the owner, for allowed users, and for anyone while the container
		// is locked.
		this.cmds[3].enabled = (tileEntity.IsOwner(@string) || tileEntity.IsUserAllowed(@string) || tileEntity.IsLocked());
		return this.cmds;
	}

	public override void OnBlockAdded(WorldBase world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
		base.OnBlockAdded(world, _chunk, _blockPos, _blockValue);
		// Child cells of multi-cell blocks get no container.
		if (_blockValue.ischild)
		{
			return;
		}
		TileEntitySecureLootContainer tileEntity = world.GetTileEntity(_chunk.ClrIdx, _blockPos) as TileEntitySecureLootContainer;
		if (tileEntity == null)
		{
			TileEntitySecureLootContainer tileEntitySecureLootContainer = new TileEntitySecureLootContainer(_chunk);
			tileEntitySecureLootContainer.localChunkPos = World.toBlock(_blockPos);
			// The loot list index is stored as ushort. The container size comes from the
			// LootContainer.lootList entry at that index.
			tileEntitySecureLootContainer.lootListIndex = (ushort)this.lootList;
			tileEntitySecureLootContainer.SetContainerSize(LootContainer.lootList[this.lootList].size, true);
			_chunk.AddTileEntity(tileEntitySecureLootContainer);
		}
	}

	public override void OnBlockRemoved(WorldBase world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
		base.OnBlockRemoved(world, _chunk, _blockPos, _blockValue);
		_chunk.RemoveTileEntityAt<TileEntitySecureLootContainer>((World)world, _blockPos);
	}

	public override bool OnBlockDestroyedBy(WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, int _entityId, bool _bUseHarvestTool)
	{
		TileEntitySecureLootContainer tileEntity = _world.GetTileEntity(_clrIdx, _blockPos) as TileEntitySecureLootContainer;
		if (tileEntity != null)
		{
			// The tile entity's OnDestroy runs first, and the method then returns true.
			tileEntity.OnDestroy();
		}
		return true;
	}

	public override bool OnBlockActivated(int _indexInBlockActivationCommands, WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityAlive _player)
	{
		// The container's tile entity is in its own cell, also when it stands on a door.
		TileEntitySecureLootContainer tileEntity = _world.GetTileEntity(_cIdx, _blockPos) as TileEntitySecureLootContainer;
		if (tileEntity == null)
		{
			return false;
		}
		LocalPlayerUI uiforPlayer;
		switch (_indexInBlockActivationCommands)
		{
		case 0:
			// Take all on a locked container by a non-allowed player plays the locked sound and
			// fails. Otherwise it uses the five-argument overload.
			if (tileEntity.IsLocked() && !tileEntity.IsUserAllowed(GamePrefs.GetString(EnumGamePrefs.PlayerId)))
			{
				// Offsetting by 0.5 on each axis plays the sound at the cell's centre.
				Audio.Manager.BroadcastPlayByLocalPlayer(_blockPos.ToVector3() + Vector3.one * 0.5f, "Misc/locked");
				return false;
			}
			return this.OnBlockActivated(_world, _cIdx, _blockPos, _blockValue, _player);
		case 1:
			tileEntity.SetLocked(true);
			Audio.Manager.BroadcastPlayByLocalPlayer(_blockPos.ToVector3() + Vector3.one * 0.5f, "Block_SecureDoor/storageLocked");
			GameManager.ShowTooltip(_player as EntityPlayerLocal, "tooltipStorageLocked");
			return true;
		case 2:
			tileEntity.SetLocked(false);
			Audio.Manager.BroadcastPlayByLocalPlayer(_blockPos.ToVector3() + Vector3.one * 0.5f, "Block_SecureDoor/storageUnlocked");
			GameManager.ShowTooltip(_player as EntityPlayerLocal, "tooltipStorageUnLocked");
			return true;
		case 3:
			uiforPlayer = LocalPlayerUI.GetUIForPlayer(_player as EntityPlayerLocal);
			if (uiforPlayer != null)
			{
				uiforPlayer.windowManager.Open(GUIWindowKeypad.ID, true, false, true);
			}
			// Opens the keypad window, then gives the keypad this container as the item being
			// locked.
			NGuiKeypad.Instance.LockedItem = tileEntity;
			return true;
		default:
			return false;
		}
	}

	public override bool OnBlockActivated(WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityAlive _player)
	{
		TileEntitySecureLootContainer tileEntity = _world.GetTileEntity(_cIdx, _blockPos) as TileEntitySecureLootContainer;
		if (tileEntity == null)
		{
			return false;
		}
		_player.AimingGun = false;
		Vector3i vector3i = tileEntity.ToWorldPos();
		// Copies bTouched into bWasTouched before asking the server for the lock.
		tileEntity.bWasTouched = tileEntity.bTouched;
		// Sends the cluster index, world position, tile entity id and player entity id. The method
		// returns true without waiting for the reply.
		_world.GetGameManager().TELockServer(_cIdx, vector3i, tileEntity.entityId, _player.entityId);
		return true;
	}

	public override bool IsWaterBlocked(IBlockAccess _world, Vector3i _blockPos, BlockValue _blockValue, BlockFaceFlag _sides)
	{
		return true;
	}
}
