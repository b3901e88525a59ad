// Stand-in for 2D Toolkit (tk2d, Unikron Software): sprites remember the sprite name and colour they are set to,
// text meshes their text (shown after Commit or at the next frame, like tk2d's queued commit), clipped sprites their
// ClipRect, the animator plays a clip that completes after a fixed time, tk2dUIItem is a button sending its message.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;

    public bool SetSprite(string name)
    {
        spriteName = name;
        return true;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour
{
    string _text = "";
    bool dirty;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    // HOST: the text as displayed (updated by Commit, or at the next frame after text was set).
    public string shownText { get; private set; } = "";

    public string text
    {
        get { return _text; }
        set { _text = value; dirty = true; }
    }

    public void Commit()
    {
        shownText = _text;
        dirty = false;
    }

    void Update()
    {
        if (dirty) Commit();
    }
}

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1f;
}

public class tk2dSpriteAnimationClip
{
    public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    // Without the sprite art every clip lasts this long.
    public const float ClipLength = 0.5f;

    // HOST (scene setup): tk2d's "play automatically" with the default clip's name.
    public bool playAutomatically;
    public string defaultClipName;

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }
    public bool Playing { get; private set; }
    float clipTime;

    void Start()
    {
        if (playAutomatically && !string.IsNullOrEmpty(defaultClipName)) Play(defaultClipName);
    }

    public void Play(string name)
    {
        CurrentClip = new tk2dSpriteAnimationClip { name = name };
        clipTime = 0f;
        Playing = true;
    }

    void Update()
    {
        if (!Playing) return;
        clipTime += Time.deltaTime;
        if (clipTime < ClipLength - 1e-4f) return;
        Playing = false;
        if (AnimationCompleted != null) AnimationCompleted(this, CurrentClip);
    }
}

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";
}

public class tk2dUIScrollbar : MonoBehaviour
{
    float value;
    public GameObject sendMessageTarget;
    public string SendMessageOnScrollMethodName;

    // HOST: the player drags the bar; it tells its target, as tk2d's scroll message does
    public void Drag(float to)
    {
        Value = to;
        if (sendMessageTarget != null)
            sendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.DontRequireReceiver);
    }

    public float Value
    {
        get { return value; }
        set { this.value = Math.Clamp(value, 0f, 1f); }
    }
}

namespace tk2dRuntime.TileMap
{
    internal static class TileMapPlaceholder
    {
    }
}
