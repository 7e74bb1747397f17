/*
 * Drives the character panel: it shows the player's level, name and defense values in labels and
 * renders a separate copy of the player's UMA avatar into a preview texture. Init binds the child
 * views and subscribes to equipment refresh and shutdown events, which only set flags that Update
 * reads each frame: isDirty rewrites the labels and isPreviewDirty calls MakePreview. MakePreview
 * registers this window with the player's EModelUMA and dirties its UMA data, so the rebuild
 * reaches umaData_OnCharacterUpdated. That method builds a new avatar from the player's recipe and
 * hands it to the render texture system, which OnOpen creates and OnClose cleans up.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using UMA;

public class XUiC_CharacterFrameWindow : XUiController
{
	/// <summary>
	/// Owns the preview scene and its render texture; a null ParentGO means the scene has not been
	/// created.
	/// </summary>
	private RenderTextureSystem renderTextureSystem = new RenderTextureSystem();

	private XUiV_Label levelLabel;

	private XUiV_Label nameLabel;

	private XUiV_Label concussiveLabel;

	private XUiV_Label punctureLabel;

	private XUiV_Label radiationLabel;

	private XUiV_Label waterproofLabel;

	private XUiV_Label insulationLabel;

	private XUiV_Label fireproofLabel;

	private XUiV_Label weightLabel;

	private XUiV_Label electricalLabel;

	private XUiController characterPreview;

	private XUiV_Texture previewTexture;

	private EntityPlayer player;

	private GameObject previewObject;

	private UMAPlayerPreviewBuilder previewBuilder;

	private Camera previewCamera;

	public SlotLibrary slotLibrary;

	public OverlayLibrary overlayLibrary;

	public RaceLibrary raceLibrary;

	public UMAGeneratorBase generator;

	public UMA.UMAData umaData;

	public RuntimeAnimatorController animationController;

	public float atlasResolutionScale;

	/// <summary>
	/// Set by Init, OnOpen and every equipment refresh, and cleared in Update once the level, name
	/// and defense labels have been rewritten.
	/// </summary>
	private bool isDirty;

	/// <summary>
	/// Set only in OnOpen and cleared by MakePreview once the player's model is an EModelUMA, so
	/// the preview is requested once per opening.
	/// </summary>
	private bool isPreviewDirty;

	private string levelFormat;

	private Transform previewTransform;

	private UMA.UMAData playerUmaData;

	private GameObject previewCharacter;

	private Animator previewAnimator;

	public XUiC_CharacterFrameWindow()
	{
	}

	public override void Init()
	{
		base.Init();
		this.characterPreview = this.GetChildById("characterPreview");
		this.characterPreview.OnPress += new XUiEvent_OnPressEventHandler(this.CharacterPreview_OnPress);
		this.characterPreview.OnHover += new XUiEvent_OnHoverEventHandler(this.CharacterPreview_OnHover);
		this.levelLabel = (XUiV_Label)this.GetChildById("itemLevel").ViewComponent;
		this.nameLabel = (XUiV_Label)this.GetChildById("itemName").ViewComponent;
		this.previewTexture = (XUiV_Texture)this.GetChildById("characterPreviewTexture").ViewComponent;
		this.concussiveLabel = (XUiV_Label)this.GetChildById("text-concussive").ViewComponent;
		this.punctureLabel = (XUiV_Label)this.GetChildById("text-puncture").ViewComponent;
		this.radiationLabel = (XUiV_Label)this.GetChildById("text-radiant").ViewComponent;
		this.waterproofLabel = (XUiV_Label)this.GetChildById("text-moldy").ViewComponent;
		this.insulationLabel = (XUiV_Label)this.GetChildById("text-insulation").ViewComponent;
		this.fireproofLabel = (XUiV_Label)this.GetChildById("text-fireproof").ViewComponent;
		this.electricalLabel = (XUiV_Label)this.GetChildById("text-electrical").ViewComponent;
		this.isDirty = true;
		// The same lookups are repeated in OnOpen while generator is still null.
		this.generator = UnityEngine.Object.FindObjectOfType<UMAGenerator>();
		this.slotLibrary = UnityEngine.Object.FindObjectOfType<SlotLibrary>();
		this.overlayLibrary = UnityEngine.Object.FindObjectOfType<OverlayLibrary>();
		this.raceLibrary = UnityEngine.Object.FindObjectOfType<RaceLibrary>();
		XUiM_PlayerEquipment.HandleRefreshEquipment += this.PlayerEquipment_HandleRefreshEquipment;
		this.levelFormat = Localization.Get("playerLevelFormatShort", string.Empty);
		// Both shutdown paths call HandleShutdown, which unsubscribes from both of them and from
		// the static equipment event.
		this.xui.playerUI.OnUIShutdown += this.HandleShutdown;
		this.xui.OnShutdown += this.HandleShutdown;
	}

	private void HandleShutdown()
	{
		this.xui.playerUI.OnUIShutdown -= this.HandleShutdown;
		this.xui.OnShutdown -= this.HandleShutdown;
		XUiM_PlayerEquipment.HandleRefreshEquipment -= this.PlayerEquipment_HandleRefreshEquipment;
		if (this.player != null && this.player.emodel != null && this.player.emodel is EModelUMA)
		{
			((EModelUMA)this.player.emodel).RemoveOnCharacterUpdatedListener(this);
		}
	}

	private void CharacterPreview_OnHover(XUiController sender, OnHoverEventArgs e)
	{
		// Scaled by frame time, so each second of hovering adds 10 to the rotation; at a 0.02 s
		// frame one call adds 0.2.
		this.renderTextureSystem.RotateTarget(Time.deltaTime * 10f);
	}

	private void CharacterPreview_OnPress(XUiController sender, EventArgs e)
	{
		// A press equips whatever is being dragged; with nothing dragged the press does nothing.
		if (this.xui.dragAndDrop.CurrentStack != ItemStack.Empty)
		{
			ItemStack itemStack = this.xui.PlayerEquipment.EquipItem(this.xui.dragAndDrop.CurrentStack);
			// The stack EquipItem returns becomes the dragged stack; it is written back only when it
			// differs.
			if (this.xui.dragAndDrop.CurrentStack != itemStack)
			{
				this.xui.dragAndDrop.CurrentStack = itemStack;
			}
			return;
		}
	}

	private void PlayerEquipment_HandleRefreshEquipment(XUiM_PlayerEquipment playerEquipment)
	{
		this.isDirty = true;
	}

	public override void Update(float _dt)
	{
		if (GameManager.Instance == null || GameManager.Instance.World == null)
		{
			return;
		}
		if (this.player == null)
		{
			this.player = this.xui.playerUI.entityPlayer;
		}
		// Reapplied every frame, so objects attached to the target later, such as the preview
		// character, are also put on layer 11.
		Utils.SetLayerRecursively(this.renderTextureSystem.TargetGO, 11);
		if (this.isDirty)
		{
			EntityPlayer entityPlayer = this.xui.playerUI.entityPlayer;
			// Returning here leaves isDirty set, so the labels are retried next frame; the preview
			// and texture steps below are skipped for this frame too.
			if (entityPlayer == null)
			{
				return;
			}
			// The player's level is passed to the localized format as argument 0.
			this.levelLabel.Text = string.Format(this.levelFormat, entityPlayer.GetLevel());
			this.nameLabel.Text = entityPlayer.EntityName.ToUpper();
			this.isDirty = false;
			// Passing null selects the player-total branch of ShowDefenseValues.
			this.ShowDefenseValues(null);
		}
		if (this.isPreviewDirty)
		{
			// This lookup is replaced by the UMAData that umaData_OnCharacterUpdated receives
			// later.
			this.playerUmaData = this.player.transform.GetComponentInChildren<UMA.UMAData>();
			this.MakePreview();
		}
		// Assigned every frame, so the view picks up the render texture again after Cleanup and
		// Create run on a close and reopen.
		this.previewTexture.Texture = this.renderTextureSystem.RenderTex;
		if (this.previewCharacter != null)
		{
			// Rotation is pinned to 180° about Y on every frame.
			this.previewCharacter.transform.localEulerAngles = new UnityEngine.Vector3(0f, 180f, 0f);
		}
		base.Update(_dt);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		this.isDirty = true;
		this.isPreviewDirty = true;
		if (this.generator == null)
		{
			this.generator = UnityEngine.Object.FindObjectOfType<UMAGenerator>();
			this.slotLibrary = UnityEngine.Object.FindObjectOfType<SlotLibrary>();
			this.overlayLibrary = UnityEngine.Object.FindObjectOfType<OverlayLibrary>();
			this.raceLibrary = UnityEngine.Object.FindObjectOfType<RaceLibrary>();
		}
		// Create runs only when no preview scene exists, so reopening does not build a second one.
		if (this.renderTextureSystem.ParentGO == null)
		{
			this.renderTextureSystem.Create("Preview", new UnityEngine.GameObject(), new UnityEngine.Vector3(0f, -0.5f, 3f), new UnityEngine.Vector3(0f, -0.2f, 7.5f), this.previewTexture.Size, false, 1f);
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		this.renderTextureSystem.Cleanup();
		if (this.player != null && this.player.emodel != null && this.player.emodel is EModelUMA)
		{
			((EModelUMA)this.player.emodel).RemoveOnCharacterUpdatedListener(this);
		}
	}

	public void MakePreview()
	{
		if (this.player == null)
		{
			return;
		}
		if (this.player.emodel == null)
		{
			return;
		}
		// This is an exact type comparison, so a model of any other type leaves isPreviewDirty set
		// and Update calls this method again every frame.
		if (this.player.emodel.GetType().Equals(typeof(EModelUMA)))
		{
			if (this.previewTransform != null)
			{
				this.isPreviewDirty = false;
			}
			else
			{
				((EModelUMA)this.player.emodel).AddOnCharacterUpdatedListener(this);
				((EModelUMA)this.player.emodel).umaDynamicAvatar.umaData.Dirty(true, true, true);
				this.isPreviewDirty = false;
			}
		}
	}

	/// <summary>
	/// Stores the updated UMAData for CreatePreviewCharacter, builds the preview only while the
	/// render scene exists, then unsubscribes so later player updates do not rebuild it.
	/// </summary>
	public void umaData_OnCharacterUpdated(UMA.UMAData obj)
	{
		this.playerUmaData = obj;
		if (this.renderTextureSystem.ParentGO != null)
		{
			this.CreatePreviewCharacter(obj);
			this.previewCharacter.transform.localEulerAngles = new UnityEngine.Vector3(0f, 180f, 0f);
			this.previewCharacter.transform.localPosition = UnityEngine.Vector3.zero;
			// The preview character becomes the render system's target at this offset.
			this.renderTextureSystem.SetTargetNoCopy(this.previewCharacter, new UnityEngine.Vector3(0.05f, -2.63f, 10f), true, 1f);
		}
		obj.OnCharacterUpdated -= this.umaData_OnCharacterUpdated;
	}

	private void CreatePreviewCharacter(UMA.UMAData sourceData)
	{
		// Each call creates a new GameObject and replaces the reference to any previous preview
		// character.
		this.previewCharacter = new GameObject();
		UMADynamicAvatar avatar = this.previewCharacter.AddComponent<UMADynamicAvatar>();
		avatar.Initialize();
		avatar.umaGenerator = this.generator;
		avatar.umaData.umaGenerator = this.generator;
		// The recipe is taken from the source through Mirror and its matching overlays are merged;
		// the archetype fields come from playerUmaData, which the caller has just set to this same
		// source.
		avatar.umaData.umaRecipe = sourceData.umaRecipe.Mirror();
		avatar.umaData.umaRecipe.MergeMatchingOverlays();
		avatar.umaData.ArchetypeIsPlayer = this.playerUmaData.ArchetypeIsPlayer;
		avatar.umaData.ArchetypeName = this.playerUmaData.ArchetypeName;
		// The controller is read from this cast, so the generator must be a UMAGeneratorBuiltin at
		// this point.
		UMA.UMAGeneratorBuiltin builtinGenerator = this.generator as UMA.UMAGeneratorBuiltin;
		avatar.animationController = builtinGenerator.characterPreviewController;
		avatar.umaData.OnCharacterCreated += this.PreviewCharacter_OnCharacterCreated;
		// Starts the avatar build, which raises OnCharacterCreated once the mesh exists.
		avatar.UpdateNewRace(true);
	}

	private void PreviewCharacter_OnCharacterCreated(UMA.UMAData createdData)
	{
		this.previewAnimator = this.previewCharacter.GetComponentInChildren<Animator>();
		SkinnedMeshRenderer skinnedMeshRenderer = this.previewCharacter.GetComponentInChildren<SkinnedMeshRenderer>();
		if (skinnedMeshRenderer != null)
		{
			// Only the third material slot is changed, and only when it exists; Unity's materials
			// getter returns per-renderer instances, so the shared materials are set separately.
			if (skinnedMeshRenderer.materials != null && skinnedMeshRenderer.materials.Length > 2 && skinnedMeshRenderer.materials[2] != null)
			{
				skinnedMeshRenderer.materials[2].shader = Shader.Find("UMA/UMA_DCS_Optimized");
			}
			if (skinnedMeshRenderer.sharedMaterials != null && skinnedMeshRenderer.sharedMaterials.Length > 2 && skinnedMeshRenderer.sharedMaterials[2] != null)
			{
				skinnedMeshRenderer.sharedMaterials[2].shader = Shader.Find("UMA/UMA_DCS_Optimized");
			}
		}
		// The handler unsubscribes after its first call.
		createdData.OnCharacterCreated -= this.PreviewCharacter_OnCharacterCreated;
	}

	/// <summary>
	/// A non-empty equipment stack shows the values of that one item. A null or empty stack shows
	/// the player's totals instead.
	/// </summary>
	internal void ShowDefenseValues(XUiC_EquipmentStack equipmentStack)
	{
		if (equipmentStack != null && !equipmentStack.ItemStack.IsEmpty())
		{
			ItemValue itemValue = equipmentStack.ItemValue;
			if (this.concussiveLabel != null)
			{
				this.concussiveLabel.Text = XUiM_PlayerDefense.GetConcussive(itemValue, this.xui);
			}
			if (this.punctureLabel != null)
			{
				this.punctureLabel.Text = XUiM_PlayerDefense.GetPuncture(itemValue, this.xui);
			}
			if (this.radiationLabel != null)
			{
				this.radiationLabel.Text = XUiM_PlayerDefense.GetRadiation(itemValue, this.xui);
			}
			if (this.waterproofLabel != null)
			{
				this.waterproofLabel.Text = XUiM_PlayerDefense.GetWaterproof(itemValue);
			}
			if (this.insulationLabel != null)
			{
				this.insulationLabel.Text = XUiM_PlayerDefense.GetInsulation(itemValue);
			}
			if (this.fireproofLabel != null)
			{
				this.fireproofLabel.Text = XUiM_PlayerDefense.GetFireproof(itemValue, this.xui);
			}
			if (this.electricalLabel != null)
			{
				this.electricalLabel.Text = XUiM_PlayerDefense.GetElectrical(itemValue, this.xui);
			}
			if (this.weightLabel != null)
			{
				this.weightLabel.Text = XUiM_PlayerDefense.GetWeight(itemValue);
			}
		}
		else
		{
			// ShowDefenseValues can run before Update has picked up the player.
			if (this.player == null)
			{
				this.player = this.xui.playerUI.entityPlayer;
			}
			if (this.concussiveLabel != null)
			{
				this.concussiveLabel.Text = XUiM_PlayerDefense.GetConcussive(this.player);
			}
			if (this.punctureLabel != null)
			{
				this.punctureLabel.Text = XUiM_PlayerDefense.GetPuncture(this.player);
			}
			if (this.radiationLabel != null)
			{
				this.radiationLabel.Text = XUiM_PlayerDefense.GetRadiation(this.player);
			}
			if (this.waterproofLabel != null)
			{
				this.waterproofLabel.Text = XUiM_PlayerDefense.GetWaterproof(this.player);
			}
			if (this.insulationLabel != null)
			{
				this.insulationLabel.Text = XUiM_PlayerDefense.GetInsulation(this.player);
			}
			if (this.fireproofLabel != null)
			{
				this.fireproofLabel.Text = XUiM_PlayerDefense.GetFireproof(this.player);
			}
			if (this.electricalLabel != null)
			{
				this.electricalLabel.Text = XUiM_PlayerDefense.GetElectrical(this.player);
			}
			if (this.weightLabel != null)
			{
				this.weightLabel.Text = XUiM_PlayerDefense.GetWeight(this.player);
			}
		}
	}
}
