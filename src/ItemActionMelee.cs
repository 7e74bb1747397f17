/// <summary>An item's close-combat attack.</summary>
public class ItemActionMelee : ItemActionAttack
{
}
