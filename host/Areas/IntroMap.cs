// Builders for OpenAnim and HomeSelect (the map), issue 4.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TabTale.Zenmenia;
using static Host.Build;

namespace Host
{
    public static class IntroMapArea
    {
        public static void Register()
        {
            EngineHost.RegisterScene("OpenAnim", OpenAnim);
            EngineHost.RegisterScene("HomeSelect", HomeSelect);
        }

        static void OpenAnim()
        {
            Scene("OpenAnim", root =>
            {
                Scenes.Cameras(root);
                GameObject canvas = Scenes.UICanvas(root).gameObject;
                GameObject skip = Obj("Go_Next", canvas.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Go_Next));
                skip.transform.localPosition = new Vector3(950, 60, 0);
                Obj("CameraPos", root);
                Obj("CameraTar", root).transform.position = new Vector3(0, 0, 5);
                Obj("CameraAnim", root, typeof(Animation));
                Obj("GirlAnim", root, typeof(Animation));
                Obj("DoorAnim", root, typeof(Animation));
                Add(root.gameObject, typeof(GameOpenAnimSceneManager),
                    F("m_CameraAnim", root.Find("CameraAnim").GetComponent<Animation>()),
                    F("m_GirlAnim", root.Find("GirlAnim").GetComponent<Animation>()),
                    F("m_DoorAnim", root.Find("DoorAnim").GetComponent<Animation>()),
                    F("m_CameraPos", root.Find("CameraPos")), F("m_CameraTar", root.Find("CameraTar")),
                    F("m_SkipBtn", skip));
            });
        }

        /// <summary>
        /// The map: a house per pet, each with two scene tiles (Party's entry is MapPartyView,
        /// under its tile's lock). A tile's button is named after its scene; its lock covers it.
        /// The map sits at local zero under a canvas whose origin is the screen's centre, where
        /// GameMapSelectManager brings it back from an activity; positions are in pixels from there.
        /// That canvas is nested in Canvas_UI, whose origin stays at the bottom left for the popups.
        /// </summary>
        static void HomeSelect()
        {
            Scene("HomeSelect", root =>
            {
                Scenes.Cameras(root);
                Transform canvas = Obj("Canvas_Map", Scenes.UICanvas(root), typeof(Canvas)).transform;
                canvas.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                Transform map = Obj("Map", canvas).transform;
                GameSceneID[] scenes = { GameSceneID.Home, GameSceneID.HomePlay, GameSceneID.Clinic, GameSceneID.Spa,
                    GameSceneID.Feed, GameSceneID.Dress, GameSceneID.Singroom, GameSceneID.Party };
                List<Transform> homes = new List<Transform>();
                for (int i = 0; i < scenes.Length; i++)
                {
                    // A house per column, its two tiles above and below its centre, where the gift car
                    // brings its gifts (MapGiftCarView.GetEndPos).
                    if (i % 2 == 0)
                        homes.Add(Obj("House_" + (i / 2 + 1), map).transform);
                    homes[i / 2].localPosition = new Vector3(-384 + 256 * (i / 2), 0, 0);
                    Vector3 pos = new Vector3(0, i % 2 == 0 ? 192 : -192, 0);
                    Tile(homes[i / 2], scenes[i], (GameCharacterID)(i / 2 + 1), pos);
                }
                Transform sign = Obj("SelectedSign", map).transform;
                // The car comes in from beyond one edge of its rectangle and leaves beyond the other
                // (MapGiftCarView.Awake: 150 inside each).
                Transform car = Obj("GiftCar", canvas, typeof(RectTransform), F("sizeDelta", new Vector2(Screen.width + 500, 200))).transform;
                car.localPosition = new Vector3(0, 316, 0);
                // The gift rides on the car until MoveGift arcs it to the pet's house.
                Transform carBody = Obj("Car", car).transform;
                GameObject gift = Obj("Gift", carBody, typeof(Image));
                gift.SetActive(false);
                Add(car.gameObject, typeof(MapGiftCarView), F("m_Car", carBody), F("m_Gift", gift.transform),
                    F("m_MoveSpeed", 5f), F("homes", homes));
                Scenes.MoreApps(canvas.parent);
                Add(root.gameObject, typeof(GameMapSelectManager), F("SelectedSign", sign), F("MoveTrans", map));
            });
        }

        static void Tile(Transform house, GameSceneID scene, GameCharacterID pet, Vector3 pos)
        {
            // Drawn in order: the tile's picture (and Party's countdown), its button (Party's within
            // its view), then its lock.
            Transform tile = Obj("Tile_" + scene, house).transform;
            tile.localPosition = pos;
            Image background = Obj("Background", tile, typeof(Image)).GetComponent<Image>();
            GameObject countDown = null;
            if (scene == GameSceneID.Party)
            {
                countDown = Obj("CountDown", tile, typeof(Text));
                Add(countDown, typeof(DailySendCountDown), F("m_CountDownText", countDown.GetComponent<Text>()));
                GameObject view = Obj("PartyView", tile, typeof(Image));
                Add(view, typeof(MapPartyView), F("m_Backgroud", view.GetComponent<Image>()),
                    F("m_TimeBackgroud", Obj("PartyTime", view.transform, typeof(Image)).GetComponent<Image>()), F("m_Collider", Obj("PartyBlock", view.transform)));
                Obj("Map_Party", view.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Map_Party));
            }
            else
                Obj(scene.ToString(), tile, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Map_EnterHome));
            // Party's lock waits out its timer over the tile; a paid activity's lock is a marker, so
            // the activity is entered and shows its lock popup there.
            GameObject lockCover = scene == GameSceneID.Party
                ? Obj(scene + "_Lock", tile, typeof(RectTransform), typeof(Image))
                : Obj(scene + "_Lock", tile, typeof(BoxCollider));
            Add(tile.gameObject, typeof(MapCharacterView), F("m_Backgroud", background),
                F("m_Collider", lockCover), F("m_CharacterParent", PetParent(tile)), F("m_CharacterID", pet),
                F("m_SceneID", scene), F("m_CountDownObj", countDown),
                F("m_StopPos", Obj("StopPos", tile).transform), F("m_TopPos", TopPos(tile)));
        }

        /// <summary>
        /// The top of the gift's arc from the car down to the house.
        /// </summary>
        static Transform TopPos(Transform tile)
        {
            Transform top = Obj("TopPos", tile).transform;
            top.localPosition = new Vector3(0, 150, 0);
            return top;
        }

        /// <summary>
        /// The tile's pet stands in world units on the canvas's hundredth-of-a-unit pixels.
        /// </summary>
        static Transform PetParent(Transform tile)
        {
            Transform pet = Obj("Pet", tile).transform;
            pet.localScale = Vector3.one * 100;
            return pet;
        }
    }
}
