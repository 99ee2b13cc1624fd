// The scenes and prefabs the jobs load, in the plainest form the code reads.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TabTale.Zenmenia;
using static Host.Build;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            EngineHost.RegisterScene("CoverPage", CoverPage);
            foreach (string name in new[] { "OpenAnim", "HomeSelect", "Home", "HomePlay", "Dress", "Clinic", "Feed", "Spa", "Sing", "Party" })
            {
                string scene = name;
                EngineHost.RegisterScene(scene, () => Bare(scene));
            }
            EngineHost.RegisterPrefab("player", Player);
            for (int i = 1; i <= 4; i++)
            {
                string pet = string.Format("pet_{0:D3}", i);
                EngineHost.RegisterPrefab(pet, () => Pet(pet));
            }
            EngineHost.RegisterPrefab("UI Scene Transition", () => Obj("UI Scene Transition", null, typeof(Canvas)));
            IntroMapArea.Register();
            PopupsArea.Register();
            ClinicArea.Register();
            SpaFeedArea.Register();
            DressHomePlayArea.Register();
            HomeArea.Register();
            SingPartyArea.Register();
            AppWideArea.Register();
        }

        /// <summary>
        /// GameMainController and the app-wide views that belong to no one scene.
        /// </summary>
        public static void BuildStart()
        {
            GameObject root = new GameObject("GameMain");
            root.SetActive(false);
            Obj("CharacterManager", root.transform, typeof(CCCharacterManager));
            Obj("EventSystem", root.transform, typeof(EventSystem));
            GameObject canvas = Obj("Canvas_Mask", root.transform, typeof(Canvas));
            GameObject mask = Obj("ScreenMask", canvas.transform, typeof(Image));
            mask.SetActive(false);
            GameObject maskControl = Obj("ScreenMaskControl", canvas.transform, typeof(ScreenMaskControl), F("m_ScreenMask", mask));
            Add(root, typeof(GameMainController), F("m_ScreenMask", maskControl.GetComponent<ScreenMaskControl>()), typeof(CCBehavior), typeof(GamePluginManager));
            AppWideArea.BuildStart(root.transform);
            root.SetActive(true);
        }

        public static void Cameras(Transform root)
        {
            GameObject main = Obj("Main Camera", root, "MainCamera", typeof(Camera));
            main.transform.position = new Vector3(0, 0, -10);
            // The canvases are laid out in pixels at a hundredth of a unit each, as the game's
            // canvases are, so what moves at so many units a second keeps the game's pace; the UI
            // camera looks at them from their own rectangle.
            GameObject ui = Obj("UICamera", root, typeof(Camera), F("orthographic", true), F("orthographicSize", Screen.height / 200f));
            ui.transform.position = new Vector3(Screen.width / 200f, Screen.height / 200f, -1);
        }

        /// <summary>
        /// The scene's UI canvas: its origin at the screen's bottom left, a pixel a hundredth of a unit.
        /// </summary>
        public static Transform UICanvas(Transform root)
        {
            Transform canvas = Obj("Canvas_UI", root, "Canvas_UI", typeof(Canvas)).transform;
            canvas.localScale = Vector3.one / 100;
            return canvas;
        }

        /// <summary>
        /// The more-apps button of the cover page and the map.
        /// </summary>
        public static void MoreApps(Transform canvas)
        {
            GameObject more = Obj("More_Apps", canvas, typeof(Image), typeof(MoreAppFlurry), typeof(Button));
            more.transform.localPosition = new Vector3(950, 700, 0);
            more.GetComponent<Button>().onClick.AddListener(more.GetComponent<MoreAppFlurry>().OnClick);
        }

        /// <summary>
        /// An activity's way back to the map, at the top left.
        /// </summary>
        public static void BackButton(Transform canvas)
        {
            Obj("Scene_Back", canvas, typeof(Image), typeof(GameLoadSceneButton),
                F("m_ButtonID", GameButtonID.Scene_Back), F("m_SceneID", GameSceneID.Map)).transform.localPosition = new Vector3(50, 720, 0);
        }

        static void Bare(string name)
        {
            Scene(name, Cameras);
        }

        static void CoverPage()
        {
            Scene("CoverPage", root =>
            {
                Cameras(root);
                GameObject canvas = UICanvas(root).gameObject;
                // Play at the bottom centre, sound at the top left, more apps at the top right.
                Obj("Scene_Back", canvas.transform, typeof(Image), typeof(GameLoadSceneButton),
                    F("m_ButtonID", GameButtonID.Scene_Back), F("m_SceneID", GameSceneID.OpenAnim), F("EnableBackService", false)).transform.localPosition = new Vector3(512, 150, 0);
                Obj("SoundButton", canvas.transform, typeof(Image), typeof(SoundButtonView)).transform.localPosition = new Vector3(60, 700, 0);
                MoreApps(canvas.transform);
            }, typeof(GameCoverPageManager));
        }

        /// <summary>
        /// The shared pet rig: the bones the character code finds by name.
        /// </summary>
        static GameObject Player()
        {
            // The capsule stands on the pet's feet (its origin), as the Home floor does, and reaches a
            // little under them so that a touch at the origin lands on it.
            GameObject player = Obj("player", null, typeof(CCCharacterControl), typeof(CapsuleCollider), F("center", new Vector3(0, 0.9f, 0)), F("height", 2.2f), typeof(Animation));
            // The touch sits under the collider's object and over the bones it measures
            // (CCCharacterTouch.GetTouchPart): feet below the spine, body up to the neck, head above.
            GameObject bip = Obj("Bip001", player.transform);
            GameObject pelvis = Obj("Bip001 Pelvis", bip.transform);
            GameObject spine = Obj("Bip001 Spine", pelvis.transform);
            spine.transform.localPosition = new Vector3(0, 0.5f, 0);
            GameObject neck = Obj("Bip001 Neck1", spine.transform);
            neck.transform.localPosition = new Vector3(0, 0.7f, 0);
            Obj("Bip001 Head", neck.transform, "Head_Bone").transform.localPosition = new Vector3(0, 0.3f, 0);
            Add(bip, typeof(CCCharacterBoneControl),
                F("m_MainBone", pelvis), F("m_Neck", neck), F("m_Body_Center", spine), typeof(CCCharacterTouch));
            return player;
        }

        static GameObject Pet(string name)
        {
            GameObject pet = Obj(name, null);
            GameObject body = Obj("body", pet.transform, "Body_Model", typeof(SkinnedMeshRenderer));
            Obj("head", pet.transform, "Head_Model", typeof(SkinnedMeshRenderer));
            Add(pet, typeof(CCCharacterBody), F("Body", body), F("m_bodyMeshRenderer", body.GetComponent<SkinnedMeshRenderer>()));
            return pet;
        }
    }
}
