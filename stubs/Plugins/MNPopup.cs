// Stand-in for Mobile Native Popups (MNPopup, Stan's Assets): a native dialog. Show() prints its title, message
// and buttons; the host presses a button by name or dismisses it, which runs the callbacks the game gave.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MNPopup
{
    // HOST: the popup shown last, until it is pressed or dismissed.
    public static MNPopup Last { get; private set; }

    public readonly string title;
    public readonly string message;
    readonly List<KeyValuePair<string, Action>> actions = new List<KeyValuePair<string, Action>>();
    readonly List<Action> dismissListeners = new List<Action>();

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string title, Action callback)
    {
        actions.Add(new KeyValuePair<string, Action>(title, callback));
    }

    public void AddDismissListener(Action callback)
    {
        dismissListeners.Add(callback);
    }

    public void Show()
    {
        Last = this;
        List<string> names = actions.ConvertAll(a => "[" + a.Key + "]");
        Debug.Log("[popup] " + title + ": " + message + " " + string.Join(" ", names));
    }

    // HOST: presses the button with that name; false when there is none.
    public bool Press(string actionName)
    {
        KeyValuePair<string, Action> action = actions.Find(a => a.Key == actionName);
        if (action.Key == null) return false;
        Close();
        if (action.Value != null) action.Value();
        return true;
    }

    // HOST: closes the popup without a button (back key / tap outside).
    public void Dismiss()
    {
        Close();
        foreach (Action a in dismissListeners) if (a != null) a();
    }

    void Close()
    {
        if (Last == this) Last = null;
    }
}
