/// <summary>A gun: an attack that fires the ammunition of its magazine.</summary>
public class ItemActionRanged : ItemActionAttack
{
}
