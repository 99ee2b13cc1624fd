// Builders for the Sing and Party scenes, issue 11.
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static class SingPartyArea
    {
        public static void Register()
        {
        }
    }
}
