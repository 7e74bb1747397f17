using System.Collections.Generic;
using System.IO;

/// <summary>
/// The world's director: it holds the director components, ticks them with the world and keeps
/// their data in the world state.
/// </summary>
public class AIDirector
{
    /// <summary>How the enemies around sense a player: not at all, not seeing a hidden player, alerted, attacking.</summary>
    public enum StealthState
    {
        None,
        Hidden,
        Alert,
        Attack
    }

    /// <summary>Save version: from 4 on, the wandering horde component keeps its own feral horde time; from 5 on the heat map and the air drop times are kept.</summary>
    private const int kVersion = 5;

    private const float kActivityValue = 0.05f;

    private const ulong kActivityDuration = 1000UL;

    public World World;

    public AIDirectorBloodMoonComponent BloodMoonComponent { get; private set; }

    private List<AIDirectorComponent> components = new List<AIDirectorComponent>();

    public AIDirector(World _world)
    {
        this.World = _world;
        this.add(new AIDirectorWanderingHordeComponent());
        this.add(new AIDirectorFeralHordeTimeFixupComponent());
        this.BloodMoonComponent = new AIDirectorBloodMoonComponent();
        this.add(this.BloodMoonComponent);
        this.add(new AIDirectorChunkEventComponent());
        this.add(new AIDirectorAirDropComponent());
        foreach (AIDirectorComponent component in this.components)
        {
            component.Connect();
        }
    }

    private void add(AIDirectorComponent _component)
    {
        _component.Director = this;
        this.components.Add(_component);
    }

    public T GetComponent<T>() where T : AIDirectorComponent
    {
        foreach (AIDirectorComponent component in this.components)
        {
            if (component is T)
            {
                return (T)component;
            }
        }
        return null;
    }

    public void InitNewGame()
    {
        foreach (AIDirectorComponent component in this.components)
        {
            component.InitNewGame();
        }
    }

    public void Tick(double _dt)
    {
        foreach (AIDirectorComponent component in this.components)
        {
            component.Tick(_dt);
        }
        foreach (AIDirectorComponent component in this.components)
        {
            component.PostTick();
        }
    }

    /// <summary>
    /// Noise at a block (a burning campfire, which tells it each game tick it burns): an event on the
    /// heat map (AIDirectorChunkEventComponent) weighing kActivityValue for one game hour, so a second
    /// of burning adds 1 to its area's activity.
    /// </summary>
    public void NotifyActivity(EnumAIDirectorChunkEvent _type, Vector3i _position)
    {
        this.GetComponent<AIDirectorChunkEventComponent>().NotifyEvent(new AIDirectorChunkEvent(_type, _position, kActivityValue, this.World.worldTime + kActivityDuration));
    }

    public void Write(BinaryWriter _bw)
    {
        _bw.Write(kVersion);
        foreach (AIDirectorComponent component in this.components)
        {
            component.Write(_bw);
        }
    }

    /// <summary>Each component reads its part, in the order Write wrote them, knowing the save's version.</summary>
    public void Read(BinaryReader _br)
    {
        int version = _br.ReadInt32();
        foreach (AIDirectorComponent component in this.components)
        {
            component.Read(_br, version);
        }
    }
}
