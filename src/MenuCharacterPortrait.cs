/*
 * Shows the portrait of the selected character, reloading it on each OnCharacterSelect event.
 */
using UnityEngine;

public class MenuCharacterPortrait : MenuTexture
{
    protected override void OnEnable()
    {
        base.OnEnable();
        EventDispatch.RegisterInterest("OnCharacterSelect", this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        EventDispatch.UnregisterInterest("OnCharacterSelect", this);
    }

    void Event_OnCharacterSelect()
    {
        int assetId = Belletra.Constants.MakeId((int)Belletra.DataMediator.BundleType.Portrait, MenuCharacterList.CurrentCharacterSelectionIndex);
        // Clears the previous portrait before requesting the one for the new selection.
        SetTexture(null);
        SetLoadTexture(assetId);
    }
}
