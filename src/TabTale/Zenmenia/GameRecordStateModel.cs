using UnityEngine;

namespace TabTale.Zenmenia
{
    /// <summary>
    /// The game's save record: values by key (flags, counters, JSON strings), kept in PlayerPrefs
    /// so they outlast the run. A missing key reads as false, 0 or "".
    /// </summary>
    public class GameRecordStateModel
    {
        public bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key) != 0;
        }

        public int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public void SetData(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public void SetData(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public void SetData(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        /// <summary>
        /// Minutes played, over all sessions.
        /// </summary>
        public int DurationTime
        {
            get { return GetInt("DurationTime"); }
            set { SetData("DurationTime", value); }
        }

        /// <summary>
        /// Room items taken from the bar and placed.
        /// </summary>
        public int HomeGiftUsed
        {
            get { return GetInt("HomeGiftUsed"); }
            set { SetData("HomeGiftUsed", value); }
        }

        /// <summary>
        /// Room items put back into the bar.
        /// </summary>
        public int HomeGiftRemoved
        {
            get { return GetInt("HomeGiftRemoved"); }
            set { SetData("HomeGiftRemoved", value); }
        }

        /// <summary>
        /// Gift boxes opened.
        /// </summary>
        public int HomeGiftOpened
        {
            get { return GetInt("HomeGiftOpened"); }
            set { SetData("HomeGiftOpened", value); }
        }
    }
}
