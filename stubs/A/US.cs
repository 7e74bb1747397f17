// Stand-in for A.US (the game's table of hidden strings). The strings stay hidden: ZZ gives an
// opaque token made from the number, never the text.
namespace A
{
    public static class US
    {
        public static string ZZ(int _id)
        {
            return "#" + _id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
