/// <summary>The menu's windows, each a child object of the NGUIWindowManager named after it.</summary>
public enum EnumNGUIWindow
{
    Version,
    Loading,
    TitleMenu,
    AccountSteam,
    OptionsPlayer,
    Bag,
    Character,
    InventoryMenu,
    Campfire,
    CampfireEditor,
    Forge,
    Timer,
    LootContainer,
    FocusHealthState,
    Keypad
}
