/*
 * Forwards a click to TakeAll on the loot-container component of the assigned transform; if the
 * transform or that component is missing, the click does nothing.
 */
using UnityEngine;

public class NGuiButtonTakeAllLoot : MonoBehaviour
{
    public Transform InvGridLootContainer;

    // On Click Function
    protected void OnClick()
    {
        if (InvGridLootContainer != null)
        {
            if (InvGridLootContainer.GetComponent<NGuiInvGridLootContainer>() != null)
            {
                InvGridLootContainer.GetComponent<NGuiInvGridLootContainer>().TakeAll();
            }
        }
    }
}
