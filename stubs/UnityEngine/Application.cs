// Stand-in for UnityEngine.Application and UnityEngine.SystemLanguage (Unity engine): the app's version, the device
// language (HOST: settable, English unless set) and Quit (the app closes: Engine.Quit).
namespace UnityEngine
{
    public enum SystemLanguage { English, Vietnamese, Unknown }

    public static class Application
    {
        public static string version => "1.0";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static void Quit() => Engine.Quit();
    }
}
