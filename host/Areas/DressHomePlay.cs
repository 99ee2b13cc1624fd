// Builders for the Dress and HomePlay scenes, issue 8.
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static class DressHomePlayArea
    {
        public static void Register()
        {
        }
    }
}
