/*
 * Serializable container for a list of cross_game entries, appended through Add.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

#region Serializable

[Serializable]
public class cross_games {
    public List<cross_game> Games = new List<cross_game>();

    public void Add(cross_game _game) {
        Games.Add(_game);
    }
}

#endregion
