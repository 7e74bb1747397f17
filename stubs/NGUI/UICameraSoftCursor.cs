// Stand-in for the soft cursor of the game's modified NGUI UICamera (UI library): the pointer drawn for
// gamepad play. It keeps whether it is hidden; nothing is drawn.
public class UICameraSoftCursor
{
    public bool Hidden { get; private set; }

    public void SetCursorHidden(bool _hidden)
    {
        this.Hidden = _hidden;
    }
}
