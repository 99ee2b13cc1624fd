// Builders for the Dress and HomePlay scenes, issue 8.
using System;
using UnityEngine;
using UnityEngine.UI;
using TabTale.Zenmenia;
using static Host.Build;

namespace Host
{
    public static class DressHomePlayArea
    {
        public static void Register()
        {
            EngineHost.RegisterScene("Dress", Dress);
            EngineHost.RegisterScene("HomePlay", HomePlay);
            EngineHost.RegisterPrefab("dress_item", DressItem);
            foreach (string prop in new[] { "baozhi", "juanzhi", "penhu", "phone01", "phone02", "shouyinji", "skate", "tv01", "tv02", "xiezi" })
            {
                string name = "homeplay@" + prop;
                EngineHost.RegisterPrefab(name, () => Prop(name));
            }
            EngineHost.RegisterPrefab("Tallenor SkinnedMesh ParticleEffect", () => Obj("Tallenor SkinnedMesh ParticleEffect", null, typeof(TallenorSkinnedMeshParticleEffect)));
            // Every item in each of its five colours: "top/top_003_color_002" (tattoos are textures);
            // item 0, "none", has no model.
            foreach (DressType type in Enum.GetValues(typeof(DressType)))
            {
                for (int i = 0; i <= DressData.Instance.GetCount(type) && type != DressType.Tattoo; i++)
                {
                    for (int c = 1; c <= 5; c++)
                    {
                        string name = string.Format("{0}_{1:D3}_color_{2:D3}", CCEnum.Get(type), i, c);
                        bool none = i == 0;
                        EngineHost.RegisterPrefab(CCEnum.Get(type) + "/" + name, () => none ? null : Obj(name, null, typeof(SkinnedMeshRenderer)));
                    }
                }
            }
        }

        /// <summary>
        /// The camera starts at the zoom's near point, facing the pet. At the left the way back,
        /// the tabs in a column and the item list beside them, a column of cells that scrolls up
        /// and down in its view; at the right edge the colour bar, level with the pet, which slides
        /// 120 to the right off the screen to hide (DressColorControl).
        /// </summary>
        static void Dress()
        {
            Scene("Dress", root =>
            {
                Scenes.Cameras(root);
                Transform camera = root.Find("Main Camera");
                camera.position = new Vector3(-0.31f, 0.5f, 2.41f);
                camera.rotation = Quaternion.Euler(0, 180, 0);
                ClinicArea.ProcessBar(root.Find("UICamera"));
                GameObject canvas = Scenes.UICanvas(root).gameObject;

                Scenes.BackButton(canvas.transform);
                GameObject ui = Obj("DressUI", canvas.transform);
                GameObject scroll = Obj("ItemScroll", ui.transform, typeof(RectTransform), F("pivot", new Vector2(0, 1)), F("sizeDelta", new Vector2(100, 600)),
                    typeof(CCScrollControl), F("m_Vertical", true), typeof(ScrollRect));
                scroll.transform.localPosition = new Vector3(110, 700, 0);
                Obj("Grid", scroll.transform, typeof(RectTransform), typeof(GridLayoutGroup));
                foreach (DressType type in Enum.GetValues(typeof(DressType)))
                    Obj("Category_" + type, ui.transform, typeof(Image), typeof(DressCategoryButton), F("m_DressType", type))
                        .transform.localPosition = new Vector3(50, 630 - 80 * (int)type, 0);
                Add(ui, typeof(DressUIControl), F("m_ItemScroll", scroll.GetComponent<CCScrollControl>()));

                GameObject panel = Obj("Panel_Right", canvas.transform);
                panel.transform.localPosition = new Vector3(960, 0, 0);
                GameObject bar = Obj("ColorBar", panel.transform);
                bar.transform.localPosition = new Vector3(0, 250, 0);
                GameObject blocker = Obj("Blocker", bar.transform);
                blocker.SetActive(false);
                for (int c = 1; c <= 5; c++)
                {
                    GameObject color = Obj("Color_" + c, bar.transform);
                    color.transform.localPosition = new Vector3(0, 240 - 80 * c, 0);
                    GameObject selected = Obj("Selected", color.transform);
                    selected.SetActive(false);
                    Add(color, typeof(Image), typeof(DressColorButton), F("colorIndex", c), F("m_Selected", selected));
                }
                Add(bar, typeof(DressColorControl), F("m_Collider", blocker));
            }, typeof(DressSceneManager), typeof(GameSignal));
        }

        /// <summary>
        /// The toys sit in a column at the right of the screen, so a drag to the pet is sideways
        /// (their default drag); the grid is the one the page buttons move, four toys a page: it
        /// starts at the first page's place (local y -30) and Grid_Next lifts the second page,
        /// 780 below the first, into the same rows (HomePlaySceneManager).
        /// </summary>
        static void HomePlay()
        {
            Scene("HomePlay", root =>
            {
                Scenes.Cameras(root);
                ClinicArea.ProcessBar(root.Find("UICamera"));
                Obj("TV", root, typeof(MediaPlayerCtrl), F("m_strFileName", "cocogirl.mp4"), F("m_bLoop", true), F("m_bAutoPlay", true));
                GameObject canvas = Scenes.UICanvas(root).gameObject;
                Scenes.BackButton(canvas.transform);
                GameObject scroll = Obj("Toys", canvas.transform, typeof(CCScrollControl));
                scroll.transform.localPosition = new Vector3(960, 0, 0);
                GameObject grid = Obj("Grid", scroll.transform, typeof(GridLayoutGroup));
                grid.transform.localPosition = new Vector3(0, -30, 0);
                GameItemID[] toys =
                {
                    GameItemID.Homeplay_Baozhi, GameItemID.Homeplay_Juanzhi, GameItemID.Homeplay_Penhu, GameItemID.Homeplay_Phone,
                    GameItemID.Homeplay_Shouyinji, GameItemID.Homeplay_Skate, GameItemID.Homeplay_TV, GameItemID.Homeplay_Xiezi
                };
                for (int i = 0; i < toys.Length; i++)
                {
                    // Each toy in its own slot, where its lock badge is loaded (HomeplayDragItem.Start).
                    GameObject slot = Obj("Slot_" + (i + 1), grid.transform);
                    slot.transform.localPosition = new Vector3(0, 680 - 150 * (i % 4) - 780 * (i / 4), 0);
                    Obj(toys[i].ToString(), slot.transform, typeof(Image), typeof(HomeplayDragItem),
                        F("m_ItemID", toys[i]), F("m_DefaultDragType", ScrollMoveType.Horizontal));
                }
                Obj("Grid_Prev", canvas.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Grid_Prev))
                    .transform.localPosition = new Vector3(960, 730, 0);
                Obj("Grid_Next", canvas.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Grid_Next))
                    .transform.localPosition = new Vector3(960, 80, 0);
                Add(root.gameObject, typeof(HomePlaySceneManager), F("UIGrid", grid));
            });
        }

        /// <summary>
        /// A toy's prop: the shadow follows its bone and takes its size from its mesh; the
        /// paper roll plays its own clips.
        /// </summary>
        static GameObject Prop(string name)
        {
            // The room's wish bubble (J56) plays the prop's own clips too.
            GameObject prop = Obj(name, null, typeof(MeshRenderer), typeof(Animation));
            Add(prop, typeof(HomeShadowTag), F("ShadowBone", Obj("bone", prop.transform)), F("MeshRender", prop.GetComponent<MeshRenderer>()));
            if (name == "homeplay@juanzhi")
                Add(prop, typeof(HomePlayJuanZhiAnim));
            return prop;
        }

        static GameObject DressItem()
        {
            GameObject item = Obj("dress_item", null);
            GameObject icon = Obj("Icon", item.transform, typeof(Image));
            GameObject bg = Obj("bg", item.transform);
            GameObject selected = Obj("Selected", item.transform);
            selected.SetActive(false);
            // A drag up or down scrolls the list; only a sideways one drags the item.
            return Add(item, typeof(DressItemButton), F("m_DefaultDragType", ScrollMoveType.Horizontal), F("m_Icon", icon.GetComponent<Image>()), F("m_bg", bg), F("m_Selected", selected));
        }
    }
}
