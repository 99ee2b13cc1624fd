// Builders for OpenAnim and HomeSelect (the map), issue 4.
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static class IntroMapArea
    {
        public static void Register()
        {
        }
    }
}
