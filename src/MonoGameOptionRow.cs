using UnityEngine;

/// <summary>
/// A row of the game options panel: one game option with its title, its values and description; it
/// knows the option's default and whether the option is at it.
/// </summary>
public class MonoGameOptionRow : MonoBehaviour
{
    public enum EnumInputType
    {
        Combo,
        Text
    }

    public EnumGamePrefs GameOption;

    public System.Type ValueType;

    public string TitleLocalizationKey;

    public bool IsStatic;

    public EnumInputType InputType;

    public string DescriptionLocalizationKey;

    public string[] ValueLocalizationKeys;

    public object[] Values;

    public bool IsCustomControl;

    public UILabel DescriptionTitle;

    public UILabel DescriptionContent;

    public MonoGameOptionPanel.OptionCategory Category;

    public MonoGameOptionCategory OptionCategory;

    public UILabel lblTitle;

    private object defaultValue;

    /// <summary>Shows the option's title.</summary>
    public void Init(bool _isNewGameScreen, Transform _btnStart, MonoGameOptionPanel _panel)
    {
        if (this.lblTitle != null)
        {
            this.lblTitle.text = Localization.Get(this.TitleLocalizationKey, string.Empty);
        }
    }

    public void SetDefaultValue()
    {
        this.defaultValue = GamePrefs.GetDefault(this.GameOption);
    }

    public bool IsDefaultValue()
    {
        return object.Equals(GamePrefs.GetObject(this.GameOption), this.defaultValue);
    }
}
