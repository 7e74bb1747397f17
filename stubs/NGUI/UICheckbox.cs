// Stand-in for the old NGUI UICheckbox (UI library): keeps whether it is checked; a click flips it.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public bool isChecked { get; set; }

    private void OnClick()
    {
        if (this.enabled)
        {
            this.isChecked = !this.isChecked;
        }
    }
}
