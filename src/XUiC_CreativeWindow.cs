/*
 * Lists the game's blocks and items as stacks in a paged grid, filtered by category (all, items or
 * blocks), by search text and by each entry's CreativeMode. Init finds the child controls, the
 * stack grid and the search input and wires their events; it must run before any handler, since
 * each handler uses those references. Every change of filter goes through FilterByType: it
 * rebuilds AllItemList with one of the three Get methods, resets the page to 0, name-filters into
 * DisplayItemList and hands that array to the stack grid. Buttons, the scroll wheel and the
 * gamepad all page through PageForward and PageBackward, which keep this window's page and the
 * grid's page in step.
 */
using System;
using System.Collections.Generic;
using GUI_2;

public class XUiC_CreativeWindow : XUiController
{
    private const int stackSpacingX = 3;

    private XUiV_Label windowLabelCounter;
    private XUiV_Label currentPageText;
    private XUiV_Label totalResultsLabel;
    private XUiC_CreativeStackGrid stackGrid;

    /// <summary>
    /// Zero-based page index, shown one-based in currentPageText.
    /// </summary>
    private int page;
    /// <summary>
    /// Slots per grid page, copied from stackGrid.Length on each FilterByType and used as the bound
    /// in PageForward.
    /// </summary>
    private int pageLength;

    /// <summary>
    /// Toggled by the btnView button; passed to the Get methods as _bShowUserHidden.
    /// </summary>
    private bool bShowHidden;
    /// <summary>
    /// Toggled by the clearFilters button and copied onto every XUiC_CreativeStack in the grid.
    /// </summary>
    private bool bSimpleClick;

    public enum SearchTypes
    {
        All,
        Items,
        Blocks
    }

    private XUiC_TextInput searchInput;
    private XUiController comp_btn_All;
    private XUiController comp_btn_Items;
    private XUiController comp_btn_Blocks;

    private XUiController viewChange;
    private XUiController clearFilters;
    private XUiController viewChangeSprite;

    private XUiC_CreativeWindow.SearchTypes searchType;
    /// <summary>
    /// Category result before the name filter; rebuilt from scratch on every FilterByType.
    /// </summary>
    private List<ItemStack> AllItemList = new List<ItemStack>();
    /// <summary>
    /// Entries that passed the name filter; this is what the grid shows and what PageForward
    /// counts.
    /// </summary>
    private List<ItemStack> DisplayItemList = new List<ItemStack>();

    private string AllTooltip;
    private string UnlockTooltip;
    private string AllItemsBlockCountLabelText;
    private string BlockCountLabelText;
    private string ItemCountLabelText;
    private string MatchingSearch;

    /// <summary>
    /// Set on each OnOpen, and compared with each entry's CreativeMode in the three Get methods.
    /// </summary>
    private string SelectedCreativeMode = string.Empty;

    // Holds the creative menu's category buttons in order [all, items, blocks].
    // Used by the PageUp/PageDown callbacks [in 'Update()'] to switch between all/items/blocks.
    private XUiController[] CategoryButtons;
    private int currentCategoryIndex;  // The current index in CategoryButtons.

    // Used for the gamepad's 'PageUp' and 'PageDown' buttons to change categories.
    private void ChangeCategory(int steps)
    {
        // RepeatIndex wraps the sum into 0..2, so PageDown from All (0) lands on Blocks (2). This
        // method does not set currentCategoryIndex; the category press handlers set it.
        int nextCategoryToSelect = NGUIMath.RepeatIndex(currentCategoryIndex + steps, 3);
        CategoryButtons[nextCategoryToSelect].Pressed(-1);
    }

    public SearchTypes SearchType
    {
        get
        {
            return searchType;
        }
        set
        {
            // Only the highlights and the view sprite change here; callers run FilterByType
            // themselves to rebuild the list.
            searchType = value;
            // The view sprite copies the chosen button's default sprite, and exactly one of the
            // three buttons stays selected.
            switch (searchType)
            {
                case SearchTypes.All:
                    ((XUiV_Sprite)this.viewChangeSprite.ViewComponent).SpriteName = ((XUiV_Button)this.comp_btn_All.ViewComponent).DefaultSpriteName;
                    ((XUiV_Button)this.comp_btn_All.ViewComponent).Selected = true;
                    ((XUiV_Button)this.comp_btn_Items.ViewComponent).Selected = false;
                    ((XUiV_Button)this.comp_btn_Blocks.ViewComponent).Selected = false;
                    break;
                case SearchTypes.Blocks:
                    ((XUiV_Sprite)this.viewChangeSprite.ViewComponent).SpriteName = ((XUiV_Button)this.comp_btn_Blocks.ViewComponent).DefaultSpriteName;
                    ((XUiV_Button)this.comp_btn_All.ViewComponent).Selected = false;
                    ((XUiV_Button)this.comp_btn_Items.ViewComponent).Selected = false;
                    ((XUiV_Button)this.comp_btn_Blocks.ViewComponent).Selected = true;
                    break;
                case SearchTypes.Items:
                    ((XUiV_Sprite)this.viewChangeSprite.ViewComponent).SpriteName = ((XUiV_Button)this.comp_btn_Items.ViewComponent).DefaultSpriteName;
                    ((XUiV_Button)this.comp_btn_All.ViewComponent).Selected = false;
                    ((XUiV_Button)this.comp_btn_Items.ViewComponent).Selected = true;
                    ((XUiV_Button)this.comp_btn_Blocks.ViewComponent).Selected = false;
                    break;
            }
        }
    }

    public int Page
    {
        get
        {
            return this.page;
        }
        set
        {
            this.page = value;
            // Page 0 shows as "1".
            this.currentPageText.Text = (this.page + 1).ToString();
            if (this.PageNumberChanged != null)
                this.PageNumberChanged(this.page);
        }
    }

    public event XUiEvent_PageNumberChangedEventHandler PageNumberChanged;

    public override void Init()
    {
        base.Init();
        // This is the sprite control with id "viewChange", distinct from the viewChange field,
        // which holds the "btnView" button.
        viewChangeSprite = GetChildById("viewChange");
        windowLabelCounter = (XUiV_Label)GetChildById("windowLabelCounter").ViewComponent;
        totalResultsLabel = (XUiV_Label)GetChildById("totalResultsLabel").ViewComponent;
        XUiController childById1 = GetChildById("btnBack");
        childById1.OnPress += new XUiEvent_OnPressEventHandler(this.btnBack_OnPress);
        XUiController childById2 = GetChildById("btnForward");
        childById2.OnPress += new XUiEvent_OnPressEventHandler(this.btnForward_OnPress);
        // Stored once so that Update hands the same delegate instances to XUi.HandlePaging on
        // every frame.
        pageBackDelegate = PageBackward;
        pageForwardDelegate = PageForward;
        currentPageText = (XUiV_Label)GetChildById("currentPageText").ViewComponent;
        // Scrolling over any direct child or over the window itself turns the page.
        foreach (XUiController xuicontroller in this.children)
        {
            xuicontroller.OnScroll += new XUiEvent_OnScrollEventHandler(this.XUiController_OnScroll);
        }
        OnScroll += new XUiEvent_OnScrollEventHandler(this.XUiController_OnScroll);

        // The "All" category button is the child with id "clearSearch".
        comp_btn_All = GetChildById("clearSearch");
        comp_btn_All.OnPress += this.OnAllTypeButtonPressed;

        comp_btn_Items = GetChildById("btnItems");
        comp_btn_Items.OnPress += this.OnItemTypeButtonPressed;

        comp_btn_Blocks = GetChildById("btnBlocks");
        comp_btn_Blocks.OnPress += this.OnBlockTypeButtonPressed;

        // Create the array of category buttons for PageUp/PageDown callbacks.
        CategoryButtons = new XUiController[3];
        // The slot order must match the indexes that the category handlers store in
        // currentCategoryIndex: 0 All, 1 Items, 2 Blocks.
        CategoryButtons[0] = comp_btn_All;
        CategoryButtons[1] = comp_btn_Items;
        CategoryButtons[2] = comp_btn_Blocks;

        clearFilters = GetChildById("clearFilters");
        clearFilters.OnPress += new XUiEvent_OnPressEventHandler(this.OnSimpleClickTogglePressed);
        clearFilters.OnHover += ClearFilters_OnHover;

        viewChange = GetChildById("btnView");
        viewChange.OnPress += new XUiEvent_OnPressEventHandler(this.OnViewChangePressed);
        viewChange.OnHover += ViewChange_OnHover;

        // The grid is a sibling under the same parent; only the stacks present at this point get
        // the scroll handler.
        this.stackGrid = this.Parent.GetChildByType<XUiC_CreativeStackGrid>();

        foreach (XUiC_CreativeStack xuiccStack in this.stackGrid.GetChildrenByType<XUiC_CreativeStack>())
        {
            xuiccStack.OnScroll += new XUiEvent_OnScrollEventHandler(this.XUiController_OnScroll);
        }
        // The search box is looked up across the whole window group, not just this controller's
        // children.
        this.searchInput = (XUiC_TextInput)this.windowGroup.Controller.GetChildById("searchInput");
        if (searchInput != null)
        {
            this.searchInput.OnChangeHandler += this.SearchInput_OnChangeHandler;
            this.searchInput.Text = string.Empty;
        }
        // Sets the highlights only; the list is first built in OnOpen.
        this.SearchType = SearchTypes.All;

        AllTooltip = Localization.Get("xuiSearchCreative_AllTooltip", "");
        UnlockTooltip = Localization.Get("xuiSearchCreative_UnlockTooltip", "");
        AllItemsBlockCountLabelText = Localization.Get("xuiCreativeMenuWindowAll", "");
        BlockCountLabelText = Localization.Get("xuiCreativeMenuWindowBlocks", "");
        ItemCountLabelText = Localization.Get("xuiCreativeMenuWindowItems", "");
        MatchingSearch = Localization.Get("xuiCreativeMenuWindowMatch", "");
    }

    private void ViewChange_OnHover(XUiController _sender, OnHoverEventArgs _e)
    {
        this.xui.currentToolTip.ToolTip = _e.IsOver ? AllTooltip : string.Empty;
    }

    private void ClearFilters_OnHover(XUiController _sender, OnHoverEventArgs _e)
    {
        this.xui.currentToolTip.ToolTip = _e.IsOver ? UnlockTooltip : string.Empty;
    }

    /// <summary>
    /// Any edit to the search text sends the view back to the All category on page 0.
    /// </summary>
    private void SearchInput_OnChangeHandler(XUiController _sender, string _text)
    {
        this.Page = 0;
        this.stackGrid.Page = 0;
        this.SearchType = SearchTypes.All;
        currentCategoryIndex = 0;
        FilterByType(this.searchInput.Text);
        this.stackGrid.SetSlots(DisplayItemList.ToArray());
    }

    /// <summary>
    /// Each category handler sets the highlight, rebuilds the list with the current search text and
    /// records the index used for gamepad cycling.
    /// </summary>
    private void OnAllTypeButtonPressed(XUiController _sender, EventArgs _e)
    {
        this.SearchType = SearchTypes.All;
        FilterByType(this.searchInput.Text);
        currentCategoryIndex = 0;
        this.IsDirty = true;
    }

    private void OnItemTypeButtonPressed(XUiController _sender, EventArgs _e)
    {
        this.SearchType = SearchTypes.Items;
        FilterByType(this.searchInput.Text);
        currentCategoryIndex = 1;
        this.IsDirty = true;
    }

    private void OnBlockTypeButtonPressed(XUiController _sender, EventArgs _e)
    {
        this.SearchType = SearchTypes.Blocks;
        FilterByType(this.searchInput.Text);
        currentCategoryIndex = 2;
        this.IsDirty = true;
    }

    /// <summary>
    /// The highlight is taken from the old flag before it flips, so it ends up equal to the new
    /// bShowHidden. When bShowHidden is set, entries whose CreativeMode differs from
    /// SelectedCreativeMode are listed too.
    /// </summary>
    private void OnViewChangePressed(XUiController _sender, EventArgs _e)
    {
        ((XUiV_Button)this.viewChange.ViewComponent).Selected = !this.bShowHidden;
        this.bShowHidden = !this.bShowHidden;
        FilterByType(this.searchInput.Text);
    }

    /// <summary>
    /// The highlight takes the old flag before it flips, so it ends up equal to the new
    /// bSimpleClick.
    /// </summary>
    private void OnSimpleClickTogglePressed(XUiController _sender, EventArgs _e)
    {
        ((XUiV_Button)this.clearFilters.ViewComponent).Selected = !this.bSimpleClick;
        this.bSimpleClick = !this.bSimpleClick;
        foreach (XUiC_CreativeStack xuiccStack in this.stackGrid.GetChildrenByType<XUiC_CreativeStack>())
        {
            xuiccStack.SimpleClick = this.bSimpleClick;
        }
    }

    private void XUiController_OnScroll(XUiController _sender, OnScrollEventArgs _e)
    {
        // A positive delta goes back a page; a zero or negative delta goes forward.
        if (_e.Delta > 0f)
            PageBackward();
        else
            PageForward();
    }

    private Action pageBackDelegate;

    private Action pageForwardDelegate;

    private void PageBackward()
    {
        // Already on the first page.
        if (this.page <= 0)
            return;
        // The Page setter updates the label and raises PageNumberChanged; the grid is then moved
        // to the same page.
        this.Page = this.page - 1;
        this.stackGrid.Page = this.page;
    }

    private void btnBack_OnPress(XUiController _sender, EventArgs _e)
    {
        PageBackward();
    }

    private void PageForward()
    {
        // Moves on only if the next page would hold entries: with 45 entries and pageLength 20,
        // page 1 goes to page 2 (40 < 45), while page 2 stops (60 >= 45).
        if ((this.page + 1) * this.pageLength >= this.DisplayItemList.Count)
            return;
        this.Page = this.page + 1;
        this.stackGrid.Page = this.page;
    }

    private void btnForward_OnPress(XUiController _sender, EventArgs _e)
    {
        PageForward();
    }

    /// <summary>
    /// A null _searchText counts as empty. The order
    /// matters: rebuild AllItemList from the category, read the page size, reset both pages, then
    /// name-filter and fill the slots.
    /// </summary>
    private void FilterByType(string _searchText)
    {
        _searchText = _searchText ?? string.Empty;
        AllItemList.Clear();
        // Each Get method also sets windowLabelCounter to that category's label.
        switch (searchType)
        {
            case SearchTypes.All:
                AllItemList.AddRange(GetAllItemsAndBlocks(bShowHidden));
                break;
            case SearchTypes.Blocks:
                AllItemList.AddRange(GetAllBlocks(bShowHidden));
                break;
            case SearchTypes.Items:
                AllItemList.AddRange(GetAllItems(bShowHidden));
                break;
        }

        pageLength = stackGrid.Length;
        this.Page = 0;
        this.stackGrid.Page = 0;
        FilterByName(_searchText);
        this.stackGrid.SetSlots(DisplayItemList.ToArray());
    }

    /// <summary>Filter the currently selected <see cref="SearchType"/> by name</summary>
    /// <param name="_name">The name to search for</param>
    public void FilterByName(string _name)
    {
        // With an empty name every entry is kept; otherwise an entry matches on a case-insensitive
        // substring of its internal Name or localized name, or on an exact trimmed id number.
        DisplayItemList.Clear();
        for (int index = 0; index < AllItemList.Count; ++index)
        {
            if (_name != string.Empty)
            {
                ItemClass itemClass = ItemClass.GetForId(AllItemList[index].itemValue.type);
                string localized = itemClass.localizedName;
                // A block takes its display name from its Block.list entry; when that name is
                // null, the Localization lookup of Name is used instead.
                if (itemClass.IsBlock())
                    localized = Block.list[AllItemList[index].itemValue.type].GetLocalizedBlockName();
                if (localized == null)
                    localized = Localization.Get(itemClass.Name, string.Empty);
                // For the id match, a block's raw type is compared, while an item's type is first
                // reduced by Block.ItemsStartHere; so "12" matches block type 12 and also the item
                // at type ItemsStartHere + 12.
                if (_name == string.Empty || itemClass.Name.ToLower().Contains(_name.ToLower()) ||
                   (localized.ToLower().Contains(_name.ToLower()) || itemClass.IsBlock() && AllItemList[index].itemValue.type.ToString() == _name.Trim() ||
                   !itemClass.IsBlock() && (AllItemList[index].itemValue.type - Block.ItemsStartHere).ToString() == _name.Trim()))
                    DisplayItemList.Add(AllItemList[index]);
            }
            else
                DisplayItemList.Add(AllItemList[index]);
        }

        // The uppercased localized text is used as the format string, with the match count as its
        // single argument.
        totalResultsLabel.Text = string.Format(MatchingSearch.ToUpper(), DisplayItemList.Count.ToString());
    }

    /// <summary>
    /// Ids below Block.ItemsStartHere are blocks and ids from there on are items, so this loop
    /// covers both ranges. An entry is listed when it is not Dev and its CreativeMode is empty,
    /// equals SelectedCreativeMode, or hidden entries are shown. It also sets the counter label as a
    /// side effect.
    /// </summary>
    public ItemStack[] GetAllItemsAndBlocks(bool _bShowUserHidden = false)
    {
        this.windowLabelCounter.Text = this.AllItemsBlockCountLabelText.ToUpper();
        List<ItemStack> itemStackList = new List<ItemStack>();
        // One pass runs over indexes 0 to ItemsStartHere + ItemClass.list.Length - 1.
        for (int index = 0; index < Block.ItemsStartHere + ItemClass.list.Length; ++index)
        {
            // Below ItemsStartHere only the block test applies, and from ItemsStartHere on only
            // the item test; Dev entries are always excluded.
            if ((index >= Block.ItemsStartHere || Block.list[index] != null && Block.list[index].CreativeMode != EnumCreativeMode.Dev &&
               (!(Block.list[index].CreativeMode != string.Empty) || !(this.SelectedCreativeMode != Block.list[index].CreativeMode) || _bShowUserHidden)) &&
               (index < Block.ItemsStartHere || ItemClass.GetForId(index) != null && ItemClass.GetForId(index).CreativeMode != EnumCreativeMode.Dev &&
               (!(ItemClass.GetForId(index).CreativeMode != string.Empty) || !(this.SelectedCreativeMode != ItemClass.GetForId(index).CreativeMode) || _bShowUserHidden)))
            {
                ItemClass forId = ItemClass.GetForId(index);
                // A block that passes still needs an ItemClass for its id to be listed.
                if (forId != null)
                {
                    // Each stack holds a full Stacknumber count, and its metadata comes from the
                    // item class's initial metadata.
                    ItemValue itemValue = new ItemValue(index, true);
                    itemValue.Meta = ItemClass.GetForId(itemValue.type).GetInitialMetadata(itemValue);
                    itemStackList.Add(new ItemStack(itemValue, ItemClass.GetForId(index).Stacknumber.Value));
                }
            }
        }
        return itemStackList.ToArray();
    }

    public ItemStack[] GetAllItems(bool _bShowUserHidden = false)
    {
        this.windowLabelCounter.Text = this.ItemCountLabelText.ToUpper();
        List<ItemStack> itemStackList = new List<ItemStack>();
        // Only the item range is walked, from ItemsStartHere onward.
        for (int index = Block.ItemsStartHere; index < Block.ItemsStartHere + ItemClass.list.Length; ++index)
        {
            ItemClass forId = ItemClass.GetForId(index);
            if (forId != null && forId.CreativeMode != EnumCreativeMode.Dev &&
                (!(forId.CreativeMode != string.Empty) || !(this.SelectedCreativeMode != forId.CreativeMode) || _bShowUserHidden))
            {
                ItemValue itemValue = new ItemValue(index, true);
                itemValue.Meta = ItemClass.GetForId(itemValue.type).GetInitialMetadata(itemValue);
                itemStackList.Add(new ItemStack(itemValue, ItemClass.GetForId(index).Stacknumber.Value));
            }
        }
        return itemStackList.ToArray();
    }

    public ItemStack[] GetAllBlocks(bool _bShowUserHidden = false)
    {
        this.windowLabelCounter.Text = this.BlockCountLabelText.ToUpper();
        List<ItemStack> itemStackList = new List<ItemStack>();
        for (int index = 0; index < Block.ItemsStartHere; ++index)
        {
            // Visibility is decided from the Block.list entry, but the stack is built from the
            // ItemClass with the same id.
            if (Block.list[index] != null && Block.list[index].CreativeMode != EnumCreativeMode.Dev && (!(Block.list[index].CreativeMode != string.Empty) || !(this.SelectedCreativeMode != Block.list[index].CreativeMode) || _bShowUserHidden))
            {
                ItemClass forId = ItemClass.GetForId(index);
                if (forId != null)
                {

                    ItemValue itemValue = new ItemValue(index, true);
                    itemValue.Meta = ItemClass.GetForId(itemValue.type).GetInitialMetadata(itemValue);
                    itemStackList.Add(new ItemStack(itemValue, ItemClass.GetForId(index).Stacknumber.Value));
                }
            }
        }
        return itemStackList.ToArray();
    }

    /// <summary>Handler to switch input style if controller is connected/disconnected</summary>
    /// <param name="isSplitScreen">Local player in split screen?</param>
    public void HandleSplitScreen(bool isSplitScreen)
    {
        // Forwards the change to every text input under this window.
        foreach (var item in GetChildrenByType<XUiC_TextInput>())
            item.HandleSplitScreenChanged(isSplitScreen);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // Outside edit mode SelectedCreativeMode is the fixed string "UserHiddenQuality". In edit mode,
        // entries marked EditCreative count as visible without the hidden toggle.
        this.SelectedCreativeMode = !GameManager.Instance.IsEditMode() ? "UserHiddenQuality" : EnumCreativeMode.EditCreative;
        // With keyboard input the search box takes focus at once.
        if (UIUtils.GetInputStyle(xui.playerUI.playerInput) == UIUtils.InputStyle.Keyboard)
        {
            searchInput.SetSelected(true);
        }

        // Rebuilt on every open so the list follows the SelectedCreativeMode just set.
        FilterByType(searchInput.Text);
        this.IsDirty = true;
        // The list is still built first; the windows close only when both the game stat and the
        // game pref have the creative menu off.
        if (!GameStats.GetBool(EnumGameStats.IsCreativeMenuEnabled) && !GamePrefs.GetBool(EnumGamePrefs.CreativeMenuEnabled))
            xui.playerUI.windowManager.CloseAllOpenWindows();

        // set callouts for bumpers/triggers
        this.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
        this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.RightStickLeftRight, "igcoLbRbContainers", XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
        this.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuCategory);
        this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.LeftTrigger, "igcoCreativeCategory", XUiC_GamepadCalloutWindow.CalloutType.MenuCategory);
        this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.RightTrigger, "igcoCreativeCategory", XUiC_GamepadCalloutWindow.CalloutType.MenuCategory);
        this.xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuCategory, 0f);
    }

    public override void OnClose()
    {
        base.OnClose();
        // Clears any tooltip left by the hover handlers.
        xui.currentToolTip.ToolTip = string.Empty;
        this.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
        this.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuCategory);
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
        if (this.viewComponent.IsVisible)
        {
            // Runs the shared paging input with this window's forward and back delegates.
            XUi.HandlePaging(this.xui, pageForwardDelegate, pageBackDelegate);

			PlayerActionsGUI gUIActions = xui.playerUI != null && xui.playerUI.playerInput != null ? xui.playerUI.playerInput.GUIActions : null;
			if (gUIActions != null)
			{
				// PageDown steps back one category and PageUp steps forward; e.g. from Items (1),
				// PageDown selects All (0).
				if (gUIActions.PageDown.WasReleased)
				{
				    ChangeCategory(-1);
				}
				else if (gUIActions.PageUp.WasReleased)
				{
				    ChangeCategory(1);
				}
			}

        }
    }
}
