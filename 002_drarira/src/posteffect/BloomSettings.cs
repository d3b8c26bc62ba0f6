using System.Collections.Generic;

namespace drarira.posteffect
{
    /// <summary>
    /// The six values BloomPostEffect reads (those of the XNA Bloom sample), with presets by name.
    /// </summary>
    public class BloomSettings
    {
        public static Dictionary<string, BloomSettings> settings;

        public float BloomThreshold, BlurAmount, BloomIntensity, BaseIntensity, BloomSaturation, BaseSaturation;

        BloomSettings(float threshold, float blur, float bloom, float bas, float bloomSat, float baseSat)
        {
            BloomThreshold = threshold;
            BlurAmount = blur;
            BloomIntensity = bloom;
            BaseIntensity = bas;
            BloomSaturation = bloomSat;
            BaseSaturation = baseSat;
        }

        public static void init()
        {
            settings = new Dictionary<string, BloomSettings>();
            settings["Subtle"] = new BloomSettings(0.5f, 2, 1, 1, 1, 1);
            // The stage backgrounds' own values are not in the sources: the sample's Default.
            foreach (string name in new string[] { "background1_1", "background1_2", "background2", "background3", "background5_0", "background5_1" })
            {
                settings[name] = new BloomSettings(0.25f, 4, 1.25f, 1, 1, 1);
            }
        }
    }
}
