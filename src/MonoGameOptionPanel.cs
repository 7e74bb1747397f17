using UnityEngine;

/// <summary>The panel of game options of the new-game screen: its categories of option rows and the description labels.</summary>
public class MonoGameOptionPanel : MonoBehaviour
{
    public enum OptionCategory
    {
        General,
        World,
        Difficulty,
        Multiplayer
    }

    /// <summary>What a row needs to show and set one game option.</summary>
    public class GameOptionInfo
    {
        public EnumGamePrefs GamePref;

        public System.Type ValueType;

        public string TitleKey;

        public bool IsStatic;

        public MonoGameOptionRow.EnumInputType InputType;

        public string DescriptionKey;

        public string[] ValueKeys;

        public object[] Values;

        public bool IsCustomControl;

        public OptionCategory Category;

        public GameObject GameOptionObject;
    }

    public UILabel DescriptionTitle;

    public UILabel DescriptionContent;
}
