// Stand-in for NGUI's NGUIMath (UI library): the index helper that is called.
public static class NGUIMath
{
    /// <summary>_val wrapped into 0.._max-1, also for negative values.</summary>
    public static int RepeatIndex(int _val, int _max)
    {
        if (_max < 1)
        {
            return 0;
        }
        while (_val < 0)
        {
            _val += _max;
        }
        while (_val >= _max)
        {
            _val -= _max;
        }
        return _val;
    }
}
