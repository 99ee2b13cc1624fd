// Builders for the Home scene, issues 9 and 10.
using UnityEngine;
using UnityEngine.UI;
using TabTale.Zenmenia;
using static Host.Build;

namespace Host
{
    public static class HomeArea
    {
        public static void Register()
        {
            EngineHost.RegisterScene("Home", Home);
            EngineHost.RegisterPrefab("Home_Button_Item", () =>
            {
                // The button shows as a whole or not at all (the copy that stands for a placed item).
                GameObject button = BarButton("Home_Button_Item", typeof(HomeButtonMenu), "m_Icon");
                return Add(button, typeof(HomeButtonMenu), F("m_ShowObj", button),
                    F("m_TextBg", Obj("NumBg", button.transform, typeof(Image)).GetComponent<Image>()),
                    F("m_Text", Obj("Num", button.transform, typeof(Text)).GetComponent<Text>()));
            });
            EngineHost.RegisterPrefab("Home_Button_Bg", () => BarButton("Home_Button_Bg", typeof(HomeButtonBackground), "m_Image"));
            EngineHost.RegisterPrefab("Home_Button_Character", () => BarButton("Home_Button_Character", typeof(HomeButtonCharacter), "m_Image"));
            EngineHost.RegisterPrefab("Home_Button_Gift", () =>
            {
                GameObject button = BarButton("Home_Button_Gift", typeof(HomeButtonGift), "m_ButtonImage");
                return Add(button, typeof(HomeButtonGift), F("m_LightObj", Obj("Light", button.transform)));
            });
            // The wish bubble's foods play their own clip beside the pet.
            foreach (string food in new[] { "feed_like_03", "feed_like_06" })
                EngineHost.RegisterPrefab(food, () => Obj(food, null, typeof(Animation)));
            EngineHost.RegisterPrefab("Home_prompt", Prompt);
            EngineHost.RegisterPrefab("home_gift_effect", GiftEffect);
        }

        /// <summary>
        /// The room seen from its open side: the camera looks down -z at the wall (z -2.29), tilted
        /// a little down, so the pet stands at screen y 418, its wish bubble 300 above, the floor's
        /// row of furniture is at y 440 or so and the wall is above y 453; the room's mesh (floor
        /// and wall) takes the item and camera rays, the plane at the pet's depth the pet's. The
        /// bar runs along the bottom of the screen from its left edge (the code makes it as wide as
        /// the screen and scrolls its list by that width); a drop below BarEnablePosY is a drop on it.
        /// </summary>
        static void Home()
        {
            // Every furniture prefab of HomeData's table; walls and floors are plain placeholders.
            foreach (HomeItemTag tag in HomeData.Instance.GetSortList())
            {
                HomeItemTag item = tag;
                if (!HomeData.IsBgItem(item))
                    EngineHost.RegisterPrefab(HomeData.Instance.GetPrefabsName(item), () => Furniture(item));
            }
            Scene("Home", root =>
            {
                Scenes.Cameras(root);
                Transform camera = root.Find("Main Camera");
                camera.position = new Vector3(0, 1.04f, 7.48f);
                camera.rotation = Quaternion.Euler(12, 180, 0);
                Add(ClinicArea.ProcessBar(root.Find("UICamera")), typeof(GameProcessBarManager), F("m_AutoSendGift", false));
                Obj("GameObjectRoot", root);
                GameObject room = Obj("Room", root, typeof(MeshCollider), F("m_Boxes", new[] { new Bounds(new Vector3(0, -50, 8.85f), new Vector3(40, 100, 22.3f)), new Bounds(new Vector3(0, 50, -2.79f), new Vector3(40, 100, 1)) }));
                GameObject plane = Obj("CharacterPlane", root, typeof(BoxCollider), F("center", new Vector3(0, 5, 0.5f)), F("size", new Vector3(40, 30, 1)));
                Obj("HomeControlBg", root, typeof(HomeControlBg), F("BgCollider", room.GetComponent<Collider>()), F("CharacterCollider", plane.GetComponent<Collider>()));
                Obj("HomeControlCamera", root, typeof(HomeControlCamera));
                Obj("HomeControlCharacter", root, typeof(HomeControlCharacter));
                Obj("HomeControlGuide", root, typeof(HomeControlGuide));
                Obj("HomeDragAnimation", root, typeof(Animation), typeof(HomeDragAnimation));

                Transform canvas = Scenes.UICanvas(root);
                At(Obj("Panel_BottomLeft", canvas), 0, 0);
                At(Obj("Panel_BottomRight", canvas), 1024, 0);
                At(Obj("BarEnablePosY", canvas), 512, 150);
                At(Obj("BarDragPos", canvas), 300, 440);
                At(Obj("Panel_Top", canvas), 512, 700);
                At(Obj("gift_endPos", canvas), 960, 60);
                At(Obj("Scene_Check", canvas, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Scene_Check)), 980, 700);
                GameObject back = At(Obj("button_scene_back", canvas), 40, 720);
                Obj("Scene_Back", back.transform, typeof(Image), typeof(GameLoadSceneButton),
                    F("m_ButtonID", GameButtonID.Scene_Back), F("m_SceneID", GameSceneID.Map));

                GameObject barBg = Obj("BarBg", canvas);
                GameObject bar = Obj("HomeControlBar", canvas, typeof(RectTransform), typeof(CCScrollControl));
                At(Obj("Grid", bar.transform, typeof(RectTransform), typeof(GridLayoutGroup), F("cellSize", new Vector2(120, 120))), 0, 120);
                Add(bar, typeof(HomeControlBar), F("m_bg", barBg));

                // The wish bubble's hand, left of the pet: the item to drag onto the pet, one
                // picture per wish item.
                GameObject play = At(Obj("HomeControlPlay", canvas), 150, 400);
                GameObject hand = Obj("Hand", play.transform);
                GameObject item = Obj("PlayItem", hand.transform, typeof(Image));
                Add(item, typeof(HomePromptDragButton), F("m_HomePlay_Shoes", Hidden("Shoes", item)), F("m_HomePlay_paper", Hidden("Paper", item)),
                    F("m_Feed_Xiangchang", Hidden("Xiangchang", item)), F("m_Feed_Bingjingling", Hidden("Bingjingling", item)), F("m_Homeplay_Dance", Hidden("Dance", item)));
                At(Obj("Popup_Close", hand.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Popup_Close)), 0, 150);
                Add(play, typeof(HomeControlPlay), F("m_HandRoot", hand));

                Obj("Canvas_Gift", root, "Canvas_Gift", typeof(Canvas)).transform.localScale = Vector3.one / 100;
            }, typeof(HomeSceneManager));
        }

        static GameObject At(GameObject go, float x, float y)
        {
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        static GameObject Hidden(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent.transform);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// A bar button: its drag component and its icon.
        /// </summary>
        static GameObject BarButton(string name, System.Type type, string iconField)
        {
            GameObject button = Obj(name, null, typeof(Image));
            return Add(button, type, F(iconField, Obj("Icon", button.transform, typeof(Image)).GetComponent<Image>()));
        }

        /// <summary>
        /// A piece of furniture: a unit box (mesh and collider) and its drag part. Wall pieces hang
        /// on the wall, small pieces are props that stand on shelves, tables and fireplaces. A lamp
        /// has its light, a radio its notes (particles) and clip, a TV its screen.
        /// </summary>
        static GameObject Furniture(HomeItemTag tag)
        {
            string name = HomeData.Instance.GetPrefabsName(tag);
            string kind = tag.ToString().Substring(tag.ToString().LastIndexOf('_') + 1);
            GameObject go = Obj(name, null, typeof(MeshRenderer), typeof(MeshCollider));
            switch (kind)
            {
                case "Clock":
                case "Dart":
                case "Photoframe":
                case "Window":
                case "Mirror":
                    Add(go, typeof(HomeDragItem), F("itemDragType", HomeDragBase.DragType.Wall));
                    break;
                case "Vase":
                case "Radio":
                case "Globe":
                case "Toy":
                    Add(go, typeof(HomeDragProps), F("itemDragType", HomeDragBase.DragType.Props));
                    break;
                default:
                    Add(go, typeof(HomeDragItem), F("Platform_A", kind == "Bookshelf" || kind == "BedsideTable" || kind == "Fireplace"));
                    break;
            }
            if (kind == "Lamp")
                Add(go, typeof(HomeLight), F("LightObj", Hidden("Light", go)));
            if (kind == "Radio")
            {
                Obj("Notes", go.transform, typeof(ParticleSystem));
                Add(go, typeof(Animation), typeof(CCCharacterAnimation));
            }
            if (kind == "TV")
                Obj("Screen", go.transform, typeof(HomeTVPlayer));
            return go;
        }

        /// <summary>
        /// The wish bubble: one picture per wish scene and the gift, the button on the bubble,
        /// and the rewarded-video marker.
        /// </summary>
        static GameObject Prompt()
        {
            GameObject prompt = Obj("Home_prompt", null);
            GameObject bubble = Obj("Prompt_Bubble", prompt.transform, typeof(Image), typeof(CCButton));
            GameObject rv = Obj("RV", prompt.transform);
            Add(rv, typeof(HomeRvControl), F("m_FreeObj", Hidden("Free", rv)), F("m_LockObj", Hidden("Lock", rv)));
            return Add(prompt, typeof(HomePrompt), F("m_PromptBubble", bubble), F("m_Feed", Hidden("Feed", bubble)),
                F("m_HomePlay", Hidden("HomePlay", bubble)), F("m_Singroom", Hidden("Singroom", bubble)), F("m_GiftIcon", Hidden("Gift", bubble)),
                F("m_RVControl", rv.GetComponent<HomeRvControl>()));
        }

        /// <summary>
        /// The gift box over the room: the box to tap three times (a picture and sparks per tap),
        /// then the icon that flies to the bar.
        /// </summary>
        static GameObject GiftEffect()
        {
            GameObject effect = Obj("home_gift_effect", null, typeof(RectTransform));
            GameObject icon = Obj("GiftIcon", effect.transform, typeof(Image), typeof(Animation));
            GameObject box = At(Obj("GiftBox", effect.transform, typeof(Image)), 512, 384);
            ParticleSystem[] sparks = new ParticleSystem[3];
            for (int i = 0; i < sparks.Length; i++)
                sparks[i] = Hidden("Sparks_" + i, box).AddComponent<ParticleSystem>();
            Add(box, typeof(HomeGiftOpenButton), F("m_Sprites", new Sprite[3]), F("m_image", box.GetComponent<Image>()), F("m_ParticleArray", sparks));
            return Add(effect, typeof(HomeGiftEffect), F("GiftIcon", icon.GetComponent<Image>()), F("DarkObj", Hidden("Dark", effect)),
                F("EffectObj", Hidden("Effect", effect)), F("m_OpenButton", box.GetComponent<HomeGiftOpenButton>()),
                F("m_LightObj", Hidden("Light", effect)), F("m_CharacterSprite", new Sprite[4]), F("m_Shadow", Obj("Shadow", effect.transform)),
                F("m_TailEffect", Obj("Tail", effect.transform)));
        }
    }
}
