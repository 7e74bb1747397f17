/*
 * Routes dropdown changes to the click delegate; plain clicks are ignored.
 */
using UnityEngine;

public class NGUIDropDownOnChangeHandler : NGuiButtonOnClickHandler
{
    public override void OnClick() { }

    public void OnChange()
    {
        if (OnClickDelegate != null)
        {
            OnClickDelegate.NGuiButtonOnClick(transform);
        }
    }
}
