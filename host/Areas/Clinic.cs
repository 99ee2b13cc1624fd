// Builders for the Clinic scene and the shared progress bar, gift and checklist, issue 6.
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static class ClinicArea
    {
        public static void Register()
        {
        }
    }
}
