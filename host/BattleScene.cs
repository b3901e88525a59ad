// The host's battle scene (LoadingGamePlay, whose loader script is missing, so it builds the battle directly) and the
// battle's Resources (maps, enemies, traps, drops, effects, dialogs), built in code; art is blank. Pivots are at the
// feet: the ground's top is y = -2.1, the player starts at x = -3, the portal and bosses appear at x = 8.
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Registers the battle scene's builder under "LoadingGamePlay" and a builder for each battle
/// object under its Resources path; the helpers below place every collider relative to a pivot at
/// the feet, so the shared ground height Y lines up maps, points and bodies.
/// </summary>
public static class BattleScene
{
    /// <summary>
    /// Used for the ground's top in Map, the start, end and trap points, and the hero's stand point
    /// in Scene, so changing it moves all of them together.
    /// </summary>
    const float Y = -2.1f; // the ground's top

    /// <summary>
    /// Stores builders, not objects: each Prefab call keeps a lambda, so nothing is built here, and
    /// GameHost.Boot calls this before any scene loads.
    /// </summary>
    public static void Register()
    {
        // Array lengths keyed "Class.field", in the same form HubScene parses from its list;
        // PlayerController.clipCoolDown gets 4 entries, for example.
        Build.Lengths["PlayerController.clipCoolDown"] = 4;
        Build.Lengths["UIGamePlayController.AudioClipClip"] = 2;
        Build.Lengths["UIGamePlayController.cameraAnchor"] = 2;
        SceneManager.RegisterScene("LoadingGamePlay", Scene);

        // 50 stages times 3 ways give 150 map paths, from "MapGamePlay/Normal-0-0" to
        // "MapGamePlay/Normal-49-2"; Map varies the layout only by way, never by stage.
        for (int s = 0; s < 50; s++)
            for (int w = 0; w < 3; w++)
            {
                // A C# for loop has one variable for all its passes, so the lambdas must capture
                // these copies; capturing s and w directly would make every builder see 50 and 3.
                int stage = s, way = w;
                Prefab("MapGamePlay/Normal-" + s + "-" + w, () => Map(stage, way));
            }
        // Enemy ids 0 to 22; Enemy treats 18 to 22 as bosses.
        for (int i = 0; i < 23; i++)
        {
            int id = i;
            Prefab("Enemy/" + id, () => Enemy(id));
        }
        // A width of 0 makes Hit add no collider, so this effect only plays.
        Prefab("Enemy/EnemyEnter", () => Hit("EnemyEnter", 5, 0, 0, 0));
        // the enemies' attacks: the half-circle's box is switched on by its art's "attack" event
        Prefab("Enemy/HitEffect", () => Hit("HitEffect", 10, 1f, 1.2f, 0.6f));
        Prefab("Enemy/Shield", () => Hit("Shield", 1, 1f, 1.2f, 0.6f));
        Prefab("Enemy/HalfCircle", () =>
        {
            GameObject h = Hit("HalfCircle", 2, 1f, 1.2f, 0.6f);
            h.GetComponent<BoxCollider2D>().enabled = false;
            return h;
        });
        // Only Miss starts with text; the other pops start with an empty text mesh.
        Prefab("Enemy/Blood", () => Pop("Blood", 0, ""));
        Prefab("Miss", () => Pop("Miss", 4, "Miss"));
        Prefab("EffBuffHP", () => Hit("EffBuffHP", 5, 0, 0, 0));
        Prefab("EffOfLevelUp", () => Hit("EffOfLevelUp", 5, 0, 0, 0));
        Prefab("Battle/Effect", () => Hit("Effect", 5, 0, 0, 0));
        Prefab("Battle/PlayerBlood", () => Pop("PlayerBlood", 2, ""));
        Prefab("Battle/CoinText", () => Pop("CoinText", 3, ""));
        // Holds only a sprite; Scene loads it into UIGamePlayController's _cloud.
        Prefab("Battle/Cloud", () => { GameObject c = Build.Obj("Cloud"); c.AddComponent<tk2dSprite>(); return c; });

        // the heroes' shots and skill effects (PlayerController's prefab fields); the tornado's funnel and the falling
        // swords reach down to the ground
        Prefab("Battle/BulletGirl", () => Bullet("BulletGirl", 0, 0.4f, 0.3f, 0, false));
        // The only pushed shot: a Rigidbody2D with zero gravity lets it move without falling.
        Prefab("Battle/FireBall", () => Bullet("FireBall", 1, 0.6f, 0.6f, 0, true));
        Prefab("Battle/IcePillar", () => Bullet("IcePillar", 5, 0.6f, 1.5f, 0.75f, false));
        // With height 8 and offset -3.5 the box spans from 7.5 below the pivot to 0.5 above it.
        Prefab("Battle/Tornado", () => Bullet("Tornado", 6, 0.8f, 8f, -3.5f, false));
        Prefab("Battle/EffSkill1Boy", () => Hit("EffSkill1Boy", 9, 1.5f, 1.5f, 0));
        Prefab("Battle/EffSkill2Boy", () => Hit("EffSkill2Boy", 9, 0.8f, 3f, 1.5f));
        // Height 6 at offset -3 spans from 6 below the pivot up to the pivot.
        Prefab("Battle/EffSkill3Boy", () => Hit("EffSkill3Boy", 8, 0.8f, 6f, -3f));
        Prefab("Battle/EffSkill2Girl", () => Hit("EffSkill2Girl", 3, 1.6f, 1.5f, 0.75f));
        Prefab("Battle/EffSkill4Girl", () => Hit("EffSkill4Girl", 7, 1f, 1f, 0));

        Prefab("Trap/NextStage", () =>
        {
            // Tagged "Next"; its 1 by 1.5 trigger with offset 0.75 rises from the feet to 1.5
            // above them.
            GameObject n = Build.Obj("NextStage", null, "Next");
            Box(n, 1f, 1.5f, 0.75f, true);
            n.AddComponent<tk2dSprite>();
            return n;
        });
        Prefab("Trap/WarningTrap", () => { GameObject w = Build.Obj("WarningTrap"); w.AddComponent<tk2dSprite>(); w.AddComponent<WarningTrap>(); return w; });
        // Builds Trap1 to Trap5, handing TrapController typeTrap 0 to 4.
        for (int i = 0; i < 5; i++)
        {
            int type = i;
            Prefab("Trap/Trap" + (i + 1), () =>
            {
                GameObject t = Build.Obj("Trap" + (type + 1));
                // Only type 0 gets a gravity-free body, a small 0.6 by 0.6 trigger that starts
                // enabled, and a looping skeleton; types 1 to 4 get a 1.2 by 1.5 trigger that
                // starts switched off and a skeleton that plays once.
                if (type == 0)
                    t.AddComponent<Rigidbody2D>().gravityScale = 0;
                Box(t, type == 0 ? 0.6f : 1.2f, type == 0 ? 0.6f : 1.5f, type == 0 ? 0.3f : 0.75f, true).enabled = type == 0;
                return Build.Add<TrapController>(t, "typeTrap", type, "skeletonTrap", Skeleton(t, "animation", type == 0)).gameObject;
            });
        }

        // Each name's index is the k that Drop branches on, so reordering this array changes which
        // components each drop gets.
        string[] drops = { "Coin", "Item", "Hp", "Mana", "Candy", "Slender", "JewelUp", "JewelUpMax", "JewelCraft", "IJewel" };
        for (int i = 0; i < drops.Length; i++)
        {
            int k = i;
            Prefab("Drop/" + drops[k], () => Drop(drops[k], k));
        }

        // A "Complete" object whose skeleton plays "animation" once alongside CompleteStage.
        Prefab("Complete", () =>
        {
            GameObject c = Build.Obj("Complete");
            Skeleton(c, "animation", false);
            c.AddComponent<CompleteStage>();
            return c;
        });
        Prefab("SystemWin", () =>
        {
            // Build.Buttons is given pairs of a button name and the method name it calls.
            SystemWinController win = Build.Add<SystemWinController>("SystemWin", null);
            Build.Buttons(win, "BtnNext", "OnclickNext", "btnRePlay", "OnclickReplay");
            return win.gameObject;
        });
        Prefab("SystemLose", () =>
        {
            SystemLoseController lose = Build.Add<SystemLoseController>("SystemLose", null);
            Build.Buttons(lose, "btnreplay", "OnclickReplay");
            return lose.gameObject;
        });
        Prefab("SystemPause", () => Build.Add<SystemPauseController>("SystemPause", null).gameObject);
        Prefab("Black", () => Build.Add<Black>("Black", null).gameObject);
        Prefab("TutoGamePlay", () => Build.Add<TutorialGamePlay>("TutoGamePlay", null).gameObject);
        Prefab("PetAttack", () =>
        {
            GameObject pet = Build.Obj("PetAttack");
            // Unlike Skeleton(), the animation sits on the pet object itself rather than on a
            // "Skeleton" child.
            SkeletonAnimation s = pet.AddComponent<SkeletonAnimation>();
            s._animationName = "idle";
            s.loop = true;
            return Build.Add<PetAtttackController>(pet).gameObject;
        });
    }

    /// <summary>
    /// Takes a GameObject builder; HubScene's version takes a Component builder instead.
    /// </summary>
    static void Prefab(string path, Func<GameObject> build)
    {
        Resources.Register(path, build);
    }

    static GameObject Load(string path)
    {
        // Resources.Load returns a general object, so the cast is needed before it is used as a
        // prefab reference.
        return (GameObject)Resources.Load(path);
    }

    /// <summary>
    /// The offset moves the box only vertically, so it stays centred on the pivot; with oy = h/2
    /// the bottom sits on the feet, e.g. the hero's 1.2-high box at 0.6 spans 0 to 1.2.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float w, float h, float oy, bool trigger)
    {
        BoxCollider2D b = go.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        b.offset = new Vector2(0, oy);
        b.isTrigger = trigger;
        return b;
    }

    // ground or platform: its transform is at the left end of its top
    static BoxCollider2D Solid(string name, Transform parent, float x, float y, float w, float h, string tag)
    {
        GameObject go = Build.Obj(name, parent, tag);
        go.layer = LayerMask.NameToLayer("Platform");
        go.transform.position = new Vector3(x, y, 0);
        BoxCollider2D b = Box(go, w, h, -h / 2, false);
        // Replaces the offset Box gave so the box spans x to x+w and y-h to y; the ground at x
        // -5.5, width 16.5, y -2.1 covers -5.5 to 11 across and -3.1 to -2.1 down.
        b.offset = new Vector2(w / 2, -h / 2);
        return b;
    }

    static SkeletonAnimation Skeleton(GameObject owner, string anim, bool loop)
    {
        // With an owner the skeleton is a child named "Skeleton"; with null it is a root object,
        // which Scene reparents under the hero.
        SkeletonAnimation s = Build.Obj("Skeleton", owner == null ? null : owner.transform).AddComponent<SkeletonAnimation>();
        s._animationName = anim;
        s.loop = loop;
        return s;
    }

    // an effect that plays its clip (or Spine animation) once and goes; with a size it hits what it touches
    static GameObject Hit(string name, int type, float w, float h, float oy)
    {
        GameObject go = Build.Obj(name);
        if (w > 0)
            Box(go, w, h, oy, true);
        // Both a tk2d animator playing the clip named after the object and a one-shot "animation"
        // skeleton are always attached and handed to CompleteAnim with the type.
        tk2dSpriteAnimator a = go.AddComponent<tk2dSpriteAnimator>();
        a.playAutomatically = true;
        a.defaultClipName = name;
        return Build.Add<CompleteAnim>(go, "type", type, "anim", a, "skeleAnim", Skeleton(go, "animation", false)).gameObject;
    }

    static GameObject Pop(string name, int type, string text)
    {
        GameObject go = Build.Obj(name);
        tk2dTextMesh t = go.AddComponent<tk2dTextMesh>();
        t.text = text;
        // TextmeshBlood gets the type and the text mesh it shows.
        return Build.Add<TextmeshBlood>(go, "type", type, "textMeshBlood", t).gameObject;
    }

    static GameObject Bullet(string name, int type, float w, float h, float oy, bool pushed)
    {
        GameObject go = Build.Obj(name);
        go.AddComponent<tk2dSprite>();
        if (pushed)
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(go, w, h, oy, true);
        return Build.Add<BulletController>(go, "type", type).gameObject;
    }

    static GameObject Enemy(int id)
    {
        // Boss boxes are 1.4 by 1.8 at offset 0.9, normal ones 0.8 by 1 at 0.5; both have their
        // bottoms on the feet.
        bool boss = id >= 18;
        GameObject e = Build.Obj("Enemy" + id, null, "Enemy");
        e.layer = LayerMask.NameToLayer("Enemy");
        // A solid box and gravity 2, the same as the hero's, so enemies stand on the Platform
        // ground.
        e.AddComponent<Rigidbody2D>().gravityScale = 2;
        Box(e, boss ? 1.4f : 0.8f, boss ? 1.8f : 1f, boss ? 0.9f : 0.5f, false);
        SkeletonAnimation s = Skeleton(e, "idle", true);
        // Each enemy's skeleton data comes from its own path, "SkeletonEnemy/" plus the id.
        s.skeletonDataAsset = (SkeletonDataAsset)Resources.Load("SkeletonEnemy/" + id);
        return Build.Add<EnemyController>(e, "id", id, "isBoss", boss, "skeletonAnimation", s).gameObject;
    }

    // k: 0 coin, 1 item, 2..5 potions and sweets, 6..9 jewels (JewelDrop.typeJewel 0..3)
    static GameObject Drop(string name, int k)
    {
        // The coin is tagged "Gold"; every other drop is tagged with its own name.
        GameObject d = Build.Obj(name, null, k == 0 ? "Gold" : name);
        d.AddComponent<Rigidbody2D>();
        Box(d, 0.3f, 0.3f, 0.15f, false);
        d.AddComponent<tk2dSprite>();
        // The coin gets only CoinDrop; every other drop gets AllDrop, with ItemDrop added for k 1
        // and JewelDrop for k 6 to 9, so JewelCraft (k 8) has typeJewel 2, and k 2 to 5 get
        // AllDrop alone.
        if (k == 0)
            return Build.Add<CoinDrop>(d).gameObject;
        if (k == 1)
            Build.Add<ItemDrop>(d);
        if (k >= 6)
            Build.Add<JewelDrop>(d, "typeJewel", k - 6);
        return Build.Add<AllDrop>(d).gameObject;
    }

    // ground, a platform with its road (moving on way 1), start and end points, a trap spot after the first way
    static GameObject Map(int stage, int way)
    {
        GameObject m = Build.Obj("Normal-" + stage + "-" + way);
        BoxCollider2D ground = Solid("Ground", m.transform, -5.5f, Y, 16.5f, 1f, "Platform");
        // A 3-wide, 0.3-thick platform with its top at y 0, spanning 4 to 7 on way 1 and 1 to 4
        // otherwise.
        GameObject plat = Solid("Platform", m.transform, way == 1 ? 4f : 1f, 0f, 3f, 0.3f, "Platform").gameObject;
        if (way == 1)
            Build.Add<PlatformMove>(plat, "type", 0);
        // The road is a child of the platform, so on way 1 it moves with it; its edge runs from
        // local 0 to 3, along the platform's top.
        GameObject road = Build.Obj("Road", plat.transform, "Platform");
        // Copies the Platform layer that Solid gave the platform.
        road.layer = plat.layer;
        EdgeCollider2D edge = road.AddComponent<EdgeCollider2D>();
        edge.points = new[] { Vector2.zero, new Vector2(3f, 0) };
        Transform start = Build.Obj("pointStart", m.transform).transform, end = Build.Obj("pointEnd", m.transform).transform;
        // The same x as the hero's stand point in Scene, so start and stand coincide.
        start.position = new Vector3(-3f, Y, 0);
        end.position = new Vector3(8f, Y, 0);
        if (way > 0)
            Build.Obj("XJ", m.transform).AddComponent<XJController>().transform.position = new Vector3(6f, Y + 0.05f, 0);
        // Left and right get empty arrays rather than null, and the road is the only _Direction
        // edge.
        return Build.Add<MapGamePlay>(m, "_Left", new EdgeCollider2D[0], "_Right", new EdgeCollider2D[0], "_Direction", new[] { edge },
            "_Ground", ground, "pointStart", start, "pointEnd", end).gameObject;
    }

    // a button that the code locks by switching its collider off: a tap of its method only gets through while it is on
    static GameObject Tappable(string name, Transform parent, GameObject target = null, string method = null, int index = -1)
    {
        GameObject go = Build.Obj(name, parent);
        go.AddComponent<tk2dSprite>();
        go.AddComponent<BoxCollider>();
        if (target == null) return go;
        Build.Button(go, target, method);
        if (index >= 0) go.AddComponent<IndexController>().index = index;
        return go;
    }

    static void Scene()
    {
        // the hero's skeleton is updated before the hero's script, so a finished attack is seen before the next tap
        SkeletonAnimation sa = Skeleton(null, "waiting", true);
        GameObject ui = Build.Obj("UIGamePlay", null, "UIGamePlay");
        GameObject player = Build.Obj("Player", null, "Player");
        // Passing false keeps the skeleton's local position, so it stays at the hero's feet.
        sa.transform.SetParent(player.transform, false);
        GameObject pets = Build.Obj("Pets");
        Transform hud = Build.Obj("HUD").transform;
        Transform stand = Build.Obj("pointStand").transform, jumpOut = Build.Obj("posDojump").transform;
        stand.position = new Vector3(-3f, Y, 0);
        // The jump-out point lies one unit left of the stand point and 5 above the origin.
        jumpOut.position = new Vector3(-4f, 5f, 0);

        // All four cameras sit at z -10 and follow the hero; the whole array goes to
        // UIGamePlayController as tk2Camera.
        tk2dCamera[] cams = new tk2dCamera[4];
        for (int i = 0; i < cams.Length; i++)
        {
            GameObject cam = Build.Obj("Camera" + i);
            cam.transform.position = new Vector3(0, 0, -10f);
            cams[i] = cam.AddComponent<tk2dCamera>();
            Build.Add<CameraFollow>(cam, "target", player.transform);
        }
        Transform mid = Build.Obj("pointMid", cams[1].transform).transform;
        // With camera 1 at z -10, a local z of 10 puts pointMid at world z 0, level with the game
        // objects, at the camera's x and y.
        mid.localPosition = new Vector3(0, 0, 10f);
        // the joystick's panel holds the attack and jump buttons; the game hides it and Pause
        GameObject joy = Build.Obj("Joystick", hud), pause = Tappable("Pause", hud, ui, "OnclickPause");
        Tappable("Attack", joy.transform, player, "OnclickAttack");
        Tappable("Jump", joy.transform, player, "OnclickJump");
        // Built before the hero's controller because PlayerController is given uigp.
        UIGamePlayController uigp = Build.Add<UIGamePlayController>(ui, "pointMid", mid, "sysJoytick", joy, "Pause", pause, "PetS", pets.transform,
            "_Player", player.transform, "pointStand", stand, "_cloud", Load("Battle/Cloud"), "tk2Camera", cams,
            "spriteZoom", Tappable("Zoom", hud, ui, "OnclickZoom").GetComponent<tk2dSprite>());
        // SkillMap has no target, so it is only a sprite and collider under SkillMapController.
        Build.Add<SkillMapController>(Tappable("SkillMap", hud), "_UIGamePlay", uigp);

        // the hero: feet at its position, a body box, the head and foot triggers that let it jump up through platforms
        player.layer = LayerMask.NameToLayer("Player");
        Rigidbody2D rb = player.AddComponent<Rigidbody2D>();
        rb.gravityScale = 2;
        BoxCollider2D body = Box(player, 0.6f, 1.2f, 0.6f, false);
        // Index 0 makes "Head" and 1 "Foot"; each gets a 0.5 by 0.2 trigger and TriggerPlatform
        // with that type and the body box.
        for (int i = 0; i < 2; i++)
        {
            GameObject t = Build.Obj(i == 0 ? "Head" : "Foot", player.transform);
            Box(t, 0.5f, 0.2f, 0, true);
            Build.Add<TriggerPlatform>(t, "type", i, "BoxPlayer", body);
        }
        player.AddComponent<SkeletonGhost>();
        // Two skeleton data assets named Boy and Girl; Boy's is shown first and both go to
        // PlayerController as skedata.
        SkeletonDataAsset[] heroes = { new SkeletonDataAsset { name = "Boy" }, new SkeletonDataAsset { name = "Girl" } };
        sa.skeletonDataAsset = heroes[0];
        tk2dSprite[] icons = new tk2dSprite[4];
        // Icons 0 to 3 all call OnclickSkill; their IndexController index tells them apart, so
        // "tap Player OnclickSkill 2" matches the third.
        for (int i = 0; i < icons.Length; i++)
            icons[i] = Tappable("SkillIcon" + i, hud, player, "OnclickSkill", i).GetComponent<tk2dSprite>();
        GameObject joyAN = Build.Obj("JoytickAN", hud);
        joyAN.AddComponent<UnityEngine.UI.Image>();
        GameObject combo = Build.Add<ComBoController>("Combo", hud).gameObject;
        // The combo display starts hidden.
        combo.SetActive(false);
        PetsController pc = pets.AddComponent<PetsController>();
        Box(pets, 0.5f, 0.5f, 0.25f, true);
        // The same Battle/Effect prefab serves as EffChange, EffByAttack and EffJump.
        PlayerController p = Build.Add<PlayerController>(player, "skeletonAnimationHead", sa, "skedata", heroes, "_UIGamePlay", uigp, "Pets", pc,
            "equip", Build.Add<EquipmentController>(player, "typeCha", 0), "rigi", rb, "spriteIConSkill", icons,
            "BGBoy", Tappable("BGBoy", hud, player, "OnclickChangePlayer"), "BGGirl", Tappable("BGGirl", hud, player, "OnclickChangePlayer"), "JoytickAN", joyAN, "combo", combo.GetComponent<ComBoController>(),
            "posDojump", jumpOut, "EffChange", Load("Battle/Effect"), "EffByAttack", Load("Battle/Effect"), "EffJump", Load("Battle/Effect"),
            "bloodNormal", Load("Battle/PlayerBlood"), "tmC", Load("Battle/CoinText"),
            "bulletGirl", Load("Battle/BulletGirl"), "bulletSkill1Girl", Load("Battle/FireBall"), "bulletSkill2Girl", Load("Battle/EffSkill2Girl"),
            "bulletSkill3Girl", Load("Battle/IcePillar"), "bulletSkill4Girl", Load("Battle/EffSkill4Girl"), "bulletSkill1Boy", Load("Battle/EffSkill1Boy"),
            "bulletSkill2Boy", Load("Battle/EffSkill2Boy"), "bulletSkill3Boy", Load("Battle/EffSkill3Boy"), "bulletSkill4Boy", Load("Battle/Tornado"));
        // shown by the game only when needed
        foreach (string f in new[] { "iconHp", "iconDmg", "iconMana", "BGMoBoy", "BGMoGirl", "BGMO", "Joytick", "Thumb" })
            ((GameObject)Build.Get(p, f)).SetActive(false);
        // Set only after p exists, because PlayerController was given pc first; Fill runs after
        // that field is set.
        Build.Set(pc, "Player", p);
        Build.Fill(pc);
    }
}
