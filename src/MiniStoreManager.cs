using UnityEngine;
using TabTale;
using TabTale.Zenmenia;

/// <summary>
/// The small store popup ("Panel_MiniStore") offered where something is locked: a locked activity
/// (ActivityMini) or a locked item (ItemMini). Like the main store its key is "store", and closing
/// it over a scene that is still locked brings the lock panel back.
/// </summary>
public class MiniStoreManager : CCPopupView
{
    /// <summary>
    /// Which store the next popup is; set by whoever opens it.
    /// </summary>
    public static StoreType MiniStoreType { get; set; }

    protected override void Init()
    {
        base.Init();
        popupkey = "store";
        StoreItemButton[] products = GetComponentsInChildren<StoreItemButton>();
        foreach (StoreItemButton product in products)
        {
            product.afterPurchased = AfterPurchased;
        }
    }

    private void AfterPurchased()
    {
        CCFlurry.OnPurchase(m_MainCtrl.gameData.CurSceneID, MiniStoreType);
    }

    /// <summary>
    /// Store_Gostore swaps the mini store for the main store.
    /// </summary>
    protected override void OnButtonClick(CCButton button)
    {
        base.OnButtonClick(button);
        if (button.ButtonID == GameButtonID.Store_Gostore)
        {
            _view.Close();
            m_MainCtrl.ShowPopup(PlayerKey.Store_MainStore);
        }
    }

    public override void OnDelayClose()
    {
        base.OnDelayClose();
        if (m_MainCtrl.IsSceneLocked(m_MainCtrl.gameData.CurSceneID))
        {
            m_MainCtrl.ShowPopup("Panel_SceneLock");
        }
    }
}
