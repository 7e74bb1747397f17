/// <summary>A user's achievement progress, kept with the user's data.</summary>
public class AchievementData
{
}
