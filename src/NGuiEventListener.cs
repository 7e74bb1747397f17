using UnityEngine;

public class NGuiEventListener : UIEventListener
{
	protected void OnTooltip(bool show)
	{
		if (this.onTooltip != null)
		{
			this.onTooltip(base.gameObject, show);
		}
	}

	/// <summary>
	/// Returns the listener already on the object, or adds one, so repeated calls share a single
	/// instance.
	/// </summary>
	public static NGuiEventListener Get(GameObject go)
	{
		NGuiEventListener nguiEventListener = go.GetComponent<NGuiEventListener>();
		if (nguiEventListener == null)
		{
			nguiEventListener = go.AddComponent<NGuiEventListener>();
		}
		return nguiEventListener;
	}

	public UIEventListener.BoolDelegate onTooltip;
}
