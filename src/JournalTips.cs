/*
 * Keeps a player's journal of entries, writes it to a binary stream and reads it back.
 * PlayerJournal owns the list and writes a version byte, a 16-bit count and then each entry. Each
 * entry writes its own type byte first. On reading, PlayerJournal consumes that type byte, builds
 * the matching class through CreateNewEntry, and lets the entry read the rest. Tip entries are
 * stored as JournalTipEntry ordinals. AddJournalEntry shows a tip either in a window or as a
 * tooltip, and records it once.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class JournalEntry
{
	public enum JournalEntryTypes
	{
		Invalid,
		Tip,
		Death,
		Level,
		Friend
	}

	protected string id;

	protected bool read;

	protected ulong timestamp;

	/// <summary>
	/// Written as the version byte of every entry. JournalEntryTip.Read treats 1 as the string-ID
	/// layout and any other value as the ordinal layout.
	/// </summary>
	public static byte FileVersion = 2;

	/// <summary>
	/// Holds the version byte from the last Read. Write ignores it and writes FileVersion.
	/// </summary>
	private byte _currentFileVersion;

	public byte CurrentFileVersion
	{
		get
		{
			return _currentFileVersion;
		}
		set
		{
			_currentFileVersion = value;
		}
	}

	public virtual JournalEntryTypes EntryType => JournalEntryTypes.Invalid;

	public string ID
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	public virtual string Title => "INVALID";

	public virtual string Description => "invalid entry";

	public bool IsRead
	{
		get
		{
			return read;
		}
		set
		{
			read = value;
		}
	}

	public ulong TimeStamp
	{
		get
		{
			return timestamp;
		}
		set
		{
			timestamp = value;
		}
	}

	/// <summary>
	/// Only Tip maps to a subclass. Invalid, Death, Level and Friend all yield a base entry, and
	/// that entry reports EntryType Invalid, so a Death entry read back is later written with the
	/// Invalid type byte.
	/// </summary>
	public static JournalEntry CreateNewEntry(JournalEntryTypes entryType)
	{
		return entryType switch
		{
			JournalEntryTypes.Tip => new JournalEntryTip(), 
			_ => new JournalEntry(), 
		};
	}

	public virtual JournalEntry Clone()
	{
		// Copies id, read and timestamp but not CurrentFileVersion. A tip clone starts with empty
		// name and desc and resolves them again when first asked.
		JournalEntry journalEntry = CreateNewEntry(EntryType);
		journalEntry.id = ID;
		journalEntry.read = read;
		journalEntry.timestamp = timestamp;
		return journalEntry;
	}

	public virtual void Read(BinaryReader _br)
	{
		// The type byte is absent here because PlayerJournal.Read has already consumed it to
		// choose the class.
		CurrentFileVersion = _br.ReadByte();
		ID = _br.ReadString();
		read = _br.ReadBoolean();
		timestamp = _br.ReadUInt64();
	}

	public virtual void Write(BinaryWriter _bw)
	{
		// The type byte must come first so that PlayerJournal.Read can pick the class before
		// handing the stream to the entry.
		_bw.Write((byte)EntryType);
		_bw.Write(FileVersion);
		_bw.Write(ID);
		_bw.Write(read);
		_bw.Write(timestamp);
	}
}
public class JournalEntryTip : JournalEntry
{
	private string name;

	private string desc;

	public override JournalEntryTypes EntryType => JournalEntryTypes.Tip;

	public override string Title
	{
		get
		{
			// The localized title is cached after the first non-empty lookup. For ID "waterTip"
			// the key is "jnTipwaterTipName". An empty result is looked up again on every call.
			if (string.IsNullOrEmpty(name))
			{
				name = Localization.Get($"jnTip{ID}Name", Localization.QuestPrefix);
			}
			return name;
		}
	}

	public override string Description
	{
		get
		{
			if (string.IsNullOrEmpty(desc))
			{
				// The ID itself serves as the localization key.
				desc = Localization.Get(ID, Localization.QuestPrefix);
			}
			return desc;
		}
	}

	public override void Read(BinaryReader _br)
	{
		CurrentFileVersion = _br.ReadByte();
		// Version 1 stored the name as a string. Later versions store a byte ordinal, so byte 2
		// becomes "waterTip". A byte outside the enum becomes its number as text, for example
		// "40".
		if (CurrentFileVersion == 1)
		{
			ID = _br.ReadString();
		}
		else
		{
			byte b = _br.ReadByte();
			ID = ((PlayerJournal.JournalTipEntry)b).ToString();
		}
		read = _br.ReadBoolean();
		timestamp = _br.ReadUInt64();
	}

	public override void Write(BinaryWriter _bw)
	{
		_bw.Write((byte)EntryType);
		_bw.Write(FileVersion);
		// ID must be a JournalTipEntry name or a numeric string, or Enum.Parse throws. Numeric
		// text such as "40" parses back, so an out-of-range ordinal survives a read and write
		// cycle.
		PlayerJournal.JournalTipEntry journalTipEntry = (PlayerJournal.JournalTipEntry)Enum.Parse(typeof(PlayerJournal.JournalTipEntry), ID);
		_bw.Write((byte)journalTipEntry);
		_bw.Write(read);
		_bw.Write(timestamp);
	}
}
public class PlayerJournal
{
	/// <summary>
	/// Saved tips are stored by ordinal. New members must go at the end, because reordering changes
	/// what existing saves decode to.
	/// </summary>
	public enum JournalTipEntry
	{
		bedrollTip,
		harvestTip,
		waterTip,
		airDropTip,
		cementMixerTip,
		workbenchTip,
		campfireTip,
		forgeTip,
		chemistryStationTip,
		tutorialTipQuest01,
		tutorialTipQuest02,
		skillPointTip,
		farmingTip,
		firstAidTip,
		augmentGunsTip,
		gunAssemblyTip,
		alternateAmmoTip,
		hotWeatherTip,
		coldWeatherTip,
		traderTip,
		treasureMapTip,
		vendingMachineTip,
		miningTip,
		wireToolTip,
		generatorBankTip,
		solarBankTip,
		batteryBankTip,
		paintingTip,
		cameraTip,
		triggerDelayDurationTip,
		landClaimTip,
		passthroughTriggeringTip
	}

	public List<JournalEntry> List = new List<JournalEntry>();

	private const int _currentVersion = 1;

	public void Read(BinaryReader _br)
	{
		List.Clear();
		byte b = _br.ReadByte();
		// The version byte is read and discarded. The count is written as an unsigned 16-bit value
		// and read as a signed one, so the two match only up to 32767 entries.
		int num = _br.ReadInt16();
		for (int i = 0; i < num; i++)
		{
			// The type byte chooses the class. The entry then reads its own version byte and
			// fields.
			JournalEntry.JournalEntryTypes entryType = (JournalEntry.JournalEntryTypes)_br.ReadByte();
			JournalEntry journalEntry = JournalEntry.CreateNewEntry(entryType);
			journalEntry.Read(_br);
			List.Add(journalEntry);
		}
	}

	public void Write(BinaryWriter _bw)
	{
		_bw.Write((byte)_currentVersion);
		int count = List.Count;
		_bw.Write((ushort)count);
		for (int i = 0; i < count; i++)
		{
			List[i].Write(_bw);
		}
	}

	public PlayerJournal Clone()
	{
		PlayerJournal playerJournal = new PlayerJournal();
		for (int i = 0; i < List.Count; i++)
		{
			playerJournal.List.Add(List[i].Clone());
		}
		return playerJournal;
	}

	public bool HasEntry(JournalEntry.JournalEntryTypes entryType, string ID)
	{
		for (int i = 0; i < List.Count; i++)
		{
			if (List[i].EntryType == entryType && List[i].ID == ID)
			{
				return true;
			}
		}
		return false;
	}

	public void AddEntry(JournalEntry.JournalEntryTypes entryType, string ID)
	{
		// Entries are unique by type and ID. A repeated call keeps the first entry and its
		// original timestamp.
		if (!HasEntry(entryType, ID))
		{
			JournalEntry journalEntry = JournalEntry.CreateNewEntry(entryType);
			journalEntry.ID = ID;
			journalEntry.TimeStamp = GameManager.Instance.World.worldTime;
			List.Add(journalEntry);
		}
	}

	public void AddJournalEntry(string tip, ToolTipEvent closeEvent = null, bool showOnce = true, bool showWindow = false)
	{
		// With showOnce false the tip can be shown again, but AddEntry still refuses to store a
		// duplicate.
		if (showOnce && HasEntry(JournalEntry.JournalEntryTypes.Tip, tip))
		{
			return;
		}
		string text = Localization.Get($"jnTip{tip}Name", Localization.QuestPrefix);
		if (showWindow)
		{
			XUiC_TipWindow.ShowTip(tip, XUiM_Player.GetPlayer() as EntityPlayerLocal, closeEvent);
			// The window path records the tip right away and passes closeEvent to the window. The
			// tooltip path ignores closeEvent.
			AddEntry(JournalEntry.JournalEntryTypes.Tip, tip);
		}
		else
		{
			// The tooltip path records the tip only when the event fires onClosed, which receives
			// the tip through Parameter.
			ToolTipEvent toolTipEvent = new ToolTipEvent();
			toolTipEvent.EventHandler += onClosed;
			toolTipEvent.Parameter = tip;
			GameManager.ShowTooltipWithEvent(XUiM_Player.GetPlayer() as EntityPlayerLocal, $"[777777FF]{Localization.Get("notifyJnHeading", string.Empty)}[-]: {text}", string.Empty, toolTipEvent);
		}
		// Adds the journal icon notification and records the tip under the ID carried in the event
		// parameter.
		void onClosed(object _parameter)
		{
			LocalPlayerUI.GetUIForPrimaryPlayer().xui.CollectedItemList.AddIconNotification("journalNote", false);
			AddEntry(JournalEntry.JournalEntryTypes.Tip, (string)_parameter);
		}
	}
}
