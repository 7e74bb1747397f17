using System;

/// <summary>
/// What a tooltip does when it closes: EventHandler is called with Parameter.
/// </summary>
public class ToolTipEvent
{
	public Action<object> EventHandler;

	public object Parameter;
}
