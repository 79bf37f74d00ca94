// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio): audio is a device, so a played sound is printed.
using System;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
        {
            Console.WriteLine("sound: " + sType + (delaySoundTime > 0 ? " (delay " + delaySoundTime + "s)" : string.Empty));
        }
    }
}
