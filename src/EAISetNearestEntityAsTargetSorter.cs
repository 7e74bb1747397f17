/*
 * Orders entities nearest first by their squared distance from the entity given at construction,
 * for use with List.Sort in the targeting tasks; equal distances compare as 0.
 */
using System.Collections.Generic;

public class EAISetNearestEntityAsTargetSorter : IComparer<Entity>
{
    private Entity entity;

    public EAISetNearestEntityAsTargetSorter(Entity _entity)
    {
        entity = _entity;
    }

    private int CompareDistance(Entity a, Entity b)
    {
        var num = entity.GetDistanceSq(a);
        var num2 = entity.GetDistanceSq(b);
        if (num < num2)
        {
            return -1;
        }
        return (num <= num2) ? 0 : 1;
    }

    public int Compare(Entity _obj1, Entity _obj2)
    {
        return CompareDistance(_obj1, _obj2);
    }
}
