// Stand-in for UFPS's vp_Value (first-person kit): a value of the player's event handler, read with Get.
public class vp_Value<T>
{
    private T value;

    public T Get()
    {
        return this.value;
    }

    public void Set(T _value)
    {
        this.value = _value;
    }
}
