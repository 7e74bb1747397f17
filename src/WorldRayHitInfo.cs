/// <summary>What a ray through the world hit last.</summary>
public class WorldRayHitInfo
{
	public HitInfoDetails hit = new HitInfoDetails();
}
