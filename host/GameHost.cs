// The start: plays the Unity engine's part. It registers the scenes and Resources, builds the first scene
// "Menu" with the objects that live for the whole game, runs the frames and turns typed lines into taps.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the game from text: it registers and loads scenes, then turns each typed command into a
/// message, a stick push, a drag or an animation event, and advances time after it.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// All three Register calls must come before "Menu" loads, since scenes and prefabs are looked
    /// up by name; then half a second of frames runs.
    /// </summary>
    public static void Boot()
    {
        MenuScenes.Register();
        HubScene.Register();
        BattleScene.Register();
        SceneManager.LoadSceneNow("Menu");
        Engine.Run(0.5f);
    }

    /// <summary>
    /// Splits on spaces and drops empty words; tap, joy, drag and anim run 0.1 seconds after acting
    /// and return "" on success, or a message when refused.
    /// </summary>
    public static string Do(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "tap":
                if (w.Length < 3) return "usage: tap OBJECT METHOD [INDEX]";
                return Tap(w[1], w[2], w.Length > 3 ? w[3] : null);
            case "joy":
                if (w.Length < 3) return "usage: joy X Y";
                // Unparsable numbers become 0, so "joy a b" acts like "joy 0 0" and stops the
                // hero.
                return Joy(Number(w[1]), Number(w[2]));
            case "anim":
                if (w.Length < 3) return "usage: anim OBJECT EVENT";
                return Anim(w[1], w[2]);
            case "drag":
                if (w.Length < 3) return "usage: drag OBJECT VALUE (0..1)";
                return Drag(w[1], Number(w[2]));
            case "wait":
                if (w.Length < 2) return "usage: wait SECONDS";
                Engine.Run(Number(w[1]));
                return "";
            case "show":
                return Show();
            case "quit":
                Engine.Quit();
                return "bye";
            default:
                return "unknown command: " + w[0] + " (tap, joy, drag, anim, wait, show, quit)";
        }
    }

    static float Number(string s)
    {
        float f;
        // The invariant culture makes "0.5" parse the same under any system locale.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
    }

    // NAME or NAME(Clone); NAME#k is the k-th active object of that name
    public static GameObject Find(string name)
    {
        int k = 1, hash = name.LastIndexOf('#');
        // "Enemy#2" gives k 2 and name "Enemy"; a name starting with # is not split, and text
        // after # that is not a number leaves k at 0, so nothing is found.
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
        GameObject[] all = Engine.SceneObjects.Where(go => go.activeInHierarchy).ToArray();
        GameObject[] found = all.Where(go => go.name == name).ToArray();
        // "(Clone)" is tried only when no object has the plain name.
        if (found.Length == 0) found = all.Where(go => go.name == name + "(Clone)").ToArray();
        return k >= 1 && k <= found.Length ? found[k - 1] : null;
    }

    static string Tap(string obj, string method, string index)
    {
        GameObject go = Find(obj);
        if (go == null) return "no active object named " + obj;
        Collider box = go.GetComponent<Collider>();
        // The 3D collider that Tappable adds is the lock: switched off, the tap is refused.
        if (box != null && !box.enabled) return obj + " can't be tapped now (locked)";
        // the scene's button for this method (and index), when it has one, must be shown and not locked
        tk2dUIItem[] buttons = Engine.SceneObjects.Select(b => b.GetComponent<tk2dUIItem>())
            .Where(b => b != null && b.sendMessageTarget == go && b.SendMessageOnClickMethodName == method
                && (index == null || b.GetComponent<IndexController>() == null || b.GetComponent<IndexController>().index.ToString() == index)).ToArray();
        // Refuses only when matching buttons exist and none is both active and unlocked; objects
        // with no button for the method are tapped directly.
        if (buttons.Length > 0 && !buttons.Any(b => b.gameObject.activeInHierarchy && (b.GetComponent<Collider>() == null || b.GetComponent<Collider>().enabled)))
            return "the " + method + " button is not shown or locked now";
        // Private instance methods count too, since SendMessage reaches them.
        if (!go.GetComponents<MonoBehaviour>().Any(m => m.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null))
            return obj + " has no method " + method;
        // a touch lands on the frame where the tapped one's animation ends only by rare chance: that frame passes first
        Spine.Unity.SkeletonAnimation sa = go.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
        // The step length is one fixed frame in the skeleton's time, scaled by both the game's and
        // the skeleton's time scale.
        if (sa != null && sa.state.EndsWithin(Engine.FixedDelta * Time.timeScale * sa.timeScale)) Engine.Step();
        if (index == null)
        {
            go.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            int i;
            if (!int.TryParse(index, out i)) return "INDEX must be a number";
            // The index reaches the method as a throwaway tk2dUIItem on an object carrying
            // IndexController, destroyed right after the call.
            GameObject button = new GameObject(obj + "." + method + "." + i);
            button.AddComponent<IndexController>().index = i;
            go.SendMessage(method, button.AddComponent<tk2dUIItem>(), SendMessageOptions.DontRequireReceiver);
            UnityEngine.Object.Destroy(button);
        }
        Engine.Run(0.1f);
        return "";
    }

    // the stick is held until `joy 0 0`: like a real joystick it tells the player every frame
    class Stick : MonoBehaviour
    {
        public Vector2 dir;
        public GameObject player;

        void Update()
        {
            if (player) player.SendMessage("OnMoveJoy", dir);
        }
    }

    static string Joy(float x, float y)
    {
        GameObject p = GameObject.FindGameObjectWithTag("Player");
        if (p == null || p.GetComponent<PlayerController>() == null) return "no player here";
        // Pushing needs an active Joystick; "joy 0 0" is always allowed.
        if ((x != 0 || y != 0) && Find("Joystick") == null) return "the joystick is not shown now";
        GameObject held = GameObject.Find("[joystick]");
        if (held != null)
        {
            // Deactivated first so it sends nothing more even before Destroy removes it.
            held.SetActive(false);
            UnityEngine.Object.Destroy(held);
        }
        // Zero stops the hero with OnStopPlayer instead of holding a stick.
        if (x == 0 && y == 0) p.SendMessage("OnStopPlayer");
        else
        {
            Stick stick = new GameObject("[joystick]").AddComponent<Stick>();
            stick.dir = new Vector2(x, y);
            stick.player = p;
        }
        Engine.Run(0.1f);
        return "";
    }

    static string Drag(string obj, float to)
    {
        GameObject go = Find(obj);
        tk2dUIScrollbar bar = go == null ? null : go.GetComponent<tk2dUIScrollbar>();
        if (bar == null) return "no active scrollbar named " + obj;
        bar.Drag(to);
        Engine.Run(0.1f);
        return "";
    }

    static string Anim(string obj, string ev)
    {
        GameObject go = Find(obj);
        if (go == null) return "no active object named " + obj;
        Spine.Unity.SkeletonAnimation sa = go.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
        if (sa == null) return obj + " has no Spine animation";
        // For example, "anim HalfCircle attack" raises the event that switches the half-circle's
        // box on.
        sa.state.RaiseEvent(ev);
        Engine.Run(0.1f);
        return "";
    }

    /// <summary>
    /// Lists each active object by path with its shown text, sprite name, current clip and worn
    /// equipment.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject go in Engine.SceneObjects)
        {
            if (!go.activeInHierarchy) continue;
            tk2dTextMesh t = go.GetComponent<tk2dTextMesh>();
            tk2dBaseSprite s = go.GetComponent<tk2dBaseSprite>();
            tk2dSpriteAnimator a = go.GetComponent<tk2dSpriteAnimator>();
            EquipmentController e = go.GetComponent<EquipmentController>();
            string what = (t != null && !string.IsNullOrEmpty(t.shownText) ? " \"" + t.shownText.Replace("\n", " ") + "\"" : "")
                + (s != null && !string.IsNullOrEmpty(s.spriteName) ? " [" + s.spriteName + "]" : "")
                + (a != null && a.CurrentClip != null ? " (clip " + a.CurrentClip.name + ")" : "") + (e != null ? " (wears " + string.Join(", ", e.look) + ")" : "");
            // Names starting with "[" such as "[joystick]" are left out.
            if (!go.name.StartsWith("[")) sb.Append(Path(go)).Append(what).Append('\n');
        }
        return sb.ToString();
    }

    static string Path(GameObject go)
    {
        // Joins names from the root down, e.g. "HUD/Joystick/Attack".
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }
}
