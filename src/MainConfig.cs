/*
 * Editor settings for Main. getSprite returns the first sprite with the given name, or null if
 * there is none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MainConfig {
    public Publisher Publisher = Publisher.GoogleAndroidFree;
    public bool CheatMode;
    public List<Sprite> Sprites = new List<Sprite>();

    public Sprite getSprite(String _name) {
        return Sprites.Find(s => s.name == _name);
    }
}
