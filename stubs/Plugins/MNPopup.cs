// Stand-in for Mobile Native Popups (MNPopup, Stan's Assets): a native dialog. Show() prints its title, message
// and buttons (the game's callbacks only close it, and nothing here presses them).
using System;
using System.Collections.Generic;
using UnityEngine;

public class MNPopup
{
    // HOST: the popup shown last.
    public static MNPopup Last { get; private set; }

    public readonly string title;
    public readonly string message;
    readonly List<string> actions = new List<string>();

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string title, Action callback)
    {
        actions.Add("[" + title + "]");
    }

    public void AddDismissListener(Action callback)
    {
    }

    public void Show()
    {
        Last = this;
        Debug.Log("[popup] " + title + ": " + message + " " + string.Join(" ", actions));
    }
}
