// Stand-in for NGUI's UIInput (UI library): a text field that keeps its value; a change of the value
// calls its onChange delegates, Submit its onSubmit delegates, with the field as UIInput.current.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool isSelected { get; set; }

    private string m_value = string.Empty;

    public string value
    {
        get { return this.m_value; }
        set
        {
            if (this.m_value == value)
            {
                return;
            }
            this.m_value = value;
            this.Raise(this.onChange);
        }
    }

    /// <summary>The player presses Enter in the field.</summary>
    public void Submit()
    {
        this.Raise(this.onSubmit);
    }

    private void Raise(List<EventDelegate> _delegates)
    {
        UIInput previous = current;
        current = this;
        EventDelegate.Execute(_delegates);
        current = previous;
    }
}
