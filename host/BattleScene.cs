// The host's battle scene (LoadingGamePlay) and its Resources.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class BattleScene
{
    public static void Register()
    {
        SceneManager.RegisterScene("LoadingGamePlay", () => { });
    }
}
