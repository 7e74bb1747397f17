/// <summary>The result of a login: the user's name (empty unless online), the API status and a message.</summary>
public delegate void LoginUserCallback(string _userName, Steam.EInitResult _result, string _message);
