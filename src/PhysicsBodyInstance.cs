/*
 * Builds runtime collider wrappers for a model from a layout of collider configurations, then lets
 * callers switch their modes by type mask or look up a transform by tag. The constructor stores
 * the root and the layout, then binds them. Binding finds each configuration's path under the root
 * and wraps the first box, capsule or sphere collider found there, or uses a null-collider wrapper
 * when there is none. Every bound wrapper then gets the initial mode.
 */
using System.Collections.Generic;
using UnityEngine;


public class PhysicsBodyInstance
{
    Transform m_modelRoot = null;
    List<IBodyColliderInstance> m_colliders = new List<IBodyColliderInstance>();
    EnumColliderMode m_initialMode;
    PhysicsBodyLayout m_layout = null;

    //================================
    public PhysicsBodyInstance(Transform _modelRoot, PhysicsBodyLayout _layout, EnumColliderMode _initialMode)
    {
        m_modelRoot = _modelRoot;
        m_layout = _layout;
        // Binding must come before the mode loop, which only visits wrappers that binding added; a
        // configuration whose path isn't found gets no wrapper at all.
        BindColliders();
        //初始化状态
        for (int i = 0; i < m_colliders.Count; i++)
        {
            IBodyColliderInstance collider = m_colliders[i];
            collider.ColliderMode = _initialMode;
        }
    }

    //================================
    public void BindColliders()
    {
        // Clearing first means a later call replaces the wrappers instead of appending duplicates.
        m_colliders.Clear();
        for (int i = 0; i < m_layout.Colliders.Count; i++)
        {
            PhysicsBodyColliderConfiguration collider = m_layout.Colliders[i];
            BindCollider(collider);
        }
    }

    //================================
    public void SetColliderMode(EnumColliderType colliderTypes, EnumColliderMode mode)
    {
        for (int i = 0; i < m_colliders.Count; i++)
        {
            IBodyColliderInstance collider = m_colliders[i];
            // Type is used as bit flags: a wrapper matches if it shares any bit with
            // colliderTypes, so a combined mask updates several kinds at once and a zero mask
            // updates none.
            if ((collider.Config.Type & colliderTypes) != 0)
            {
                collider.ColliderMode = mode;
            }
        }
    }

    //================================
	public Transform GetTransformForColliderTag(string tag)
	{
		// Returns the first wrapper, in layout order, whose transform is non-null and whose tag
		// matches; returns null when none matches.
		for(int i = 0; i < m_colliders.Count ; ++i)
		{
			var collider = m_colliders[i];
			if(collider.Transform != null)
			{
				if(collider.Config.Tag == tag)
				{
					return collider.Transform;
				}
			}

		}

		return null;
	}

    //================================
    void BindCollider(PhysicsBodyColliderConfiguration _conf)
    {
        //尝试转换成所有collider类型
        Transform colliderLink = m_modelRoot.Find(_conf.Path);
        if (colliderLink != null)
        {
            //检测类型并创建collider
            BoxCollider box;
            CapsuleCollider capsule;
            SphereCollider sphere;
            // The checks stop at the first hit, so a transform carrying both a box and a sphere
            // collider is wrapped as a box.
            if ((box = colliderLink.GetComponent<BoxCollider>()) != null)
            {
                m_colliders.Add(new PhysicsBodyBoxCollider(box, _conf));
            }
            else if ((capsule = colliderLink.GetComponent<CapsuleCollider>()) != null)
            {
                m_colliders.Add(new PhysicsBodyCapsuleCollider(capsule, _conf));
            }
            else if ((sphere = colliderLink.GetComponent<SphereCollider>()) != null)
            {
                m_colliders.Add(new PhysicsBodySphereCollider(sphere, _conf));
            }
            else
            {
                m_colliders.Add(new PhysicsBodyNullCollider(colliderLink, _conf));
            }

			// The component is added only when it is absent, so binding again still leaves one per
			// transform.
			if(colliderLink.GetComponent<RootTransformRefEntity>() == null)
			{
				colliderLink.gameObject.AddComponent<RootTransformRefEntity>();
			}


			//去掉characterJoint的等分模式
			var characterJoint = colliderLink.GetComponent<CharacterJoint>();
			if(characterJoint != null)
			{
				// These settings are applied on every bind to any joint on the linked transform.
				characterJoint.enablePreprocessing = false;
				characterJoint.enableProjection = true;
			}
        }
    }
}
