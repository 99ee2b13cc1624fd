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
            // Every item in each of its five colours: "top/top_003_color_002" (tattoos are textures).
            foreach (DressType type in Enum.GetValues(typeof(DressType)))
            {
                for (int i = 1; i <= DressData.Instance.GetCount(type) && type != DressType.Tattoo; i++)
                {
                    for (int c = 1; c <= 5; c++)
                    {
                        string name = string.Format("{0}_{1:D3}_color_{2:D3}", CCEnum.Get(type), i, c);
                        EngineHost.RegisterPrefab(CCEnum.Get(type) + "/" + name, () => Obj(name, null, typeof(SkinnedMeshRenderer)));
                    }
                }
            }
        }

        /// <summary>
        /// The camera starts at the zoom's near point, facing the pet; the colour bar sits level
        /// with the pet on screen.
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
                GameObject scroll = Obj("ItemScroll", ui.transform, typeof(CCScrollControl), typeof(ScrollRect));
                Obj("Grid", scroll.transform, typeof(RectTransform), typeof(GridLayoutGroup));
                foreach (DressType type in Enum.GetValues(typeof(DressType)))
                    Obj("Category_" + type, ui.transform, typeof(Image), typeof(DressCategoryButton), F("m_DressType", type));
                Add(ui, typeof(DressUIControl), F("m_ItemScroll", scroll.GetComponent<CCScrollControl>()));

                GameObject bar = Obj("ColorBar", canvas.transform);
                bar.transform.localPosition = new Vector3(0, 250, 0);
                GameObject blocker = Obj("Blocker", bar.transform);
                blocker.SetActive(false);
                for (int c = 1; c <= 5; c++)
                {
                    GameObject color = Obj("Color_" + c, bar.transform);
                    GameObject selected = Obj("Selected", color.transform);
                    selected.SetActive(false);
                    Add(color, typeof(Image), typeof(DressColorButton), F("colorIndex", c), F("m_Selected", selected));
                }
                Add(bar, typeof(DressColorControl), F("m_Collider", blocker));
            }, typeof(DressSceneManager), typeof(GameSignal));
        }

        /// <summary>
        /// The toys sit in a column at the right of the screen, so a drag to the pet is sideways
        /// (their default drag); the grid is the one the page buttons move.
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
                GameObject grid = Obj("Grid", scroll.transform, typeof(GridLayoutGroup));
                GameItemID[] toys =
                {
                    GameItemID.Homeplay_Baozhi, GameItemID.Homeplay_Juanzhi, GameItemID.Homeplay_Penhu, GameItemID.Homeplay_Phone,
                    GameItemID.Homeplay_Shouyinji, GameItemID.Homeplay_Skate, GameItemID.Homeplay_TV, GameItemID.Homeplay_Xiezi
                };
                for (int i = 0; i < toys.Length; i++)
                {
                    GameObject toy = Obj(toys[i].ToString(), grid.transform, typeof(Image), typeof(HomeplayDragItem),
                        F("m_ItemID", toys[i]), F("m_DefaultDragType", ScrollMoveType.Horizontal));
                    toy.transform.localPosition = new Vector3(960, 700 - 90 * i, 0);
                }
                Obj("Grid_Prev", canvas.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Grid_Prev));
                Obj("Grid_Next", canvas.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Grid_Next));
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
            return Add(item, typeof(DressItemButton), F("m_Icon", icon.GetComponent<Image>()), F("m_bg", bg), F("m_Selected", selected));
        }
    }
}
