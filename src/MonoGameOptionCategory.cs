/*
 * Manages a collapsible category header in an options panel. A click on the toggle button flips
 * m_toggled, and Update then shows or hides the rows every frame. Update also tints the label
 * yellowish when any row differs from its default. SpawnGameOption builds each row from a prefab,
 * copies the option data into it, and records the panel the first time it is called. Until that
 * happens the panel is null, and Update deactivates the whole object.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class MonoGameOptionCategory : MonoBehaviour, INGuiButtonOnClick
{
	public NGuiButtonOnClickHandler btnToggleCategory;

	public UILabel lblCategoryName;

	public UIGrid uiGrid;

	public GameObject GameOptionItemPrefab;

	private MonoGameOptionPanel.OptionCategory m_Category;

	private MonoGameOptionPanel m_ParentPanel;

	private List<MonoGameOptionRow> m_GameOptions;

	private bool m_toggled;

	protected void Awake()
	{
		// Registers this object as the button's click handler, so clicks reach NGuiButtonOnClick.
		btnToggleCategory.OnClickDelegate = this;
		m_GameOptions = new List<MonoGameOptionRow>();
	}

    public bool IsShowing()
    {
        return this.m_toggled;
    }

	public void SetCategory(MonoGameOptionPanel.OptionCategory _category)
	{
		m_Category = _category;
		lblCategoryName.text = string.Format("{0}", m_Category.ToString());
	}

    public void NGuiButtonOnClick(Transform _t)
    {
        // Clicks from any other transform are ignored.
        if (_t == btnToggleCategory.transform)
        {
            this.m_toggled = !this.m_toggled;
        }
    }

    public void Update()
    {
        if (this.m_toggled && this.m_ParentPanel != null)
        {
            this.ShowOptions();
        }
        else
        {
            this.HideOptions();
            // An inactive GameObject gets no further Update calls, so a category with no spawned
            // rows stays hidden until something reactivates it.
            if (this.m_ParentPanel == null)
            {
                base.gameObject.SetActive(false);
            }
        }
        // Stays true when every row is at its default, including when there are no rows, which
        // gives a white label.
        bool flag = true;
        for (int i = 0; i < this.m_GameOptions.Count; i++)
        {
            if (!this.m_GameOptions[i].IsDefaultValue())
            {
                flag = false;
                break;
            }
        }
        if (flag)
        {
            this.lblCategoryName.color = Color.white;
            return;
        }
        this.lblCategoryName.color = new Color(1f, 1f, 0.55f);
    }

    /// <summary>
    /// Update assigns the label color on every frame, so a color set here lasts only until the next
    /// Update while the object is active.
    /// </summary>
    public void SetModifiedTextColor(Color _color)
    {
        this.lblCategoryName.color = _color;
    }

	public GameObject SpawnGameOption(EnumGamePrefs gamePref, MonoGameOptionPanel.GameOptionInfo gameInfo, bool _isNewGameScreen, Transform _btnStart, MonoGameOptionPanel _parentPanel)
	{
		// Only the first panel passed is kept; later calls still use their own _parentPanel
		// argument for the row.
		if (m_ParentPanel == null)
		{
			m_ParentPanel = _parentPanel;
		}
		GameObject gameObject = Instantiate(GameOptionItemPrefab);
		gameObject.transform.parent = uiGrid.transform;
		// The local transform is reset after parenting so the row sits at the grid's origin with
		// unit scale before Reposition arranges it.
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localScale = Vector3.one;
		MonoGameOptionRow component = gameObject.GetComponent<MonoGameOptionRow>();
		component.GameOption = gameInfo.GamePref;
		component.ValueType = gameInfo.ValueType;
		component.TitleLocalizationKey = gameInfo.TitleKey;
		component.IsStatic = gameInfo.IsStatic;
		component.InputType = gameInfo.InputType;
		component.DescriptionLocalizationKey = gameInfo.DescriptionKey;
		component.ValueLocalizationKeys = gameInfo.ValueKeys;
		component.Values = gameInfo.Values;
		component.IsCustomControl = gameInfo.IsCustomControl;
		component.DescriptionTitle = _parentPanel.DescriptionTitle;
		component.DescriptionContent = _parentPanel.DescriptionContent;
		component.Category = gameInfo.Category;
		component.OptionCategory = this;
		gameInfo.GameOptionObject = component.gameObject;
		// Init runs after all the fields above have been copied, and SetDefaultValue runs after
		// Init.
		component.Init(_isNewGameScreen, _btnStart, _parentPanel);
		component.SetDefaultValue();
		m_GameOptions.Add(component);
		// The grid is rearranged after every spawned row, not once per batch.
		uiGrid.Reposition();
		return component.gameObject;
	}
}
