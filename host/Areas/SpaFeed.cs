// Builders for the Spa and Feed scenes, issue 7.
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static class SpaFeedArea
    {
        public static void Register()
        {
        }
    }
}
