/*
 * Holds the item stack carried by the cursor, mirrors it into a child XUiC_ItemStack and moves
 * that view under the mouse each frame. When the window is not in a menu or is closed, the stack
 * goes back into the player inventory, or is dropped when it does not fit. Drop methods hand all
 * or part of the stack to the inventory's DropItem.
 */
using GUI_2;
using UnityEngine;

public class XUiC_DragAndDropWindow : XUiController
{
    private XUiC_ItemStack stackCtrl;

    private ItemStack stack = new ItemStack(new ItemValue(0, false), 0);
    private AudioClip itemPlaceSound;
    private XUiController dropLabel;

    public bool InMenu;

    /// <summary>
    /// Alias of ItemStack, so setting it also updates the child stack view.
    /// </summary>
    public ItemStack CurrentStack
    {
        get
        {
            return ItemStack;
        }
        set
        {
            ItemStack = value;
        }
    }

    internal void DropWholeStack()
    {
        xui.PlayerInventory.DropItem(CurrentStack);
        CurrentStack = ItemStack.Empty.Clone();
    }

    /// <summary>
    /// Carrying 10, DropPartialStack(3) drops 3 and keeps 7; a count of 10 or more drops the whole
    /// stack.
    /// </summary>
    internal void DropPartialStack(int count)
    {
        if (count < CurrentStack.count)
        {
            ItemStack stack = CurrentStack.Clone();
            stack.count = count;
            CurrentStack.count -= count;
            xui.PlayerInventory.DropItem(stack);
            // Reassigned so that the new count reaches stackCtrl.
            ItemStack = CurrentStack;
            return;
        }
        DropWholeStack();
    }

    public ItemStack ItemStack
    {
        get
        {
            return stack;
        }
        set
        {
            stack = value;
            // Needs stackCtrl, which Init assigns.
            stackCtrl.ItemStack = value;
        }
    }
    public override void Init()
    {
        base.Init();
        stackCtrl = GetChildByType<XUiC_ItemStack>();
        dropLabel = base.GetChildById("dropLabel");

        this.stackCtrl.IsDragAndDrop = true;
        this.stackCtrl.ItemStack = ItemStack.Empty.Clone();
        ((XUiV_Window)ViewComponent).Panel.sortingOrder = 1;
    }

    public override void Update(float _dt)
    {
        // Outside a menu, any carried stack is returned to the inventory on every frame.
        if (!InMenu)
            PlaceItemBackInInventory();

        if (stack != null && !(this.stack.IsEmpty()))
        {
            ((XUiV_Window)ViewComponent).Panel.alpha = 1f;
            Vector2 mousePosition = xui.playerUI.uiCamera.GetMousePosition();
            Vector3 worldPoint = xui.playerUI.camera.ScreenToWorldPoint(mousePosition);
            Vector3 position = base.xui.transform.position;
            // Places the view 3 world-scale units in front of the UI along z.
            worldPoint.z = position.z - 3 * base.xui.transform.lossyScale.z;
            ViewComponent.UiTransform.position = worldPoint;
        }
        else
        {
            ((XUiV_Window)ViewComponent).Panel.alpha = 0f;
        }

        base.Update(_dt);
    }

    public override void OnClose()
    {
        base.OnClose();
        PlaceItemBackInInventory();
    }

    public void PlaceItemBackInInventory()
    {
        if (!this.ItemStack.IsEmpty())
        {
            // If AddItem fails, the stack is dropped instead; either way the carried stack ends up
            // empty.
            if (xui.PlayerInventory.AddItem(stack, true))
            {
                Audio.Manager.PlayXUiSound(itemPlaceSound, 0.75f);
                ItemStack = ItemStack.Empty.Clone();
            }
            else
            {
                xui.PlayerInventory.DropItem(stack);
                ItemStack = ItemStack.Empty.Clone();
            }
        }
    }

    public override bool ParseAttribute(string name, string value, XUiController _parent)
    {
        bool flag = base.ParseAttribute(name, value, _parent);
        if (!flag)
        {
            string a;
            if ((a = name) != null)
            {
                if (!(a == "itemplace_sound"))
                {
                    return false;
                }
                // Handles only "itemplace_sound"; the clip loads through a callback, so
                // itemPlaceSound stays null until OnUISoundLoaded runs.
                xui.LoadAudioClip("#Audio/Sfx/UI/" + value, OnUISoundLoaded);
                return true;
            }
            return false;
        }
        return flag;
    }

    private void OnUISoundLoaded(AudioClip clip)
    {
        itemPlaceSound = clip;
    }
}
