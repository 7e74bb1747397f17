/// <summary>The category's rows are shown while it is expanded and hidden while collapsed; the grid lays them out again on a change.</summary>
public partial class MonoGameOptionCategory
{
    private void ShowOptions()
    {
        this.setOptionsActive(true);
    }

    private void HideOptions()
    {
        this.setOptionsActive(false);
    }

    private void setOptionsActive(bool _active)
    {
        bool changed = false;
        foreach (MonoGameOptionRow row in this.m_GameOptions)
        {
            if (row.gameObject.activeSelf != _active)
            {
                row.gameObject.SetActive(_active);
                changed = true;
            }
        }
        if (changed)
        {
            this.uiGrid.Reposition();
        }
    }
}
