// Builders for the Clinic scene and the shared progress bar, gift and checklist, issue 6.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TabTale.Zenmenia;
using static Host.Build;

namespace Host
{
    public static class ClinicArea
    {
        public static void Register()
        {
            RegisterSharedPrefabs();
            EngineHost.RegisterScene("Clinic", Clinic);
            EngineHost.RegisterPrefab("clinic_check_popup", () => CheckPopup("clinic_check_popup", ClinicItems));
            for (int i = 1; i <= 3; i++)
            {
                string n = i.ToString("D3");
                Vector3 spotPosition = SpotPositions[i - 1];
                GameItemChildID thorn = GameItemChildID.thron_001 + i - 1, spot = GameItemChildID.Scary_001 + i - 1;
                EngineHost.RegisterPrefab("clinic_thron" + n, () => TargetPrefab("clinic_thron" + n, GameItemID.Clinic_Clip, thorn, new Vector3(0, 0.54f, 1), new Vector3(0.5f, 0.5f, 0.2f)));
                EngineHost.RegisterPrefab("clinic_scary" + n, () => TargetPrefab("clinic_scary" + n, GameItemID.Clinic_Spary, spot, spotPosition, new Vector3(0.3f, 0.3f, 0.2f), typeof(MeshRenderer)));
                EngineHost.RegisterPrefab("RepairBone" + n, () => RepairBone("RepairBone" + n));
            }
            EngineHost.RegisterPrefab("clinic_doudou", () => TargetPrefab("clinic_doudou", GameItemID.Clinic_Zoom, GameItemChildID.Non, new Vector3(0, 0, 1), PatientSize));
            EngineHost.RegisterPrefab("findworm_pupup", FindWorm);
        }

        // Screen layout, in pixels (UI) and world units before the main camera (66.5 pixels a unit
        // at z 0, the patient at the centre, 512,384). The tools sit beside the patient at x 560 on
        // four rows (a tool glides back at 30 pixels a second); each target is behind the patient
        // (z 1), so a tap on the patient still meets the patient first. The thorns lie between the
        // tweezers and the plate, above the band the plate slides along.
        const float ToolX = 560f;
        static readonly float[] RowY = { 460f, 420f, 380f, 340f };
        static readonly Vector3 PatientSize = new Vector3(1, 2, 0.2f);
        static readonly Vector3[] SpotPositions = { new Vector3(-0.4f, 0.2f, 1), new Vector3(0.4f, 0.2f, 1), new Vector3(0, -0.6f, 1) };

        static GameObject Button(GameButtonID id, Transform parent)
        {
            return Obj(id.ToString(), parent, typeof(CCButton), F("m_ButtonID", id));
        }

        /// <summary>
        /// A hit target of a tool: the object carrying the IDs and a box collider.
        /// </summary>
        static GameObject Target(Transform parent, GameItemID item, GameItemChildID child, Vector3 position, Vector3 size)
        {
            GameObject target = Obj(child == GameItemChildID.Non ? item + "_Target" : child.ToString(), parent,
                typeof(GameItemIDColliderObject), F("m_GameItemID", item), F("m_ChildID", child), typeof(BoxCollider), F("size", size));
            target.transform.localPosition = position;
            return target;
        }

        /// <summary>
        /// A loaded target: the tools remove the loaded root (the target's parent) when it is done.
        /// </summary>
        static GameObject TargetPrefab(string name, GameItemID item, GameItemChildID child, Vector3 position, Vector3 size, params object[] parts)
        {
            GameObject root = Obj(name, null);
            Add(Target(root.transform, item, child, position, size), parts);
            return root;
        }

        /// <summary>
        /// The clinic: the patient (made by the scene manager at its root), the targets, the eight
        /// tools in the paged grid (page one: Temp, Clip, Heart, Spary; page two: Inject, Pill,
        /// Xray, Zoom), the thorn plate, the heart-rate panel and the scene buttons.
        /// </summary>
        static void Clinic()
        {
            Scene("Clinic", root =>
            {
                Scenes.Cameras(root);
                ProcessBar(root.Find("UICamera"));
                Obj("ScaryBone", root, "Scary_Bone");
                foreach (GameItemID id in new[] { GameItemID.Clinic_Temp, GameItemID.Clinic_Heart, GameItemID.Clinic_Inject, GameItemID.Clinic_Pill })
                    Target(root, id, GameItemChildID.Non, new Vector3(0, 0, 1), PatientSize);

                Transform canvas = Scenes.UICanvas(root);
                Button(GameButtonID.Scene_Check, canvas).transform.localPosition = new Vector3(980, 700, 0);
                Button(GameButtonID.Grid_Prev, canvas).transform.localPosition = new Vector3(ToolX, 580, 0);
                Button(GameButtonID.Grid_Next, canvas).transform.localPosition = new Vector3(ToolX, 220, 0);
                Scenes.BackButton(canvas);

                GameObject plateRoot = Obj("Panel_Plate", canvas);
                plateRoot.transform.localPosition = new Vector3(500, 530, 0);
                GameObject plate = Obj("Plate", plateRoot.transform, typeof(BoxCollider), F("size", new Vector3(200, 40, 10)));
                Add(plate, typeof(ClinicPlateManager), F("thornFirst", Obj("Thorn1", plate.transform)),
                    F("thornSecond", Obj("Thorn2", plate.transform)), F("thornThird", Obj("Thorn3", plate.transform)));
                GameObject heartRate = Obj("HeartRate", canvas);
                GameObject heartPanel = Obj("Panel", heartRate.transform);
                Add(heartRate, typeof(ClinicHeartRateTestingManager), F("trans", heartPanel.transform),
                    F("fg", Obj("Fill", heartPanel.transform, typeof(Image)).GetComponent<Image>()),
                    F("heartList", new List<Image> { Obj("Heart", heartPanel.transform, typeof(Image)).GetComponent<Image>() }));

                GameObject grid = Obj("UIGrid", canvas);
                grid.transform.localPosition = new Vector3(ToolX, 280, 0);
                Tool(grid, 0, GameItemID.Clinic_Temp, typeof(ClinicItemThermometer), tool =>
                {
                    GameObject thermometer = Obj("Thermometer", tool.transform);
                    return new object[] { F("icon", Obj("Icon", tool.transform, typeof(Image)).GetComponent<Image>()), F("thermometer", thermometer.transform),
                        F("thermometerBar", Obj("Bar", thermometer.transform, typeof(Image)).GetComponent<Image>()), F("thermometerHead", Obj("Head", thermometer.transform)) };
                });
                Tool(grid, 1, GameItemID.Clinic_Clip, typeof(ClinicItemClip), tool => new object[] { F("plateMgr", plate.GetComponent<ClinicPlateManager>()) });
                Tool(grid, 2, GameItemID.Clinic_Heart, typeof(ClinicItemHeartRate), tool => new object[]
                {
                    F("rateMgr", heartRate.GetComponent<ClinicHeartRateTestingManager>()), F("tool", Obj("Stethoscope", tool.transform))
                });
                Tool(grid, 3, GameItemID.Clinic_Spary, typeof(ClinicItemScary), tool =>
                {
                    GameObject particle = Obj("Particle", tool.transform, typeof(ParticleSystem));
                    return new object[] { F("particleObj", particle), F("m_ParticleSystem", particle.GetComponent<ParticleSystem>()) };
                });
                Tool(grid, 4, GameItemID.Clinic_Inject, typeof(ClinicItemInject), tool =>
                {
                    GameObject syringe = Obj("Syringe", tool.transform);
                    Add(syringe, typeof(ClinicInjiectManager), F("piston", Obj("Piston", syringe.transform, typeof(Image)).GetComponent<Image>()),
                        F("potion", Obj("Potion", syringe.transform, typeof(Image)).GetComponent<Image>()));
                    return new object[] { F("InjectMgr", syringe.GetComponent<ClinicInjiectManager>()) };
                });
                Tool(grid, 5, GameItemID.Clinic_Pill, typeof(ClinicItemPill), tool => new object[] { F("m_Pill", Obj("Pill", tool.transform)) });
                Tool(grid, 6, GameItemID.Clinic_Xray, typeof(ClinicItemXray), tool =>
                {
                    // The scan's background stays where the tool was at the drag's start; each bone
                    // lies over the patient's centre line, whatever the row.
                    GameObject scanner = Obj("XrayScanner", tool.transform);
                    GameObject background = Obj("Background", scanner.transform);
                    GameItemIDColliderObject[] bones = new GameItemIDColliderObject[3];
                    for (int i = 0; i < 3; i++)
                    {
                        GameObject bone = Obj("XrayBone" + (i + 1), background.transform, typeof(GameItemIDColliderObject), F("m_GameItemID", GameItemID.Clinic_Xray),
                            F("m_ChildID", GameItemChildID.Xray_001 + i), typeof(BoxCollider), F("size", new Vector3(40, 2000, 10)));
                        bone.transform.localPosition = new Vector3(512 - ToolX, 0, 0);
                        bones[i] = bone.GetComponent<GameItemIDColliderObject>();
                    }
                    Add(scanner, typeof(ClinicXrayManager), F("xRayBackground", background.transform), F("mBones", bones), F("Star", Obj("Star", scanner.transform)));
                    return new object[] { F("xRayMgr", scanner.GetComponent<ClinicXrayManager>()) };
                });
                Tool(grid, 7, GameItemID.Clinic_Zoom, typeof(ClinicItemMagnifie), tool => new object[]
                {
                    F("magnifier", Obj("Magnifier", tool.transform).transform), F("m_camera", Obj("MagnifierCamera", tool.transform, typeof(Camera)).GetComponent<Camera>())
                });
                Add(root.gameObject, typeof(GameClinicSceneManager), F("UIGrid", grid));
            }, typeof(GameClinicSceneManager));
        }

        /// <summary>
        /// Tool n of the grid (four a page, the second page 778 below the first), dragged by its own
        /// position.
        /// </summary>
        static void Tool(GameObject grid, int n, GameItemID id, System.Type type, System.Func<GameObject, object[]> parts)
        {
            // A row 36 pixels high, clear of the patient at the centre and of the next row.
            GameObject tool = Obj(id.ToString(), grid.transform, typeof(Image), typeof(RectTransform), F("sizeDelta", new Vector2(80, 36)));
            tool.transform.localPosition = new Vector3(0, RowY[n % 4] - 280 - (n / 4) * 778, 0);
            List<object> all = new List<object> { type, F("m_ItemID", id), F("m_TriggerPoint", tool.transform) };
            all.AddRange(parts(tool));
            Add(tool, all.ToArray());
        }

        /// <summary>
        /// The bone repair popup (full-screen, centred): three bones to drag onto their slots, and its
        /// close button.
        /// </summary>
        static GameObject RepairBone(string name)
        {
            GameObject popup = PopupsArea.Popup(name);
            for (int i = 0; i < 3; i++)
            {
                GameItemChildID id = GameItemChildID.Xray_001 + i;
                Vector3 slot = new Vector3(-200 + 200 * i, 166, 0);
                Obj(id + "_Slot", popup.transform, typeof(GameItemIDColliderObject), F("m_ChildID", id), typeof(BoxCollider), F("size", new Vector3(60, 60, 10)))
                    .transform.localPosition = slot;
                Obj(id.ToString(), popup.transform, typeof(ClinicXRayBoneDragButton), F("boneID", id), F("targetPosition", slot))
                    .transform.localPosition = new Vector3(-200 + 200 * i, -184, 0);
            }
            Button(GameButtonID.Popup_Close, popup.transform);
            return Add(popup, typeof(ClinicXrayMachinePopupView));
        }

        /// <summary>
        /// The find-worm popup: a full-screen image at the screen centre (the worms wander within 200
        /// of it, two sprite frames each), five worms to tap (each with its own ID), its background
        /// and its close button.
        /// </summary>
        static GameObject FindWorm()
        {
            GameObject popup = PopupsArea.Popup("findworm_pupup");
            Image background = Obj("Background", popup.transform, typeof(Image)).GetComponent<Image>();
            for (int i = 0; i < 5; i++)
                Obj("Worm" + (i + 1), popup.transform, typeof(ClinicWromManager), F("m_ClinicWormID", GameItemChildID.Scary_001 + i), F("m_WromSpriteArr", new[] { new Sprite(), new Sprite() }),
                    typeof(RectTransform), F("sizeDelta", new Vector2(30, 30)));
            Button(GameButtonID.Popup_Close, popup.transform);
            return Add(popup, typeof(ClinicFindWormPopupView), F("m_ImageBG", background));
        }

        static readonly GameItemID[] ClinicItems =
        {
            GameItemID.Clinic_Clip, GameItemID.Clinic_Spary, GameItemID.Clinic_Temp, GameItemID.Clinic_Heart,
            GameItemID.Clinic_Inject, GameItemID.Clinic_Pill, GameItemID.Clinic_Xray, GameItemID.Clinic_Zoom
        };

        /// <summary>
        /// The prefabs the progress bar loads in every scene that has one: "JumpScore" and
        /// "scene_gift_canvas".
        /// </summary>
        public static void RegisterSharedPrefabs()
        {
            EngineHost.RegisterPrefab("JumpScore", () =>
            {
                GameObject score = Obj("JumpScore", null);
                GameObject text = Obj("Text", score.transform, typeof(Text));
                return Add(score, typeof(GameJumpScore), F("m_Text", text.GetComponent<Text>()));
            });
            EngineHost.RegisterPrefab("scene_gift_canvas", () => Obj("scene_gift_canvas", null, typeof(Canvas), typeof(SceneSendGift)));
        }

        /// <summary>
        /// The progress bar under the UI camera (GameMainController.UICamera's child), with the
        /// falling-star template it copies. It hangs 70 pixels below the top centre of a canvas in
        /// pixels, as the code's star slots and jumps are and as the room slides it (HomeControlPlay).
        /// </summary>
        public static GameObject ProcessBar(Transform uiCamera)
        {
            Transform top = Obj("Panel_ProcessBar", uiCamera, typeof(Canvas)).transform;
            top.localPosition = new Vector3(0, Screen.height / 200f, 1);
            top.localScale = Vector3.one / 100;
            GameObject bar = Obj("GameProcessBarManager", top);
            bar.transform.localPosition = new Vector3(0, -70, 0);
            GameObject star = Obj("MoveStar", bar.transform, typeof(GameMoveStar));
            star.SetActive(false);
            return Add(bar, typeof(GameProcessBarManager),
                F("label_Value", Obj("label_Value", bar.transform, typeof(Text)).GetComponent<Text>()),
                F("slider", Obj("slider", bar.transform, typeof(Image)).GetComponent<Image>()),
                F("Effect_Complete", Obj("Effect_Complete", bar.transform)),
                F("Tittle_Star", Obj("Tittle_Star", bar.transform)),
                F("StarTempRoot", Obj("StarTempRoot", bar.transform)),
                F("ScoreRoot", Obj("ScoreRoot", bar.transform)),
                F("MoveStarPrefabs", star));
        }

        /// <summary>
        /// A checklist popup (GameCheckPopupView): one entry per item, named after it, and its close
        /// button.
        /// </summary>
        public static GameObject CheckPopup(string name, GameItemID[] items)
        {
            GameObject popup = PopupsArea.Popup(name);
            // The entries in a row, the share under them, the close button at the top right.
            for (int i = 0; i < items.Length; i++)
                Obj(items[i].ToString(), popup.transform, typeof(Image), typeof(GameCheckListItem), F("ItemID", items[i]))
                    .transform.localPosition = new Vector3(-350 + 100 * i, 100, 0);
            Add(popup, typeof(GameCheckPopupView),
                F("ProcressText", Obj("ProcressText", popup.transform, typeof(Text)).GetComponent<Text>()),
                F("ProcressImage", Obj("ProcressImage", popup.transform, typeof(Image)).GetComponent<Image>()));
            Button(GameButtonID.Popup_Close, popup.transform).transform.localPosition = new Vector3(450, 330, 0);
            return popup;
        }
    }
}
