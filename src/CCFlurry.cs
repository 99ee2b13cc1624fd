using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Analytics events: a name with key/value parameters, logged as "[analytics] name {k: v, ...}".
/// Timed events log their duration in seconds when they end.
/// </summary>
public static class CCFlurry
{
    static Dictionary<string, float> m_TimedEvents = new Dictionary<string, float>();

    public static void Count(string eventName)
    {
        Count(eventName, new object[0]);
    }

    public static void Count(string eventName, string key, object value)
    {
        Count(eventName, new object[] { key, value });
    }

    /// <param name="parameters">key, value, key, value...</param>
    public static void Count(string eventName, object[] parameters)
    {
        StringBuilder text = new StringBuilder("[analytics] ").Append(eventName);
        if (parameters.Length > 0)
        {
            text.Append(" {");
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                if (i > 0)
                    text.Append(", ");
                text.Append(parameters[i]).Append(": ").Append(parameters[i + 1]);
            }
            text.Append("}");
        }
        Debug.Log(text.ToString());
    }

    /// <summary>
    /// The event with the launch info added: the session number and the minutes played.
    /// </summary>
    public static void CountWithLuanchInfo(string eventName)
    {
        CountWithLuanchInfo(eventName, new object[0]);
    }

    public static void CountWithLuanchInfo(string eventName, object[] parameters)
    {
        List<object> all = new List<object>(parameters);
        all.Add("Session_Number");
        all.Add(CCBehavior.SessionNumber);
        if (CCBehavior.Instance != null)
        {
            all.Add("Game_Duration");
            all.Add(CCBehavior.GameDuration);
        }
        Count(eventName, all.ToArray());
    }

    public static void TimeStart(string eventName)
    {
        m_TimedEvents[eventName] = Time.time;
        Count(eventName, "Timed", "Start");
    }

    public static void TimeEnd(string eventName)
    {
        float start;
        if (!m_TimedEvents.TryGetValue(eventName, out start))
            return;
        m_TimedEvents.Remove(eventName);
        Count(eventName, "Duration", Time.time - start);
    }

    /// <summary>
    /// The scene's analytics name, e.g. "Spa".
    /// </summary>
    public static string SceneName(GameSceneID id)
    {
        return id.ToString();
    }

    public static string GetSceneState(bool locked)
    {
        return locked ? "Locked" : "Unlocked";
    }

    /// <summary>
    /// The timed-event name of a scene visit, e.g. "PartyDesign_Locked_Duration".
    /// </summary>
    public static string SceneDurationKey(string sceneKey, bool locked)
    {
        return string.Format("{0}_{1}_Duration", sceneKey, GetSceneState(locked));
    }

    public static void OnPurchase(string key, StoreType store)
    {
        Count("Purchase", new object[] { "Scene", key, "Store", store });
    }

    public static void OnPurchase(GameSceneID scene, StoreType store)
    {
        OnPurchase(SceneName(scene), store);
    }

    public static void OnStoreClick(string store, string item)
    {
        Count("Store_Click", new object[] { "Store", store, "Item", item });
    }

    public static void RewardedVideosImpression(string name)
    {
        Count("Rewarded_Videos_Impression", "Name", name);
    }

    public static void RewardedVideosClicked(string name)
    {
        Count("Rewarded_Videos_Clicked", "Name", name);
    }
}
