// Stand-in for UFPS's vp_Message (first-person kit): a message the player's event handler sends to
// whatever listens (the HUD), which gets each one sent.
public class vp_Message<T>
{
    public event System.Action<T> Sent;

    public void Send(T _value)
    {
        this.Sent?.Invoke(_value);
    }
}
