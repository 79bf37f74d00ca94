/*
 * Tracks open dialogs. ShowDialog activates a dialog and adds it to Modals only once, and
 * CloseDialog deactivates it and removes it.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Dialogs {
    /// <summary>
    /// The dialogs open now.
    /// </summary>
    public static List<GameObject> Modals = new List<GameObject>();

    public static void ShowDialog(GameObject _dialog) {
        _dialog.SetActive(true);
        if (!Modals.Contains(_dialog)) {
            Modals.Add(_dialog);
        }
    }

    public static void CloseDialog(GameObject _dialog) {
        _dialog.SetActive(false);
        Modals.Remove(_dialog);
    }
}
