// Builders for the popup and store prefabs, issue 5.
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static class PopupsArea
    {
        public static void Register()
        {
        }
    }
}
