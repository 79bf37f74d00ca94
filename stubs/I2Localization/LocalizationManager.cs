// Stand-in for the I2 Localization plug-in (I2.Loc): terms come from the project's term file, a plain CSV
// (term,translation) in the streaming assets; a term it does not hold comes back as the term itself.
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string GetTermTranslation(string Term)
        {
            var file = Path.Combine(Application.streamingAssetsPath, "Localization.csv");
            if (Term != null && File.Exists(file))
                foreach (var line in File.ReadAllLines(file))
                {
                    int comma = line.IndexOf(',');
                    if (comma > 0 && line.Substring(0, comma) == Term) return line.Substring(comma + 1);
                }
            return Term;
        }
    }
}
