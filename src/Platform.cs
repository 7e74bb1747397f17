/// <summary>The platform's services that the game reaches through one name: the local user profiles.</summary>
public static class Platform
{
    public static UserProfileManager UserProfiles
    {
        get { return SingletonMonoBehaviour<UserProfileManager>.Instance; }
    }
}
