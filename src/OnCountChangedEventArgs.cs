/// <summary>
/// Event data holding one integer count that can be set after construction and read by handlers of
/// count-change events.
/// </summary>
public class OnCountChangedEventArgs : System.EventArgs {
    public OnCountChangedEventArgs() {
    }

    public int Count {
        get {
            return count;
        }
        set {
            count = value;
        }
    }

    private int count;
}
