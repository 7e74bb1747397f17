/*
 * Builds an entity's visible body as a UMA avatar. Init reads race, model name and archetype from
 * the entity's class, createModel places a freshly generated avatar under the "Model" child, and
 * generateOneUMA fills the recipe and starts generation. When UMA reports the character created,
 * onCharacterCreated adds body colliders, an avatar controller (or a dummy with animators off on a
 * dedicated server), an extra eye material and facial expressions. It then subscribes a one-shot
 * onCharacterUpdated that reapplies the model view and expressions. Eye materials loaded from
 * Resources sit in a static cache shared by every instance.
 */
using System;
using System.Collections.Generic;
using UMA;
using UMA.PoseTools;
using UnityEngine;

public class EModelAnimalUMA : EModelStandard
{
	/// <summary>
	/// Set from the avatar in generateOneUMA; the creation callbacks and setupExpressions reach the
	/// animator and recipe through it.
	/// </summary>
	public UMAData umaData;
	/// <summary>
	/// Optional per-prefab controller; when it is unassigned, generateOneUMA uses the generator's
	/// bearController instead.
	/// </summary>
	public RuntimeAnimatorController animationController;
	protected bool hadFocus = true;
	public float atlasResolutionScale;
	protected int lastScreenWidth;
	protected bool isTextureDirty;
	protected bool wasFullscreen;
	protected string raceName;
	/// <summary>
	/// Shared by all instances and keyed by resource name; it holds the loaded source materials,
	/// and textures are only set on copies of them.
	/// </summary>
	private static Dictionary<string, Material> eyesCache;
	/// <summary>
	/// Resolved in Init from the class's archetype name; it supplies the DNA, the sex used for view
	/// and expression sets, and the blink and pose settings.
	/// </summary>
	protected Archetype archetype;

    /// <summary>
    /// Records the screen width and fullscreen state, and tells the shared generator whether this
    /// process is a dedicated server.
    /// </summary>
    public void Awake()
	{
		this.lastScreenWidth = Screen.width;
		this.wasFullscreen = Screen.fullScreen;
        UMAGenerator.Instance.IsDedicatedServer = GameManager.IsDedicatedServer;
    }

	public override void Init(World _world, Entity _entity)
	{
		this.entity = _entity;
		// All class data comes from EntityClass.list indexed by the entity's class id, so the
		// entity must be assigned first.
		this.ragdollChance = EntityClass.list[this.entity.entityClass].RagdollOnDeathChance;
		this.bHasRagdoll = EntityClass.list[this.entity.entityClass].HasRagdoll;
		this.raceName = EntityClass.list[this.entity.entityClass].UMARace;
		this.modelName = EntityClass.list[this.entity.entityClass].UMAGeneratedModelName;
		string archetypeName = EntityClass.list[this.entity.entityClass].ArchetypeName;
		this.archetype = Archetypes.Instance.GetArchetype(archetypeName);
		// An unknown archetype name falls back to a fixed default archetype, so later DNA and
		// IsMale reads have an object to use.
		if (this.archetype == null)
		{
			this.archetype = Archetypes.Instance.GetArchetype("archetypeCaucasianMale");
		}
		// Without a "Model" child, createModel returns early and no avatar is generated, and the
		// view switch below is skipped.
		this.modelTransformParent = base.transform.Find("Model");
        createModel(_world, EntityClass.list[this.entity.entityClass]);
        if (this.modelTransformParent != null)
		{
			base.SwitchModelAndView(false, archetype.IsMale);
		}
	}

    protected override void createModel(World _world, EntityClass _ec)
    {
        if (this.modelTransformParent == null)
        {
            return;
        }
        // The class's mesh field is cleared because the body comes from generateOneUMA.
        _ec.mesh = null;
        Transform transform = this.generateOneUMA(_ec);
        transform.parent = this.modelTransformParent;
        transform.name = this.modelName;
        transform.localPosition = _ec.ModelTransformAdjust;
        transform.localEulerAngles = Vector3.zero;
        transform.gameObject.SetActive(true);
        // Tags the avatar root as body; setupUMABodyColliders later gives the Hips bone the same
        // tag.
        transform.tag = "E_BP_Body";
        transform.gameObject.AddComponent<AnimationEventBridge>();
        this.modelTransform = transform;
    }

	protected virtual Transform generateOneUMA(EntityClass _ec)
	{
        // The object name carries the class id, e.g. class 12 gives "UMACharacter_12".
        GameObject gameObject = new GameObject("UMACharacter_" + this.entity.entityClass);
        UMADynamicAvatar avatar = gameObject.AddComponent<UMADynamicAvatar>();
        avatar.Initialize();
        // Initialize must run first so that the avatar has umaData to cache and configure.
        this.umaData = avatar.umaData;
        avatar.umaGenerator = UMAGenerator.Instance;
        this.umaData.umaGenerator = UMAGenerator.Instance;
        UMAData.UMARecipe umaRecipe = avatar.umaData.umaRecipe;
        // The recipe gets the archetype's DNA and the race named by the class; BuildUMA then lets
        // the archetype fill in the rest.
        umaRecipe.AddDna(this.archetype.Dna);
        umaRecipe.SetRace(RaceLibrary.Instance.GetRace(this.raceName));
        this.BuildUMA();
        UMAGeneratorBuiltin instance = UMAGenerator.Instance;
        // The model's own animation controller, else the generator's bearController.
        avatar.animationController = this.animationController != null ? this.animationController : instance.bearController;

        // The creation handler is attached before Dirty and UpdateNewRace, so it is in place when
        // this avatar's build completes.
        this.umaData.OnCharacterCreated += this.onCharacterCreated;
        this.umaData.Dirty();
        avatar.UpdateNewRace(true);
        return gameObject.transform;
    }

	/// <summary>
	/// Virtual so that subclasses can change how the recipe is filled; the base passes only
	/// archetype, data and entity, with two null arguments.
	/// </summary>
	public virtual void BuildUMA()
	{
        Archetypes.BuildUMA(this.archetype, this.umaData, null, null, this.entity);
    }

	/// <summary>
	/// Attached at the end of onCharacterCreated and detached at its own end, so it handles only
	/// the first update after each creation.
	/// </summary>
	public virtual void onCharacterUpdated(UMAData _umaData)
	{
        if (this.modelTransformParent != null)
        {
            SwitchModelAndView(false, archetype.IsMale);
        }
        this.setupExpressions();
        this.umaData.OnCharacterUpdated -= this.onCharacterUpdated;
    }

	public virtual void onCharacterCreated(UMAData _umaData)
	{
		// Colliders go onto the generated skeleton under umaRoot.
		this.setupUMABodyColliders(_umaData.umaRoot.transform);
        // A dedicated server gets a dummy avatar controller, and every child Animator is disabled.
        if (!GameManager.IsDedicatedServer)
        {
            this.createAvatarController(EntityClass.list[this.entity.entityClass]);
        }
        else
        {
            avatarController = base.transform.gameObject.AddComponent<AvatarControllerDummy>();

            foreach (Animator a in base.transform.GetComponentsInChildren<Animator>())
            {
                a.enabled = false;
            }
        }
        if (this.modelTransformParent != null)
        {
            base.SwitchModelAndView(false, archetype.IsMale);
        }

        // Only the first skinned renderer gets the eye material, but every renderer found has its
        // normals recalculated below.
        SkinnedMeshRenderer[] renderers = GetComponentsInChildren<SkinnedMeshRenderer>();

        if (renderers != null && renderers.Length > 0)
        {
            string eyeColoring = string.Empty;

            if (renderers[0].transform.parent != null)
            {
                if (renderers[0].transform.parent.parent != null)
                {
                    if (renderers[0].transform.parent.parent.parent != null)
                    {
                        if (renderers[0].transform.parent.parent.parent.parent != null)
                        {
                            // The fifth ancestor of the first renderer names the variant: the
                            // first of "male", "female" and "zombie" found in its lowercased name
                            // picks the suffix; if none matches, the suffix stays empty.
                            if (renderers[0].transform.parent.parent.parent.parent.parent != null)
                            {
                                if (renderers[0].transform.parent.parent.parent.parent.parent.name.ToLower().Contains("male"))
                                {
                                    eyeColoring = "Male";
                                }
                                else if (renderers[0].transform.parent.parent.parent.parent.parent.name.ToLower().Contains("female"))
                                {
                                    eyeColoring = "Female";
                                }
                                else if (renderers[0].transform.parent.parent.parent.parent.parent.name.ToLower().Contains("zombie"))
                                {
                                    eyeColoring = "Zombie";
                                }
                            }
                        }
                    }
                }
            }

            if (eyesCache == null)
            {
                eyesCache = new Dictionary<string, Material>();
            }

            Material eyeMaterial = null;

            // A failed load is not cached, so a missing material is looked up again for each later
            // character.
            if (!eyesCache.TryGetValue("UMA_EYE_" + eyeColoring, out eyeMaterial))
            {
                eyeMaterial = Resources.Load<Material>("UMA_EYE_" + eyeColoring);
                if (eyeMaterial != null)
                {
                    eyesCache.Add("UMA_EYE_" + eyeColoring, eyeMaterial);
                }
            }

            if (eyeMaterial != null)
            {
                // Adds one submesh and copies submesh 0's triangles into index 1, so the eye
                // material drawn there covers the same triangles as the first material.
                renderers[0].sharedMesh.subMeshCount = renderers[0].sharedMesh.subMeshCount + 1;
                renderers[0].sharedMesh.SetTriangles(renderers[0].sharedMesh.GetTriangles(0), 1);

                // The renderer's current materials are kept in order, and the eye material is
                // appended last.
                Material[] mats = renderers[0].materials;

                List<Material> mat = new List<Material>();

                for (int i = 0; i < mats.Length; i++)
                {
                    mat.Add(mats[i]);
                }

                // Extract out textures
                Texture materialAlbedopTextures = mats[0].GetTexture(MaterialUtils.SOT_DiffuseTexture);
                Texture materialNormalTextures = mats[0].GetTexture(MaterialUtils.SOT_NormalTexture);
                Texture materialMetallicTextures = mats[0].GetTexture(MaterialUtils.SOT_MetallicTexture);

                // Set textures to new materials
                eyeMaterial = new Material(eyeMaterial);
                // Textures are set on the copy made just above, so the shared cache entry is not
                // modified.
                eyeMaterial.SetTexture(MaterialUtils.SOT_DiffuseTexture, materialAlbedopTextures);
                eyeMaterial.SetTexture(MaterialUtils.SOT_NormalTexture, materialNormalTextures);
                eyeMaterial.SetTexture(MaterialUtils.SOT_MetallicTexture, materialMetallicTextures);

                // Add materials to the mesh
                mat.Add(eyeMaterial);
                // Assigning the array back is what applies the added material to the renderer.
                renderers[0].materials = mat.ToArray();
            }

            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].sharedMesh.RecalculateNormals();
            }
        }

        // Runs on both the server and client paths: it applies current visibility, refreshes the
        // held item and sets expressions before listening for the next update.
        this.avatarController.SetVisible(this.visible);
		(this.entity as EntityAlive).inventory.ForceHoldingItemUpdate();
		this.setupExpressions();
		this.umaData.OnCharacterUpdated += this.onCharacterUpdated;
	}

    protected void setupUMABodyColliders(Transform bodyRoot)
    {
        // The Hips bone gets the body tag and, when the class names a ragdoll asset, that asset's
        // collider components.
        Transform transform2 = bodyRoot.FindInChilds("Hips", false);
        transform2.tag = "E_BP_Body";
        EntityClass entityClass = EntityClass.list[this.entity.entityClass];
        if (!string.IsNullOrEmpty(entityClass.CollidersRagdollAsset))
        {
            RagdollAsset ragdollAsset = Resources.Load<RagdollAsset>(EntityClass.list[this.entity.entityClass].CollidersRagdollAsset);
            if (ragdollAsset != null)
            {
                ragdollAsset.AddRagdollComponents(transform2);
                // The asset is unloaded right after its components are added to the bones.
                Resources.UnloadAsset(ragdollAsset);
            }
        }
    }

    protected virtual void setupExpressions()
    {
        // Does nothing until UMA has created an animator.
        if (umaData.animator != null)
        {
            UMAExpressionPlayer umaeplayer = this.umaData.animator.gameObject.GetComponent<UMAExpressionPlayer>();
            if (umaeplayer != null)
            {
                umaeplayer.Reset();
            }
            // Any existing player is reset and then destroyed immediately; Unity's == then reports
            // it as null, so a new player takes its place.
            UnityEngine.Object.DestroyImmediate(umaeplayer);
            if (umaeplayer == null)
            {
                umaeplayer = this.umaData.animator.gameObject.AddComponent<UMAExpressionPlayer>();
            }
            umaeplayer.overrideMecanimNeck = false;
            umaeplayer.overrideMecanimHead = false;
            umaeplayer.overrideMecanimJaw = false;
            // Only eye movement overrides Mecanim; the blink and saccade settings come from the
            // archetype.
            umaeplayer.overrideMecanimEyes = true;
            umaeplayer.enableBlinking = archetype.ExpressionData.BlinkingEnabled;
            umaeplayer.minBlinkDelay = archetype.ExpressionData.BlinkMinDelay;
            umaeplayer.maxBlinkDelay = archetype.ExpressionData.BlinkMaxDelay;
            umaeplayer.enableSaccades = archetype.ExpressionData.SaccadesEnabled;
            float[] values = umaeplayer.Values;
            for (int i = 0; i < ExpressionPlayer.PoseNames.Length; i++)
            {
                string poseName = ExpressionPlayer.PoseNames[i];
                if (archetype.ExpressionData.ExpressionValues.ContainsKey(poseName))
                {
                    // Archetype values are applied only to poses listed in its ExpressionValues
                    // whose value is still 0, so a nonzero value is kept.
                    if (values[i] == 0f)
                    {
                        values[i] = archetype.ExpressionData.ExpressionValues[poseName];
                    }
                }
            }
            umaeplayer.Values = values;
            // The animator is rebound once the pose values are written back.
            this.umaData.animator.Rebind();

            if (umaeplayer != null)
            {
                // The expression set follows the archetype's sex; a null set on the generator
                // leaves the player's current set.
                if (archetype.IsMale)
                {
                    if (UMAGenerator.Instance.MaleExpressionSet != null)
                    {
                        umaeplayer.expressionSet = UMAGenerator.Instance.MaleExpressionSet;
                    }
                }
                else
                {
                    if (UMAGenerator.Instance.FemaleExpressionSet != null)
                    {
                        umaeplayer.expressionSet = UMAGenerator.Instance.FemaleExpressionSet;
                    }
                }
            }
        }
    }
}
