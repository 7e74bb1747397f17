/*
 * Base for the director's parts. Director holds the owning director, and the virtual hooks for
 * connecting, new-game setup, ticking, post-tick work and save reading and writing do nothing
 * unless a subclass overrides them.
 */
using System.IO;

public abstract class AIDirectorComponent
{
    private AIDirector director;

    public AIDirector Director
    {
        get
        {
            return director;
        }
        set
        {
            director = value;
        }
    }

    public virtual void Connect()
    {
    }

    public virtual void InitNewGame()
    {
    }

    public virtual void Tick(double _dt)
    {
    }

    public virtual void PostTick()
    {
    }

    public virtual void Read(BinaryReader _stream, int _version)
    {
    }

    public virtual void Write(BinaryWriter _stream)
    {
    }
}
