// Stand-in for UFPS's vp_Utility (first-person kit): the helper that is called.
using UnityEngine;

public static class vp_Utility
{
    public static void Destroy(Object _obj)
    {
        Object.Destroy(_obj);
    }
}
