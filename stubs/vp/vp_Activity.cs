// Stand-in for UFPS's vp_Activity (first-person kit): an activity of the player (climbing, attacking)
// that is active or not.
public class vp_Activity
{
    public bool Active { get; set; }
}
