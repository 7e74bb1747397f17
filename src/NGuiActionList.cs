/*
 * Manages a list of action buttons under a panel's Grid or Table child. Actions and the button
 * GameObjects sit in two parallel lists that share an index. Add instantiates a button, or a bare
 * label as a separator, attaches an NGuiActionButtonUI and binds the action through SetAt.
 * Selection, clicks and tooltips route back through this list, and Clear unbinds every action and
 * destroys every button.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGuiActionList : MonoBehaviour
{
    public Transform PrefabButton;
    public int VerticalPadding;

    private bool initialized;

    private Transform btnParent;
    private NGUIWindowManager windowManager;
    private UIGrid btnGrid;
    private UITable btnTable;

    private List<GameObject> buttons = new List<GameObject>();

    public List<NGuiAction> Actions = new List<NGuiAction>();
    public NGuiAction Selected;
    public int SelectedIdx;

    public int Count
    {
        get { return this.Actions.Count; }
    }

    protected void Awake()
    {
        if (!initialized)
        {
            initialize();
        }
    }

    /// <summary>
    /// Called lazily from Awake, Add and Clear, so adding before Awake still finds the parent and
    /// layout components.
    /// </summary>
    private void initialize()
    {
        Transform pnlActions = transform.FindChild("pnlActions");

        Transform tmp = PrefabButton.FindInChilds("1P_list_frame");
        if (tmp == null)
        {
            tmp = PrefabButton.FindInChilds("backgrSprit");
        }
        UISprite sprBtn = (tmp != null) ? tmp.GetComponent<UISprite>() : null;

        // When both Grid and Table exist, Table becomes btnParent, though the grid still gets its
        // cell size.
        tmp = pnlActions.FindChild("Grid");
        if (tmp != null)
        {
            btnGrid = tmp.GetComponent<UIGrid>();
            if (sprBtn != null)
            {
                // Cell height is the button frame's height plus VerticalPadding, e.g. 40 + 4 gives
                // 44.
                btnGrid.cellWidth = sprBtn.width;
                btnGrid.cellHeight = sprBtn.height + VerticalPadding;
            }
            btnParent = tmp;
        }
        tmp = pnlActions.FindChild("Table");
        if (tmp != null)
        {
            btnTable = tmp.GetComponent<UITable>();
            btnParent = tmp;
        }

        windowManager = transform.GetComponentInParent<NGUIWindowManager>();

        initialized = true;
    }

    /// <summary>
    /// Each action refreshes its UI before the layout is rebuilt.
    /// </summary>
    protected void OnEnable()
    {
        for (int i = 0; i < Actions.Count; ++i)
        {
            NGuiAction action = Actions[i];
            if (action != null)
            {
                action.UpdateUI();
            }
        }
        Reposition();
    }

    public void Select(int _idx)
    {
        // An out-of-range index selects null, which deselects the current action.
        NGuiAction action = (_idx >= 0 && _idx < this.Actions.Count) ? this.Actions[_idx] : null;
        this.Select(action);
    }

    public void Select(NGuiAction _action)
    {
        // The previous action is unselected only if it differs and still reports checked, so
        // reselecting the same action does not turn it off first.
        if (this.Selected != null && this.Selected != _action)
        {
            if (this.Selected.IsChecked())
            {
                this.Selected.OnSelect(false);
            }
        }
        Selected = _action;
        // SelectedIdx becomes the first index whose entry equals the action, or -1 when the action
        // is null or not in the list.
        this.SelectedIdx = -1;
        for (int i = 0; _action != null && i < this.Actions.Count; ++i)
        {
            if (this.Actions[i] != null && this.Actions[i].Equals(_action))
            {
                this.SelectedIdx = i;
                break;
            }
        }
        if (_action != null)
        {
            _action.OnSelect(true);
        }
    }

    public void OnDoubleClick(NGuiAction _action)
    {
        _action.OnDoubleClick();
    }

    public void OnClick(NGuiAction _action)
    {
        Select(_action);
        _action.OnClick();
    }

    public void SetAt(int _idx, NGuiAction _action)
    {
        // _idx must index an existing button. A null action leaves that button inactive.
        NGuiActionButtonUI uii = this.buttons[_idx].GetComponent<NGuiActionButtonUI>();
        uii.SetAction(_action, this);
        this.Actions[_idx] = _action;
        if (_action != null)
        {
            _action.SetUIInterface(uii);
            uii.UpdateUI();
        }
        this.buttons[_idx].SetActive(_action != null && _action.IsActive());
    }

    public void AddEmpty(int _cnt)
    {
        for (int i = 0; i < _cnt; ++i)
        {
            this.Add((NGuiAction)null);
        }
    }

    public void Add(List<NGuiAction> _actions)
    {
        for (int i = 0; i < _actions.Count; ++i)
        {
            Add(_actions[i]);
        }
    }

    public void Add(NGuiAction _action)
    {
        if (!initialized)
        {
            initialize();
        }
        GameObject b;
        // A separator uses a temporary GameObject holding a label 10 high as its template; the
        // template is destroyed after AddChild clones it.
        if (_action == NGuiAction.Separator)
        {
            GameObject gameObject = new GameObject("_Separator");
            var label = gameObject.AddComponent<UILabel>();
            label.height = 10;
            b = NGUITools.AddChild(this.btnParent.gameObject, gameObject);
            Object.Destroy(gameObject);
        }
        else
        {
            b = NGUITools.AddChild(this.btnParent.gameObject, this.PrefabButton.gameObject);
        }

        // The tooltip callback identifies the button by its GameObject, which onTooltip maps back
        // to an action index.
        NGuiEventListener.Get(b).onTooltip = new UIEventListener.BoolDelegate(this.onTooltip);	// set the listener
        NGuiActionButtonUI uii = b.AddComponent<NGuiActionButtonUI>();

        this.buttons.Add(b);
        this.Actions.Add(_action);
        // Both lists are appended before SetAt, which keeps buttons and Actions aligned at the new
        // last index.
        this.SetAt(this.Actions.Count - 1, _action);
    }

    private void onTooltip(GameObject _b, bool _state)
    {
        // Passing null clears the tooltip when hovering ends or the button is not in the list.
        int at = this.buttons.IndexOf(_b);
        if (at >= 0 && _state)
        {
            this.windowManager.tooltip.ShowText(this.Actions[at].GetTooltip());
        }
        else
        {
            this.windowManager.tooltip.ShowText(null);
        }
    }

    public void Reposition()
    {
        if (this.btnTable)
        {
            this.btnTable.repositionNow = true;
        }
        if (this.btnGrid)
        {
            this.btnGrid.repositionNow = true;
        }
    }

    public void Clear()
    {
        if (!initialized)
        {
            initialize();

        }

        for (int i = 0; i < Actions.Count; ++i)
        {
            NGuiAction action = Actions[i];
            if (action != null)
            {
                action.SetUIInterface(null);
            }
        }
        Actions.Clear();

        for (int i = 0; i < this.buttons.Count; ++i)
        {
            UnityEngine.Object.Destroy(this.buttons[i]);
        }
        this.buttons.Clear();
        this.Reposition();
        Selected = null;
        SelectedIdx = -1;
    }
}
