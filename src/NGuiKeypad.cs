/// <summary>The keypad window's code: the lock it opens or sets a code for.</summary>
public class NGuiKeypad : SingletonMonoBehaviour<NGuiKeypad>
{
    public TileEntitySecure LockedItem;
}
