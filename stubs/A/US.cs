// Stand-in for A.US (the code's own hidden-string table): ZZ returns an opaque token made from the
// number, never the hidden text. Equal numbers give equal tokens, so the token works as a key.
namespace A
{
    public static class US
    {
        public static string ZZ(int _id)
        {
            return "\u00a7US" + _id + "\u00a7";
        }
    }
}
