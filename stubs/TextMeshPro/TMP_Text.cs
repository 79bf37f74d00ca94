// Stand-in for the TextMeshPro plug-in (TMPro): the text, its colour, how many characters show, SetText with numbers.
using System.Globalization;
using System.Text.RegularExpressions;

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = string.Empty;
        public int maxVisibleCharacters = 99999;

        /// <summary>Puts the numbers into {0} and {1}; {0:2} gives two decimals.</summary>
        public void SetText(string format, float arg0, float arg1 = 0)
        {
            var args = new[] { arg0, arg1 };
            text = Regex.Replace(format ?? string.Empty, @"\{(\d)(?::(\d+))?\}", m =>
                args[int.Parse(m.Groups[1].Value) % 2].ToString(m.Groups[2].Success ? "F" + m.Groups[2].Value : "0.###", CultureInfo.InvariantCulture));
        }
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }
}
