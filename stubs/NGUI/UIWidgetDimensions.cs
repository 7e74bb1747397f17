// Stand-in for NGUI's UIWidget.SetDimensions (UI library): sets the widget's width and height at once.
public static class UIWidgetDimensions
{
    public static void SetDimensions(this UIWidget _widget, int _width, int _height)
    {
        _widget.width = _width;
        _widget.height = _height;
    }
}
