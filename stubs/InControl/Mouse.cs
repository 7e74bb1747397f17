// Stand-in for InControl's Mouse (input library): the mouse buttons (contiguous from None to Button15)
// and the pointer and wheel directions a binding names.
namespace InControl
{
    public enum Mouse
    {
        None,
        LeftButton,
        RightButton,
        MiddleButton,
        Button4,
        Button5,
        Button6,
        Button7,
        Button8,
        Button9,
        Button10,
        Button11,
        Button12,
        Button13,
        Button14,
        Button15,
        NegativeX,
        PositiveX,
        NegativeY,
        PositiveY,
        PositiveScrollWheel,
        NegativeScrollWheel
    }
}
