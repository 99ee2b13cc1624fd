// Builders for the Sing and Party scenes, issue 11.
using System;
using UnityEngine;
using UnityEngine.UI;
using TabTale.Zenmenia;
using static Host.Build;

namespace Host
{
    public static class SingPartyArea
    {
        const int VolumeLights = 12;

        public static void Register()
        {
            EngineHost.RegisterScene("Sing", Sing);
            EngineHost.RegisterScene("Party", Party);
            EngineHost.RegisterPrefab("party_item", PartyItem);
        }

        /// <summary>
        /// The sing room: the scene manager hears through the microphone controller on its own
        /// object and plays the take back through its AudioSource; the volume bar's lights.
        /// </summary>
        static void Sing()
        {
            Scene("Sing", root =>
            {
                Scenes.Cameras(root);
                Scenes.BackButton(Scenes.UICanvas(root));
                GameObject bar = Obj("VolumeEffectController", root);
                VolumeEffect[] lights = new VolumeEffect[VolumeLights];
                for (int i = 0; i < VolumeLights; i++)
                {
                    lights[i] = Obj("VolumeEffect_" + (i + 1), bar.transform, typeof(MeshRenderer), typeof(VolumeEffect),
                        F("EffectOn", Resources.Load<Material>("EffectOn")), F("EffectOff", Resources.Load<Material>("EffectOff"))).GetComponent<VolumeEffect>();
                }
                Add(bar, typeof(VolumeEffectController), F("mEffects", lights));
            }, typeof(GameSingSceneManager), typeof(MicrophoneController), typeof(AudioSource));
        }

        /// <summary>
        /// The party: the room's first decoration (PartyBuildControl), the build UI (category
        /// tabs, item list and Party_Start), and the dance UI (play items and guest buttons), shown
        /// by PartyPlayControl when the party starts. The camera follows CameraPos, which the
        /// camera clips animate, and looks at the row of pets (PartyCharacterControl) from in front.
        /// The build UI sits at the right edge, which it leaves by sliding right (PartyUIControl.Hide).
        /// </summary>
        static void Party()
        {
            Scene("Party", root =>
            {
                Scenes.Cameras(root);
                GameObject cameraPos = Obj("CameraPos", root, typeof(Animation));
                cameraPos.transform.localPosition = new Vector3(0, 1, -6);
                GameObject target = Obj("CameraTarget", root);
                target.transform.localPosition = new Vector3(0, 0.5f, 0);
                GameObject light = Obj("SceneLight", root);
                GameObject build = Obj("PartyBuild", root);
                Add(build, typeof(PartyBuildControl), F("m_floor", Obj("party_floor_01", build.transform)), F("m_wall", Obj("party_wallpaper_01", build.transform)),
                    F("m_sofa", Obj("party_sofa_01", build.transform)), F("m_balloon", Obj("party_balloon_01", build.transform)),
                    F("m_audio", Obj("party_audio_01", build.transform)), F("m_light", Obj("party_light_01", build.transform)));
                GameObject canvas = Scenes.UICanvas(root).gameObject;

                Scenes.BackButton(canvas.transform);
                GameObject ui = Obj("PartyUI", canvas.transform);
                // The list's visible area runs down the screen's height (CCScrollControl.ViewLength).
                GameObject scroll = Obj("ItemScroll", ui.transform, typeof(RectTransform), F("pivot", new Vector2(0, 1)), F("sizeDelta", new Vector2(130, Screen.height)),
                    typeof(CCScrollControl), F("m_Vertical", true), typeof(ScrollRect));
                scroll.transform.localPosition = new Vector3(780, Screen.height, 0);
                Obj("Grid", scroll.transform, typeof(RectTransform), typeof(GridLayoutGroup));
                foreach (PartyCategory category in Enum.GetValues(typeof(PartyCategory)))
                {
                    GameObject tab = Obj(category.ToString(), ui.transform, typeof(Image));
                    tab.transform.localPosition = new Vector3(970, 720 - 100 * (int)category, 0);
                    Add(tab, typeof(PartyCategoryButton), F("m_Category", category), F("m_FinishFlag", Obj("Finish", tab.transform)),
                        F("m_SoundType", GameAudioType.Button_Partybulid_Category));
                }
                Obj("Party_Start", ui.transform, typeof(Image), typeof(CCButton), F("m_ButtonID", GameButtonID.Party_Start)).transform.localPosition = new Vector3(660, 60, 0);
                Add(ui, typeof(PartyUIControl), F("m_ScrollControl", scroll.GetComponent<CCScrollControl>()));

                GameObject play = Obj("PartyPlay", canvas.transform);
                play.SetActive(false);
                GameItemID[] items = { GameItemID.Party_Bell, GameItemID.Party_Caidai, GameItemID.Party_Bubble, GameItemID.Party_Star, GameItemID.Party_Fangk };
                for (int i = 0; i < items.Length; i++)
                    Obj(items[i].ToString(), play.transform, typeof(Image), typeof(PartyPlayItemButton), F("m_ItemID", items[i]), F("m_SoundType", GameAudioType.Button_Partyplay_Item))
                        .transform.localPosition = new Vector3(960, 700 - 110 * i, 0);
                for (GameCharacterID pet = GameCharacterID.Character_1; pet <= GameCharacterID.Character_4; pet++)
                {
                    GameObject button = Obj(pet.ToString(), play.transform, typeof(Image));
                    button.transform.localPosition = new Vector3(300 + 140 * (int)pet, 80, 0);
                    Add(button, typeof(PartyCharacterButton), F("m_CharacterID", pet), F("m_selectedSign", Obj("Selected", button.transform)));
                }
                Add(play, typeof(PartyPlayControl));

                Add(root.gameObject, typeof(PartyCharacterControl), typeof(PartySceneManager), F("m_Play", play.GetComponent<PartyPlayControl>()),
                    F("m_PartyPlayControl", play.GetComponent<PartyPlayControl>()), F("m_Build", ui.GetComponent<PartyUIControl>()),
                    F("m_CameraPos", cameraPos.transform), F("m_CameraTarget", target.transform),
                    F("m_CameraAnim", cameraPos.GetComponent<Animation>()), F("m_SceneLight", light));
            });
        }

        /// <summary>
        /// One item of the party list: its picture and the selected mark.
        /// </summary>
        static GameObject PartyItem()
        {
            GameObject item = Obj("party_item", null);
            GameObject image = Obj("Image", item.transform, typeof(Image));
            GameObject selected = Obj("Selected", item.transform);
            selected.SetActive(false);
            // Items are picked by a tap; a drag along the list scrolls it.
            return Add(item, typeof(PartyItemButton), F("m_DefaultDragType", ScrollMoveType.Horizontal), F("m_image", image.GetComponent<Image>()), F("m_selected", selected),
                F("m_SoundType", GameAudioType.Button_Partybulid_Item));
        }
    }
}
