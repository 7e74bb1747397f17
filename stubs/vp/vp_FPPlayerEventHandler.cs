// Stand-in for UFPS's vp_FPPlayerEventHandler (first-person kit): the player's values, activities and
// messages that the kit's components share.
using UnityEngine;

public class vp_FPPlayerEventHandler : MonoBehaviour
{
    public vp_Value<bool> IsFirstPerson = new vp_Value<bool>();

    public vp_Value<int> CurrentWeaponIndex = new vp_Value<int>();

    public vp_Activity Climb = new vp_Activity();

    public vp_Activity Attack = new vp_Activity();

    public vp_Message<string> HUDText = new vp_Message<string>();
}
