/// <summary>
/// Starts Uninitialized, and Invalidate moves it to Invalid. AchievementData has a private setter
/// that nothing here assigns.
/// </summary>
public class UserData
{
    public UserData(UserProfile _user)
    {
        this.UserProfile = _user;
        State = UserDataState.Uninitialized;
    }

    public UserProfile UserProfile { get; private set; }

    public AchievementData AchievementData { get; private set; }

    public UserDataState State { get; private set; }

    public void Invalidate()
    {
        State = UserDataState.Invalid;
    }

    // Local user state
    //
    // These are used across both frontend and game when local users are joined
    public enum UserDataState
    {
        Uninitialized,    // Default state. State has not been altered since creation of UserData
        Ok,               // State has been initialized from download
        Invalid,          // UserData is no longer valid. Something bad happened to state
        SaveFailure,      // UserData is no longer up to date due to save failure
        LoadFailureCorrupted,   // UserData has failure to load from storage. Corrupted data.
    }
}
