// The host's Menu and SelectStage scenes and their Resources, built in code (the Unity scenes and prefabs are
// not part of the project); art is blank.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class MenuScenes
{
    public static void Register()
    {
        // Set at the start of registration, before either scene callback is registered.
        Build.Lengths["SelectStageController.textMeshSupport"] = 3;
        // Each scene name is paired with one of the builder methods below.
        SceneManager.RegisterScene("Menu", Menu);
        SceneManager.RegisterScene("SelectStage", SelectStage);
        Resources.Register("Menu/Setting", () => Build.Add<SettingController>("Setting", null).gameObject);
        Resources.Register("Tutorial", () => Build.Add<TutorialController>("Tutorial", null).gameObject);
        for (int i = 0; i < 5; i++)
        {
            // A fresh copy per pass gives each lambda its own number. Capturing the shared loop
            // variable i would make every background see 5.
            int map = i;
            // This registers five entries, "SelectStage/0" to "SelectStage/4", and each builds a
            // Background whose idMap is set to that number.
            Resources.Register("SelectStage/" + map, () => Build.Add<Background>("Background", null, "idMap", map).gameObject);
        }
        Resources.Register("SelectStage/Stage", () =>
        {
            // The BoxCollider is added to the bare object before StageController is attached.
            GameObject stage = Build.Obj("Stage");
            stage.AddComponent<BoxCollider>();
            return Build.Add<StageController>(stage).gameObject;
        });
        Resources.Register("SelectStage/Battle", () =>
        {
            GameObject battle = Build.Obj("Battle");
            // spriteBonus is a child of Battle with a tk2dSprite, and it is passed to the
            // BattleController's spriteBonus field.
            GameObject bonus = Build.Obj("spriteBonus", battle.transform);
            bonus.AddComponent<tk2dSprite>();
            return Build.Add<BattleController>(battle, "spriteBonus", bonus).gameObject;
        });
        // This registers thirty entries, "SkeletonEnemy/0" to "SkeletonEnemy/29". name is declared
        // inside the loop, so each lambda keeps its own string, and each load makes a new asset
        // with that name.
        for (int id = 0; id < 30; id++)
        {
            string name = "SkeletonEnemy/" + id;
            Resources.Register(name, () => new Spine.Unity.SkeletonDataAsset { name = name });
        }
    }

    // the objects that live for the whole game come with the first scene
    static void Menu()
    {
        // The long-lived managers are built only the first time Menu is built. Later visits skip
        // them and only add a new MenuController.
        if (GameObject.Find("GameManager") == null)
        {
            Build.Add<GameManager>("GameManager", null);
            Build.Add<AudioController>("AudioController", null);
            Build.Add<EventManager>("EventManager", null);
            // items.json is read from the program's base directory and reaches DataController as
            // the text of a TextAsset. If the file is missing, File.ReadAllText throws.
            string items = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "items.json"));
            Build.Add<DataController>("DataController", null, "textAssetInstance", new TextAsset(items));
            Build.Add<AdsVideoController>("AdsVideoController", null);
            Build.Add<CrashlyticsInit>("CrashlyticsInit", null);
            Build.Add<TestGame>("TestGame", null, "isTest", false);
        }
        Build.Add<MenuController>("Menu", null);
    }

    static void SelectStage()
    {
        Transform mid = Build.Obj("pointMid", null, "Info").transform;
        // The transform of the pointMid object is handed to SelectStageController as its pointMid
        // field.
        Build.Add<SelectStageController>("SelectStage", null, "pointMid", mid);
    }
}
