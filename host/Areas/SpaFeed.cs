// Builders for the Spa and Feed scenes, issue 7.
using UnityEngine;
using UnityEngine.UI;
using TabTale.Zenmenia;
using static Host.Build;

namespace Host
{
    public static class SpaFeedArea
    {
        public static void Register()
        {
            EngineHost.RegisterScene("Feed", Feed);
            EngineHost.RegisterScene("Spa", Spa);
            EngineHost.RegisterPrefab("spa_check_popup", () => ClinicArea.CheckPopup("spa_check_popup", SpaItems));
            for (int i = 2; i <= 4; i++)
            {
                string leaf = "SPA_Leaf_0" + i;
                Vector3 pos = new Vector3(i == 2 ? -0.3f : i == 3 ? 0.3f : 0, i == 4 ? 0.3f : 0, 0);
                EngineHost.RegisterPrefab(leaf, () => Leaf(leaf, pos));
            }
        }

        static readonly GameItemID[] SpaItems = { GameItemID.spa_brush, GameItemID.spa_soap, GameItemID.spa_nozzle, GameItemID.spa_towel, GameItemID.spa_perfume };

        /// <summary>
        /// The spa pet is made by the scene. The nozzle, towel and perfume count while over a box
        /// round the pet and the way from the tools to it (main camera), behind the pet (z 1), so a
        /// tap on the pet still meets the pet first; the soap's five spots lie
        /// in a row on the UI over the pet (UI camera), so that a drag from the soap meets only the
        /// spot it ends on.
        /// </summary>
        static void Spa()
        {
            Scene("Spa", root =>
            {
                Scenes.Cameras(root);
                ClinicArea.ProcessBar(root.Find("UICamera"));
                foreach (GameItemID id in new[] { GameItemID.spa_nozzle, GameItemID.spa_towel, GameItemID.spa_perfume })
                {
                    GameObject area = Obj(id + "_Area", root, typeof(BoxCollider), F("center", new Vector3(0.4f, 0, 1)), F("size", new Vector3(2, 3, 1)),
                        typeof(GameItemIDColliderObject), F("m_GameItemID", id));
                    if (id == GameItemID.spa_towel)
                        area.AddComponent<MeshRenderer>();
                }
                GameObject canvas = Scenes.UICanvas(root).gameObject;
                Scenes.BackButton(canvas.transform);
                GameObject spots = Obj("Spots", canvas.transform);
                for (int i = 0; i < 5; i++)
                    Obj("Spot_" + (i + 1), spots.transform, typeof(BoxCollider), F("size", new Vector3(30, 30, 1))).transform.localPosition = new Vector3(412 + 50 * i, 384, 0);
                GameObject popups = Obj("Popups", canvas.transform);
                Tool(GameItemID.spa_brush, canvas, new Vector3(512, 540, 0), typeof(SpaBrushDragButton));
                Add(Tool(GameItemID.spa_soap, canvas, new Vector3(512, 300, 0), typeof(SpaSoapDragButton)), typeof(Image), typeof(SpaSoapDragButton),
                    F("m_Popup", new[] { new Sprite() }), F("m_PopupParent", popups.transform), F("m_BoxColliderParent", spots.transform));
                GameObject nozzle = Tool(GameItemID.spa_nozzle, canvas, new Vector3(560, 384, 0), typeof(SpaNozzleDragButton));
                Add(nozzle, typeof(Image), typeof(SpaNozzleDragButton), F("m_ColiderPoint", Obj("ColiderPoint", nozzle.transform).transform),
                    F("m_Particle", Obj("Spray", nozzle.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>()),
                    F("m_Anim_Particle", Obj("Drops", nozzle.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>()),
                    F("m_Tail_Particle", Obj("Tail", nozzle.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>()));
                Tool(GameItemID.spa_towel, canvas, new Vector3(560, 330, 0), typeof(SpaTowelDragButton));
                GameObject perfume = Tool(GameItemID.spa_perfume, canvas, new Vector3(560, 440, 0), typeof(SpaPerfumeDragButton));
                Add(perfume, typeof(SpaPerfumeDragButton), F("m_Perticle", Obj("Spray", perfume.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>()));
                Obj("Scene_Check", canvas.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Scene_Check)).transform.localPosition = new Vector3(980, 700, 0);
            }, typeof(GameSpaSceneManager), typeof(SpaWaterTracescontrol));
        }

        /// <summary>
        /// A spa tool on the UI, named after its item, with the point whose screen position it tests.
        /// </summary>
        static GameObject Tool(GameItemID id, GameObject canvas, Vector3 pos, System.Type type)
        {
            GameObject tool = Obj(id.ToString(), canvas.transform, typeof(RectTransform), F("sizeDelta", new Vector2(80, 80)));
            tool.transform.localPosition = pos;
            return Add(tool, type, F("m_ItemID", id), F("m_TriggerPoint", Obj("TriggerPoint", tool.transform).transform));
        }

        /// <summary>
        /// A leaf on the head bone: the brush hits the collider on its child and destroys the leaf.
        /// </summary>
        static GameObject Leaf(string name, Vector3 pos)
        {
            GameObject leaf = Obj(name, null, typeof(GameItemIDColliderObject), F("m_GameItemID", GameItemID.spa_brush));
            leaf.transform.localPosition = pos;
            Obj("Leaf", leaf.transform, typeof(BoxCollider), F("size", Vector3.one * 0.3f), typeof(GameItemIDColliderObject), F("m_GameItemID", GameItemID.spa_brush));
            return leaf;
        }

        /// <summary>
        /// The pet (the main character) at the centre; the foods in the tray grid at the right, each
        /// with its count label, five a page (the grid shows page one at 325, page two at 1125); the
        /// hint bubble. No mouth target: the foods aim at the screen centre.
        /// </summary>
        static void Feed()
        {
            Scene("Feed", root =>
            {
                Scenes.Cameras(root);
                ClinicArea.ProcessBar(root.Find("UICamera"));
                GameObject canvas = Scenes.UICanvas(root).gameObject;
                Scenes.BackButton(canvas.transform);
                GameObject grid = Obj("Grid", canvas.transform);
                grid.transform.localPosition = new Vector3(0, 325, 0);
                for (int i = 0; i < 10; i++)
                {
                    GameItemID id = GameItemID.Feed_001 + i;
                    GameObject slot = Obj("Slot_" + (i + 1), grid.transform);
                    slot.transform.localPosition = new Vector3(900, 620 - 100 * (i % 5) - 325 - (i / 5) * 800, 0);
                    GameObject food = Obj(id.ToString(), slot.transform);
                    GameObject count = Obj("Count", food.transform, typeof(Text));
                    Add(food, typeof(Image), typeof(FeedItemDragBase), F("m_ItemID", id), F("mNumText", count.GetComponent<Text>()));
                }
                Obj("Grid_Prev", canvas.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Grid_Prev)).transform.localPosition = new Vector3(900, 710, 0);
                Obj("Grid_Next", canvas.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Grid_Next)).transform.localPosition = new Vector3(900, 130, 0);
                GameObject bubble = Obj("PromptBubble", canvas.transform, typeof(Image));
                GameObject icon = Obj("Icon", bubble.transform, typeof(Image));
                bubble.SetActive(false);
                Add(root.gameObject, typeof(GameFeedSceneManager), F("UIGrid", grid),
                    typeof(PromptBubbleManager), F("m_Bubble", bubble), F("m_Icon", icon.GetComponent<Image>()));
            }, typeof(GameFeedSceneManager), typeof(PromptBubbleManager));
        }
    }
}
