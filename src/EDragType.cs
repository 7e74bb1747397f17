/// <summary>The phase of a drag with the pointer.</summary>
public enum EDragType
{
	DragStart,
	Dragging,
	DragEnd
}
