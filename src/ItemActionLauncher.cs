/// <summary>A launcher: a gun that fires a projectile (a rocket, an arrow).</summary>
public class ItemActionLauncher : ItemActionRanged
{
}
