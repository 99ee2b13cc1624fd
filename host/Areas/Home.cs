// Builders for the Home scene, issues 9 and 10.
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static class HomeArea
    {
        public static void Register()
        {
        }
    }
}
