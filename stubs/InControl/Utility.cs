// Stand-in for InControl's Utility (input library): the helpers that are called.
namespace InControl
{
    public static class Utility
    {
        /// <summary>Grows the array to at least _capacity, keeping its contents.</summary>
        public static void ArrayExpand<T>(ref T[] _array, int _capacity)
        {
            if (_array.Length < _capacity)
            {
                System.Array.Resize(ref _array, _capacity);
            }
        }

        public static string NewLine()
        {
            return System.Environment.NewLine;
        }
    }
}
