// Stand-ins for I2 Localization (I2.Loc.SetLanguage) and TextMesh Pro (TMPro). SetLanguage makes
// its _Language the current language; TMPro is only imported by the game.
namespace I2.Loc
{
    public class SetLanguage : UnityEngine.MonoBehaviour
    {
        public static string CurrentLanguage;
        public string _Language;

        public void ApplyLanguage()
        {
            CurrentLanguage = _Language;
            UnityEngine.PlayerReport.Add("language " + _Language);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI { }
}
