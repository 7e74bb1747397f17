using System.Collections.Generic;
using UnityEngine;

/// <summary>The chat window: its lines of text and the input line, which shows only while typing.</summary>
public class NGuiWindowChat : MonoBehaviour
{
    public UIInput chatInput;

    public readonly List<string> lines = new List<string>();

    protected void Awake()
    {
        if (this.chatInput == null)
        {
            this.chatInput = this.GetComponentInChildren<UIInput>(true);
        }
    }

    public void ShowAll()
    {
        this.chatInput.gameObject.SetActive(true);
    }

    public void HideAllButText()
    {
        this.chatInput.isSelected = false;
        this.chatInput.gameObject.SetActive(false);
    }

    public void AddLine(string _playerName, string _msg)
    {
        this.lines.Add(string.IsNullOrEmpty(_playerName) ? _msg : _playerName + ": " + _msg);
    }
}
