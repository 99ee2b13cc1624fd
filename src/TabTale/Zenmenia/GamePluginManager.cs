/*
 * On registration it fills the device-model lists used to flip camera image scale, picks the game
 * language and sets GameLocalization, then dispatches the local notification request. Each of the
 * four scale properties returns 1 or -1 for one camera axis: it starts from a default and negates
 * once if the device model contains any listed name. The language comes from the Android locale
 * string on Android and from Application.systemLanguage elsewhere, with English as the fallback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TabTale;
using System;

namespace TabTale.Zenmenia
{
	public class GamePluginManager:GameView
	{
        private List<string> listFrontCamScaleXReverseDevices;
        private List<string> listFrontCamScaleYReverseDevices;
        private List<string> listBackCamScaleXReverseDevices;
        private List<string> listBackCamScaleYReverseDevices;

        [Inject]
        public RequestGeneralLocalNotificationSignal requestGeneralLocalNotificationSignal { get; set; }

        protected override void OnRegister ()
		{
			base.OnRegister ();
            
            // The lists must be filled before any scale getter runs, since the getters iterate
            // them.
            InitScaleReverseDevices();
            InitLanguage();
            requestGeneralLocalNotificationSignal.Dispatch();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        private void InitScaleReverseDevices()
        {
            listFrontCamScaleXReverseDevices = new List<string>();
            listFrontCamScaleYReverseDevices = new List<string>();
            listBackCamScaleXReverseDevices = new List<string>();
            listBackCamScaleYReverseDevices = new List<string>();

            // Matching uses Contains on SystemInfo.deviceModel, so any model string that includes
            // one of these substrings counts.
            listFrontCamScaleXReverseDevices.Add("Amazon KF");
            listFrontCamScaleXReverseDevices.Add("KFJW");

            listFrontCamScaleYReverseDevices.Add("Amazon KF");
            listFrontCamScaleYReverseDevices.Add("KFJW");

            listBackCamScaleXReverseDevices.Add("Amazon KF");
            listBackCamScaleXReverseDevices.Add("Nexus 5X");

            listBackCamScaleYReverseDevices.Add("Amazon KF");
            listBackCamScaleYReverseDevices.Add("Nexus 5X");
        }

        public float FrontCamScaleXReverse
        {
            get
            {
                // Example: on Android the default is -1 and a model containing KFJW flips it to 1;
                // off Android a listed model gives -1 and any other gives 1.
                float ReverseValue = (Application.platform != RuntimePlatform.Android) ? 1.0f : -1.0f;

                foreach (string deviceName in listFrontCamScaleXReverseDevices)
                {
                    if (SystemInfo.deviceModel.Contains(deviceName))
                    {
                        ReverseValue = -ReverseValue;
                        // Leaving at the first match keeps a model that contains two listed names
                        // from flipping back.
                        break;
                    }
                }

                return ReverseValue;
            }
        }

        public float FrontCamScaleYReverse
        {
            get
            {
                // The front Y and back X axes start at 1 on every platform; only listed models get
                // -1.
                float ReverseValue = 1.0f;

                foreach (string deviceName in listFrontCamScaleYReverseDevices)
                {
                    if (SystemInfo.deviceModel.Contains(deviceName))
                    {
                        ReverseValue = -ReverseValue;
                        break;
                    }
                }

                return ReverseValue;
            }
        }

        public float BackCamScaleXReverse
        {
            get
            {
                float ReverseValue = 1.0f;

                foreach (string deviceName in listBackCamScaleXReverseDevices)
                {
                    if (SystemInfo.deviceModel.Contains(deviceName))
                    {
                        ReverseValue = -ReverseValue;
                        break;
                    }
                }

                return ReverseValue;
            }
        }

        public float BackCamScaleYReverse
        {
            get
            {
                // Example: an Android model containing Nexus 5X starts at -1 and flips to 1.
                float ReverseValue = (Application.platform != RuntimePlatform.Android) ? 1.0f : -1.0f;

                foreach (string deviceName in listBackCamScaleYReverseDevices)
                {
                    if (SystemInfo.deviceModel.Contains(deviceName))
                    {
                        ReverseValue = -ReverseValue;
                        break;
                    }
                }

                return ReverseValue;
            }
        }

        private GameLanguage mLanguage;

        public GameLanguage Language
        {
            get { return mLanguage; }
        }

        private void InitLanguage()
        {
            // English stays selected when no rule below matches.
            mLanguage = GameLanguage.English;

            if (Application.platform == RuntimePlatform.Android)
            {
                string language = TallenorCommonAndroid.GetCurrentLanguage();

                // Prefix checks order the Chinese cases: zh_CN is simplified, zh_TW and zh_HK are
                // traditional, and any other zh_ locale such as zh_SG stays English.
                if (language.StartsWith("zh_CN"))
                {
                    mLanguage = GameLanguage.ChineseSimplified;
                }
                else if (language.StartsWith("ja"))
                {
                    mLanguage = GameLanguage.Japanese;
                }
                else if (language.StartsWith("ko"))
                {
                    mLanguage = GameLanguage.Korean;
                }
                else if (language.StartsWith("zh_TW") || language.StartsWith("zh_HK"))
                {
                    mLanguage = GameLanguage.ChineseTraditional;
                }
                else if (language.StartsWith("ru"))
                {
                    mLanguage = GameLanguage.Russia;
                }
            }
            else
            {
                // Only SystemLanguage.Chinese maps to simplified; every value not listed,
                // including Unity's separate ChineseSimplified and ChineseTraditional, keeps
                // English.
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.Chinese:
                        mLanguage = GameLanguage.ChineseSimplified;
                        break;

                    case SystemLanguage.Japanese:
                        mLanguage = GameLanguage.Japanese;
                        break;

                    case SystemLanguage.Korean:
                        mLanguage = GameLanguage.Korean;
                        break;


                    case SystemLanguage.Russian:
                        mLanguage = GameLanguage.Russia;
                        break;

                }
            }

            // Marks localization as chosen; the switch below maps each GameLanguage to its
            // localization key, with language_en for English and anything else.
            GameLocalization.localizationHasBeenSet = true;

            switch (mLanguage)
            {
                case GameLanguage.ChineseSimplified:
                    GameLocalization.language = "language_zh_hans";
                    break;

                case GameLanguage.Japanese:
                    GameLocalization.language = "language_ja";
                    break;

                case GameLanguage.Korean:
                    GameLocalization.language = "language_ko";
                    break;

                case GameLanguage.ChineseTraditional:
                    GameLocalization.language = "language_zh_hant";
                    break;

                case GameLanguage.Russia:
                    GameLocalization.language = "language_ru";
                    break;

                default:
                    GameLocalization.language = "language_en";
                    break;
            }
        }

      
        public bool IsGFWCustomized
        {
            get 
            {
                // Always false.
                return false;
            }
        }



		}
}
