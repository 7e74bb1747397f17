// Stand-in for the soft cursor of the game's modified NGUI UICamera (UI library): the pointer the UI
// draws itself, which windows hide while they run and show again. It keeps whether it is hidden.
public class SoftCursor
{
    private bool hidden;

    public void SetCursorHidden(bool _hidden)
    {
        this.hidden = _hidden;
    }
}
