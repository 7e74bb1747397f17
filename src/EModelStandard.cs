using UnityEngine;

/// <summary>
/// The model of an entity built from its entity class: the model object under the entity's "Model"
/// child, shown in third person, with the controller of its animations.
/// </summary>
public class EModelStandard : EModel
{
    public string modelName;

    public Transform modelTransform;

    public Transform modelTransformParent;

    public float ragdollChance;

    public bool bHasRagdoll;

    public virtual void Init(World _world, Entity _entity)
    {
        this.entity = _entity;
        this.modelTransformParent = this.transform.Find("Model");
        this.createModel(_world, EntityClass.list[_entity.entityClass]);
    }

    protected virtual void createModel(World _world, EntityClass _ec)
    {
    }

    /// <summary>The model shows in third person and hides in first person.</summary>
    public void SwitchModelAndView(bool _bFPV, bool _bMale)
    {
        if (this.modelTransform != null)
        {
            this.modelTransform.gameObject.SetActive(!_bFPV);
        }
    }

    protected virtual void createAvatarController(EntityClass _ec)
    {
        this.avatarController = this.modelTransform.gameObject.AddComponent<AvatarController>();
    }
}
