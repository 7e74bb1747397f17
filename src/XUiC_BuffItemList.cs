/*
 * Fills a fixed set of XUiC_BuffItemEntry children with cure stacks followed by cause stacks.
 * SetItems stores both lists and marks the list dirty, and the next Update assigns them to the
 * entries in order.
 */
using System;
using System.Collections.Generic;

public class XUiC_BuffItemList : XUiController
{
    private List<XUiC_BuffItemEntry> itemControllers = new List<XUiC_BuffItemEntry>();
    private List<ItemStack> curesStackList = new List<ItemStack>();
    private List<ItemStack> causesStackList = new List<ItemStack>();

    public override void Init()
    {
        base.Init();
        // The number of child entries found here caps how many cures and causes can be shown;
        // extra stacks are not displayed.
        XUiController[] childrenByType = this.GetChildrenByType<XUiC_BuffItemEntry>(null);
        for (int i = 0; i < childrenByType.Length; i++)
        {
            this.itemControllers.Add((XUiC_BuffItemEntry)childrenByType[i]);
        }
    }

    public void SetItems(List<ItemStack> curesList, List<ItemStack> causesList)
    {
        this.curesStackList = curesList;
        this.causesStackList = causesList;
        this.IsDirty = true;
    }

    public override void Update(float _dt)
    {
        if (this.IsDirty)
        {
            // Entries take cures first, then causes, then empty clones. Example: 4 entries with 1
            // cure and 2 causes gives cure, cause 0, cause 1, empty.
            for (int i = 0; i < this.itemControllers.Count; i++)
            {
                if (i < this.curesStackList.Count)
                {
                    this.itemControllers[i].ItemStack = this.curesStackList[i];
                    this.itemControllers[i].IsCure = true;
                }
                else if (i - this.curesStackList.Count < this.causesStackList.Count)
                {
                    this.itemControllers[i].ItemStack = this.causesStackList[i - this.curesStackList.Count];
                    this.itemControllers[i].IsCure = false;
                }
                else 
                    this.itemControllers[i].ItemStack = ItemStack.Empty.Clone();
            }
            // Assignment runs once per SetItems call, since clearing the flag stops the loop on
            // later frames.
            this.IsDirty = false;
        }
        base.Update(_dt);
    }
}
