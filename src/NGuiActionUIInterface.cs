/*
 * Base component that ties a button to one NGuiAction and its owning list, forwarding clicks and
 * double clicks to that list.
 */
using UnityEngine;

public class NGuiActionUIInterface : MonoBehaviour
{
    protected NGuiAction action;
    protected NGuiActionList actionList;
    private bool isInitialized;

    protected virtual void Awake()
    {
    }

    protected virtual void initialize()
    {
    }

    protected void OnClick()
    {
        if (this.action == null) { return; }
        this.actionList.OnClick(this.action);
    }

    protected void OnDoubleClick()
    {
        if (this.action == null) { return; }
        this.actionList.OnDoubleClick(this.action);
    }

    public virtual void SetAction(NGuiAction _action, NGuiActionList _actionList)
    {
        this.action = _action;
        this.actionList = _actionList;
        if (this.action == null)
        {
            this.isInitialized = false;
            return;
        }
        // initialize runs once per run of bindings. Binding null resets the flag, so the next
        // non-null binding initializes again.
        if (!this.isInitialized)
        {
            this.initialize();
            this.isInitialized = true;
        }
        this.UpdateUI();
    }

    public virtual void UpdateUI()
    {
    }
}
