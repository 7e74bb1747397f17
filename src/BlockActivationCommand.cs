/// <summary>A command a player can choose on a block: its name, its icon and whether it can be chosen now.</summary>
public struct BlockActivationCommand
{
    public string text;
    public string icon;
    public bool enabled;

    public BlockActivationCommand(string _text, string _icon, bool _enabled)
    {
        this.text = _text;
        this.icon = _icon;
        this.enabled = _enabled;
    }
}
