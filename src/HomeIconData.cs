/*
 * Holds a prefab name and an icon name, fixed at construction; the constructor takes the prefab
 * name first, then the icon name.
 */
using UnityEngine;
using UnityEngine.UI;

class HomeIconData
{
    string mIconName;
    string mPrefabsName;
    public HomeIconData(string prefabs, string icon)
    {
        mIconName = icon;
        mPrefabsName = prefabs;
    }

    public string IconName
    {
        get { return mIconName; }
    }

    public string PrefabsName
    {
        get { return mPrefabsName; }
    }
}
