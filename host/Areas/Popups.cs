// Builders for the popup and store prefabs, issue 5.
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using static Host.Build;

namespace Host
{
    public static class PopupsArea
    {
        public static void Register()
        {
            EngineHost.RegisterPrefab("DailyGiftCard", DailyGiftCard);
            EngineHost.RegisterPrefab("RateUsPopup", RateUsPopup);
            EngineHost.RegisterPrefab("Panel_SceneLock", SceneLock);
            EngineHost.RegisterPrefab("Panel_MiniStore", MiniStore);
            EngineHost.RegisterPrefab("Panel_MainStore", MainStore);
            EngineHost.RegisterPrefab("ItemButtonState", ItemButtonState);
        }

        // A popup's buttons, from its centre: closing at the top right, a way back at the top left,
        // the choices along the bottom.
        static readonly Vector3 TopRight = new Vector3(450, 330, 0), TopLeft = new Vector3(-450, 330, 0);

        static GameObject Button(GameButtonID id, Transform parent, Vector3 position)
        {
            GameObject button = Obj(id.ToString(), parent, typeof(CCButton), F("m_ButtonID", id));
            button.transform.localPosition = position;
            return button;
        }

        static Vector3 Bottom(int n)
        {
            return new Vector3(-300 + 150 * n, -250, 0);
        }

        /// <summary>
        /// A popup's root: a full-screen image at the screen's centre, so the popup takes every
        /// touch over the scene and its buttons sit around the centre.
        /// </summary>
        public static GameObject Popup(string name)
        {
            GameObject popup = Obj(name, null, typeof(RectTransform), typeof(Image));
            popup.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            popup.transform.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            return popup;
        }

        static GameObject DailyGiftCard()
        {
            GameObject card = Popup("DailyGiftCard");
            GameObject go = Button(GameButtonID.Popup_Sure, card.transform, Bottom(1));
            GameObject later = Button(GameButtonID.Popup_Close, card.transform, Bottom(3));
            return Add(card, typeof(DailyGiftPopupView), F("m_LaterBtn", later), F("m_GoBtn", go));
        }

        static GameObject RateUsPopup()
        {
            GameObject popup = Popup("RateUsPopup");
            Button(GameButtonID.Popup_Sure, popup.transform, Bottom(1));
            Button(GameButtonID.Popup_Close, popup.transform, TopRight);
            GameObject ask = Button(GameButtonID.RateUs_Ask, popup.transform, Bottom(3));
            GameObject askTrue = Obj("AskTrue", ask.transform);
            GameObject askFalse = Obj("AskFalse", ask.transform);
            return Add(popup, typeof(RateUsPopupView), F("m_AskTrue", askTrue), F("m_AskFalse", askFalse));
        }

        static GameObject SceneLock()
        {
            GameObject popup = Popup("Panel_SceneLock");
            Button(GameButtonID.Store_Ministore, popup.transform, Bottom(2));
            GameObject back = Button(GameButtonID.Scene_Back, popup.transform, TopLeft);
            GameObject countDown = Obj("CountDown", popup.transform);
            Obj("Time", countDown.transform, typeof(Text));
            return Add(popup, typeof(SceneLockManager), F("m_BackButton", back.GetComponent<CCButton>()), F("m_TimeCountDown", countDown));
        }

        /// <summary>
        /// A store popup: a button (with its price text) per product, and Popup_Close.
        /// </summary>
        static GameObject Store(string name, params GameProductID[] products)
        {
            GameObject store = Popup(name);
            // The products in a row across the popup, each price under its own button.
            for (int i = 0; i < products.Length; i++)
            {
                GameProductID id = products[i];
                GameObject product = Obj("Product_" + id, store.transform);
                product.transform.localPosition = new Vector3(-450 + 150 * i, 0, 0);
                Text price = Obj("Price", product.transform, typeof(Text)).GetComponent<Text>();
                // Only the remove-ads button has a name label (UpdatePrice moves it when owned).
                Text label = id == GameProductID.NoAds ? Obj("Name", product.transform, typeof(Text)).GetComponent<Text>() : null;
                Add(product, typeof(StoreItemButton), F("m_StoreItemID", id), F("price", price), F("Name", label));
            }
            Button(GameButtonID.Popup_Close, store.transform, TopRight);
            return store;
        }

        static GameObject MiniStore()
        {
            GameObject store = Store("Panel_MiniStore", GameProductID.FullVersion);
            Button(GameButtonID.Store_Gostore, store.transform, Bottom(2));
            return Add(store, typeof(MiniStoreManager));
        }

        /// <summary>
        /// The main store: every product, restore (m_RestoreBtn is left unset, so the button stays
        /// shown), the test-mode tools and the bottom-left anchor it grows from on the map.
        /// </summary>
        static GameObject MainStore()
        {
            GameObject store = Store("Panel_MainStore", GameProductID.FullVersion, GameProductID.NoAds,
                GameProductID.AllItems, GameProductID.Spa, GameProductID.Clinic, GameProductID.Sing, GameProductID.Party);
            Add(Button(GameButtonID.Store_Restore, store.transform, Bottom(2)), typeof(RestoreButtonView));
            Button(GameButtonID.Store_God, store.transform, Bottom(0));
            Button(GameButtonID.Store_Reset, store.transform, Bottom(4));
            GameObject anchor = Obj("PosLeftBottom", store.transform);
            return Add(store, typeof(MainStoreManager), F("m_PosLeftBottom", anchor));
        }

        static GameObject ItemButtonState()
        {
            GameObject state = Obj("ItemButtonState", null);
            GameObject free = Obj("Free", state.transform);
            GameObject locked = Obj("Lock", state.transform);
            return Add(state, typeof(ButtonStateControl), F("m_FreeObj", free), F("m_LockObj", locked));
        }
    }
}
